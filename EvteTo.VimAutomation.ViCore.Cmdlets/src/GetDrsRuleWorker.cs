/*
 * Per-connection worker for Get-DrsRule that asks the compute resource service for the rules of
 * each cluster in its list and writes each result list to the output sink. Before the loop it
 * fills in a default type filter when neither a host nor a type was given. For each cluster it
 * narrows the VM filter to the VMs on that cluster's client and reports the rest as errors. A
 * VimException on one cluster goes to the error service, and the loop moves on to the next
 * cluster.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetDrsRuleWorker : CmdletWorker
   {
      private readonly VirtualMachine[] _vm;
      private readonly string[] _name;
      private VMHost[] _vmHost;
      private ResourceSchedulingRuleType[] _type;

      public GetDrsRuleWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, VirtualMachine[] vm, string[] name, VMHost[] vmHost, ResourceSchedulingRuleType[] type)
         : base(outputSink, connectionId, moList)
      {
         _vm = vm;
         _name = name;
         _vmHost = vmHost;
         _type = type;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // if VMHost is specified, don't search for host rules by default
         if (CommonUtil.IsEmpty(_vmHost) && CommonUtil.IsEmpty(_type))
         {
            // _type is not readonly, so this default stays in place for every cluster in the loop.
            // When VMHost was given, _type stays empty and the host filter alone drives the query.
            _type = new[] { ResourceSchedulingRuleType.VMAffinity, default(ResourceSchedulingRuleType) };
         }

         // A null list writes nothing, and only the final null is returned.
         if (moList != null)
         {
            // The foreach cast requires every object in moList to be a ClusterInterop.
            foreach (ClusterInterop cluster in moList)
            {
               try
               {
                  // TryGetVmListParam runs once per cluster, so the VM filter is rebuilt and
                  // checked against each cluster's client in turn.
                  IList<DrsRuleInterop> rules = Client.ComputeResourceService.GetDrsRule(
                     cluster,
                     _name,
                     TryGetVmListParam(cluster),
                     _vmHost,
                     _type
                  );
                  WriteOutput(rules, true);
               }
               catch (VimException ex)
               {
                  Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }             
             }
         }

         // doing nothing as API operation is complete
         return null;
      }

      /// <summary>
      /// Returns null when no VM filter was given. Otherwise it returns a duplicate-free list of
      /// the VMs whose Client equals the cluster's Client, and reports each VM from another
      /// connection through the error service without throwing. If every VM is foreign, the result
      /// is an empty list, not null. Example: A and B on the cluster's connection, C on another,
      /// and A given twice gives [A, B] plus one error naming C.
      /// </summary>
      private IEnumerable<VirtualMachineInterop> TryGetVmListParam(ClusterInterop cluster)
      {
         List <VirtualMachineInterop> criteriaVMs = null;

         if (_vm != null)
         {
            criteriaVMs = new List<VirtualMachineInterop>();
            //we want all the filter VMs, which belong to the same connection as the cluster
            foreach (VirtualMachineInterop vm in MoHelper.ConvertToVersion<VirtualMachineInterop>(_vm))
            {
               if (vm.Client == cluster.Client)
               {
                  // Contains uses the interop type's equality, so a VM listed twice is kept once.
                  if(!criteriaVMs.Contains(vm))
					{
						criteriaVMs.Add(vm);
					}
               }
               else
               {
                  // The error message gets the VM name and the cluster name as arguments, and the
                  // loop then continues with the next VM.
                  Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  ExceptionHelper.CreateClientSideException("Core_GetDrsRule_TryGetVmListParam_InvalidClient",
                  ErrorCategory.InvalidArgument,
                  _vm,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  null,
                  vm.Name,
                  cluster.Name));
               }
            }
         }

         return criteriaVMs;
      }
   }
}
