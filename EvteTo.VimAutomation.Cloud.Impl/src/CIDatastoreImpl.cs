/*
 * Represents a cloud datastore whose file-system type, capacity figures and enabled flag are set
 * at construction, while the full server view behind ExtensionData may be fetched later. The
 * summary constructor stores values a caller hands in and leaves the view unloaded. The view
 * constructor fills the summary fields and the view from one Datastore object.
 * InitializeExtensionData loads the view by Href the first time it is needed, and ToDatastore uses
 * that view's object reference to reach the matching vSphere datastores. Initialize, guarded by
 * its own flag, copies the summary fields from a copy fetched by Id.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Types.V1;
using ViDatastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;

namespace EvteTo.VimAutomation.Cloud.Impl.V1 {
   internal class CIDatastoreImpl : CIObjectImpl, CIDatastoreInterop, CIExtensionData {
      private string _fileSystem;
      private decimal? _capacityGB;
      private decimal? _provisionedSpaceGB;
      private decimal? _usedSpaceGB;
      private decimal? _requestedStorageGB;
      private bool? _enabled;
      private Datastore _extensionData;
      /// <summary>
      /// Tracks the summary fields separately from the base class flag; the overridden Initialize
      /// reads only this flag.
      /// </summary>
      private bool _isInitialized;
      /// <summary>
      /// False after the summary constructor, so the first ExtensionData read or ToDatastore call
      /// triggers a server fetch.
      /// </summary>
      private bool _isExtensionDataInitialized;

      public string FileSystem {
         get { return _fileSystem; }
      }

      public decimal? CapacityGB {
         get { return _capacityGB; }
      }

      public decimal? ProvisionedSpaceGB {
         get { return _provisionedSpaceGB; }
      }

      public decimal? UsedSpaceGB {
         get { return _usedSpaceGB; }
      }

      public decimal? RequestedStorageGB {
         get { return _requestedStorageGB; }
      }

      public bool? Enabled {
         get { return _enabled; }
      }

      /// <summary>
      /// Hides the base Description and returns null for code holding this concrete type; calls
      /// made through the base type still reach the base property.
      /// </summary>
      internal new string Description {
         get { return null; }
      }

      public object ExtensionData {
         get {
            InitializeExtensionData();
            return _extensionData;
         }
      }

      /// <summary>
      /// Its IdTypeName is what the summary constructor uses to cut the object id out of the href.
      /// </summary>
      private static readonly ApiTypeInfo _apiTypeInfo;

      internal static ApiTypeInfo ApiTypeInfo {
         get { return _apiTypeInfo; }
      }

      static CIDatastoreImpl() {
         _apiTypeInfo = new ApiTypeInfo(null, "urn:vcloud:datastore");
      }

      /// <summary>
      /// The id is extracted from href, so href must be in the datastore URL form that the type
      /// info expects.
      /// </summary>
      internal CIDatastoreImpl(
         string name,
         string href,
         CIClient client,
         string fileSystem,
         decimal? capacityGb,
         decimal? provisionedSpaceGb,
         decimal? usedSpaceGb,
         decimal? requestedStorageGb,
         bool? enabled)
         : base(
            IdUtil.GetIdFromUrl(href, ApiTypeInfo.IdTypeName),
            name,
            null,
            "CIDatastore",
            href,
            "application/vnd.evteto.admin.datastore+xml",
            client) {
         _fileSystem = fileSystem;
         _capacityGB = capacityGb;
         _provisionedSpaceGB = provisionedSpaceGb;
         _usedSpaceGB = usedSpaceGb;
         _requestedStorageGB = requestedStorageGb;
         _enabled = enabled;
         _isInitialized = true;
      }

      /// <summary>
      /// The summary fields and the view both come from one object, so neither needs a later fetch.
      /// </summary>
      internal CIDatastoreImpl(Datastore datastore, CIClient client)
         : base(
            datastore.Id,
            datastore.Name,
            null,
            "CIDatastore",
            datastore.Href,
            "application/vnd.evteto.admin.datastore+xml",
            client) {
         _fileSystem = datastore.DatastoreFsType;
         _capacityGB = Convert.ToDecimal(datastore.TotalCapacityGb);
         _provisionedSpaceGB = Convert.ToDecimal(datastore.ProvisionedSpaceGb);
         _usedSpaceGB = Convert.ToDecimal(datastore.UsedCapacityGb);
         _requestedStorageGB = Convert.ToDecimal(datastore.RequestedStorageGb);
         _enabled = datastore.Enabled;
         _extensionData = datastore;
         _isInitialized = true;
         _isExtensionDataInitialized = true;
      }

      public IEnumerable<ViDatastore> ToDatastore() {
         InitializeExtensionData();
         // Without a vSphere object reference there is nothing to look up, so an empty list is
         // returned and the interop service is not called.
         var datastore = (_extensionData.VimObjectRef != null)
                                ? CIClient.VIObjectInteropService.GetDatastore(new[] { _extensionData.VimObjectRef })
                                : new List<ViDatastore>();
         return datastore;
      }

      private void InitializeExtensionData() {
         if (_isExtensionDataInitialized) {
            return;
         }
         // The view is fetched by Href, and the flag is set only after the call returns, so a
         // failed fetch is tried again on the next access.
         _extensionData = CIClient.ConnectivityService.ViewClient.GetView<Datastore>(Href);
         _isExtensionDataInitialized = true;
      }

      protected override void Initialize() {
         if (_isInitialized) {
            return;
         }
         // Both constructors shown set the flag, so this lookup runs only for an instance whose
         // flag is still false; the cast expects the service to return this concrete type.
         var ciTask =
            (CIDatastoreImpl) CIClient.DatastoreService.GetCIDatastore(Id);
         // The base copy brings name, description, href and type, and CopyData then fills in the
         // datastore figures; the extension view is not copied and stays lazy.
         Initialize(ciTask);
         CopyData(ciTask);

         _isInitialized = true;
      }

      private void CopyData(CIDatastoreImpl datastore) {
         _fileSystem = datastore._fileSystem;
         _capacityGB = datastore._capacityGB;
         _provisionedSpaceGB = datastore._provisionedSpaceGB;
         _usedSpaceGB = datastore._usedSpaceGB;
         _requestedStorageGB = datastore._requestedStorageGB;
         _enabled = datastore._enabled;
      }


   }
}
