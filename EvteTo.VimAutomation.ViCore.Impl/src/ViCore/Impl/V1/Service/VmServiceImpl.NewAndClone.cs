/*
 * Creates virtual machines by cloning a template and registers existing virtual machine
 * configuration files, returning a task object the caller can wait on. Each public entry point
 * first checks that the host and resource-container arguments do not conflict and confirms the
 * connection. It then works out the resource pool, the host and the folder, builds the server
 * request, and wraps the returned server task in a TaskInterop from _client.TaskService. Where
 * extra work must follow the server task, ClientSideTaskImpl.Run chains a continuation that gets
 * the finished virtual machine and returns a fresh VirtualMachineImpl. The pool/vApp/host
 * overloads fold their separate arguments into one container and one optional host before
 * delegating.
 */
using System;
using System.IO;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using ViCoreStrings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;



namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmServiceImpl : VmService
   {
      /// <summary>
      /// Clones the template into a new VM. First it checks and reloads the container, rejects a
      /// second host, checks storage DRS options and checks that the connection is up. It then
      /// resolves the compute resource, resource pool, host, folder and datastore and builds the
      /// clone spec. The clone goes either directly to the server or through a storage DRS
      /// recommendation when the datastore is a cluster. HA/DRS settings are applied only in a
      /// continuation that runs after the server task finishes.
      /// </summary>
      public TaskInterop NewVM(TemplateInterop template,
                               VMHostInterop vmHost, string name,
                               VIContainerInterop resourceContainer,
                               FolderInterop location,
                               StorageResourceInterop datastore,
                               VirtualDiskStorageFormat? diskStorageFormat,
                               OSCustomizationSpecInterop customization,
                               bool allowNested, bool isRequestedAsync, 
                               string description, HARestartPriority? 
                               haRestartPriority, HAIsolationResponse? 
                               haIsolationResponse, DrsAutomationLevel? 
                               drsAutomationLevel, AdvancedOption[] options)
      {
         // The container is required because its Id is dereferenced immediately below and it
         // drives pool, host and compute-resource resolution.
         if (resourceContainer == null)
         {
            throw new ArgumentNullException("resourceContainer");
         }

         // Mo can become stale and VCenter fails on this with ArgumentException.
         resourceContainer = (VIContainerInterop)_client.MoService.GetMoById(
            resourceContainer.Id);

         if (vmHost != null &&
             resourceContainer is VMHostInterop)
         {
            // A host may be passed together with a resource container, but
            // not together with another host.
            const string message = "ViCore_VmServiceImpl_CloneVm_TwoHostsPassedAsArguments";
            const string argumentName = "vmHost";
            throw ExceptionHelper.NewInvalidArgument(message, argumentName);
         }

         // Connectivity is checked only after the cheap argument checks, so argument errors
         // surface even when disconnected.
         _client.ConnectivityService.TryVerifyIsConnected();

         ValidateStorageDrsParameters(options, datastore);

         // The compute resource serves two later steps: it supplies the root pool when the
         // container is not a pool or vApp, and it is the source of the config target used to
         // choose or validate a datastore.
         var computeResource = ResolveToComputeResource(resourceContainer);

         string resourcePoolId;

         // The resourceContainerId could be a ResourcePool or a VApp.
         if (resourceContainer is ResourcePoolInterop || 
             resourceContainer is VAppInterop)
         {
            resourcePoolId = resourceContainer.Id;
         }
         else
         {
            // Any other container kind, such as a host, falls back to the root resource pool of
            // its compute resource.
            ResourcePoolInterop computeRootPool =
               _client.ComputeResourceService.GetRootResourcePool(
                  computeResource);
            resourcePoolId = computeRootPool.Id;
         }

         // An explicit vmHost wins; otherwise the container is used as the host when it is one.
         // Example: a cluster container with no vmHost gives a null host, and the clone spec then
         // carries no host.
         var host = vmHost ??
                    resourceContainer as VMHostInterop;

         // AdjustLocation may replace the folder through the ref parameter, so this must run
         // before location.Id is read for the clone or the storage placement request.
         AdjustLocation(ref location, (InventoryItemImpl)resourceContainer);

         // Get the config target from the computeResource
         ConfigTarget configTarget =
            _client.ComputeResourceService.TryGetConfigTarget(computeResource, host);

         // Stays null when the datastore is a datastore cluster or when no accessible datastore is
         // found, so the clone spec gets no explicit storage id in those cases.
         string storageId = null;

         // If the datastore is not specified  - select an accesible datastore
         // from the compute resource
         if (datastore == null)
         {
            DatastoreSummary datastoreSummary =
               GetAccessibleDatastoreFromConfigTarget(configTarget);
            if (datastoreSummary != null)
            {
               storageId = InteropHelper.ConvertToStringId(datastoreSummary.Datastore);
            }
         }
         else if (datastore is Types.V1.DatastoreManagement.Datastore)
         {
            // The host, when known, is preferred over the container for the name shown if the
            // datastore is not reachable from the config target.
            var targetContainer = host ?? resourceContainer;

            var targetContainerName = GetTargetContainerFriendlyName(
               targetContainer);
            AssertDatastoreIsAccessibleFromConfigTarget(datastore.Id,
                                                        configTarget,
                                                        targetContainerName,
                                                        _client);

            storageId = datastore.Id;
         }

         var cloneSpec = GenerateCloneSpec(resourcePoolId, host,
                                           customization, storageId,
                                           diskStorageFormat, description,
                                           allowNested);

         var netClient = _client.ConnectivityService.ViNetClient;
         var vm = new VirtualMachine(netClient, InteropHelper.ConvertToMoRef(
            template.Id));
         // Loads the template's Config view data, which the storage DRS path reads through
         // vimVM.Config to list the source devices.
         vm.UpdateViewData("Config");

         ManagedObjectReference taskMoRef;
         try
         {
            // If the datastore object is instance of DatastoreCluster -> the clone should apply sdrs recomentation
            if (datastore is DatastoreCluster)
            {
               // A datastore cluster needs a placement recommendation from the storage resource
               // manager; applying it starts the clone task, so no direct CloneVM_Task call is
               // made here.
               taskMoRef = GenerateAndApplySdrsRecommendation(
                  location, name, cloneSpec, datastore, template.Id, vm, options);
            }
            else
            {
               // The VM name is passed through MoServiceImpl.EncodeViName before it is sent to the
               // server.
               taskMoRef = vm.CloneVM_Task(
                  InteropHelper.ConvertToMoRef(location.Id),
                  MoServiceImpl.EncodeViName(name),
                  cloneSpec);
            }
         }
         catch (Exception ex)
         {
            // Any failure while starting the clone, including from the recommendation path, is
            // rethrown as a converted server error under this error id.
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VMServiceImpl_NewVM_ViError", ex);
         }

         // Turns the server task reference into the client task id and fetches the matching task
         // object.
         var originalTask = _client.TaskService.GetTaskById(
            _client.MoService.MoRefToUid(taskMoRef, "Task"));

         // Wraps the task only when at least one HA or DRS value was given; otherwise the plain
         // server task is returned.
         if (haRestartPriority != null ||
             haIsolationResponse != null ||
             drsAutomationLevel != null)
         {
            originalTask = ClientSideTaskImpl.Run(null, originalTask, null,
                                                  (task, taskResult) =>
            {
               // The result of the server clone task is the newly created VM, cast so its Id and
               // ParentClusterId can be read.
               var newVm = (VirtualMachineImpl)taskResult;
               try
               {
                  // reconfigure the VM
                  ConfigureVmDasAndDrs(newVm.Id, newVm.ParentClusterId,
                                       haRestartPriority, haIsolationResponse,
                                       drsAutomationLevel, true);
               }
               catch (Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
               {
                  // A VimException from the HA/DRS reconfiguration is recorded as non-terminating,
                  // so the wrapped task still yields the new VM even when these settings fail.
                  task.NonTerminatingErrorList.Add(ex);
               }
               // A new VirtualMachineImpl is built from the Uid rather than returning the object
               // captured when the clone finished.
               return new VirtualMachineImpl(newVm.Uid);
            });
         }
         return originalTask;
      }

      /// <summary>
      /// Registers an existing .vmx file as a VM in the adjusted folder under the chosen pool and
      /// optional host. The returned task always carries a continuation that sets the description,
      /// applies HA/DRS values, and clears cached VM objects before yielding the VM.
      /// </summary>
      public TaskInterop RegisterVM(string vmFilePath, string name,
                                    string description, FolderInterop location,
                                    VIContainerInterop resourceContainer,
                                    VMHostInterop vmHost,
                                    HARestartPriority? haRestartPriority, 
                                    HAIsolationResponse? haIsolationResponse,
                                    DrsAutomationLevel? drsAutomationLevel,
                                    bool isRequestedAsync)
      {
         if (resourceContainer == null)
         {
            throw new ArgumentNullException("resourceContainer");
         }

         // The container is reloaded by id in the same way as for cloning, so that later type
         // checks and lookups use its current state.
         resourceContainer =
            (VIContainerInterop)_client.MoService.GetMoById(
               resourceContainer.Id);

         if (vmHost != null &&
             resourceContainer is VMHostInterop)
         {
            // A host may be passed together with a resource container, but
            // not together with another host.
            const string message = "ViCore_VmServiceImpl_CloneVm_TwoHostsPassedAsArguments";
            const string argumentName = "vmHost";
            throw ExceptionHelper.NewInvalidArgument(message, argumentName);
         }

         _client.ConnectivityService.TryVerifyIsConnected();

         // The adjusted folder is written back to location, so the name check and the Folder
         // object below both use the folder the VM will actually be registered in.
         var target = location;
         AdjustLocation(ref target, (InventoryItemImpl)resourceContainer);
         location = target;

         // Uniqueness is checked only when a name is supplied; an empty name skips the check.
         if (!string.IsNullOrEmpty(name))
         {
            TryValidateUniqieVmName(name, location);
         }

         var computeResource = ResolveToComputeResource(resourceContainer);

         // Only a ResourcePoolInterop container is used as the pool directly; any other container
         // falls back to its compute resource's root pool.
         var resourcePool = resourceContainer as ResourcePoolInterop ??
                            _client.ComputeResourceService.GetRootResourcePool(
                               computeResource);

         var host = vmHost ??
                    resourceContainer as VMHostInterop;

         var netClient = _client.ConnectivityService.ViNetClient;
         var locationMoFolder = new Vim.Folder(netClient,
                                          InteropHelper.ConvertToMoRef(
                                             location.Id));

         ManagedObjectReference taskMoRef;
         // While the path is validated, VimException is treated as terminating; the scope is
         // disposed in the finally block whether or not validation throws.
         var errorCallbackScope = new ErrorCallbackScope(
            new StandardErrorCallback()
               .SetTerminatingType(typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException)));
         try
         {
            // Only the file name part of the datastore path is checked. Example: a path ending in
            // vm1/vm1.vmx passes, while vm1.vmtx or a path with no file name is rejected. The
            // string comparison is case-sensitive, so .VMX does not match.
            string vmFilename = DatastorePathHelper.GetFilename(vmFilePath);

            const string vmxExtension = ".vmx";
            if (string.IsNullOrEmpty(vmFilename) ||
                Path.GetExtension(vmFilename) != vmxExtension)
            {
               throw ExceptionHelper.NewInvalidArgument(
                  "Client20_VMServiceImpl_RegisterVM_InvalidVmFilePath",
                  "VMFilePath", vmFilePath);
            }
         }
         finally
         {
            if (errorCallbackScope != null)
            {
               errorCallbackScope.Dispose();
            }
         }

         try
         {
            // The false argument asks the server to register the file as a virtual machine rather
            // than as a template; the host reference is sent only when one was resolved.
            taskMoRef = locationMoFolder.RegisterVM_Task(vmFilePath,
                                                         name,
                                                         false,
                                                         InteropHelper.
                                                            ConvertToMoRef(
                                                               resourcePool.
                                                                  Id),
                                                         host == null ?
                                                            null :
                                                            InteropHelper.
                                                               ConvertToMoRef(
                                                                  host.Id));
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VmServiceImpl_RegisterVM_ViError", ex);
         }

         // Tags the task with the REGISTER_VM cmdlet task name and the caller's async flag.
         var cmdeltTaskInfoProvider = new CmdletTaskInfoProvider(
            x => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REGISTER_VM, 
                                        isRequestedAsync));
         // The task id is the connection id with a Task part holding the string form of the server
         // task reference.
         var originalTask = _client.TaskService.GetTaskById(
            DistinguishedName.AppendRdn(_client.ConnectionId, "Task",
                                        InteropHelper.ConvertToStringId(
                                           taskMoRef)),
            cmdeltTaskInfoProvider);

         originalTask = ClientSideTaskImpl.Run(null, originalTask, null,
                                               (task, taskResult) =>
         {
            // The server task result is the registered VM, and the follow-up steps act on it.
            var newVm = (VirtualMachineImpl)taskResult;
            TaskInterop updateTask;

            // Exceptions from starting the description update are terminating, so a failure here
            // stops the continuation before the HA/DRS step.
            using (var errorScope = new ErrorCallbackScope(
               new StandardErrorCallback().
                  SetTerminatingType(typeof(Exception))))
            {
               // Only the description is passed; the other update settings are left null or false.
               updateTask = UpdateVM(newVm, null, description, null, null, null,
                                     null, null, false, isRequestedAsync, null, null,
                                     null, false, null, null);
            }

            // Wait for the update task with a terminating callback so that
            // any errors it reports are raised as terminating.
            using (ErrorCallbackScope.CreateTerminatingScope())
            {
               _client.TaskService.WaitForTask(updateTask,
                                               ExceptionHelper.ErrorReportingProgressCallback);
            }

            //reconfigure the VM's HA and DRS settings if needed
            ConfigureVmDasAndDrs(newVm.Id, newVm.ParentClusterId, haRestartPriority,
                                 haIsolationResponse, drsAutomationLevel, true);

            // Cached VirtualMachineInterop objects are dropped so later reads pick up the newly
            // registered VM and its updated settings.
            _client.MoCacheService.InvalidateCacheByType(
               new[] { typeof(VirtualMachineInterop) });

            return new VirtualMachineImpl(newVm.Uid);
         });

         return originalTask;
      }
      
      /// <summary>
      /// Combines the separate pool, vApp and host arguments into one container and optional host,
      /// then passes them to the container-based CloneVm overload with false and null as its last
      /// two arguments.
      /// </summary>
      public TaskInterop CloneVm(string name, string description,
                                 VMHostInterop host,
                                 ResourcePoolInterop resourcePool,
                                 VAppInterop vApp,
                                 FolderInterop location,
                                 StorageResourceInterop storage,
                                 VirtualDiskStorageFormat? diskStorageFormat,
                                 OSCustomizationSpecInterop spec, 
                                 bool runAsync,
                                 VirtualMachineInterop vm,
                                 AdvancedOption[] options)
      {
         // A resource pool and a vApp cannot both be given, because only one can become the
         // container.
         if (resourcePool != null && vApp != null)
         {
            string message =
               ViCoreStrings.Client20_VMServiceImpl_NewVM_BothRPAndVAppSpecified;
            throw new Types.V1.ErrorHandling.InvalidArgument(
               "Client20_VMServiceImpl_RegisterVM_BothRPAndVAppSpecified",
               ErrorCategory.InvalidArgument, message,
               VimExceptionSeverity.SystemError,
               connectionId: _client.ConnectionId);
         }

         VIContainerInterop container = null;
         if (resourcePool != null)
         {
            container = resourcePool;
         }
         else if (vApp != null)
         {
            container = vApp;
         }

         // Example: pool P with host H gives container P and host H; host H alone gives container
         // H and no separate host; none of the three gives a null container and null host.
         VMHostInterop targetHost;
         if (container != null)
         {
            targetHost = host;
         }
         else
         {
            container = host;
            targetHost = null;
         }
                 
         return CloneVm(name, description, targetHost,
                        container, location, storage, diskStorageFormat,
                        spec, runAsync, vm, options, false, null);
      }

      #region Private methods
      /// <summary>
      /// Polls the created by the clone vm task for its result
      /// </summary>
      /// <param name="taskMoRef">The task mo ref</param>
      /// <returns>Task Interop</returns>
      private TaskInterop GetCloneVmResult(ManagedObjectReference taskMoRef)
      {
         // The task id follows the same pattern as in RegisterVM: connection id plus a Task part
         // holding the string form of the task reference.
         var taskId = DistinguishedName.AppendRdn(_client.ConnectionId,
                                                  "Task",
                                                  InteropHelper.
                                                     ConvertToStringId(
                                                        taskMoRef));
         // The task is tagged with the NEW_VM cmdlet task name and a fixed false async flag.
         var cmdeltTaskInfoProvider = new CmdletTaskInfoProvider(
            x => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.NEW_VM, false));

         var task = _client.TaskService.GetTaskById(taskId,
                                                    cmdeltTaskInfoProvider);
         return task;
      }

      /// <summary>
      /// Gets the cloning specifications
      /// </summary>
      /// <param name="host">The host in which the cloning will execute</param>
      /// <param name="resourcePoolId">The resource pool Id</param>
      /// <param name="specItem">The vim representation of work</param>
      /// specification item
      /// <param name="diskStorageFormat">Disk storage format for the new VM</param>
      /// <param name="storage">the datastore for the new VM's files</param>
      /// <param name="configTarget">specific configuration for a target system</param>
      /// <param name="description">The description property for a new VM</param>
      /// <param name="linkedClone">indicates whether to create a linked clone</param>
      /// <param name="referenceSnapshot">Reference snapshot to be used in thin provision mode</param>
      /// <returns>Virtual Machine clone spec object</returns>
      private VirtualMachineCloneSpec GetCloneSpec(VMHostInterop host,
                                                   string resourcePoolId,
                                                   CustomizationSpecItem
                                                      specItem,
                                                   VirtualDiskStorageFormat? diskStorageFormat,
                                                   StorageResourceInterop
                                                      storage, ConfigTarget configTarget,
                                                   string description,
                                                   bool linkedClone,
                                                   Snapshot referenceSnapshot)
      {
         // Builds the clone spec in order: customization, relocate target (host, disk format,
         // pool, datastore), optional linked-clone settings, then the annotation.
         var spec = new VirtualMachineCloneSpec();

         // Setting the specItem
         if (specItem != null)
         {
            // The customization is set only when a spec item is given; otherwise the server gets
            // no customization.
            spec.Customization = specItem.Spec;
         }

         // Setting the cloneSpec's RelocateSpec's host
         spec.Location = new VirtualMachineRelocateSpec();
         // With no host, the relocate spec leaves Host unset.
         if (host != null)
         {
            spec.Location.Host = InteropHelper.ConvertToMoRef(host.Id);
         }
         if (diskStorageFormat != null)
         {
            // Maps the disk format to a relocate transform. Thin becomes sparse; Thick and
            // EagerZeroedThick both become flat; any other value throws InvalidArgument. A null
            // format leaves Transform unset.
            switch (diskStorageFormat)
            {
               case VirtualDiskStorageFormat.Thin:
                  spec.Location.Transform =
                     VirtualMachineRelocateTransformation.sparse;
                  break;
               case VirtualDiskStorageFormat.Thick:
               case VirtualDiskStorageFormat.EagerZeroedThick:
                  spec.Location.Transform =
                     VirtualMachineRelocateTransformation.flat;
                  break;
               default:
                  throw new Types.V1.ErrorHandling.InvalidArgument(
                     "Client20_VMServiceImpl_GetCloneSpec_IvalidStorageFormat",
                     ErrorCategory.InvalidArgument,
                     ViCoreStrings.
                        Client20_VirtualDeviceServiceImpl_MoveAttachedVirtualHardDisk_IvalidStorageFormat,
                     VimExceptionSeverity.SystemError,
                     connectionId: _client.ConnectionId);
            }
         }
         // The pool is always set, so resourcePoolId must hold a valid reference id.
         spec.Location.Pool = InteropHelper.ConvertToMoRef(resourcePoolId);

         // If the datastore is not specified  - select an accesible datastore
         // from the compute resource
         if (storage == null)
         {
            // As in NewVM, an accessible datastore is taken from the config target when none is
            // given; if none is found, Datastore stays unset.
            var datastoreSummary =
               GetAccessibleDatastoreFromConfigTarget(configTarget);
            if (datastoreSummary != null)
            {
               spec.Location.Datastore = datastoreSummary.Datastore;
            }
         }
         else if (storage is Types.V1.DatastoreManagement.Datastore)
         {
            // Only a plain Datastore sets the target; any other storage kind, such as a datastore
            // cluster, leaves Datastore unset.
            spec.Location.Datastore = InteropHelper.ConvertToMoRef(
               storage.Id);
         }

         // A linked clone needs referenceSnapshot to be non-null, because its Id is read. The new
         // disks are then backed by child disks of that snapshot.
         if (linkedClone)
         {
            //set snapshot
            spec.Snapshot = InteropHelper.ConvertToMoRef(
               referenceSnapshot.Id);

            //set disk move type
            spec.Location.DiskMoveType =
               VirtualMachineRelocateDiskMoveOptions.createNewChildDiskBacking.
                  ToString();
         }

         //  Set the specConfig's annotation
         spec.Config = new VirtualMachineConfigSpec
                       {
                          Annotation = description
                       };

         return spec;
      }

      /// <summary>
      /// Generates a storage drs recommendation and the clone task is applied.
      /// </summary>
      /// <param name="location">Location of the target vm.</param>
      /// <param name="name">Target vm name</param>
      /// <param name="cloneSpec">VirtualMachineCloneSpec instance.</param>
      /// <param name="storage">Storage resource. In this case the storage have to be a datastore cluster.</param>
      /// <param name="vmId">Source vm id.</param>
      /// <param name="vimVM">
      /// A Vim.VirtualMachine instance. Used for retrieving the virtual disks
      /// of the source VM.
      /// </param>
      private ManagedObjectReference GenerateAndApplySdrsRecommendation(
         FolderInterop location, string name, VirtualMachineCloneSpec cloneSpec,
         StorageResourceInterop storage, string vmId, Vim.VirtualMachine vimVM,
         AdvancedOption[] options)
      {
         // Builds a clone placement request for a datastore cluster, asks the storage resource
         // manager for recommendations, and applies the first one, which returns the clone task.
         ManagedObjectReference taskMoref;
         var storagePod = new StoragePod(_client.ConnectivityService.ViNetClient,
                                         InteropHelper.ConvertToMoRef(storage.Id));
         // refresh live view for storagePod
         storagePod.UpdateViewData();
         // The initial VM config is built from the advanced options, the clone name and the source
         // VM's devices; an unset pod default for intra-VM affinity counts as true.
         var storageSpec = new StorageDrsPodSelectionSpec
                             {
                                StoragePod = InteropHelper.ConvertToMoRef(storage.Id),
                                InitialVmConfig = ExtractVmPodConfigForPlacement(
                                   InteropHelper.ConvertToMoRef(storage.Id), 
                                   CommonUtil.ConvertToList(options),
                                   name, 
                                   GetDevices(vimVM.Config),
                                   null,
                                   false, 
                                   storagePod.PodStorageDrsEntry.StorageDrsConfig.PodConfig.DefaultIntraVmAffinity ?? true)
                             };
         // Host, pool and config are copied from the clone spec, so the placement request matches
         // what a direct clone would have used.
         var spec = new StoragePlacementSpec
                      {
                         Type = "clone",
                         Vm = InteropHelper.ConvertToMoRef(vmId),
                         CloneName = name,
                         CloneSpec = cloneSpec,
                         ConfigSpec = cloneSpec.Config,
                         Folder = InteropHelper.ConvertToMoRef(location.Id),
                         Host = cloneSpec.Location.Host,
                         ResourcePool = cloneSpec.Location.Pool,
                         PodSelectionSpec = storageSpec
                      };

         var sdrs = new StorageResourceManager(_client.ConnectivityService.ViNetClient,
            _client.ConnectivityService.ViNetClient.ServiceContent.StorageResourceManager);

         try
         {
            var recommendation = sdrs.RecommendDatastores(spec);
            // An empty recommendation list goes to ThrowStorageDrsException instead of being
            // applied.
            if (CommonUtil.IsEmpty(recommendation.Recommendations))
            {
               ThrowStorageDrsException(recommendation);
            }
            // Recomendation applying
            taskMoref = sdrs.ApplyStorageDrsRecommendation_Task(new [] { recommendation.Recommendations[0].Key });
         }
         catch (Exception ex)
         {
            // Any exception raised in the try block, including one from ThrowStorageDrsException,
            // passes through ConvertRawServerException under this error id.
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VmServiceImpl_ApplySdrsRecommendation_ViError",
               ex);
         }
         return taskMoref;
      }

      /// <summary>
      /// Converts OSCustomizationSpecInterop to CustomizationSpecItem.
      /// </summary>
      /// <param name="spec">OSCustomizationSpecInterop.</param>
      /// <returns>CustomizationSpecItem.</returns>
      private CustomizationSpecItem GetSpecItem(
         OSCustomizationSpecInterop spec)
      {
         // Returns null when no spec is given; otherwise it returns a spec item from the guest
         // service.
         CustomizationSpecItem specItem = null;

         if (spec != null)
         {
            if (string.IsNullOrEmpty(spec.Name))
            {
               specItem = _client.VmGuestService.GetCustomizationSpecItem(
                  spec.Name);
            }
            else
            {
               // Each square bracket in the spec id gets a backtick before the id is passed to
               // GetOSCustomizationSpec, and the first returned spec is used.
               specItem = _client.VmGuestService.InitCustomizationSpecItem(
                  ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(
                     new[]
                     {
                        spec.Id.Replace("[", "`[").Replace("]", "`]"),
                     },
                     null, null, _client)[0]);
            }
         }
         return specItem;
      }
      #endregion 
      #region VMServiceImpl
      
      /// <summary>
      /// Entry point for new vm.
      /// </summary>
      public TaskInterop NewVM(VMHostInterop host, string name,
                               ResourcePoolInterop resourcePool, 
                               VAppInterop vApp, FolderInterop location,
                               StorageResourceInterop datastore,
                               long[] diskSizes, string[] diskPaths,
                               VirtualDiskStorageFormat? diskStorageFormat,
                               long memorySize, int cpuCount, bool hasFloppy,
                               bool hasCD, string guestId,
                               string alternateGuestName, string[] networks,
                               OSCustomizationSpecInterop customization, bool allowNested, bool isRequestedAsync,
                               string description,
                               HARestartPriority? haRestartPriority, 
                               HAIsolationResponse? haIsolationResponse, 
                               DrsAutomationLevel? drsAutomationLevel, 
                               VMSwapfilePolicy? vmSwapfilePolicy, 
                               VMVersion? vmVersion, 
                               AdvancedOption[] options)
      {
         // Uses the same pool/vApp/host folding as CloneVm before calling the container-based
         // NewVM overload; giving both a pool and a vApp is rejected.
         if (resourcePool != null && vApp != null)
         {
            string message =
               EvteTo.VimAutomation.ViCore.Impl.Resources.Strings.
                  Client20_VMServiceImpl_NewVM_BothRPAndVAppSpecified;
            const ErrorCategory errorCategory = ErrorCategory.InvalidArgument;
            const string errorId =
               "Client20_VMServiceImpl_RegisterVM_BothRPAndVAppSpecified";

            throw new Types.V1.ErrorHandling.InvalidArgument(
               errorId, errorCategory, message,
               VimExceptionSeverity.SystemError,
               connectionId: _client.ConnectionId);
         }

         // Priority order: resource pool, then vApp; the host becomes the container only when
         // neither is given.
         VIContainerInterop container = null;
         if (resourcePool != null)
         {
            container = resourcePool;
         }
         else if (vApp != null)
         {
            container = vApp;
         }
         // Example: vApp V with host H gives container V and host H; host H alone gives container
         // H and a null host, so the host is not passed twice.
         VMHostInterop targetHost;
         if (container != null)
         {
            targetHost = host;
         }
         else
         {
            container = host;
            targetHost = null;
         }

         // All other creation settings are passed through unchanged, along with the folded
         // container and host.
         return NewVM(
            targetHost, name, container, location, datastore, diskSizes,
            diskPaths, diskStorageFormat, memorySize, cpuCount, hasFloppy, hasCD,
            guestId, alternateGuestName, networks, customization,
            allowNested, isRequestedAsync, description, haRestartPriority,
            haIsolationResponse, drsAutomationLevel, vmSwapfilePolicy,
            vmVersion, options);       
      }
      #endregion
   }
}
