using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace InternalVimApi_51 {
   
   
   
   [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
   [Serializable()]
   [DebuggerStepThroughAttribute()]
   [GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
   [DesignerCategoryAttribute("code")]
   public partial class CannotMoveFaultToleranceVm : VimFault {
      
      private string moveTypeField;

      private string vmNameField;

      public string moveType {
         get {
            return this.moveTypeField;
         }
         set {
            this.moveTypeField = value;
         }
      }

      public string vmName {
         get {
            return this.vmNameField;
         }
         set {
            this.vmNameField = value;
         }
      }
   }
}
