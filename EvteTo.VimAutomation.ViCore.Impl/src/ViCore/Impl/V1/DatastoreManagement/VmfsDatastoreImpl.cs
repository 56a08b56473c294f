/*
 * Extends the datastore model with the VMFS file system version. One constructor reads the version
 * from a VmfsDatastoreInfo, another takes it directly, and the uid constructor leaves it unset.
 * For uid-built objects, the Initialize override fetches the full object by id and copies the
 * version plus every inherited field, guarded by its own initialization flag.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using System;
using Vim25Api = EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   /// <summary>
   /// Implementation for Vmfs datastore MOs
   /// </summary>
   public class VmfsDatastoreImpl : DatastoreImpl, VmfsDatastoreInterop
   {
      /// <summary>
      /// Separate from the base class's private flag. Because the Initialize override does not call
      /// the base version, only this flag prevents repeated fetches.
      /// </summary>
      private bool _isInitialized;
      private string _fileSystemVersion;

      /// <summary>
      /// Constructs a VmfsDatastoreImpl object by Uid.
      /// </summary>
      internal VmfsDatastoreImpl(string uid)
         : base(uid)
      {
         // Built from a uid, the version and all inherited fields stay empty until the first
         // property read calls Initialize.
         _isInitialized = false;
      }

      /// <summary>
      /// Reads the version from info.Vmfs. DatastoreImpl.Create passes long sizes here, which
      /// convert implicitly to decimal.
      /// </summary>
      internal VmfsDatastoreImpl(Vim25Api.ManagedObjectReference moRef,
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
         Vim25Api.VmfsDatastoreInfo info)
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
         _fileSystemVersion = info.Vmfs.Version;
         _isInitialized = true;
      }

      /// <summary>
      /// Takes the version directly as a string instead of reading it from an info object.
      /// </summary>
      internal VmfsDatastoreImpl(Vim25Api.ManagedObjectReference moRef,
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
         string fileStystemVersion)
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
         _fileSystemVersion = fileStystemVersion;

         _isInitialized = true;
      }

      /// <summary>
      /// The file system version of the datastore on the host.
      /// </summary>
      public virtual string FileSystemVersion
      {
         get
         {
            // Calls Initialize first so that a uid-built object is filled before the version is
            // returned.
            Initialize();
            return _fileSystemVersion;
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

         // The fetched object must be a VmfsDatastoreImpl, or the cast throws
         // InvalidCastException. Every inherited field is copied here as well, so fields added to
         // DatastoreImpl must also be added to this method.
         var vmfs = (VmfsDatastoreImpl)VimClient.MoService.GetMoById(Id);

         _fileSystemVersion = vmfs._fileSystemVersion;
         _datacenterId = vmfs._datacenterId;
         _parentFolderId = vmfs._parentFolderId;
         _freeSpaceMb = vmfs._freeSpaceMb;
         _capacityMb = vmfs._capacityMb;
         _accessible = vmfs._accessible;
         _type = vmfs._type;
         _storageIOControlEnabled = vmfs._storageIOControlEnabled;
         _congestionThresholdMillisecond = vmfs._congestionThresholdMillisecond;
         _extensionData = vmfs._extensionData;
         _name = vmfs._name;
         _capacityGb = vmfs._capacityGb;
         _freeSpaceGb = vmfs._freeSpaceGb;
         _state = vmfs._state;
         _isInitialized = true;
      }
   }
}
