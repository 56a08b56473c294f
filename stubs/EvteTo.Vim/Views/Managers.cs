// Stand-in for the EvteTo.Vim client library: the views of managers and other server objects, written from their callers in this project.
using System;

namespace EvteTo.Vim
{
   public partial class ServiceInstance : ViewBase
   {
      public ServiceInstance() { }
      public ServiceInstance(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ServiceContent Content { get; set; }
      public DateTime ServerClock { get; set; }

      public DateTime CurrentTime() { return this.Invoke<DateTime>("CurrentTime"); }
   }

   public partial class SessionManager : ViewBase
   {
      public SessionManager() { }
      public SessionManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public UserSession CurrentSession { get; set; }
      public UserSession[] SessionList { get; set; }

      /// <summary>Logs in; the client keeps the new session's key as its session cookie.</summary>
      public UserSession Login(string userName, string password, string locale)
      {
         var session = this.Invoke<UserSession>("Login", userName, password, locale);
         Client.SetSessionCookie(session.Key);
         return session;
      }

      public UserSession LoginBySSPI(string base64Token, string locale)
      {
         var session = this.Invoke<UserSession>("LoginBySSPI", base64Token, locale);
         Client.SetSessionCookie(session.Key);
         return session;
      }

      public void Logout() { this.Invoke<object>("Logout"); }
      public string AcquireCloneTicket() { return this.Invoke<string>("AcquireCloneTicket"); }
   }

   public partial class PropertyCollector : ViewBase
   {
      public PropertyCollector() { }
      public PropertyCollector(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] Filter { get; set; }

      public ObjectContent[] RetrieveProperties(PropertyFilterSpec[] specSet) { return this.Invoke<ObjectContent[]>("RetrieveProperties", (object)specSet); }
      public RetrieveResult RetrievePropertiesEx(PropertyFilterSpec[] specSet, RetrieveOptions options) { return this.Invoke<RetrieveResult>("RetrievePropertiesEx", specSet, options); }
      public RetrieveResult ContinueRetrievePropertiesEx(string token) { return this.Invoke<RetrieveResult>("ContinueRetrievePropertiesEx", token); }
      public ManagedObjectReference CreateFilter(PropertyFilterSpec spec, bool partialUpdates) { return this.Invoke<ManagedObjectReference>("CreateFilter", spec, partialUpdates); }
      public UpdateSet WaitForUpdates(string version) { return this.Invoke<UpdateSet>("WaitForUpdates", version); }
   }

   public partial class PropertyFilter : ViewBase
   {
      public PropertyFilter() { }
      public PropertyFilter(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public PropertyFilterSpec Spec { get; set; }
      public bool PartialUpdates { get; set; }

      public void DestroyPropertyFilter() { this.Invoke<object>("DestroyPropertyFilter"); }
   }

   public partial class ContainerView : ViewBase
   {
      public ContainerView() { }
      public ContainerView(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference Container { get; set; }
      public string[] Type { get; set; }
      public bool Recursive { get; set; }
      public ManagedObjectReference[] View { get; set; }

      public void Destroy() { this.Invoke<object>("DestroyView"); }
   }

   public partial class Task : ViewBase
   {
      public Task() { }
      public Task(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public TaskInfo Info { get; set; }

      public void CancelTask() { this.Invoke<object>("CancelTask"); }
   }

   public partial class TaskManager : ViewBase
   {
      public TaskManager() { }
      public TaskManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public TaskDescription Description { get; set; }
      public ManagedObjectReference[] RecentTask { get; set; }
   }

   public partial class SearchIndex : ViewBase
   {
      public SearchIndex() { }
      public SearchIndex(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference FindByInventoryPath(string inventoryPath) { return this.Invoke<ManagedObjectReference>("FindByInventoryPath", inventoryPath); }
   }

   public partial class Alarm : ViewBase
   {
      public Alarm() { }
      public Alarm(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public AlarmInfo Info { get; set; }

      public void ReconfigureAlarm(AlarmSpec spec) { this.Invoke<object>("ReconfigureAlarm", spec); }
   }

   public partial class AlarmManager : ViewBase
   {
      public AlarmManager() { }
      public AlarmManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] GetAlarm(ManagedObjectReference entity) { return this.Invoke<ManagedObjectReference[]>("GetAlarm", entity); }
   }

