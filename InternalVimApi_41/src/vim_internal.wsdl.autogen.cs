/*
 * Declares, on a SOAP HTTP client class, one completion event per remote operation, covering
 * switch, event log, host setup, datastore, time, partition, lease and fault-tolerance calls. Each
 * event's type is a delegate named after its operation, so handlers are picked per operation and
 * share no state beyond this client instance. Warning 1591, the warning for public members without
 * XML documentation comments, is turned off before the declarations and turned back on after the
 * namespace closes, so the exemption covers only these members.
 */
#pragma warning disable 1591

namespace InternalVimApi_41 {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Being a field-like event, code outside the class can only add or remove handlers with +=
        /// and -=; only code inside the class can raise it, and its delegate stays null until a
        /// first handler is added.
        /// </summary>
        public event QueryCompatibleHostForExistingDvsCompletedEventHandler QueryCompatibleHostForExistingDvsCompleted;

        public event QueryDvsCompatibleHostSpecCompletedEventHandler QueryDvsCompatibleHostSpecCompleted;

        public event QueryDvsFeatureCapabilityCompletedEventHandler QueryDvsFeatureCapabilityCompleted;

        /// <summary>
        /// Handlers run in the order they were added, and an exception thrown by one stops the ones
        /// after it for that raise.
        /// </summary>
        public event QueryDvsByUuidCompletedEventHandler QueryDvsByUuidCompleted;

        public event QueryDvsConfigTargetCompletedEventHandler QueryDvsConfigTargetCompleted;

        public event QueryDvsCheckCompatibilityCompletedEventHandler QueryDvsCheckCompatibilityCompleted;

        /// <summary>
        /// Each event has its own handler list, so subscribing to this one does not subscribe to
        /// any of the related switch events around it.
        /// </summary>
        public event HostDVSCreateDVSCompletedEventHandler HostDVSCreateDVSCompleted;

        public event HostDVSRemoveDVSCompletedEventHandler HostDVSRemoveDVSCompleted;

        public event HostDVSReconfigureCompletedEventHandler HostDVSReconfigureCompleted;

        public event HostDVSUpdatePortsCompletedEventHandler HostDVSUpdatePortsCompleted;

        public event HostDVSDeletePortsCompletedEventHandler HostDVSDeletePortsCompleted;

        /// <summary>
        /// Adding the same handler twice makes it run twice per raise; one -= removes only the last
        /// added copy, and removing a handler never added changes nothing.
        /// </summary>
        public event HostDVSGetPortStateCompletedEventHandler HostDVSGetPortStateCompleted;

        public event HostDVSClonePortCompletedEventHandler HostDVSClonePortCompleted;

        public event RetrieveDvsConfigSpecCompletedEventHandler RetrieveDvsConfigSpecCompleted;

        public event HostDVSUpdateDVPortgroupsCompletedEventHandler HostDVSUpdateDVPortgroupsCompleted;

        public event RetrieveDVPortgroupCompletedEventHandler RetrieveDVPortgroupCompleted;

        public event RetrieveDVPortgroupConfigSpecCompletedEventHandler RetrieveDVPortgroupConfigSpecCompleted;

        public event LoadDVPortCompletedEventHandler LoadDVPortCompleted;

        /// <summary>
        /// Next and previous reads have separate events, so code paging in both directions needs a
        /// handler on each.
        /// </summary>
        public event ReadNextEventsCompletedEventHandler ReadNextEventsCompleted;

        public event ReadPreviousEventsCompletedEventHandler ReadPreviousEventsCompleted;

        public event RetrieveArgumentDescriptionCompletedEventHandler RetrieveArgumentDescriptionCompleted;

        public event CreateCollectorForEventsCompletedEventHandler CreateCollectorForEventsCompleted;

        public event LogUserEventCompletedEventHandler LogUserEventCompleted;

        public event QueryEventsCompletedEventHandler QueryEventsCompleted;

        public event PostEventCompletedEventHandler PostEventCompleted;

        public event QueryLastEventCompletedEventHandler QueryLastEventCompleted;

        /// <summary>
        /// The event name keeps the _Task suffix as written, matching its delegate type name
        /// exactly.
        /// </summary>
        public event JoinDomain_TaskCompletedEventHandler JoinDomain_TaskCompleted;

        public event LeaveCurrentDomain_TaskCompletedEventHandler LeaveCurrentDomain_TaskCompleted;

        public event ReconfigureAutostartCompletedEventHandler ReconfigureAutostartCompleted;

        public event AutoStartPowerOnCompletedEventHandler AutoStartPowerOnCompleted;

        public event AutoStartPowerOffCompletedEventHandler AutoStartPowerOffCompleted;

        public event QueryBootDevicesCompletedEventHandler QueryBootDevicesCompleted;

        public event UpdateBootDeviceCompletedEventHandler UpdateBootDeviceCompleted;

        public event EnableHyperThreadingCompletedEventHandler EnableHyperThreadingCompleted;

