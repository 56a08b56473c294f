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
   public partial class ActiveDirectoryFault : VimFault {
      
      private int errorCodeField;

      private bool errorCodeFieldSpecified;

      public int errorCode {
         get {
            return this.errorCodeField;
         }
         set {
            this.errorCodeField = value;
         }
      }

      [System.Xml.Serialization.XmlIgnoreAttribute()]
      public bool errorCodeSpecified {
         get {
            return this.errorCodeFieldSpecified;
         }
         set {
            this.errorCodeFieldSpecified = value;
         }
      }
   }
}
