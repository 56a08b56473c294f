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
   public partial class NicSettingMismatch : CustomizationFault {
      
      private int numberOfNicsInSpecField;

      private int numberOfNicsInVMField;

      public int numberOfNicsInSpec {
         get {
            return this.numberOfNicsInSpecField;
         }
         set {
            this.numberOfNicsInSpecField = value;
         }
      }

      public int numberOfNicsInVM {
         get {
            return this.numberOfNicsInVMField;
         }
         set {
            this.numberOfNicsInVMField = value;
         }
      }
   }
}
