namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("UndeployVAppParams", Namespace="http://www.evteto.com/vcloud/v1.5", IsNullable=false)]
    public partial class UndeployVAppParamsType : VCloudExtensibleType {
        
        private string undeployPowerActionField;
        
        /// <remarks/>
        public string UndeployPowerAction {
            get {
                return this.undeployPowerActionField;
            }
            set {
                this.undeployPowerActionField = value;
            }
        }
    }
}
