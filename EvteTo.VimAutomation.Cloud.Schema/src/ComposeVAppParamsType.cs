namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecomposeVAppParamsType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("ComposeVAppParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public partial class ComposeVAppParamsType : VAppCreationParamsType {
        
        private SourcedCompositionItemParamType[] sourcedItemField;

        private bool allEULAsAcceptedField;

        private bool allEULAsAcceptedFieldSpecified;
        
        private bool linkedCloneField;
        
        private bool linkedCloneFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SourcedItem")]
        public SourcedCompositionItemParamType[] SourcedItem {
            get {
                return this.sourcedItemField;
            }
            set {
                this.sourcedItemField = value;
            }
        }

        /// <remarks/>
        public bool AllEULAsAccepted {
            get {
                return this.allEULAsAcceptedField;
            }
            set {
                this.allEULAsAcceptedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllEULAsAcceptedSpecified {
            get {
                return this.allEULAsAcceptedFieldSpecified;
            }
            set {
                this.allEULAsAcceptedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool linkedClone {
            get {
                return this.linkedCloneField;
            }
            set {
                this.linkedCloneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool linkedCloneSpecified {
            get {
                return this.linkedCloneFieldSpecified;
            }
            set {
                this.linkedCloneFieldSpecified = value;
            }
        }
    }
}
