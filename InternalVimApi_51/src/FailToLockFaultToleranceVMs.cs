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
   public partial class FailToLockFaultToleranceVMs : RuntimeFault {
      
      private string vmNameField;

      private ManagedObjectReference vmField;

      private ManagedObjectReference alreadyLockedVmField;

      public string vmName {
         get {
            return this.vmNameField;
         }
         set {
            this.vmNameField = value;
         }
      }

      public ManagedObjectReference vm {
         get {
            return this.vmField;
         }
         set {
            this.vmField = value;
         }
      }

      public ManagedObjectReference alreadyLockedVm {
         get {
            return this.alreadyLockedVmField;
         }
         set {
            this.alreadyLockedVmField = value;
         }
      }
   }
}
