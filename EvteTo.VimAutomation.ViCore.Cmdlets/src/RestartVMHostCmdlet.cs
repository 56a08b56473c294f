/*
 * Restarts each host bound to the cmdlet. The base cmdlet gets its managed objects through
 * GetMoListFromCmdletParameter, which converts _host and reports the VMHost parameter name. It
 * then calls DoWork with a client and that list. DoWork confirms each host, requests the restart
 * with Force and Evacuate, and collects the returned tasks for the base cmdlet. A VimException on
 * one host becomes a non-terminating error, so the remaining hosts are still processed.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Restart a virtual machine host.
   /// </summary>
   public partial class RestartVMHost : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Overrides

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(VMHost) }; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VMHostInterop>(_host).ToArray();
         parameterName = "VMHost";
         // Reports true here, whereas SetAnnotation reports false; the base cmdlet interprets the
         // flag.
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();

         string actionMessage = ResourceHelper.ResourceService.GetString("Core_RestartVMHost_DoWork_ActionMessage");

         foreach (VMHostInterop item in CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(moList))
         {
            // The target is the host name, and the action reads, for example, "<message>: Force:
            // False" when -Force was omitted.
            bool shouldProcessReturn = ShouldProcess(item.Name, actionMessage + ": " + GetSpecifiedParameters());
            if (shouldProcessReturn)
            {
               try
               {
                  // The Force switch converts implicitly to bool; Evacuate is passed as its
                  // backing field.
                  TaskInterop task = client.ComputeResourceService.RestartVmHost(item, Force, _evacuate);
                  // Only non-null tasks are handed back, so the base cmdlet never sees a null
                  // entry.
                  if (task != null)
                  {
                     result.Add(task);
                  }
               }
               catch (VimException ex)
               {
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }
         return result;
      }

      #endregion

      private string GetSpecifiedParameters()
      {
         StringBuilder builder = new StringBuilder();
         builder.AppendFormat("Force: {0}", Force);
         return builder.ToString();
      }
   }
}
