/*
 * Moves a virtual machine or template to another folder, resource pool, vApp, host, cluster or
 * storage resource. Each public move method compares where the object sits now with the requested
 * destination and picks the calls to make. These are a server folder move, a direct resource pool
 * move, a relocate task, or a Storage DRS recommendation when the target is a datastore cluster.
 * Server tasks are wrapped in client-side tasks whose final result is the moved object, read again
 * by id. CheckMoveVmParameters and ValidateMoveVmAdvancedOptions check arguments on their own. The
 * only shared state is the client given to the constructor.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
using DrsAutomationLevel = EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel;
using HardDisk = EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.HardDisk;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VirtualDisk = EvteTo.Vim.VirtualDisk;
using VirtualDiskStorageFormat = EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.VirtualDiskStorageFormat;
using VirtualMachine = EvteTo.Vim.VirtualMachine;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service.Vm
{
   /// <summary>
   /// Keeps no state besides the client passed at construction; every method reads the server
   /// afresh through it.
   /// </summary>
   internal class VmRelocationHelper
   {
      /// <summary>
      /// Every server call, property query, task lookup, cache reset and error conversion in this
      /// class goes through this client.
      /// </summary>
      private readonly VimClient _client;
      public VmRelocationHelper(VimClient client)
      {
         _client = client;
      }

      /// <summary>
      /// Starts a server relocation and returns it as a task whose result is the moved object. A
      /// datastore target is used as given. A datastore cluster leaves the spec's datastore empty
      /// so Storage DRS can choose one. With no storage target, a VM that is not powered on gets a
      /// datastore picked by SelectTargetDatastoreForColdMigration, while a powered-on VM keeps the
      /// spec's datastore null.
      /// </summary>
      public TaskInterop RelocateVm(VIObjectInterop objectToMove, VMHostInterop host,
         StorageResourceInterop storageResource, VIContainerInterop pool,
         VirtualDiskStorageFormat? diskStorageFormat,
         CmdletTaskName cmdletTaskName, bool isRequestedAsync, List < AdvancedOption> advancedOptions)
      {
         Vim.ManagedObjectReference[] vmDatastoreIdList;
         PowerState vmPowerState;
         List < Vim.VirtualDisk > hardDisks;
         // One property query returns the VM's datastores, power state and disks; the disks feed
         // per-disk backing info when a format is requested.
         GetVmExtendedInfo(objectToMove, out vmDatastoreIdList, out vmPowerState, out hardDisks);

         //Select target datastore for cold migration, if datastore select is not specified
         Vim.ManagedObjectReference targetDsIdRef = null;
         // A datastore cluster must not get a concrete datastore here, because Storage DRS fills
         // in placement later.
         if (!(storageResource is DatastoreClusterInterop))
         {
            if (storageResource is DatastoreInterop)
            {
               targetDsIdRef = InteropHelper.ConvertToMoRef(storageResource.Id);
            }

            // The cold-migration choice only runs when no explicit datastore was found; an
            // explicit datastore always wins over the computed one.
            if (vmPowerState != PowerState.PoweredOn && targetDsIdRef == null)
            {
               targetDsIdRef = SelectTargetDatastoreForColdMigration(host, vmDatastoreIdList);
            }
         }

         Vim.VirtualMachineRelocateSpec relocateSpec =
            CreateVirtualMachineRelocateSpec(host, pool, diskStorageFormat,targetDsIdRef, hardDisks);

         Vim.ManagedObjectReference relocateTask;
         try
         {
            // Relocate the VM
            VirtualMachine vimVm =
               new VirtualMachine(_client.ConnectivityService.ViNetClient,
                  InteropHelper.ConvertToMoRef(objectToMove.Id));

            if (storageResource is DatastoreClusterInterop)
            {
               // Loads the VM's view data so that RelocateVmThroughSdrs can read its Name and
               // Config when building the pod selection spec.
               vimVm.UpdateViewData();
               relocateTask = RelocateVmThroughSdrs(vimVm, relocateSpec, (DatastoreClusterInterop) storageResource, advancedOptions);
            }
            else
            {
               relocateTask = vimVm.RelocateVM_Task(relocateSpec, null);
            }

            // Runs when the server task completes: the task's result becomes the moved object,
            // fetched again by its id rather than taken from the task info.
            ResultConvertingCmdletTaskInfoImpl.ResultConverter resultConverter =
               (task, info) => 
                  _client.MoService.GetMoById(objectToMove.Id);

            CmdletTaskInfo taskInfo =
               new ResultConvertingCmdletTaskInfoImpl(cmdletTaskName, isRequestedAsync, resultConverter);

            // The server task reference is turned into a uid of type "Task" so the task service
            // can hand back a task object carrying the converter above.
            return _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(relocateTask, "Task"), taskInfo);
         }
         catch (Exception error)
         {
            // Only failures from inside the try are converted here; errors from GetVmExtendedInfo
            // or building the spec above propagate as they were raised.
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_RelocateVM_ViError", error);
         }
      }

      /// <summary>
      /// Builds the relocate spec. A null host or pool leaves that field unset, and the datastore
      /// is whatever RelocateVm chose, possibly null. Disk format handling depends on the server's
      /// API version.
      /// </summary>
      private Vim.VirtualMachineRelocateSpec CreateVirtualMachineRelocateSpec(VMHostInterop host, VIContainerInterop pool, 
         VirtualDiskStorageFormat? diskStorageFormat, Vim.ManagedObjectReference datastoreRef, List<Vim.VirtualDisk> hardDisks)
      {                        
         Vim.VirtualMachineRelocateSpec relocateSpec = new Vim.VirtualMachineRelocateSpec
         {
            Host = host != null ? InteropHelper.ConvertToMoRef(host.Id) : null,
            Pool = pool != null ? InteropHelper.ConvertToMoRef(pool.Id) : null,
            Datastore = datastoreRef
         };
         
         // if destination VApp - the type has to be ResourcePool.
         if (relocateSpec.Pool != null && pool is VApp)  
         {
             // This rewrites the type on the reference created just above for this spec, so the
             // caller's pool object is untouched.
             relocateSpec.Pool.Type = ResourcePoolImpl.ClassInfo.TypeName;
         }
         
         //If disk storage format is specified, set a relocation spec backing info if is needed
         if (diskStorageFormat != null)
         {
            // On API 4.1 or later the format is set per disk through backing info on the target
            // datastore; older servers only get the coarse Transform field below.
            if (_client.ConnectivityService.IsApiVersionSupported(ApiVersion.vSphere4_1_0))
            {
               VirtualDeviceServiceImpl.CreateRelocateSpecWithBackingInfo(datastoreRef, diskStorageFormat, 
                  relocateSpec, hardDisks);
            }
            else
            {
               // Value is safe here because the null case was excluded by the enclosing check.
               relocateSpec.Transform = GetVirtualMachineRelocateTransformation(diskStorageFormat.Value);
            }
         }
         
         return relocateSpec;
      }

      /// <summary>
      /// Asks the StorageResourceManager to recommend datastores for a relocate placement in the
      /// given datastore cluster, then applies the first recommendation and returns the resulting
      /// task reference. The relocate spec built by the caller, including any host and pool,
      /// travels inside the placement spec.
      /// </summary>
      private Vim.ManagedObjectReference RelocateVmThroughSdrs(Vim.VirtualMachine vimVm, 
         Vim.VirtualMachineRelocateSpec relocateSpec, DatastoreClusterInterop pod, List<AdvancedOption> advancedOptions)
      {
         Vim.StoragePod vimPod = new Vim.StoragePod(_client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(pod.Id));
         // Refreshes the pod so its reference is current before it goes into the selection spec.
         vimPod.UpdateViewData();
         // The disabled check reads the automation level from the interop object passed in, not
         // from the freshly loaded server view.
         if (pod.SdrsAutomationLevel == DrsAutomationLevel.Disabled)
         {
            throw new SdrsDisabledOnDatastoreClusterException(
               "ViCore_VMRelocationHelper_RelocateVmThroughSdrs_SdrsDisabledOnDatastoreCluster",
               string.Format(Strings.ViCore_VMRelocationHelper_RelocateVmThroughSdrs_SdrsDisabledOnDatastoreCluster,
               pod.Name),
               pod,
               _client.ConnectionId);
         }

         var podSelectionSpec = new Vim.StorageDrsPodSelectionSpec();
         podSelectionSpec.StoragePod = vimPod.MoRef;
         // The initial VM config combines the advanced options (anti-affinity rules) with the VM's
         // name and device list, which is why the VM's view data had to be loaded first.
         podSelectionSpec.InitialVmConfig = VmServiceImpl.ExtractVmPodConfigForPlacementSimple(vimPod.MoRef,
            advancedOptions, vimVm.Name, VmServiceImpl.GetDevices(vimVm.Config));

         var relocateStoragePlacementSpec = new Vim.StoragePlacementSpec
         {
            Type = Vim.StoragePlacementSpecPlacementType.relocate.ToString(),
            Vm = vimVm.MoRef,
            RelocateSpec = relocateSpec,
            PodSelectionSpec = podSelectionSpec,
            Priority = Vim.VirtualMachineMovePriority.defaultPriority
         };

         // The storage resource manager reference comes from the connection's service content
         // rather than from the inventory.
         Vim.StorageResourceManager srmRef = new Vim.StorageResourceManager(_client.ConnectivityService.ViNetClient,
            _client.ConnectivityService.ViNetClient.ServiceContent.StorageResourceManager);

         Vim.ManagedObjectReference relocateTask;
         try
         {
            Vim.StoragePlacementResult placementResult = srmRef.RecommendDatastores(relocateStoragePlacementSpec);

            // An empty recommendation list is handed, together with the whole placement result, to
            // ThrowStorageDrsException so the server's reasons can be reported. Whatever it throws
            // is caught below and converted.
            if (CommonUtil.IsEmpty(placementResult.Recommendations))
            {
               VmServiceImpl.ThrowStorageDrsException(placementResult);
            }

            // Only the first recommendation is applied, by its key; any further recommendations
            // are ignored.
            relocateTask = srmRef.ApplyStorageDrsRecommendation_Task(new[] { placementResult.Recommendations[0].Key });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmServiceImpl_RelocateVmThroughSdrs_ViError", e);
         }

         return relocateTask;
      }

      /// <summary>
      /// Maps a disk format to the pre-4.1 transform. Thin becomes sparse, while Thick and
      /// EagerZeroedThick both become flat, so the eager-zero distinction is not carried on this
      /// path. Thick2GB and Thin2GB raise an InvalidArgument error listing Thin and Thick as the
      /// accepted values. Any other value returns null and leaves Transform unset.
      /// </summary>
      private Vim.VirtualMachineRelocateTransformation? GetVirtualMachineRelocateTransformation(
         VirtualDiskStorageFormat storageFormat)
      {
         Vim.VirtualMachineRelocateTransformation? retVal = null;
         switch (storageFormat)
         {
            case VirtualDiskStorageFormat.Thin:
               retVal = Vim.VirtualMachineRelocateTransformation.sparse;
               break;
            case VirtualDiskStorageFormat.Thick:
            case VirtualDiskStorageFormat.EagerZeroedThick:
               retVal = Vim.VirtualMachineRelocateTransformation.flat;
               break;
            case VirtualDiskStorageFormat.Thick2GB:
            case VirtualDiskStorageFormat.Thin2GB:
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmHostServiceImpl_RelocateVM_InvalidStorageFormat",
                  VimException.ErrorCategory.InvalidArgument, storageFormat, null,
                  typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                  new object[]
                  {
                     Enum.GetName(typeof(VirtualDiskStorageFormat), storageFormat),
                     string.Join(", ",
                        Enum.GetName(typeof(VirtualDiskStorageFormat), VirtualDiskStorageFormat.Thin),
                        Enum.GetName(typeof(VirtualDiskStorageFormat), VirtualDiskStorageFormat.Thick))
                  });
         }

         return retVal;
      }

      /// <summary>
      /// Chooses a datastore for a VM that is not running. The method reads the target host's
      /// datastores and compares them with the VM's. If all of the VM's datastores are visible to
      /// the host, it returns null and storage stays put. If only some are visible, it returns one
      /// of the shared ones. If none are, it returns the host's first datastore. Example: VM on
      /// [A,B] and host sees [B,C] gives B; VM on [A] gives B; VM on [B] gives null.
      /// </summary>
      private Vim.ManagedObjectReference SelectTargetDatastoreForColdMigration(VMHostInterop host,
         Vim.ManagedObjectReference[] vmDatastoreIdList)
      {
         #region Get host datastore ids

         var propertiesToRetrieve =
            new Dictionary<string, Dictionary<string, ApiVersion>>(1)
            {
               {"HostSystem", new Dictionary<string, ApiVersion>()}
            };
         // Only the HostSystem "datastore" property is requested, with no API version constraint.
         propertiesToRetrieve["HostSystem"].Add("datastore", ApiVersion.Unknown);


         Vim.ObjectContent[] hostDsOc = CommonUtil.CollectStreamToArray(
            _client.QueryService.RetrieveContent(propertiesToRetrieve, CommonUtil.CreateSingleElementList((VIObjectInterop)host), true, false));

         // Retrieve the datastores moRefs from the content
         Vim.ManagedObjectReference[] dataStoreIdList =
            (Vim.ManagedObjectReference[])hostDsOc[0].PropSet[0].Val;

         #endregion

         // Needs the host to report at least one datastore; an empty list throws here before any
         // comparison.
         Vim.ManagedObjectReference targetDatastoreMoRef = dataStoreIdList[0];
         if (vmDatastoreIdList != null)
         {
            // Datastores are matched by both type and value of the reference, not by object
            // identity.
            Vim.ManagedObjectReference[] vmDatastores = CommonUtil.Section(vmDatastoreIdList, dataStoreIdList, (x, y) => x.Type == y.Type && x.Value == y.Value);
            if (vmDatastores.Length == vmDatastoreIdList.Length) //the vm is only on datastores of the host
            {
               targetDatastoreMoRef = null;
            }
            else if (vmDatastores.Length > 0)
            {
               targetDatastoreMoRef = vmDatastores[0];
            }
         }

         return targetDatastoreMoRef;
      }

      /// <summary>
      /// Reads the three VM properties in a single query. Entries are looked up by name, so the
      /// order of the returned property set does not matter.
      /// </summary>
      private void GetVmExtendedInfo(VIObjectInterop vm, out Vim.ManagedObjectReference[] vmDatastoreIdList,
         out PowerState powerState, out List<VirtualDisk> hardDisks)
      {
         #region Retrieve ds list, power state and hard disks list

         Vim.ObjectContent[] vmExtendedInfo =
            _client.MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(vm.Id),
               VirtualMachineImpl.ClassInfo.TypeName, new[] { "runtime.powerState", "datastore", "config.hardware.device" });

         powerState =
            CommonUtil.ConvertEnumNameBased<PowerState>(Array.Find(vmExtendedInfo[0].PropSet,
               obj => obj.Name == "runtime.powerState").Val);

         vmDatastoreIdList =
            (Vim.ManagedObjectReference[])
               Array.Find(vmExtendedInfo[0].PropSet, obj => obj.Name == "datastore").Val;

         // Disks are picked out of the returned content, which includes the
         // "config.hardware.device" property.
         hardDisks = VirtualDeviceServiceImpl.GetVirtualDisks(vmExtendedInfo);

         #endregion
      }

      /// <summary>
      /// Moves the object into a folder with a server task first. Once that task completes, the
      /// client-side continuation runs any storage move and then returns the object read fresh from
      /// the server. Storage failures of type VimException end up as non-terminating errors on the
      /// outer task, not as a failed folder move.
      /// </summary>
      public TaskInterop MoveVmInDatacenterOrFolder(VIObjectInterop objectToMove, VIContainerInterop uiDestination,
         StorageResourceInterop destinationStorage, VirtualDiskStorageFormat? diskStorageFormat,
         CmdletTaskName cmdletTaskName, bool isRequestedAsync, List < AdvancedOption> advancedOptions)
      {
         // The folder move is made against the container the inventory service settles on for a
         // VM, not the raw destination the caller passed.
         VIContainerInterop adjustedMoveDestination =
            _client.InventoryService.GetAdjustedMoveDestination(typeof (VirtualMachineImpl), objectToMove, uiDestination);

         TaskInterop folderMoveTask = MoveIntoFolder(objectToMove, adjustedMoveDestination, cmdletTaskName, isRequestedAsync);
         return ClientSideTaskImpl.Run(null, folderMoveTask, null, (task, taskResult) =>
         {
            MoveVmStorage(objectToMove, destinationStorage, task, diskStorageFormat, cmdletTaskName, isRequestedAsync, advancedOptions);

            // The whole cache is cleared so the object returned below reflects both the folder and
            // the storage move.
            _client.MoCacheService.ClearCache();
            // Objects of the VM type are returned as VMs; anything else is read back as a
            // template.
            return objectToMove is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine
               ? (object) _client.MoService.GetMoById<VirtualMachineInterop>(objectToMove.Id)
               : _client.MoService.GetMoById<TemplateInterop>(objectToMove.Id);
         });
      }

      /// <summary>
      /// Moves a VM to a host, given as uiDestination and cast to VMHostInterop. If the host's
      /// nearest cluster is the one the VM is already in, the resource pool target is dropped, so
      /// only the host and storage change. The casts require the destination to be an
      /// InventoryItemImpl and the VM a VirtualMachineImpl.
      /// </summary>
      public TaskInterop MoveVmInHost(VirtualMachineInterop vmToMove, VIContainerInterop uiDestination,
         StorageResourceInterop destinationStorage, VirtualDiskStorageFormat? diskStorageFormat,
         CmdletTaskName cmdletTaskName, bool isRequestedAsync, List < AdvancedOption> advancedOptions)
      {
         VIContainerInterop adjustedDestination =
            _client.InventoryService.GetAdjustedMoveDestination(typeof (VirtualMachineImpl), vmToMove, uiDestination);
         ClusterInterop currentCluster =
            ((InventoryItemImpl) uiDestination).GetNearestParentOfType<ClusterInterop>("ClusterComputeResource");
         // Within the same cluster the VM keeps its current pool; a null pool leaves it out of the
         // relocate spec and out of the pool-only path.
         if (currentCluster != null && currentCluster.Id == ((VirtualMachineImpl) vmToMove).ParentClusterId)
         {
            adjustedDestination = null;
         }

         TaskInterop vmRelocationTask = MoveVmIntoResourcePoolOrEquivalent(vmToMove, (VMHostInterop)uiDestination, destinationStorage, adjustedDestination,
            diskStorageFormat, cmdletTaskName, isRequestedAsync, advancedOptions);

         return vmRelocationTask;
      }

      /// <summary>
      /// Moves a VM into a resource pool or vApp in two steps. First, if the destination belongs to
      /// a cluster, the VM must currently be in that same cluster; otherwise an InvalidArgument
      /// error is raised, also when the VM is in no cluster. Then, if the destination sits under a
      /// host other than the VM's current one, the VM is relocated to that host and pool. Otherwise
      /// the pool is changed directly and storage is moved afterwards.
      /// </summary>
      public TaskInterop MoveVmInResourcePool(VirtualMachineInterop vm, VIContainerInterop destination,
         StorageResourceInterop destinationStorage, VirtualDiskStorageFormat? diskStorageFormat,
         CmdletTaskName cmdletTaskName, bool isRequestedAsync, List < AdvancedOption> advancedOptions)
      {
         {
            ClusterInterop parentCluster = ContainerGetter<ClusterInterop>.GetMoParentByType(destination);
            if (parentCluster != null)
            {
               List<ClusterInterop> clusters;
               // Inside this scope errors of any Exception type from the lookup are terminating,
               // so a failed lookup throws instead of returning a partial list.
               using (new ErrorCallbackScope(
                  new StandardErrorCallback((ErrorHandler)null).SetTerminatingType(new[] { typeof(Exception) })))
               {
                  // Clusters are looked up with the VM as the filter, so the result is the
                  // cluster(s) currently holding the VM.
                  clusters = vm.Client.InventoryService.GetCluster(
                       null,
                       null,
                       null,
                       true,
                       null,
                       new[] { vm }
                  );
               }

               if (clusters.Count == 0)
               {
                  throw ExceptionHelper.CreateClientSideException(
                            "Client20_VmHostServiceImpl_MoveVm_ResourcePoolOwnedByCluster",
                            VimException.ErrorCategory.InvalidArgument, destination, null,
                            typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                            new object[0]);
               }

               ClusterInterop currentCluster = clusters[0];
               if (parentCluster.Id != currentCluster.Id)
               {
                  throw ExceptionHelper.CreateClientSideException(
                            "Client20_VmHostServiceImpl_MoveVm_ResourcePoolOwnedByCluster",
                            VimException.ErrorCategory.InvalidArgument, destination, null,
                            typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                            new object[0]);
               }
            }
         }

         // Attempt the move
         {
            VMHostInterop parentHost = ContainerGetter<VMHostInterop>.GetMoParentByType(destination);
            if (parentHost != null)
            {
               // The destination is contained in a host. Check to see if we're trying
               // to move the object back into the host we're moving it from
               List<VMHostInterop> hosts;
               // Same terminating error scope as the cluster lookup above, here for the host
               // lookup.
               using (new ErrorCallbackScope(
                  new StandardErrorCallback((ErrorHandler)null).SetTerminatingType(new[] { typeof(Exception) })))
               {
                  hosts = vm.Client.InventoryService.GetVMHost(
                       null,
                       null,
                       null,
                       true,
                       null,
                       null,
                       null,
                       new[] { vm },
                       null
                  );
               }

               // Only a single matching host is compared; zero or several hosts fall through to
               // the direct pool move below.
               if (hosts.Count == 1)
               {
                  VMHostInterop currentHost = hosts[0];
                  if (parentHost.Id != currentHost.Id)
                  {
                     var relocationTask = RelocateVm(vm, parentHost, destinationStorage, destination,
                        diskStorageFormat, cmdletTaskName, isRequestedAsync, advancedOptions);
                     // Wraps the server relocation; when it completes, the client-side task's
                     // result is the VM read again by id.
                     return ClientSideTaskImpl.Run(null, relocationTask, null, (task, taskResult) =>
                        _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id));
                  }
               }
            }

            // No server task is wrapped: the pool move runs before the storage move inside the
            // client-side task. A storage failure therefore leaves the pool move in place and is
            // reported as a non-terminating error.
            return ClientSideTaskImpl.Run(null, null, (task, taskResult) =>
            {
               MoveIntoResourcePool(vm, destination);
               MoveVmStorage(vm, destinationStorage, task, diskStorageFormat, cmdletTaskName, isRequestedAsync, advancedOptions);
               return _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id);
            });
         }
      }

      /// <summary>
      /// Moves a VM into a cluster. If the VM is already in that cluster, only its pool changes,
      /// through a relocate when storage is also given. A VM from elsewhere can only enter a
      /// DRS-enabled cluster, must be powered on, and must not be given storage. Such a relocate
      /// carries no host, only the adjusted pool. Any other case is rejected.
      /// </summary>
      public TaskInterop MoveVmInCluster(VirtualMachineInterop vm,
         ClusterInterop destination, StorageResourceInterop destinationStorage,
         VirtualDiskStorageFormat? diskStorageFormat,
         CmdletTaskName cmdletTaskName, bool isRequestedAsync, List < AdvancedOption> advancedOptions)
      {
         VIContainerInterop adjustedDestination =
            _client.InventoryService.GetAdjustedMoveDestination(typeof (VirtualMachineImpl), vm, destination);
         
         List<ClusterInterop> clusters;
         using (new ErrorCallbackScope(
            new StandardErrorCallback((ErrorHandler)null).SetTerminatingType(new[] { typeof(Exception) })))
         {
            clusters = vm.Client.InventoryService.GetCluster(
               null,
               null,
               null,
               true,
               null,
               new[] {vm}
            );
         }

         // With zero or several clusters returned the VM counts as outside the destination, and
         // the DRS rules below apply.
         ClusterInterop currentCluster = clusters.Count == 1 ? clusters[0] : null;
         if (currentCluster != null && destination.Id == currentCluster.Id)
         {
            if (destinationStorage == null)
            {
               // Pool-only move without a server task; the task is named explicitly here, unlike
               // the unnamed tasks in the other move methods.
               return ClientSideTaskImpl.Run(Strings.Client20_VmHostServiceImpl_MoveVm_TaskName, null, (task, taskresult) =>
               {
                  MoveIntoResourcePool(vm, adjustedDestination);
                  return _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id);
               });
            }
            
            var relocationTask = RelocateVm(vm, null, destinationStorage, adjustedDestination, diskStorageFormat, 
               cmdletTaskName, isRequestedAsync, advancedOptions);
            return ClientSideTaskImpl.Run(Strings.Client20_VmHostServiceImpl_MoveVm_TaskName, relocationTask, null, (task, taskResult) =>
               _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id));
         }
         
         if (destination.DrsEnabled)
         {
            #region Check pre-conditions

            // Power state is read from the VM object the caller passed, not queried again from the
            // server.
            if (vm.PowerState != PowerState.PoweredOn)
            {
               throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_MoveVm_AutomatedDrsClusterDestinationPoweredOff",
                  VimException.ErrorCategory.InvalidArgument, destination, null,
                  typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                  new object[] { vm.Name });
            }

            if (destinationStorage != null)
            {
               throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_MoveVm_AutomatedDrsClusterDatastoreNotRequired",
                  VimException.ErrorCategory.InvalidArgument, destination, null,
                  typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                  new object[] { vm.Name });
            }

            #endregion

            var taskRelocSpec
               = RelocateVm(vm, null, null, adjustedDestination, diskStorageFormat,
                  cmdletTaskName, isRequestedAsync, advancedOptions);
            return ClientSideTaskImpl.Run(Strings.Client20_VmHostServiceImpl_MoveVm_TaskName, taskRelocSpec, null, (task, taskResult) =>
               _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id));
         }
         
         // Reached only when the destination differs from the VM's current cluster and DRS is not
         // enabled on it.
         throw ExceptionHelper.CreateClientSideException(
            "Client20_VmHostServiceImpl_MoveVm_DestinationNotDrsCluster",
            VimException.ErrorCategory.InvalidArgument, destination, null,
            typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
            new object[] { vm });
      }
      
      /// <summary>
      /// Does nothing when no storage is requested. Otherwise it relocates only storage, with no
      /// host or pool, and blocks until that task ends. The terminating scope makes a failed task
      /// throw. A VimException is then recorded on the caller's client-side task as
      /// non-terminating, so the surrounding move still returns its object. Other exception types
      /// propagate.
      /// </summary>
      private void MoveVmStorage(VIObjectInterop objectToMove, StorageResourceInterop destinationStorage,
         ClientSideTask task, VirtualDiskStorageFormat? diskStorageFormat, CmdletTaskName cmdletTaskName, bool isRequestedAsync, List < AdvancedOption> advancedOptions)
      {
         try
         {
            if (destinationStorage != null)
            {
               TaskInterop relocateTask =
                  RelocateVm(objectToMove, null, destinationStorage, null,
                     diskStorageFormat, cmdletTaskName, isRequestedAsync, advancedOptions);
               using (ErrorCallbackScope.CreateTerminatingScope())
               {
                  _client.TaskService.WaitForTask(relocateTask,
                     ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
               }
            }
         }
         catch (VimException.VimException error)
         {
            task.NonTerminatingErrorList.Add(error);
         }
      }

      /// <summary>
      /// Skips server relocation when the VM already runs on the destination host and no storage is
      /// given; then it only changes the pool, if one is left after adjustment. Otherwise it
      /// relocates with host, storage and pool together. destinationHost must not be null, because
      /// its Id is read unconditionally.
      /// </summary>
      private TaskInterop MoveVmIntoResourcePoolOrEquivalent(VirtualMachineInterop vmToMove,
         VMHostInterop destinationHost, StorageResourceInterop destinationStorage, VIContainerInterop adjustedDestination,
         VirtualDiskStorageFormat? diskStorageFormat, CmdletTaskName cmdletTaskName, bool isRequestedAsync, List< AdvancedOption> advancedOptions)
      {
         VMHostInterop currentHost = ComputeResourceServiceImpl.GetVmHostByVm(vmToMove);
         if (currentHost != null && currentHost.Id == destinationHost.Id && destinationStorage == null)
         {
            return ClientSideTaskImpl.Run(null, null, (task, taskResult) =>
            {
               if (adjustedDestination != null)
               {
                  MoveIntoResourcePool(vmToMove, adjustedDestination);
               }

               return _client.MoService.GetMoById<VirtualMachineInterop>(vmToMove.Id);
            });
         }

         TaskInterop relocationTask = RelocateVm(vmToMove, destinationHost, destinationStorage,
            adjustedDestination, diskStorageFormat, cmdletTaskName, isRequestedAsync, advancedOptions);
         return ClientSideTaskImpl.Run(null, relocationTask, 2d, (task, taskResult) =>
            _client.MoService.GetMoById<VirtualMachineInterop>(vmToMove.Id));
      }

      /// <summary>
      /// Checks, in order: the object is not null, and at least one of destination and storage is
      /// given. A destination must be a folder, datacenter, resource pool, vApp, host or cluster.
      /// Destination and storage must share the moved object's client. The destination must not lie
      /// in a different datacenter. The datacenter check is skipped when either side has no
      /// datacenter parent.
      /// </summary>
      public void CheckMoveVmParameters(VIContainerInterop destination,
         StorageResourceInterop storageResource, VIObjectInterop objectToMove)
      {
         if (objectToMove == null)
         {
            throw new ArgumentNullException("objectToMove");
         }

         if (destination == null && storageResource == null)
         {
            throw new ArgumentException("Both 'datastore' and 'destination' parameters are null.");
         }

         if (destination != null
            && !(destination is FolderInterop)
            && !(destination is DatacenterInterop)
            && !(destination is ResourcePoolInterop)
            && !(destination is VAppInterop)
            && !(destination is VMHostInterop)
            && !(destination is ClusterInterop))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_CheckMoveVmParameters_InvalidDestinationType",
               VimException.ErrorCategory.InvalidArgument, destination, null,
               typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
               new object[0]);
         }

         // Clients are compared with Equals, so objects from different server connections are
         // rejected even when their ids look alike.
         if (((destination != null) && (!((VIObjectCoreInterop)destination).Client.Equals(((VIObjectCoreInterop)objectToMove).Client))) ||
            ((storageResource != null) && (!((VIObjectCoreInterop)storageResource).Client.Equals(((VIObjectCoreInterop)objectToMove).Client))))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_CheckMoveVmParameters_DifferentServer",
               VimException.ErrorCategory.InvalidArgument, destination, null,
               typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
               new object[0]);
         }

         if (destination != null)
         {
            DatacenterInterop destinationDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(destination);
            DatacenterInterop objectToMoveDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(objectToMove);
            if (destinationDatacenter != null && objectToMoveDatacenter != null
               && destinationDatacenter.Id != objectToMoveDatacenter.Id)
            {
               throw ExceptionHelper.CreateClientSideException(
                         "Client20_VmHostServiceImpl_CheckMoveVmParameters_InvalidDatacenter",
                         VimException.ErrorCategory.InvalidArgument, destination, null,
                         typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId,
                         new object[0]);
            }
         }
      }

      /// <summary>
      /// Starts a server folder move for the single object and wraps the task. Its info has no
      /// result converter, unlike RelocateVm, so callers that need the moved object re-read it
      /// themselves.
      /// </summary>
      private TaskInterop MoveIntoFolder(VIObjectInterop vmToMove,
         VIContainerInterop destination, CmdletTaskName cmdletTaskName, bool isRequestedAsync)
      {
         var folder = new Vim.Folder(_client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(destination.Id));

         TaskInterop moveTask;
         try
         {
            #region MoveIntoFolder

            Vim.ManagedObjectReference moveTaskMoRef =
               folder.MoveIntoFolder_Task(new[] { InteropHelper.ConvertToMoRef(vmToMove.Id) });
            // The task reference is converted to a "Task" uid, as in RelocateVm, so the task
            // service can resolve it.
            moveTask = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(moveTaskMoRef, "Task"),
               new CmdletTaskInfoImpl(cmdletTaskName, isRequestedAsync));

            #endregion
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_MoveIntoFolder_ViError", e);
         }

         return moveTask;
      }

      /// <summary>
      /// Calls the server's resource pool move directly, without a task, so it returns only after
      /// the server call finishes. Only resource pools, vApps and VMs are accepted as entities.
      /// Nulls are rejected before any server call.
      /// </summary>
      private void MoveIntoResourcePool(VIObjectInterop managedEntity, VIContainerInterop destination)
      {
         if (managedEntity == null)
         {
            throw new ArgumentNullException("managedEntity");
         }
         if (destination == null)
         {
            throw new ArgumentNullException("destination");
         }
         if ((!(managedEntity is ResourcePoolInterop))
            && (!(managedEntity is VAppInterop))
            && (!(managedEntity is VirtualMachineInterop)))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_MoveIntoResourcePool_InvalidResourcePoolEntity",
               VimException.ErrorCategory.InvalidArgument, null, null,
               typeof(VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId,
               new object[] { managedEntity.GetType().Name });
         }
         
         var destinationMoref = InteropHelper.ConvertToMoRef(destination.Id);

         // if destination VApp - the type has to be ResourcePool.
         if (destination is VApp)
         {
             // Same vApp-to-resource-pool type rewrite as in CreateVirtualMachineRelocateSpec,
             // applied to this freshly built reference.
             destinationMoref.Type = ResourcePoolImpl.ClassInfo.TypeName;
         }
         var resourcePool = new Vim.ResourcePool(_client.ConnectivityService.ViNetClient, destinationMoref);

         try
         {
            var moveIntoResourcePoolMoref = InteropHelper.ConvertToMoRef(managedEntity.Id);
            resourcePool.MoveIntoResourcePool(new [] {moveIntoResourcePoolMoref});
            // The VM read after the move (on the task's thread) comes from the server, not from the cache.
            _client.MoCacheService.InvalidateCacheByType(typeof(VirtualMachineInterop));
         }
         catch (Exception error)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_MoveIntoResourcePool_ViError", error);
         }
      }
      
      /// <summary>
      /// Builds an InvalidArgument error for the "AdvancedOption" parameter and returns it for the
      /// caller to throw. When isDte is true it is first marked as a distributed terminating error
      /// through the core error service.
      /// </summary>
      private InvalidArgument CreateInvalidAdvancedOptionException(string errorId, bool isDte, params string[] formatParams)
      {
         InvalidArgument exception = ViCore.Util10.ExceptionHelper.NewInvalidArgument(errorId, "AdvancedOption", formatParams);
         if (isDte)
         {
            CoreServiceFactory.CoreService.ErrorService.SetDistributedTerminatingError(exception, true);
         }
         return exception;
      }
      

      /// <summary>
      /// Accepts a null option list without checks, and an empty list passes as well. A non-empty
      /// list is only allowed when the destination is a datastore cluster. Each entry must be a VM
      /// anti-affinity rule, and there may be any number of those, or a disk anti-affinity rule, of
      /// which there may be at most one. Example: two disk rules fail on the second; a null entry
      /// fails the type check and is reported as "null".
      /// </summary>
      public void ValidateMoveVmAdvancedOptions(VirtualMachineInterop vmToMove, AdvancedOption[] advancedOptions, bool destinationIsPod)
      {
         if (advancedOptions == null)
         {
            return;
         }
         if (advancedOptions.Length > 0 && !destinationIsPod)
         {
            throw CreateInvalidAdvancedOptionException("ViCore_VmRelocationHelper_ValidateMoveVmAdvancedOptions_AdvancedOptionsOnlyApplicableToSdrsRelocation", true);
         }

         SdrsVMDiskAntiAffinityRule diskAntiAffinity = null;
         foreach (AdvancedOption advancedOption in advancedOptions)
         {
            if (advancedOption is SdrsVMDiskAntiAffinityRule)
            {
               if (diskAntiAffinity != null)
               {
                  throw CreateInvalidAdvancedOptionException("ViCore_VmRelocationHelper_ValidateMoveVmAdvancedOptions_DuplicateOption", true,
                     advancedOption.GetType().Name);
               }
               diskAntiAffinity = (SdrsVMDiskAntiAffinityRule)advancedOption;
            }
            else
            {
               if (!(advancedOption is SdrsVMAntiAffinityRule))
               {
                  throw CreateInvalidAdvancedOptionException("ViCore_VmRelocationHelper_ValidateMoveVmAdvancedOptions_InvalidAdvancedOptionType", true, advancedOption?.GetType().Name ?? "null");
               }
            }
         }

         // The single disk rule is validated against the VM only after the whole list has passed
         // the type checks.
         if (diskAntiAffinity != null)
         {
            ValidateMoveVmDiskAntiAffinityOption(vmToMove, diskAntiAffinity);
         }
      }

      /// <summary>
      /// A rule with null Disks passes. Otherwise every disk must be non-null, and its parent
      /// distinguished name must equal the moved VM's uid, so disks of another VM are rejected with
      /// the disk's and the VM's names.
      /// </summary>
      private void ValidateMoveVmDiskAntiAffinityOption(VirtualMachineInterop vmToMove, SdrsVMDiskAntiAffinityRule diskAntiAffinity)
      {
         if (diskAntiAffinity.Disks != null)
         {
            foreach (HardDisk disk in diskAntiAffinity.Disks)
            {
               if (disk == null)
               {
                  throw CreateInvalidAdvancedOptionException("ViCore_VmRelocationHelper_ValidateMoveVmAdvancedOptions_NullDisk", true);
               }
               if (DistinguishedName.GetParentDn(disk.Uid) != vmToMove.Uid)
               {
                  throw new AlienDiskInSdrsRuleException("ViCore_VmRelocationHelper_ValidateMoveVmAdvancedOptions_AlienDisk", 
                     string.Format(Strings.ViCore_VmRelocationHelper_ValidateMoveVmAdvancedOptions_AlienDisk, disk.Name, vmToMove.Name), _client.ConnectionId);
               }
            }
         }
      }
   }
}
