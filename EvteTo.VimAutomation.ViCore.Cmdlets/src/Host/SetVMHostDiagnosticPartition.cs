/*
 * Activates or deactivates host diagnostic partitions. GetMoListFromCmdletParameter hands over the
 * partitions given in the parameter. DoWork asks for confirmation separately for each partition,
 * calls the storage service with the Active flag, and writes whatever the service returns.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet("Set", "VMHostDiagnosticPartition", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVMHostDiagnosticPartition : BaseCmdlet
   {
      private VMHostDiagnosticPartition[] _vmHostDiagnosticPartition;
      private bool _active;


      /// <summary>
      /// One flag applies to every partition: true activates them and false deactivates them.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0)]
      public bool Active
      {
         get { return _active; }
         set { _active = value; }
      }

      [Parameter(Mandatory = true,
         ValueFromPipeline = true,
         Position = 1)]
      [ValidateNotNullOrEmpty]
      public VMHostDiagnosticPartition[] VMHostDiagnosticPartition
      {
         get { return _vmHostDiagnosticPartition; }
         set { _vmHostDiagnosticPartition = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHostDiagnosticPartition);
         parameterName = "VMHostDiagnosticPartition";
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_SetVMHostDiagnosticPartition_DoWork_ActionCaption;

         foreach (VMHostDiagnosticPartitionInterop o in moList)
         {
            // The message names the partition by canonical name and host ID, with the target state
            // written as "active" or "inactive".
            string actionMessage = string.Format(Strings.Core_SetVMHostDiagnosticPartition_DoWork_ActionMessage, o.CanonicalName,
               o.VMHostId, _active ? "active" : "inactive");

            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  // The service's return value is written directly, with no null check.
                  WriteObject(client.StorageService.SetVmHostDiagnosticPartition(o, _active));
               }
               catch (VimException vimException)
               {
                  // A VimException for one partition becomes a non-terminating error, so the
                  // remaining partitions are still processed.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // Returns an empty task list, since results were written inside the loop.
         return new List<TaskInterop>();
      }
   }
}
