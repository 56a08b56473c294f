namespace InternalVimApi_49 {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public partial class ClusterMigrationAction : ClusterAction {
        
        private ClusterDrsMigration drsMigrationField;
        
        /// <remarks/>
        public ClusterDrsMigration drsMigration {
            get {
                return this.drsMigrationField;
            }
            set {
                this.drsMigrationField = value;
            }
        }
    }
}
