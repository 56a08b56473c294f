// Stand-in for the EvteTo.Vim client library: the views of a host's configuration managers, written from their callers in this project.
using System;

namespace EvteTo.Vim
{
   public partial class HostNetworkSystem : ViewBase
   {
      public HostNetworkSystem() { }
      public HostNetworkSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostNetworkInfo NetworkInfo { get; set; }
      public HostNetworkConfig NetworkConfig { get; set; }
      public HostDnsConfig DnsConfig { get; set; }
      public HostIpRouteConfig IpRouteConfig { get; set; }
      public HostIpRouteConfig ConsoleIpRouteConfig { get; set; }

      public void AddVirtualSwitch(string vswitchName, HostVirtualSwitchSpec spec) { this.Invoke<object>("AddVirtualSwitch", vswitchName, spec); }
      public void UpdateVirtualSwitch(string vswitchName, HostVirtualSwitchSpec spec) { this.Invoke<object>("UpdateVirtualSwitch", vswitchName, spec); }
      public void RemoveVirtualSwitch(string vswitchName) { this.Invoke<object>("RemoveVirtualSwitch", vswitchName); }
      public void AddPortGroup(HostPortGroupSpec portgrp) { this.Invoke<object>("AddPortGroup", portgrp); }
      public void UpdatePortGroup(string pgName, HostPortGroupSpec portgrp) { this.Invoke<object>("UpdatePortGroup", pgName, portgrp); }
      public void RemovePortGroup(string pgName) { this.Invoke<object>("RemovePortGroup", pgName); }
      public string AddVirtualNic(string portgroup, HostVirtualNicSpec nic) { return this.Invoke<string>("AddVirtualNic", portgroup, nic); }
      public void UpdateVirtualNic(string device, HostVirtualNicSpec nic) { this.Invoke<object>("UpdateVirtualNic", device, nic); }
      public void RemoveVirtualNic(string device) { this.Invoke<object>("RemoveVirtualNic", device); }
      public string AddServiceConsoleVirtualNic(string portgroup, HostVirtualNicSpec nic) { return this.Invoke<string>("AddServiceConsoleVirtualNic", portgroup, nic); }
      public void UpdateServiceConsoleVirtualNic(string device, HostVirtualNicSpec nic) { this.Invoke<object>("UpdateServiceConsoleVirtualNic", device, nic); }
      public void RemoveServiceConsoleVirtualNic(string device) { this.Invoke<object>("RemoveServiceConsoleVirtualNic", device); }
      public void UpdatePhysicalNicLinkSpeed(string device, PhysicalNicLinkInfo linkSpeed) { this.Invoke<object>("UpdatePhysicalNicLinkSpeed", device, linkSpeed); }
      public void UpdateDnsConfig(HostDnsConfig config) { this.Invoke<object>("UpdateDnsConfig", config); }
      public void UpdateIpRouteConfig(HostIpRouteConfig config) { this.Invoke<object>("UpdateIpRouteConfig", config); }
      public void UpdateConsoleIpRouteConfig(HostIpRouteConfig config) { this.Invoke<object>("UpdateConsoleIpRouteConfig", config); }
      public void UpdateIpRouteTableConfig(HostIpRouteTableConfig config) { this.Invoke<object>("UpdateIpRouteTableConfig", config); }
      public HostNetworkConfigResult UpdateNetworkConfig(HostNetworkConfig config, string changeMode) { return this.Invoke<HostNetworkConfigResult>("UpdateNetworkConfig", config, changeMode); }
   }

   public partial class HostStorageSystem : ViewBase
   {
      public HostStorageSystem() { }
      public HostStorageSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostStorageDeviceInfo StorageDeviceInfo { get; set; }
      public HostFileSystemVolumeInfo FileSystemVolumeInfo { get; set; }

