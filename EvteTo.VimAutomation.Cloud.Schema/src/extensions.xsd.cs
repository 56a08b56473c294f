namespace EvteTo.VimAutomation.Cloud.Schema {
    using System.Xml.Serialization;    
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.evteto.com/vcloud/extension/v1.5")]
    [System.Xml.Serialization.XmlRootAttribute("Notification", Namespace="http://www.evteto.com/vcloud/extension/v1.5", IsNullable=false)]
    public class NotificationType : VCloudExtensibleType {
        
        private LinkType[] linkField;
        
        private EntityLinkType[] entityLinkField;
        
        private System.DateTime timestampField;
        
        private bool operationSuccessField;
        
        private string typeField;
        
        private string eventIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Link")]
        public LinkType[] Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EntityLink")]
        public EntityLinkType[] EntityLink {
            get {
                return this.entityLinkField;
            }
            set {
                this.entityLinkField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        public bool OperationSuccess {
            get {
                return this.operationSuccessField;
            }
            set {
                this.operationSuccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
            }
        }
    }
}
