/*
 * Implements the reconfiguration side of the VM service: editing a VM's settings, registering a
 * VM, building clone specifications and turning task results back into VM objects. UpdateVM builds
 * one VirtualMachineConfigSpec from the supplied values, starts the server reconfigure task, then
 * applies cluster HA/DRS settings separately through GetVmParentClusterMoRef and
 * ConfigureVmDasAndDrs. After that it chains client-side tasks on top of the server task: a
 * hardware upgrade, or a guest customization, and optionally conversion to a template. The private
 * helpers are shared with the other parts of VmServiceImpl that use the same _client connection
 * and its caches.
 */
#region Using Directives

using System;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.Sdk.Util10.Task;

using TaskViCore = EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

#endregion


namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmServiceImpl
   {
      /// <summary>
      /// Retrieves VirtualMachine from task results
      /// </summary>
      /// <param name="taskResult"></param>
      /// <returns></returns>
      private VirtualMachineImpl GetVmTaskResult(
          object taskResult)
      {
         // The result stays null unless one of the branches below finds or casts a VM; in the
         // error branch it is still null if ProcessError returns.
         var virtualMachine = (VirtualMachineImpl)null;

         if (taskResult is Types.V1.Inventory.VirtualMachine)
         {
            virtualMachine = (VirtualMachineImpl)taskResult;
         }
         else if (taskResult is string)
         {
            // A string result is a distinguished name; only the value of its relative part is used
            // as the inventory id to look up.
            virtualMachine = (VirtualMachineImpl)_client.InventoryService.GetVmById(
                    DistinguishedName.GetRdnValue((string)taskResult));
         }

         // Handle the cloned/restored VMs returned by vSphere APIs.
         else if (taskResult is ApplyStorageRecommendationResult)
         {
            virtualMachine = (VirtualMachineImpl)_client.InventoryService.GetVmById(
                    InteropHelper.ConvertToStringId(((ApplyStorageRecommendationResult)taskResult).Vm));
         }

         // Process errors
         else if (taskResult is Sdk.Types.V1.ErrorHandling.VimException.VimException)
         {
            // Server errors are routed through the shared error service instead of being cast to a
            // VM.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(
                (Sdk.Types.V1.ErrorHandling.VimException.VimException)taskResult);
         }

         else
         {
            // Any other result type is treated as unexpected, so new task result types must get
            // their own branch here.
            throw new ApplicationException(
                "Unexpected task result type: " +
                taskResult.GetType());
         }

         return virtualMachine;
      }

      /// <summary>
      /// Maps the public VMVersion enum to the hardware version string the server API expects, for
      /// example VMVersion.v8 gives "vmx-08".
      /// </summary>
      private string VMVersionToApiType(
          VMVersion vmVersion)
      {
         var message = "";
         switch (vmVersion)
         {
            case VMVersion.v4:
               message = "vmx-04";
               break;

            case VMVersion.v7:
               message = "vmx-07";
               break;

            case VMVersion.v8:
               message = "vmx-08";
               break;

            case VMVersion.v9:
               message = "vmx-09";
               break;

            // Versions without a case fall through and produce an empty string, which is returned
            // unchanged.
            default:
               break;
         }

         return message;
      }

      /// <summary>
      /// Builds the clone spec used when a VM is created by cloning; optional inputs that are null
      /// or empty are left unset so the server chooses them.
      /// </summary>
      private VirtualMachineCloneSpec GenerateCloneSpec(
          string resourcePoolId,
          VMHostInterop host,
          OSCustomizationSpecInterop customization,
          string datastoreId,
          VirtualDiskStorageFormat? diskStorageFormat,
          string description,
          bool allowNested)
      {
         var spec = new VirtualMachineCloneSpec();

         if (customization != null)
         {
            // Non-persistent specs exist only on the client, so they are initialized from the
            // passed object; every other type is fetched by name from the server's stored
            // specifications.
            spec.Customization = customization.Type != OSCustomizationSpecType.NonPersistent
                ? _client.VmGuestService.GetCustomizationSpecItem(customization.Name).Spec
                : _client.VmGuestService.InitCustomizationSpecItem(customization).Spec;
         }

         var resourcePoolMoRef = InteropHelper.ConvertToMoRef(resourcePoolId);
         // The clone is always created as a regular VM, never as a template.
         spec.Template = false;
         spec.Location = new VirtualMachineRelocateSpec();
         // A null or empty datastore id leaves the datastore unset rather than converting an empty
         // id.
         spec.Location.Datastore = !string.IsNullOrEmpty(datastoreId) ? InteropHelper.ConvertToMoRef(datastoreId) : null;
         spec.Location.Host = host == null ? null : InteropHelper.ConvertToMoRef(host.Id);
         spec.Location.Pool = resourcePoolMoRef;

         // A null format leaves Transform unset, so the disks are not converted during the clone.
         if (diskStorageFormat != null)
         {
            switch (diskStorageFormat.Value)
            {
               // Thin maps to sparse and EagerZeroedThick maps to flat; any other format value is
               // rejected below.
               case VirtualDiskStorageFormat.Thin:
                  spec.Location.Transform = VirtualMachineRelocateTransformation.sparse;
                  break;

               case VirtualDiskStorageFormat.EagerZeroedThick:
                  spec.Location.Transform = VirtualMachineRelocateTransformation.flat;
                  break;

               default:
                  throw new InvalidArgument("Client20_VMServiceImpl_GetnerateCloneSpec_IvalidStorageFormat",
                      Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                      Strings.Client20_VirtualDeviceServiceImpl_MoveAttachedVirtualHardDisk_IvalidStorageFormat,
                      Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
            }
         }

         spec.Config = new VirtualMachineConfigSpec();
         // The description becomes the VM's annotation; a null description is assigned as null.
         spec.Config.Annotation = description;

         if (allowNested)
         {
            // ExtraConfig holds exactly one option here, so this line replaces any other extra
            // configuration in this spec.
            spec.Config.ExtraConfig = new OptionValue[1];
            spec.Config.ExtraConfig[0] = new OptionValue();
            spec.Config.ExtraConfig[0].Key = "vmx.allowNested";
            spec.Config.ExtraConfig[0].Value = "true";
         }

         return spec;
      }

      /// <summary>
      /// Ensures Storage DRS is enabled for <paramref name="storage"/>
      /// </summary>
      /// <param name="storage"></param>
      private void AssertStorageDrsEnabled(DatastoreCluster storage)
      {
         // Builds a view on the datastore cluster and loads only the one property path checked
         // below, to keep the server query small.
         var pod = new StoragePod(_client.ConnectivityService.ViNetClient, 
             InteropHelper.ConvertToMoRef(storage.Id));
         pod.UpdateViewData(new[] { "podStorageDrsEntry.storageDrsConfig.podConfig.enabled" });
         // Throws InvalidArgument, naming the cluster, when Storage DRS is disabled; otherwise
         // returns without effect.
         if (!pod.PodStorageDrsEntry.StorageDrsConfig.PodConfig.Enabled)
         {
            throw new InvalidArgument("Client20_VMServiceImpl_AssertStorageDrsEnabled_StorageDrsIsDisabled",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                string.Format(Strings.Client20_VMServiceImpl_AssertStorageDrsEnabled_StorageDrsIsDisabled,
                              storage.Name),
                    Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null,null,null, _client.ConnectionId);
         }
      }

      #region VmService implementation

      /// <summary>
      /// Picks the container that receives the registered VM and passes it to the overload that
      /// takes one container entity.
      /// </summary>
      public TaskInterop RegisterVM(string vmFilePath, string name, string description,
                                     FolderInterop location,
                                     ResourcePoolInterop resourcePool, VAppInterop vApp,
                                     VMHostInterop host, HARestartPriority? haRestartPriority,
                                     HAIsolationResponse? haIsolationResponse,
                                     DrsAutomationLevel? drsAutomationLevel,
                                     bool isRequestedAsync)
      {
         // A resource pool and a vApp are mutually exclusive targets.
         if (resourcePool != null && vApp != null)
         {
            throw new InvalidArgument("Client20_VMServiceImpl_RegisterVM_BothRPAndVAppSpecified",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                Strings.Client20_VMServiceImpl_NewVM_BothRPAndVAppSpecified,
                    Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         VIContainerInterop entity = null;
         if (resourcePool != null)
         {
            entity = resourcePool;
         }
         else if (vApp != null)
         {
            entity = vApp;
         }

         // With neither a pool nor a vApp, the host itself becomes the container; for example
         // pool=null, vApp=null, host=H gives entity=H and host=null.
         if (entity == null)
         {
            entity = host;
            // The host is cleared so the overload does not receive the same host as both container
            // and target host.
            host = null;
         }

         return RegisterVM(vmFilePath, name, description, location, entity, host,
                            haRestartPriority, haIsolationResponse, drsAutomationLevel, isRequestedAsync);
      }

      /// <summary>
      /// Finds the guest OS descriptor that the VM's host supports for a guest id, or returns null
      /// when the host lists no matching id.
      /// </summary>
      internal GuestOsDescriptor GetVmGuestOsDescriptor(VirtualMachineInterop vm, string guestId)
      {
         GuestOsDescriptor hostGuestOs = null;
         var configTarget = _client.ComputeResourceService.TryGetHostConfigOption(vm.VMHostId);

         if (string.IsNullOrEmpty(guestId))
         {
            // An empty or null guest id is treated as the generic other-guest identifier.
            guestId = VirtualMachineGuestOsIdentifier.otherGuest.ToString();
         }

         foreach (var guestOS in configTarget.GuestOSDescriptor)
         {
            // The comparison ignores case and the first matching descriptor wins.
            if (guestOS.Id.Equals(guestId,
                StringComparison.OrdinalIgnoreCase))
            {
               hostGuestOs = guestOS;
               break;
            }
         }

         return hostGuestOs;
      }

      /// <summary>
      /// Public entry point; it casts the interop objects to their Impl types, so objects of other
      /// implementations fail with InvalidCastException.
      /// </summary>
      public TaskInterop UpdateVM(
          VirtualMachineInterop vm,
          string name,
          string description,
          long? memorySize,
          int? cpuCount,
          string guestId,
          string alternateGuestName,
          OSCustomizationSpecInterop customization,
          bool allowNested,
          bool isRequestedAsync,
          HARestartPriority? haRestartPriority,
          HAIsolationResponse? haIsolationResponse,
          DrsAutomationLevel? drsAutomationLevel,
          bool toTemplate,
          VMSwapfilePolicy? vmSwapfilePolicy,
          VMVersion? version)
      {
         return UpdateVM(
                 (VirtualMachineImpl)vm,
                 name,
                 description,
                 memorySize,
                 cpuCount,
                 guestId,
                 alternateGuestName,
                 (OSCustomizationSpecImpl)customization,
                 allowNested,
                 isRequestedAsync,
                 haRestartPriority,
                 haIsolationResponse,
                 drsAutomationLevel,
                 toTemplate,
                 vmSwapfilePolicy,
                 version);
      }

      public TaskInterop UpdateVM(SnapshotInterop snapshot, bool isRequestedAsync)
      {
         // The snapshot is likewise cast to SnapshotImpl before the overload is called.
         return UpdateVM((VM.SnapshotImpl)snapshot, isRequestedAsync);
      }

      /// <summary>
      /// Reconfigures the VM and returns the task the caller waits on: the template task when
      /// toTemplate is set, otherwise the reconfigure or customization task wrapped to watch VM
      /// questions.
      /// </summary>
      private TaskInterop UpdateVM(VirtualMachineImpl vm,
          string name,
          string description,
          long? memorySize,
          int? cpuCount,
          string guestId,
          string alternateGuestName,
          OSCustomizationSpecImpl customization,
          bool allowNested,
          bool isRequestedAsync,
          HARestartPriority? haRestartPriority,
          HAIsolationResponse? haIsolationResponse,
          DrsAutomationLevel? drsAutomationLevel,
          bool toTemplate,
          VMSwapfilePolicy? vmSwapfilePolicy,
          VMVersion? version)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
         // The host config target supplies the host CPU count used to validate cpuCount.
         var configTarget = _client.ComputeResourceService.TryGetViNetHostConfigTarget(vm.VMHostId);

         // We are allowing no-op reconfiguration incase only customization spec is specified.
         // hence the memory and cpu validation is performed only if the user have specified
         // values (as for the name and description)
         if (memorySize.HasValue)
         {
            TryValidateVmMemorySize(memorySize.Value);
         }
         if (cpuCount.HasValue)
         {
            SharedParameterHelper.TryValidateVmCpuCount(cpuCount.Value, configTarget.NumCpus);
         }

         var spec = new VirtualMachineConfigSpec();
         if (!string.IsNullOrEmpty(name))
         {
            spec.Name = MoServiceImpl.EncodeViName(name);
         }
         // A null description leaves the annotation unchanged, while an empty string is sent and
         // clears it.
         if (description != null)
         {
            spec.Annotation = description;
         }
         // Values that pass validation but are zero or negative are left out of the spec, so the
         // current memory and CPU settings stay unchanged.
         if (memorySize != null &&
             memorySize > 0)
         {
            spec.MemoryMB = memorySize;
         }
         if (cpuCount != null &&
             cpuCount > 0)
         {
            spec.NumCPUs = cpuCount;
         }
         if (!string.IsNullOrEmpty(guestId) ||
             !string.IsNullOrEmpty(alternateGuestName))
         {
            // When either guest value is given, both are checked against the guest OS list of the
            // VM's host and both are sent, even if one of them is empty.
            var configOption = _client.ComputeResourceService.TryGetHostConfigOption(vm.VMHostId);            
            TryValidateGuestId(guestId, alternateGuestName, configOption.GuestOSDescriptor);

            spec.GuestId = guestId;
            spec.AlternateGuestName = alternateGuestName;
         }

         if (allowNested)
         {
            // Set the "VirtualVT/VirtualExec" hardware assist feature value if the CPU is capable of
            // operating as host in VM scenario
            spec.ExtraConfig = new OptionValue[1];
            spec.ExtraConfig[0] = new OptionValue();
            spec.ExtraConfig[0].Key = "vmx.allowNested";
            spec.ExtraConfig[0].Value = "true";
         }

         if (vmSwapfilePolicy != null)
         {
            // The public swap file policy is converted to the API's swap placement value by the
            // compute resource service's helper.
            spec.SwapPlacement = ComputeResourceServiceImpl.VMSwapfilePolicyToApiType(vmSwapfilePolicy.Value);
         }

         var viNetClient = _client.ConnectivityService.ViNetClient;

         var vmView =
             new VirtualMachine(viNetClient, vm.MoRef);

         // This method will throw the correct error in case the VM is disconnected/orphaned or inaccessible.
         TryValidateVmConnectionState(vmView);

         // The reconfigure task is started even when the spec carries no changes, so a call with
         // only a customization spec still produces a server task to build on.
         ManagedObjectReference vmTaskMoRef;
         try
         {
            vmTaskMoRef =
                vmView.ReconfigVM_Task(spec);
         }
         catch (Exception e)
         {
            // Raw server exceptions are converted to the client's error types before they leave
            // this method.
            throw _client.ErrorService.ConvertRawServerException(
                "Client20_VmServiceImpl_NewVM_ViError", e);
         }

         // Builds the task's distinguished name from the connection id plus a Task part holding
         // the server task id, which is the form GetTaskById expects.
         string cmdletViTaskId = DistinguishedName.AppendRdn(_client.ConnectionId,
                 "Task", InteropHelper.ConvertToStringId(vmTaskMoRef));

         // DAS and DRS configuration are away from reconfigure-VM task, so they cannot be atomically
         //  executed along with configuration
         if (haRestartPriority != null ||
             haIsolationResponse != null ||
             drsAutomationLevel != null)
         {
            // HA and DRS settings live on the parent cluster, so they are applied after the
            // reconfigure task starts and are not part of it.
            var clusterId = InteropHelper.ConvertToStringId(GetVmParentClusterMoRef(vm));
            try
            {
               ConfigureVmDasAndDrs(vm.Id, clusterId, haRestartPriority, haIsolationResponse, drsAutomationLevel, false);
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // VimExceptions from the cluster update go to the error service instead of failing
               // the whole update; other exceptions still propagate.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }

         TaskInterop resultTask;
         if (customization == null)
         {
            // Without customization the result is the reconfigure task, labeled as an UPDATE_VM
            // cmdlet task.
            resultTask = _client.TaskService.GetTaskById(cmdletViTaskId,
                (_ => new CmdletTaskInfoImpl(TaskViCore.CmdletTaskNameListViCore.UPDATE_VM, isRequestedAsync)));

            if (version != null)
            {
               // A requested hardware upgrade becomes a client-side task built on the reconfigure
               // task; the version is applied only on this branch, not when customization is
               // given.
               resultTask = ClientSideTaskImpl.Run("UpgradeVM_Task",
                    resultTask,
                    0.2,
                    (task, result) =>
                    {
                       try
                       {
                          vmView.UpgradeVM(VMVersionToApiType(version.Value));
                       }
                       catch (Exception e)
                       {
                          throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_UpdateVM_UpgradeVM_ViError", e);
                       }
                       // Cached VM objects are invalidated so the returned VM is read again and
                       // shows the new hardware version.
                       _client.MoCacheService.InvalidateCacheByType(typeof(Types.V1.Inventory.VirtualMachine));
                       return _client.MoService.GetMoByMoRef<VirtualMachineInterop>(vm.MoRef);
                    });               
            }
         }
         else
         {
            // Customization needs one NIC mapping per network adapter; for example 2 adapters and
            // 1 mapping throws InvalidArgument.
            if (vm.NetworkAdapters.Length != customization.NicMapping.Length)
            {
               throw new InvalidArgument("Client20_VmHostServiceImpl_CustomizeVM_NetworkAdapterCountMismatch",
                   Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                   Strings.Client20_VmHostServiceImpl_CustomizeVM_NetworkAdapterCountMismatch,
                       Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, vm,
                       null,
                       null, _client.ConnectionId);
            }

            var vmTask = _client.TaskService.GetTaskById(cmdletViTaskId,
                (_ => new CmdletTaskInfoImpl(TaskViCore
                    .CmdletTaskNameListViCore
                    .UPDATE_VM_CUSTOMIZATION, isRequestedAsync)));

            // The customization runs in a client-side task that receives the reconfigure task, so
            // it works from the server task's result.
            resultTask = ClientSideTaskImpl.Run(callback:
                ((task, result) => VmCustomizationCallback(vmTask, customization, isRequestedAsync)));
         }

         TaskInterop templateTask = null;

         if (toTemplate)
         {
            // Converting to a template runs as another client-side task that first blocks until
            // resultTask (reconfigure, upgrade or customization) has finished.
            templateTask = ClientSideTaskImpl.Run(callback: (task, result) =>
            {
               // The terminating error scope makes errors reported while waiting stop this
               // callback before the VM is marked as a template.
               var errorCallback = ErrorCallbackScope.CreateTerminatingScope();
               using (errorCallback)
               {
                  // Because we need to wait for the task to finish we're using blocking WaitForTask
                  _client.TaskService.WaitForTask(resultTask, ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
               }

               // Mark the VM as template
               vmView.MarkAsTemplate();

               // The whole object cache is cleared because the VM now appears as a template
               // object.
               _client.MoCacheService.ClearCache();
               return new TemplateImpl(vm.Uid);
            });
         }

         // The template task takes precedence; otherwise the result task is wrapped to watch for
         // VM questions while it runs.
         return templateTask ?? WrapInVMQuestionWatchingTask(resultTask, task => resultTask.CmdletTaskInfo, vm);
      }

      /// <summary>
      /// Retrieves the cluster moRef for <code>vm</code>
      /// </summary>
      /// <param name="vm"></param>
      /// <returns></returns>
      private ManagedObjectReference GetVmParentClusterMoRef(VirtualMachineInterop vm)
      {
         ManagedObjectReference moRef = null;

         // Let's check if the VM is part of a cluster
         var parentEntityResult = _client.InventoryService.GetClusterByVm(vm);
         // Only the first property of the first result is read; an empty result or empty property
         // set gives null.
         if (parentEntityResult.Length > 0 && parentEntityResult[0].PropSet.Length > 0)
         {
            var clusterMoRef = (ManagedObjectReference)parentEntityResult[0].PropSet[0].Val;
            // This is how DAS and DRS understands that a container is a cluster. In examples folders and
            // resource pools containing clusters are not supported.
            if (clusterMoRef.Type == @"ClusterComputeResource")
            {
               // We now know this will be our base
               moRef = clusterMoRef;
            }
         }

         return moRef;
      }

      /// <summary>
      /// Configures a VM for HA and DRS
      /// It does not invoke any task, because the DAS and DRS
      /// configuration methods are not asynchronous.
      /// </summary>
      /// <param name="vmId"></param>
      /// <param name="clusterId"></param>
      /// <param name="haRestartPriority"></param>
      /// <param name="haIsolationResponse"></param>
      /// <param name="drsAutomationLevel"></param>
      /// <param name="isAdd">If <code>true</code> the VM will be added to the
      /// clusters DAS and DRS cinfiguration. If <code>false</code> it will
      /// edit the clusters DAS and DRS configuration</param>
      private void ConfigureVmDasAndDrs(string vmId, string clusterId,
          HARestartPriority? haRestartPriority,
          HAIsolationResponse? haIsolationResponse,
          DrsAutomationLevel? drsAutomationLevel, bool isAdd)
      {
         // Any HA or DRS setting requires the VM to be in a cluster, so an empty cluster id fails
         // with NotInClusterException.
         if (haRestartPriority != null ||
             haIsolationResponse != null ||
             drsAutomationLevel != null)
         {
            if (string.IsNullOrEmpty(clusterId))
            {
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                   "Client20_VMServiceImpl_ConfigureVmDasAndDrs_VmNotInCluster",
                   Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation, null, null,
                   typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotInClusterException),
                   ResourceHelper.ResourceService, _client.ConnectionId);
            }
         }

         // With a cluster id present the cluster's current HA and DRS state is read, even when no
         // setting was passed.
         if (!string.IsNullOrEmpty(clusterId))
         {
            var fullClusterMoRef = InteropHelper.ConvertToMoRef(clusterId);

            var dasEnabled = false;
            var drsEnabled = false;
            _client.ComputeResourceService.GetClusterHAandDRSInfo(fullClusterMoRef,
                out dasEnabled, out drsEnabled);

            // A DRS automation level can only be set on a cluster with DRS enabled.
            if (!drsEnabled &&
                drsAutomationLevel != null)
            {
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                   "Client20_VMServiceImpl_ConfigureVmDasAndDrs_ClusterDrsNotEnabled",
                   Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation, null, null,
                   typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotInClusterException),
                   ResourceHelper.ResourceService, _client.ConnectionId);
            }

            // Restart priority and isolation response both require HA (DAS) to be enabled on the
            // cluster.
            if (!dasEnabled &&
                (haRestartPriority != null ||
                 haIsolationResponse != null))
            {
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                   "Client20_VMServiceImpl_ConfigureVmDasAndDrs_ClusterDasNotEnabled",
                   Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation, null, null,
                   typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotInClusterException),
                   ResourceHelper.ResourceService, _client.ConnectionId);
            }

            // Servers with API 2.5 or later use the 2.5 implementation; older servers fall back to
            // the 2.0 one, both receiving the same arguments.
            if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
               ConfigureVmDasAndDrs25(vmId, clusterId, haRestartPriority,
                   haIsolationResponse, drsAutomationLevel, isAdd);
            }
            else
            {
               ConfigureVmDasAndDrs20(vmId, clusterId, haRestartPriority,
                   haIsolationResponse, drsAutomationLevel, isAdd);
            }
         }
      }

      #endregion
   }
}
