namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class StorageMigrationAction : ClusterAction {
        
        private ManagedObjectReference vmField;
        
        private VirtualMachineRelocateSpec relocateSpecField;
        
        private ManagedObjectReference sourceField;
        
        private ManagedObjectReference destinationField;
        
        private long sizeTransferredField;
        
        private int spaceUtilSrcBeforeField;
        
        private bool spaceUtilSrcBeforeFieldSpecified;
        
        private int spaceUtilDstBeforeField;
        
        private bool spaceUtilDstBeforeFieldSpecified;
        
        private int spaceUtilSrcAfterField;
        
        private bool spaceUtilSrcAfterFieldSpecified;
        
        private int spaceUtilDstAfterField;
        
        private bool spaceUtilDstAfterFieldSpecified;
        
        private float ioLoadImbalanceBeforeField;
        
        private bool ioLoadImbalanceBeforeFieldSpecified;
        
        private float ioLoadImbalanceAfterField;
        
        private bool ioLoadImbalanceAfterFieldSpecified;
        
        private int ioLoadBalanceRatingField;
        
        private bool ioLoadBalanceRatingFieldSpecified;
        
        /// <remarks/>
        public ManagedObjectReference vm {
            get {
                return this.vmField;
            }
            set {
                this.vmField = value;
            }
        }
        
        /// <remarks/>
        public VirtualMachineRelocateSpec relocateSpec {
            get {
                return this.relocateSpecField;
            }
            set {
                this.relocateSpecField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        public long sizeTransferred {
            get {
                return this.sizeTransferredField;
            }
            set {
                this.sizeTransferredField = value;
            }
        }
        
        /// <remarks/>
        public int spaceUtilSrcBefore {
            get {
                return this.spaceUtilSrcBeforeField;
            }
            set {
                this.spaceUtilSrcBeforeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spaceUtilSrcBeforeSpecified {
            get {
                return this.spaceUtilSrcBeforeFieldSpecified;
            }
            set {
                this.spaceUtilSrcBeforeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int spaceUtilDstBefore {
            get {
                return this.spaceUtilDstBeforeField;
            }
            set {
                this.spaceUtilDstBeforeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spaceUtilDstBeforeSpecified {
            get {
                return this.spaceUtilDstBeforeFieldSpecified;
            }
            set {
                this.spaceUtilDstBeforeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int spaceUtilSrcAfter {
            get {
                return this.spaceUtilSrcAfterField;
            }
            set {
                this.spaceUtilSrcAfterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spaceUtilSrcAfterSpecified {
            get {
                return this.spaceUtilSrcAfterFieldSpecified;
            }
            set {
                this.spaceUtilSrcAfterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int spaceUtilDstAfter {
            get {
                return this.spaceUtilDstAfterField;
            }
            set {
                this.spaceUtilDstAfterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spaceUtilDstAfterSpecified {
            get {
                return this.spaceUtilDstAfterFieldSpecified;
            }
            set {
                this.spaceUtilDstAfterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float ioLoadImbalanceBefore {
            get {
                return this.ioLoadImbalanceBeforeField;
            }
            set {
                this.ioLoadImbalanceBeforeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ioLoadImbalanceBeforeSpecified {
            get {
                return this.ioLoadImbalanceBeforeFieldSpecified;
            }
            set {
                this.ioLoadImbalanceBeforeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public float ioLoadImbalanceAfter {
            get {
                return this.ioLoadImbalanceAfterField;
            }
            set {
                this.ioLoadImbalanceAfterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ioLoadImbalanceAfterSpecified {
            get {
                return this.ioLoadImbalanceAfterFieldSpecified;
            }
            set {
                this.ioLoadImbalanceAfterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ioLoadBalanceRating {
            get {
                return this.ioLoadBalanceRatingField;
            }
            set {
                this.ioLoadBalanceRatingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ioLoadBalanceRatingSpecified {
            get {
                return this.ioLoadBalanceRatingFieldSpecified;
            }
            set {
                this.ioLoadBalanceRatingFieldSpecified = value;
            }
        }
    }
}
