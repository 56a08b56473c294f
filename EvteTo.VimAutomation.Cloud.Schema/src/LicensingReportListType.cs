#pragma warning disable 1591

namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("LicensingReports", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class LicensingReportListType {
        
        private LinkType[] reportField;

        [System.Xml.Serialization.XmlElementAttribute("Report")]
        public LinkType[] Report {
            get {
                return this.reportField;
            }
            set {
                this.reportField = value;
            }
        }
    }
}

#pragma warning restore 1591