   public partial class AuthorizationManager : ViewBase
   {
      public AuthorizationManager() { }
      public AuthorizationManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public AuthorizationDescription Description { get; set; }
      public AuthorizationPrivilege[] PrivilegeList { get; set; }
      public AuthorizationRole[] RoleList { get; set; }

      public int AddAuthorizationRole(string name, string[] privIds) { return this.Invoke<int>("AddAuthorizationRole", name, privIds); }
      public void RemoveAuthorizationRole(int roleId, bool failIfUsed) { this.Invoke<object>("RemoveAuthorizationRole", roleId, failIfUsed); }
      public void UpdateAuthorizationRole(int roleId, string newName, string[] privIds) { this.Invoke<object>("UpdateAuthorizationRole", roleId, newName, privIds); }
      public void SetEntityPermissions(ManagedObjectReference entity, Permission[] permission) { this.Invoke<object>("SetEntityPermissions", entity, permission); }
      public void RemoveEntityPermission(ManagedObjectReference entity, string user, bool isGroup) { this.Invoke<object>("RemoveEntityPermission", entity, user, isGroup); }
      public Permission[] RetrieveAllPermissions() { return this.Invoke<Permission[]>("RetrieveAllPermissions"); }
      public Permission[] RetrieveEntityPermissions(ManagedObjectReference entity, bool inherited) { return this.Invoke<Permission[]>("RetrieveEntityPermissions", entity, inherited); }
   }

   public partial class CustomFieldsManager : ViewBase
   {
      public CustomFieldsManager() { }
      public CustomFieldsManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public CustomFieldDef[] Field { get; set; }

      public CustomFieldDef AddCustomFieldDef(string name, string moType, PrivilegePolicyDef fieldDefPolicy, PrivilegePolicyDef fieldPolicy) { return this.Invoke<CustomFieldDef>("AddCustomFieldDef", name, moType, fieldDefPolicy, fieldPolicy); }
      public void RemoveCustomFieldDef(int key) { this.Invoke<object>("RemoveCustomFieldDef", key); }
      public void RenameCustomFieldDef(int key, string name) { this.Invoke<object>("RenameCustomFieldDef", key, name); }
      public void SetField(ManagedObjectReference entity, int key, string value) { this.Invoke<object>("SetField", entity, key, value); }
   }

   public partial class CustomizationSpecManager : ViewBase
   {
      public CustomizationSpecManager() { }
      public CustomizationSpecManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public CustomizationSpecInfo[] Info { get; set; }
      public sbyte[] EncryptionKey { get; set; }

      public void CreateCustomizationSpec(CustomizationSpecItem item) { this.Invoke<object>("CreateCustomizationSpec", item); }
      public void OverwriteCustomizationSpec(CustomizationSpecItem item) { this.Invoke<object>("OverwriteCustomizationSpec", item); }
      public CustomizationSpecItem GetCustomizationSpec(string name) { return this.Invoke<CustomizationSpecItem>("GetCustomizationSpec", name); }
      public void DeleteCustomizationSpec(string name) { this.Invoke<object>("DeleteCustomizationSpec", name); }
      public void DuplicateCustomizationSpec(string name, string newName) { this.Invoke<object>("DuplicateCustomizationSpec", name, newName); }
      public void RenameCustomizationSpec(string name, string newName) { this.Invoke<object>("RenameCustomizationSpec", name, newName); }
   }

   public partial class DistributedVirtualSwitchManager : ViewBase
   {
      public DistributedVirtualSwitchManager() { }
      public DistributedVirtualSwitchManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public DVSManagerDvsConfigTarget QueryDvsConfigTarget(ManagedObjectReference host, ManagedObjectReference dvs) { return this.Invoke<DVSManagerDvsConfigTarget>("QueryDvsConfigTarget", host, dvs); }
   }

   public partial class EnvironmentBrowser : ViewBase
   {
      public EnvironmentBrowser() { }
      public EnvironmentBrowser(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference DatastoreBrowser { get; set; }

      public ConfigTarget QueryConfigTarget(ManagedObjectReference host) { return this.Invoke<ConfigTarget>("QueryConfigTarget", host); }
      public VirtualMachineConfigOption QueryConfigOption(string key, ManagedObjectReference host) { return this.Invoke<VirtualMachineConfigOption>("QueryConfigOption", key, host); }
   }

