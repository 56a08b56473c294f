namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class DiagnosticManagerLogHeader : DynamicData {
        
        private int lineStartField;
        
        private int lineEndField;
        
        private string[] lineTextField;
        
        /// <remarks/>
        public int lineStart {
            get {
                return this.lineStartField;
            }
            set {
                this.lineStartField = value;
            }
        }
        
        /// <remarks/>
        public int lineEnd {
            get {
                return this.lineEndField;
            }
            set {
                this.lineEndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lineText")]
        public string[] lineText {
            get {
                return this.lineTextField;
            }
            set {
                this.lineTextField = value;
            }
        }
    }
}
