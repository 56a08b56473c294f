// Stand-in for the EvteTo.Vim client library: the views of inventory entities, written from their callers in this project.
using System;
using EvteTo.Vim.Server;

namespace EvteTo.Vim
{
   public partial class ManagedEntity : EntityViewBase
   {
      public ManagedEntity() { }

      public ManagedEntity(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string Name { get; set; }
      public ManagedObjectReference Parent { get; set; }
      public ManagedEntityStatus? OverallStatus { get; set; }
      public AlarmState[] DeclaredAlarmState { get; set; }
      public CustomFieldValue[] CustomValue { get; set; }
      public CustomFieldValue[] Value { get; set; }
      public CustomFieldDef[] AvailableField { get; set; }
      public ConfigIssue[] ConfigIssue { get; set; }
      public Permission[] Permission { get; set; }
      public ManagedObjectReference[] RecentTask { get; set; }

      public ManagedObjectReference Destroy_Task() { return this.InvokeTask("Destroy"); }
      public ManagedObjectReference Rename_Task(string newName) { return this.InvokeTask("Rename", newName); }
      public void Rename(string newName) { this.InvokeAndWait("Rename", newName); }
   }

   public partial class Folder : ManagedEntity
   {
      public Folder() { }

      public Folder(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string[] ChildType { get; set; }
      public ManagedObjectReference[] ChildEntity { get; set; }

      public ManagedObjectReference CreateFolder(string name) { return this.Invoke<ManagedObjectReference>("CreateFolder", name); }
      public ManagedObjectReference CreateStoragePod(string name) { return this.Invoke<ManagedObjectReference>("CreateStoragePod", name); }
      public ManagedObjectReference CreateDatacenter(string name) { return this.Invoke<ManagedObjectReference>("CreateDatacenter", name); }
      public ManagedObjectReference CreateCluster(string name, ClusterConfigSpec spec) { return this.Invoke<ManagedObjectReference>("CreateCluster", name, spec); }
      public ManagedObjectReference CreateClusterEx(string name, ClusterConfigSpecEx spec) { return this.Invoke<ManagedObjectReference>("CreateClusterEx", name, spec); }
      public ManagedObjectReference CreateVM_Task(VirtualMachineConfigSpec config, ManagedObjectReference pool, ManagedObjectReference host) { return this.InvokeTask("CreateVM", config, pool, host); }
      public ManagedObjectReference RegisterVM_Task(string path, string name, bool asTemplate, ManagedObjectReference pool, ManagedObjectReference host) { return this.InvokeTask("RegisterVM", path, name, asTemplate, pool, host); }
      public ManagedObjectReference AddStandaloneHost_Task(HostConnectSpec spec, ComputeResourceConfigSpec compResSpec, bool addConnected, string license) { return this.InvokeTask("AddStandaloneHost", spec, compResSpec, addConnected, license); }
      public ManagedObjectReference MoveIntoFolder_Task(ManagedObjectReference[] list) { return this.InvokeTask("MoveIntoFolder", (object)list); }
      public ManagedObjectReference UnregisterAndDestroy_Task() { return this.InvokeTask("UnregisterAndDestroy"); }
   }

   public partial class StoragePod : Folder
   {
      public StoragePod() { }

      public StoragePod(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public PodStorageDrsEntry PodStorageDrsEntry { get; set; }
      public StoragePodSummary Summary { get; set; }
   }

   public partial class Datacenter : ManagedEntity
   {
      public Datacenter() { }

      public Datacenter(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference VmFolder { get; set; }
      public ManagedObjectReference HostFolder { get; set; }
      public ManagedObjectReference DatastoreFolder { get; set; }
      public ManagedObjectReference NetworkFolder { get; set; }
      public ManagedObjectReference[] Datastore { get; set; }
      public ManagedObjectReference[] Network { get; set; }

      public HostConnectInfo QueryConnectionInfo(string hostname, int port, string username, string password, string sslThumbprint) { return this.Invoke<HostConnectInfo>("QueryConnectionInfo", hostname, port, username, password, sslThumbprint); }
   }

   public partial class ComputeResource : ManagedEntity
   {
      public ComputeResource() { }