   public partial class DiagnosticManager : ViewBase
   {
      public DiagnosticManager() { }
      public DiagnosticManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public DiagnosticManagerLogDescriptor[] QueryDescriptions(ManagedObjectReference host) { return this.Invoke<DiagnosticManagerLogDescriptor[]>("QueryDescriptions", host); }
      public DiagnosticManagerLogHeader BrowseDiagnosticLog(ManagedObjectReference host, string key, int? start, int? lines) { return this.Invoke<DiagnosticManagerLogHeader>("BrowseDiagnosticLog", host, key, start, lines); }
      public ManagedObjectReference GenerateLogBundles_Task(bool includeDefault, ManagedObjectReference[] host) { return this.InvokeTask("GenerateLogBundles", includeDefault, host); }
   }

   public partial class EventManager : ViewBase
   {
      public EventManager() { }
      public EventManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference CreateCollectorForEvents(EventFilterSpec filter) { return this.Invoke<ManagedObjectReference>("CreateCollectorForEvents", filter); }
   }

   public partial class EventHistoryCollector : ViewBase
   {
      public EventHistoryCollector() { }
      public EventHistoryCollector(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public EventFilterSpec Filter { get; set; }
      public Event[] LatestPage { get; set; }

      public void SetCollectorPageSize(int maxCount) { this.Invoke<object>("SetCollectorPageSize", maxCount); }
      public void ResetCollector() { this.Invoke<object>("ResetCollector"); }
      public Event[] ReadPreviousEvents(int maxCount) { return this.Invoke<Event[]>("ReadPreviousEvents", maxCount); }
      public void DestroyCollector() { this.Invoke<object>("DestroyCollector"); }
   }

   public partial class ExtensionManager : ViewBase
   {
      public ExtensionManager() { }
      public ExtensionManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public Extension[] ExtensionList { get; set; }

      public Extension FindExtension(string extensionKey) { return this.Invoke<Extension>("FindExtension", extensionKey); }
   }

   public partial class FileManager : ViewBase
   {
      public FileManager() { }
      public FileManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference CopyDatastoreFile_Task(string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force) { return this.InvokeTask("CopyDatastoreFile", sourceName, sourceDatacenter, destinationName, destinationDatacenter, force); }
      public ManagedObjectReference MoveDatastoreFile_Task(string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force) { return this.InvokeTask("MoveDatastoreFile", sourceName, sourceDatacenter, destinationName, destinationDatacenter, force); }
      public ManagedObjectReference DeleteDatastoreFile_Task(string name, ManagedObjectReference datacenter) { return this.InvokeTask("DeleteDatastoreFile", name, datacenter); }
      public void DeleteDatastoreFile(string name, ManagedObjectReference datacenter) { this.InvokeAndWait("DeleteDatastoreFile", name, datacenter); }
      public void MakeDirectory(string name, ManagedObjectReference datacenter, bool createParentDirectories) { this.Invoke<object>("MakeDirectory", name, datacenter, createParentDirectories); }
   }

   public partial class VirtualDiskManager : ViewBase
   {
      public VirtualDiskManager() { }
      public VirtualDiskManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference CopyVirtualDisk_Task(string sourceName, ManagedObjectReference sourceDatacenter, string destName, ManagedObjectReference destDatacenter, VirtualDiskSpec destSpec, bool? force) { return this.InvokeTask("CopyVirtualDisk", sourceName, sourceDatacenter, destName, destDatacenter, destSpec, force); }
      public void DeleteVirtualDisk(string name, ManagedObjectReference datacenter) { this.InvokeAndWait("DeleteVirtualDisk", name, datacenter); }
      public void ExtendVirtualDisk(string name, ManagedObjectReference datacenter, long newCapacityKb, bool? eagerZero) { this.InvokeAndWait("ExtendVirtualDisk", name, datacenter, newCapacityKb, eagerZero); }
      public void InflateVirtualDisk(string name, ManagedObjectReference datacenter) { this.InvokeAndWait("InflateVirtualDisk", name, datacenter); }
      public void ZeroFillVirtualDisk(string name, ManagedObjectReference datacenter) { this.InvokeAndWait("ZeroFillVirtualDisk", name, datacenter); }
      public void MoveVirtualDisk(string sourceName, ManagedObjectReference sourceDatacenter, string destName, ManagedObjectReference destDatacenter, bool? force) { this.InvokeAndWait("MoveVirtualDisk", sourceName, sourceDatacenter, destName, destDatacenter, force); }
   }

