/*
 * Models a datastore as a lazily filled object. One constructor takes only a uid and leaves every
 * field empty, while the other receives all values up front. Every property getter first calls
 * Initialize, which fetches a complete object by id and copies its fields the first time on a
 * uid-built object. The static Create overloads build instances from either a typed server object
 * or a property dictionary keyed by the paths registered in the static constructor. Along the way
 * they convert bytes to MB, resolve the datacenter when none is given, derive I/O control settings
 * and state, and pick a NAS, VMFS or plain instance from the info object. The datacenter, parent
 * folder, browser path and raw ExtensionData view are fetched on first access and cached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Vim25Api = EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   /// <summary>
   /// Implementation of a Datastore managed object
   /// </summary>
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "VimClient has a large number of dependencies")]
   public class DatastoreImpl : StorageResourceImpl, DatastoreInterop, Client20.DatastoreImpl
   {
      /// <summary>
      /// Set to true by the fully populated constructor and by Initialize. It is false after the
      /// uid constructor, which means the fields below stay empty until Initialize fetches them.
      /// </summary>
      private bool _isInitialized;

      /// <summary>
      /// Raw accessibility from the server summary. It is exposed only through the obsolete
      /// Accessible property, and Create also feeds it into the State computation.
      /// </summary>
      protected bool _accessible;

      /// <summary>
      /// The capacity of the datastore, in MB.
      /// </summary>
      protected decimal _capacityMb;
      /// <summary>
      /// The free space of the datastore, in MB.
      /// </summary>
      protected decimal _freeSpaceMb;

      /// <summary>
      /// File system type string copied from the server summary.
      /// </summary>
      protected string _type;

      /// <summary>
      /// Gets the datacenter that contains the datastore.
      /// </summary>
      protected string _datacenterId;

      /// <summary>
      /// Gets the identifier of the direct parent of the datastore. This can be a host folder, or the root folder of a datacenter.
      /// </summary>
      protected string _parentFolderId;

      /// <summary>
      /// The DatastoreBrowserPath property.
      /// </summary>
      protected string _datastoreBrowserPath;

      /// <summary>
      /// Lists the server property paths this class reads, each paired with the API version that
      /// provides it. The static constructor fills it once.
      /// </summary>
      private static ManagedClassInfo s_classInfo;

      /// <summary>
      /// Gets the datacenter that contains the datastore.
      /// </summary>
      protected Datacenter _datacenter;

      /// <summary>
      /// Gets the direct parent of the datastore
      /// </summary>
      protected Folder _folder;

      /// <summary>
      /// This and the threshold below come from the I/O control configuration only when the
      /// datastore reports that capability. Otherwise they stay false and null.
      /// </summary>
      protected bool _storageIOControlEnabled;

      protected int? _congestionThresholdMillisecond;

      /// <summary>
      /// Derived in Create from maintenance mode and accessibility, not read directly from the
      /// server.
      /// </summary>
      protected DatastoreState _state;

      /// <summary>
      /// Holds the raw server view passed at construction or copied by Initialize. The first
      /// ExtensionData read replaces it unless updates are locked.
      /// </summary>
      protected object _extensionData;

      /// <summary>
      /// Set once ExtensionData has refreshed the view, so later reads return the cached object
      /// without another server call.
      /// </summary>
      private bool _extensionDataUpdated = false;

      /// <summary>
      /// While this is true, ExtensionData returns whatever is stored without refreshing it.
      /// LockUpdates and UnlockUpdates toggle it under the same lock(this).
      /// </summary>
      private bool _lock = false;

      #region Properties

      /// <summary>
      /// Gets the datacenter that contains the datastore.
      /// </summary>
      public virtual string DatacenterId
      {
         get
         {
            Initialize();
            return _datacenterId;
         }
      }

      /// <summary>
      /// Resolved from the datacenter id on first access and then cached. The id itself only
      /// becomes available after Initialize.
      /// </summary>
      public virtual Datacenter Datacenter
      {
         get
         {
            Initialize();

            if (_datacenter == null)
            {
               InitializeDatacenter();
            }

            return _datacenter;
         }
      }

      /// <summary>
      /// Gets the identifier of the direct parent of the datastore.
      /// This can be a host folder, or the root folder of a datacenter.
      /// </summary>
      public virtual string ParentFolderId
      {
         get
         {
            Initialize();
            return _parentFolderId;
         }
      }

      /// <summary>
      /// Gets the direct parent of the datastore. This can be a host folder, or the root folder of a datacenter.
      /// </summary>
      public virtual Folder ParentFolder
      {
         get
         {
            Initialize();

            // A null result from InitializeParentFolder is not cached, so every read repeats the
            // lookup until one folder is found.
            if (_folder == null)
            {
               InitializeParentFolder();
            }

            return _folder;
         }
      }

      /// <summary>
      /// Gets the Datastore Uri path. This path can be passed to Get-/New-/Add-/Remove-/Copy-/Move-Item cmdlets instead of passing
      /// a ProviderId and DriveName (ex: <c>esx01/vmstore:/vm1/vm1.vmx</c>.
      /// </summary>
      public virtual string DatastoreBrowserPath
      {
         get
         {
            Initialize();

            // Built from the datacenter id and the name, then cached. If the service returns null
            // or an empty string, the next read asks again.
            if (string.IsNullOrEmpty(_datastoreBrowserPath))
            {
               _datastoreBrowserPath = VimClient.StorageService.GetDatastoreProviderPath(_datacenterId, Name);
            }

            return _datastoreBrowserPath;
         }
      }

      /// <summary>
      /// The explicit interface members round the decimal MB value up to a whole long. For example,
      /// 2047.25 MB becomes 2048, and the Client20 members further down round the same way.
      /// </summary>
      long EvteTo.VimAutomation.Types.Datastore.FreeSpaceMB
      {
         get { return (long) Math.Ceiling(FreeSpaceMB); }
      }

      long EvteTo.VimAutomation.Types.Datastore.CapacityMB
      {
         get { return (long) Math.Ceiling(CapacityMB); }
      }

      /// <summary>
      /// Gets The amount of free space available on the datastore.
      /// </summary>
      public virtual decimal FreeSpaceMB
      {
         get
         {
            Initialize();
            return _freeSpaceMb;
         }
      }

      long Client20.DatastoreImpl.FreeSpaceMB
      {
         get { return (long) Math.Ceiling(FreeSpaceMB); }
      }

      /// <summary>
      /// The capacity of the datastore, in MB.
      /// </summary>
      public virtual decimal CapacityMB
      {
         get
         {
            Initialize();
            return _capacityMb;
         }
      }

      long Client20.DatastoreImpl.CapacityMB
      {
         get { return (long) Math.Ceiling(CapacityMB); }
      }

      /// <summary>
      /// Gets the connectivity status of the datastore.
      /// </summary>
      [Obsolete("Use State instead.")]
      public virtual bool Accessible
      {
         get
         {
            Initialize();
            // The obsolete warning is written on every read, not just the first.
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_DatastoreImpl_Accessible_Obsolete, true);
            return _accessible;
         }
      }

      /// <summary>
      /// Gets the file system type of the datastore.
      /// </summary>
      public virtual string Type
      {
         get
         {
            Initialize();
            return _type;
         }
      }

      /// <summary>
      /// Indicates that Storage I/O Control is enabled.
      /// </summary>
      public virtual bool StorageIOControlEnabled
      {
         get
         {
            Initialize();
            return _storageIOControlEnabled;
         }
      }

      /// <summary>
      /// Threshold in milliseconds that triggers the I/O control mechanism.
      /// </summary>
      public virtual int? CongestionThresholdMillisecond
      {
         get
         {
            Initialize();
            return _congestionThresholdMillisecond;
         }
      }

      /// <summary>
      /// Gets the state of the datastore.
      /// </summary>
      public virtual DatastoreState State
      {
         get
         {
            Initialize();
            return _state;
         }
      }
 
      #endregion

      internal static ManagedClassInfo ClassInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return s_classInfo; }
      }

      #region dynamically translated members

      
      /// <summary>
      /// Registers each property path with the earliest API version that provides it. The
      /// dictionary-based Create reads the version-limited paths (parent, maintenance mode and the
      /// two I/O control paths) with TryGetValue. The paths marked All are read by indexer, so they
      /// must be present.
      /// </summary>
      static DatastoreImpl()
      {
         s_classInfo = new ManagedClassInfo(
            "Datastore",
            typeof (DatastoreImpl),
            "Datastore",
            new Dictionary<String, ApiVersion>());


         s_classInfo.Properties.Add(
            "parent", ApiVersion.V40);

         s_classInfo.Properties.Add(
            "summary.name", ApiVersion.All);

         s_classInfo.Properties.Add(
            "summary.freeSpace", ApiVersion.All);

         s_classInfo.Properties.Add(
            "summary.capacity", ApiVersion.All);

         s_classInfo.Properties.Add(
            "summary.accessible", ApiVersion.All);

         s_classInfo.Properties.Add(
            "summary.type", ApiVersion.All);

         s_classInfo.Properties.Add(
            "summary.maintenanceMode", ApiVersion.V50);

         s_classInfo.Properties.Add(
            "info", ApiVersion.All);

         s_classInfo.Properties.Add(
             "iormConfiguration", ApiVersion.V41);

         s_classInfo.Properties.Add(
             "capability.storageIORMSupported", ApiVersion.V41);
      }

      #endregion

      #region infrastructure

      /// <summary>
      /// Constructs a DatastoreImpl object by Uid.
      /// </summary>
      internal DatastoreImpl(string uid)
         : base(DistinguishedName.GetRdnValue(uid, "Datastore"),
                null,
                -1, 
                -1,
                "Datastore",
                ViCoreServiceFactory.ViCoreService.ClientManager
                   .GetClientByConnectionId(DistinguishedName.GetConnectionDn(uid)))
      {
         // The base receives only the id part of the uid plus the client for its connection. Name
         // is null and both GB sizes are -1 until Initialize copies real values from a fetched
         // object.
         _isInitialized = false;
      }

      /// <summary>
      /// Takes sizes in MB and passes their GB equivalents to the base. Because every field is set
      /// here, the object counts as initialized and Initialize never contacts the server.
      /// </summary>
      protected DatastoreImpl(
         Vim25Api.ManagedObjectReference moRef,
         string datacenterId,
         string parentFolderId,
         string name,
         decimal freeSpaceMb,
         decimal capacityMb,
         bool accessible,
         string type,
         bool storageIOControlEnabled,
         int? congestionThresholdMillisecond,
         DatastoreState state,
         VimClient client,
         Vim25Api.Datastore extensionData)
         : base(InteropHelper.ConvertToStringId(moRef),
               name,
               UnitConverter.ConvertMBToGB(capacityMb),
               UnitConverter.ConvertMBToGB(freeSpaceMb),
               "Datastore",
               client)
      {
         _datacenterId = datacenterId;
         _parentFolderId = parentFolderId;
         _freeSpaceMb = freeSpaceMb;
         _capacityMb = capacityMb;
         _accessible = accessible;
         _type = type;
         _storageIOControlEnabled = storageIOControlEnabled;
         _congestionThresholdMillisecond = congestionThresholdMillisecond;
         _state = state;
         _extensionData = extensionData;

         _isInitialized = true;
      }

      /// <summary>
      /// Initializes datacenter property.
      /// </summary>
      private void InitializeDatacenter()
      {
         // Requests a single datacenter by id and takes the first entry of the returned list.
         _datacenter = VimClient.InventoryService.GetDatacenter(new[] { _datacenterId }, null, null, true, null, null, null)[0];
      }
      
      /// <summary>
      /// Initializes parentFolder property.
      /// </summary>
      private void InitializeParentFolder()
      {
         // With no parent id known, the folder stays unresolved. It is stored only when the lookup
         // returns exactly one folder, and any other count leaves _folder null.
         if (_parentFolderId != null)
         {
            var parentFolders = VimClient.InventoryService.GetFolder(new[] { _parentFolderId }, (string[])null, (List<VIContainerInterop>)null, true);
            if (parentFolders.Count == 1)
            {
               _folder = parentFolders[0];
            }
         }
      }

      /// <summary>
      /// Asks the datastore service for the containing datacenter, using the string id derived from
      /// moRef. It then delegates to the dictionary overload with that datacenter's id.
      /// </summary>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The moRef is not null")]
      internal static DatastoreImpl Create(
         Vim25Api.ManagedObjectReference moRef,
         VimClient client,
         Dictionary<string, object> props,
         object extensionData)
      {
         string moRefId = InteropHelper.ConvertToStringId(moRef);

         VIObjectInterop datacenter = client.DatastoreService.GetDatacenter(moRefId);
         return Create(moRef, client, props, extensionData, datacenter.Id);
      }

      /// <summary>
      /// Reads everything from the typed object: Summary supplies the name, sizes, type,
      /// accessibility and state inputs, while Parent, Capability, IormConfiguration and Info are
      /// optional.
      /// </summary>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "VIm25Api.Datastore obj cannot be null")]
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "VIm25Api.Datastore obj cannot be null")]
      internal static DatastoreImpl Create(
         Vim25Api.Datastore datastore,
         VimClient client,
         Vim25Api.Datastore extensionData,
         string datacenterId)
      {
         // With no datacenter given, the containing datacenter is looked up on the server.
         if (datacenterId == null)
         {
            datacenterId = client.DatastoreService.GetDatacenter(InteropHelper.ConvertToStringId(datastore.MoRef)).Id;
         }

         // Server names are decoded before being stored, and the dictionary overload decodes them
         // the same way.
         var name = MoServiceImpl.DecodeViName(datastore.Summary.Name);
         var iormEnabled = false;
         int? congestionThresholdMillisecond = null;
         // The I/O control values are taken only when the capability is present and supported and
         // a configuration exists. Otherwise enabled stays false and the threshold stays null.
         if (datastore.Capability != null && datastore.Capability.StorageIORMSupported && datastore.IormConfiguration != null)
         {
            iormEnabled = datastore.IormConfiguration.Enabled;
            congestionThresholdMillisecond = datastore.IormConfiguration.CongestionThreshold;
         }
         // State combines maintenance mode with accessibility, using the same helper as the
         // dictionary overload.
         var state = StorageServiceImpl.GetDatastoreState(datastore.Summary.MaintenanceMode, datastore.Summary.Accessible);
         // A missing parent becomes an empty-string id here. The byte-to-MB division is integer
         // division, so for example 1,572,863 bytes gives 1 MB rather than 1.5.
         return Create(
            datastore.MoRef,
            datacenterId,
            datastore.Parent != null
               ? InteropHelper.ConvertToStringId(datastore.Parent)
               : "",
               name,
            // FreeSpace and Capacity is in bytes; we need it in MB.
            datastore.Summary.FreeSpace / 1048576L,
            datastore.Summary.Capacity / 1048576L,
            datastore.Summary.Accessible,
            datastore.Summary.Type,
            iormEnabled,
            congestionThresholdMillisecond,
            state,
            client,
            extensionData,
            datastore.Info);
      }

      /// <summary>
      /// Builds from a property dictionary. The summary entries are read by indexer and cast, so a
      /// missing key throws KeyNotFoundException and a value of another type throws
      /// InvalidCastException.
      /// </summary>
      internal static DatastoreImpl Create(
         Vim25Api.ManagedObjectReference moRef,
         VimClient client,
         Dictionary<string, object> props,
         object extensionData,
         string datacenterId)
      {
         string name = (string)props["summary.name"];
         bool accessible = (bool)props["summary.accessible"];
         // The capacity and freeSpace properties are in bytes; we need them in MB.
         long capacityMb = (long)props["summary.capacity"] / 1048576L;
         // For example, 5,368,709,120 bytes divided by 1,048,576 gives 5120 MB, and any remainder
         // is dropped.
         long freeSpaceMb = (long)props["summary.freeSpace"] / 1048576L;
         string type = (string)props["summary.type"];
         object moRefParent;
         // The parent path is optional. When it is absent, moRefParent stays null and is passed as
         // null to the id conversion below.
         props.TryGetValue("parent", out moRefParent);
         // A missing info key throws, while a value of any other type becomes null through as,
         // which makes the final Create build a plain DatastoreImpl.
         var datastoreInfo = props["info"] as Vim25Api.DatastoreInfo;

         // Only when the caller gives no datacenter id does this cost an extra server lookup.
         if (datacenterId == null)
         {
            var moRefId = InteropHelper.ConvertToStringId(moRef);
            var datacenter = client.DatastoreService.GetDatacenter(moRefId);
            datacenterId = datacenter.Id;
         }

         var parentId = InteropHelper.ConvertToStringId((Vim25Api.ManagedObjectReference)moRefParent);

         object storageIORMSupported;
         var iormEnabled = false;
         int? congestionThresholdMillisecond = null;
         props.TryGetValue("capability.storageIORMSupported", out storageIORMSupported);
         object iormConfigurationInfo;
         // The configuration is read only when the capability flag is present and true and an
         // iormConfiguration entry exists. That entry is then cast to StorageIORMInfo.
         if (storageIORMSupported != null && (bool)storageIORMSupported && props.TryGetValue("iormConfiguration", out iormConfigurationInfo))
         {
            iormEnabled = ((Vim25Api.StorageIORMInfo)iormConfigurationInfo).Enabled;
            congestionThresholdMillisecond = ((Vim25Api.StorageIORMInfo)iormConfigurationInfo).CongestionThreshold;
         }

         object maintenanceModeObj;
         // When maintenanceMode is absent, the object stays null and casts to a null string, which
         // is passed on to the state helper.
         props.TryGetValue("summary.maintenanceMode", out maintenanceModeObj);
         var state = StorageServiceImpl.GetDatastoreState((string)maintenanceModeObj, accessible);

         return Create(
                        moRef,
                        datacenterId,
                        parentId,
                        MoServiceImpl.DecodeViName(name),
                        freeSpaceMb,
                        capacityMb,
                        accessible,
                        type,
                        iormEnabled,
                        congestionThresholdMillisecond,
                        state,
                        client,
                        (Vim25Api.Datastore)extensionData,
                        datastoreInfo);
      }

      /// <summary>
      /// Chooses the concrete type from the runtime type of info. NasDatastoreInfo gives
      /// NasDatastoreImpl, VmfsDatastoreInfo gives VmfsDatastoreImpl, and null or any other info
      /// type gives a plain DatastoreImpl. The long MB values convert implicitly where a
      /// constructor takes decimal.
      /// </summary>
      internal static DatastoreImpl Create(
         Vim25Api.ManagedObjectReference moRef,
         string datacenterId,
         string parentId,
         string datastoreName,
         long freeSpaceMb,
         long capacityMb,
         bool accessible,
         string type,
         bool storageIOControlEnabled,
         int? congestionThresholdMillisecond,
         DatastoreState state,
         VimClient client,
         Vim25Api.Datastore extensionData,
         Vim25Api.DatastoreInfo info)
      {
         DatastoreImpl result;
         if (info == null)
         {
            result = new DatastoreImpl(
               moRef,
               datacenterId,
               parentId,
               datastoreName,
               freeSpaceMb,
               capacityMb,
               accessible,
               type,
               storageIOControlEnabled,
               congestionThresholdMillisecond,
               state,
               client,
               extensionData);
         }
         else if (info is Vim25Api.NasDatastoreInfo)
         {
            result = new NasDatastoreImpl(
               moRef,
               datacenterId,
               parentId,
               datastoreName,
               freeSpaceMb,
               capacityMb,
               accessible,
               type,
               storageIOControlEnabled,
               congestionThresholdMillisecond,
               state,
               client,
               extensionData,
               info as Vim25Api.NasDatastoreInfo);
         }
         else if (info is Vim25Api.VmfsDatastoreInfo)
         {
            result = new VmfsDatastoreImpl(
               moRef,
               datacenterId,
               parentId,
               datastoreName,
               freeSpaceMb,
               capacityMb,
               accessible,
               type,
               storageIOControlEnabled,
               congestionThresholdMillisecond,
               state,
               client,
               extensionData,
               info as Vim25Api.VmfsDatastoreInfo);
         }
         else
         {
            result = new DatastoreImpl(
               moRef,
               datacenterId,
               parentId,
               datastoreName,
               freeSpaceMb,
               capacityMb,
               accessible,
               type,
               storageIOControlEnabled,
               congestionThresholdMillisecond,
               state,
               client,
               extensionData);
         }
         return result;
      }
      
      // Lazy update
      public virtual object ExtensionData
      {
         // Loads the base fields first, then refreshes the raw view at most once per object. After
         // that refresh, or while updates are locked, the stored view is returned as is.
         get
         {
            Initialize();

            // Locking on this instance also guards the lock flag, so a refresh cannot interleave
            // with LockUpdates or UnlockUpdates.
            lock(this)
            {
               if (_extensionDataUpdated == false && _lock == false)
               {
                  _extensionData = UpdateExtensionData();
                  _extensionDataUpdated = true;
               }

               return _extensionData;
            }
         }
      }

      #region ExtensionData helper methods

      /// <summary>
      /// Freezes ExtensionData at its current value. A read while locked does not mark the view as
      /// refreshed, so the first read after UnlockUpdates still fetches from the server.
      /// </summary>
      void ExtensionData.LockUpdates()
      {
         lock(this)
         {
            _lock = true;
         }
      }

      void ExtensionData.UnlockUpdates()
      {
         lock(this)
         {
            _lock = false;
         }
      }

      /// <summary>
      /// Creates a fresh view from the connection's client and this object's MoRef, then fills it
      /// from the server. Any exception is converted by the error service and thrown in its place.
      /// </summary>
      private object UpdateExtensionData()
      {
         var vimClient = VimClient.ConnectivityService.ViNetClient;

         var ds = new Vim25Api.Datastore(vimClient, MoRef);
         try
         {
            ds.UpdateViewData();
         }
         catch (Exception e)
         {
            throw VimClient.ErrorService.ConvertRawServerException("Client20_DatastoreImpl_UpdateExtensionData_ViError", e);
         }

         return ds;
      }
      #endregion

      /// <summary>
      /// Fetches the full object for this id through MoService and copies its fields. Derived
      /// classes override this without calling it, so they copy these same fields themselves. The
      /// datacenter, folder and browser path caches are not copied, because their getters fill them
      /// on demand.
      /// </summary>
      protected override void Initialize()
      {
         if (_isInitialized)
         {
            return;
         }

         // The object returned for this id must be a DatastoreImpl, or the cast throws
         // InvalidCastException.
         var datastore = (DatastoreImpl)VimClient.MoService.GetMoById(Id);
         _datacenterId = datastore._datacenterId;
         _parentFolderId = datastore._parentFolderId;
         _freeSpaceMb = datastore._freeSpaceMb;
         _capacityMb = datastore._capacityMb;
         _accessible = datastore._accessible;
         _type = datastore._type;
         _storageIOControlEnabled = datastore._storageIOControlEnabled;
         _congestionThresholdMillisecond = datastore._congestionThresholdMillisecond;
         _extensionData = datastore._extensionData;
         // Base-class fields are copied too, replacing the null name and the -1 GB sizes set by
         // the uid constructor.
         _name = datastore._name;
         _capacityGb = datastore._capacityGb;
         _freeSpaceGb = datastore._freeSpaceGb;
         _state = datastore._state;
         _isInitialized = true;
      }

      #endregion
   }
}
