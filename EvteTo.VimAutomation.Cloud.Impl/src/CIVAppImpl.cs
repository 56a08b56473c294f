/*
 * Represents a vCloud vApp whose data arrives in up to three stages: a bare id and name, then a
 * query record with enabled, size, CPU, memory, maintenance, owner and org values, then the full
 * VApp view that adds status, sharing, leases and extension data. Two flags track these stages:
 * _isQueryRecordInitialized and the base IsInitialized. Getters call Initialize. Initialize either
 * fetches the VApp view by Href and merges it with the held query fields, or, with no query
 * record, looks the vApp up by id. The fetched instance is then copied into this one through the
 * base Initialize and CopyData.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Spring.Rest;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal class CIVAppImpl : CIObjectImpl, CIVAppInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo;
      /// <summary>
      /// Raw VApp view. Only the full constructor fills it, so lazily loaded instances receive it
      /// through Initialize and CopyData.
      /// </summary>
      private VApp _extensionData;
      private bool? _enabled;
      private CIVAppStatus _status;
      private decimal? _sizeGB;
      private double? _cpuCount;
      private decimal? _memoryAllocationMB;
      private bool? _inMaintenanceMode;
      private CIUser _owner;
      private Org _org;
      private bool? _shared;
      private TimeSpan? _storageLease;
      private TimeSpan? _runtimeLease;
      /// <summary>
      /// True once the query-record fields (enabled, size, CPU, memory, maintenance, owner, org)
      /// hold values. It is separate from IsInitialized, which marks the full view as loaded, and
      /// the getters for query-record fields check only this flag.
      /// </summary>
      private bool _isQueryRecordInitialized;

      #region Static members

      [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "_apiTypeInfo initialization accepts NULL parameter in constructor. So inline initialization in declaration is the correct way of initialization corresponding type.")]
      static CIVAppImpl()
      {
         _apiTypeInfo = new ApiTypeInfo(typeof(CIVAppImpl), "urn:vcloud:vapp");
      }

      /// <summary>
      /// Exposes the pairing of this type with the vapp URN type name made in the static
      /// constructor.
      /// </summary>
      internal static ApiTypeInfo ApiTypeInfo
      {
         [DebuggerStepThrough]
         get { return _apiTypeInfo; }
      }

      #endregion

      /// <summary>
      /// Initializes a new instance of the <see cref="CIVAppImpl"/> class.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="name">The name.</param>
      /// <param name="description">The description.</param>
      /// <param name="href">The href.</param>
      /// <param name="type">The type.</param>
      /// <param name="client">The client.</param>
      /// <param name="enabled">The is enabled.</param>
      /// <param name="status">The status.</param>
      /// <param name="sizeGB">The size GB.</param>
      /// <param name="cpuCount">The cpu count.</param>
      /// <param name="memoryAllocationMB">The memory allocation MB.</param>
      /// <param name="inMaintenanceMode">The is in maintenance mode.</param>
      /// <param name="owner">The owner.</param>
      /// <param name="organization">The organization.</param>
      /// <param name="shared">The  shared.</param>
      /// <param name="storageLease">The storage lease.</param>
      /// <param name="runtimeLease">The deployment lease.</param>
      /// <param name="extensionData">The extension data.</param>
      public CIVAppImpl(string id, string name, string description, string href, string type, CIClient client,
         bool? enabled, CIVAppStatus status, decimal? sizeGB, double? cpuCount, decimal? memoryAllocationMB,
         bool? inMaintenanceMode, CIUser owner, Org organization, bool? shared,
         TimeSpan? storageLease, TimeSpan? runtimeLease, VApp extensionData)
         : base(id, name, description, "CIVApp", href, type, client)
      {
         _enabled = enabled;
         _shared = shared;
         _extensionData = extensionData;
         _org = organization;
         _owner = owner;
         _inMaintenanceMode = inMaintenanceMode;
         _memoryAllocationMB = memoryAllocationMB;
         _cpuCount = cpuCount;
         _sizeGB = sizeGB;
         _status = status;  
         _storageLease = storageLease;
         _runtimeLease = runtimeLease;

         // The full constructor receives every field, so both stages are marked done and no getter
         // on this instance triggers a fetch; Initialize uses this form to build the fetched copy.
         IsInitialized = true;
         _isQueryRecordInitialized = true;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CIVAppImpl"/> class.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="name">The name.</param>
      /// <param name="client">The client.</param>
      public CIVAppImpl(string id, string name, CIClient client)
         : base(id, name, null, "CIVApp", null, null, client)
      {
         // Only id, name and client are known, so both flags are cleared; the first getter or Href
         // read runs Initialize, which takes the lookup-by-id branch.
         IsInitialized = false;
         _isQueryRecordInitialized = false;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CIVAppImpl"/> class.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="name">The name.</param>
      /// <param name="href">The href.</param>
      /// <param name="type">The type.</param>
      /// <param name="client">The client.</param>
      /// <param name="isEnabled">The is enabled.</param>
      /// <param name="sizeGB">The size GB.</param>
      /// <param name="cpuCount">The cpu count.</param>
      /// <param name="memoryAllocationMB">The memory allocation MB.</param>
      /// <param name="isInMaintenanceMode">The is in maintenance mode parameter.</param>
      /// <param name="owner">The owner.</param>
      /// <param name="organization">The organization.</param>
      public CIVAppImpl(string id, string name, string href, string type, CIClient client,
         bool? isEnabled, decimal? sizeGB, double? cpuCount, decimal? memoryAllocationMB,
         bool? isInMaintenanceMode, CIUserImpl owner, Org organization)
         : base(id, name, null, "CIVApp", href, type, client)
      {
         _enabled = isEnabled;
         _org = organization;
         _owner = owner;
         _inMaintenanceMode = isInMaintenanceMode;
         _memoryAllocationMB = memoryAllocationMB;
         _cpuCount = cpuCount;
         _sizeGB = sizeGB;

         // Query fields are present but the view is not, so Status, Shared, the leases and
         // ExtensionData still trigger Initialize, which takes the Href branch; the other getters
         // return these values directly.
         IsInitialized = false;
         _isQueryRecordInitialized = true;
      }

      /// <summary>
      /// Reads the storage and deployment leases from the first LeaseSettingsSection of the view.
      /// Both outputs start null and stay null when the view has no sections, no lease section, a
      /// missing value or zero seconds, so zero is reported as no lease rather than a zero-length
      /// one.
      /// </summary>
      internal static void GetLeaseInformation(VApp vApp, out TimeSpan? storageLease, out TimeSpan? runtimeLease)
      {
         storageLease = null;
         runtimeLease = null;

         if (vApp.Section == null)
         {
            return;
         }

         LeaseSettingsSection leaseSettingsSection = null;
         foreach (var section in vApp.Section)
         {
            var section1 = section as LeaseSettingsSection;
            if (section1 != null)
            {
               leaseSettingsSection = section1;
               break;
            }
         }
         if (leaseSettingsSection != null)
         {
            if (leaseSettingsSection.StorageLeaseInSeconds != null)
            {
               // TimeSpan(hours, minutes, seconds) normalises overflowing seconds: 3600 gives 1
               // hour and 90000 gives 1 day 1 hour.
               storageLease = leaseSettingsSection.StorageLeaseInSeconds.Value != 0
                                 ? new TimeSpan(0, 0, leaseSettingsSection.StorageLeaseInSeconds.Value)
                                 : (TimeSpan?) null;
            }
         }

         if (leaseSettingsSection != null)
         {
            if (leaseSettingsSection.DeploymentLeaseInSeconds != null)
            {
               // Deployment lease seconds become the runtime lease, with the same zero-to-null
               // rule.
               runtimeLease = leaseSettingsSection.DeploymentLeaseInSeconds.Value != 0
                                 ? new TimeSpan(0, 0, leaseSettingsSection.DeploymentLeaseInSeconds.Value)
                                 : (TimeSpan?) null;
            }
         }
      }

      protected override void Initialize()
      {
         // After the full view has loaded, every getter's call to Initialize returns here without
         // a request.
         if (IsInitialized == true)
            return;

         CIVAppImpl value = null;

         // With query data present, the view is fetched by Href and combined with the held query
         // fields; those query values are kept rather than re-read from the view.
         if (_isQueryRecordInitialized)
         {
            // Reading Href here does not recurse: its getter calls Initialize only while
            // _isQueryRecordInitialized is false, and this branch runs only when it is true.
            var result = CIClient.ConnectivityService.ViewClient.GetView<VApp>(Href);
            var isShared = CIClient.VAppService.IsVAppShared(result);
            // A missing status in the view maps to CIVAppStatus.Unknown before the cast to the
            // enum.
            var status = (CIVAppStatus)(result.Status ?? (int)CIVAppStatus.Unknown);
            TimeSpan? storageLease, runtimeLease;
            GetLeaseInformation(result, out storageLease, out runtimeLease);
            // Builds a fully initialized instance with the full constructor, so one copy path,
            // Initialize(value), serves both branches.
            value = new CIVAppImpl(this.Id, this.Name, result.Description, this.Href, this.Type, CIClient,
               _enabled, status, _sizeGB, _cpuCount,
               _memoryAllocationMB, _inMaintenanceMode, _owner, _org, isShared, storageLease, runtimeLease, result);
         }
         else
         {
            // Without a query record the vApp is looked up by its id.
            var vAppEnumerator = CIClient.VAppService.GetCloudVApp(new string[] { this.Id });
            var results = CommonUtil.CollectStreamToArray<CIVAppInterop>(vAppEnumerator);
            // Only an exactly-one match is accepted; zero or several results, or a result of
            // another type, leave value null.
            if (results != null && results.Length == 1)
            {
               value = results[0] as CIVAppImpl;
            }
         }

         // When nothing was found both flags stay as they were, so the next getter call repeats
         // the request.
         if (value != null)
         {
            Initialize(value);
            IsInitialized = true;
            _isQueryRecordInitialized = true;
         }
      }

      /// <summary>
      /// Base fields are copied first, then the vApp fields; the flags are set by the caller, not
      /// here.
      /// </summary>
      protected void Initialize(CIVAppImpl value)
      {
         base.Initialize(value);

         CopyData(value);
      }

      /// <summary>
      /// Copies every vApp field from the fetched instance. In the Href branch the query values
      /// come back unchanged; in the id branch they are replaced with fresh ones.
      /// </summary>
      private void CopyData(CIVAppImpl value)
      {
         _enabled = value._enabled;
         _status = value._status;
         _sizeGB = value._sizeGB;
         _cpuCount = value._cpuCount;
         _memoryAllocationMB = value._memoryAllocationMB;
         _inMaintenanceMode = value._inMaintenanceMode;
         _owner = value._owner;
         _org = value._org;
         _extensionData = value._extensionData;
         _shared = value._shared;
         _storageLease = value._storageLease;
         _runtimeLease = value._runtimeLease;
      }

      #region Properties - interface CIObject

      public override string Href
      {
         get
         {
            // An instance built from id and name alone has no Href yet, so the lookup by id runs
            // first.
            if (_isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return base.Href;
         }
         internal set { base.Href = value; }
      }

      #endregion
      #region Properties - interface CIVApp

      public object ExtensionData
      {
         get
         {
            // Extension data belongs to the full view, so Initialize is called unconditionally; it
            // returns at once after the first successful load.
            this.Initialize();
            return _extensionData;
         }
      }

      public bool? Enabled
      {
         get
         {
            // Query-record fields need only the first stage; an instance built from a query record
            // returns them without any request.
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _enabled;
         }
      }

      public CIVAppStatus Status
      {
         get
         {
            // Status comes only from the view, so it needs the full load.
            this.Initialize();
            return _status;
         }
      }

      public decimal? SizeGB
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _sizeGB;
         }
      }

      public double? CpuCount
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _cpuCount;
         }
      }


      public decimal? MemoryAllocationMB
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _memoryAllocationMB;
         }
      }

      public decimal? MemoryAllocationGB
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }

            // Reads through the MemoryAllocationMB getter, which repeats the flag check, and
            // passes that megabyte value to the converter.
            return UnitConverter.ConvertMBToGB(MemoryAllocationMB);
         }
      }

      public bool? InMaintenanceMode
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _inMaintenanceMode;
         }
      }

      public CIUser Owner
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _owner;
         }
      }

      public Types.V1.Org Org
      {
         get
         {
            if (this._isQueryRecordInitialized == false)
            {
               this.Initialize();
            }
            return _org;
         }
      }

      public bool? Shared
      {
         get
         {
            // Sharing is computed from the fetched view by the vApp service during Initialize, so
            // it requires the full load.
            this.Initialize();
            return _shared;
         }
      }

      public TimeSpan? StorageLease
      {
         get
         {
            // Both leases are derived by GetLeaseInformation during the full load; besides an
            // unfinished load, null means no lease section, no value, or zero seconds.
            this.Initialize();
            return _storageLease;
         }
      }

      public TimeSpan? RuntimeLease
      {
         get
         {
            this.Initialize();
            return _runtimeLease;
         }
      }

      #endregion
   }
}