   public partial class GuestOperationsManager : ViewBase
   {
      public GuestOperationsManager() { }
      public GuestOperationsManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference AuthManager { get; set; }
      public ManagedObjectReference FileManager { get; set; }
      public ManagedObjectReference ProcessManager { get; set; }
   }

   public partial class GuestAuthManager : ViewBase
   {
      public GuestAuthManager() { }
      public GuestAuthManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public GuestAuthentication AcquireCredentialsInGuest(ManagedObjectReference vm, GuestAuthentication requestedAuth, long? sessionID) { return this.Invoke<GuestAuthentication>("AcquireCredentialsInGuest", vm, requestedAuth, sessionID); }
      public void ReleaseCredentialsInGuest(ManagedObjectReference vm, GuestAuthentication auth) { this.Invoke<object>("ReleaseCredentialsInGuest", vm, auth); }
   }

   public partial class GuestFileManager : ViewBase
   {
      public GuestFileManager() { }
      public GuestFileManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public GuestListFileInfo ListFilesInGuest(ManagedObjectReference vm, GuestAuthentication auth, string filePath, int? index, int? maxResults, string matchPattern) { return this.Invoke<GuestListFileInfo>("ListFilesInGuest", vm, auth, filePath, index, maxResults, matchPattern); }
      public void MakeDirectoryInGuest(ManagedObjectReference vm, GuestAuthentication auth, string directoryPath, bool createParentDirectories) { this.Invoke<object>("MakeDirectoryInGuest", vm, auth, directoryPath, createParentDirectories); }
      public string CreateTemporaryFileInGuest(ManagedObjectReference vm, GuestAuthentication auth, string prefix, string suffix, string directoryPath) { return this.Invoke<string>("CreateTemporaryFileInGuest", vm, auth, prefix, suffix, directoryPath); }
      public void DeleteFileInGuest(ManagedObjectReference vm, GuestAuthentication auth, string filePath) { this.Invoke<object>("DeleteFileInGuest", vm, auth, filePath); }
      public FileTransferInformation InitiateFileTransferFromGuest(ManagedObjectReference vm, GuestAuthentication auth, string guestFilePath) { return this.Invoke<FileTransferInformation>("InitiateFileTransferFromGuest", vm, auth, guestFilePath); }
      public string InitiateFileTransferToGuest(ManagedObjectReference vm, GuestAuthentication auth, string guestFilePath, GuestFileAttributes fileAttributes, long fileSize, bool overwrite) { return this.Invoke<string>("InitiateFileTransferToGuest", vm, auth, guestFilePath, fileAttributes, fileSize, overwrite); }
   }

   public partial class GuestProcessManager : ViewBase
   {
      public GuestProcessManager() { }
      public GuestProcessManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public long StartProgramInGuest(ManagedObjectReference vm, GuestAuthentication auth, GuestProgramSpec spec) { return this.Invoke<long>("StartProgramInGuest", vm, auth, spec); }
      public GuestProcessInfo[] ListProcessesInGuest(ManagedObjectReference vm, GuestAuthentication auth, long[] pids) { return this.Invoke<GuestProcessInfo[]>("ListProcessesInGuest", vm, auth, pids); }
   }

   public partial class HttpNfcLease : ViewBase
   {
      public HttpNfcLease() { }
      public HttpNfcLease(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HttpNfcLeaseInfo Info { get; set; }
      public HttpNfcLeaseState? State { get; set; }
      public LocalizedMethodFault Error { get; set; }
      public int InitializeProgress { get; set; }

      public void HttpNfcLeaseAbort(LocalizedMethodFault fault) { this.Invoke<object>("HttpNfcLeaseAbort", fault); }
      public void HttpNfcLeaseComplete() { this.Invoke<object>("HttpNfcLeaseComplete"); }
      public HttpNfcLeaseManifestEntry[] HttpNfcLeaseGetManifest() { return this.Invoke<HttpNfcLeaseManifestEntry[]>("HttpNfcLeaseGetManifest"); }
      public void HttpNfcLeaseProgress(int percent) { this.Invoke<object>("HttpNfcLeaseProgress", percent); }
   }