      public HostDiskPartitionInfo[] RetrieveDiskPartitionInfo(string[] devicePath) { return this.Invoke<HostDiskPartitionInfo[]>("RetrieveDiskPartitionInfo", (object)devicePath); }
      public HostDiskPartitionInfo ComputeDiskPartitionInfo(string devicePath, HostDiskPartitionLayout layout, string partitionFormat) { return this.Invoke<HostDiskPartitionInfo>("ComputeDiskPartitionInfo", devicePath, layout, partitionFormat); }
      public void UpdateDiskPartitions(string devicePath, HostDiskPartitionSpec spec) { this.Invoke<object>("UpdateDiskPartitions", devicePath, spec); }
      public HostVmfsVolume FormatVmfs(HostVmfsSpec createSpec) { return this.Invoke<HostVmfsVolume>("FormatVmfs", createSpec); }
      public void SetMultipathLunPolicy(string lunId, HostMultipathInfoLogicalUnitPolicy policy) { this.Invoke<object>("SetMultipathLunPolicy", lunId, policy); }
      public void EnableMultipathPath(string pathName) { this.Invoke<object>("EnableMultipathPath", pathName); }
      public void DisableMultipathPath(string pathName) { this.Invoke<object>("DisableMultipathPath", pathName); }
      public void AddInternetScsiSendTargets(string iScsiHbaDevice, HostInternetScsiHbaSendTarget[] targets) { this.Invoke<object>("AddInternetScsiSendTargets", iScsiHbaDevice, targets); }
      public void RemoveInternetScsiSendTargets(string iScsiHbaDevice, HostInternetScsiHbaSendTarget[] targets) { this.Invoke<object>("RemoveInternetScsiSendTargets", iScsiHbaDevice, targets); }
      public void AddInternetScsiStaticTargets(string iScsiHbaDevice, HostInternetScsiHbaStaticTarget[] targets) { this.Invoke<object>("AddInternetScsiStaticTargets", iScsiHbaDevice, targets); }
      public void RemoveInternetScsiStaticTargets(string iScsiHbaDevice, HostInternetScsiHbaStaticTarget[] targets) { this.Invoke<object>("RemoveInternetScsiStaticTargets", iScsiHbaDevice, targets); }
      public void UpdateInternetScsiAuthenticationProperties(string iScsiHbaDevice, HostInternetScsiHbaAuthenticationProperties authenticationProperties, HostInternetScsiHbaTargetSet targetSet) { this.Invoke<object>("UpdateInternetScsiAuthenticationProperties", iScsiHbaDevice, authenticationProperties, targetSet); }
      public void UpdateInternetScsiName(string iScsiHbaDevice, string iScsiName) { this.Invoke<object>("UpdateInternetScsiName", iScsiHbaDevice, iScsiName); }
      public void UpdateSoftwareInternetScsiEnabled(bool enabled) { this.Invoke<object>("UpdateSoftwareInternetScsiEnabled", enabled); }
      public void RescanAllHba() { this.Invoke<object>("RescanAllHba"); }
      public void RescanVmfs() { this.Invoke<object>("RescanVmfs"); }
      public void RefreshStorageSystem() { this.Invoke<object>("RefreshStorageSystem"); }
   }

   public partial class HostDatastoreSystem : ViewBase
   {
      public HostDatastoreSystem() { }
      public HostDatastoreSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] Datastore { get; set; }

