namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class InternalServiceInstanceContent : DynamicData {
        
        private ManagedObjectReference agentManagerField;
        
        private ManagedObjectReference llProvisioningManagerField;
        
        private ManagedObjectReference diskManagerField;
        
        private ManagedObjectReference nfcServiceField;
        
        private ManagedObjectReference proxyServiceField;
        
        private ManagedObjectReference serviceManagerField;
        
        private ManagedObjectReference serviceDirectoryField;
        
        private ManagedObjectReference ftManagerField;
        
        private ManagedObjectReference hostDistributedVirtualSwitchManagerField;
        
        private ManagedObjectReference ilManagerField;
        
        private ManagedObjectReference mediaAnalysisManagerField;
        
        private ManagedObjectReference tpmManagerField;
        
        private ManagedObjectReference internalStatsCollectorField;
        
        private ManagedObjectReference resourcePlanningManagerField;
        
        private ManagedObjectReference hbrManagerField;
        
        private ManagedObjectReference esxAgentManagerField;
        
        private ManagedObjectReference drsStatsManagerField;
        
        private ManagedObjectReference cbrcManagerField;
        
        private ProfileHostProfileEngineHostProfileEngine hostProfileEngineField;
        
        /// <remarks/>
        public ManagedObjectReference agentManager {
            get {
                return this.agentManagerField;
            }
            set {
                this.agentManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference llProvisioningManager {
            get {
                return this.llProvisioningManagerField;
            }
            set {
                this.llProvisioningManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference diskManager {
            get {
                return this.diskManagerField;
            }
            set {
                this.diskManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference nfcService {
            get {
                return this.nfcServiceField;
            }
            set {
                this.nfcServiceField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference proxyService {
            get {
                return this.proxyServiceField;
            }
            set {
                this.proxyServiceField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference serviceManager {
            get {
                return this.serviceManagerField;
            }
            set {
                this.serviceManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference serviceDirectory {
            get {
                return this.serviceDirectoryField;
            }
            set {
                this.serviceDirectoryField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference ftManager {
            get {
                return this.ftManagerField;
            }
            set {
                this.ftManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference hostDistributedVirtualSwitchManager {
            get {
                return this.hostDistributedVirtualSwitchManagerField;
            }
            set {
                this.hostDistributedVirtualSwitchManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference ilManager {
            get {
                return this.ilManagerField;
            }
            set {
                this.ilManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference mediaAnalysisManager {
            get {
                return this.mediaAnalysisManagerField;
            }
            set {
                this.mediaAnalysisManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference tpmManager {
            get {
                return this.tpmManagerField;
            }
            set {
                this.tpmManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference internalStatsCollector {
            get {
                return this.internalStatsCollectorField;
            }
            set {
                this.internalStatsCollectorField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference resourcePlanningManager {
            get {
                return this.resourcePlanningManagerField;
            }
            set {
                this.resourcePlanningManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference hbrManager {
            get {
                return this.hbrManagerField;
            }
            set {
                this.hbrManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference esxAgentManager {
            get {
                return this.esxAgentManagerField;
            }
            set {
                this.esxAgentManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference drsStatsManager {
            get {
                return this.drsStatsManagerField;
            }
            set {
                this.drsStatsManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference cbrcManager {
            get {
                return this.cbrcManagerField;
            }
            set {
                this.cbrcManagerField = value;
            }
        }
        
        /// <remarks/>
        public ProfileHostProfileEngineHostProfileEngine hostProfileEngine {
            get {
                return this.hostProfileEngineField;
            }
            set {
                this.hostProfileEngineField = value;
            }
        }
    }
}
