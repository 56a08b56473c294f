/*
 * Represents a host system from the server inventory, filled either all at once from a property
 * dictionary or lazily on first access. Create converts the property paths registered in the
 * static class info into typed values and passes them to the full constructor, which marks the
 * object initialized. An object built from only an id stays empty until a getter calls Initialize;
 * that fetches the complete host by id and copies its fields over. Storage, network, diagnostic
 * partition, firewall policy, swap-file datastore and parent are fetched separately on their first
 * read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.Vim;

using InteropApiVersion = EvteTo.VimAutomation.ViCore.Interop.V1.ApiVersion;
using Datastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   /// <summary>
   /// Most getters call Initialize before reading a field, so the first read on an id-only object
   /// triggers one full fetch. After that, values stay as fetched for the object's lifetime.
   /// </summary>
   public class VMHostImpl : InventoryItemImpl, VMHostInterop, Client20.VMHostImpl
   {
      #region Constants

      /// <summary>
      /// Shared by all instances. Other code, such as Create below, compares reference types
      /// against the TypeName of such class infos.
      /// </summary>
      internal static ManagedClassInfo ClassInfo
      { get { return s_classInfo; } }

      #endregion

      #region Static

      static VMHostImpl()
      {
         // Registers the server type name, this class and the "VMHost" name. Each property path
         // added below is paired with an API version value. Create switches on the same path
         // strings. "customValue" has no case there; custom fields reach Create as their own
         // argument.
         s_classInfo = new ManagedClassInfo("HostSystem", typeof(VMHostImpl), "VMHost",
            new Dictionary<string, InteropApiVersion>());

         s_classInfo.Properties.Add("customValue",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("datastore",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("name",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("parent",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("runtime.connectionState",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("runtime.powerState",
            InteropApiVersion.V4);
         s_classInfo.Properties.Add("runtime.inMaintenanceMode",
            InteropApiVersion.Unknown);

         s_classInfo.Properties.Add("configManager.datastoreSystem",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("configManager.storageSystem",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("config.localSwapDatastore",
            InteropApiVersion.V4);

         s_classInfo.Properties.Add("summary.hardware.vendor",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("summary.hardware.model",
            InteropApiVersion.Unknown);

         s_classInfo.Properties.Add("hardware.cpuInfo.numCpuCores",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("hardware.cpuInfo.hz",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("hardware.cpuPkg",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("hardware.memorySize",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("config.hyperThread.active",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("summary.quickStats.overallCpuUsage",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("summary.quickStats.overallMemoryUsage",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("config.dateTimeInfo.timeZone",
            InteropApiVersion.V4);

         s_classInfo.Properties.Add("config.product.apiVersion",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("config.product.version",
            InteropApiVersion.Unknown);
         s_classInfo.Properties.Add("config.product.build",
            InteropApiVersion.Unknown);
      }

      #endregion

      #region Fields

      /// <summary>
      /// Assigned once in the static constructor, before any instance or ClassInfo read can happen.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;

      /// <summary>
      /// False only after the id-only constructor. Initialize sets it after copying, so a
      /// successful full fetch happens at most once per object. A fetch that throws leaves it
      /// false, so the next getter retries.
      /// </summary>
      private bool _isInitialized;

      /// <summary>
      /// Holds Maintenance instead of Connected when a connected host is in maintenance mode,
      /// because the full constructor folds that flag into the state.
      /// </summary>
      VMHostState _state;
      VMHostPowerState _powerState;
      /// <summary>
      /// String ids converted from the server's datastore references. The same array is handed out
      /// by both DatastoreIdList implementations.
      /// </summary>
      private string[] _datastoreIdList;
      /// <summary>
      /// Null when not known. Create sets it from the parent compute resource's swap placement, or
      /// to InHostDatastore when the parent is of another type.
      /// </summary>
      private VMSwapfilePolicy? _vmSwapfilePolicy;
      private string _vmSwapfileDatastoreId;

      // Inventory related
      string _parentId;
      /// <summary>
      /// The host's direct parent as given by the server's "parent" property. _parentId can be one
      /// level higher; see Create.
      /// </summary>
      private string _parentComputeResourceId;

      // From ConfigManager
      string _datastoreSystemId;
      string _storageSystemId;

      // From "summary.hardware"
      string _manufacturer;
      string _model;
      /// <summary>
      /// Core count, not thread count. NumCpu and CpuTotalMhz are both based on it.
      /// </summary>
      int _cpuInfoCores;
      /// <summary>
      /// MHz per core, already converted from Hz by Create.
      /// </summary>
      int _cpuInfoMhz;
      int _cpuUsageMhz;
      /// <summary>
      /// Bytes. The MB and GB properties convert on each read.
      /// </summary>
      long _memorySize;
      /// <summary>
      /// MB as reported in the server's quick stats. It arrives as an int and is widened to
      /// decimal.
      /// </summary>
      decimal _memoryUsageMB;
      string _processorType;
      
      private bool _hyperthreadingActive;
      VMHostTimeZone _timeZone;
      
      string _version;
      string _build;
      string _apiVersion;

      /// <summary>
      /// Filled on the first Parent read and kept from then on.
      /// </summary>
      private InventoryItem _parent;
      private Datastore _vmSwapfileDatastore;
      private VMHostStorageInfo _storageInfo;
      private VMHostNetworkInfo _networkInfo;
      private VMHostDiagnosticPartition _diagnosticPartition;
      private VMHostFirewallDefaultPolicy _firewallDefaultPolicy;
      /// <summary>
      /// Each flag records that its fetch has run. A null result, such as the storage info of a
      /// disconnected host, is therefore cached too and not fetched again. Each flag is set only
      /// after its fetch returns, so a fetch that throws is retried on the next read.
      /// </summary>
      private bool _vmSwapfileDatastoreInitialized = false;
      private bool _storageInfoInitialized = false;
      private bool _networkInfoInitialized = false;
      private bool _diagnosticPartitionInitialized = false;
      private bool _firewallDefaultPolicyInitialized = false;


      #endregion

      #region Private/internal instance methods

      /// <summary>
      /// Raw byte count without unit conversion. The wrapper uses it to pass the memory size
      /// unchanged into a new object.
      /// </summary>
      internal virtual long MemorySizeB
      {
         get
         {
            Initialize();
            return _memorySize;
         }
      }

      #endregion

      #region Public instance methods

      /// <summary>
      /// Writes the obsolete warning on every read, then returns the same value as ConnectionState.
      /// </summary>
      [Obsolete("In future - use the 'ConnectionState' property.")]
      public virtual VMHostState State
      {
         get
         {
            Initialize();
            EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(
               Strings.Client20_VMHostImpl_State_Obsolete, true);
            return _state;
         }
      }

      public virtual VMHostState ConnectionState
      {
         get
         {
            Initialize();
            return _state;
         }
      }

      public virtual VMHostPowerState PowerState
      {
         get
         {
            Initialize();
            return _powerState;
         }
      }

      /// <summary>
      /// Both interface versions return the stored array itself, so a change to its elements shows
      /// through either one.
      /// </summary>
      string[] DatastoreUser.DatastoreIdList
      {
         get
         {
            Initialize();
            return _datastoreIdList;
         }
      }

      string[] EvteTo.VimAutomation.Types.DatastoreUser.DatastoreIdList
      {
         get
         {
            Initialize();
            return _datastoreIdList;
         }
      }


      public virtual string VMSwapfileDatastoreId
      {
         get
         {
            Initialize();
            return _vmSwapfileDatastoreId;
         }
      }

      public virtual VMSwapfilePolicy? VMSwapfilePolicy
      {
         get
         {
            Initialize();
            return _vmSwapfilePolicy;
         }
      }

      public virtual string ParentId
      {
         get
         {
            Initialize();
            return _parentId;
         }
      }

      /// <summary>
      /// Id of the direct parent. IsStandalone and the wrapper read it; ParentId may point one
      /// level higher.
      /// </summary>
      internal string ParentComputeResourceId
      {
         get
         {
            Initialize();
            return _parentComputeResourceId;
         }
      }

      /// <summary>
      /// True when the direct parent reference has the compute-resource type name, the same test
      /// Create uses to decide whether to look past that parent. It uses _parentComputeResourceId
      /// because ParentId skips that level for such hosts.
      /// </summary>
      public virtual bool IsStandalone
      {
         get
         {
            Initialize();
            return (InteropHelper.ConvertToMoRef(_parentComputeResourceId).Type ==
                    ComputeResourceImpl.ClassInfo.TypeName);
         }
      }

      /// <summary>
      /// The id of the configuration manager's datastore system, converted from its reference in
      /// Create.
      /// </summary>
      internal string DatastoreSystemId
      {
         get
         {
            Initialize();
            return _datastoreSystemId;
         }
      }

      internal string StorageSystemId
      {
         get
         {
            Initialize();
            return _storageSystemId;
         }
      }

      public virtual string Manufacturer
      {
         get
         {
            Initialize();
            return _manufacturer;
         }
      }

      public virtual string Model
      {
         get
         {
            Initialize();
            return _model;
         }
      }

      internal int CpuInfoCores
      {
         get
         {
            Initialize();
            return _cpuInfoCores;
         }
      }

      internal int CpuInfoMhz
      {
         get
         {
            Initialize();
            return _cpuInfoMhz;
         }
      }

      /// <summary>
      /// Returns the core count, the same value as CpuInfoCores.
      /// </summary>
      public virtual int NumCpu
      {
         get
         {
            Initialize();
            return _cpuInfoCores;
         }
      }

      /// <summary>
      /// Cores times per-core MHz: 8 cores at 2400 MHz give 19200.
      /// </summary>
      public virtual int CpuTotalMhz
      {
         get
         {
            Initialize();
            return _cpuInfoCores * _cpuInfoMhz;
         }
      }

      public virtual int CpuUsageMhz
      {
         get
         {
            Initialize();
            return _cpuUsageMhz;
         }
      }

      /// <summary>
      /// Calls UnitConverter on the stored byte count at each read.
      /// </summary>
      public virtual decimal MemoryTotalMB
      {
         get
         {
            Initialize();
            return UnitConverter.ConvertByteToMB(_memorySize);
         }
      }

      /// <summary>
      /// This interface exposes an int, so the decimal MB value is rounded up with Math.Ceiling
      /// first: 4095.2 MB reports 4096.
      /// </summary>
      int EvteTo.VimAutomation.Client20.VMHostImpl.MemoryTotalMB
      {
         get
         {
            return (int)Math.Ceiling(MemoryTotalMB);
         }
      }

      public virtual decimal MemoryTotalGB
      {
         get
         {
            Initialize();
            return UnitConverter.ConvertByteToGB(_memorySize);
         }
      }

      public virtual decimal MemoryUsageMB
      {
         get
         {
            Initialize();
            return _memoryUsageMB;
         }
      }

      /// <summary>
      /// Same rounding as the total: usage of 1023.5 MB reports 1024.
      /// </summary>
      int EvteTo.VimAutomation.Client20.VMHostImpl.MemoryUsageMB
      {
         get
         {
            return (int)Math.Ceiling(MemoryUsageMB);
         }
      }

      /// <summary>
      /// Has no Initialize call of its own because MemoryUsageMB, which it reads, makes that call.
      /// </summary>
      public virtual decimal MemoryUsageGB
      {
         get
         {
            return UnitConverter.ConvertMBToGB(MemoryUsageMB);
         }
      }

      /// <summary>
      /// The description of the first CPU package, or an empty string if the server sent none.
      /// </summary>
      public virtual string ProcessorType
      {
         get
         {
            Initialize();
            return _processorType;
         }
      }

      public virtual bool HyperthreadingActive
      {
         get
         {
            Initialize();
            return _hyperthreadingActive;
         }
      }

      /// <summary>
      /// Built in Create with a UID scoped to this host. It is null if the server gave no time
      /// zone.
      /// </summary>
      public virtual VMHostTimeZone TimeZone
      {
         get
         {
            Initialize();
            return _timeZone;
         }
      }

      public virtual string Version
      {
         get
         {
            Initialize();
            return _version;
         }
      }

      public virtual string Build
      {
         get
         {
            Initialize();
            return _build;
         }
      }

      /// <summary>
      /// Cached by a null check rather than a flag, so if the lookup yields null it is repeated on
      /// every read. The object comes from the managed-object service by _parentId and is cast to
      /// InventoryItem.
      /// </summary>
      public virtual InventoryItem Parent
      {
         get
         {
            Initialize();
            if (_parent == null)
            {
               InitializeParent();
            }

            return _parent;
         }
      }

      private void InitializeParent()
      {
         _parent = (InventoryItem)VimClient.MoService.GetMoById(_parentId);
      }

      /// <summary>
      /// With a null or empty id nothing is fetched and null is returned. The flag keeps that null
      /// from being retried.
      /// </summary>
      public virtual Datastore VMSwapfileDatastore
      {
         get
         {
            Initialize();
            if (!_vmSwapfileDatastoreInitialized)
            {
               InitializeVMSwapfileDatastore();
               _vmSwapfileDatastoreInitialized = true;
            }
            return _vmSwapfileDatastore;
         }
      }

      private void InitializeVMSwapfileDatastore()
      {
         if (!string.IsNullOrEmpty(_vmSwapfileDatastoreId))
         {
            _vmSwapfileDatastore = VimClient.MoService.GetMoById<DatastoreInterop>(_vmSwapfileDatastoreId);
         }
      }

      /// <summary>
      /// Fetched once after Initialize. The state check inside decides whether anything is fetched
      /// at all.
      /// </summary>
      public virtual VMHostStorageInfo StorageInfo
      {
         get
         {
            Initialize();
            if (!_storageInfoInitialized)
            {
               InitializeStorageInfo();
               _storageInfoInitialized = true;
            }

            return _storageInfo;
         }
      }

      /// <summary>
      /// Storage is queried only for hosts that are Connected or in Maintenance. Other states leave
      /// null, which the flag then caches.
      /// </summary>
      private void InitializeStorageInfo()
      {
         if ((ConnectionState == VMHostState.Connected) || (ConnectionState == VMHostState.Maintenance))
         {
            _storageInfo = VimClient.StorageService.GetHostStorage(this, false, false,
               false);
         }
      }

      /// <summary>
      /// No Initialize call here. The network service receives this object itself and reads what it
      /// needs from it.
      /// </summary>
      public virtual VMHostNetworkInfo NetworkInfo
      {
         get
         {
            if (!_networkInfoInitialized)
            {
               InitializeNetworkInfo();
               _networkInfoInitialized = true;
            }
            return _networkInfo;
         }
      }

      private void InitializeNetworkInfo()
      {
         _networkInfo = VimClient.VirtualNetworkService.GetVmHostNetwork(this);
      }

      /// <summary>
      /// Cached after the first read whether a partition was found or not.
      /// </summary>
      public virtual VMHostDiagnosticPartition DiagnosticPartition
      {
         get
         {
            if (!_diagnosticPartitionInitialized)
            {
               InitializeDiagnosticPartition();
               _diagnosticPartitionInitialized = true;
            }
            return _diagnosticPartition;
         }
      }

      /// <summary>
      /// Same state gate as storage. Only a single reported partition is kept; zero or several
      /// leave the property null.
      /// </summary>
      private void InitializeDiagnosticPartition()
      {
         if ((ConnectionState == VMHostState.Connected) || (ConnectionState == VMHostState.Maintenance))
         {
            VMHostDiagnosticPartitionInterop[] partitions =
               VimClient.StorageService.GetVmHostDiagnosticPartition(this, false);
            if (partitions.Length == 1)
            {
               _diagnosticPartition = partitions[0];
            }
         }
      }

      /// <summary>
      /// Looked up once by Id, without an Initialize call.
      /// </summary>
      public virtual VMHostFirewallDefaultPolicy FirewallDefaultPolicy
      {
         get
         {
            if (!_firewallDefaultPolicyInitialized)
            {
               InitializeFirewallDefaultPolicy();
               _firewallDefaultPolicyInitialized = true;
            }
            return _firewallDefaultPolicy;
         }
      }

      private void InitializeFirewallDefaultPolicy()
      {
         _firewallDefaultPolicy = VimClient.SystemManagementService.GetVMHostFirewallDefaultPolicy(Id);
      }

      public virtual string ApiVersion
      {
         get
         {
            Initialize();
            return _apiVersion;
         }
      }

      #endregion
      #region Constructors

      /// <summary>
      /// Leaves every host field at its default until the first getter that calls Initialize fills
      /// them.
      /// </summary>
      internal VMHostImpl(string uid) : base(uid)
      {
         _isInitialized = false;
      }

      /// <summary>
      /// Marks the object initialized, so a later Initialize call does nothing. Name, custom
      /// fields, client and extension data go to the base constructor together with "VMHost".
      /// </summary>
      internal VMHostImpl(string id, string name, VMHostState state, bool inMaintenanceMode,
                          VMHostPowerState powerState, VimClient client, string[] datastoreIdList,
                          Dictionary<string, string> customFields, VMSwapfilePolicy? vmSwapfilePolicy,
                          string vmSwapfileDatastoreId,
                          string parentId, string parentComputeResourceId, string datastoreSystemId,
                          string storageSystemId, string manufacturer, string model,
                          int cpuInfoCores, int cpuInfoMhz, int cpuUsageMhz,
                          long memorySize, decimal memoryUsageMB, string processorType,
                          bool hyperthreadingActive,
                          VMHostTimeZone timeZone,
                          string version, string build, string apiVersion, HostSystem extensionData)
         : base(id, name, customFields, "VMHost", client, extensionData)
      {
         _state = state;

         // Only a Connected state is changed by the maintenance flag. A Disconnected host with the
         // flag set stays Disconnected.
         if (_state == VMHostState.Connected)
         {
            if (inMaintenanceMode)
            {
               _state = VMHostState.Maintenance;
            }
         }
         _powerState = powerState;

         _datastoreIdList = datastoreIdList;
         _vmSwapfilePolicy = vmSwapfilePolicy;
         _vmSwapfileDatastoreId = vmSwapfileDatastoreId;
         _parentId = parentId;
         _parentComputeResourceId = parentComputeResourceId;
         _datastoreSystemId = datastoreSystemId;
         _storageSystemId = storageSystemId;

         _manufacturer = manufacturer;

         _model = model;
         _cpuInfoCores = cpuInfoCores;
         _cpuInfoMhz = cpuInfoMhz;
         _cpuUsageMhz = cpuUsageMhz;
         _memorySize = memorySize;
         _memoryUsageMB = memoryUsageMB;
         _processorType = processorType;
         _hyperthreadingActive = hyperthreadingActive;
         _timeZone = timeZone;

         _version = version;
         _build = build;
         _apiVersion = apiVersion;

         _isInitialized = true;
      }

      #endregion

      #region Internal code

      /// <summary>
      /// Properties missing from propertyDict keep the defaults below: NotResponding and Unknown
      /// for the states, empty strings for text, zero for numbers, and null for ids and the time
      /// zone. The casts unbox, so each value must be exactly the boxed type its case expects
      /// (short for cores, long for hz and memory size, int for quick stats, bool for flags). Any
      /// other type throws InvalidCastException.
      /// </summary>
      internal static VMHostImpl Create(ManagedObjectReference moRef, VimClient client,
                                        Dictionary<string, object> propertyDict,
                                        Dictionary<string, string> customFields,
                                        object extensionData)
      {
         string id = InteropHelper.ConvertToStringId(moRef);
         string name = null;
         VMHostState state = VMHostState.NotResponding;
         VMHostPowerState powerState = VMHostPowerState.Unknown;
         bool inMaintenanceMode = false;
         List<string> datastoreIdsList = new List<string>();
         string vmSwapfileDatastoreId = null;
         VMSwapfilePolicy? vmSwapfilePolicy = null;

         string datastoreSystemId = null;
         string storageSystemId = null;

         string manufacturer = "";
         string model = "";
         int cpuInfoCores = 0;
         int cpuInfoHz = 0;
         int cpuUsageMhz = 0;
         long memorySize = 0;
         int memoryUsageMB = 0;
         string processorType = "";
         bool hyperthreadingActive = false;

         VMHostTimeZone timeZone = null;

         string version = "";
         string build = "";
         string apiVersion = "";

         // Set when the parent reference has the compute-resource type name. After the loop it
         // decides whether that parent's own properties are fetched.
         bool vCenterServer = false;
         ManagedObjectReference parentMoRef = null;
         ManagedObjectReference parentComputeResourceMoRef = null;

         foreach (var entry in propertyDict)
         {
            var propertyName = entry.Key;
            var value = entry.Value;

            switch (propertyName)
            {
               case "name":
                  name = (string) value;
                  break;
               case "runtime.connectionState":
                  state = CommonUtil.ConvertEnumNameBased<VMHostState>(value);
                  break;
               case "runtime.inMaintenanceMode":
                  inMaintenanceMode = (bool) value;
                  break;
               case "runtime.powerState":
                  powerState = CommonUtil.ConvertEnumNameBased<VMHostPowerState>(value);
                  break;
               case "datastore":
                  foreach (var datastoreMoRef in (ManagedObjectReference []) value)
                  {
                     datastoreIdsList.Add(InteropHelper.ConvertToStringId(datastoreMoRef));
                  }
                  break;
               case "config.localSwapDatastore":
                  vmSwapfileDatastoreId = InteropHelper.ConvertToStringId((ManagedObjectReference) value); 
                  break;
               // parentComputeResourceMoRef keeps the direct parent. parentMoRef starts equal to
               // it and may be replaced after the loop.
               case "parent":
                  var parentMoRefValue = (ManagedObjectReference) value;
                  vCenterServer = (parentMoRefValue.Type == ComputeResourceImpl.ClassInfo.TypeName);
                  parentMoRef = parentMoRefValue;
                  parentComputeResourceMoRef = parentMoRef;
                  break;
               case "configManager.datastoreSystem":
                  datastoreSystemId = InteropHelper.ConvertToStringId((ManagedObjectReference) value);
                  break;
               case "configManager.storageSystem":
                  storageSystemId = InteropHelper.ConvertToStringId((ManagedObjectReference) value);
                  break;
               case "summary.hardware.vendor":
                  manufacturer = (string) value;
                  break;
               case "summary.hardware.model":
                  model = (string) value;
                  break;
               case "hardware.cpuInfo.numCpuCores":
                  // The value is a boxed short and must be unboxed as short before widening to
                  // int.
                  cpuInfoCores = System.Convert.ToInt32((short) value);
                  break;
               // Integer division truncates, so 2,399,999,999 Hz becomes 2399 MHz. The result is
               // held in cpuInfoHz but passed to the constructor as the per-core MHz.
               case "hardware.cpuInfo.hz":
                  // Convert from Hz to MHz
                  cpuInfoHz = (int) ((long) value / 1000 / 1000);
                  break;
               // Only the first package's description is used. A null or empty array leaves the
               // empty default.
               case "hardware.cpuPkg":
                  var cpuPackages = (HostCpuPackage[]) value;
                  if (cpuPackages != null && cpuPackages.Length > 0)
                  {
                     processorType = cpuPackages[0].Description;
                  }
                  break;
               case "hardware.memorySize":
                  memorySize = (long) value;
                  break;
               case "config.hyperThread.active":
                  hyperthreadingActive = (bool) value;
                  break;
               case "summary.quickStats.overallCpuUsage":
                  cpuUsageMhz = (int) value;
                  break;
               case "summary.quickStats.overallMemoryUsage":
                  memoryUsageMB = (int) value;
                  break;
               case "config.dateTimeInfo.timeZone":
                  // The server's time zone fields are copied into a new time zone object whose id
                  // is scoped under the client's connection and this host's id.
                  var timeZoneValue = (HostDateTimeSystemTimeZone) value;

                  // Construct an owner-qualified UID.
                  string timeZoneId = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", id);

                  timeZone = new VMHostTimeZoneImpl(timeZoneId,
                     timeZoneValue.Description, timeZoneValue.GmtOffset, timeZoneValue.Key, 
                     timeZoneValue.Name, client);
                  break;
               case "config.product.apiVersion":
                  apiVersion = (string) value;
                  break;
               case "config.product.version":
                  version = (string) value;
                  break;
               case "config.product.build":
                  build = (string) value;
                  break;
            }
         }

         // For such a parent, its swap placement sets the policy when that key is present;
         // otherwise the policy stays null. Its "parent" entry then replaces parentMoRef. Example:
         // host H under compute resource C under folder F gives ParentComputeResourceId C and
         // ParentId F. The indexer throws KeyNotFoundException if "parent" is missing from the
         // returned properties.
         if (vCenterServer)
         {
            Dictionary<string, object> computeResourceProps =
               client.ComputeResourceService.GetComputeResourceVMHostProperties(parentMoRef);
            if (computeResourceProps.ContainsKey("configurationEx.vmSwapPlacement"))
            {
               vmSwapfilePolicy =
                  ComputeResourceServiceImpl.VMSwapfilePolicyFromApiType(
                     (string) computeResourceProps["configurationEx.vmSwapPlacement"]);
            }
            parentMoRef = (ManagedObjectReference) computeResourceProps["parent"];
         }
         else
         {
            // A parent of any other type, or no "parent" property at all, yields InHostDatastore.
            vmSwapfilePolicy = EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy.InHostDatastore;
         }

         // On a direct ESX session the server's name property is replaced by the server address of
         // the connection.
         if (client.ConnectivityService.IsEsxSession())
         {
            name = client.ConnectivityService.ServerAddress;
         }

         // The two parent references are the same unless the compute-resource branch above
         // replaced parentMoRef.
         return new VMHostImpl(id, name, state, inMaintenanceMode, powerState, client,
                               datastoreIdsList.ToArray(), customFields, vmSwapfilePolicy, vmSwapfileDatastoreId, 
                               InteropHelper.ConvertToStringId(parentMoRef), 
                               InteropHelper.ConvertToStringId(parentComputeResourceMoRef), datastoreSystemId, 
                               storageSystemId, manufacturer, model,
                               cpuInfoCores, cpuInfoHz, cpuUsageMhz, memorySize, memoryUsageMB,
                               processorType, hyperthreadingActive, timeZone, version, build, apiVersion,
                               (HostSystem)extensionData
            );
      }

      /// <summary>
      /// Builds a new HostSystem view on the client's underlying connection for this object's
      /// reference and loads its data. Any exception is rethrown as what the error service converts
      /// it to under the given resource key.
      /// </summary>
      protected override object UpdateExtensionData()
      {
         var viClient = VimClient.ConnectivityService.ViNetClient;
         var moRef = MoRef;
         var vmHostView = new HostSystem(viClient, moRef);
         try
         {
            vmHostView.UpdateViewData();
         }
         catch (Exception e)
         {
            throw VimClient.ErrorService.ConvertRawServerException("Client20_VMHostImpl_UpdateExtensionData_ViError",
                                                                   e);
         }
         return vmHostView;
      }

      /// <summary>
      /// Fills an id-only object from the host fetched by Id, including the base-class name, custom
      /// fields and extension data. Lazily fetched sub-objects are not copied; each loads on its
      /// own first read. The cast throws if the service returns an object of another type.
      /// </summary>
      protected override void Initialize()
      {
         if (!_isInitialized)
         {
            var fullVmHost = (VMHostImpl) VimClient.MoService.GetMoById(Id);
            // copy all properties from fullVmHost to this
            _state = fullVmHost._state;
            _powerState = fullVmHost._powerState;
            _datastoreIdList = fullVmHost._datastoreIdList;
            _vmSwapfilePolicy = fullVmHost._vmSwapfilePolicy;
            _vmSwapfileDatastoreId = fullVmHost._vmSwapfileDatastoreId;
            _parentId = fullVmHost._parentId;
            _parentComputeResourceId = fullVmHost._parentComputeResourceId;
            _datastoreSystemId = fullVmHost._datastoreSystemId;
            _storageSystemId = fullVmHost._storageSystemId;
            _manufacturer = fullVmHost._manufacturer;
            _model = fullVmHost._model;
            _cpuInfoCores = fullVmHost._cpuInfoCores;
            _cpuInfoMhz = fullVmHost._cpuInfoMhz;
            _cpuUsageMhz = fullVmHost._cpuUsageMhz;
            _memorySize = fullVmHost._memorySize;
            _memoryUsageMB = fullVmHost._memoryUsageMB;
            _processorType = fullVmHost._processorType;
            _hyperthreadingActive = fullVmHost._hyperthreadingActive;
            _timeZone = fullVmHost._timeZone;
            _version = fullVmHost._version;
            _build = fullVmHost._build;
            _apiVersion = fullVmHost._apiVersion;

            _name = fullVmHost._name;
            _customFields = fullVmHost._customFields;
            _extensionData = fullVmHost._extensionData;

            _isInitialized = true;
         }
      }

      #endregion
   }
}
