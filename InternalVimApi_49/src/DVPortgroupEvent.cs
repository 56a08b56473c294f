namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DVPortgroupCreatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DVPortgroupDestroyedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DVPortgroupReconfiguredEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DVPortgroupRenamedEvent))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class DVPortgroupEvent : Event {
    }
}