   public partial class OptionManager : ViewBase
   {
      public OptionManager() { }
      public OptionManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public OptionValue[] Setting { get; set; }
      public OptionDef[] SupportedOption { get; set; }

      public OptionValue[] QueryOptions(string name) { return this.Invoke<OptionValue[]>("QueryOptions", name); }
      public void UpdateOptions(OptionValue[] changedValue) { this.Invoke<object>("UpdateOptions", (object)changedValue); }
   }

   public partial class OvfManager : ViewBase
   {
      public OvfManager() { }
      public OvfManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public OvfCreateDescriptorResult CreateDescriptor(ManagedObjectReference obj, OvfCreateDescriptorParams cdp) { return this.Invoke<OvfCreateDescriptorResult>("CreateDescriptor", obj, cdp); }
      public OvfCreateImportSpecResult CreateImportSpec(string ovfDescriptor, ManagedObjectReference resourcePool, ManagedObjectReference datastore, OvfCreateImportSpecParams cisp) { return this.Invoke<OvfCreateImportSpecResult>("CreateImportSpec", ovfDescriptor, resourcePool, datastore, cisp); }
      public OvfParseDescriptorResult ParseDescriptor(string ovfDescriptor, OvfParseDescriptorParams pdp) { return this.Invoke<OvfParseDescriptorResult>("ParseDescriptor", ovfDescriptor, pdp); }
      public OvfValidateHostResult ValidateHost(string ovfDescriptor, ManagedObjectReference host, OvfValidateHostParams vhp) { return this.Invoke<OvfValidateHostResult>("ValidateHost", ovfDescriptor, host, vhp); }
   }

   public partial class PerformanceManager : ViewBase
   {
      public PerformanceManager() { }
      public PerformanceManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public PerfInterval[] HistoricalInterval { get; set; }
      public PerfCounterInfo[] PerfCounter { get; set; }

      public PerfMetricId[] QueryAvailablePerfMetric(ManagedObjectReference entity, DateTime? beginTime, DateTime? endTime, int? intervalId) { return this.Invoke<PerfMetricId[]>("QueryAvailablePerfMetric", entity, beginTime, endTime, intervalId); }
      public PerfCounterInfo[] QueryPerfCounter(int[] counterId) { return this.Invoke<PerfCounterInfo[]>("QueryPerfCounter", (object)counterId); }
      public PerfProviderSummary QueryPerfProviderSummary(ManagedObjectReference entity) { return this.Invoke<PerfProviderSummary>("QueryPerfProviderSummary", entity); }
      public PerfEntityMetricBase[] QueryPerf(PerfQuerySpec[] querySpec) { return this.Invoke<PerfEntityMetricBase[]>("QueryPerf", (object)querySpec); }
      public void CreatePerfInterval(PerfInterval intervalId) { this.Invoke<object>("CreatePerfInterval", intervalId); }
      public void UpdatePerfInterval(PerfInterval interval) { this.Invoke<object>("UpdatePerfInterval", interval); }
      public void RemovePerfInterval(int samplePeriod) { this.Invoke<object>("RemovePerfInterval", samplePeriod); }
   }

   public partial class ProfileComplianceManager : ViewBase
   {
      public ProfileComplianceManager() { }
      public ProfileComplianceManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ComplianceResult[] CheckCompliance(ManagedObjectReference[] profile, ManagedObjectReference[] entity) { return this.Invoke<ComplianceResult[]>("CheckCompliance", profile, entity); }
      public ComplianceResult[] QueryComplianceStatus(ManagedObjectReference[] profile, ManagedObjectReference[] entity) { return this.Invoke<ComplianceResult[]>("QueryComplianceStatus", profile, entity); }
   }

   public partial class HostProfileManager : ViewBase
   {
      public HostProfileManager() { }
      public HostProfileManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] Profile { get; set; }

