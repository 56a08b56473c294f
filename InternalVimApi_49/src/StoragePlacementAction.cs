namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class StoragePlacementAction : ClusterAction {
        
        private VirtualMachineRelocateSpec relocateSpecField;
        
        private ManagedObjectReference destinationField;
        
        private int spaceUtilBeforeField;
        
        private bool spaceUtilBeforeFieldSpecified;
        
        private int spaceUtilAfterField;
        
        private bool spaceUtilAfterFieldSpecified;
        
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
        public ManagedObjectReference destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        public int spaceUtilBefore {
            get {
                return this.spaceUtilBeforeField;
            }
            set {
                this.spaceUtilBeforeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spaceUtilBeforeSpecified {
            get {
                return this.spaceUtilBeforeFieldSpecified;
            }
            set {
                this.spaceUtilBeforeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int spaceUtilAfter {
            get {
                return this.spaceUtilAfterField;
            }
            set {
                this.spaceUtilAfterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool spaceUtilAfterSpecified {
            get {
                return this.spaceUtilAfterFieldSpecified;
            }
            set {
                this.spaceUtilAfterFieldSpecified = value;
            }
        }
    }
}
