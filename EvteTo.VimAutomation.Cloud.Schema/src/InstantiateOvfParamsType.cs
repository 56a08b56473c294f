namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("InstantiateOvfParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public partial class InstantiateOvfParamsType : VAppCreationParamsType {
        
        private bool allEULAsAcceptedField;
        
        private bool allEULAsAcceptedFieldSpecified;
        
        private string transferFormatField;
        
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
        public string transferFormat {
            get {
                return this.transferFormatField;
            }
            set {
                this.transferFormatField = value;
            }
        }
    }
}
