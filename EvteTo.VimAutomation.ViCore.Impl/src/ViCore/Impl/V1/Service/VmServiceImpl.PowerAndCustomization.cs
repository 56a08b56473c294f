/*
 * Implements the power, snapshot-revert, guest-customization and cluster HA/DRS override
 * operations of the VM service by building server-side specs and issuing managed-object calls on
 * the connected client. Most public methods check the connection, start one server task, wrap its
 * reference as a TaskInterop through the task service, and return it without waiting. StartVM and
 * KillVM instead return client-side tasks that poll or chain several server tasks. The two
 * ConfigureVmDasAndDrs variants share CheckVmDasAndDrsConfiguration to choose between adding and
 * editing a per-VM cluster override. Server faults caught around calls are turned into client
 * errors by ErrorService.ConvertRawServerException with a per-operation message key.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Diagnostics;
   using System.Web.Services.Protocols;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Util10.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10.Task;
   using Types = EvteTo.VimAutomation.ViCore.Types.V1;
   using VimErrorHandling = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using Resources = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
   using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;


   /// <summary>
   /// Vm Service impl.
   /// </summary>
   public partial class VmServiceImpl : VmService
   {
      #region 2.5 implementation - to be removed once vCloud supports the feature.

      /// <summary>
      /// Implementation for ConfigureVmDasAndDrs() method call for back-ends. V2.5
      /// </summary>
      /// <param name="vmId">Target VM id.</param>
      /// <param name="clusterId">Cluster id.</param>
      /// <param name="haRestartPriority">VM DAS restart priority.</param>
      /// <param name="haIsolationResponse">VM HA isolation response.</param>
      /// <param name="drsAutomationLevel">VM DRS autmation level.</param>
      /// <param name="isAdd">True to add VM, false to remove the VM.</param>
      private void ConfigureVmDasAndDrs25(
         string vmId,
         string clusterId,
         Types.Cluster.HARestartPriority? haRestartPriority,
         Types.Cluster.HAIsolationResponse? haIsolationResponse,
         Types.Cluster.DrsAutomationLevel? drsAutomationLevel,
         bool isAdd)
      {
         // When none of the three settings is given there is nothing to send, so the method
         // returns before any server round trip and before any cluster lookup.
         if (!haRestartPriority.HasValue &&
            !haIsolationResponse.HasValue &&
            !drsAutomationLevel.HasValue)
            return;

         // Collects whichever of the HA and DRS per-VM overrides are requested; configSpecSet
         // records whether anything was actually placed in it, because the DRS branch can end up
         // adding nothing.
         ClusterConfigSpecEx clusterSpec = new ClusterConfigSpecEx();
         bool configSpecSet = false;

         // Execute the Modify and Remove operations only if the VM is already configured.
         // Otherwise, execute Add.
         bool isVmDasConfigured = false;
         bool isVmDrsConfigured = false;

         // On add the VM is assumed to have no override yet, so both flags stay false and every
         // spec below uses the add operation; only otherwise is the cluster queried for existing
         // entries.
         if (!isAdd)
         {
            CheckVmDasAndDrsConfiguration(vmId, clusterId, out isVmDasConfigured, out isVmDrsConfigured);
         }

         // We do not support changing the startOrder. This is to
         // prevent the other recently added VMs restarted before any VMs
         // whose DAS restart priority is High.
         if (haRestartPriority.HasValue || haIsolationResponse.HasValue)
         {
            // The HA override is keyed by the VM's managed object reference, which ties this entry
            // to that one VM inside the cluster configuration.
            ClusterDasVmConfigSpec dasVmConfigSpec = new ClusterDasVmConfigSpec();
            dasVmConfigSpec.Info = new ClusterDasVmConfigInfo();
            dasVmConfigSpec.Info.Key = InteropHelper.ConvertToMoRef(vmId);

            dasVmConfigSpec.Info.DasSettings = new ClusterDasVmSettings();
            if (haRestartPriority.HasValue)
            {
               string haRestartPriorityName = haRestartPriority.Value.ToString();
               // The enum name is sent with only its first letter lowercased; for example a member
               // named High becomes "high" and a two-word name like LowMedium would become
               // "lowMedium".
               dasVmConfigSpec.Info.DasSettings.RestartPriority = haRestartPriorityName[0].ToString().ToLower() + haRestartPriorityName.Substring(1);
            }

            if (haIsolationResponse.HasValue)
            {
               // Isolation response is translated by the compute-resource service helper rather
               // than by name, so its wire form may differ from the enum name.
               dasVmConfigSpec.Info.DasSettings.IsolationResponse = ComputeResourceServiceImpl.HAIsolationResponseToApiType(haIsolationResponse.Value);
            }  

            // An existing HA entry for this VM is edited; otherwise a new one is added, since
            // adding a duplicate key or editing a missing one would be rejected by the server.
            dasVmConfigSpec.Operation = isVmDasConfigured ? ArrayUpdateOperation.edit : ArrayUpdateOperation.add;

            clusterSpec.DasVmConfigSpec = new ClusterDasVmConfigSpec[] { dasVmConfigSpec };
            configSpecSet = true;
         }

         // DRS is handled separately from HA, so one call can carry both a HA entry and a DRS
         // entry in the same cluster spec.
         if (drsAutomationLevel.HasValue)
         {
            ClusterDrsVmConfigSpec drsVmConfigSpec = new ClusterDrsVmConfigSpec();
            // AsSpecifiedByCluster means the VM should follow the cluster default, which is
            // expressed by deleting the VM's own DRS entry rather than by setting a value.
            if (drsAutomationLevel.Value == Types.Cluster.DrsAutomationLevel.AsSpecifiedByCluster)
            {
               // If no DRS entry exists there is nothing to remove, so the DRS spec is dropped;
               // when HA was not requested either, configSpecSet stays false and no task is
               // started.
               if (isVmDrsConfigured)
               {
                  drsVmConfigSpec.Operation = ArrayUpdateOperation.remove;
                  drsVmConfigSpec.RemoveKey = InteropHelper.ConvertToMoRef(vmId);

                  configSpecSet = true;
                  clusterSpec.DrsVmConfigSpec = new ClusterDrsVmConfigSpec[] { drsVmConfigSpec };
               }
            }
            else
            {
               drsVmConfigSpec.Info = new ClusterDrsVmConfigInfo();
               drsVmConfigSpec.Info.Key = InteropHelper.ConvertToMoRef(vmId);
               if (drsAutomationLevel.Value == Types.Cluster.DrsAutomationLevel.Disabled)
               {
                  // Disabled is sent as Enabled=false with no behavior; every other level enables
                  // DRS for the VM and carries a behavior.
                  drsVmConfigSpec.Info.Enabled = false;
               }
               else
               {
                  drsVmConfigSpec.Info.Enabled = true;
                  // The whole level name is lowercased before being mapped to DrsBehavior by name;
                  // for example a level named Manual is looked up as "manual".
                  drsVmConfigSpec.Info.Behavior = CommonUtil.ConvertEnumNameBased<DrsBehavior>(drsAutomationLevel.ToString().ToLower());
               }

               drsVmConfigSpec.Operation = isVmDrsConfigured ? ArrayUpdateOperation.edit : ArrayUpdateOperation.add;

               configSpecSet = true;
               clusterSpec.DrsVmConfigSpec = new ClusterDrsVmConfigSpec[] { drsVmConfigSpec };
            }
         }

         // Reconfigure the VM if needed
         if (configSpecSet)
         {
            // Create a cluster object to start the task.
            ManagedObjectReference moRef = null;
            // The reconfiguration is issued against the cluster, not the VM, because per-VM HA and
            // DRS overrides live in the cluster configuration.
            var cluster = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(clusterId));

            try
            {
               // Only a SoapException from starting the task is converted here; lookup of the task
               // object below happens outside the try block.
               moRef = cluster.ReconfigureComputeResource_Task(clusterSpec, true);
            }
            catch (SoapException soapEx)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_ConfigureVmDasAndDrs25_ViError", soapEx);
            }

            // The task is looked up with a null info provider, so no cmdlet task name is attached,
            // unlike the 2.0 variant.
            TaskInterop configureVmDasAndDrsTask = _client.TaskService.GetTaskById(
               _client.MoService.MoRefToUid(moRef, "Task"), null);

            // The wait runs inside the scope from CreateTerminatingScope, which is disposed when
            // the wait returns or throws.
            using (VimErrorHandling.ErrorCallbackScope.CreateTerminatingScope())
            {
               _client.TaskService.WaitForTask(configureVmDasAndDrsTask, ExceptionHelper.ErrorReportingProgressCallback);
            }
         }
      }
      #endregion

      #region 2.0 implementation - to be removed once vCloud supports the feature.
      /// <summary>
      /// Implementation for ConfigureVmDasAndDrs() method call for back-ends. V2.0
      /// </summary>
      /// <param name="vmId">Target VM id.</param>
      /// <param name="clusterId">Cluster id.</param>
      /// <param name="haRestartPriority">VM DAS restart priority.</param>
      /// <param name="haIsolationResponse">VM HA isolation response.</param>
      /// <param name="drsAutomationLevel">VM DRS autmation level.</param>
      /// <param name="isAdd">True to add VM, false to remove the VM.</param>
      private void ConfigureVmDasAndDrs20(
         string vmId,
         string clusterId,
         Types.Cluster.HARestartPriority? haRestartPriority,
         Types.Cluster.HAIsolationResponse? haIsolationResponse,
         Types.Cluster.DrsAutomationLevel? drsAutomationLevel,
         bool isAdd)
      {
         // Same early exit as the 2.5 variant: with no settings given no spec is built and the
         // server is not contacted.
         if (!haRestartPriority.HasValue &&
            !haIsolationResponse.HasValue &&
            !drsAutomationLevel.HasValue)
            return;

         // The older ClusterConfigSpec type is used here, and there is no remove path for
         // AsSpecifiedByCluster in this variant.
         ClusterConfigSpec clusterSpec = new ClusterConfigSpec();
         bool configSpecSet = false;

         // Execute the Modify operation only if the VM is already configured.
         // Otherwise, execute Add.
         bool isVmDasConfigured = false;
         bool isVmDrsConfigured = false;

         if (!isAdd)
         {
            CheckVmDasAndDrsConfiguration(vmId, clusterId, out isVmDasConfigured, out isVmDrsConfigured);
         }

         // We do not support changing the startOrder. This is to
         // prevent the other recently added VMs restarted before any VMs
         // whose DAS restart priority is High.
         if (haRestartPriority.HasValue || haIsolationResponse.HasValue)
         {
            ClusterDasVmConfigSpec dasVmConfigSpec = new ClusterDasVmConfigSpec();
            dasVmConfigSpec.Info = new ClusterDasVmConfigInfo();
            dasVmConfigSpec.Info.Key = InteropHelper.ConvertToMoRef(vmId);

            if (haRestartPriority.HasValue)
            {
               // Here the restart priority is mapped to DasVmPriority purely by enum name, with no
               // change of case as in the 2.5 variant.
               dasVmConfigSpec.Info.RestartPriority = CommonUtil.ConvertEnumNameBased<DasVmPriority>(haRestartPriority);
            }

            if (haIsolationResponse.HasValue)
            {
               // Map to powerOffVm.
               bool? powerOffIsolation = ComputeResourceServiceImpl.HAIsolationResponseToApiType20(haIsolationResponse.Value);

               if (powerOffIsolation.HasValue)
               {
                  dasVmConfigSpec.Info.PowerOffOnIsolation = (bool)powerOffIsolation; 
               }
            }

            dasVmConfigSpec.Operation = isVmDasConfigured ? ArrayUpdateOperation.edit : ArrayUpdateOperation.add;

            clusterSpec.DasVmConfigSpec = new ClusterDasVmConfigSpec[] { dasVmConfigSpec };
            configSpecSet = true;
         }

         if (drsAutomationLevel.HasValue)
         {
            ClusterDrsVmConfigSpec drsVmConfigSpec = new ClusterDrsVmConfigSpec();
            drsVmConfigSpec.Info = new ClusterDrsVmConfigInfo();
            drsVmConfigSpec.Info.Key = InteropHelper.ConvertToMoRef(vmId);
            // In this variant every level other than Disabled, including AsSpecifiedByCluster, is
            // sent as an enabled entry whose behavior comes from the lowercased level name.
            if (drsAutomationLevel.Value == Types.Cluster.DrsAutomationLevel.Disabled)
            {
               drsVmConfigSpec.Info.Enabled = false;
            }
            else
            {
               drsVmConfigSpec.Info.Enabled = true;
               drsVmConfigSpec.Info.Behavior = CommonUtil.ConvertEnumNameBased<DrsBehavior>(drsAutomationLevel.ToString().ToLower());
            }

            drsVmConfigSpec.Operation = isVmDrsConfigured ? ArrayUpdateOperation.edit : ArrayUpdateOperation.add;

            configSpecSet = true;
            clusterSpec.DrsVmConfigSpec = new ClusterDrsVmConfigSpec[] { drsVmConfigSpec };
         }

         // Reconfigure the VM if needed
         if (configSpecSet)
         {
            // The provider attaches the UPDATE_VM_DRS_AND_DAS_CONFIG cmdlet task name to the
            // server task so it is reported under that name.
            var taskProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.UPDATE_VM_DRS_AND_DAS_CONFIG, false));
            
            var cluster = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(clusterId));
            TaskInterop updateVmConfigSpecTask = null;

            // Unlike the 2.5 variant, starting the task and looking it up share one try block, and
            // any exception type is converted.
            try
            {
               ManagedObjectReference moRef = cluster.ReconfigureCluster_Task(clusterSpec, true);

               updateVmConfigSpecTask = _client.TaskService.GetTaskById(
                                          _client.MoService.MoRefToUid(moRef, "Task"), taskProvider);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_ConfigureVmDasAndDrs20_ViError", ex);
            }

            using (VimErrorHandling.ErrorCallbackScope.CreateTerminatingScope())
            {
               _client.TaskService.WaitForTask(updateVmConfigSpecTask, ExceptionHelper.ErrorReportingProgressCallback);
            }
         }
      }
      #endregion

      /// <summary>
      /// Gets the ExtensionData of the VM in a certain cluster if the action to retrieve
      /// the data is supported in the API in question.
      /// </summary>
      /// <param name="vmId">Target VM id.</param>
      /// <param name="clusterId">Cluster id.</param>
      /// <param name="isDasConfigured">True if the target VM has DasVmConfigBackingInfo.</param>
      /// <param name="isDrsConfigured">True if the target VM has DrsVmConfigBackingInfo.</param>
      /// <remarks>Not all APIS support this - e.g. vCloud.</remarks>
      private void CheckVmDasAndDrsConfiguration(
         string vmId,
         string clusterId,
         out bool isDasConfigured,
         out bool isDrsConfigured)
      {
         isDasConfigured = false;
         isDrsConfigured = false;
         
         ManagedObjectReference vmMoRef = InteropHelper.ConvertToMoRef(vmId);
         // Builds an indexed property path for the cluster; for example a VM reference value vm-42
         // gives configuration.dasVmConfig["vm-42"], and the DRS path is formed the same way.
         string dasPropName = string.Format("{0}[\"{1}\"]", "configuration.dasVmConfig", vmMoRef.Value);
         string drsPropName = string.Format("{0}[\"{1}\"]", "configuration.drsVmConfig", vmMoRef.Value);
         
         try
         {
            // Both properties are fetched in one call from the cluster object; a VM with no
            // override simply has no such property returned.
            var propList = _client.MoService.GetMoPropertyList(
               InteropHelper.ConvertToMoRef(clusterId), ClusterImpl.ClassInfo.TypeName, new[] { dasPropName, drsPropName });

            // Only the first returned object is inspected, and a flag is set just by the presence
            // of a matching property name; the property values themselves are not read.
            if (propList != null && propList.Length > 0 && propList[0].PropSet != null)
            {
               foreach (var prop in propList[0].PropSet)
               {
                  if (prop.Name == dasPropName)
                  {
                     isDasConfigured = true;
                  }
                  else if (prop.Name == drsPropName)
                  {
                     isDrsConfigured = true;
                  }
               }
            }
         }
         catch (VimException)
         {
            // Ignore this exception and keep the isDasConfigured and isDrsConfigured to false
            // when the configuration information for the given VM is missing.
         }
      }

      /// <summary>
      /// Reverts the VM to the given snapshot; the revert is called on the snapshot object with
      /// both optional arguments null, and the task is returned without waiting.
      /// </summary>
      public TaskInterop UpdateVM(SnapshotImpl snapshot, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
         var taskProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.UPDATE_VM, isRequestedAsync));

         TaskInterop task;
         try
         {
            var snapshotVim25 = new VirtualMachineSnapshot(_client.ConnectivityService.ViNetClient, snapshot.MoRef);
            ManagedObjectReference taskMoRef = snapshotVim25.RevertToSnapshot_Task(null, null);
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), taskProvider);
         }
         catch (SoapException ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_UpdateVm_Snapshot_ViError", ex);
         }

         return task;
      }

      /// <summary>
      /// Applies a guest OS customization spec to the VM and returns the server task without
      /// waiting for it to finish.
      /// </summary>
      public TaskInterop CustomizeVM(VirtualMachineInterop vm, OSCustomizationSpecInterop customization, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         TaskInterop task;

         // A persistent spec is loaded from the server by its name, while any other type is built
         // from the supplied customization object.
         CustomizationSpec cs = customization.Type == Types.OSCustomization.OSCustomizationSpecType.Persistent ? _client.VmGuestService.GetCustomizationSpecItem(customization.Name).Spec : _client.VmGuestService.InitCustomizationSpecItem(customization).Spec;

         // Each NIC mapping is checked before anything is sent, because an unknown IP generator
         // would require prompting the user; the first such mapping throws a client-side
         // invalid-argument error naming the spec.
         foreach (CustomizationAdapterMapping mapping in cs.NicSettingMap)
         {
            if (mapping.Adapter.Ip is CustomizationUnknownIpGenerator)
            {
               throw VimErrorHandling.ExceptionHelper.CreateClientSideException(
                  "Client20_VmHostServiceImpl_CustomizeVM_UnsupportedPromptForUser",
               ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, customization.Name);
            }
         }

         ManagedObjectReference vmRef = InteropHelper.ConvertToMoRef(vm.Id);
         EvteTo.Vim.VimClient connection = _client.ConnectivityService.ViNetClient;
         var virtualMachine = new VirtualMachine(connection, vmRef);

         try
         {
            // The server validates the spec first, so an invalid spec raises a SoapException here
            // and no customization task is started.
            virtualMachine.CheckCustomizationSpec(cs);
            ManagedObjectReference taskRef = virtualMachine.CustomizeVM_Task(cs);
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskRef, "Task"));
         }
         catch (SoapException ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_CustomizeVM_ViError", ex);
         }

         return task;
      }

      /// <summary>
      /// Waits for a VM-producing task, then customizes the resulting VM and waits for that as
      /// well; the return value is the last result captured by the callbacks.
      /// </summary>
      private object VmCustomizationCallback(TaskInterop vmTask, OSCustomizationSpecInterop customization, bool isRequestedAsync)
      {
         ProgressCallback progressCallback = null;

         var result = default(object);

         // The callback only stores the reported result, so after the wait result holds whatever
         // the task last reported.
         ProgressCallback resultSaver =
            (task, taskResult, writeResultToScreen) =>
            {
               result = taskResult;
            };

         _client.TaskService.WaitForTask(vmTask, resultSaver);

         // Customization runs only when the first task produced a VM; an exception result is
         // rethrown, and any other result is returned unchanged.
         if (result is VirtualMachineInterop)
         {
            try
            {
               vmTask = CustomizeVM((VirtualMachineInterop)result, customization, isRequestedAsync);

               // Result is replaced only when customization succeeds; on an error the VimException
               // is reported and result keeps the VM from the first task.
               progressCallback = (task, taskResult, writeResultToScreen) =>
                  {
                     if (task.State == TaskState.Success)
                     {
                        result = taskResult;
                     }
                     else if (task.State == TaskState.Error &&
                              taskResult is VimException)
                     {
                        var exception = (VimException) taskResult;
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
                     }
                  };

               _client.TaskService.WaitForTask(vmTask, progressCallback);
            }
            catch (VimException e)
            {
               // A failure starting the customization is reported as a non-terminating error, so
               // the method still returns the VM result.
               CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(e);
            }
         }
         else
         {
            var e = result as Exception;

            if (e != null)
            {
               throw e;
            }
         }

         return result;
      }

      public TaskInterop StartVM(VirtualMachineInterop vm, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // The provider attaches the START_VM cmdlet task name and the caller's async choice to
         // the power-on task.
         var taskProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.START_VM, isRequestedAsync));

         var virtualMachine = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         TaskInterop task;
         try
         {
            // Powers on with a null host argument, leaving host choice to the server.
            ManagedObjectReference taskRef = virtualMachine.PowerOnVM_Task(null);
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskRef, "Task"), taskProvider);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_StartVM_ViError", ex);
         }

         //Wrap in ClientSideTask
         TaskInterop wrappedTask = WrapInVMQuestionWatchingTask(task, taskProvider, vm);

         // The caller receives the watching wrapper, not the raw power-on task, so a pending VM
         // question can end the operation instead of leaving it waiting.
         return wrappedTask;
      }

      /// <summary>
      /// Returns a client-side task that polls the server task and the VM's pending questions, and
      /// completes with a VirtualMachineImpl built from the VM's Uid.
      /// </summary>
      private TaskInterop WrapInVMQuestionWatchingTask(TaskInterop vmTask, CmdletTaskInfoProvider cmdletTaskInfoProvider, VirtualMachineInterop vm)
      {
         // The watching task takes the name of the task it watches.
         return ClientSideTaskImpl.Run(vmTask.Name, null,
            (task, taskResult) =>
            {
               // Server tasks are re-read by distinguished name to get a fresh state; a
               // client-side task is left as is. The reassignment updates the captured vmTask for
               // every later check.
               if (vmTask is ClientSideTask == false)
               {
                  vmTask = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", vmTask.Id), cmdletTaskInfoProvider);
               }

               // Polls every 500 milliseconds while the task is queued or running; the loop ends
               // when the task reaches any other state.
               while (vmTask.State == TaskState.Queued || vmTask.State == TaskState.Running)
               {
                  var vmQuestions = GetVMQuestion(vm, null, null);
                  // If the VM has at least one pending question, a blocked-by-question error with
                  // the first question's id is added as a non-terminating error and the watcher
                  // ends with a null result.
                  if (vmQuestions.Length > 0)
                  {
                     task.NonTerminatingErrorList.Add(
                        new VmBlockedByQuestionException(
                           "Client20_VmServiceImpl_WrapInVMQuestionWatchingTask_HasQuestions",
                           ErrorCategory.InvalidOperation,
                           Resources.Client20_VmServiceImpl_WrapInVMQuestionWatchingTask_HasQuestions,
                           VimExceptionSeverity.Error,
                           null,
                           null,
                           null,
                           _client.ConnectionId, vm.Id, vmQuestions[0].QuestionId));

                     return null; // Abort the task
                  }
                     
                  System.Threading.Thread.Sleep(500);

                  // Update the task state
                  if (vmTask is ClientSideTask == false)
                  {
                     vmTask = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", vmTask.Id), cmdletTaskInfoProvider);
                  }
               }

               // The final wait runs under a callback whose terminating type is Exception;
               // VimException results meant for display are passed to the error service.
               using (new ErrorCallbackScope(
                  new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
               {
                  _client.TaskService.WaitForTask(vmTask,
                     (taskp, result, writeResultToScreen) =>
                     {
                        if (writeResultToScreen && result is VimException)
                        {
                           CoreServiceFactory.CoreService.ErrorService.ProcessError((VimException)result);
                        }
                     });
               }

               return new VirtualMachineImpl(vm.Uid);
            });
      }

      public TaskInterop RestartVM(VirtualMachineInterop vm, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // The provider attaches the RESTART_VM cmdlet task name; the VM is reset through
         // ResetVM_Task and the task is returned without watching for questions.
         var taskProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.RESTART_VM, isRequestedAsync));

         var virtualMachine = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         TaskInterop task;
         try
         {
            ManagedObjectReference taskRef = virtualMachine.ResetVM_Task();
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskRef, "Task"), taskProvider);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMService_RestartVM_ViError", ex);
         }

         return task;
      }

      public TaskInterop StopVM(VirtualMachineInterop vm, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // Powers the VM off through PowerOffVM_Task under the STOP_VM cmdlet task name and
         // returns without waiting.
         var taskProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.STOP_VM, isRequestedAsync));

         var virtualMachine = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         TaskInterop task;
         try
         {
            ManagedObjectReference taskRef = virtualMachine.PowerOffVM_Task();
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskRef, "Task"), taskProvider);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_StopVM_ViError", ex);
         }

         return task;
      }

      public TaskInterop KillVM(VirtualMachineInterop vm, bool runasynch)
      {
         // A null VM is rejected before any version check or task is created.
         if (vm == null)
         {
            throw new ArgumentNullException("vm");
         }

         // The connected server's API version is checked against 4.0; below 5.0 the connection is
         // additionally checked by TryValidateEsxConnection.
         ConnectivityServiceImpl.TryValidateApiVersionSupported(4, 0, null, _client.ConnectivityService.ViNetClient.ServiceContent.About.Version);
         if (!_client.ConnectivityService.IsApiVersionSupported(5, 0))
         {
            _client.ConnectivityService.TryValidateEsxConnection();
         }

         // The whole sequence runs inside one client-side task named KillVM: power off, wait,
         // delete the configuration file on success, then destroy the VM object. Its result is
         // null.
         var task = ClientSideTaskImpl.Run("KillVM", null, (task2, taskResult) =>
            {
               var vmMoRef = InteropHelper.ConvertToMoRef(vm.Id);
               var connection = _client.ConnectivityService.ViNetClient;

               ManagedObjectReference powerOffTask;
               var virtualMachine = new VirtualMachine(connection, vmMoRef);
               try
               {
                  // The same version check is repeated for the VM's own host, which can differ
                  // from the connected server.
                  if (!_client.ConnectivityService.IsApiVersionSupportedForHost((VMHostInterop)vm.VMHost, 5, 0))
                  {
                     _client.ConnectivityService.TryValidateEsxConnection();
                  }

                  Trace.TraceInformation("Killing VM " + vm.Name);

                  // Terminate the VM.
                  Trace.TraceInformation("Powering off VM " + vm.Name);
                  powerOffTask = virtualMachine.PowerOffVM_Task();

               }
               catch (SoapException ex)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VMService_KillVM_PowerOffVM_ViError", ex);
               }

               var powerOffTaskInterop = _client.TaskService.GetTaskById(
                           _client.MoService.MoRefToUid(powerOffTask, "Task")); 

               // Wait until the task is done.
               using (new ErrorCallbackScope(
                  new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
               {
                  // Waits for the power-off to finish; progress results are traced, and
                  // VimExceptions meant for display are reported to the error service.
                  _client.TaskService.WaitForTask(powerOffTaskInterop,
                     (taskp, result, writeResultToScreen) =>
                     {
                        Trace.TraceInformation("Task '{0}' progress result: {1}", taskp, result);

                        if (writeResultToScreen && result is VimException)
                        {
                           CoreServiceFactory.CoreService.ErrorService.ProcessError((VimException)result);
                        }
                     });
               }

               // The configuration file is deleted only after a successful power-off; otherwise a
               // warning is traced and deletion is skipped.
               if (powerOffTaskInterop.State == TaskState.Success)
               {
                  Trace.TraceInformation("Powered off VM " + vm.Name);
                  Trace.TraceInformation("Removing VM files of " + vm.Name);
                  try
                  {
                     // The file to delete is taken from vm.ConfigurationFile; a null datacenter
                     // argument is passed, and the deletion task is waited on with the datastore
                     // delete progress callback.
                     var deleteDatastoreFileTask = _client.MoService.FileManager.DeleteDatastoreFile_Task(vm.ConfigurationFile, null);
                     var deleteDatastoreFileTaskInterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(deleteDatastoreFileTask, "Task"));

                     _client.TaskService.WaitForTask(deleteDatastoreFileTaskInterop, EvteTo.VimAutomation.ViCore.Util10.DatastoreHelper.VimRawDatastoreDeleteProgressCallback);
                  }
                  catch (SoapException vme)
                  {
                     throw _client.ErrorService.ConvertRawServerException("Client20_VMService_KillVM_DeleteDatastoreFileTask_ViError", vme);
                  }
               }
               else
               {
                  Trace.TraceWarning("Failed to power off VM " + vm.Name);
               }

               // Destruction runs whether or not power-off succeeded, so a failed power-off still
               // reaches Destroy_Task.
               DestroyVMManagedObject(vmMoRef);

               return null;
            });

         return task;
      }

      public TaskInterop SuspendVM(VirtualMachineInterop vm, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // The provider attaches the SUSPEND_VM cmdlet task name; any exception starting or
         // looking up the task is converted with the suspend message key.
         EvteTo.VimAutomation.Sdk.Util10.Task.CmdletTaskInfoProvider taskProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SUSPEND_VM, isRequestedAsync));

         var virtualMachine = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         TaskInterop task;
         try
         {
            ManagedObjectReference taskRef = virtualMachine.SuspendVM_Task();
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskRef, "Task"), taskProvider);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_SuspendVM_ViError", ex);
         }

         return task;
      }

      /// <summary>
      /// Removes the virtual machine from the inventory and waits for the server task.
      /// </summary>
      private void DestroyVMManagedObject(ManagedObjectReference vmMoRef)
      {
         try
         {
            // Destroys the VM object and waits for the task with no progress callback; only a
            // SoapException is converted, under the KillVM destroy message key.
            var destroyTask = new VirtualMachine(_client.ConnectivityService.ViNetClient, vmMoRef).Destroy_Task();
            _client.TaskService.WaitForTask(_client.TaskService.GetTaskById(_client.MoService.MoRefToUid(destroyTask, "Task")), null);
         }
         catch (SoapException vme)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMService_KillVM_DestroyTask_ViError", vme);
         }
      }
   } // VmServiceImpl
}