      public ManagedObjectReference CreateProfile(ProfileCreateSpec createSpec) { return this.Invoke<ManagedObjectReference>("CreateProfile", createSpec); }
      public ManagedObjectReference ApplyHostConfig_Task(ManagedObjectReference host, HostConfigSpec configSpec, ProfileDeferredPolicyOptionParameter[] userInput) { return this.InvokeTask("ApplyHostConfig", host, configSpec, userInput); }
   }

   public partial class HostProfile : ViewBase
   {
      public HostProfile() { }
      public HostProfile(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string Name { get; set; }
      public ProfileConfigInfo Config { get; set; }
      public ManagedObjectReference ReferenceHost { get; set; }
      public ManagedObjectReference[] Entity { get; set; }

      public void AssociateProfile(ManagedObjectReference[] entity) { this.Invoke<object>("AssociateProfile", (object)entity); }
      public void DissociateProfile(ManagedObjectReference[] entity) { this.Invoke<object>("DissociateProfile", (object)entity); }
      public void DestroyProfile() { this.Invoke<object>("DestroyProfile"); }
      public ProfileExecuteResult ExecuteHostProfile(ManagedObjectReference host, ProfileDeferredPolicyOptionParameter[] deferredParam) { return this.Invoke<ProfileExecuteResult>("ExecuteHostProfile", host, deferredParam); }
      public string ExportProfile() { return this.Invoke<string>("ExportProfile"); }
      public void UpdateHostProfile(HostProfileConfigSpec config) { this.Invoke<object>("UpdateHostProfile", config); }
      public void UpdateReferenceHost(ManagedObjectReference host) { this.Invoke<object>("UpdateReferenceHost", host); }
   }

   public partial class StorageResourceManager : ViewBase
   {
      public StorageResourceManager() { }
      public StorageResourceManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public StoragePlacementResult RecommendDatastores(StoragePlacementSpec storageSpec) { return this.Invoke<StoragePlacementResult>("RecommendDatastores", storageSpec); }
      public ManagedObjectReference ApplyStorageDrsRecommendation_Task(string[] key) { return this.InvokeTask("ApplyStorageDrsRecommendation", (object)key); }
      public ApplyStorageRecommendationResult ApplyStorageDrsRecommendation(string[] key) { return (ApplyStorageRecommendationResult)this.InvokeAndWait("ApplyStorageDrsRecommendation", (object)key); }
      public void ConfigureDatastoreIORM(ManagedObjectReference datastore, StorageIORMConfigSpec spec) { this.InvokeAndWait("ConfigureDatastoreIORM", datastore, spec); }
      public void ConfigureStorageDrsForPod(ManagedObjectReference pod, StorageDrsConfigSpec spec, bool modify) { this.InvokeAndWait("ConfigureStorageDrsForPod", pod, spec, modify); }
   }

   public partial class UserDirectory : ViewBase
   {
      public UserDirectory() { }
      public UserDirectory(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string[] DomainList { get; set; }

      public UserSearchResult[] RetrieveUserGroups(string domain, string searchStr, string belongsToGroup, string belongsToUser, bool exactMatch, bool findUsers, bool findGroups) { return this.Invoke<UserSearchResult[]>("RetrieveUserGroups", domain, searchStr, belongsToGroup, belongsToUser, exactMatch, findUsers, findGroups); }
   }

   public partial class VirtualMachineSnapshot : ViewBase
   {
      public VirtualMachineSnapshot() { }
      public VirtualMachineSnapshot(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public VirtualMachineConfigInfo Config { get; set; }
      public ManagedObjectReference[] ChildSnapshot { get; set; }
      public ManagedObjectReference Vm { get; set; }

      public ManagedObjectReference RemoveSnapshot_Task(bool removeChildren, bool? consolidate) { return this.InvokeTask("RemoveSnapshot", removeChildren, consolidate); }
      public ManagedObjectReference RevertToSnapshot_Task(ManagedObjectReference host, bool? suppressPowerOn) { return this.InvokeTask("RevertToSnapshot", host, suppressPowerOn); }
      public void RenameSnapshot(string name, string description) { this.Invoke<object>("RenameSnapshot", name, description); }
   }
}
