/*
 * Extends the datastore model with NAS mount details: remote host, remote path and user name. One
 * constructor reads these from a NasDatastoreInfo, another takes them directly, and the uid
 * constructor leaves them unset. For uid-built objects, the Initialize override fetches the full
 * object by id and copies both the NAS details and every inherited field, using its own
 * initialization flag.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using Vim25Api = EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   /// <summary>
   /// Implementation for Nas Datastore MOs
   /// </summary>
   public class NasDatastoreImpl : DatastoreImpl, NasDatastoreInterop
   {
      /// <summary>
      /// This is separate from the private flag in DatastoreImpl. Since Initialize is overridden
      /// and never calls the base version, this flag alone decides whether a fetch happens.
      /// </summary>
      private bool _isInitialized;
      private string _remoteHost;
      private string _remotePath;
      private string _userName;

      /// <summary>
      /// Constructs a NasDatastoreImpl object by Uid.
      /// </summary>
      internal NasDatastoreImpl(string uid)
         : base(uid)
      {
         // Built from a uid, the NAS details and all inherited fields stay empty until the first
         // property read triggers Initialize.
         _isInitialized = false;
      }

      /// <summary>
      /// This overload takes long sizes and is the one DatastoreImpl.Create selects. It reads the
      /// remote host, path and user name from info.Nas, which is dereferenced directly.
      /// </summary>
      internal NasDatastoreImpl(Vim25Api.ManagedObjectReference moRef,
         string datacenterId,
         string parentFolderId,
         string name,
         long freeSpaceMb,
         long capacityMb,
         bool accessible,
         string type,
         bool storageIOControlEnabled,
         int? congestionThresholdMillisecond,
         DatastoreState state,
         VimClient client,
         Vim25Api.Datastore extensionData,
         Vim25Api.NasDatastoreInfo info)
         : base(moRef,
                datacenterId,
                parentFolderId,
                name,
                freeSpaceMb,
                capacityMb,
                accessible,
                type,
                storageIOControlEnabled,
                congestionThresholdMillisecond,
                state,
                client,
                extensionData)
      {
         _remoteHost = info.Nas.RemoteHost;
         _remotePath = info.Nas.RemotePath;
         _userName = info.Nas.UserName;
         _isInitialized = true;
      }

      /// <summary>
      /// Takes the NAS details directly as strings, with decimal sizes.
      /// </summary>
      internal NasDatastoreImpl(Vim25Api.ManagedObjectReference moRef,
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
         Vim25Api.Datastore extensionData,
         string remoteHost,
         string remotePath,
         string userName)
         : base(moRef,
                datacenterId,
                parentFolderId,
                name,
                freeSpaceMb,
                capacityMb,
                accessible,
                type,
                storageIOControlEnabled,
                congestionThresholdMillisecond,
                state,
                client,
                extensionData)
      {
         _remoteHost = remoteHost;
         _remotePath = remotePath;
         _userName = userName;

         _isInitialized = true;
      }

      /// <summary>
      /// Returns the remote host for a NAS Datastore
      /// </summary>
      public virtual string RemoteHost
      {
         get
         {
            // Each getter calls Initialize first, so a uid-built object is filled before its value
            // is returned.
            Initialize();
            return _remoteHost;
         }
      }

      /// <summary>
      /// Returns the remote path for a NAS Datastore
      /// </summary>
      public virtual string RemotePath
      {
         get
         {
            Initialize();
            return _remotePath;
         }
      }

      /// <summary>
      /// Returns the username for a NAS Datastore
      /// </summary>
      public virtual string UserName
      {
         get
         {
            Initialize();
            return _userName;
         }
      }

      /// <summary>
      /// Initialization method called before the first access to the properties of the class.
      /// </summary>
      protected override void Initialize()
      {
         if (_isInitialized)
         {
            return;
         }

         // The fetched object must be a NasDatastoreImpl, or the cast throws InvalidCastException.
         // All base fields are copied here as well, so any field added to DatastoreImpl needs a
         // matching line in this method.
         var nasDs = (NasDatastoreImpl)VimClient.MoService.GetMoById(Id);
         _remoteHost = nasDs._remoteHost;
         _remotePath = nasDs._remotePath;
         _userName = nasDs._userName;
         _datacenterId = nasDs._datacenterId;
         _parentFolderId = nasDs._parentFolderId;
         _freeSpaceMb = nasDs._freeSpaceMb;
         _capacityMb = nasDs._capacityMb;
         _accessible = nasDs._accessible;
         _type = nasDs._type;
         _storageIOControlEnabled = nasDs._storageIOControlEnabled;
         _congestionThresholdMillisecond = nasDs._congestionThresholdMillisecond;
         _extensionData = nasDs._extensionData;
         _name = nasDs._name;
         // The GB sizes and name replace the placeholders (null name, -1 sizes) set by the uid
         // constructor.
         _capacityGb = nasDs._capacityGb;
         _freeSpaceGb = nasDs._freeSpaceGb;
         _state = nasDs._state;
         _isInitialized = true;
      }
      
   }
}
