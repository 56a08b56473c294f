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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostVmfsVolume))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostVfatVolume))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostLocalFileSystemVolume))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HostNasVolume))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class HostFileSystemVolume : DynamicData {
        
        private string typeField;
        
        private string nameField;
        
        private long capacityField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public long capacity {
            get {
                return this.capacityField;
            }
            set {
                this.capacityField = value;
            }
        }
    }
}
