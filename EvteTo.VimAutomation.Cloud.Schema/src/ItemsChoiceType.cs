#pragma warning disable 1591

namespace EvteTo.VimAutomation.Cloud.Schema {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/v1.5", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        Any,
        
        Icmp,
        
        Tcp,
        
        Udp,
    }
}

#pragma warning restore 1591