      public ComputeResource(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] Host { get; set; }
      public ManagedObjectReference ResourcePool { get; set; }
      public ManagedObjectReference[] Datastore { get; set; }
      public ManagedObjectReference[] Network { get; set; }
      public ManagedObjectReference EnvironmentBrowser { get; set; }
      public ComputeResourceSummary Summary { get; set; }
      public ComputeResourceConfigInfo ConfigurationEx { get; set; }

      public ManagedObjectReference ReconfigureComputeResource_Task(ComputeResourceConfigSpec spec, bool modify) { return this.InvokeTask("ReconfigureComputeResource", spec, modify); }
      public void ReconfigureComputeResource(ComputeResourceConfigSpec spec, bool modify) { this.InvokeAndWait("ReconfigureComputeResource", spec, modify); }
   }

   public partial class ClusterComputeResource : ComputeResource
   {
      public ClusterComputeResource() { }

      public ClusterComputeResource(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ClusterConfigInfo Configuration { get; set; }
      public ClusterRecommendation[] Recommendation { get; set; }

      public ManagedObjectReference ReconfigureCluster_Task(ClusterConfigSpec spec, bool modify) { return this.InvokeTask("ReconfigureCluster", spec, modify); }
      public ManagedObjectReference AddHost_Task(HostConnectSpec spec, bool asConnected, ManagedObjectReference resourcePool, string license) { return this.InvokeTask("AddHost", spec, asConnected, resourcePool, license); }
      public ManagedObjectReference MoveHostInto_Task(ManagedObjectReference host, ManagedObjectReference resourcePool) { return this.InvokeTask("MoveHostInto", host, resourcePool); }
      public void RefreshRecommendation() { this.Invoke<object>("RefreshRecommendation"); }
      public void ApplyRecommendation(string key) { this.Invoke<object>("ApplyRecommendation", key); }
      public ClusterDasAdvancedRuntimeInfo RetrieveDasAdvancedRuntimeInfo() { return this.Invoke<ClusterDasAdvancedRuntimeInfo>("RetrieveDasAdvancedRuntimeInfo"); }
   }

   public partial class ResourcePool : ManagedEntity
   {
      public ResourcePool() { }

      public ResourcePool(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference Owner { get; set; }
      public ManagedObjectReference[] ChildResourcePool { get; set; }
      public ManagedObjectReference[] Vm { get; set; }
      public ResourceConfigSpec Config { get; set; }

      public ManagedObjectReference CreateResourcePool(string name, ResourceConfigSpec spec) { return this.Invoke<ManagedObjectReference>("CreateResourcePool", name, spec); }
      public ManagedObjectReference CreateVApp(string name, ResourceConfigSpec resSpec, VAppConfigSpec configSpec, ManagedObjectReference vmFolder) { return this.Invoke<ManagedObjectReference>("CreateVApp", name, resSpec, configSpec, vmFolder); }
      public ManagedObjectReference CreateChildVM_Task(VirtualMachineConfigSpec config, ManagedObjectReference host) { return this.InvokeTask("CreateChildVM", config, host); }
      public ManagedObjectReference ImportVApp(ImportSpec spec, ManagedObjectReference folder, ManagedObjectReference host) { return this.Invoke<ManagedObjectReference>("ImportVApp", spec, folder, host); }
      public void MoveIntoResourcePool(ManagedObjectReference[] list) { this.Invoke<object>("MoveIntoResourcePool", (object)list); }
      public void UpdateConfig(string name, ResourceConfigSpec config) { this.Invoke<object>("UpdateConfig", name, config); }
   }

   public partial class VirtualApp : ResourcePool
   {
      public VirtualApp() { }

      public VirtualApp(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference ParentFolder { get; set; }
      public ManagedObjectReference ParentVApp { get; set; }
      public ManagedObjectReference[] Datastore { get; set; }
      public ManagedObjectReference[] Network { get; set; }
      public VirtualAppSummary Summary { get; set; }

      public ManagedObjectReference CloneVApp_Task(string name, ManagedObjectReference target, VAppCloneSpec spec) { return this.InvokeTask("CloneVApp", name, target, spec); }
      public ManagedObjectReference PowerOnVApp_Task() { return this.InvokeTask("PowerOnVApp"); }
      public ManagedObjectReference PowerOffVApp_Task(bool force) { return this.InvokeTask("PowerOffVApp", force); }
      public ManagedObjectReference unregisterVApp_Task() { return this.InvokeTask("unregisterVApp"); }
      public ManagedObjectReference ExportVApp() { return this.Invoke<ManagedObjectReference>("ExportVApp"); }
   }

