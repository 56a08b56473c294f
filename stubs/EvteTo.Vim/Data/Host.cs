// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class AuthorizationDescription : DynamicData
   {
      public ElementDescription[] Privilege { get; set; }
      public ElementDescription[] PrivilegeGroup { get; set; }
   }
   public class AuthorizationPrivilege : DynamicData
   {
      public bool OnParent { get; set; }
      public string PrivGroupName { get; set; }
      public string PrivId { get; set; }
   }
   public class AuthorizationRole : DynamicData
   {
      public Description Info { get; set; }
      public string Name { get; set; }
      public string[] Privilege { get; set; }
      public int RoleId { get; set; }
      public bool System { get; set; }
   }
   public class AutoStartDefaults : DynamicData
   {
      public bool? Enabled { get; set; }
      public int? StartDelay { get; set; }
      public string StopAction { get; set; }
      public int? StopDelay { get; set; }
      public bool? WaitForHeartbeat { get; set; }
   }
   public class AutoStartPowerInfo : DynamicData
   {
      public ManagedObjectReference Key { get; set; }
      public string StartAction { get; set; }
      public int StartDelay { get; set; }
      public int StartOrder { get; set; }
      public string StopAction { get; set; }
      public int StopDelay { get; set; }
      public AutoStartWaitHeartbeatSetting WaitForHeartbeat { get; set; }
   }
   public class ComplianceFailure : DynamicData
   {
      public string ExpressionName { get; set; }
      public LocalizableMessage Message { get; set; }
   }
   public class ComplianceResult : DynamicData
   {
      public System.DateTime? CheckTime { get; set; }
      public string ComplianceStatus { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public ComplianceFailure[] Failure { get; set; }
      public ManagedObjectReference Profile { get; set; }
   }
   public class DiagnosticManagerBundleInfo : DynamicData
   {
      public ManagedObjectReference System { get; set; }
      public string Url { get; set; }
   }
   public class DiagnosticManagerLogDescriptor : DynamicData
   {
      public string Creator { get; set; }
      public string FileName { get; set; }
      public string Format { get; set; }
      public Description Info { get; set; }
      public string Key { get; set; }
      public string MimeType { get; set; }
   }
   public class DiagnosticManagerLogHeader : DynamicData
   {
      public int LineEnd { get; set; }
      public int LineStart { get; set; }
      public string[] LineText { get; set; }
   }
   public class HostAccountSpec : DynamicData
   {
      public string Description { get; set; }
      public string Id { get; set; }
      public string Password { get; set; }
   }
   public class HostActiveDirectoryInfo : HostAuthenticationStoreInfo
   {
      public string DomainMembershipStatus { get; set; }
      public string JoinedDomain { get; set; }
      public string[] TrustedDomain { get; set; }
   }
   public class HostAuthenticationManagerInfo : DynamicData
   {
      public HostAuthenticationStoreInfo[] AuthConfig { get; set; }
   }
   public class HostAuthenticationStoreInfo : DynamicData
   {
      public bool Enabled { get; set; }
   }
   public class HostAutoStartManagerConfig : DynamicData
   {
      public AutoStartDefaults Defaults { get; set; }
      public AutoStartPowerInfo[] PowerInfo { get; set; }
   }
   public class HostConfigInfo : DynamicData
   {
      public HostAuthenticationManagerInfo AuthenticationManagerInfo { get; set; }
      public HostAutoStartManagerConfig AutoStart { get; set; }
      public HostDateTimeInfo DateTimeInfo { get; set; }
      public HostFileSystemVolumeInfo FileSystemVolume { get; set; }
      public HostFirewallInfo Firewall { get; set; }
      public ManagedObjectReference Host { get; set; }
      public HostHyperThreadScheduleInfo HyperThread { get; set; }
      public ManagedObjectReference LocalSwapDatastore { get; set; }
      public HostNetworkInfo Network { get; set; }
      public OptionValue[] Option { get; set; }
      public AboutInfo Product { get; set; }
      public HostServiceInfo Service { get; set; }
      public HostStorageDeviceInfo StorageDevice { get; set; }
      public HostVirtualNicManagerInfo VirtualNicManagerInfo { get; set; }
      public HostVMotionInfo Vmotion { get; set; }
   }
   public class HostConfigManager : DynamicData
   {
      public ManagedObjectReference AccountManager { get; set; }
      public ManagedObjectReference AdvancedOption { get; set; }
      public ManagedObjectReference AuthenticationManager { get; set; }
      public ManagedObjectReference AutoStartManager { get; set; }
      public ManagedObjectReference DatastoreSystem { get; set; }
      public ManagedObjectReference DateTimeSystem { get; set; }
      public ManagedObjectReference DiagnosticSystem { get; set; }
      public ManagedObjectReference FirewallSystem { get; set; }
      public ManagedObjectReference FirmwareSystem { get; set; }
      public ManagedObjectReference KernelModuleSystem { get; set; }
      public ManagedObjectReference NetworkSystem { get; set; }
      public ManagedObjectReference PatchManager { get; set; }
      public ManagedObjectReference PciPassthruSystem { get; set; }
      public ManagedObjectReference ServiceSystem { get; set; }
      public ManagedObjectReference SnmpSystem { get; set; }
      public ManagedObjectReference StorageSystem { get; set; }
      public ManagedObjectReference VirtualNicManager { get; set; }
      public ManagedObjectReference VmotionSystem { get; set; }
   }
   public class HostConfigSpec : DynamicData
   {
      public OptionValue[] Option { get; set; }
   }
   public class HostConnectSpec : DynamicData
   {
      public bool Force { get; set; }
      public string HostName { get; set; }
      public string Password { get; set; }
      public int? Port { get; set; }
      public string SslThumbprint { get; set; }
      public string UserName { get; set; }
   }
   public class HostCpuInfo : DynamicData
   {
      public long Hz { get; set; }
      public short NumCpuCores { get; set; }
      public short NumCpuPackages { get; set; }
      public short NumCpuThreads { get; set; }
   }
   public class HostCpuPackage : DynamicData
   {
      public long? BusHz { get; set; }
      public string Description { get; set; }
      public long Hz { get; set; }
      public short Index { get; set; }
      public short[] ThreadId { get; set; }
      public string Vendor { get; set; }
   }
   public class HostHardwareInfo : DynamicData
   {
      public HostCpuInfo CpuInfo { get; set; }
      public HostCpuPackage[] CpuPkg { get; set; }
      public long MemorySize { get; set; }
      public HostPciDevice[] PciDevice { get; set; }
      public HostSystemInfo SystemInfo { get; set; }
   }
   public class HostHardwareSummary : DynamicData
   {
      public int CpuMhz { get; set; }
      public string CpuModel { get; set; }
      public long MemorySize { get; set; }
      public string Model { get; set; }
      public short NumCpuCores { get; set; }
      public short NumCpuPkgs { get; set; }
      public short NumCpuThreads { get; set; }
      public int NumHBAs { get; set; }
      public int NumNics { get; set; }
      public string Uuid { get; set; }
      public string Vendor { get; set; }
   }
   public class HostHyperThreadScheduleInfo : DynamicData
   {
      public bool Active { get; set; }
      public bool Available { get; set; }
      public bool Config { get; set; }
   }
   public class HostListSummary : DynamicData
   {
      public HostConfigSummary Config { get; set; }
      public HostHardwareSummary Hardware { get; set; }
      public ManagedObjectReference Host { get; set; }
      public ManagedEntityStatus OverallStatus { get; set; }
      public HostListSummaryQuickStats QuickStats { get; set; }
      public HostRuntimeInfo Runtime { get; set; }
   }
   public class HostListSummaryQuickStats : DynamicData
   {
      public int? OverallCpuUsage { get; set; }
      public int? OverallMemoryUsage { get; set; }
      public int? Uptime { get; set; }
   }
   public class HostPatchManagerPatchManagerOperationSpec : DynamicData { }
   public class HostPatchManagerResult : DynamicData
   {
      public HostPatchManagerStatus[] Status { get; set; }
      public string XmlResult { get; set; }
   }
   public class HostPatchManagerStatus : DynamicData
   {
      public bool Applicable { get; set; }
      public string Id { get; set; }
      public bool Installed { get; set; }
      public bool ReconnectRequired { get; set; }
      public bool RestartRequired { get; set; }
   }
   public class HostPciDevice : DynamicData
   {
      public byte Bus { get; set; }
      public short ClassId { get; set; }
      public short DeviceId { get; set; }
      public string DeviceName { get; set; }
      public byte Function { get; set; }
      public string Id { get; set; }
      public byte Slot { get; set; }
      public short VendorId { get; set; }
      public string VendorName { get; set; }
   }
   public class HostPciPassthruInfo : DynamicData
   {
      public string Id { get; set; }
      public bool PassthruActive { get; set; }
      public bool PassthruCapable { get; set; }
      public bool PassthruEnabled { get; set; }
   }
   public class HostPosixAccountSpec : HostAccountSpec
   {
      public bool ShellAccess { get; set; }
   }
   public class HostProfileCompleteConfigSpec : HostProfileConfigSpec { }
   public class HostProfileConfigInfo : ProfileConfigInfo { }
   public class HostProfileConfigSpec : ProfileCreateSpec { }
   public class HostProfileHostBasedConfigSpec : HostProfileConfigSpec
   {
      public ManagedObjectReference Host { get; set; }
      public bool UseHostProfileEngine { get; set; }
   }
   public class HostProfileSerializedHostProfileSpec : ProfileSerializedCreateSpec
   {
      public ManagedObjectReference ValidatorHost { get; set; }
   }
   public class HostRuntimeInfo : DynamicData
   {
      public System.DateTime? BootTime { get; set; }
      public HostSystemConnectionState ConnectionState { get; set; }
      public ClusterDasFdmHostState DasHostState { get; set; }
      public bool InMaintenanceMode { get; set; }
      public HostSystemPowerState PowerState { get; set; }
   }
   public class PerfCounterInfo : DynamicData
   {
      public ElementDescription GroupInfo { get; set; }
      public int Key { get; set; }
      public int? Level { get; set; }
      public ElementDescription NameInfo { get; set; }
      public string RollupType { get; set; }
      public string StatsType { get; set; }
      public ElementDescription UnitInfo { get; set; }
   }
   public class PerfEntityMetricBase : DynamicData
   {
      public ManagedObjectReference Entity { get; set; }
   }
   public class PerfEntityMetricCSV : PerfEntityMetricBase
   {
      public string SampleInfoCSV { get; set; }
      public PerfMetricSeriesCSV[] Value { get; set; }
   }
   public class PerfInterval : DynamicData
   {
      public bool Enabled { get; set; }
      public int Key { get; set; }
      public int Length { get; set; }
      public int? Level { get; set; }
      public string Name { get; set; }
      public int SamplingPeriod { get; set; }
   }
   public class PerfMetricId : DynamicData
   {
      public int CounterId { get; set; }
      public string Instance { get; set; }
   }
   public class PerfMetricIntSeries : PerfMetricSeries
   {
      public long[] Value { get; set; }
   }
   public class PerfMetricSeries : DynamicData
   {
      public PerfMetricId Id { get; set; }
   }
   public class PerfMetricSeriesCSV : PerfMetricSeries
   {
      public string Value { get; set; }
   }
   public class PerfProviderSummary : DynamicData
   {
      public bool CurrentSupported { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public int? RefreshRate { get; set; }
      public bool SummarySupported { get; set; }
   }
   public class PerfQuerySpec : DynamicData
   {
      public System.DateTime EndTime { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public string Format { get; set; }
      public int IntervalId { get; set; }
      public PerfMetricId[] MetricId { get; set; }
      public System.DateTime StartTime { get; set; }
   }
   public class PerfSampleInfo : DynamicData
   {
      public int Interval { get; set; }
      public System.DateTime Timestamp { get; set; }
   }
   public class Permission : DynamicData
   {
      public ManagedObjectReference Entity { get; set; }
      public bool Group { get; set; }
      public string Principal { get; set; }
      public bool Propagate { get; set; }
      public int RoleId { get; set; }
   }
   public class PosixUserSearchResult : UserSearchResult
   {
      public bool? ShellAccess { get; set; }
   }
   public class ProfileConfigInfo : DynamicData
   {
      public string Annotation { get; set; }
      public bool Enabled { get; set; }
      public string Name { get; set; }
   }
   public class ProfileCreateSpec : DynamicData
   {
      public string Annotation { get; set; }
      public bool Enabled { get; set; }
      public string Name { get; set; }
   }
   public class ProfileDeferredPolicyOptionParameter : DynamicData
   {
      public ProfilePropertyPath InputPath { get; set; }
      public KeyAnyValue[] Parameter { get; set; }
   }
   public class ProfileExecuteError : DynamicData
   {
      public LocalizableMessage Message { get; set; }
   }
   public class ProfileExecuteResult : DynamicData
   {
      public HostConfigSpec ConfigSpec { get; set; }
      public ProfileExecuteError[] Error { get; set; }
      public ProfileDeferredPolicyOptionParameter[] RequireInput { get; set; }
      public string Status { get; set; }
   }
   public class ProfilePropertyPath : DynamicData
   {
      public string PolicyId { get; set; }
      public string ProfilePath { get; set; }
   }
   public class ProfileSerializedCreateSpec : ProfileCreateSpec
   {
      public string ProfileConfigString { get; set; }
   }
   public class UserSearchResult : DynamicData
   {
      public string FullName { get; set; }
      public bool Group { get; set; }
      public string Principal { get; set; }
   }
}
