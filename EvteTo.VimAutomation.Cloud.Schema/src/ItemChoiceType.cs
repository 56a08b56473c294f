#pragma warning disable 1591

namespace EvteTo.VimAutomation.Cloud.Schema {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        CIM_DateTime,
        
        Date,
        
        Datetime,
        
        Interval,
        
        Time,
    }
}

#pragma warning restore 1591
