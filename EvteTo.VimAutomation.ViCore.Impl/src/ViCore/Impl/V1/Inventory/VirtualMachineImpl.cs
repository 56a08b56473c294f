/*
 * Models one virtual machine from the server inventory as a lazily filled object. Create turns a
 * property dictionary, keyed by the paths the static constructor registers, into a fully
 * initialized instance, or into null for templates. The single-id constructor leaves the fields
 * empty until an accessor calls Initialize, which fetches a complete instance by Id and copies its
 * fields over. Related objects (host, folder, resource pool, vApp), devices, guest data and
 * resource settings are fetched through the client's services the first time their accessors run,
 * then cached. UpdateExtensionData refreshes the server view, and ObtainExportLease starts an
 * export of the same managed object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VimApi = EvteTo.Vim;
using EvteTo.VimAutomation.Client20;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using SdkUtil10Ps = EvteTo.VimAutomation.Sdk.Util10Ps;
using VMUtil10 = EvteTo.VimAutomation.ViCore.Util10.Common;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   /// <summary>
   /// Implementation of virtual machine.
   /// </summary>
   public class VirtualMachineImpl :
      InventoryItemImpl,
      VirtualMachineInterop,
      Client20.VirtualMachineImpl,
      ObtainExportLease
   {
      internal const string PARENT_CLUSTER_PROPERTY_NAME = "parentClusterId";
      /// <summary>
      /// Registered in the static constructor as a fetched path tagged ApiVersion.V4_0.
      /// </summary>
      private const string FAULT_TOLERANCE_PATH = "summary.config.ftInfo";
      /// <summary>
      /// Bytes per gigabyte (1024^3), the divisor that turns the storage summary's byte counts into
      /// the GB values in Create.
      /// </summary>
      private const int _bytesInGigabyte = 1073741824;
      /// <summary>
      /// False only for instances built from a bare id; Initialize checks it so the server lookup
      /// runs once per instance.
      /// </summary>
      private bool _isInitialized;

      /// <summary>
      /// Shared metadata for every instance, built once in the static constructor.
      /// </summary>
      internal static ManagedClassInfo ClassInfo { get { return s_classInfo; } }

      // Class info
      private static readonly ManagedClassInfo s_classInfo;

      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState _powerState;
      private string _description;
      private VMGuest _guest;
      private int _numCpu;
      /// <summary>
      /// Held as decimal; the explicit int interface properties round it up.
      /// </summary>
      private decimal _memory;
      /// <summary>
      /// Filled together by LoadVmDevices; null means not loaded yet, while an empty array means
      /// loaded with no devices of that kind.
      /// </summary>
      private HardDisk[] _hardDisks;
      private NetworkAdapter[] _networkAdapters;
      private UsbDevice[] _usbDevices;
      private CDDrive[] _cdDrives;
      private FloppyDrive[] _floppyDrives;
      private string[] _datastoreIdList;
      /// <summary>
      /// Nullable cluster settings, filled from GetDasAndDrsConfig in Create.
      /// </summary>
      private ViCore.Types.V1.Cluster.HARestartPriority? _haRestartPriority;
      private ViCore.Types.V1.Cluster.HAIsolationResponse? _haIsolationResponse;
      private ViCore.Types.V1.Cluster.DrsAutomationLevel? _DrsAutomationLevel;
      private string _parentClusterId;
      /// <summary>
      /// Ids are string forms of managed object references, produced by
      /// InteropHelper.ConvertToStringId.
      /// </summary>
      private string _hostId;
      /// <summary>
      /// May name either a resource pool or a vApp; InitializeResourcePool and InitializeVApp check
      /// the reference type to decide which one it resolves to.
      /// </summary>
      private string _resourcePoolId;
      private string _folderId;
      private EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? _vmSwapfilePolicy;
      private EvteTo.VimAutomation.ViCore.Types.V1.VM.VMResourceConfiguration _vmResourceConfiguration;

      // Object links (Related Objects)
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool _resourcePool;
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder _folder;
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost _vmHost;
      /// <summary>
      /// These flags, not null checks, mark the lazy lookups as done, so a lookup that finds
      /// nothing is not repeated on later reads.
      /// </summary>
      private bool _folderInitialized;
      private bool _resourcePoolInitialized;
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp _vapp;
      private bool _vappInitialized;
      private EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion _version;
      private string _persistentId;
      /// <summary>
      /// Both stay -1 when the storage summary was missing or null in the fetched properties.
      /// </summary>
      private decimal _usedSpaceGB;
      private decimal _provisionedSpaceGB;

      #region Accessors

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState PowerState
      {
         get
         {
            // Every plain accessor calls Initialize first, so reading any of them on an id-only
            // instance triggers one full fetch.
            Initialize();
            return _powerState;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion Version
      {
         get
         {
            Initialize();
            return _version;
         }
      }

      [Obsolete("Use Notes instead", false)]
      public virtual string Description
      {
         get
         {
            Initialize();

            // The warning is written on each read, after Initialize has run.
            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_Description_Obsolete, true);

            return _description;
         }
      }

      public virtual string Notes
      {
         get
         {
            Initialize();
            // Returns the same annotation text as the obsolete Description, without the warning.
            return _description;
         }
      }

      public virtual VMGuest Guest
      {
         get
         {
            // Guest data is not part of Initialize; a separate service call fetches it on first
            // read and the result is cached.
            if (_guest == null)
            {
               LoadVmGuest();
            }
            return _guest;
         }
      }

      public virtual int NumCpu
      {
         get
         {
            Initialize();
            return _numCpu;
         }
      }

      /// <summary>
      /// The explicit interface implementations narrow the decimal to int by rounding up, e.g.
      /// 512.25 MB becomes 513.
      /// </summary>
      int VimAutomation.Types.VirtualMachine.MemoryMB
      {
         get { return (int)Math.Ceiling(MemoryMB); }
      }

      int Client20.VirtualMachineImpl.MemoryMB
      {
         get { return (int)Math.Ceiling(MemoryMB); }
      }

      public virtual decimal MemoryMB
      {
         get
         {
            Initialize();
            return _memory;
         }
      }

      public virtual decimal MemoryGB
      {
         // Derived on each read from MemoryMB, so it also triggers Initialize.
         get { return VMUtil10.UnitConverter.ConvertMBToGB(MemoryMB); }
      }

      [Obsolete("Use Get-HardDisk cmdlet instead.")]
      public virtual HardDisk[] HardDisks
      {
         get
         {
            // Any null device array triggers LoadVmDevices, which refills all five arrays in one
            // server call.
            if (_hardDisks == null)
            {
               LoadVmDevices();
            }

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_HardDisks_Obsolete, true);

            return _hardDisks;
         }
      }

      [Obsolete("Use Get-NetworkAdapter cmdlet instead.")]
      public virtual NetworkAdapter[] NetworkAdapters
      {
         get
         {
            if (_networkAdapters == null)
            {
               LoadVmDevices();
            }

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_NetworkAdapters_Obsolete, true);

            return _networkAdapters;
         }
      }

      [Obsolete("Use Get-UsbDevice cmdlet instead.")]
      public virtual UsbDevice[] UsbDevices
      {
         get
         {
            if (_usbDevices == null)
            {
               LoadVmDevices();
            }

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_UsbDevices_Obsolete, true);

            return _usbDevices;
         }
      }

      [Obsolete("Use Get-CDDrive cmdlet instead.")]
      public virtual CDDrive[] CDDrives
      {
         get
         {
            if (_cdDrives == null)
            {
               LoadVmDevices();
            }

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_CDDrives_Obsolete, true);

            return _cdDrives;
         }
      }

      [Obsolete("Use Get-FloppyDrive cmdlet instead.")]
      public virtual FloppyDrive[] FloppyDrives
      {
         get
         {
            if (_floppyDrives == null)
            {
               LoadVmDevices();
            }

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_FloppyDrives_Obsolete, true);

            return _floppyDrives;
         }
      }

      [Obsolete("Use 'VMHost' instead.")]
      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost Host
      {
         get
         {
            Initialize();

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_Host_Obsolete, true);

            // Delegates to VMHost, which resolves the host object from the same id that VMHostId
            // returns.
            return VMHost;
         }
      }

      [Obsolete("Use VMHostId instead", false)]
      public virtual string HostId
      {
         get
         {
            Initialize();

            SdkUtil10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VirtualMachineImpl_HostId_Obsolete, true);

            return _hostId;
         }
      }

      /// <summary>
      /// Same value as the obsolete HostId, without the warning.
      /// </summary>
      public virtual string VMHostId
      {
         get
         {
            Initialize();
            return _hostId;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost VMHost
      {
         get
         {
            Initialize();

            // A null check, not a flag: when _hostId is null, InitializeVMHost leaves _vmHost null
            // and the check runs again on the next read.
            if (_vmHost == null)
            {
               InitializeVMHost();
            }
            return _vmHost;
         }
      }

      private void InitializeVMHost()
      {
         // No lookup is made when the VM has no host id; otherwise the id is resolved through the
         // client's managed object service.
         if (_hostId != null)
         {
            _vmHost = VimClient.MoService.GetMoById<VMHostInterop>(_hostId);
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp VApp
      {
         get
         {
            Initialize();

            if (!_vappInitialized)
            {
               InitializeVApp();
               _vappInitialized = true;
            }
            return _vapp;
         }
      }

      private void InitializeVApp()
      {
         // Only a reference whose type matches the vApp type name yields a VApp, so for a plain
         // resource pool id this property stays null.
         if (_resourcePoolId != null && InteropHelper.ConvertToMoRef(_resourcePoolId).Type == VAppImpl.ClassInfo.TypeName)
         {
            _vapp = VimClient.MoService.GetMoById<VAppInterop>(_resourcePoolId);
         }
      }

      public virtual string FolderId
      {
         get
         {
            Initialize();
            return _folderId;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder Folder
      {
         get
         {
            Initialize();

            if (!_folderInitialized)
            {
               InitializeFolder();
               _folderInitialized = true;
            }
            return _folder;
         }
      }

      private void InitializeFolder()
      {
         if (_folderId != null)
         {
            _folder = VimClient.MoService.GetMoById<FolderInterop>(_folderId);
         }
      }

      public virtual string ResourcePoolId
      {
         get
         {
            Initialize();
            return _resourcePoolId;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool ResourcePool
      {
         get
         {
            Initialize();

            if (!_resourcePoolInitialized)
            {
               InitializeResourcePool();
               _resourcePoolInitialized = true;
            }
            return _resourcePool;
         }
      }

      private void InitializeResourcePool()
      {
         // Mirrors InitializeVApp: the same id yields a ResourcePool only when its reference type
         // is the resource pool type name, so at most one of ResourcePool and VApp is set.
         if (_resourcePoolId != null && InteropHelper.ConvertToMoRef(_resourcePoolId).Type == ResourcePoolImpl.ClassInfo.TypeName)
         {
            _resourcePool = VimClient.MoService.GetMoById<ResourcePoolInterop>(_resourcePoolId);
         }
      }

      public virtual string PersistentId
      {
         get
         {
            Initialize();
            return _persistentId;
         }
      }

      public virtual decimal UsedSpaceGB
      {
         get
         {
            Initialize();
            return _usedSpaceGB;
         }
      }

      public virtual decimal ProvisionedSpaceGB
      {
         get
         {
            Initialize();
            return _provisionedSpaceGB;
         }
      }

      /// <summary>
      /// Returns the cached array itself, so every caller gets the same instance.
      /// </summary>
      public virtual string[] DatastoreIdList
      {
         get
         {
            Initialize();
            return _datastoreIdList;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority? HARestartPriority
      {
         get
         {
            Initialize();
            return _haRestartPriority;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse? HAIsolationResponse
      {
         get
         {
            Initialize();
            return _haIsolationResponse;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel? DrsAutomationLevel
      {
         get
         {
            Initialize();
            return _DrsAutomationLevel;
         }
      }

      internal string ParentClusterId
      {
         get
         {
            Initialize();
            return _parentClusterId;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? VMSwapfilePolicy
      {
         get
         {
            Initialize();
            return _vmSwapfilePolicy;
         }
      }

      public virtual EvteTo.VimAutomation.ViCore.Types.V1.VM.VMResourceConfiguration VMResourceConfiguration
      {
         get
         {
            // Resource configuration lies outside Initialize and comes from the VM service on
            // first read; it is cached once non-null.
            if (_vmResourceConfiguration == null)
            {
               InitializeVMResourceConfiguration();
            }
            return _vmResourceConfiguration;
         }
      }

      private void InitializeVMResourceConfiguration()
      {
         _vmResourceConfiguration = VimClient.VmService.GetVMResourceConfiguration(this);
      }

      #endregion
            
      static VirtualMachineImpl()
      {
         // Registers the server property paths fetched for this type, each tagged with an
         // ApiVersion; Create's switch reads most of them, though customValue and the fault
         // tolerance path are not matched there.
         s_classInfo = new ManagedClassInfo("VirtualMachine", typeof(VirtualMachineImpl), "VirtualMachine", new Dictionary<string, ApiVersion>());

         s_classInfo.Properties.Add("name", ApiVersion.V1);
         s_classInfo.Properties.Add("runtime.powerState", ApiVersion.V1);
         s_classInfo.Properties.Add("config.template", ApiVersion.V1);
         s_classInfo.Properties.Add("config.annotation", ApiVersion.V1);
         s_classInfo.Properties.Add("config.hardware.numCPU", ApiVersion.V1);
         s_classInfo.Properties.Add("config.hardware.memoryMB", ApiVersion.V1);
         s_classInfo.Properties.Add("customValue", ApiVersion.V1);
         s_classInfo.Properties.Add("datastore", ApiVersion.V1);
         s_classInfo.Properties.Add("runtime.host", ApiVersion.V1);
         s_classInfo.Properties.Add("parent", ApiVersion.V1);
         s_classInfo.Properties.Add("resourcePool", ApiVersion.V1);
         s_classInfo.Properties.Add("config.swapPlacement", ApiVersion.V4_1);
         s_classInfo.Properties.Add("config.version", ApiVersion.V1);
         s_classInfo.Properties.Add("config.instanceUuid", ApiVersion.V4_0);
         s_classInfo.Properties.Add("summary.storage", ApiVersion.V4_0);
         s_classInfo.Properties.Add(FAULT_TOLERANCE_PATH, ApiVersion.V4_0);
      }

      /// <summary>
      /// Hides visible internal VirtualMachineImpl constructor and will only initialize the ID property.
      /// Initialization of the remaining properties will be made sooner as needed,
      /// avoiding costly operations that could prove to be unnecessary.
      /// The ID will be used to query the server when a specific item is needed.
      /// </summary>
      /// <param name="uid"></param>
      internal VirtualMachineImpl(string uid)
         : base(uid)
      {
         // Leaving the flag false makes the first accessor that calls Initialize fetch the full
         // object by id.
         _isInitialized = false;
      }

      /// <summary>
      /// Initializes all properties with the provided data.
      /// </summary>
      /// <param name="id"></param>
      /// <param name="name"></param>
      /// <param name="powerState"></param>
      /// <param name="description"></param>
      /// <param name="numCPU"></param>
      /// <param name="memoryMB"></param>
      /// <param name="hostId"></param>
      /// <param name="folderId"></param>
      /// <param name="resourcePoolId"></param>
      /// <param name="client"></param>
      /// <param name="datastoreIdList"></param>
      /// <param name="customFields"></param>
      /// <param name="haRestartPriority"></param>
      /// <param name="haIsolationResponse"></param>
      /// <param name="drsAutomationLevel"></param>
      /// <param name="parentClusterId"></param>
      /// <param name="vmSwapfilePolicy"></param>
      /// <param name="version"></param>
      /// <param name="persistentId"></param>
      /// <param name="usedSpaceGB"></param>
      /// <param name="provisionedSpaceGB"></param>
      /// <param name="extensionData"></param>
      internal VirtualMachineImpl(string id, string name,
         EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState powerState, string description,
         int numCPU, decimal memoryMB, string hostId,
         string folderId, string resourcePoolId, VimClient client, string[] datastoreIdList,
         Dictionary<string, string> customFields,
         EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority? haRestartPriority,
         EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse? haIsolationResponse,
         EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel? drsAutomationLevel,
         string parentClusterId,
         EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? vmSwapfilePolicy,
         EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion version,
         string persistentId,
         decimal usedSpaceGB,
         decimal provisionedSpaceGB,
         VimApi.VirtualMachine extensionData)
         : base(id, name, customFields, "VirtualMachine", client, extensionData)
      {
         _powerState = powerState;
         _description = description;
         _numCpu = numCPU;
         _memory = memoryMB;
         _hostId = hostId;
         _folderId = folderId;
         _resourcePoolId = resourcePoolId;
         _datastoreIdList = datastoreIdList;
         _haRestartPriority = haRestartPriority;
         _haIsolationResponse = haIsolationResponse;
         _DrsAutomationLevel = drsAutomationLevel;
         _parentClusterId = parentClusterId;
         _vmSwapfilePolicy = vmSwapfilePolicy;
         _version = version;
         _persistentId = persistentId;
         _usedSpaceGB = usedSpaceGB;
         _provisionedSpaceGB = provisionedSpaceGB;
         // Marks the instance complete, so Initialize does nothing on it.
         _isInitialized = true;
      }

      internal static VirtualMachineImpl Create(VimApi.ManagedObjectReference moRef, VimClient client,
         Dictionary<string, object> propertyDict, Dictionary<string, string> customFields, object extensionData)
      {
         // The locals start at defaults that stand when a property is missing from the dictionary:
         // powered off, zero CPUs and memory, version 0, empty persistent id, and -1 for both
         // space values.
         var id = InteropHelper.ConvertToStringId(moRef);
         string name = null;
         EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState powerState = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState.PoweredOff;
         bool isTemplate = false;
         string description = null;
         int numCPU = 0;
         int memoryMB = 0;
         string hostId = null;

         string folderId = null;
         string resourcePoolId = null;
         var datastoreIdList = new List<string>();
         EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy? vmSwapfilePolicy = null;
         EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion version = 0;
         var persistentId = "";
         decimal usedSpaceGB = -1, provisionedSpaceGB = -1;

         // Keys not listed in the switch are skipped; each cast assumes the value has the server
         // type of its path.
         foreach (var kvp in propertyDict)
         {
            var propertyName = kvp.Key;
            var propertyValue = kvp.Value;

            switch (propertyName)
            {
               case "name":
                  name = (string)propertyValue;
                  break;

               case "runtime.powerState":
                  // Maps the server enum by member name into the local PowerState.
                  powerState = CommonUtil.ConvertEnumNameBased<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState>(propertyValue);
                  break;

               case "config.template":
                  isTemplate = (bool)propertyValue;
                  break;

               case "config.annotation":
                  description = (string)propertyValue;
                  break;

               case "config.hardware.numCPU":
                  numCPU = (int)propertyValue;
                  break;

               case "config.hardware.memoryMB":
                  memoryMB = (int)propertyValue;
                  break;

               case "runtime.host":
                  // Reference-valued properties are stored as string ids, the form the lazy
                  // lookups later pass to GetMoById.
                  hostId = ConvertObjectMoRefToStringId(propertyValue);
                  break;

               case "parent":
                  folderId = ConvertObjectMoRefToStringId(propertyValue);
                  break;

               case "resourcePool":
                  resourcePoolId = ConvertObjectMoRefToStringId(propertyValue);
                  break;

               case "datastore":
                  // Each datastore reference becomes one id, in server order.
                  foreach (var moref in ((VimApi.ManagedObjectReference[])propertyValue))
                  {
                     datastoreIdList.Add(InteropHelper.ConvertToStringId(moref));
                  }
                  break;

               case "config.swapPlacement":
                  if (propertyValue != null)
                  {
                     vmSwapfilePolicy = ComputeResourceServiceImpl.VMSwapfilePolicyFromApiType((string)propertyValue);
                  }
                  break;

               // Only vmx-04, vmx-07, vmx-08 and vmx-09 are mapped; any other string leaves
               // version at 0.
               case "config.version":
                  if (propertyValue != null)
                  {
                     switch ((string)propertyValue)
                     {
                        case "vmx-04":
                           version = EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion.v4;
                           break;
                        case "vmx-07":
                           version = EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion.v7;
                           break;
                        case "vmx-08":
                           version = EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion.v8;
                           break;
                        case "vmx-09":
                           version = EvteTo.VimAutomation.ViCore.Types.V1.VM.VMVersion.v9;
                           break;
                     }
                  }
                  break;

               case "config.instanceUuid":
                  persistentId = (string)propertyValue;
                  break;

               case "summary.storage":
                  if (propertyValue != null)
                  {
                     var storage = (VimApi.VirtualMachineStorageSummary)propertyValue;
                     // Example: 2147483648 committed bytes and 1073741824 uncommitted give 2 used
                     // and 3 provisioned, since provisioned is used plus uncommitted.
                     usedSpaceGB = storage.Committed / (decimal)_bytesInGigabyte;
                     provisionedSpaceGB = usedSpaceGB + storage.Uncommitted / (decimal)_bytesInGigabyte;
                  }

                  break;
            }
         }

         // Templates are dropped only after the whole dictionary is read, because config.template
         // may come at any position; callers receive null instead of an instance.
         if (isTemplate)
         {
            return null;
         }

         // Cluster
         ViCore.Types.V1.Cluster.HARestartPriority? restartPriority;
         ViCore.Types.V1.Cluster.HAIsolationResponse? isolationResponse;
         ViCore.Types.V1.Cluster.DrsAutomationLevel? drsAutomationLevel;
         string parentClusterId;
         // The VM service derives the HA and DRS values and the parent cluster id from the same
         // dictionary.
         VmServiceImpl.GetDasAndDrsConfig(propertyDict, out restartPriority, out isolationResponse, out drsAutomationLevel, out parentClusterId);

         // The int memory value widens to decimal here, and a non-null extensionData must be a
         // VirtualMachine view for the cast to succeed.
         return new VirtualMachineImpl(id, name, powerState, description,
            numCPU, memoryMB, hostId,
            folderId, resourcePoolId, client, datastoreIdList.ToArray(),
            customFields, restartPriority, isolationResponse, drsAutomationLevel, parentClusterId, vmSwapfilePolicy,
            version, persistentId, usedSpaceGB, provisionedSpaceGB, (VimApi.VirtualMachine)extensionData);
      }

      /// <summary>
      /// Reads only config.template for one VM: the uid is split into its connection part, which
      /// picks the client, and its relative value, which is the VM id on that server.
      /// </summary>
      internal static bool IsTemplate(string objectUid)
      {
         var client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.GetConnectionDn(objectUid));
         var vmId = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.GetRdnValue(objectUid);
         return (bool)((MoServiceImpl)client.MoService).GetMoSingleProperty(vmId, "config.template");
      }

      private void LoadVmDevices()
      {
         var hardDisks = new List<HardDisk>();
         var networkAdapters = new List<NetworkAdapter>();
         var usbDevices = new List<UsbDevice>();
         var cdDrives = new List<CDDrive>();
         var floppyDrives = new List<FloppyDrive>();

         // Fetches the devices for this VM's Uid in one call.
         var devices = VimClient.VirtualDeviceService.GetVirtualDevice<VirtualDeviceInterop>(new[] { Uid }, null, null, null);

         foreach (VirtualDeviceInterop device in devices)
         {
            // The first matching type wins and devices of any other kind are dropped, so each
            // device lands in at most one list.
            if (device is HardDisk)
               hardDisks.Add((HardDisk)device);
            else if (device is UsbDevice)
               usbDevices.Add((UsbDevice)device);
            else if (device is CDDrive)
               cdDrives.Add((CDDrive)device);
            else if (device is FloppyDrive)
               floppyDrives.Add((FloppyDrive)device);
            else if (device is NetworkAdapter)
               networkAdapters.Add((NetworkAdapter)device);
         }

         // All five arrays are replaced together and are non-null afterwards even when empty, so
         // the device accessors do not load again.
         _hardDisks = hardDisks.ToArray();
         _networkAdapters = networkAdapters.ToArray();
         _usbDevices = usbDevices.ToArray();
         _cdDrives = cdDrives.ToArray();
         _floppyDrives = floppyDrives.ToArray();
      }

      private void LoadVmGuest()
      {
         _guest = VimClient.VmGuestService.GetVmGuest(Uid);
      }

      #region Support for Search-Inventory

      /// <summary>
      /// Create uses this for the host, parent and resource pool values, casting each to a managed
      /// object reference before conversion.
      /// </summary>
      private static string ConvertObjectMoRefToStringId(object moRef)
      {
         return InteropHelper.ConvertToStringId((VimApi.ManagedObjectReference)moRef);
      }
      
      #endregion

      /// <summary>
      /// Datastore path of the machine's configuration (.vmx) file, read from the server view.
      /// </summary>
      public string ConfigurationFile
      {
         get { return ((VimApi.VirtualMachine)ExtensionData).Config.Files.VmPathName; }
      }

      protected override object UpdateExtensionData()
      {
         // Builds a fresh server-side view for this VM's reference on the low-level client, then
         // loads its current data.
         VimApi.VimClient vimClient = VimClient.ConnectivityService.ViNetClient;
         var mor = MoRef;
         var vm = new VimApi.VirtualMachine(vimClient, mor);
         try
         {
            vm.UpdateViewData();
         }
         catch (Exception e)
         {
            // Any failure is rethrown as the error service's converted exception, keyed by this
            // message id, in place of the raw one.
            throw VimClient.ErrorService.ConvertRawServerException("Client20_VirtualMachineImpl_UpdateExtensionData_ViError", e);
         }
         return vm;
      }

      protected override void Initialize()
      {
         if (!_isInitialized)
         {
            // Fetches a complete instance by Id and copies its fields into this one, including the
            // base class's name, custom fields and extension data.
            VirtualMachineImpl vm = (VirtualMachineImpl)this.VimClient.MoService.GetMoById(this.Id);
            _name = vm._name;
            _powerState = vm._powerState;
            _description = vm._description;
            _numCpu = vm._numCpu;
            _memory = vm._memory;
            _hostId = vm._hostId;
            _folderId = vm._folderId;
            _resourcePoolId = vm._resourcePoolId;
            _datastoreIdList = vm._datastoreIdList;
            _haRestartPriority = vm._haRestartPriority;
            _haIsolationResponse = vm._haIsolationResponse;
            _DrsAutomationLevel = vm._DrsAutomationLevel;
            _parentClusterId = vm._parentClusterId;
            _vmSwapfilePolicy = vm._vmSwapfilePolicy;
            _version = vm._version;
            _persistentId = vm._persistentId;
            _usedSpaceGB = vm._usedSpaceGB;
            _provisionedSpaceGB = vm._provisionedSpaceGB;
            _customFields = vm._customFields;
            _extensionData = vm._extensionData;
            // Set last, so a failed fetch or cast leaves the instance uninitialized and the next
            // accessor tries again.
            _isInitialized = true;
         }
      }

      /// <summary>
      /// Explicit implementation: converts Id back to a managed object reference, wraps it in a
      /// server-side VirtualMachine view and returns the lease reference from ExportVm.
      /// </summary>
      VimApi.ManagedObjectReference ObtainExportLease.ObtainExportLease()
      {
         VimApi.ManagedObjectReference vmMor = InteropHelper.ConvertToMoRef(Id);

         //Wrap the reference into a VirtualMachine object.
         VimApi.VimClient vimClient = VimClient.ConnectivityService.ViNetClient;
         VimApi.VirtualMachine vm = new VimApi.VirtualMachine(vimClient, vmMor);

         return vm.ExportVm();
      }
   }
}
