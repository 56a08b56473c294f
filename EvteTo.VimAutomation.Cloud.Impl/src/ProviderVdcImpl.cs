/*
 * Models a provider VDC with CPU, memory and storage figures, status, hardware version and
 * extension data. Objects built with every value, or with id, name and type, start initialized;
 * the id-and-name constructor leaves them uninitialized. Every property getter, Href and both
 * conversion methods call Initialize first, which on first access of an uninitialized object
 * fetches the VDC by id through the client and copies its values in. ToDatastore and
 * ToResourcePool turn references held in the extension data into datastore and resource pool
 * objects through the client's interop service.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using Datastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;
using ResourcePool = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool;
using ProviderVdc = EvteTo.VimAutomation.Cloud.Types.V1.ProviderVdc;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
  internal class ProviderVdcImpl : CIObjectImpl, ProviderVdcInterop
  {
    /// <summary>
    /// Each statistic is nullable: it stays null when the caller or the fetched VDC gives no value,
    /// and stays null for objects built with the id, name and type constructor.
    /// </summary>
    private Nullable<double> _cpuAllocatedGHz;

    private Nullable<double> _cpuTotalGHz;

    private Nullable<double> _cpuOverheadGHz;

    private Nullable<double> _cpuUsedGHz;

    private VMVersion _highestSupportedHardwareVersion;

    private Nullable<bool> _enabled;

    private Nullable<decimal> _memoryAllocatedGB;

    private Nullable<decimal> _memoryTotalGB;

    private Nullable<decimal> _memoryOverheadGB;

    private Nullable<decimal> _memoryUsedGB;
    
    private Nullable<ProviderVdcStatus> _status;

    private Nullable<decimal> _storageAllocatedGB;

    private Nullable<decimal> _storageTotalGB;

    private Nullable<decimal> _storageOverheadGB;

    private Nullable<decimal> _storageUsedGB;

    private VELLATROProviderVdc _extensionData;

    private static readonly ApiTypeInfo _apiTypeInfo;

    /// <summary>
    /// Overridden so that reading Href on a lazily created object, whose href starts as null,
    /// triggers the fetch first.
    /// </summary>
    public override string Href
    {
      get
      {
        Initialize();

        return base.Href;
      }
      internal set
      {
        base.Href = value;
      }
    }

    static ProviderVdcImpl()
    {
      _apiTypeInfo = new ApiTypeInfo(typeof(OrgImpl), "urn:vcloud:providervdc");
    }

    public ProviderVdcImpl(string id, string name, 
                            string description, string href, string type, CIClient client,
                            Nullable<double> cpuAllocatedGHz, Nullable<double> cpuTotalGHz, 
                            Nullable<double> cpuOverheadGHz, Nullable<double> cpuUsedGHz, 
                            VMVersion highestSupportedHardwareVersion, Nullable<bool> enabled,
                            Nullable<decimal> memoryAllocatedGB, Nullable<decimal> memoryTotalGB, 
                            Nullable<decimal> memoryOverheadGB, Nullable<decimal> memoryUsedGB,
                            Nullable<ProviderVdcStatus> status, 
                            Nullable<decimal> storageAllocatedGB, Nullable<decimal> storageTotalGB,
                            Nullable<decimal> storageOverheadGB, Nullable<decimal> storageUsedGB, VELLATROProviderVdc extensionData)
      : base(id, name, description, "ProviderVdc", href, type, client)
    {
      _cpuAllocatedGHz = cpuAllocatedGHz;
      _cpuTotalGHz = cpuTotalGHz;
      _cpuOverheadGHz = cpuOverheadGHz;
      _cpuUsedGHz = cpuUsedGHz;
      _highestSupportedHardwareVersion = highestSupportedHardwareVersion;
      _enabled = enabled;
      _memoryAllocatedGB = memoryAllocatedGB;
      _memoryTotalGB  = memoryTotalGB;
      _memoryOverheadGB = memoryOverheadGB;
      _memoryUsedGB = memoryUsedGB;
      _status = status;
      _storageAllocatedGB = storageAllocatedGB;
      _storageTotalGB = storageTotalGB;
      _storageOverheadGB = storageOverheadGB;
      _storageUsedGB = storageUsedGB;
      _extensionData = extensionData;
      // Every value is supplied here, so Initialize never needs to fetch.
      IsInitialized = true;
    }

    /// <summary>
    /// Creates an object that is retrieved on first access.
    /// </summary>
    public ProviderVdcImpl(string id, string name, CIClient client)
      : base(id, name, null, "ProviderVdc", null, null, client)
    {
      // Only this constructor leaves the object uninitialized; the first property read fetches the
      // full VDC by Id.
      IsInitialized = false;
    }

    /// <summary>
    /// Creates an object that is marked as initialized.
    /// </summary>
    public ProviderVdcImpl(string id, string name, string type, CIClient client)
      : base(id, name, string.Empty, "ProviderVdc", string.Empty, type, client)
    {
      // Marked initialized although description and href are empty and every statistic is null, so
      // getters return these values without fetching.
      IsInitialized = true;
    }

    /// <summary>
    ///  Retrieve the object
    /// </summary>
    protected override void Initialize()
    {
      // After one successful fetch this early return makes every later getter a plain field read.
      if (IsInitialized)
      {
        return;
      }

      ProviderVdcInterop value = null;
      // Asks for a single id; the loop keeps only the first VDC returned, and an empty result
      // leaves value null.
      var vdcs = CIClient.ProviderVdcService.GetProviderVdc(new string[] { Id });
      foreach (ProviderVdcInterop vdc in vdcs)
      {
        value = vdc;
        break;
      }

      // When nothing comes back, no field is copied and IsInitialized stays false, so the next
      // property read tries the fetch again.
      if (value != null)
      {
        // The base-class overload receives the fetched object for the fields kept in CIObjectImpl;
        // the casts below read the statistics through the ProviderVdc type.
        Initialize((CIObjectImpl)value);
        _cpuAllocatedGHz = ((ProviderVdc)value).CpuAllocatedGHz;
        _cpuTotalGHz = ((ProviderVdc)value).CpuTotalGHz;
        _cpuOverheadGHz = ((ProviderVdc)value).CpuOverheadGHz;
        _cpuUsedGHz = ((ProviderVdc)value).CpuUsedGHz;
        _highestSupportedHardwareVersion = ((ProviderVdc)value).HighestSupportedHardwareVersion;
        _enabled = ((ProviderVdc)value).Enabled;
        _memoryAllocatedGB = ((ProviderVdc)value).MemoryAllocatedGB;
        _memoryTotalGB = ((ProviderVdc)value).MemoryTotalGB;
        _memoryOverheadGB = ((ProviderVdc)value).MemoryOverheadGB;
        _memoryUsedGB = ((ProviderVdc)value).MemoryUsedGB;
        _status = ((ProviderVdc)value).Status;
        _storageAllocatedGB = ((ProviderVdc)value).StorageAllocatedGB;
        _storageTotalGB = ((ProviderVdc)value).StorageTotalGB;
        _storageOverheadGB = ((ProviderVdc)value).StorageOverheadGB;
        _storageUsedGB = ((ProviderVdc)value).StorageUsedGB;
        // The fetched object is expected to be a ProviderVdc with VELLATROProviderVdc extension data;
        // any other type makes these casts throw.
        _extensionData = (VELLATROProviderVdc)((CIExtensionData)value).ExtensionData;

        // Set only after every copy and cast above has succeeded, so a throw part way through
        // leaves the object uninitialized and a later read retries the fetch.
        IsInitialized = true;
      }
    }

    #region Properties

    public Nullable<decimal> StorageUsedGB
    {
      get
      {
        Initialize();

        return _storageUsedGB;
      }
    }

    public Nullable<decimal> StorageOverheadGB
    {
      get
      {
        Initialize();

        return _storageOverheadGB;
      }
    }

    public Nullable<decimal> StorageTotalGB
    {
      get
      {
        Initialize();

        return _storageTotalGB;
      }
    }

    public Nullable<decimal> StorageAllocatedGB
    {
      get
      {
        Initialize();

        return _storageAllocatedGB;
      }
    }

    public Nullable<ProviderVdcStatus> Status
    {
      get
      {
        Initialize();

        return _status;
      }
    }

    public Nullable<decimal> MemoryUsedGB
    {
      get
      {
        Initialize();

        return _memoryUsedGB;
      }
    }

    public Nullable<decimal> MemoryOverheadGB
    {
      get
      {
        Initialize();

        return _memoryOverheadGB;
      }
    }

    public Nullable<decimal> MemoryTotalGB
    {
      get
      {
        Initialize();

        return _memoryTotalGB;
      }
    }

    public Nullable<decimal> MemoryAllocatedGB
    {
      get
      {
        Initialize();

        return _memoryAllocatedGB;
      }
    }

    public Nullable<bool> Enabled
    {
      get
      {
        Initialize();

        return _enabled;
      }
    }

    public VMVersion HighestSupportedHardwareVersion
    {
      get
      {
        Initialize();

        return _highestSupportedHardwareVersion;
      }
    }

    public Nullable<double> CpuUsedGHz
    {
      get
      {
        Initialize();

        return _cpuUsedGHz;
      }
    }

    public Nullable<double> CpuOverheadGHz
    {
      get
      {
        Initialize();

        return _cpuOverheadGHz;
      }
    }

    public Nullable<double> CpuTotalGHz
    {
      get
      {
        Initialize();

        return _cpuTotalGHz;
      }
    }

    public Nullable<double> CpuAllocatedGHz
    {
      get
      {
        Initialize();

        return _cpuAllocatedGHz;
      }
    }

    public object ExtensionData
    {
      get 
      { 
        // Like the other getters, this fetches first, so a lazily created object returns the
        // fetched extension data rather than null.
        Initialize();
        return this._extensionData; 
      }
    }

    #endregion

    internal static ApiTypeInfo ApiTypeInfo { get { return _apiTypeInfo; } }

    public IEnumerable<Datastore> ToDatastore()
    {
      // The fetch must run before _extensionData is read, since a lazily created object has no
      // extension data yet.
      Initialize();

      IEnumerable<Datastore> result;

      // A null reference set and an empty reference list both lead to an empty list, so callers
      // get an empty sequence rather than null.
      if (_extensionData.DataStoreRefs != null &&
          !CommonUtil.IsEmpty(_extensionData.DataStoreRefs.VimObjectRef))
      {
        // The references are resolved in one call through the client's interop service, which
        // supplies the returned datastore objects.
        result = this.CIClient.VIObjectInteropService.GetDatastore(this._extensionData.DataStoreRefs.VimObjectRef);
      }
      else
      {
        result = new List<Datastore>();
      }

      return result;
    }

    public IEnumerable<ResourcePool> ToResourcePool()
    {
      Initialize();

      IEnumerable<ResourcePool> result;
      // Resource pools are read through a method on the extension data rather than a field, and
      // the set it returns may be null.
      VELLATROProviderVdcResourcePoolSet resourcePoolSet = _extensionData.GetResourcePools();

      if (resourcePoolSet != null &&
          !CommonUtil.IsEmpty(resourcePoolSet.VELLATROProviderVdcResourcePool))
      {
        // Each pool entry is mapped to its ResourcePoolVimObjectRef in the same order; for
        // example, three pools yield a three-element reference array passed in a single call.
        VimObjectRef[] vimObjectRef = Array.ConvertAll(resourcePoolSet.VELLATROProviderVdcResourcePool, 
          input => input.ResourcePoolVimObjectRef);

        result = this.CIClient.VIObjectInteropService.GetResourcePool(vimObjectRef);
      }
      else
      {
        // A null set or one with no pools gives an empty list, the same as ToDatastore does when
        // it has no references.
        result = new List<ResourcePool>();
      }

      return result;
    }
  }
}
