/*
 * Organisation vdc objects load all their quota and usage data in a single service lookup, made
 * the first time any getter is read. Every getter calls Initialize, which returns at once when the
 * inherited IsInitialized flag is set, and otherwise asks OrganizationVdcService for the object by
 * Id. Initialize then copies the first result into this instance through Initialize(OrgVdcImpl),
 * which copies the base state and then every field declared here. Objects built by the complete
 * constructor already have the flag set. They never query, and they are the only kind of source
 * the copy accepts. The flag is set only after the copy returns, so an exception during a load
 * leaves the object unloaded, and the next getter read tries again.
 */
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;
using ProviderVdc = EvteTo.VimAutomation.Cloud.Types.V1.ProviderVdc;
using NetworkPool = EvteTo.VimAutomation.Cloud.Types.V1.NetworkPool;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   #region OrgVdcImpl

   /// <summary>
   /// Organisation virtual datacenter whose quotas and usage load on first access. A failed or
   /// empty lookup surfaces as an exception, not as null values.
   /// </summary>
   internal class OrgVdcImpl : CIObjectImpl, OrgVdcInterop
   {
      #region Constructors

      /// <summary>
      /// Id-only form. Every getter, including Href and Type, triggers a lookup by id.
      /// </summary>
      public OrgVdcImpl(string id, string name, CIClient client)
         : base(id, name, description: null, distinguishedNameKey: "OrgVdc", href: null, type: null, client: client)
      {
         // Clearing the flag is what sends the first getter call to the service. Until then every
         // field keeps its default, which is null for the nullable ones.
         IsInitialized = false;
      }

      /// <summary>
      /// Complete form built from service results. IsInitialized is true, which
      /// Initialize(OrgVdcImpl) requires of its source.
      /// </summary>
      public OrgVdcImpl(string id, string name, string description, string href, string type, CIClient client,
         OrgVdcAllocationModel allocationModel, bool? isEnabled, ProviderVdc providerVdc, Org org, double? cpuUsedGhz,
         double? cpuLimitGhz, double? cpuAllocationGhz, double? cpuOverheadGhz, decimal? memoryUsedGB, decimal? memoryLimitGB,
         decimal? memoryAllocationGB, decimal? memoryOverheadGB, decimal? storageUsedGB, decimal? storageLimitGB,
         decimal? storageAllocationGB, decimal? storageOverheadGB, int? vAppCount, OrgVdcStatus? status, Vdc view,
         NetworkPool networkPool, int? networkMaxCount, int? vmMaxCount, int? nicMaxCount, int? resourceGuaranteedMemory = null,
         int? resourceGuaranteedCpu = null, long? vmCpuCoreMhz = null, bool? thinProvisioned = null, bool? useFastProvisioning = null)
         : base(id, name, description, distinguishedNameKey: "OrgVdc", href: href, type: type, client: client)
      {
         // Each argument is stored without checks or conversion, so a null here stays null and
         // later reads return null rather than zero.
         _allocationModel = allocationModel;
         _enabled = isEnabled;
         _providerVdc = providerVdc;
         _org = org;
         _cpuUsedGhz = cpuUsedGhz;
         _cpuLimitGhz = cpuLimitGhz;
         _cpuAllocationGhz = cpuAllocationGhz;
         _cpuOverheadGhz = cpuOverheadGhz;
         _memoryUsedGB = memoryUsedGB;
         _memoryLimitGB = memoryLimitGB;
         _memoryAllocationGB = memoryAllocationGB;
         _memoryOverheadGB = memoryOverheadGB;
         _storageUsedGB = storageUsedGB;
         _storageLimitGB = storageLimitGB;
         _storageAllocationGB = storageAllocationGB;
         _storageOverheadGB = storageOverheadGB;
         _vAppCount = vAppCount;
         _status = status;
         _extensionData = view;
         _networkPool = networkPool;
         _networkMaxCount = networkMaxCount;
         _vmMaxCount = vmMaxCount;
         _nicMaxCount = nicMaxCount;
         // The guaranteed-percent fields take their values from the resourceGuaranteedMemory and
         // resourceGuaranteedCpu parameters. Those and the parameters after them default to null,
         // so a caller that omits them gets null from the matching getters.
         _vmMemoryGuaranteedPercent = resourceGuaranteedMemory;
         _vmCpuGuaranteedPercent = resourceGuaranteedCpu;
         _vmCpuCoreMHz = vmCpuCoreMhz;
         _thinProvisioned = thinProvisioned;
         _useFastProvisioning = useFastProvisioning;
         // Because the flag is true, no getter on this object ever queries the service. This
         // object can also be passed straight to Initialize(OrgVdcImpl).
         IsInitialized = true;
      }

      #endregion

      #region Public properties

      /// <summary>
      /// Href and Type are overridden because the id-only constructor leaves them null until the
      /// lookup runs.
      /// </summary>
      public override string Href
      {
         get
         {
            // After the first load this call costs only a flag check, so reading Href repeatedly
            // does not repeat the lookup.
            Initialize();
            return base.Href;
         }
      }

      internal override string Type
      {
         get
         {
            Initialize();
            return base.Type;
         }
      }

      /// <summary>
      /// Every getter from here on follows the same pattern. If the lookup throws, the exception
      /// leaves the getter, and the flag stays false for the next attempt.
      /// </summary>
      public OrgVdcAllocationModel AllocationModel
      {
         get
         {
            Initialize();
            return _allocationModel;
         }
      }

      public bool? Enabled
      {
         get
         {
            Initialize();
            return _enabled;
         }
      }

      public ProviderVdc ProviderVdc
      {
         get
         {
            Initialize();
            return _providerVdc;
         }
      }

      public Org Org
      {
         get
         {
            Initialize();
            return _org;
         }
      }

      /// <summary>
      /// CPU figures are double values in GHz. Memory and storage figures below are decimal values
      /// in GB, so mixing them in arithmetic needs an explicit conversion.
      /// </summary>
      public double? CpuUsedGhz
      {
         get
         {
            Initialize();
            return _cpuUsedGhz;
         }
      }

      public double? CpuLimitGhz
      {
         get
         {
            Initialize();
            return _cpuLimitGhz;
         }
      }

      public double? CpuAllocationGhz
      {
         get
         {
            Initialize();
            return _cpuAllocationGhz;
         }
      }

      public double? CpuOverheadGhz
      {
         get
         {
            Initialize();
            return _cpuOverheadGhz;
         }
      }
      public decimal? MemoryUsedGB
      {
         get
         {
            Initialize();
            return _memoryUsedGB;
         }
      }

      public decimal? MemoryLimitGB
      {
         get
         {
            Initialize();
            return _memoryLimitGB;
         }
      }

      public decimal? MemoryAllocationGB
      {
         get
         {
            Initialize();
            return _memoryAllocationGB;
         }
      }

      public decimal? MemoryOverheadGB
      {
         get
         {
            Initialize();
            return _memoryOverheadGB;
         }
      }

      public decimal? StorageUsedGB
      {
         get
         {
            Initialize();
            return _storageUsedGB;
         }
      }

      public decimal? StorageLimitGB
      {
         get
         {
            Initialize();
            return _storageLimitGB;
         }
      }

      public decimal? StorageAllocationGB
      {
         get
         {
            Initialize();
            return _storageAllocationGB;
         }
      }

      public decimal? StorageOverheadGB
      {
         get
         {
            Initialize();
            return _storageOverheadGB;
         }
      }

      /// <summary>
      /// The count is as reported by the service at load time. It is not refreshed by later reads,
      /// because Initialize returns early once loaded.
      /// </summary>
      public int? VAppCount
      {
         get
         {
            Initialize();
            return _vAppCount;
         }
      }

      public OrgVdcStatus? Status
      {
         get
         {
            Initialize();
            return _status;
         }
      }

      public NetworkPool NetworkPool
      {
         get
         {
            Initialize();
            return _networkPool;
         }
      }

      public int? NetworkMaxCount
      {
         get
         {
            Initialize();
            return _networkMaxCount;
         }
      }

      public int? VMMaxCount
      {
         get
         {
            Initialize();
            return _vmMaxCount;
         }
      }

      public int? NicMaxCount
      {
         get
         {
            Initialize();
            return _nicMaxCount;
         }
      }

      /// <summary>
      /// The getter name drops the vm prefix used by the backing field. The value comes from the
      /// resourceGuaranteedMemory constructor argument.
      /// </summary>
      public int? MemoryGuaranteedPercent
      {
         get
         {
            Initialize();
            return _vmMemoryGuaranteedPercent;
         }
      }

      public int? CpuGuaranteedPercent
      {
         get
         {
            Initialize();
            return _vmCpuGuaranteedPercent;
         }
      }

      /// <summary>
      /// This is stored as a long in MHz, unlike the GHz double values used for the CPU quotas
      /// above.
      /// </summary>
      public long? VMCpuCoreMHz
      {
         get
         {
            Initialize();
            return _vmCpuCoreMHz;
         }
      }

      public bool? ThinProvisioned
      {
         get
         {
            Initialize();
            return _thinProvisioned;
         }
      }

      public bool? UseFastProvisioning
      {
         get
         {
            Initialize();
            return _useFastProvisioning;
         }
      }

      /// <summary>
      /// Returns the Vdc view kept from the lookup, typed as object. Callers must cast it to use
      /// its members.
      /// </summary>
      public object ExtensionData
      {
         get
         {
            Initialize();
            return _extensionData;
         }
      }

      #endregion Public properties

      #region Initialize

      /// <summary>
      /// Trace for an id-only object: the first read of, say, CpuLimitGhz finds the flag false and
      /// fetches by Id. It copies the result's fields, sets the flag, and returns the copied limit.
      /// Later reads return it directly.
      /// </summary>
      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         // This stays null when the service enumeration yields no items.
         OrgVdcImpl vdc = null;

         // Only the first result is used. Any further matches are ignored.
         foreach (OrgVdcInterop item in CIClient.OrganizationVdcService.GetOrganizationVdc(new[] { Id }))
         {
            // The cast assumes the service returns this implementation. An item of any other
            // OrgVdcInterop type throws InvalidCastException here.
            vdc = (OrgVdcImpl)item;
            // Leaving the loop after one item means at most one result is read from the
            // enumeration.
            break;
         }

         // If the service returned nothing, vdc is null and the check in Initialize(vdc) throws a
         // NullReferenceException rather than the intended error.
         Initialize(vdc);
         // This line is reached only when the copy completed, so a set flag always means the
         // fields hold loaded values.
         IsInitialized = true;
      }

      protected void Initialize(OrgVdcImpl vdc)
      {
         // Only a fully loaded source may be copied. A partial one would overwrite this object's
         // fields with unset values.
         if (!vdc.IsInitialized)
         {
            throw new UnexpectedErrorException("A fully initalized OrgVDC object was expected.");
         }
         // The base part is copied before the fields declared in this class. Both use the same
         // source object.
         base.Initialize(vdc);
         CopyData(vdc);
      }

      /// <summary>
      /// Must list every field. One left out would keep its constructor value after a load, and for
      /// an id-only object that value is null.
      /// </summary>
      private void CopyData(OrgVdcImpl vdc)
      {
         // The order of the assignments does not matter. Each field is independent, and nothing is
         // read back during the copy.
         _allocationModel = vdc._allocationModel;
         _enabled = vdc._enabled;
         _providerVdc = vdc._providerVdc;
         _org = vdc._org;
         _cpuUsedGhz = vdc._cpuUsedGhz;
         _cpuLimitGhz = vdc._cpuLimitGhz;
         _cpuAllocationGhz = vdc._cpuAllocationGhz;
         _cpuOverheadGhz = vdc._cpuOverheadGhz;
         _memoryUsedGB = vdc._memoryUsedGB;
         _memoryLimitGB = vdc._memoryLimitGB;
         _memoryAllocationGB = vdc._memoryAllocationGB;
         _memoryOverheadGB = vdc._memoryOverheadGB;
         _storageUsedGB = vdc._storageUsedGB;
         _storageLimitGB = vdc._storageLimitGB;
         _storageAllocationGB = vdc._storageAllocationGB;
         _storageOverheadGB = vdc._storageOverheadGB;
         _vAppCount = vdc._vAppCount;
         _status = vdc._status;
         _extensionData = vdc._extensionData;
         _networkPool = vdc._networkPool;
         _vmMaxCount = vdc._vmMaxCount;
         _nicMaxCount = vdc._nicMaxCount;
         _vmMemoryGuaranteedPercent = vdc._vmMemoryGuaranteedPercent;
         _vmCpuGuaranteedPercent = vdc._vmCpuGuaranteedPercent;
         _vmCpuCoreMHz = vdc._vmCpuCoreMHz;
         _thinProvisioned = vdc._thinProvisioned;
         _useFastProvisioning = vdc._useFastProvisioning;
         _networkMaxCount = vdc._networkMaxCount;
      }

      #endregion Initialize

      #region Fields

      /// <summary>
      /// Most fields are nullable, so a quota the service did not report reads as null, distinct
      /// from a real zero.
      /// </summary>
      private OrgVdcAllocationModel _allocationModel;
      private bool? _enabled;
      private ProviderVdc _providerVdc;
      private Org _org;
      private double? _cpuUsedGhz;
      private double? _cpuLimitGhz;
      private double? _cpuAllocationGhz;
      private double? _cpuOverheadGhz;
      private decimal? _memoryUsedGB;
      private decimal? _memoryLimitGB;
      private decimal? _memoryAllocationGB;
      private decimal? _memoryOverheadGB;
      private decimal? _storageUsedGB;
      private decimal? _storageLimitGB;
      private decimal? _storageAllocationGB;
      private decimal? _storageOverheadGB;
      private int? _vAppCount;
      private OrgVdcStatus? _status;
      private NetworkPool _networkPool;
      private int? _networkMaxCount;
      private int? _vmMaxCount;
      private int? _nicMaxCount;
      private int? _vmMemoryGuaranteedPercent;
      private int? _vmCpuGuaranteedPercent;
      private long? _vmCpuCoreMHz;
      private bool? _thinProvisioned;
      private bool? _useFastProvisioning;
      private Vdc _extensionData;

      /// <summary>
      /// Assigned once by the static constructor before any instance or the ApiTypeInfo property is
      /// used.
      /// </summary>
      private static ApiTypeInfo _apiTypeInfo;

      #endregion

      #region ApiTypeInfo
      /// <summary>
      /// Exposes the type registration built in the static constructor. It is internal, so only
      /// this assembly can read it.
      /// </summary>
      internal static ApiTypeInfo ApiTypeInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _apiTypeInfo; }
      }

      static OrgVdcImpl()
      {
         // Registered with typeof(OrgImpl) rather than OrgVdcImpl, together with the vdc URN
         // prefix.
         _apiTypeInfo = new ApiTypeInfo(typeof(OrgImpl), "urn:vcloud:vdc");
      }
      #endregion
   }
   #endregion OrgVdcImpl
}
