/*
 * Base for cmdlets that run one power operation on virtual machines taken from the VM parameter or
 * the pipeline. GetMoListFromCmdletParameter supplies those machines as VirtualMachineInterop
 * objects under the parameter name VM. DoWork picks the operation from the verb in the concrete
 * cmdlet's Cmdlet attribute. It sends one request per confirmed machine and returns the tasks it
 * gets back.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using VIAutomation = EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ViCoreObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public abstract class VMTaskBaseCmdlet: EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [ProviderContext(SearchUp = false, AcceptableType = typeof(VirtualMachine))]
      public VirtualMachine[] VM { get; set; } = DefaultVmValue.ArrayInstance;

      [Parameter]
      [ObnArgumentTransformation(typeof(ViCore.Types.V1.VIServer), Critical = true)]
      public ViCore.Types.V1.VIServer[] Server { get; set; }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // A null VM gives a null list; otherwise each machine is converted to its
         // VirtualMachineInterop form.
         moList = VM == null ? null : VM.ConvertToVersion<VirtualMachineInterop>().ToArray();
         parameterName = "VM";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Powers each confirmed virtual machine on (Start), off (Stop, or killed with -Kill),
      /// into suspend (Suspend) or through a reset (Restart), by the verb of the cmdlet.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCoreObjectInterop> moList)
      {
         // The attribute is read from the runtime type, so the verb is the concrete cmdlet's. A
         // type without a Cmdlet attribute gets a null verb and falls through to base.DoWork.
         CmdletAttribute cmdlet = (CmdletAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(CmdletAttribute));
         string verb = cmdlet != null ? cmdlet.VerbName : null;
         if (verb != VerbsLifecycle.Start && verb != VerbsLifecycle.Stop && verb != VerbsLifecycle.Suspend && verb != VerbsLifecycle.Restart)
         {
            // Cmdlets with other verbs keep the base behaviour and none of the power calls below.
            return base.DoWork(client, moList);
         }
         List<TaskInterop> tasks = new List<TaskInterop>();
         foreach (VirtualMachineInterop vm in CommonUtil.DowncastList<ViCoreObjectInterop, VirtualMachineInterop>(CommonUtil.NullToDefault(moList)))
         {
            // A declined or -WhatIf VM is skipped and nothing is sent for it.
            if (!ShouldProcess(vm.Name, _opName))
            {
               continue;
            }
            try
            {
               TaskInterop task;
               // Kill is honoured only when the cmdlet is a StopVM. Any other Stop cmdlet, or a
               // StopVM without Kill, sends a normal stop.
               StopVM stopVM = this as StopVM;
               if (verb == VerbsLifecycle.Start)
               {
                  task = client.VmService.StartVM(vm, ShouldRunAsync);
               }
               else if (verb == VerbsLifecycle.Suspend)
               {
                  task = client.VmService.SuspendVM(vm, ShouldRunAsync);
               }
               else if (verb == VerbsLifecycle.Restart)
               {
                  task = client.VmService.RestartVM(vm, ShouldRunAsync);
               }
               else if (stopVM != null && stopVM.Kill)
               {
                  task = client.VmService.KillVM(vm, ShouldRunAsync);
               }
               else
               {
                  task = client.VmService.StopVM(vm, ShouldRunAsync);
               }
               // A null task is left out of the returned list.
               if (task != null)
               {
                  tasks.Add(task);
               }
            }
            catch (VimException ex)
            {
               // One VM's failure does not stop the work on the others.
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }
         return tasks;
      }
   }
}
