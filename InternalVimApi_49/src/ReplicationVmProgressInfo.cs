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
    public partial class ReplicationVmProgressInfo : DynamicData {
        
        private int progressField;
        
        private long bytesTransferredField;
        
        private long bytesToTransferField;
        
        private long checksumTotalBytesField;
        
        private bool checksumTotalBytesFieldSpecified;
        
        private long checksumComparedBytesField;
        
        private bool checksumComparedBytesFieldSpecified;
        
        /// <remarks/>
        public int progress {
            get {
                return this.progressField;
            }
            set {
                this.progressField = value;
            }
        }
        
        /// <remarks/>
        public long bytesTransferred {
            get {
                return this.bytesTransferredField;
            }
            set {
                this.bytesTransferredField = value;
            }
        }
        
        /// <remarks/>
        public long bytesToTransfer {
            get {
                return this.bytesToTransferField;
            }
            set {
                this.bytesToTransferField = value;
            }
        }
        
        /// <remarks/>
        public long checksumTotalBytes {
            get {
                return this.checksumTotalBytesField;
            }
            set {
                this.checksumTotalBytesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool checksumTotalBytesSpecified {
            get {
                return this.checksumTotalBytesFieldSpecified;
            }
            set {
                this.checksumTotalBytesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long checksumComparedBytes {
            get {
                return this.checksumComparedBytesField;
            }
            set {
                this.checksumComparedBytesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool checksumComparedBytesSpecified {
            get {
                return this.checksumComparedBytesFieldSpecified;
            }
            set {
                this.checksumComparedBytesFieldSpecified = value;
            }
        }
    }
}