        public event DisableHyperThreadingCompletedEventHandler DisableHyperThreadingCompleted;

        /// <summary>
        /// Search and subfolder search report through different events, so a handler on one is not
        /// called for the other.
        /// </summary>
        public event SearchDatastore_TaskCompletedEventHandler SearchDatastore_TaskCompleted;

        public event SearchDatastoreSubFolders_TaskCompletedEventHandler SearchDatastoreSubFolders_TaskCompleted;

        public event DeleteFileCompletedEventHandler DeleteFileCompleted;

        public event UpdateLocalSwapDatastoreCompletedEventHandler UpdateLocalSwapDatastoreCompleted;

        public event QueryAvailableDisksForVmfsCompletedEventHandler QueryAvailableDisksForVmfsCompleted;

        public event QueryVmfsDatastoreCreateOptionsCompletedEventHandler QueryVmfsDatastoreCreateOptionsCompleted;

        public event CreateVmfsDatastoreCompletedEventHandler CreateVmfsDatastoreCompleted;

        public event QueryVmfsDatastoreExtendOptionsCompletedEventHandler QueryVmfsDatastoreExtendOptionsCompleted;

        public event QueryVmfsDatastoreExpandOptionsCompletedEventHandler QueryVmfsDatastoreExpandOptionsCompleted;

        public event ExtendVmfsDatastoreCompletedEventHandler ExtendVmfsDatastoreCompleted;

        /// <summary>
        /// Extend and expand are separate events even though both grow a datastore, so handlers
        /// must be attached to the one matching the call used.
        /// </summary>
        public event ExpandVmfsDatastoreCompletedEventHandler ExpandVmfsDatastoreCompleted;

        public event CreateNasDatastoreCompletedEventHandler CreateNasDatastoreCompleted;

        public event CreateLocalDatastoreCompletedEventHandler CreateLocalDatastoreCompleted;

        public event RemoveDatastoreCompletedEventHandler RemoveDatastoreCompleted;

        public event ConfigureDatastorePrincipalCompletedEventHandler ConfigureDatastorePrincipalCompleted;

        public event QueryUnresolvedVmfsVolumesCompletedEventHandler QueryUnresolvedVmfsVolumesCompleted;

        public event ResignatureUnresolvedVmfsVolume_TaskCompletedEventHandler ResignatureUnresolvedVmfsVolume_TaskCompleted;

        /// <summary>
        /// The client holds strong references to every subscribed handler, so handler targets stay
        /// reachable for as long as the client instance does unless removed with -=.
        /// </summary>
        public event UpdateDateTimeConfigCompletedEventHandler UpdateDateTimeConfigCompleted;

        public event QueryAvailableTimeZonesCompletedEventHandler QueryAvailableTimeZonesCompleted;

        public event QueryDateTimeCompletedEventHandler QueryDateTimeCompleted;

        public event UpdateDateTimeCompletedEventHandler UpdateDateTimeCompleted;

        public event RefreshDateTimeSystemCompletedEventHandler RefreshDateTimeSystemCompleted;

        public event QueryAvailablePartitionCompletedEventHandler QueryAvailablePartitionCompleted;

        public event SelectActivePartitionCompletedEventHandler SelectActivePartitionCompleted;

        public event QueryPartitionCreateOptionsCompletedEventHandler QueryPartitionCreateOptionsCompleted;

        public event QueryPartitionCreateDescCompletedEventHandler QueryPartitionCreateDescCompleted;

        public event CreateDiagnosticPartitionCompletedEventHandler CreateDiagnosticPartitionCompleted;

        /// <summary>
        /// Renew, release and the block and region lease operations each have their own event, so
        /// code that drives a lease through several of them needs a handler on each one it uses.
        /// </summary>
        public event RenewLeaseCompletedEventHandler RenewLeaseCompleted;

        public event ReleaseLeaseCompletedEventHandler ReleaseLeaseCompleted;

        public event LeaseAllocateBlocksCompletedEventHandler LeaseAllocateBlocksCompleted;

        public event LeaseClearLazyZeroCompletedEventHandler LeaseClearLazyZeroCompleted;

        public event LeaseMapDiskRegionCompletedEventHandler LeaseMapDiskRegionCompleted;

        public event AcquireLeaseCompletedEventHandler AcquireLeaseCompleted;

        /// <summary>
        /// AcquireLeaseExt has an event separate from AcquireLease, so a handler on one is not
        /// called for the other.
        /// </summary>
        public event AcquireLeaseExtCompletedEventHandler AcquireLeaseExtCompleted;

        public event RenewAllLeasesCompletedEventHandler RenewAllLeasesCompleted;

        /// <summary>
        /// Like every event here, raising it with no handler attached finds a null delegate, so
        /// raising code has to check for null first.
        /// </summary>
        public event FTManagerRegisterSecondaryVM_TaskCompletedEventHandler FTManagerRegisterSecondaryVM_TaskCompleted;
    }
}

#pragma warning restore 1591