   public partial class HostSystem : ManagedEntity
   {
      public HostSystem() { }

      public HostSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostConfigInfo Config { get; set; }
      public HostConfigManager ConfigManager { get; set; }
      public HostRuntimeInfo Runtime { get; set; }
      public HostListSummary Summary { get; set; }
      public HostHardwareInfo Hardware { get; set; }
      public ManagedObjectReference[] Vm { get; set; }
      public ManagedObjectReference[] Datastore { get; set; }
      public ManagedObjectReference[] Network { get; set; }
      public ManagedObjectReference DatastoreBrowser { get; set; }

      public ManagedObjectReference DisconnectHost_Task() { return this.InvokeTask("DisconnectHost"); }
      public ManagedObjectReference ReconnectHost_Task(HostConnectSpec cnxSpec, object reconnectSpec) { return this.InvokeTask("ReconnectHost", cnxSpec, reconnectSpec); }
      public void EnterMaintenanceMode(int timeout, bool? evacuatePoweredOffVms) { this.InvokeAndWait("EnterMaintenanceMode", timeout, evacuatePoweredOffVms); }
      public ManagedObjectReference ExitMaintenanceMode_Task(int timeout) { return this.InvokeTask("ExitMaintenanceMode", timeout); }
      public ManagedObjectReference PowerDownHostToStandBy_Task(int timeoutSec, bool? evacuatePoweredOffVms) { return this.InvokeTask("PowerDownHostToStandBy", timeoutSec, evacuatePoweredOffVms); }
      public ManagedObjectReference PowerUpHostFromStandBy_Task(int timeoutSec) { return this.InvokeTask("PowerUpHostFromStandBy", timeoutSec); }
      public ManagedObjectReference RebootHost_Task(bool force) { return this.InvokeTask("RebootHost", force); }
      public void RebootHost(bool force) { this.InvokeAndWait("RebootHost", force); }
      public ManagedObjectReference ShutdownHost_Task(bool force) { return this.InvokeTask("ShutdownHost", force); }
   }

   public partial class VirtualMachine : ManagedEntity
   {
      public VirtualMachine() { }

