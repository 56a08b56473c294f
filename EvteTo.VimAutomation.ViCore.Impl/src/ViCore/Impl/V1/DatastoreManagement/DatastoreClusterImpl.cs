/*
 * Wraps a vSphere StoragePod as a datastore cluster whose sizes and storage DRS settings are
 * loaded either eagerly or on demand. Create turns a server property bag into a fully initialized
 * instance. The uid-only constructor makes a stub that holds just an id and a client. The first
 * read of Name, CapacityGB, FreeSpaceGB or any storage DRS property calls Initialize, which
 * fetches a complete instance by id and copies its fields over. ExtensionData works separately: it
 * refreshes the raw StoragePod from the server, under a lock shared with LockUpdates and
 * UnlockUpdates.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   using System;
   using System.Collections.Generic;

   using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Util10.Common;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   using Vim = EvteTo.Vim;

   internal class DatastoreClusterImpl : StorageResourceImpl, DatastoreClusterInterop, DatastoreCluster
   {
      private const double BYTES_IN_GIGABYTE = 1024 * 1024 * 1024;

      /// <summary>
      /// Maps the StoragePod server type to this class and the DatastoreCluster name, and lists the
      /// server properties to retrieve, each available from the Vim50 API level; Create reads two
      /// of them.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;

      #region Lazy properties

      /// <summary>
      /// False only for instances made by the uid constructor, until Initialize has copied data in;
      /// every lazy getter checks it through Initialize.
      /// </summary>
      private bool _isInitialized;

      private DrsAutomationLevel _sdrsAutomationLevel;
      private bool _ioLoadBalanceEnabled;
      private int? _ioLatencyThresholdMillisecond;
      private int? _spaceUtilizationThresholdPercent;

      private Vim.StoragePod _extensionData;
      private bool _extensionDataUpdated = false;
      /// <summary>
      /// Set by LockUpdates; while true, ExtensionData returns the stored object without contacting
      /// the server.
      /// </summary>
      private bool _lock;

      #endregion

      #region Default properties

      public override string Name
      {
         get
         {
            // Initialize runs here and again inside base.Name; the second call returns at once
            // because _isInitialized is already true.
            Initialize();
            return base.Name;
         }
      }
      #endregion

      static DatastoreClusterImpl()
      {
         s_classInfo = new ManagedClassInfo(
            "StoragePod",
            typeof (DatastoreClusterImpl),
            "DatastoreCluster",
            new Dictionary<string, ApiVersion>());
         s_classInfo.Properties.Add("name", ApiVersion.Vim50);
         s_classInfo.Properties.Add("parent", ApiVersion.Vim50);
         s_classInfo.Properties.Add("podStorageDrsEntry", ApiVersion.Vim50);
         s_classInfo.Properties.Add("summary", ApiVersion.Vim50);
      }

      internal DatastoreClusterImpl(
         string id,
         string name,
         string distinguishedNameKey,
         VIAutomation client,
         long capacityBytes,
         long freeSpaceBytes,
         DrsAutomationLevel automationLevel,
         bool ioLoadBalanceEnabled,
         int? ioLatencyThresholdMillisecond,
         int? spaceUtilizationThresholdPercent, 
         Vim.StoragePod extensionData)
         : base(id, name, UnitConverter.ConvertByteToGB(capacityBytes), UnitConverter.ConvertByteToGB(freeSpaceBytes), distinguishedNameKey, client)
      {
         _sdrsAutomationLevel = automationLevel;
         _ioLoadBalanceEnabled = ioLoadBalanceEnabled;
         _ioLatencyThresholdMillisecond = ioLatencyThresholdMillisecond;
         _spaceUtilizationThresholdPercent = spaceUtilizationThresholdPercent;
         _extensionData = extensionData;
         // The caller supplies everything, so no lazy fetch will happen for this instance.
         _isInitialized = true;
      }

      /// <summary>
      /// Builds a placeholder: the id is the DatastoreCluster RDN value of uid and the client is
      /// found from the uid's connection part. The name is null and both sizes are -1 until
      /// Initialize replaces them.
      /// </summary>
      internal DatastoreClusterImpl(string uid)
         : base(
           DistinguishedName.GetRdnValue(uid, "DatastoreCluster"),
           null,
           -1,
           -1,
           "DatastoreCluster",
           ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(uid)))
      {
         _isInitialized = false;
      }

      #region Public Property

      /// <summary>Sdrs entries</summary>
      public int? SpaceUtilizationThresholdPercent
      {
         get
         {
            Initialize();
            return _spaceUtilizationThresholdPercent;
         }
      }

      /// <summary>Sdrs entries</summary>
      public int? IOLatencyThresholdMillisecond
      {
         get
         {
            Initialize();
            return _ioLatencyThresholdMillisecond;
         }
      }

      public bool IOLoadBalanceEnabled
      {
         get
         {
            Initialize();
            return _ioLoadBalanceEnabled;
         }
      }

      public DrsAutomationLevel SdrsAutomationLevel
      {
         get
         {
            Initialize();
            return _sdrsAutomationLevel;
         }
      }
      #endregion

      #region Private Methods
      internal static DatastoreClusterImpl Create(Vim.ManagedObjectReference moRef, VimClient client, Dictionary<string, object> props, object extensionData)
      {
         string name = null;
         long capacityBytes = -1;
         long freeSpaceBytes = -1;
         // If "podStorageDrsEntry" is absent, the cluster reports automation Disabled, IO balancing
         // disabled and null thresholds.
         DrsAutomationLevel automationLevel = DrsAutomationLevel.Disabled;

         bool ioLoadBalanceEnabled = false;
         int? ioLatencyThresholdMillisecond = null;
         int? spaceUtilizationThresholdPercent = null;

         // Only the summary and podStorageDrsEntry entries are read; other keys such as name and
         // parent are ignored, so the name comes from the summary. Without a summary the name
         // stays null and both byte counts stay -1 before conversion.
         foreach (string key in props.Keys)
         {
            object value = props[key];

            if ("summary".Equals(key))
            {
               name = ((Vim.StoragePodSummary)value).Name;
               capacityBytes = ((Vim.StoragePodSummary)value).Capacity;
               freeSpaceBytes = ((Vim.StoragePodSummary)value).FreeSpace;
            }
            else if ("podStorageDrsEntry".Equals(key))
            {
               Vim.StorageDrsPodConfigInfo config = ((Vim.PodStorageDrsEntry)value).StorageDrsConfig.PodConfig;
               // The storage service derives the automation level from the pod config. The
               // thresholds come from the IO and space balance sub-configs, which this code
               // expects to be present whenever the entry is.
               automationLevel = StorageServiceImpl.GetSdrsAutomationLevel(config);

               ioLoadBalanceEnabled = config.IoLoadBalanceEnabled;

               ioLatencyThresholdMillisecond = config.IoLoadBalanceConfig.IoLatencyThreshold;
               spaceUtilizationThresholdPercent = config.SpaceLoadBalanceConfig.SpaceUtilizationThreshold;              
            }
         }
         return new DatastoreClusterImpl(
             InteropHelper.ConvertToStringId(moRef),
             name,
             "DatastoreCluster",
             (VIAutomation)client,
             capacityBytes,
             freeSpaceBytes,
             automationLevel,
             ioLoadBalanceEnabled,
             ioLatencyThresholdMillisecond,
             spaceUtilizationThresholdPercent,
             (Vim.StoragePod)extensionData);
      }

      internal static ManagedClassInfo ClassInfo
      {
         get { return s_classInfo; }
      }

      /// <summary>
      /// Gets the extension data of the datastore cluster. Note: The extension data is updated only if the getter was called.
      /// Otherwise the data will remain as fetched and initialized by the constructor. Also if the extension data was
      /// updated once it will not be updated anymore except if this was done after invocation <code>UnlockUpdates()</code>.
      /// </summary>
      public object ExtensionData
      {
         get
         {
            lock (this)
            {
               // The refresh happens at most once per instance because _extensionDataUpdated is
               // never cleared, so UnlockUpdates has an effect only if no refresh has happened
               // yet. Locking on this makes other callers of these members wait while the server
               // round trip runs.
               if (!_extensionDataUpdated && !_lock)
               {
                  _extensionData = UpdateExtensionData();
                  _extensionDataUpdated = true;
               }
               return _extensionData;
            }
         }
      }

      /// <summary>
      /// Disables extension data updates.
      /// </summary>
      void ExtensionData.LockUpdates()
      {
         lock (this)
         {
            _lock = true;               
         }
      }

      /// <summary>
      /// Enables extension data updates.
      /// </summary>
      void ExtensionData.UnlockUpdates()
      {
         lock (this)
         {
            _lock = false;               
         }
      }

      /// <summary>
      /// Updates the extension data of the datastore cluster.
      /// </summary>
      /// <returns>The updated extension data of the datastore cluster.</returns>      
      private Vim.StoragePod UpdateExtensionData()
      {
         Vim.VimClient vimClient = this.VimClient.ConnectivityService.ViNetClient;
         Vim.ManagedObjectReference moRef = this.MoRef;

         // A new StoragePod view is built for the same managed object reference, so the object
         // stored before is left unchanged.
         Vim.StoragePod updatedExtensionData = new Vim.StoragePod(vimClient, moRef);

         try
         {
            updatedExtensionData.UpdateViewData();
         }
         catch (Exception e)
         {
            // Any failure while fetching the view data is converted by the error service under a
            // fixed resource key and rethrown, so callers see the converted exception rather than
            // the raw one.
            throw this.VimClient.ErrorService.ConvertRawServerException("Client20_DatastoreClusterImpl_UpdateExtensionData_ViError", e);
         }

         return updatedExtensionData;
      }

      /// <summary>
      /// Initialize the lazy properties of the current instance.
      /// </summary>
      protected override void Initialize()
      {
         if (!_isInitialized)
         {
            // Fetches a complete instance by Id through the managed-object service; the cast
            // throws if the lookup returns another type. Fields are copied one by one rather than
            // replacing this object, so existing references keep working.
            DatastoreClusterImpl updated = (DatastoreClusterImpl)VimClient.MoService.GetMoById(Id);

            _extensionData = updated._extensionData;
            _name = updated._name;
            _capacityGb = updated._capacityGb;
            _freeSpaceGb = updated._freeSpaceGb;

            _sdrsAutomationLevel = updated._sdrsAutomationLevel;
            _ioLoadBalanceEnabled = updated._ioLoadBalanceEnabled;
            _ioLatencyThresholdMillisecond = updated._ioLatencyThresholdMillisecond;
            _spaceUtilizationThresholdPercent = updated._spaceUtilizationThresholdPercent;

            // Set last, so if the fetch or the cast throws, the instance stays uninitialized and
            // the next property read tries again.
            _isInitialized = true;
         }
      }
      #endregion
   }

}
