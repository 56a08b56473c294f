/*
 * Shared base for cmdlets that apply one server operation to each virtual machine passed in,
 * following the same pattern as the vApp operation base. Subclasses implement GetOperation to
 * return a delegate bound to the client. DoWork confirms each VM through ShouldProcess, invokes
 * the delegate and collects every non-null task. Errors on a single VM become non-terminating
 * errors so the remaining VMs still run, and the RunAsync switch reaches the base through
 * ShouldRunAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VM
{
   public abstract class VMOperationBaseCmdlet : CIBaseCmdlet
   {
      #region Parameters

      /// <summary>
      /// Unlike the vApp base, this parameter is marked Critical in ViParameter.
      /// </summary>
      [Parameter(Position = 0,
                 ValueFromPipeline = true,
                 Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIVM))]
      [ViParameter(Mandatory = true, Critical = true)]
      public CIVM[] VM { get; set; }

      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      private SwitchParameter _runAsync = false;

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      #endregion

      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      public delegate TaskInterop VMOperation(CIVMInterop vm);

      /// <summary>
      /// Invoked once per VM inside DoWork. For example, StopCIVM returns a delegate that calls
      /// VMService.StopVM on that client.
      /// </summary>
      protected abstract VMOperation GetOperation(CIClient client);

      #region CIBaseCmdlet Overrides

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                     out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "VM";

         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VM).ToArray();
         
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client,
                                                  List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();

         foreach (CIVMInterop vm in CommonUtil.DowncastList<VIObjectCoreInterop, CIVMInterop>(moList))
         {
            try
            {
               // For Stop-CIVMGuest, the confirmation shows the action Stop CIVMGuest against the
               // VM's name.
               if (ShouldProcess(vm.Name, MyInvocation.MyCommand.Name.Replace("-", " ")))
               {
                  TaskInterop task = GetOperation(client)(vm);
                  
                  // Null results are dropped, so the returned list can be shorter than the input,
                  // or empty.
                  if (task != null)
                  {
                     taskList.Add(task);
                  }
               }
            }
            catch (CIException ex)
            {
               // exceptions derived from CiBaseException are terminating if we are
               // executing as a single task. In the case of as list task we 
               // consider the cmdlet not unwindable and we make the exceptions
               // as un-terminating
               MessageHelper.WriteNonTerminatingError(ex);
            }
            catch (Exception ex)
            {
               // Caught per VM, so one failure does not stop the rest; only this branch passes the
               // connection id.
               MessageHelper.WriteNonTerminatingError(ex,
                                                      client.ConnectionId);
            }
         }

         // returns a list of tasks executed by this cmdlet (nulls are filtered)
         return taskList;
      }

      #endregion
   }
}
