namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFaultToleranceVmTerminatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingRelocatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRelocateFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDVPortEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmReloadFromPathFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRelocateSpecEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationNetworkSetupFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationLinuxIdentityFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationSysprepFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationUnknownFailure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationSucceeded))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationStartedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmResourcePoolMovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationResourceErrorEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationResourceWarningEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationHostErrorEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationHostWarningEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationErrorEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MigrationWarningEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDasUpdateOkEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoMaintenanceModeDrsRecommendationForVM))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDasUpdateErrorEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmPoweringOnWithCustomizedDVPortEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmConnectedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRelayoutUpToDateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRelayoutSuccessfulEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedRelayoutEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedRelayoutOnVmfs2DatastoreEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmPrimaryFailoverEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmNoCompatibleHostForSecondaryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmTimedoutStartingSecondaryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedStartingSecondaryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedUpdatingSecondaryConfig))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSecondaryStartedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmStartingSecondaryEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSecondaryEnabledEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSecondaryDisabledBySystemEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSecondaryDisabledEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFaultToleranceStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFaultToleranceTurnedOffEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSecondaryAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmWwnChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmWwnAssignedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmAcquiredTicketEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmAcquiredMksTicketEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmWwnConflictEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmInstanceUuidChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUuidChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmInstanceUuidAssignedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUuidAssignedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotEnoughResourcesToStartVmEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMaxFTRestartCountReached))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMaxRestartCountReached))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDasResetFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDasBeingResetEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDasBeingResetWithScreenshotEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailoverFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmConfigMissingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMessageErrorEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMessageWarningEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMessageEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmReconfiguredEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUpgradeFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUpgradeCompleteEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUpgradingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmGuestStandbyEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmGuestRebootEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmGuestShutdownEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRemovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToStandbyGuestEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToRebootGuestEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToShutdownGuestEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToResetEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToSuspendEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToPowerOffEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedToPowerOnEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDiskFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmNoNetworkAccessEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDateRolledBackEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRenamedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmResourceReallocatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmCloneEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmClonedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmCloneFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingClonedNoFolderEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingClonedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmEmigratingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmShutdownOnIsolationEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrsVmPoweredOnEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmReloadFromPathEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrsRuleComplianceEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrsRuleViolationEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMigratedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrsVmMigratedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmFailedMigrateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingMigratedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmInstanceUuidConflictEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUuidConflictEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMacAssignedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMacChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDeployedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDeployFailedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingDeployedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmMacConflictEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmStaticMacConflictEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmResettingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingHotMigratedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmAutoRenameEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRegisteredEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmEndReplayingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmStartReplayingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmEndRecordingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmStartRecordingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmCreatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmBeingCreatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmOrphanedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDiscoveredEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRemoteConsoleDisconnectedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRemoteConsoleConnectedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmDisconnectedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmResumingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSuspendingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmStoppingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmStartingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmUnsupportedStartingEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmSuspendedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmPoweredOnEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRestartedOnAlternateHostEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmPoweredOffEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmRelocatedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VmPowerOffOnIsolationEvent))]
    public partial class VmEvent : Event {
        
        private bool templateField;
        
        /// <remarks/>
        public bool template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VmDVPortEvent : VmEvent {
        
        private string switchUuidField;
        
        private string portKeyField;
        
        private string eventTypeField;
        
        /// <remarks/>
        public string switchUuid {
            get {
                return this.switchUuidField;
            }
            set {
                this.switchUuidField = value;
            }
        }
        
        /// <remarks/>
        public string portKey {
            get {
                return this.portKeyField;
            }
            set {
                this.portKeyField = value;
            }
        }
        
        /// <remarks/>
        public string eventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VmReloadFromPathFailedEvent : VmEvent {
        
        private string configPathField;
        
        /// <remarks/>
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class VmReloadFromPathEvent : VmEvent {
        
        private string configPathField;
        
        /// <remarks/>
        public string configPath {
            get {
                return this.configPathField;
            }
            set {
                this.configPathField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationUnknownFailure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationNetworkSetupFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationLinuxIdentityFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationSysprepFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationSucceeded))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationStartedEvent))]
    public partial class CustomizationEvent : VmEvent {
        
        private string logLocationField;

        /// <remarks/>
        public string logLocation {
            get {
                return this.logLocationField;
            }
            set {
                this.logLocationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationNetworkSetupFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationSysprepFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationUnknownFailure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomizationLinuxIdentityFailed))]
    public partial class CustomizationFailed : CustomizationEvent {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class CustomizationNetworkSetupFailed : CustomizationFailed {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class CustomizationLinuxIdentityFailed : CustomizationFailed {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class CustomizationSysprepFailed : CustomizationFailed {
        
        private string sysprepVersionField;
        
        private string systemVersionField;
        
        /// <remarks/>
        public string sysprepVersion {
            get {
                return this.sysprepVersionField;
            }
            set {
                this.sysprepVersionField = value;
            }
        }
        
        /// <remarks/>
        public string systemVersion {
            get {
                return this.systemVersionField;
            }
            set {
                this.systemVersionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class CustomizationUnknownFailure : CustomizationFailed {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:internalvim25")]
    public partial class CustomizationSucceeded : CustomizationEvent {
    }
}
