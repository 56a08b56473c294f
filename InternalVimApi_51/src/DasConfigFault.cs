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
   public partial class DasConfigFault : VimFault {
      
      private string reasonField;

      private string outputField;

      private Event[] eventField;

      public string reason {
         get {
            return this.reasonField;
         }
         set {
            this.reasonField = value;
         }
      }

      public string output {
         get {
            return this.outputField;
         }
         set {
            this.outputField = value;
         }
      }

      [System.Xml.Serialization.XmlElementAttribute("event")]
      public Event[] @event {
         get {
            return this.eventField;
         }
         set {
            this.eventField = value;
         }
      }
   }
}
