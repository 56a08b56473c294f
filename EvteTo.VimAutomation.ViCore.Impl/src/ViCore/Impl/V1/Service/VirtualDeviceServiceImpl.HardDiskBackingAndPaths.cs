/*
 * Moves virtual hard disks between datastores and supplies the helpers around that move:
 * relocate-spec building, storage-format-to-backing mapping, datastore path parsing and escaping,
 * and validation of persistence and template state. An attached disk is moved by sending a VM
 * relocate request whose single disk locator names the target datastore. The request carries
 * either a replacement backing or a transform value, depending on the API version check. The
 * method then waits on the server task and re-reads the disk so the caller gets its new location.
 * Unattached disks with no storage format go to MoveVirtualHardDiskFile instead. The shared
 * _client connection supplies every service, view and connection id used here.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Impl.Resources;
   using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
   using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

   /// <summary>
   /// Implementation class for VirtualDevice operations.
   /// </summary>
   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      #region Common logic

      /// <summary>
      /// Moves a virtual disk that is already attached to VM.
      /// </summary>
      private HardDiskInterop MoveAttachedVirtualHardDisk(HardDiskInterop disk, 
                                                          DatastoreInterop datastore,
                                                          VirtualDiskStorageFormat? storageFormat, 
                                                          bool isRequestedAsync)
      {
         // The lookup result is discarded; the call only proves the datastore id resolves. Any
         // exception from it becomes the invalid-datastore client error.
         try
         {
            _client.MoService.GetMoById(datastore.Id);
         }
         catch
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_IvalidDatastore",
               ErrorCategory.InvalidArgument,
               null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // The provider only holds a factory for the task info, so the move-task name, async flag
         // and disk id are attached when the task is looked up below.
         var taskAdvisor = new CmdletTaskInfoProvider((taskId) =>
            new VirtualDeviceSetterTaskInfoImpl(CmdletTaskNameListViCore.MOVE_VIRTUALHARDDISK, isRequestedAsync, disk.Id,
                                               typeof(HardDiskInterop)));

         // Create relocate spec.
         VirtualMachineRelocateSpec spec = new VirtualMachineRelocateSpec();

         // Create relocate spec for relocating hard disk.
         spec.Disk = new VirtualMachineRelocateSpecDiskLocator[1];

         // Create spec for relocating disk.
         spec.Disk[0] = new VirtualMachineRelocateSpecDiskLocator();

         // Update relocating spec with new datastore.
         spec.Disk[0].Datastore = InteropHelper.ConvertToMoRef(datastore.Id);

         // Update relocating spec with disk key.
         spec.Disk[0].DiskId = ((HardDiskImpl) disk).Key;

         // Check if -StorageFormat parameter is specified.
         if (storageFormat != null)
         {
            // Newer APIs express thin or eager-zeroed conversion through a replacement flat
            // backing; older ones use the spec-level Transform value.
            if (_client.ConnectivityService.IsApiVersionSupported(5))
            {
               // In API55 +, the transformation is specified with backing info instead of a flag.
               var flatDiskInfo = SelectDiskBackingInfo(disk, storageFormat);
               spec.Disk[0].DiskBackingInfo = flatDiskInfo;
            }
            else
            {
               // Specify StorageFormat converted to HardDisk.Transformation
               switch (storageFormat)
               {
                  // Only Thin and Thick map to a transform. Thick2GB, EagerZeroedThick and any
                  // other value fall through to the invalid-storage-format error, so the older
                  // path supports just these two.
                  case VirtualDiskStorageFormat.Thin:
                     spec.Transform = VirtualMachineRelocateTransformation.sparse;
                     break;
                  case VirtualDiskStorageFormat.Thick:
                     spec.Transform = VirtualMachineRelocateTransformation.flat;
                     break;
                  case VirtualDiskStorageFormat.Thick2GB:
                  default:
                     throw new Types.V1.ErrorHandling.InvalidArgument("Client20_VirtualDeviceServiceImpl_MoveAttachedVirtualHardDisk_IvalidStorageFormat",
                             ErrorCategory.InvalidArgument,
                             Strings.Client20_VirtualDeviceServiceImpl_MoveAttachedVirtualHardDisk_IvalidStorageFormat,
                             VimExceptionSeverity.NonRecoverable,
                             null, null, null, _client.ConnectionId, null, null, null, null, null);
                }
            }
         }

         // disk.ParentId is treated as the VM's managed object reference, so the disk must be
         // attached to a VM.
         var vmMo = new VirtualMachine(_client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(disk.ParentId));

         // Relocating the VM with only a disk locator moves just that disk; the VM's own placement
         // is left out of the spec.
         var taskRef = vmMo.RelocateVM_Task(spec, null);
         // The task is addressed by a distinguished name built from the connection id, the "Task"
         // type and the server task reference's string id.
         var name = DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(taskRef));

         // The task comes back wrapped through taskAdvisor, so it reports as the hard-disk move
         // task for this disk.
         var task = _client.TaskService.GetTaskById(name, taskAdvisor);

         // Inside the terminating scope, errors reported while waiting stop the operation rather
         // than being collected, so the refresh below only runs after the task succeeds.
         using (ErrorCallbackScope.CreateTerminatingScope())
         {
            _client.TaskService.WaitForTask(task, ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
         }

         var vm = TryGetAssociatedVm(disk);
         // The cached disk object still holds the old file name and backing, so the disk is
         // re-read through the VM to return its post-move state.
         return RefreshVirtualHardDisk(vm.Uid, disk);
      }

      /// <summary>
      /// Create relocate spec with the given backing info and the new location.
      /// </summary>
      internal static void CreateRelocateSpecWithBackingInfo(ManagedObjectReference datastoreRef, 
                                                          VirtualDiskStorageFormat? diskStorageFormat, 
                                                          VirtualMachineRelocateSpec spec,
                                                          List<VirtualDisk> hardDisks)
      {
         // One locator per disk, all pointing at the same datastore. An empty list produces an
         // empty locator array.
         spec.Disk = new VirtualMachineRelocateSpecDiskLocator[hardDisks.Count];
         for (var i = 0; i < hardDisks.Count; i++)
         {
            spec.Disk[i] = new VirtualMachineRelocateSpecDiskLocator();
            spec.Disk[i].Datastore = datastoreRef;
            spec.Disk[i].DiskId = hardDisks[i].Key;
            // The disk's existing backing is reused, and only its provisioning flags are changed
            // below. The cast assumes flat version 2 backings, which is the only kind
            // GetVirtualDisks returns.
            spec.Disk[i].DiskBackingInfo = hardDisks[i].Backing;

            bool isEagerZeroed;
            bool isThin;
            // diskStorageFormat must be non-null here, because reading .Value on an empty nullable
            // throws InvalidOperationException.
            SelectBackingInfoStorage(diskStorageFormat, out isEagerZeroed, out isThin);
            ((VirtualDiskFlatVer2BackingInfo) spec.Disk[i].DiskBackingInfo).EagerlyScrub = isEagerZeroed;
            ((VirtualDiskFlatVer2BackingInfo)spec.Disk[i].DiskBackingInfo).ThinProvisioned = isThin;
         }
      }

      /// <summary>
      /// Builds a fresh flat backing for the attached-disk move. It keeps the disk's file name and
      /// its mode derived from the persistence policy, and sets the provisioning flags from the
      /// requested format.
      /// </summary>
      private static VirtualDiskFlatVer2BackingInfo SelectDiskBackingInfo(HardDiskInterop disk, 
                                                                          VirtualDiskStorageFormat? storageFormat)
      {
         // Same flag mapping as the multi-disk spec builder, so both paths turn a format into
         // backing flags the same way.
         bool isEagerZeroed;
         bool isThin;
         SelectBackingInfoStorage(storageFormat, out isEagerZeroed, out isThin);

         var flatDiskInfo = new VirtualDiskFlatVer2BackingInfo();
         flatDiskInfo.DiskMode = ConvertPersistencePolicyToDiskMode(disk.Persistence);
         flatDiskInfo.FileName = disk.Filename;
         flatDiskInfo.EagerlyScrub = isEagerZeroed;
         flatDiskInfo.ThinProvisioned = isThin;

         return flatDiskInfo;
      }

      /// <summary>
      /// Maps a storage format to the two backing flags. Thin gives (false, true), EagerZeroedThick
      /// gives (true, false), and Thick or Thick2GB give (false, false). The argument must have a
      /// value.
      /// </summary>
      private static void SelectBackingInfoStorage(VirtualDiskStorageFormat? diskStorageFormat,
                                                    out bool isEagerZeroed, out bool isThin)
      {
         isEagerZeroed = diskStorageFormat.Value == VirtualDiskStorageFormat.EagerZeroedThick;
         isThin = diskStorageFormat.Value == VirtualDiskStorageFormat.Thin;
      }

      /// <summary>
      /// Scans retrieved property contents for any property holding a device array. It keeps only
      /// virtual disks with flat version 2 backing, in retrieval order.
      /// </summary>
      internal static List<VirtualDisk> GetVirtualDisks(ObjectContent[] vmContent)
      {
         var virtualDisks = new List<VirtualDisk>();
         foreach (var oc in vmContent)
         {
            // Objects without properties are skipped, so missing or empty property sets yield no
            // disks rather than an error.
            if (oc.PropSet != null && oc.PropSet.Length > 0)
            {
               foreach (var ps in oc.PropSet)
               {
                  if (ps.Val is EvteTo.Vim.VirtualDevice[])
                  {
                     var devices = (EvteTo.Vim.VirtualDevice[]) ps.Val;
                     foreach (var dev in devices)
                     {
                        // Disks with other backing types, such as raw mappings or sparse disks,
                        // are left out, which keeps the later cast to the flat backing valid.
                        if (dev is VirtualDisk && dev.Backing is VirtualDiskFlatVer2BackingInfo)
                        {
                           virtualDisks.Add((VirtualDisk) dev);
                        }
                     }
                  }
               }
            }
         }

         return virtualDisks;
      }

      #endregion Common logic

      #region GetVirtualDisk variants

      /// <summary>
      /// Returns the set of virtual disks which are identified by the given disk files.
      /// </summary>
      /// <param name="vmDiskList">collection of VM disk
      /// <see cref="DatastoreVMDiskFileImpl"/> file</param>
      /// <returns>Returns the set of virtual disks which are identified by the given disk files</returns>
      private List<HardDiskInterop> CreateVirtualHardDiskFromVmDiskFile(params DatastoreVMDiskFileImpl[] vmDiskList)
      {
         // A null params array yields an empty list rather than null.
         var hardDisks = new List<HardDiskInterop>();

         if (vmDiskList != null)
         {
            foreach (var vmDisk in vmDiskList)
            {
               hardDisks.Add(CreateVirtualHardDiskFromVmDiskFile(vmDisk));
            }
         }

         return hardDisks;
      }

      /// <summary>
      /// Builds a disk object from file information alone. No VM attachment is known, so
      /// persistence is always Unknown and a null capacity becomes 0.
      /// </summary>
      private HardDiskInterop CreateVirtualHardDiskFromVmDiskFile(DatastoreVMDiskFileImpl vmDisk)
      {
         // Only flat disks get a storage format. Every other disk type becomes a plain
         // HardDiskImpl.
         if (vmDisk.DiskType == DiskType.Flat)
         {
            var storageFormat = VirtualDiskStorageFormat.Thick;
            // Thin wins over extent count. For example, Thin null with 3 extents gives Thick2GB,
            // while Thin true with 3 extents gives Thin.
            if (vmDisk.Thin != null && vmDisk.Thin.Value)
            {
               storageFormat = VirtualDiskStorageFormat.Thin;
            }
            else if (vmDisk.DiskExtents != null && vmDisk.DiskExtents.Length > 1)
            {
               storageFormat = VirtualDiskStorageFormat.Thick2GB;
            }

            // The datastore full path is passed in two argument positions, both for the disk's
            // identity and for its file location.
            return new FlatHardDiskImpl(vmDisk.DatastoreFullPath, vmDisk.Name, vmDisk.DatastoreId, 
                  PersistencePolicy.Unknown, vmDisk.DiskType, 
                  vmDisk.DatastoreFullPath, vmDisk.CapacityKb ?? 0, storageFormat, _client);
         }
         else
         {
            return new HardDiskImpl(vmDisk.DatastoreFullPath, vmDisk.Name, vmDisk.DatastoreId,
               PersistencePolicy.Unknown, vmDisk.DiskType, vmDisk.DatastoreFullPath, vmDisk.CapacityKb ?? 0, _client);
         }
      }
      #endregion

      #region MoveVirtualHardDisk variants

      /// <summary>
      /// Returns true only when the path starts with the datastore's bracketed name, compared
      /// ignoring case, and contains no wildcard characters.
      /// </summary>
      private static bool IsDatastoreRegularPath(DatastoreInterop datastore, string path)
      {
         var result = path.StartsWith(string.Format("[{0}]", datastore.Name), StringComparison.OrdinalIgnoreCase);
         return (result) && DatastorePathContainsWildcads(path, result);
      }

      /// <summary>
      /// The incoming result argument is overwritten. The return value is true when the escaped
      /// path has no wildcard characters, which is the opposite of what the name suggests.
      /// </summary>
      private static bool DatastorePathContainsWildcads(string path, bool result)
      {
         // Backtick is the PowerShell wildcard escape character. Escaping the brackets stops the
         // datastore prefix "[name]" from counting as a character-class wildcard.
         var tempPath = path.Replace("[", "`[");
         tempPath = tempPath.Replace("]", "`]");
         result = !System.Management.Automation.WildcardPattern.ContainsWildcardCharacters(tempPath);
         return result;
      }

      /// <summary>
      /// A null sequence returns null, not an empty array. Each element is escaped in its original
      /// order.
      /// </summary>
      private static string[] EscapeDatastorePath(IEnumerable<string> datastorePath)
      {
         string[] path = null;

         if (datastorePath != null)
         {
            var tempList = new List<string>();
            foreach (var s in datastorePath)
            {
               tempList.Add(EscapeDatastorePath(s));
            }
            path = tempList.ToArray();
         }

         return path;
      }

      private static string EscapeDatastorePath(string datastorePath)
      {
         // Null and empty strings pass through unchanged. For example, "[ds] a.vmdk" becomes
         // "`[ds`] a.vmdk".
         var path = string.IsNullOrEmpty(datastorePath) ? datastorePath : datastorePath.Replace("[", "`[").Replace("]", "`]");
         return path;
      }


      /// <summary>
      /// For an attached disk, the datastore comes from the file name's bracketed datastore, looked
      /// up within the VM's single datacenter. For a detached disk, the parent itself is the
      /// datastore.
      /// </summary>
      private void GetHardDiskDatastoreId(HardDiskInterop hardDisk, out string sourceDatacenterId, out string datastoreId)
      {
         datastoreId = null;

         if (((HardDiskImpl) hardDisk).IsAttachedToVM)
         {
            var datacenters = _client.InventoryService.GetDatacenterByVm(hardDisk.ParentId);
            // Exactly one datacenter with a non-null reference is required; zero or several
            // results raise the object-not-found error naming the VM.
            if (datacenters == null || datacenters.Length != 1 || datacenters[0].Obj == null)
            {
               throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_GetHardDiskDatastoreId_FailedToGetDatacenter",
                     ErrorCategory.ObjectNotFound, null, null,
                     typeof(ViError),
                     ResourceHelper.ResourceService, _client.ConnectionId, hardDisk.ParentId);
            }

            sourceDatacenterId = InteropHelper.ConvertToStringId(datacenters[0].Obj);
            // The lookup is scoped to that datacenter because datastore names are resolved by name
            // only.
            var datastore = GetDatastoreFromDatastorePath(hardDisk.Filename, sourceDatacenterId);
            datastoreId = datastore.Id;
         }
         else
         {
            datastoreId = hardDisk.ParentId;
            // A detached disk's ParentId is the datastore id, so the datacenter is asked of the
            // datastore service.
            sourceDatacenterId = _client.DatastoreService.GetDatacenter(hardDisk.ParentId).Id;
         }
      }

      /// <summary>
      /// Parses a "[name] file" path and returns the first datastore with that name in the
      /// datacenter, or null when none matches.
      /// </summary>
      private Types.V1.DatastoreManagement.Datastore GetDatastoreFromDatastorePath(string datastorePath, string datacenterId)
      {
         Types.V1.DatastoreManagement.Datastore datastore = null;
         var datastoreName = string.Empty;
         var filename = string.Empty;
         // Only the datastore name is used; the parsed file part is ignored.
         DatastorePathHelper.ParseDatastorePath(datastorePath, out datastoreName, out filename);

         var datastores = _client.StorageService.GetDatastoreOfViObject(datacenterId, DatacenterImpl.ClassInfo.TypeName, datacenterId, datastoreName);
         if (datastores.Count > 0)
         {
            datastore = datastores[0];
         }
         return datastore;
      }

      #endregion

      #region Obsolete code

      /// <summary>
      /// Fails with a resource-unavailable error when the connected server's service content has no
      /// virtual disk manager reference; otherwise wraps that reference for calls.
      /// </summary>
      private VirtualDiskManager TryGetVirtualDiskManager(EvteTo.Vim.VimClient vimClient)
      {
         // Ensure that vDisk-Manager is known by the host at the remote end.
         if (vimClient.ServiceContent.VirtualDiskManager == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryGetVirtualDiskManager_VirtualDiskManagerNotFound",
                  ErrorCategory.ResourceUnavailable, null, null,
                  typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         return new VirtualDiskManager(vimClient, vimClient.ServiceContent.VirtualDiskManager);
      }

      private void TryValidatePersistencePolicySupportForVm(string vmId,
                                                            PersistencePolicy persistencePolicy)
      {
         // Only NonPersistent and Undoable policies are checked; all other policies return without
         // any server calls.
         if (persistencePolicy == PersistencePolicy.NonPersistent ||
             persistencePolicy == PersistencePolicy.Undoable)
         {
            // Validate host API version for this persistence policy
            var vm = _client.MoService.GetViNetView<VirtualMachine>(vmId, new string[]
            {
               "name",
               "runtime.host"
            });

            // The host is found through the VM's runtime.host, and only its name and product API
            // version are fetched for the check and the error message.
            var host = _client.MoService.GetViNetView<HostSystem>(InteropHelper.ConvertToStringId(vm.Runtime.Host), new string[]
            {
               "name",
               "config.product.apiVersion"
            });

            var hostName = host.Name;
            var apiVersion = host.Config.Product.ApiVersion;

            // The error is raised when this version check returns true for the host's reported API
            // version string.
            if (ConnectivityServiceImpl.IsApiVersionSupported(
                  2,
                  new int? (5),
                  new int? (0),
                  apiVersion))
            {
               throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_ValidatePersistencePolicySupportForVm_Unsupported",
                     ErrorCategory.InvalidArgument, persistencePolicy, null,
                     typeof(VimException), ResourceHelper.ResourceService, null,
                     Enum.GetName(typeof(PersistencePolicy), persistencePolicy), hostName, vm.Name);
            }
         }
      }

      /// <summary>
      /// Static checks on the disk alone, with no server calls. A raw physical disk may not become
      /// Persistent, and an IndependentNonPersistent disk may not become NonPersistent or Undoable.
      /// </summary>
      private static void TryValidateHardDiskPersistenceTransition(HardDiskInterop hardDisk,
                                                                   PersistencePolicy targetPersistence)
      {
         // PersistencePolicy.Persistent is not valid for raw disks
         if (hardDisk.DiskType == DiskType.RawPhysical &&
             targetPersistence == PersistencePolicy.Persistent)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryValidateHardDiskPersistenceTransition_InvalidRawDiskPersistence",
                  ErrorCategory.InvalidArgument, hardDisk.Persistence, null,
                  typeof(VimException), ResourceHelper.ResourceService, null,
                  targetPersistence, hardDisk.DiskType);
         }

         // Example: a disk with IndependentNonPersistent persistence and a target of Undoable
         // makes this false, raising the conflicting-persistence error; the same disk going to
         // Persistent passes.
         var isValidDiskTransition = !(hardDisk.Persistence == PersistencePolicy.IndependentNonPersistent
                                    && (targetPersistence == PersistencePolicy.NonPersistent
                                     || targetPersistence == PersistencePolicy.Undoable));
         if (!isValidDiskTransition)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryValidateHardDiskPersistenceTransition_ConflictingPersistence",
                  ErrorCategory.InvalidOperation, hardDisk.Persistence, null,
                  typeof(VimException), ResourceHelper.ResourceService, null,
                  hardDisk.Persistence, targetPersistence);
         }
      }

      /// <summary>
      /// Moving a disk file on its own cannot change its format, so any storage format value is
      /// rejected before the move starts.
      /// </summary>
      private HardDiskInterop ProcessMoveHardDiskFile(HardDiskInterop hardDisk, DatastoreInterop datastore, VirtualDiskStorageFormat? storageFormat, bool isRequestedAsync)
      {
         if (storageFormat != null)
         {
            throw new Types.V1.ErrorHandling.InvalidArgument("Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_TransformNotSupported",
                    ErrorCategory.InvalidArgument,
                    Strings.Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_TransformNotSupported,
                    VimExceptionSeverity.NonRecoverable,
                    null, null, null, _client.ConnectionId, null, null, null, null, null);
         }

         return MoveVirtualHardDiskFile(hardDisk, datastore, isRequestedAsync);
      }

      /// <summary>
      /// The VM view is fetched only when the parent reference's type is a virtual machine. Any
      /// other parent leaves vm null, which the validation below rejects.
      /// </summary>
      private HardDiskInterop ProcessMoveAttachedHardDisk(HardDiskInterop hardDisk, DatastoreInterop datastore, VirtualDiskStorageFormat? storageFormat, bool isRequestedAsync)
      {
         VirtualMachine vm = null;
         var vmType = InteropHelper.ConvertToMoRef(hardDisk.ParentId).Type;
         if (vmType.Equals(VirtualMachineImpl.ClassInfo.TypeName))
         {
            // Only config.template is requested, which is the sole property the validation reads.
            vm = _client.MoService.GetViNetView<VirtualMachine>(hardDisk.ParentId, new[] { "config.template" });
         }

         ValidateHardDiskUpdateSupport(vm);
         return MoveAttachedVirtualHardDisk(hardDisk, datastore, storageFormat, isRequestedAsync);
      }

      /// <summary>
      /// Validate if hard disk can be moved
      /// </summary>
      /// <param name="vmView">View of the VM containing the disk</param>
      private void ValidateHardDiskUpdateSupport(VirtualMachine vmView)
      {
         // A null view means the disk's parent is not a VM, so there is nothing to relocate.
         if (vmView == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_SetVirtualHardDisk_InvalidOperation_VM",
                  ErrorCategory.InvalidOperation, null, null,
                  typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // Templates cannot be relocated this way, so the move is refused before any spec is
         // built.
         if (vmView.Config.Template)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_SetVirtualHardDisk_InvalidOperation_Template",
                  ErrorCategory.InvalidOperation, null, null,
                  typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }
      }

      /// <summary>
      /// Regets and returns the given disk from the PowerCLI cache in the underlying store.
      /// </summary>
      /// <param name="vmUid">Uid of the virtual machine to which disk is attached</param>
      /// <param name="disk">The virtual disk representing by a powercli obj model </param>
      private HardDiskInterop RefreshVirtualHardDisk(string vmUid, HardDiskInterop disk)
      {
         // The disk is queried by both VM uid and disk id, so only that one disk on that VM is
         // returned.
         var vms = new[] { vmUid };

         var updatedDisks = CommonUtil.CollectStreamToList<HardDiskInterop>(
            GetVirtualHardDisk(vms, null, new[] { disk.Id }, null, null, null, null, null));

         // An empty result means the disk could not be found after the operation, so the
         // not-exists error names its previous file name.
         if (updatedDisks == null || updatedDisks.Count == 0)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_MoveVirtualHardDisk_VirtualDiskNotExists",
                  ErrorCategory.ObjectNotFound, disk.Filename, null,
                  typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                  disk.Filename);
         }

         // If more than one disk comes back, the first is returned.
         return updatedDisks[0];
      }
      #endregion
   }
}
