namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class VirtualMachineFileInfo : DynamicData {
        
        private string vmPathNameField;
        
        private string snapshotDirectoryField;
        
        private string suspendDirectoryField;
        
        private string logDirectoryField;
        
        /// <remarks/>
        public string vmPathName {
            get {
                return this.vmPathNameField;
            }
            set {
                this.vmPathNameField = value;
            }
        }
        
        /// <remarks/>
        public string snapshotDirectory {
            get {
                return this.snapshotDirectoryField;
            }
            set {
                this.snapshotDirectoryField = value;
            }
        }
        
        /// <remarks/>
        public string suspendDirectory {
            get {
                return this.suspendDirectoryField;
            }
            set {
                this.suspendDirectoryField = value;
            }
        }
        
        /// <remarks/>
        public string logDirectory {
            get {
                return this.logDirectoryField;
            }
            set {
                this.logDirectoryField = value;
            }
        }
    }
}
