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
   public partial class AnswerFileUpdateFailure : DynamicData {
      
      private ProfilePropertyPath userInputPathField;

      private LocalizableMessage errMsgField;

      public ProfilePropertyPath userInputPath {
         get {
            return this.userInputPathField;
         }
         set {
            this.userInputPathField = value;
         }
      }

      public LocalizableMessage errMsg {
         get {
            return this.errMsgField;
         }
         set {
            this.errMsgField = value;
         }
      }
   }
}
