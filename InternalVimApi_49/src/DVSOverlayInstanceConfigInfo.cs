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
    public partial class DVSOverlayInstanceConfigInfo : DynamicData {
        
        private string keyField;
        
        private string overlayClassNameField;
        
        private int depthField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string overlayClassName {
            get {
                return this.overlayClassNameField;
            }
            set {
                this.overlayClassNameField = value;
            }
        }
        
        /// <remarks/>
        public int depth {
            get {
                return this.depthField;
            }
            set {
                this.depthField = value;
            }
        }
    }
}
