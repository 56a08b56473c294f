/*
 * Implements the hard-disk operations of the virtual device service: attaching an existing disk
 * file to a VM, changing a disk's size, persistence, controller, location, inflation and zeroing,
 * moving it, and copying a disk file to another datastore path. The public methods branch on
 * HardDiskImpl.IsAttachedToVM. Attached disks go through VM-level helpers, and inflate, zero-out
 * and copy first check that the VM is powered off. Detached disk files are changed directly
 * through the server's VirtualDiskManager, addressed by file name and datacenter reference.
 * Mutating work runs inside ClientSideTaskImpl.Run so callers get a TaskInterop, and after each
 * change the disk object is read again so later steps see its current location and state.
 */
using System;
using System.Collections.Generic;

using EvteTo.Vim;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{

   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      #region VirtualDeviceService API Implementation

      /// <summary>
      /// Attaches an existing disk file to vm. It finds the VM's datacenter, looks up the datastore
      /// named in diskPath inside that datacenter, reads the disk at that path, and then attaches
      /// it. Problems are passed to ErrorService.ProcessError rather than thrown here.
      /// </summary>
      public HardDiskInterop NewVirtualHardDisk(
          VirtualMachineInterop vm,
          string diskPath,
          PersistencePolicy persistence,
          ScsiControllerInterop scsiController,
          bool isRequestedAsync)
      {

         // This is the only return value. It is set only when exactly one disk is found at the
         // path and both AttachHardDisk and CreateVirtualDevice yield objects.
         HardDiskInterop newDiskObject = null;

         // Find target datastore

         DatastoreInterop datastore = null;

         // First try using the diskPath to locate the datastore.
         if (DatastorePathHelper.IsDatastorePathValid(diskPath))
         {
            // find the VM's datacenter
            ObjectContent[] dcContent = _client.InventoryService.GetDatacenterByVm(vm.Id);

            // Only the first datacenter entry is used. If no entry comes back, datastore stays
            // null and the DatastoreNotFound error below is reported.
            if (dcContent != null && dcContent.Length > 0)
            {
               // Wraps the raw datacenter content as an interop object so it can scope the
               // datastore search below.
               DatacenterInterop dc = DatacenterImpl.Create(dcContent[0].Obj, _client, MoGetterHelper.ExtractProperties(dcContent[0].PropSet), null, null);

               string datastoreName = DatastoreServiceImpl.GetDatastoreNameByPath(diskPath);
               // The search is limited to this one datacenter and to a single name. If several
               // datastores come back, the first one is taken.
               IList<DatastoreInterop> targetDatastores = _client.StorageService.GetDatastore(new VIObjectCoreInterop[] { dc }, new[] { datastoreName }, null, false);
               if (targetDatastores != null && targetDatastores.Count > 0)
               {
                  datastore = targetDatastores[0];
               }
            }
         }

         // If disk path was valid and the datastore was located, continue.
         if (datastore != null)
         {
            // call GetVirtualHardDisk to retrieve the new disk object
            List<DatastoreInterop> datastoreObjs = new List<DatastoreInterop>(new DatastoreInterop[] { datastore });
            // The stream is collected into a list so that the number of disks found at diskPath
            // can be checked before anything is attached.
            List<HardDiskInterop> newDisks = CommonUtil.CollectStreamToList(GetVirtualHardDiskFromDvPath(datastoreObjs, new List<string>(new string[] { diskPath })));

            // Exactly one disk must match. Zero or several matches report DiskPathUnavailable with
            // diskPath as the message argument, and nothing is attached.
            if (newDisks != null && newDisks.Count == 1)
            {
               // The capacity read from the existing file is passed as the size of the attached
               // disk, along with the requested persistence and controller.
               VirtualDisk newVd = AttachHardDisk(newDisks[0], vm, newDisks[0].CapacityKB, persistence, scsiController);

               // return the newly attached disk
               if (newVd != null)
                  newDiskObject = (HardDiskInterop)CreateVirtualDevice(newVd, vm.Id, null, _client);
            }
            else
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException
                  ("Client20_VirtualDeviceServiceImpl_NewVirtualHardDisk_DiskPathUnavailable",
                     ErrorCategory.ResourceUnavailable,
                     null, null, typeof(VimException), ResourceHelper.ResourceService, null, diskPath));
            }
         }
         else
         {
            // Reached when diskPath is not a valid datastore path, when the VM has no datacenter,
            // or when no datastore with the parsed name exists in that datacenter.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException
               ("Client20_VirtualDeviceServiceImpl_NewVirtualHardDisk_DatastoreNotFound",
                  ErrorCategory.ObjectNotFound,
                  null, null, typeof(VimException), ResourceHelper.ResourceService, null));
         }

         return newDiskObject;
      }

      /// <summary>
      /// Applies every requested change inside one client-side task, in a fixed order. For attached
      /// disks it validates the VM, moves the disk, then reconfigures size, persistence or
      /// controller. For detached files it moves, then extends. In both cases inflate and zero-out
      /// come last. Each step receives the disk returned by the previous step, so a later step
      /// works on the disk at its new location.
      /// </summary>
      public TaskInterop SetVirtualHardDisk(
          HardDiskInterop hardDisk,
          long? sizeKB,
          PersistencePolicy? persistence,
          VirtualMachineInterop helperVM,
          string partition,
          string hostUserName,
          System.Security.SecureString hostPassword,
          string guestUserName,
          System.Security.SecureString guestPassword,
          int toolsWaitSeconds,
          bool inflate,
          DatastoreInterop datastore,
          VirtualDiskStorageFormat? storageFormat,
          ScsiControllerInterop scsiController,
          bool zeroOut,
          bool resizeGuestPartition,
          bool isRequestedAsync)
      {
         // The connection is checked on the calling path before the task is built.
         _client.ConnectivityService.TryVerifyIsConnected();

         return ClientSideTaskImpl.Run(
            null,
            null,
            (ClientSideTask a, object b) =>
            {
               // Threaded through every step and reassigned after each change, so each helper gets
               // the refreshed disk rather than the caller's original object.
               HardDiskInterop finalHardDisk = hardDisk;

               // Make any attached (offline) virtual hard disk updates.
               if (((HardDiskImpl)finalHardDisk).IsAttachedToVM)
               {
                  VirtualMachine vm = null;
                  // For attached vhds, the virtual machine check is optimized. We just check the parent
                  // of the vhd.
                  string vhdParentType = InteropHelper.ConvertToMoRef(hardDisk.ParentId).Type;
                  // The parent type comes from the disk's ParentId reference. If the parent is not
                  // a VM, vm stays null and ValidateHardDiskUpdateSupport receives null. For a VM
                  // parent, only the config.template property is requested.
                  if (vhdParentType.Equals(VirtualMachineImpl.ClassInfo.TypeName))
                  {
                     vm = _client.MoService.GetViNetView<VirtualMachine>(hardDisk.ParentId,
                                          new string[] { "config.template" });
                  }
                  // Validation runs before any move or reconfiguration, so an unsupported VM
                  // rejects the request before any disk data is changed.
                  ValidateHardDiskUpdateSupport(vm);

                  // Move the disk to another datastore.
                  if (datastore != null)
                     finalHardDisk = MoveAttachedVirtualHardDisk(finalHardDisk,
                                                                 datastore,
                                                                 storageFormat,
                                                                 isRequestedAsync);

                  // Update the disk's properties that require detach-attach device reconfig.
                  if (sizeKB != null || persistence != null || scsiController != null)
                     finalHardDisk = UpdateAttachedVirtualHardDisk(finalHardDisk,
                        sizeKB, persistence, helperVM, partition, hostUserName,
                        hostPassword, guestUserName, guestPassword, toolsWaitSeconds,
                        scsiController, resizeGuestPartition);
               }
               else
               {   // Make any virtual hard disk file updates.

                  // For a detached file, a move combined with a storage format is rejected before
                  // anything is moved. A format change is only passed on for attached disks,
                  // through MoveAttachedVirtualHardDisk.
                  if (datastore != null)
                  {
                     if (storageFormat.HasValue)
                     {
                        throw new InvalidArgument("Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_TransformNotSupported",
                                        ErrorCategory.InvalidArgument,
                                        Resources.Strings.Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_TransformNotSupported,
                                        connectionId: _client.ConnectionId);
                     }
                     // The file is moved first, so the extend step below acts on the file at its
                     // new datastore.
                     finalHardDisk = MoveVirtualHardDiskFile(finalHardDisk, datastore, isRequestedAsync);
                  }

                  // Inflate or extend virtual hard disk file
                  if (sizeKB != null || persistence != null)
                  {
                     // Size can only be increaded
                     // Persitence is not allowed
                     // Guest customization is not allowed
                     if (persistence != null || sizeKB == null ||
                         sizeKB.Value < 1 || !string.IsNullOrEmpty(hostUserName))
                        throw ExceptionHelper.CreateClientSideException
                          ("Client20_VirtualDeviceServiceImpl_SetVirtualHardDisk_NotSupported",
                             ErrorCategory.InvalidArgument,
                             null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);

                     // Reached only when sizeKB holds a value of at least 1, persistence is null
                     // and no host user name is given. For example, sizeKB = 0, or any persistence
                     // value, throws NotSupported instead. The controller argument is not checked
                     // on this branch.
                     finalHardDisk = ExtendVirtualHardDiskFile(finalHardDisk, sizeKB.Value);
                  }
               }

               // Inflate to last
               if (inflate)
                  finalHardDisk = InflateVirtualHardDisk(finalHardDisk);

               // Zero out after inflate (so we don't inflate the zeroed out file)
               if (zeroOut)
                  finalHardDisk = ZeroOutVirtualHardDisk(finalHardDisk);

               // Becomes the task's result, so the caller sees the disk as it stands after the
               // last step that ran.
               return finalHardDisk;
            });
      }
      
      /// <summary>
      /// Moves a disk to another datastore inside a client-side task. It delegates to one of two
      /// helpers depending on whether the disk is attached to a VM, and passes both the storage
      /// format and the async flag on to that helper.
      /// </summary>
      public TaskInterop MoveHardDisk(HardDiskInterop hardDisk,
                                      DatastoreInterop datastore,
                                      VirtualDiskStorageFormat? storageFormat,
                                      bool isRequestedAsync)
      {
         // The connection is checked before the task is built, the same as in SetVirtualHardDisk.
         _client.ConnectivityService.TryVerifyIsConnected();

         return ClientSideTaskImpl.Run(
            null,
            null,
            (ClientSideTask a, object b) =>
            {
               HardDiskInterop finalHardDisk;

               // Make any attached (offline) virtual hard disk updates.
               if (((HardDiskImpl)hardDisk).IsAttachedToVM)
               {
                  // Attached disks go through the VM-level helper, while detached files go through
                  // the file helper in the else branch.
                  finalHardDisk = ProcessMoveAttachedHardDisk(hardDisk, datastore, storageFormat, isRequestedAsync);
               }
               else
               {
                  // Make any virtual hard disk file updates.
                  finalHardDisk = ProcessMoveHardDiskFile(hardDisk, datastore, storageFormat, isRequestedAsync);
               }

               return finalHardDisk;
            });
      }
      #endregion

      /// <summary>
      /// Copies a disk file to destinationPath and returns a client-side task that follows the
      /// server copy task, then builds a hard disk object for the new file. The steps run in order:
      /// check the source, resolve and normalize the destination, create the parent folder, choose
      /// a spec, delete an existing target if force is set, and start the copy.
      /// </summary>
      public TaskInterop CopyVirtualHardDisk(HardDiskInterop hardDisk,
                                             string destinationPath,
                                             VirtualDiskStorageFormat? destinationDiskFormat,
                                             bool force,
                                             bool isRequestedAsync)
      {
         EvteTo.Vim.VimClient vim = _client.ConnectivityService.ViNetClient;
         VirtualDiskManager virtualDiskManager = TryGetVirtualDiskManager(vim);
         // For an attached disk, the VM must be powered off, and the disk is re-read from the VM
         // so that Filename matches its current backing before the copy.
         bool isAttachedToVM = ((HardDiskImpl)hardDisk).IsAttachedToVM;

         if (isAttachedToVM)
         {
            VirtualMachineInterop vm = TryGetAssociatedVm(hardDisk);

            SharedParameterHelper.VerifyVmPowerState(vm.PowerState, Types.V1.Inventory.PowerState.PoweredOff);

            // Get the refreshed hard disk items for VM.
            hardDisk = RefreshVirtualHardDisk(vm.Uid, hardDisk);
         }

         string datastoreId;
         string hardDiskDatacenterId;
         DatastoreVMDiskFileImpl hardDiskFileInfo;

         try
         {
            // Produces the datacenter and datastore ids of the source. The datacenter id is also
            // used as the datacenter reference for every disk-manager call below.
            GetHardDiskDatastoreId(hardDisk, out hardDiskDatacenterId, out datastoreId);

            var hardDiskFileInfoList = _client.DatastoreService.GetDatastoreVMDiskFile(
               datastoreId,
               hardDisk.Filename,
               true,
               false);

            // A missing source file raises VirtualDiskNotExists, which the catch below handles
            // like any other lookup failure.
            if (hardDiskFileInfoList == null || hardDiskFileInfoList.Count == 0)
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_VirtualDiskNotExists",
                  ErrorCategory.ObjectNotFound,
                  hardDisk.Filename,
                  null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, hardDisk.Filename);
            }

            hardDiskFileInfo = hardDiskFileInfoList[0];
         }
         catch (VimException e)
         {
            // A VimException from the lookup or from the existence check is handed to
            // ErrorService, and the method then returns null instead of a task.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            return null;
         }

         string destinationDatastore;
         string destinationDatastorePath;
         try
         {
            // Only the datastore name is needed from this parse. A parse failure is rethrown as
            // InvalidDestinationPath, with the original exception kept as the inner exception.
            DatastorePathHelper.ParseDatastorePath(destinationPath, out destinationDatastore, out destinationDatastorePath);
         }
         catch (VimException e)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_CopyVirtualHardDisk_InvalidDestinationPath",
               ErrorCategory.InvalidArgument,
               destinationPath,
               e,
               typeof(ViError),
               ResourceHelper.ResourceService, null,
               destinationPath);
         }

         // The destination datastore is searched for only inside the source disk's datacenter.
         var destinationDatastoreObj = TryGetCopyHardDiskDestinationDatastore(hardDiskDatacenterId, destinationDatastore);
         // Replaces destinationPath with the full file path to copy to. The result is used for
         // folder creation, deletion, the copy itself and the final lookup.
         destinationPath = TryValidateCopyHardDiskDestinationPath(hardDisk.Filename, destinationPath, destinationDatastoreObj.Id);

         // The parent folder is created before the copy task is started.
         _client.DatastoreService.CreateParentFolder(hardDiskDatacenterId, destinationDatastoreObj.Id, destinationPath);

         VirtualDiskSpec virtualDiskSpec;
         // When IsEsxSession is false, no spec is sent, and an explicitly requested disk format is
         // rejected with StorageFormatNotSupported. Otherwise a spec with adapter type and disk
         // type is built from the source.
         if (!_client.ConnectivityService.IsEsxSession())
         {
            if (destinationDiskFormat != null)
            {
               throw ExceptionHelper.CreateClientSideException(
                     "Client20_VirtualDeviceServiceImpl_CopyVirtualHardDisk_StorageFormatNotSupported",
                     ErrorCategory.InvalidArgument,
                     null,
                     null,
                     typeof(ViError),
                     ResourceHelper.ResourceService,
                     _client.ConnectionId);
            }

            virtualDiskSpec = null;
         }
         else
         {
            virtualDiskSpec = GetCopyHardDiskSpec(hardDisk, destinationDiskFormat, hardDiskFileInfo);
         }

         DatastoreItem destinationFile;
         // With force set, an existing item at the destination is deleted first, and force is also
         // passed to the copy call itself.
         if (force)
         {
            destinationFile = _client.DatastoreService.GetDatastoreItem(destinationDatastoreObj.Id, destinationPath);
            if (destinationFile != null)
            {
               virtualDiskManager.DeleteVirtualDisk(destinationPath, InteropHelper.ConvertToMoRef(hardDiskDatacenterId));
            }
         }

         ManagedObjectReference taskMor = null;

         try
         {
            // Starts the server-side copy. Both the source and the destination are addressed
            // through the source datacenter.
            taskMor = virtualDiskManager.CopyVirtualDisk_Task(
               hardDisk.Filename,
               InteropHelper.ConvertToMoRef(hardDiskDatacenterId),
               destinationPath,
               InteropHelper.ConvertToMoRef(hardDiskDatacenterId),
               virtualDiskSpec,
               force);
         }
         catch (System.Exception e)
         {
            // Any failure starting the copy is converted into a client error under the
            // CopyVirtualHardDisk_ViError key.
            throw _client.ErrorService.
                     ConvertRawServerException("Client20_VirtualDeviceServiceImpl_CopyVirtualHardDisk_ViError", e);
         }

         // Get task wrapper so we can wait for it and then use it as job status

         string taskId = DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(taskMor));
         // Labels the wrapped server task as a copy-hard-disk task and carries the async flag into
         // its task info.
         CmdletTaskInfoProvider cmdletTaskInfoProvider = (a) => new CmdletTaskInfoImpl(
            CmdletTaskNameListViCore.COPY_VIRTUALHARDDISK, isRequestedAsync);

         // The task id is the connection id with a Task component built from the copy task
         // reference, so the server copy can be tracked as a task object.
         TaskInterop taskInterop = _client.TaskService.GetTaskById(taskId, cmdletTaskInfoProvider);

         // Client-side task which creates the destination disk
         return ClientSideTaskImpl.Run(null, taskInterop, null,
            (task, taskResult) =>
            {
               // Runs after the server task. The lambda captures the normalized destinationPath
               // and the destination datastore, and builds the returned disk from the copied file.
               string sourceDeviceFileName = destinationPath;
               return CreateHardDiskFromFile(destinationDatastoreObj.Id, sourceDeviceFileName);
            });
      }

      /// <summary>
      /// Returns a Copy HardDisk Spec.
      /// </summary>
      private static VirtualDiskSpec GetCopyHardDiskSpec(HardDisk hardDisk, VirtualDiskStorageFormat? destinationDiskFormat, DatastoreVMDiskFileImpl hardDiskFileInfo)
      {
         // Builds the disk spec used for copies in direct host sessions. The adapter type comes
         // from the source file's controller type, and the disk type comes from the requested or
         // inferred storage format.
         VirtualDiskSpec virtualDiskSpec = new VirtualDiskSpec();

         switch (hardDiskFileInfo.ControllerType)
         {
            case "VirtualLsiLogicController":
               virtualDiskSpec.AdapterType = VirtualDiskAdapterType.lsiLogic.ToString();
               break;
            case "VirtualBusLogicController":
               virtualDiskSpec.AdapterType = VirtualDiskAdapterType.busLogic.ToString();
               break;
            case "VirtualIDEController":
               virtualDiskSpec.AdapterType = VirtualDiskAdapterType.ide.ToString();
               break;
            // Any controller type not listed above, including null, falls back to lsiLogic.
            default:
               virtualDiskSpec.AdapterType = VirtualDiskAdapterType.lsiLogic.ToString();
               break;
         }

         // Precedence for the disk format is: the explicit argument first, then a flat disk's own
         // StorageFormat, then the file's Thin flag, then Thin when that flag is null.
         if (!destinationDiskFormat.HasValue)
         {
            if (hardDisk is FlatHardDisk)
            {
               destinationDiskFormat = ((FlatHardDisk)hardDisk).StorageFormat;
            }
            else
            {
               if (hardDiskFileInfo.Thin != null)
               {
                  destinationDiskFormat = hardDiskFileInfo.Thin.Value ? VirtualDiskStorageFormat.Thin : VirtualDiskStorageFormat.Thick;
               }
               else
               {
                  destinationDiskFormat = VirtualDiskStorageFormat.Thin; //default is thin
               }
            }
         }
         // The format is mapped to VirtualDiskType by member name, ignoring case. A format with no
         // matching member name makes Enum.Parse throw ArgumentException.
         virtualDiskSpec.DiskType = ((VirtualDiskType)Enum.Parse(typeof(VirtualDiskType), destinationDiskFormat.Value.ToString(), true)).ToString();

         return virtualDiskSpec;
      }

      /// <summary>
      /// Resolves the given destination path.
      /// </summary>
      private string TryValidateCopyHardDiskDestinationPath(string sourcePath, string destinationPath, string destinationDatastoreId)
      {
         // Turns the user's destination into a full file path, using the source file name when the
         // destination names only a datastore or a folder.
         string destinationDatastoreName;
         string destinationDatastorePath;

         DatastorePathHelper.ParseDatastorePath(destinationPath, out destinationDatastoreName, out destinationDatastorePath);

         string sourceDatastoreName;
         string sourceDatastorePath;

         DatastorePathHelper.ParseDatastorePath(sourcePath, out sourceDatastoreName, out sourceDatastorePath);

         string fileName = System.IO.Path.GetFileName(sourceDatastorePath);

         // When the destination has no path part, trailing slashes and spaces are trimmed and the
         // source file name is appended after a space. For example, a destination of "[ds2]" with
         // a source ending in "disk.vmdk" becomes "[ds2] disk.vmdk".
         if (String.IsNullOrEmpty(destinationDatastorePath.TrimEnd('/').TrimEnd()))
         {
            destinationPath = destinationPath.TrimEnd('/').TrimEnd() + " " + System.IO.Path.GetFileName(sourcePath);
         }
         else if (destinationPath.EndsWith("/") || destinationPath.EndsWith(@"\"))//directory
         {
            // A trailing slash or backslash is treated as a folder, and the source file name is
            // appended directly. For example, "[ds2] vms/" becomes "[ds2] vms/disk.vmdk".
            destinationPath = destinationPath + fileName;
         }
         else
         {
            // Without a trailing separator, the datastore is queried: an existing folder gets "/"
            // plus the file name appended, and anything else is treated as a file name.
            var destinationItem = _client.DatastoreService.GetDatastoreItem(destinationDatastoreId, destinationPath);

            if (destinationItem is DatastoreFolderInterop)
            {
               destinationPath += "/" + fileName;
            }
            else
            {
               // The extension comparison is case-sensitive. For example, "[ds2] copy" becomes
               // "[ds2] copy.vmdk", while "[ds2] a.VMDK" becomes "[ds2] a.VMDK.vmdk".
               if (!System.IO.Path.GetExtension(destinationPath).Equals(".vmdk"))
               {
                  destinationPath += ".vmdk";
               }
            }
         }

         // check if we are overwritting the source. If we are throw an exception.
         if (destinationPath.Equals(sourcePath, StringComparison.OrdinalIgnoreCase))
         {
            // The check runs on the normalized path and ignores case, so "[DS1] Disk.vmdk" still
            // matches a source of "[ds1] disk.vmdk".
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_CopyVirtualHardDisk_DestinationPathIsSource",
               ErrorCategory.InvalidArgument,
               null, null, typeof(ViError), ResourceHelper.ResourceService, null);
         }

         return destinationPath;
      }

      /// <summary>
      /// Gets hard disk destination datastore.
      /// </summary>
      private Types.V1.DatastoreManagement.Datastore TryGetCopyHardDiskDestinationDatastore(string datacenterId, string destinationDatastoreName)
      {
         // Searches the datastores of the given datacenter by name, so a destination in another
         // datacenter is not found.
         var destinationDatastores = _client.StorageService.GetDatastoreOfViObject(
            datacenterId,
            DatacenterImpl.ClassInfo.TypeName,
            datacenterId,
            destinationDatastoreName);

         // Zero matches and more than one match both throw InvalidDestinationPath, with the
         // datastore name as the message argument.
         if (destinationDatastores.Count != 1)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_CopyVirtualHardDisk_InvalidDestinationPath",
               ErrorCategory.InvalidArgument,
               null, null, typeof(ViError), ResourceHelper.ResourceService,
               null,
               destinationDatastoreName);
         }

         var destinationDatastoreObj = destinationDatastores[0];
         return destinationDatastoreObj;
      }

      #region VirtualDevice Specific Methods

      /// <summary>
      /// Inflates the disk file through the disk manager in a single synchronous call, not a server
      /// task. It then re-reads the disk: from the VM when the disk is attached, or from the file
      /// otherwise.
      /// </summary>
      private HardDiskInterop InflateVirtualHardDisk(HardDiskInterop hardDisk)
      {
         EvteTo.Vim.VimClient vim = _client.ConnectivityService.ViNetClient;
         VirtualDiskManager virtualDiskManager = TryGetVirtualDiskManager(vim);
         bool isAttachedToVm = ((HardDiskImpl)hardDisk).IsAttachedToVM;

         VirtualMachineInterop vm = null;

         if (isAttachedToVm)
         {
            // An attached disk's VM must be powered off before inflating. A detached file skips
            // this check.
            vm = TryGetAssociatedVm(hardDisk);

            SharedParameterHelper.VerifyVmPowerState(vm.PowerState, Types.V1.Inventory.PowerState.PoweredOff);
         }

         string datastoreId;
         string hardDiskDatacenterId;

         // Supplies the datacenter id used as the file's datacenter reference, and the datastore
         // id used to re-read a detached file afterwards.
         GetHardDiskDatastoreId(hardDisk, out hardDiskDatacenterId, out datastoreId);

         // Inflate
         try
         {
            // Any server failure is converted into a client error under the
            // InflateVirtualHardDisk_ViError key.
            virtualDiskManager.InflateVirtualDisk(hardDisk.Filename, InteropHelper.ConvertToMoRef(hardDiskDatacenterId));
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.
                     ConvertRawServerException("Client20_VirtualDeviceServiceImpl_InflateVirtualHardDisk_ViError", e);
         }

         // Return the newly attached hard disk
         HardDiskInterop hda;
         // vm is set only when the disk is attached, so only that branch uses vm.Uid.
         if (isAttachedToVm)
         {
            hda = RefreshVirtualHardDisk(vm.Uid, hardDisk);
         }
         else
            hda = CreateHardDiskFromFile(datastoreId, hardDisk.Filename);

         return hda;
      }

      /// <summary>
      /// Zero-fills the disk file in the same way that InflateVirtualHardDisk inflates it:
      /// power-off check for an attached disk, a synchronous disk-manager call, then a re-read from
      /// the VM or from the file. SetVirtualHardDisk calls it after inflate, so an inflated disk is
      /// zeroed rather than inflated after zeroing.
      /// </summary>
      private HardDiskInterop ZeroOutVirtualHardDisk(HardDiskInterop hardDisk)
      {
         VirtualDiskManager virtualDiskManager = TryGetVirtualDiskManager(_client.ConnectivityService.ViNetClient);
         bool isAttachedToVm = ((HardDiskImpl)hardDisk).IsAttachedToVM;

         VirtualMachineInterop vm = null;

         if (isAttachedToVm)
         {
            vm = TryGetAssociatedVm(hardDisk);

            SharedParameterHelper.VerifyVmPowerState(vm.PowerState, Types.V1.Inventory.PowerState.PoweredOff);
         }

         string datastoreId;
         string hardDiskDatacenterId;

         GetHardDiskDatastoreId(hardDisk, out hardDiskDatacenterId, out datastoreId);

         // Zero out
         try
         {
            // Any server failure is converted into a client error under the
            // ZeroOutVirtualHardDisk_ViError key.
            virtualDiskManager.ZeroFillVirtualDisk(hardDisk.Filename, InteropHelper.ConvertToMoRef(hardDiskDatacenterId));
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.
                     ConvertRawServerException("Client20_VirtualDeviceServiceImpl_ZeroOutVirtualHardDisk_ViError", e);
         }

         // Return the newly attached hard disk
         HardDiskInterop hda;
         // The same choice as in inflate: refresh from the VM's devices when the disk is attached,
         // otherwise rebuild from the datastore file.
         if (isAttachedToVm)
         {
            hda = RefreshVirtualHardDisk(vm.Uid, hardDisk);
         }
         else
            hda = CreateHardDiskFromFile(datastoreId, hardDisk.Filename);

         return hda;
      }

      /// <summary>
      /// Extends a disk file to sizeKB through the disk manager. It is called from the
      /// detached-file branch of SetVirtualHardDisk, so it does no VM or power-state check and
      /// always re-reads the disk from the datastore file.
      /// </summary>
      private HardDiskInterop ExtendVirtualHardDiskFile(HardDiskInterop hardDisk, long sizeKB)
      {
         VirtualDiskManager virtualDiskManager = TryGetVirtualDiskManager(_client.ConnectivityService.ViNetClient);
        
         string datastoreId;
         string hardDiskDatacenterId;

         GetHardDiskDatastoreId(hardDisk, out hardDiskDatacenterId, out datastoreId);

         try
         {
            // sizeKB is the new total size in kilobytes, passed straight through. The value has
            // already been checked to be at least 1 by the caller.
            virtualDiskManager.ExtendVirtualDisk(hardDisk.Filename,
                                            InteropHelper.ConvertToMoRef(hardDiskDatacenterId),
                                            sizeKB,
                                            null);
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.
                     ConvertRawServerException("Client20_VirtualDeviceServiceImpl_ExtendVirtualHardDiskFile_ViError", e);
         }

         // Built from the file on its current datastore, so the result reflects the new capacity.
         return CreateHardDiskFromFile(datastoreId, hardDisk.Filename);
      }

      #endregion
   }

}
