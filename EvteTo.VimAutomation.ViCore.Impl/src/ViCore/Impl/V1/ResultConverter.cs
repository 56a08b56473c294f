/*
 * Turns a finished server task into the object a cmdlet should return. Convert settles the
 * effective state, and only a Success state goes further: a cmdlet task info that converts its own
 * results handles it, otherwise ConvertOnSuccess dispatches on the task info's description id.
 * Each branch builds its answer from the task's connection id plus the task info's entity or
 * result reference, either as a new implementation object, as a managed object fetched through the
 * client's services, or as null for destroy and remove operations. The boolean returned beside the
 * out value says whether a conversion applied, so a null result can still count as converged.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Holds only static methods and no fields, so each conversion depends solely on the task and
   /// task info passed in.
   /// </summary>
   public class ResultConverter
   {
      /// <summary>
      /// Returns true only when the effective state is Success and a conversion applied; for Error,
      /// a still running state or any other state the out value is null and false is returned.
      /// </summary>
      internal static bool Convert(TaskInterop task,
         EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo,
         out object convertedResult)
      {
         bool taskConverged;
         
         var taskState = task.State;
         // The task info state is read only when the task has not
         // already reached a final state.

         if (taskState != TaskState.Error && taskState != TaskState.Success)
         {
            // Example: a task whose own State is still Running while its task info already reports
            // Success is treated as Success here.
            taskState = taskInfo.State;
         }

         switch (taskState)
         {
            case TaskState.Success:
               // The as-cast gives null for any other cmdlet task info type, and the
               // ConvertsOnSuccess flag lets a converting task info still opt out; in both cases
               // the generic description-id dispatch runs instead.
               var resultConvertingCmdletTaskInfo = task.CmdletTaskInfo as ResultConvertingCmdletTaskInfo;
               if (resultConvertingCmdletTaskInfo != null && resultConvertingCmdletTaskInfo.ConvertsOnSuccess)
               {
                  convertedResult = resultConvertingCmdletTaskInfo.ConvertResultOnSuccess(task, taskInfo);
                  // A custom conversion always counts as converged, even when it returns null.
                  taskConverged = true;
               }
               else
               {
                  taskConverged = ConvertOnSuccess(task, taskInfo, out convertedResult);             
               }
               break;
            
            default:
               taskConverged = false;
               convertedResult = null;
               break;
         }
         return taskConverged;
      }

      /// <summary>
      /// Starts from converged, and only the storage recommendation branch and the fallback branch
      /// can turn that to false, so a known description id whose result comes back null still
      /// reports true.
      /// </summary>
      private static bool ConvertOnSuccess(TaskInterop task, 
         EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo, 
         out object convertedResult)
      {
         bool taskConverged = true;

         switch (taskInfo.DescriptionId)
         {
            case "VirtualMachine.createSnapshot":
               convertedResult = ConvertToSnapshot(task, taskInfo);
               break;
            
            case "vm.Snapshot.revert":
               // The reverted snapshot's machine is rebuilt from the task info entity, not from
               // Result.
               convertedResult = new VirtualMachineImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", taskInfo.Entity));
               break;
            
            case "Folder.createVm":
            case "Folder.registerVm":
               try
               {
                  // A create or register task without a result reference reports a NotFound
                  // client-side error through the error service and yields null instead of
                  // throwing.
                  if (taskInfo.Result != null)
                  {
                     convertedResult = task.Client.MoService.GetMoById(((ManagedObjectReference)taskInfo.Result).ConvertToStringId());
                  }
                  else
                  {
                     convertedResult = null;
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException(
                        "Core_ResultConverter_NewVm_ResultIsNull",
                        ErrorCategory.NotFound,
                        task,
                        null,
                        typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotFound),
                        ResourceHelper.ResourceService,
                        task.Client.ConnectionId,
                        task.Uid,
                        task.Name));                     
                  }
               }
               catch (Exception e)
               {
                  // An exception that is already a VimException is reported as it is; any other is
                  // wrapped with its message and inner exception and tagged with the connection
                  // derived from the task uid, then reported, and the result is null.
                  var vimException = e as VimException;
                  if (vimException == null)
                     vimException = new VimException("ViCore_ResultConverter_ConvertOnSuccess_VM_Failed",
                                                     ErrorCategory.Unknown,
                                                     e.Message,
                                                     severity: VimExceptionSeverity.Error,
                                                     innerException: e,
                                                     connectionId: DistinguishedName.GetConnectionDn(task.Uid));

                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                  convertedResult = null;
               }

               break;
            
            case "Folder.rename":
               convertedResult = new FolderImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "Folder", taskInfo.Entity));
               break;
            
            case "VirtualMachine.reconfigure":

               // Reconfigure covers both device edits and machine edits, and the cmdlet task info
               // type decides which: creating or changing a device returns that device, while
               // removing one returns null because nothing remains to return.
               if (IsVirtualDeviceRelatedTask(task))
               {
                  if (!IsVirtualDeviceRemoval(task))
                  {
                     convertedResult = ConvertToVirtualDevice(task, taskInfo);
                  }
                  else
                  {
                     convertedResult = null;
                  }
               }
               else
               {
                  var vmDn = DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", taskInfo.Entity);
                  // Templates and virtual machines share the VirtualMachine RDN, so IsTemplate on
                  // that DN decides between a TemplateImpl and the fetched virtual machine.
                  if (VirtualMachineImpl.IsTemplate(vmDn))
                  {
                     convertedResult = new TemplateImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", taskInfo.Entity));
                  }
                  else
                  {
                     convertedResult = GetMoByTaskInfoEntity<VirtualMachineInterop>(task, taskInfo);
                  }
               }
               break;

            case "VirtualMachine.customize":
               convertedResult = GetMoByTaskInfoEntity<VirtualMachineInterop>(task, taskInfo);
               break;
                     
            case "VirtualMachine.clone":
               // For a clone the DN is built from the task info Result reference rather than from
               // Entity, and IsTemplate on it chooses TemplateImpl or VirtualMachineImpl.
               string vmDnClone = DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", ((ManagedObjectReference)taskInfo.Result).ConvertToStringId());
               if (VirtualMachineImpl.IsTemplate(vmDnClone))
               {
                  convertedResult = new TemplateImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine",((ManagedObjectReference)taskInfo.Result).ConvertToStringId()));
               }
               else
               {
                  convertedResult = new VirtualMachineImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", ((ManagedObjectReference)taskInfo.Result).ConvertToStringId()));
               }
               break;
           

            // Destroy and snapshot removal tasks leave nothing to return, so each gives null while
            // the task still counts as converged.
            case "VirtualMachine.destroy":
               convertedResult = null;
               break;
            case "ComputeResource.destroy":
               convertedResult = null;
               break;
            case "ClusterComputeResource.destroy":
               convertedResult = null;
               break;
            case "Datacenter.destroy":
               convertedResult = null;
               break;
            case "Folder.destroy":
               convertedResult = null;
               break;
            case "ResourcePool.destroy":
               convertedResult = null;
               break;
            case "vm.Snapshot.remove":
               convertedResult = null;
               break;

            case "ClusterComputeResource.reconfigureEx":
            case "ClusterComputeResource.reconfigure":
            case "ClusterComputeResource.rename":
               // Cluster tasks return a ClusterImpl whose DN uses the Cluster RDN over the task
               // info entity.
               convertedResult = new ClusterImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "Cluster", taskInfo.Entity));
               break;

            case "VirtualMachine.powerOff":
            case "VirtualMachine.powerOn":
            case "VirtualMachine.suspend":
            case "VirtualMachine.reboot":
            case "VirtualMachine.reset":
               // Power state changes return a VirtualMachineImpl for the entity DN instead of
               // fetching the machine through the service.
               convertedResult = new VirtualMachineImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", taskInfo.Entity));
               break;

            case "Datacenter.rename":
               convertedResult = new DatacenterImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "Datacenter", taskInfo.Entity));
               break;

            case "HostSystem.disconnect":
               // Host state tasks all return the host fetched by the task info entity.
               convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(taskInfo.Entity);
               break;

            case "HostSystem.reconnect":
               convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(taskInfo.Entity);
               break;

            case "HostSystem.enterMaintenanceMode":
               convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(taskInfo.Entity);
               break;

            case "HostSystem.exitMaintenanceMode":
               convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(taskInfo.Entity);
               break;

            case "HostSystem.reboot":
            case "HostSystem.enterStandbyMode":
            case "HostSystem.exitStandbyMode":
            case "HostSystem.shutdown":              
               convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(taskInfo.Entity);
               break;

            case "Folder.addStandaloneHost":
               // Adding a standalone host yields a compute resource reference, so the host is read
               // from that compute resource.
               convertedResult = ConvertComputeResourceToHost(task, taskInfo);
               break;

            case "ClusterComputeResource.addHost":
               // Adding a host to a cluster gives the host reference itself as Result, so it is
               // fetched directly.
               convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(((ManagedObjectReference)taskInfo.Result).ConvertToStringId());
               break;

            case "VirtualApp.clone":
               var clonedVAppMoRef = (ManagedObjectReference) taskInfo.Result;
               // The reference type is overwritten with VirtualApp before its string id is taken,
               // whatever type came back in Result.
               clonedVAppMoRef.Type = "VirtualApp";
               convertedResult = new VAppImpl(DistinguishedName.AppendRdn(task.Client.ConnectionId, "VApp", clonedVAppMoRef.ConvertToStringId()));
               break;

            case "VirtualApp.powerOn":
            case "VirtualApp.powerOff":
               // The entity is turned into a reference, retyped as VirtualApp and looked up as a
               // single id, and the first element of the returned collection is the result.
               var vAppMoRef = taskInfo.Entity.ConvertToMoRef();
               vAppMoRef.Type = "VirtualApp";
               convertedResult = task.Client.InventoryService.GetVApp(
                  new string[] { vAppMoRef.ConvertToStringId() },
                  null, 
                  null,
                  true)[0];
               break;
            case "StorageResourceManager.applyRecommendation":
               // The only listed case that can report not converged.
               taskConverged = ConvertApplyRecommendationResult(taskInfo, task, out convertedResult);
               break;
            default:
               // Unknown description ids fall back to a DN string rather than an object. Example:
               // a task whose Result is a managed object reference returns the connection id with
               // a PartialObject RDN for that reference's id, plus true; any other Result returns
               // null and false.
               if (taskInfo.Result is ManagedObjectReference)
               {
                  string uid = ((ManagedObjectReference)taskInfo.Result).ConvertToStringId();

                  convertedResult = DistinguishedName.AppendRdn(task.Client.ConnectionId, "PartialObject", uid);
               }
               else
               {
                  taskConverged = false;
                  convertedResult = null;
               }
               break;
         }
         return taskConverged;
      }

      /// <summary>
      /// Handles two outcomes: a recommendation result naming a virtual machine, outside hard disk
      /// creation, returns a lazy template or virtual machine; a hard disk creation task returns
      /// the new disk. Anything else leaves null and false.
      /// </summary>
      private static bool ConvertApplyRecommendationResult(EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo, TaskInterop task, out object convertedResult)
      {
         convertedResult = null;
         bool taskConverged = false;
         
         string vmId = null;
         var result = taskInfo.Result as ApplyStorageRecommendationResult;
         if (result != null)
         {
            vmId = result.Vm.ConvertToStringId();
         }
         
         // Excluding the device creator type here sends every hard disk creation task to the
         // second branch, even when the recommendation result names a machine.
         if (!string.IsNullOrEmpty(vmId) && !(task.CmdletTaskInfo is VirtualDeviceCreatorTaskInfoImpl))
         {
            string vmDn = DistinguishedName.AppendRdn(task.Client.ConnectionId, "VirtualMachine", vmId);

            var vm = new EvteTo.Vim.VirtualMachine(task.Client.ConnectivityService.ViNetClient, result.Vm);
            string[] requestedFields = {"Config.Template"};
            ((ViewBase) vm).UpdateViewData(requestedFields);
            if (vm.Config.Template)
            {
               // Both lazy objects use the same VirtualMachine DN; only the interop type differs.
               convertedResult = MoServiceImpl.CreateSmartLazyMo<TemplateInterop>(vmDn);
            }
            else
            {
               convertedResult = MoServiceImpl.CreateSmartLazyMo<VirtualMachineInterop>(vmDn);
            }
            taskConverged = true;
         }
         else if (task.CmdletTaskInfo is VirtualDeviceCreatorTaskInfoImpl)
         {
            var hddCreatorTaskInfo = task.CmdletTaskInfo as VirtualDeviceCreatorTaskInfoImpl;            
            var hddList =
               VimAutomation.Sdk.Util10.CommonUtil.CollectStreamToList<HardDiskInterop>(
                  task.Client.VirtualDeviceService.GetVirtualHardDisk(new List<string> { hddCreatorTaskInfo.VMUid }));
            // When the machine has exactly one disk, that disk is taken; otherwise the first disk
            // whose id is not in ExistingDeviceIds is taken. Example: existing ids disk-a and
            // disk-b with disks disk-a, disk-b and disk-c give disk-c.
            if (hddList.Count == 1)
            {
               convertedResult = hddList[0];
            }
            else if (hddCreatorTaskInfo.ExistingDeviceIds != null)
            {
               // Find returns null when every disk id is already listed, and the result stays null
               // when there are several disks and no ExistingDeviceIds.
               convertedResult =
                  hddList.Find(interop => !hddCreatorTaskInfo.ExistingDeviceIds.Exists(
                                                existingHddId => existingHddId == interop.Id));
            }
            // The task counts as converged even if no disk was picked.
            taskConverged = true;
         }
         return taskConverged;
      }
      
      /// <summary>
      /// Fetches the parent machine from the entity, builds the snapshot DN from the Result
      /// reference, asks the VM service for that one snapshot under the parent and returns the
      /// first element of the list.
      /// </summary>
      private static Snapshot ConvertToSnapshot(TaskInterop task, EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo)
      {
         var parentVmInterop = task.Client.MoService.GetMoById<VirtualMachineInterop>(taskInfo.Entity);

         string snapDn = DistinguishedName.AppendRdn(task.Client.ConnectionId,
                                                     "Snapshot",
                                                     ((ManagedObjectReference)taskInfo.Result).ConvertToStringId());
         var snapList = task.Client.VmService.GetSnapshot(
            parentVmInterop,
            new string[] { snapDn }, null, null);

         return (snapList[0]);
      }

      /// <summary>
      /// A creator task returns the first device of its type that is not among the existing device
      /// ids; a setter task returns the device matching its associated id; any other task info
      /// leaves the result null.
      /// </summary>
      private static VirtualDeviceInterop ConvertToVirtualDevice(TaskInterop task, EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo)
      {
         VirtualDeviceInterop deviceInterop = null;
         var cmdletTaskInfo = task.CmdletTaskInfo;
         
         var parentVmInterop = GetMoByTaskInfoEntity<VirtualMachineInterop>(task, taskInfo);
         List<VirtualMachineInterop> parents = new List<VirtualMachineInterop> {parentVmInterop};

         if (cmdletTaskInfo is VirtualDeviceCreatorTaskInfoImpl)
         {
            var deviceCreatorTaskInfo = (VirtualDeviceCreatorTaskInfoImpl) cmdletTaskInfo;
            
            var devices = ((VirtualDeviceServiceImpl)task.Client.VirtualDeviceService).GetVirtualDeviceOfType(
               deviceCreatorTaskInfo.VirtualDeviceType,
               new List<string> { parentVmInterop.Uid }, null, null);

            foreach (VirtualDeviceInterop virtualDevice in devices)
            {
               // New devices are found by difference, so if every device of the type was already
               // listed, deviceInterop stays null.
               if (!deviceCreatorTaskInfo.ExistingDeviceIds.Contains(virtualDevice.Id))
               {
                  deviceInterop = virtualDevice;
                  break;
               }
            }
         }
         else if (cmdletTaskInfo is VirtualDeviceSetterTaskInfoImpl)
         {
            var deviceSetterTaskInfo = (VirtualDeviceSetterTaskInfoImpl) cmdletTaskInfo;
            
            // The associated device id narrows the query, and the first returned device is taken
            // as the changed one.
            var devices = ((VirtualDeviceServiceImpl) task.Client.VirtualDeviceService).GetVirtualDeviceOfType(
               deviceSetterTaskInfo.VirtualDeviceType,
               new List<string> { parentVmInterop.Uid }, null, 
               new[] { deviceSetterTaskInfo.AssociatedDeviceId });

            deviceInterop = devices[0];
         }

         return deviceInterop;
      }

      /// <summary>
      /// Shared lookup that resolves the task info entity through the managed object service as the
      /// requested interop type.
      /// </summary>
      private static T GetMoByTaskInfoEntity<T>(TaskInterop task, EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo) where T : class, VIObjectInterop
      {
         return task.Client.MoService.GetMoById<T>(taskInfo.Entity);
      }

      /// <summary>
      /// Reads the host property of the ComputeResource given as Result and returns the host for
      /// the first reference in that list.
      /// </summary>
      private static VMHost ConvertComputeResourceToHost(TaskInterop task, EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInfo taskInfo)
      {
         var computeResourceVMHostMors = ((MoServiceImpl) task.Client.MoService).GetMoPropertyList(
            (ManagedObjectReference)taskInfo.Result, 
            "ComputeResource", 
            new string[] {"host"});                
         // The first property of the first returned object holds the host references as an array.
         var computeResouceHostsMoRefs = (ManagedObjectReference[])computeResourceVMHostMors[0].PropSet[0].Val;
         VMHost convertedResult = task.Client.MoService.GetMoById<VMHostInterop>(computeResouceHostsMoRefs[0].ConvertToStringId());
         return convertedResult;
      }

      #region Helper Methods

      /// <summary>
      /// True for any of the three device cmdlet task info types, which routes a reconfigure task
      /// to device conversion instead of machine conversion.
      /// </summary>
      private static bool IsVirtualDeviceRelatedTask(TaskInterop task)
      {
         var cmdletTaskInfo = task.CmdletTaskInfo;
         return cmdletTaskInfo is VirtualDeviceCreatorTaskInfoImpl ||
            cmdletTaskInfo is VirtualDeviceSetterTaskInfoImpl ||
            cmdletTaskInfo is VirtualDeviceDestroyerTaskInfoImpl;
      }

      /// <summary>
      /// Destroyer task infos mark device removal, whose reconfigure result is null.
      /// </summary>
      private static bool IsVirtualDeviceRemoval(TaskInterop task)
      {
         return task.CmdletTaskInfo is VirtualDeviceDestroyerTaskInfoImpl;      
      }

      #endregion
   }
}
