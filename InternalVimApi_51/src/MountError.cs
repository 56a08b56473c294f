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
   public partial class MountError : CustomizationFault {
      
      private ManagedObjectReference vmField;

      private int diskIndexField;

      public ManagedObjectReference vm {
         get {
            return this.vmField;
         }
         set {
            this.vmField = value;
         }
      }

      public int diskIndex {
         get {
            return this.diskIndexField;
         }
         set {
            this.diskIndexField = value;
         }
      }
   }
}
