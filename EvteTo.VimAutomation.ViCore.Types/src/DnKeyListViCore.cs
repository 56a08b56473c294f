using System.Diagnostics.CodeAnalysis;

// Ignore Spelling: Dn DNS Hba Iscsi Firewall Kernel

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents all DocuNavigation (DN) key-values for PowerCLI.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1724", Justification = "Used by other modules.")]
   public static class DnKeyListViCore
   {
      /// <summary>
      /// The DocuNavigation key representing the AdvancedSetting cmdlet in PowerCLI.
      /// </summary>
      public const string AdvancedSetting = "AdvancedSetting";

      /// <summary>
      /// The DocuNavigation key representing the Alarm cmdlet in PowerCLI.
      /// </summary>
      public const string Alarm = "Alarm";

      /// <summary>
      /// The DocuNavigation key representing the EMailAction cmdlet in PowerCLI.
      /// </summary>
      public const string AlarmEmailAction = "SendEmailAction";

      /// <summary>
      /// The DocuNavigation key representing the RunScriptAction cmdlet in PowerCLI.
      /// </summary>
      public const string AlarmScriptAction = "RunScriptAction";

      /// <summary>
      /// The DocuNavigation key representing the SendSNMPAction cmdlet in PowerCLI.
      /// </summary>
      public const string AlarmSnmpAction = "SendSNMPAction";

      /// <summary>
      /// The DocuNavigation key representing the AlarmAction cmdlet in PowerCLI.
      /// </summary>
      public const string AlarmAction = "AlarmTriggeringAction";

      /// <summary>
      /// The DocuNavigation key representing the AlarmActionTrigger cmdlet in PowerCLI.
      /// </summary>
      public const string AlarmActionTrigger = "AlarmTriggeringActionTransitionSpec";

      /// <summary>
      /// The DocuNavigation key representing the Annotation cmdlet in PowerCLI.
      /// </summary>
      public const string Annotation = "Annotation";

      /// <summary>
      /// The DocuNavigation key representing the Annotation cmdlet in PowerCLI.
      /// </summary>
      public const string AnnotationValue = "AnnotationValue";

      /// <summary>
      /// The DocuNavigation key representing the CDDrive cmdlet in PowerCLI.
      /// </summary>
      public const string CDDrive = "CDDrive";

      /// <summary>
      /// The DocuNavigation key representing the Cluster cmdlet in PowerCLI.
      /// </summary>
      public const string Cluster = "Cluster";

      /// <summary>
      /// The DocuNavigation key representing the Counter cmdlet in PowerCLI.
      /// </summary>
      public const string Counter = "Counter";

      /// <summary>
      /// The DocuNavigation key representing the ComputeResource cmdlet in PowerCLI.
      /// </summary>
      public const string ComputeResource = "ComputeResource";

      /// <summary>
      /// The DocuNavigation key representing the Datacenter cmdlet in PowerCLI.
      /// </summary>
      public const string Datacenter = "Datacenter";

      /// <summary>
      /// The DocuNavigation key representing the Datastore cmdlet in PowerCLI.
      /// </summary>
      public const string Datastore = "Datastore";

      /// <summary>
      /// The DocuNavigation key representing the DatastoreBrowser cmdlet in PowerCLI.
      /// </summary>
      public const string DatastoreBrowser = "DatastoreBrowser";

      /// <summary>
      /// The DocuNavigation key representing the DatastoreCluster cmdlet in PowerCLI.
      /// </summary>
      public const string DatastoreCluster = "DatastoreCluster";

      /// <summary>
      /// The DocuNavigation key representing the DatastoreItem cmdlet in PowerCLI.
      /// </summary>
      public const string DatastoreItem = "DatastoreItem";

      /// <summary>
      /// The DocuNavigation key representing the DistributedSwitch cmdlet in PowerCLI.
      /// </summary>
      public const string DistributedSwitch = "DistributedSwitch";

      /// <summary>
      /// The DocuNavigation key representing the DistributedPortgroup cmdlet in PowerCLI.
      /// </summary>
      public const string DistributedPortgroup = "DistributedPortgroup";

      /// <summary>
      /// The DocuNavigation key representing the DrsRecommendation cmdlet in PowerCLI.
      /// </summary>
      public const string DrsRecommendation = "DrsRecommendation";

      /// <summary>
      /// The DocuNavigation key representing the DrsVMAffinityRule cmdlet in PowerCLI.
      /// </summary>
      public const string DrsVMAffinityRule = "DrsVMAffinityRule";

      /// <summary>
      /// The DocuNavigation key representing the DrsVMAntiAffinityRule cmdlet in PowerCLI.
      /// </summary>
      public const string DrsVMAntiAffinityRule = "DrsVMAntiAffinityRule";

      /// <summary>
      /// The DocuNavigation key representing the DrsVMHostAffinityRule cmdlet in PowerCLI.
      /// </summary>
      public const string DrsVMHostAffinityRule = "DrsVMHostAffinityRule";

      /// <summary>
      /// The DocuNavigation key representing the DynamicManagedObject cmdlet in PowerCLI.
      /// </summary>
      public const string DynamicManagedObject = "DynamicManagedObject";

      /// <summary>
      /// The DocuNavigation key representing the EsxCli cmdlet in PowerCLI.
      /// </summary>
      public const string EsxCli = "EsxCli";

      /// <summary>
      /// The DocuNavigation key representing the EsxCliElement cmdlet in PowerCLI.
      /// </summary>
      public const string EsxCliElement = "EsxCliElement";

      /// <summary>
      /// The DocuNavigation key representing the FloppyDrive cmdlet in PowerCLI.
      /// </summary>
      public const string FloppyDrive = "FloppyDrive";

      /// <summary>
      /// The DocuNavigation key representing the Folder cmdlet in PowerCLI.
      /// </summary>
      public const string Folder = "Folder";

      /// <summary>
      /// The DocuNavigation key representing the HardDisk cmdlet in PowerCLI.
      /// </summary>
      public const string HardDisk = "HardDisk";

      /// <summary>
      /// The DocuNavigation key representing the VMHostHba cmdlet in PowerCLI.
      /// </summary>
      public const string Hba = "Hba";

      /// <summary>
      /// The DocuNavigation key representing the HostFirmwareInfo cmdlet in PowerCLI.
      /// </summary>
      public const string HostFirmware = "HostFirmware";

      /// <summary>
      /// The DocuNavigation key representing the HostGroupAccount cmdlet in PowerCLI.
      /// </summary>
      public const string HostGroupAccount = "HostGroupAccount";

      /// <summary>
      /// The DocuNavigation key representing the HostServiceSetting cmdlet in PowerCLI.
      /// </summary>
      public const string HostService = "HostService";

      /// <summary>
      /// The DocuNavigation key representing the VMHostConsoleVirtualNic cmdlet in PowerCLI.
      /// </summary>
      public const string HostConsoleVirtualNic = "HostConsoleVirtualNic";

      /// <summary>
      /// The DocuNavigation key representing the HostUserAccount cmdlet in PowerCLI.
      /// </summary>
      public const string HostUserAccount = "HostUserAccount";

      /// <summary>
      /// The DocuNavigation key representing the VMHostVmKernelVirtualNic cmdlet in PowerCLI.
      /// </summary>
      public const string HostVMKernelVirtualNic = "HostVMKernelVirtualNic";

      /// <summary>
      /// The DocuNavigation key representing the InventoryPathItem cmdlet in PowerCLI.
      /// </summary>
      public const string InventoryPathItem = "InventoryPathItem";

      /// <summary>
      /// The DocuNavigation key representing the VMHostIScsiHbaTarget cmdlet in PowerCLI.
      /// </summary>
      public const string IScsiHbaTarget = "IScsiHbaTarget";

      /// <summary>
      /// The DocuNavigation key representing the LogDescriptor cmdlet in PowerCLI.
      /// </summary>
      public const string LogDescriptor = "LogDescriptor";

      /// <summary>
      /// The DocuNavigation key representing the NetworkAdapter cmdlet in PowerCLI.
      /// </summary>
      public const string NetworkAdapter = "NetworkAdapter";

      /// <summary>
      /// The DocuNavigation key representing the NicTeamingPolicy cmdlet in PowerCLI.
      /// </summary>
      public const string NicTeamingVirtualPortGroupPolicy = "NicTeamingVirtualPortGroupPolicy";

      /// <summary>
      /// The DocuNavigation key representing the NicTeamingPolicy cmdlet in PowerCLI.
      /// </summary>
      public const string NicTeamingVirtualSwitchPolicy = "NicTeamingVirtualSwitchPolicy";

      /// <summary>
      /// The DocuNavigation key representing the OSCustomizationNicMapping cmdlet in PowerCLI.
      /// </summary>
      public const string OSCustomizationNicMapping = "OSCustomizationNicMapping";

      /// <summary>
      /// The DocuNavigation key representing the OSCustomizationSpec cmdlet in PowerCLI.
      /// </summary>
      public const string OSCustomizationSpec = "OSCustomizationSpec";

      /// <summary>
      /// The DocuNavigation key representing the PartialObject cmdlet in PowerCLI.
      /// </summary>
      public const string PartialObject = "PartialObject";

      /// <summary>
      /// The DocuNavigation key representing the PassthroughDevice cmdlet in PowerCLI.
      /// </summary>
      public const string PassthroughDevice = "PassthroughDevice";

      /// <summary>
      /// The DocuNavigation key representing the Permission cmdlet in PowerCLI.
      /// </summary>
      public const string Permission = "Permission";

      /// <summary>
      /// The DocuNavigation key representing the PhysicalNic cmdlet in PowerCLI.
      /// </summary>
      public const string PhysicalNic = "PhysicalNic";

      /// <summary>
      /// The DocuNavigation key representing the Privilege cmdlet in PowerCLI.
      /// </summary>
      public const string Privilege = "Privilege";

      /// <summary>
      /// The DocuNavigation key representing the ResourcePool cmdlet in PowerCLI.
      /// </summary>
      public const string ResourcePool = "ResourcePool";

      /// <summary>
      /// The DocuNavigation key representing the Role cmdlet in PowerCLI.
      /// </summary>
      public const string Role = "Role";

      /// <summary>
      /// The DocuNavigation key representing the ScsiController cmdlet in PowerCLI.
      /// </summary>
      public const string ScsiController = "ScsiController";

      /// <summary>
      /// The DocuNavigation key representing the VMHostScsiLun cmdlet in PowerCLI.
      /// </summary>
      public const string ScsiLun = "ScsiLun";

      /// <summary>
      /// The DocuNavigation key representing the VMHostScsiLunPath cmdlet in PowerCLI.
      /// </summary>
      public const string ScsiLunPath = "ScsiLunPath";

      /// <summary>
      /// The DocuNavigation key representing the Snapshot cmdlet in PowerCLI.
      /// </summary>
      public const string Snapshot = "Snapshot";

      /// <summary>
      /// The DocuNavigation key representing the StatInterval cmdlet in PowerCLI.
      /// </summary>
      public const string StatInterval = "StatInterval";

      /// <summary>
      /// The DocuNavigation key representing the Task cmdlet in PowerCLI.
      /// </summary>
      public const string Task = "Task";

      /// <summary>
      /// The DocuNavigation key representing the TopologyInfo cmdlet in PowerCLI.
      /// </summary>
      public const string TopologyInfo = "TopologyInfo";

      /// <summary>
      /// The DocuNavigation key representing the TrapTarget cmdlet in PowerCLI.
      /// </summary>
      public const string TrapTarget = "TrapTarget";

      /// <summary>
      /// The DocuNavigation key representing the UsbDevice cmdlet in PowerCLI.
      /// </summary>
      public const string UsbDevice = "UsbDevice";

      /// <summary>
      /// The DocuNavigation key representing the VApp cmdlet in PowerCLI.
      /// </summary>
      public const string VApp = "VApp";

      /// <summary>
      /// The DocuNavigation key representing the VCGroupAccount cmdlet in PowerCLI.
      /// </summary>
      public const string VCGroupAccount = "VCGroupAccount";

      /// <summary>
      /// The DocuNavigation key representing the VCUserAccount cmdlet in PowerCLI.
      /// </summary>
      public const string VCUserAccount = "VCUserAccount";

      /// <summary>
      /// The DocuNavigation key representing the VIGroupAccount cmdlet in PowerCLI.
      /// </summary>
      public const string VIGroupAccount = "VIGroupAccount";

      /// <summary>
      /// The DocuNavigation key representing the VIObject cmdlet in PowerCLI.
      /// </summary>
      public const string VIObject = "VIObject";

      /// <summary>
      /// The DocuNavigation key representing the VM cmdlet in PowerCLI.
      /// </summary>
      public const string VirtualMachine = "VirtualMachine";

      /// <summary>
      /// The DocuNavigation key representing the VirtualPortGroup cmdlet in PowerCLI.
      /// </summary>
      public const string VirtualPortGroup = "VirtualPortGroup";

      /// <summary>
      /// The DocuNavigation key representing the VirtualSwitch cmdlet in PowerCLI.
      /// </summary>
      public const string VirtualSwitch = "VirtualSwitch";

      /// <summary>
      /// The DocuNavigation key representing the VIUserAccount cmdlet in PowerCLI.
      /// </summary>
      public const string VIUserAccount = "VIUserAccount";

      /// <summary>
      /// The DocuNavigation key representing the VMGuest cmdlet in PowerCLI.
      /// </summary>
      public const string VMGuest = "VMGuest";

      /// <summary>
      /// The DocuNavigation key representing the VMGuestNetworkInterface cmdlet in PowerCLI.
      /// </summary>
      public const string VMGuestNetworkInterface = "VMGuestNetworkInterface";

      /// <summary>
      /// The DocuNavigation key representing the VMGuestRoute cmdlet in PowerCLI.
      /// </summary>
      public const string VMGuestRoute = "VMGuestRoute";

      /// <summary>
      /// The DocuNavigation key representing the VMHost cmdlet in PowerCLI.
      /// </summary>
      public const string VMHost = "VMHost";

      /// <summary>
      /// The DocuNavigation key representing the VMHostAuthentication cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostAuthentication = "HostAuthenticationManager";

      /// <summary>
      /// The DocuNavigation key representing the VMHostDiagnosticPartition cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostDiagnosticPartition = "VMHostDiagnosticPartition";

      /// <summary>
      /// The DocuNavigation key representing the VMHostDisk cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostDisk = "VMHostDisk";

      /// <summary>
      /// The DocuNavigation key representing the VMHostDiskPartition cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostDiskPartition = "VMHostDiskPartition";

      /// <summary>
      /// The DocuNavigation key representing the VMHostFirewallDefaultPolicy cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostFirewallDefaultPolicy = "VMHostFirewallDefaultPolicy";

      /// <summary>
      /// The DocuNavigation key representing the VMHostFirewallException cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostFirewallException = "VMHostFirewallException";

      /// <summary>
      /// The DocuNavigation key representing the VmHostModule in PowerCLI.
      /// </summary>
      public const string VmHostModule = "VmHostModule";

      /// <summary>
      /// The DocuNavigation key representing the VMHostNetwork cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostNetwork = "VMHostNetwork";

      /// <summary>
      /// The DocuNavigation key representing the VMHostProfile cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostProfile = "VMHostProfile";

      /// <summary>
      /// The DocuNavigation key representing the VMHostProfileIncompliance cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostProfileIncompliance = "VMHostProfileIncompliance";

      /// <summary>
      /// The DocuNavigation key representing the VMHostProfileIncomplianceElement cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostProfileIncomplianceElement = "VMHostProfileIncomplianceElement";

      /// <summary>
      /// The DocuNavigation key representing the VMHostRoute cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostRoute = "VMHostRoute";

      /// <summary>
      /// The DocuNavigation key representing the VMHostSnmp cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostSnmp = "VMHostSnmp";

      /// <summary>
      /// The DocuNavigation key representing the VMHostStartPolicy cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostStartPolicy = "VMHostStartPolicy";

      /// <summary>
      /// The DocuNavigation key representing the VMHostStorage cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostStorage = "VMHostStorage";

      /// <summary>
      /// The DocuNavigation key representing the VMHostTimeZone cmdlet in PowerCLI.
      /// </summary>
      public const string VMHostTimeZone = "VMHostTimeZone";

      /// <summary>
      /// The DocuNavigation key representing the VM Question cmdlet in PowerCLI.
      /// </summary>
      public const string VMQuestion = "VMQuestion";

      /// <summary>
      /// The DocuNavigation key representing the VMResourceConfiguration cmdlet in PowerCLI.
      /// </summary>
      public const string VMResourceConfiguration = "VMResourceConfiguration";

      /// <summary>
      /// The DocuNavigation key representing the VMStartPolicy cmdlet in PowerCLI.
      /// </summary>
      public const string VMStartPolicy = "VMStartPolicy";

      /// <summary>
      /// The DocuNavigation key representing the VMScriptResult cmdlet in PowerCLI.
      /// </summary>
      public const string VMScriptResult = "VMScriptResult";
   }
}
