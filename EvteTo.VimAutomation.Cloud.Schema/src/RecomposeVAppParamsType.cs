namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("RecomposeVAppParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public partial class RecomposeVAppParamsType : ComposeVAppParamsType {
        
        private VmType[] createItemField;
        
        private ReferenceType[] deleteItemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CreateItem")]
        public VmType[] CreateItem {
            get {
                return this.createItemField;
            }
            set {
                this.createItemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeleteItem")]
        public ReferenceType[] DeleteItem {
            get {
                return this.deleteItemField;
            }
            set {
                this.deleteItemField = value;
            }
        }
    }
}