      public ManagedObjectReference CreateNasDatastore(HostNasVolumeSpec spec) { return this.Invoke<ManagedObjectReference>("CreateNasDatastore", spec); }
      public ManagedObjectReference CreateVmfsDatastore(VmfsDatastoreCreateSpec spec) { return this.Invoke<ManagedObjectReference>("CreateVmfsDatastore", spec); }
      public VmfsDatastoreOption[] QueryVmfsDatastoreCreateOptions(string devicePath, int? vmfsMajorVersion) { return this.Invoke<VmfsDatastoreOption[]>("QueryVmfsDatastoreCreateOptions", devicePath, vmfsMajorVersion); }
      public HostScsiDisk[] QueryAvailableDisksForVmfs(ManagedObjectReference datastore) { return this.Invoke<HostScsiDisk[]>("QueryAvailableDisksForVmfs", datastore); }
      public void RemoveDatastore(ManagedObjectReference datastore) { this.Invoke<object>("RemoveDatastore", datastore); }
      public void UpdateLocalSwapDatastore(ManagedObjectReference datastore) { this.Invoke<object>("UpdateLocalSwapDatastore", datastore); }
   }

   public partial class HostDatastoreBrowser : ViewBase
   {
      public HostDatastoreBrowser() { }
      public HostDatastoreBrowser(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public ManagedObjectReference[] Datastore { get; set; }

      public HostDatastoreBrowserSearchResults SearchDatastore(string datastorePath, HostDatastoreBrowserSearchSpec searchSpec) { return (HostDatastoreBrowserSearchResults)this.InvokeAndWait("SearchDatastore", datastorePath, searchSpec); }
      public HostDatastoreBrowserSearchResults[] SearchDatastoreSubFolders(string datastorePath, HostDatastoreBrowserSearchSpec searchSpec) { return (HostDatastoreBrowserSearchResults[])this.InvokeAndWait("SearchDatastoreSubFolders", datastorePath, searchSpec); }
      public void DeleteFile(string datastorePath) { this.Invoke<object>("DeleteFile", datastorePath); }
   }

   public partial class HostDateTimeSystem : ViewBase
   {
      public HostDateTimeSystem() { }
      public HostDateTimeSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostDateTimeInfo DateTimeInfo { get; set; }

      public void UpdateDateTimeConfig(HostDateTimeConfig config) { this.Invoke<object>("UpdateDateTimeConfig", config); }
      public HostDateTimeSystemTimeZone[] QueryAvailableTimeZones() { return this.Invoke<HostDateTimeSystemTimeZone[]>("QueryAvailableTimeZones"); }
   }

   public partial class HostDiagnosticSystem : ViewBase
   {
      public HostDiagnosticSystem() { }
      public HostDiagnosticSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostDiagnosticPartition ActivePartition { get; set; }

      public HostDiagnosticPartition[] QueryAvailablePartition() { return this.Invoke<HostDiagnosticPartition[]>("QueryAvailablePartition"); }
      public void SelectActivePartition(HostScsiDiskPartition partition) { this.Invoke<object>("SelectActivePartition", partition); }
   }

   public partial class HostFirewallSystem : ViewBase
   {
      public HostFirewallSystem() { }
      public HostFirewallSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostFirewallInfo FirewallInfo { get; set; }

      public void EnableRuleset(string id) { this.Invoke<object>("EnableRuleset", id); }
      public void DisableRuleset(string id) { this.Invoke<object>("DisableRuleset", id); }
      public void UpdateDefaultPolicy(HostFirewallDefaultPolicy defaultPolicy) { this.Invoke<object>("UpdateDefaultPolicy", defaultPolicy); }
   }

   public partial class HostFirmwareSystem : ViewBase
   {
      public HostFirmwareSystem() { }
      public HostFirmwareSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string BackupFirmwareConfiguration() { return this.Invoke<string>("BackupFirmwareConfiguration"); }
      public string QueryFirmwareConfigUploadURL() { return this.Invoke<string>("QueryFirmwareConfigUploadURL"); }
      public void ResetFirmwareToFactoryDefaults() { this.Invoke<object>("ResetFirmwareToFactoryDefaults"); }
      public void RestoreFirmwareConfiguration(bool force) { this.Invoke<object>("RestoreFirmwareConfiguration", force); }
   }

   public partial class HostKernelModuleSystem : ViewBase
   {
      public HostKernelModuleSystem() { }
      public HostKernelModuleSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public string[] QueryConfiguredModules() { return this.Invoke<string[]>("QueryConfiguredModules"); }
      public string QueryConfiguredModuleOptionString(string name) { return this.Invoke<string>("QueryConfiguredModuleOptionString", name); }
      public void UpdateModuleOptionString(string name, string options) { this.Invoke<object>("UpdateModuleOptionString", name, options); }
   }

   public partial class HostLocalAccountManager : ViewBase
   {
      public HostLocalAccountManager() { }
      public HostLocalAccountManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public void CreateUser(HostAccountSpec user) { this.Invoke<object>("CreateUser", user); }
      public void UpdateUser(HostAccountSpec user) { this.Invoke<object>("UpdateUser", user); }
      public void RemoveUser(string userName) { this.Invoke<object>("RemoveUser", userName); }
      public void CreateGroup(HostAccountSpec group) { this.Invoke<object>("CreateGroup", group); }
      public void RemoveGroup(string groupName) { this.Invoke<object>("RemoveGroup", groupName); }
      public void AssignUserToGroup(string user, string group) { this.Invoke<object>("AssignUserToGroup", user, group); }
      public void UnassignUserFromGroup(string user, string group) { this.Invoke<object>("UnassignUserFromGroup", user, group); }
   }

   public partial class HostPatchManager : ViewBase
   {
      public HostPatchManager() { }
      public HostPatchManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public void InstallHostPatch(HostPatchManagerLocator repository, string updateID, bool? force) { this.InvokeAndWait("InstallHostPatch", repository, updateID, force); }
      public HostPatchManagerStatus[] ScanHostPatch(HostPatchManagerLocator repository, string[] updateID) { return (HostPatchManagerStatus[])this.InvokeAndWait("ScanHostPatch", repository, updateID); }
      public HostPatchManagerResult QueryHostPatch(HostPatchManagerPatchManagerOperationSpec spec) { return (HostPatchManagerResult)this.InvokeAndWait("QueryHostPatch", spec); }
      public HostPatchManagerResult ScanHostPatchV2(string[] metaUrls, string[] bundleUrls, HostPatchManagerPatchManagerOperationSpec spec) { return (HostPatchManagerResult)this.InvokeAndWait("ScanHostPatchV2", metaUrls, bundleUrls, spec); }
      public HostPatchManagerResult InstallHostPatchV2(string[] metaUrls, string[] bundleUrls, string[] vibUrls, HostPatchManagerPatchManagerOperationSpec spec) { return (HostPatchManagerResult)this.InvokeAndWait("InstallHostPatchV2", metaUrls, bundleUrls, vibUrls, spec); }
   }

   public partial class HostServiceSystem : ViewBase
   {
      public HostServiceSystem() { }
      public HostServiceSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostServiceInfo ServiceInfo { get; set; }

      public void RefreshServices() { this.Invoke<object>("RefreshServices"); }
      public void StartService(string id) { this.Invoke<object>("StartService", id); }
      public void StopService(string id) { this.Invoke<object>("StopService", id); }
      public void RestartService(string id) { this.Invoke<object>("RestartService", id); }
      public void UpdateServicePolicy(string id, string policy) { this.Invoke<object>("UpdateServicePolicy", id, policy); }
   }

   public partial class HostSnmpSystem : ViewBase
   {
      public HostSnmpSystem() { }
      public HostSnmpSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostSnmpConfigSpec Configuration { get; set; }

      public void ReconfigureSnmpAgent(HostSnmpConfigSpec spec) { this.Invoke<object>("ReconfigureSnmpAgent", spec); }
      public void SendTestNotification() { this.Invoke<object>("SendTestNotification"); }
   }

   public partial class HostAutoStartManager : ViewBase
   {
      public HostAutoStartManager() { }
      public HostAutoStartManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostAutoStartManagerConfig Config { get; set; }

      public void ReconfigureAutostart(HostAutoStartManagerConfig spec) { this.Invoke<object>("ReconfigureAutostart", spec); }
   }

   public partial class HostAuthenticationManager : ViewBase
   {
      public HostAuthenticationManager() { }
      public HostAuthenticationManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostAuthenticationManagerInfo Info { get; set; }
      public ManagedObjectReference[] SupportedStore { get; set; }
   }

   public partial class HostActiveDirectoryAuthentication : ViewBase
   {
      public HostActiveDirectoryAuthentication() { }
      public HostActiveDirectoryAuthentication(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostAuthenticationStoreInfo Info { get; set; }

      public ManagedObjectReference JoinDomain_Task(string domainName, string userName, string password) { return this.InvokeTask("JoinDomain", domainName, userName, password); }
      public ManagedObjectReference LeaveCurrentDomain_Task(bool force) { return this.InvokeTask("LeaveCurrentDomain", force); }
   }

   public partial class HostVMotionSystem : ViewBase
   {
      public HostVMotionSystem() { }
      public HostVMotionSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostVMotionNetConfig NetConfig { get; set; }

      public void SelectVnic(string device) { this.Invoke<object>("SelectVnic", device); }
      public void DeselectVnic() { this.Invoke<object>("DeselectVnic"); }
   }

   public partial class HostVirtualNicManager : ViewBase
   {
      public HostVirtualNicManager() { }
      public HostVirtualNicManager(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostVirtualNicManagerInfo Info { get; set; }

      public void SelectVnicForNicType(string nicType, string device) { this.Invoke<object>("SelectVnicForNicType", nicType, device); }
      public void DeselectVnicForNicType(string nicType, string device) { this.Invoke<object>("DeselectVnicForNicType", nicType, device); }
   }
}
