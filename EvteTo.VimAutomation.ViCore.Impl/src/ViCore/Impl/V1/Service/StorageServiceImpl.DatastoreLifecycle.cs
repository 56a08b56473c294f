/*
 * Implements the datastore lifecycle operations of the storage service: creating NFS and VMFS
 * datastores on a host, removing and moving datastores, taking a datastore out of maintenance
 * mode, applying Storage DRS recommendations and configuring Storage I/O control. Most operations
 * build a managed-object wrapper (HostDatastoreSystem, StorageResourceManager, Folder or
 * Datastore) over the connection's ViNetClient, call one server method, and pass any raw exception
 * through _client.ErrorService.ConvertRawServerException under an operation-specific message key.
 * Server-side tasks are looked up through TaskService and wrapped with ClientSideTaskImpl.Run,
 * whose callback builds the object the task returns. Datastore type lookups are memoized per uid
 * in datastoreTypeCache, so only the first lookup for a uid calls the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ViError = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class StorageServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.StorageService
   {
      /// <summary>
      /// Hands the recommendation keys unchanged to the server's storage resource manager. If the
      /// connection exposes none, TryGetStorageResourceManager fails with ObjectNotFound before any
      /// server call; server failures are rethrown as converted VimExceptions.
      /// </summary>
      private void ApplySdrsRecommendation(string[] key)
      {
         var storageResourceManager = TryGetStorageResourceManager();

         try
         {
            storageResourceManager.ApplyStorageDrsRecommendation(key);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_ApplySdrsRecommendation_ViError", e);
         }
      }

      /// <summary>
      /// Starts the exit-maintenance-mode task on the server and returns it wrapped as a
      /// client-side task. isRequestedAsync is stored in the task info so the cmdlet layer knows
      /// whether the caller asked to wait.
      /// </summary>
      private TaskInterop DatastoreExitMaintenanceMode(DatastoreInterop datastore, Datastore datastoreView, bool isRequestedAsync)
      {
         ManagedObjectReference expandedTaskRef;
         try
         {

            expandedTaskRef = datastoreView.DatastoreExitMaintenanceMode_Task();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetDatastoreMaintenanceMode_ViError", e);
         }

         // The raw task reference is turned into a uid of type "Task" because TaskService looks
         // tasks up by uid, not by managed object reference.
         var task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(expandedTaskRef, "Task"),
            new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_DATASTORE_EXIT_MAINTENANCE_MODE, isRequestedAsync));

         // The callback ignores the inner task and its custom data and builds the task's result
         // object from the datastore passed in.
         return EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl.Run(
            null, task, null, (innerTask, custom) => CreateSmartLazyDatastoreObject(datastore));
      }

      /// <summary>
      /// Builds a new StorageResourceManager wrapper on each call from the reference in the
      /// connection's service content. A null reference means the server offers no storage resource
      /// manager, which is reported as ObjectNotFound instead of failing later on a null reference.
      /// </summary>
      internal StorageResourceManager TryGetStorageResourceManager()
      {
         var viClient = _client.ConnectivityService.ViNetClient;
         var srmMoRef = viClient.ServiceContent.StorageResourceManager;
         if (srmMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Core_StorageServiceImpl_TryGetStorageResourceManager_NotFound",
               ErrorCategory.ObjectNotFound, null, null, typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId, new object[0]);
         }

         return new StorageResourceManager(viClient, srmMoRef);
      }

      /// <summary>
      /// Does nothing when both settings are null. Otherwise it requires API 4.1 and passes the
      /// connection through TryValidateVCConnection before touching the server. A null value leaves
      /// that field of the spec null. Failures are handed to ProcessError instead of being thrown
      /// from here.
      /// </summary>
      private void UpdateDatastoreStorageIOControlSettings(Datastore datastoreView, string name,
         bool? storageIOControlEnabled, int? congestionThresholdMillisecond)
      {
         if (storageIOControlEnabled.HasValue || congestionThresholdMillisecond.HasValue)
         {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 1);
            _client.ConnectivityService.TryValidateVCConnection();
            var srmInstance = TryGetStorageResourceManager();
            var ioRmConfigSpec = new StorageIORMConfigSpec();
            ioRmConfigSpec.Enabled = storageIOControlEnabled;
            ioRmConfigSpec.CongestionThreshold = congestionThresholdMillisecond;
            try
            {
               srmInstance.ConfigureDatastoreIORM(datastoreView.MoRef, ioRmConfigSpec);
            }
            catch (Exception e)
            {
               var exception =
                  _client.ErrorService.ConvertRawServerException(
                     "Client20_StorageServiceImpl_SetDatastore_ViError", e);
               // A NotSupported fault is rewrapped with a message that names the datastore, so the
               // user sees which datastore lacks I/O control support; every other fault is
               // reported as converted.
               if (exception is VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(
                     ExceptionHelper.CreateServerWrapperException(
                        "Client20_StorageServiceImpl_SetDatastore_DatastoreIORMNotSupported",
                        ErrorCategory.InvalidOperation, null, exception,
                        typeof(VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported),
                        ResourceHelper.ResourceService, _client.ConnectionId, new object[] { name }));
               }
               else
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
               }
            }
         }
      }

      /// <summary>
      /// Removes the datastore through the host's HostDatastoreSystem as a synchronous call. Since
      /// no server task exists, the returned client-side task has no server task behind it and its
      /// result callback returns null.
      /// </summary>
      public TaskInterop RemoveDatastore(DatastoreInterop datastore, VMHostInterop host)
      {
         var datastoreSystem = GetHostDatastoreSystem(host);
         try
         {
            datastoreSystem.RemoveDatastore(InteropHelper.ConvertToMoRef(datastore.Id));
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_RemoveDatastoreOfViObject_InvalidArgument", e);
         }

         return EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl.Run(
            null, (string)null, (innerTask, custom) => null);
      }

      /// <summary>
      /// Checks the connection, validates both objects, and maps a datacenter destination to a
      /// folder. It then starts MoveIntoFolder_Task and returns a client-side task whose result is
      /// a new datastore object of the same concrete type.
      /// </summary>
      public TaskInterop MoveDatastore(DatastoreInterop datastore, VIObjectInterop destination)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
         ValidateMoveDatastoreParameters(datastore, destination);

         TaskInterop task = null;
         ManagedObjectReference taskRef = null;
         // MoveIntoFolder_Task is called on a Folder built from destination.Id, so a datacenter
         // cannot be used directly; InventoryService substitutes the container that holds
         // datastores for a DatastoreImpl in that datacenter.
         if (destination is DatacenterInterop)
         {
            destination = _client.InventoryService.GetAdjustedMoveDestination(
               typeof(DatastoreImpl), datastore, (VIContainerInterop)destination);
         }

         var folder = new Folder(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(destination.Id));
         try
         {
            taskRef = folder.MoveIntoFolder_Task(new ManagedObjectReference[] { InteropHelper.ConvertToMoRef(datastore.Id) });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_MoveDatastore_ViError", e);
         }

         // Task lookup is guarded separately so a failure to track the started task is reported
         // with the same move error key.
         try
         {
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskRef, "Task"),
               new CmdletTaskInfoProvider(serverTask => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.MOVE_DATASTORE, false)));
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_MoveDatastore_ViError", e);
         }

         // The checks run from most specific to least specific: VmfsDatastoreImpl and
         // NasDatastoreImpl derive from DatastoreImpl, so testing DatastoreImpl first would turn
         // every moved datastore into the base type. A datastore that is none of these yields a
         // null result.
         return EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl.Run(
            null, task, null, (innerTask, custom) =>
            {
               DatastoreImpl movedDatastore = null;
               if (datastore is VmfsDatastoreImpl)
               {
                  movedDatastore = new VmfsDatastoreImpl(datastore.Uid);
               }
               else if (datastore is NasDatastoreImpl)
               {
                  movedDatastore = new NasDatastoreImpl(datastore.Uid);
               }
               else if (datastore is DatastoreImpl)
               {
                  movedDatastore = new DatastoreImpl(datastore.Uid);
               }

               return movedDatastore;
            });
      }

      /// <summary>
      /// Checks run in a fixed order and stop at the first failure: both objects belong to this
      /// client, the datastore exists, the destination is an accepted parent container, the
      /// destination exists, and both lie in the same datacenter.
      /// </summary>
      private void ValidateMoveDatastoreParameters(DatastoreInterop datastore, VIObjectInterop destination)
      {
         // Objects from another server connection are rejected, because the move is sent through
         // this client's connection and the managed object ids would not be valid there.
         if (!((VIObjectCoreInterop)datastore).Client.Equals(_client) ||
             !((VIObjectCoreInterop)destination).Client.Equals(_client))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_ValidateMoveDatastoreParameters_CrossServerDatastoreMove",
               ErrorCategory.InvalidArgument, datastore, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId, new object[0]);
         }

         Exception lookupError;
         if (!((VIObjectCoreInterop)datastore).Client.MoService.IsMoExisting(datastore.Id, out lookupError))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_ValidateMoveDatastoreParameters_DatastoreDoesNotExist",
               ErrorCategory.InvalidArgument, datastore, lookupError, typeof(ViError),
               ResourceHelper.ResourceService, ((VIObjectCoreInterop)destination).Client.ConnectionId, new object[0]);
         }

         // The container-type check runs before the existence check for the destination, so an
         // object of the wrong kind is rejected even when it exists.
         SharedParameterHelper.TryValidateDatastoreParentContainer(destination);

         if (!((VIObjectCoreInterop)destination).Client.MoService.IsMoExisting(destination.Id, out lookupError))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_ValidateMoveDatastoreParameters_DestinationDoesNotExist",
               ErrorCategory.InvalidArgument, destination, lookupError, typeof(DestinationNotFoundException),
               ResourceHelper.ResourceService, ((VIObjectCoreInterop)destination).Client.ConnectionId, new object[0]);
         }

         // A datacenter destination is its own datacenter; for any other destination the nearest
         // datacenter ancestor is used.
         DatacenterInterop destinationDatacenter;
         if (destination is DatacenterInterop)
         {
            destinationDatacenter = (DatacenterInterop)destination;
         }
         else
         {
            destinationDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(destination);
         }

         var datastoreDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(datastore);
         // The cross-datacenter check is skipped when either datacenter cannot be resolved, so it
         // only blocks moves where both sides are known. For example, a datastore in datacenter A
         // moved to a folder under datacenter B is rejected with InvalidDatacenter.
         if (destinationDatacenter != null && datastoreDatacenter != null &&
             destinationDatacenter.Id != datastoreDatacenter.Id)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_ValidateMoveDatastoreParameters_InvalidDatacenter",
               ErrorCategory.InvalidArgument, destination, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId, new object[0]);
         }
      }

      /// <summary>
      /// Builds a NAS volume spec and creates the datastore through the host's HostDatastoreSystem.
      /// The name is encoded with EncodeDatastoreName so characters such as a slash become escapes
      /// in the local path. readOnly selects "readOnly" or "readWrite" access.
      /// </summary>
      public DatastoreInterop NewNfsDatastore(VMHostInterop host, string name, string nfsHost, string path, bool readOnly)
      {
         var datastoreSystem = GetHostDatastoreSystem(host);
         var nasSpec = new HostNasVolumeSpec();
         nasSpec.AccessMode = readOnly ? "readOnly" : "readWrite";
         nasSpec.LocalPath = EncodeDatastoreName(name);
         nasSpec.RemoteHost = nfsHost;
         nasSpec.RemotePath = path;

         DatastoreInterop result = null;
         try
         {
            var datastoreRef = datastoreSystem.CreateNasDatastore(nasSpec);
            _client.InventoryService.GetDatacenterMoByVmHost(host);
            // The result is addressed by a uid formed from the connection id and the new
            // datastore's id under the "Datastore" relative name.
            result = new NasDatastoreImpl(
               DistinguishedName.AppendRdn(_client.ConnectionId, "Datastore", InteropHelper.ConvertToStringId(datastoreRef)));
         }
         catch (Exception e)
         {
            VimException error = _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_NewNfsDatastore_ViError", e);
            // These five fault kinds are reported through ProcessError and the method then returns
            // null; any other fault becomes a terminating error that stops the pipeline.
            if (error is VimAutomation.ViCore.Types.V1.ErrorHandling.HostCommunication ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.DuplicateName ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.NoGateway ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.AlreadyExists ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.NoVirtualNic)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
            }
            else
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(error);
            }
         }

         return result;
      }

      /// <summary>
      /// Creation runs in steps: choose a VMFS version, find the disk by canonical name, ask the
      /// server for create options, take a ready spec or build one from partition info, apply name
      /// and block size, then create.
      /// </summary>
      public DatastoreInterop NewVmfsDatastore(VMHostInterop host, string name, string path, int blockSizeMb, Version vmfsVersion)
      {
         // A null version means the caller left the choice to the host: hosts at version 5.0 or
         // later get VMFS 5, older hosts VMFS 3.
         if (vmfsVersion == null)
         {
            vmfsVersion = GetDefaultVmfsVersion(host);
         }

         var datastoreSystem = GetHostDatastoreSystem(host);
         HostScsiDisk scsiDisk;
         try
         {
            // A missing disk is made terminating because no later step can proceed without its
            // device path.
            scsiDisk = GetHostScsiDiskByCanonicalName(datastoreSystem, path);
         }
         catch (VimException e)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(e);
         }

         VmfsDatastoreOption[] createOptions;
         // From API 5.0 the server accepts a VMFS major version when computing create options;
         // older APIs take null and return their default layout options.
         if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
         {
            createOptions = datastoreSystem.QueryVmfsDatastoreCreateOptions(scsiDisk.DevicePath, vmfsVersion.Major);
         }
         else
         {
            createOptions = datastoreSystem.QueryVmfsDatastoreCreateOptions(scsiDisk.DevicePath, null);
         }

         // An empty or null option list means the disk cannot host a new VMFS datastore, reported
         // as ResourceUnavailable naming the path.
         if (VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(createOptions))
         {
            throw ExceptionHelper.CreateClientSideException(
               "ViCore_StorageServiceImpl_NewVmfsDatastore_CreateOptionNotAvailable",
               ErrorCategory.ResourceUnavailable, host, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId, new object[] { path });
         }

         VmfsDatastoreCreateSpec createSpec = null;
         VmfsDatastoreOption fallbackOption = null;
         // An option whose spec is already a VmfsDatastoreCreateSpec is used directly; otherwise
         // the first option is used as the basis for a spec built by hand.
         var createSpecOption = Array.Find(createOptions, element => element.Spec is VmfsDatastoreCreateSpec);
         if (createSpecOption != null)
         {
            createSpec = createSpecOption.Spec as VmfsDatastoreCreateSpec;
         }
         else
         {
            fallbackOption = createOptions[0];
         }

         if (createSpec == null)
         {
            var baseOption = fallbackOption.Info;
            var storageSystem = GetHostStorageSystemByHostId(host.Id);
            HostDiskPartitionInfo partitionInfo;
            try
            {
               // The host storage system computes a partition layout for the device from the
               // option's suggested layout; its spec becomes the partition of the new datastore.
               partitionInfo = storageSystem.ComputeDiskPartitionInfo(scsiDisk.DevicePath, baseOption.Layout, null);
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_NewVmfsDatastore_ViError", e);
            }

            createSpec = new VmfsDatastoreCreateSpec();
            createSpec.Partition = new HostDiskPartitionSpec();
            createSpec.Vmfs = new HostVmfsSpec();
            createSpec.Vmfs.MajorVersion = vmfsVersion.Major;
            createSpec.DiskUuid = fallbackOption.Spec.DiskUuid;
            createSpec.Partition = partitionInfo.Spec;
            // The first partition of the computed layout becomes the head extent of the VMFS
            // volume.
            if (partitionInfo.Layout.Partition.Length > 0)
            {
               createSpec.Vmfs.Extent = new HostScsiDiskPartition();
               createSpec.Vmfs.Extent.DiskName = scsiDisk.CanonicalName;
               createSpec.Vmfs.Extent.Partition = partitionInfo.Layout.Partition[0].Partition.Value;
            }

            // Any further partitions become additional extents, shifted down by one. With three
            // partitions, the head gets partition 0 and Extent has length 2, holding partitions 1
            // and 2.
            if (partitionInfo.Layout.Partition.Length > 1)
            {
               createSpec.Extent = new HostScsiDiskPartition[partitionInfo.Layout.Partition.Length - 1];
               for (int i = 1; i < partitionInfo.Layout.Partition.Length; i++)
               {
                  createSpec.Extent[i - 1] = new HostScsiDiskPartition();
                  createSpec.Extent[i - 1].DiskName = scsiDisk.CanonicalName;
                  createSpec.Extent[i - 1].Partition = partitionInfo.Layout.Partition[i].Partition.Value;
               }
            }
         }

         // Name and block size are applied on both paths, so they override whatever the
         // server-provided spec held.
         createSpec.Vmfs.VolumeName = EncodeDatastoreName(name);
         createSpec.Vmfs.BlockSizeMb = blockSizeMb;

         DatastoreInterop result = null;
         try
         {
            var datastoreRef = datastoreSystem.CreateVmfsDatastore(createSpec);
            _client.InventoryService.GetDatacenterMoByVmHost(host);
            result = new VmfsDatastoreImpl(
               DistinguishedName.AppendRdn(_client.ConnectionId, "Datastore", InteropHelper.ConvertToStringId(datastoreRef)));
         }
         catch (Exception e)
         {
            VimException error = _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_NewVmfsDatastore_ViError", e);
            // These four fault kinds are reported through ProcessError, leaving a null result;
            // other faults stop the pipeline as terminating errors.
            if (error is VimAutomation.ViCore.Types.V1.ErrorHandling.HostCommunication ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.DuplicateName ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.HostConfigFault ||
                error is VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
            }
            else
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(error);
            }
         }

         return result;
      }

      /// <summary>
      /// Passing a null version lets the five-argument overload pick VMFS 5 or VMFS 3 from the
      /// host's version.
      /// </summary>
      public DatastoreInterop NewVmfsDatastore(VMHostInterop host, string name, string path, int blockSizeMb)
      {
         return NewVmfsDatastore(host, name, path, blockSizeMb, null);
      }

      /// <summary>
      /// A null name list disables filtering and returns a copy of the input. Otherwise a datastore
      /// is kept when its name matches any of the matchers built from the list, preserving input
      /// order.
      /// </summary>
      private static List<DatastoreInterop> ApplyDatastoreNameFilter(IEnumerable<DatastoreInterop> datastoreList, IEnumerable<string> nameList)
      {
         List<DatastoreInterop> result;
         if (nameList != null)
         {
            result = new List<DatastoreInterop>();
            var matchers = CommonUtil.CreateMatcher(nameList);
            foreach (var datastore in datastoreList)
            {
               if (CommonUtil.MatchAny(matchers, datastore.Name))
               {
                  result.Add(datastore);
               }
            }
         }
         else
         {
            result = new List<DatastoreInterop>(datastoreList);
         }

         return result;
      }

      /// <summary>
      /// Compares the host's version string as a System.Version, so a string that is not a valid
      /// version throws. For example "4.1.0" is below 5.0 and gives 3.0, while "5.5.0" gives 5.0.
      /// </summary>
      private static Version GetDefaultVmfsVersion(VMHostInterop host)
      {
         Version result;
         var vmfs5HostVersion = new Version(5, 0);
         var hostVersion = new Version(host.Version);
         if (hostVersion >= vmfs5HostVersion)
         {
            result = new Version(5, 0);
         }
         else
         {
            result = new Version(3, 0);
         }

         return result;
      }

      /// <summary>
      /// The percent sign is escaped first so escapes added later are not escaped again. "a/b%c"
      /// becomes "a/b%25c", then "a%2Fb%25c"; escaping "%" last would turn "%2F" into "%252F".
      /// </summary>
      public static string EncodeDatastoreName(string name)
      {
         string encoded = name;
         encoded = encoded.Replace("%", "%25");
         encoded = encoded.Replace("/", "%2F");
         encoded = encoded.Replace("\\", "%5C");
         return encoded;
      }

      /// <summary>
      /// Flattens the retrieved property set into a property map and lets DatastoreImpl.Create
      /// build the object with the datacenter id and optional extension data.
      /// </summary>
      private static DatastoreImpl CreateDatastore(ManagedObjectReference moRef, string datacenterId,
         DynamicProperty[] propertySet, VimClient client, Datastore extensionData)
      {
         var properties = MoGetterHelper.ExtractProperties(propertySet);
         return DatastoreImpl.Create(moRef, client, properties, extensionData, datacenterId);
      }

      /// <summary>
      /// The first lookup for a uid reads the datastore's "info" property from the server; later
      /// lookups for the same uid are answered from datastoreTypeCache.
      /// </summary>
      internal DatastoreType GetDatastoreTypeByUid(string uid)
      {
         DatastoreType datastoreType;
         if (datastoreTypeCache.TryGetValue(uid, out datastoreType))
         {
            return datastoreType;
         }

         var info = GetDatastoreInfoByUid(uid);
         datastoreType = GetDatastoreTypeFromInfo(info);
         datastoreTypeCache.Add(uid, datastoreType);
         return datastoreType;
      }

      private DatastoreInfo GetDatastoreInfoByUid(string uid)
      {
         // DistinguishedName.GetRdnValue extracts the datastore id from the uid so it can be
         // converted to a managed object reference.
         string datastoreId = DistinguishedName.GetRdnValue(uid);
         var moRef = InteropHelper.ConvertToMoRef(datastoreId);
         var info = (DatastoreInfo)_client.MoService.GetMoSingleProperty(moRef, "info");
         return info;
      }

      /// <summary>
      /// NAS info maps to Nas and VMFS info to Vmfs; null info and any other info subtype map to
      /// Unknown.
      /// </summary>
      private static DatastoreType GetDatastoreTypeFromInfo(DatastoreInfo info)
      {
         DatastoreType datastoreType = DatastoreType.Unknown;
         if (info == null)
         {
            datastoreType = DatastoreType.Unknown;
         }
         else if (info is NasDatastoreInfo)
         {
            datastoreType = DatastoreType.Nas;
         }
         else if (info is VmfsDatastoreInfo)
         {
            datastoreType = DatastoreType.Vmfs;
         }

         return datastoreType;
      }

      /// <summary>
      /// Loads only the configManager.datastoreSystem property of the host, which is all that is
      /// needed to build the HostDatastoreSystem wrapper.
      /// </summary>
      private HostDatastoreSystem GetHostDatastoreSystem(VMHostInterop host)
      {
         var hostRef = InteropHelper.ConvertToMoRef(host.Id);
         var viClient = _client.ConnectivityService.ViNetClient;
         var hostView = new HostSystem(viClient, hostRef);
         try
         {
            hostView.UpdateViewData(new string[] { "configManager.datastoreSystem" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Core_StorageServiceImpl_GetHostDatastoreSystem_ViError", e);
         }

         return new HostDatastoreSystem(viClient, hostView.ConfigManager.DatastoreSystem);
      }

      /// <summary>
      /// Same pattern as GetHostDatastoreSystem, but loads only the host's datastoreBrowser
      /// property.
      /// </summary>
      private HostDatastoreBrowser GetHostDatastoreBrowser(VMHostInterop host)
      {
         var hostRef = InteropHelper.ConvertToMoRef(host.Id);
         var viClient = _client.ConnectivityService.ViNetClient;
         var hostView = new HostSystem(viClient, hostRef);
         try
         {
            hostView.UpdateViewData(new string[] { "datastoreBrowser" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Core_StorageServiceImpl_GetHostDatastoreBrowser_ViError", e);
         }

         return new HostDatastoreBrowser(viClient, hostView.DatastoreBrowser);
      }

      /// <summary>
      /// Loads the properties DatastoreImpl defines for the connection's supported API version,
      /// then optional extension data, and builds the datastore object from both.
      /// </summary>
      private DatastoreInterop GetDatastore(string datacenterId, string datastoreId)
      {
         var datastoreView = new Datastore(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(datastoreId));
         try
         {
            datastoreView.UpdateViewData(
               DatastoreImpl.ClassInfo.GetPropertiesByApiVersion(_client.ConnectivityService.ApiVersionSupported));
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Core_StorageServiceImpl_GetDatastore_ViError", e);
         }

         Datastore extensionData = null;
         // Hint paths are extra properties registered for DatastoreImpl; when there are none,
         // extension data stays null.
         var hintPaths = CustomizationMetadataHelper.GetHintPathForType(typeof(DatastoreImpl));
         if (hintPaths != null)
         {
            extensionData = new Datastore(datastoreView.Client, datastoreView.MoRef);
            try
            {
               extensionData.UpdateViewData(hintPaths.ToArray());
            }
            catch (Exception e)
            {
               // A failure while loading extension data is reported but does not stop the method;
               // the datastore is still created, with extensionData left as a view whose update
               // failed.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetDatastore_ViError", e));
            }
         }

         DatastoreInterop datastore = DatastoreImpl.Create(datastoreView, _client, extensionData, datacenterId);
         return datastore;
      }

      /// <summary>
      /// Finds the disk with the given canonical name among the host's disks that can hold a new
      /// VMFS datastore.
      /// </summary>
      private HostScsiDisk GetHostScsiDiskByCanonicalName(HostDatastoreSystem datastoreSystem, string canonicalName)
      {
         // Only disks the server reports as available for VMFS are searched, and names are
         // compared exactly and case-sensitively. A disk that is missing or already in use raises
         // the same ResourceUnavailable error as missing create options.
         HostScsiDisk[] disks = datastoreSystem.QueryAvailableDisksForVmfs(null);
         if (disks != null)
         {
            foreach (HostScsiDisk disk in disks)
            {
               if (disk.CanonicalName == canonicalName)
               {
                  return disk;
               }
            }
         }

         throw ExceptionHelper.CreateClientSideException(
            "ViCore_StorageServiceImpl_NewVmfsDatastore_CreateOptionNotAvailable",
            ErrorCategory.ResourceUnavailable, canonicalName, null, typeof(ViError),
            ResourceHelper.ResourceService, _client.ConnectionId, new object[] { canonicalName });
      }
   }
}