      public VirtualMachine(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public VirtualMachineConfigInfo Config { get; set; }
      public VirtualMachineRuntimeInfo Runtime { get; set; }
      public GuestInfo Guest { get; set; }
      public VirtualMachineSummary Summary { get; set; }
      public VirtualMachineSnapshotInfo Snapshot { get; set; }
      public VirtualMachineFileLayout Layout { get; set; }
      public VirtualMachineFileLayoutEx LayoutEx { get; set; }
      public VirtualMachineStorageInfo Storage { get; set; }
      public ManagedObjectReference ResourcePool { get; set; }
      public ManagedObjectReference ParentVApp { get; set; }
      public ManagedObjectReference[] Datastore { get; set; }
      public ManagedObjectReference[] Network { get; set; }
      public ManagedObjectReference EnvironmentBrowser { get; set; }

      public ManagedObjectReference PowerOnVM_Task(ManagedObjectReference host) { return this.InvokeTask("PowerOnVM", host); }
      public void PowerOnVM(ManagedObjectReference host) { this.InvokeAndWait("PowerOnVM", host); }
      public ManagedObjectReference PowerOffVM_Task() { return this.InvokeTask("PowerOffVM"); }
      public ManagedObjectReference ResetVM_Task() { return this.InvokeTask("ResetVM"); }
      public ManagedObjectReference SuspendVM_Task() { return this.InvokeTask("SuspendVM"); }
      public void ShutdownGuest() { this.Invoke<object>("ShutdownGuest"); }
      public void RebootGuest() { this.Invoke<object>("RebootGuest"); }
      public void StandbyGuest() { this.Invoke<object>("StandbyGuest"); }
      public ManagedObjectReference ReconfigVM_Task(VirtualMachineConfigSpec spec) { return this.InvokeTask("ReconfigVM", spec); }
      public void ReconfigVM(VirtualMachineConfigSpec spec) { this.InvokeAndWait("ReconfigVM", spec); }
      public ManagedObjectReference CloneVM_Task(ManagedObjectReference folder, string name, VirtualMachineCloneSpec spec) { return this.InvokeTask("CloneVM", folder, name, spec); }
      public ManagedObjectReference RelocateVM_Task(VirtualMachineRelocateSpec spec, VirtualMachineMovePriority? priority) { return this.InvokeTask("RelocateVM", spec, priority); }
      public ManagedObjectReference CreateSnapshot_Task(string name, string description, bool memory, bool quiesce) { return this.InvokeTask("CreateSnapshot", name, description, memory, quiesce); }
      public ManagedObjectReference CustomizeVM_Task(CustomizationSpec spec) { return this.InvokeTask("CustomizeVM", spec); }
      public void CheckCustomizationSpec(CustomizationSpec spec) { this.Invoke<object>("CheckCustomizationSpec", spec); }
      public void MarkAsTemplate() { this.Invoke<object>("MarkAsTemplate"); }
      public void MarkAsVirtualMachine(ManagedObjectReference pool, ManagedObjectReference host) { this.Invoke<object>("MarkAsVirtualMachine", pool, host); }
      public void UnregisterVM() { this.Invoke<object>("UnregisterVM"); }
      public void AnswerVM(string questionId, string answerChoice) { this.Invoke<object>("AnswerVM", questionId, answerChoice); }
      public void MountToolsInstaller() { this.Invoke<object>("MountToolsInstaller"); }
      public void UnmountToolsInstaller() { this.Invoke<object>("UnmountToolsInstaller"); }
      public ManagedObjectReference UpgradeTools_Task(string installerOptions) { return this.InvokeTask("UpgradeTools", installerOptions); }
      public void UpgradeVM(string version) { this.InvokeAndWait("UpgradeVM", version); }
      public ManagedObjectReference ExportVm() { return this.Invoke<ManagedObjectReference>("ExportVm"); }
   }

   public partial class Datastore : ManagedEntity
   {
      public Datastore() { }

      public Datastore(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public DatastoreInfo Info { get; set; }
      public DatastoreSummary Summary { get; set; }
      public DatastoreCapability Capability { get; set; }
      public StorageIORMInfo IormConfiguration { get; set; }
      public ManagedObjectReference Browser { get; set; }
      public DatastoreHostMount[] Host { get; set; }
      public ManagedObjectReference[] Vm { get; set; }

      public StoragePlacementResult DatastoreEnterMaintenanceMode() { return this.Invoke<StoragePlacementResult>("DatastoreEnterMaintenanceMode"); }
      public ManagedObjectReference DatastoreExitMaintenanceMode_Task() { return this.InvokeTask("DatastoreExitMaintenanceMode"); }
      public void RenameDatastore(string newName) { this.Invoke<object>("Rename", newName); }
   }

   public partial class Network : ManagedEntity
   {
      public Network() { }

      public Network(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] Host { get; set; }
      public ManagedObjectReference[] Vm { get; set; }
      public NetworkSummary Summary { get; set; }
   }

   public partial class DistributedVirtualPortgroup : Network
   {
      public DistributedVirtualPortgroup() { }

      public DistributedVirtualPortgroup(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string Key { get; set; }
      public DVPortgroupConfigInfo Config { get; set; }
   }

   public partial class DistributedVirtualSwitch : ManagedEntity
   {
      public DistributedVirtualSwitch() { }

      public DistributedVirtualSwitch(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string Uuid { get; set; }
      public DVSConfigInfo Config { get; set; }
      public DVSSummary Summary { get; set; }
      public ManagedObjectReference[] Portgroup { get; set; }

      public DistributedVirtualPort[] FetchDVPorts(DistributedVirtualSwitchPortCriteria criteria) { return this.Invoke<DistributedVirtualPort[]>("FetchDVPorts", criteria); }
   }
}
