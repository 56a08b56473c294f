/*
 * Removes one or more alarm action triggers and asks for confirmation on each one, since
 * ConfirmImpact is High. GetMoListFromCmdletParameter converts the trigger array to a list. DoWork
 * casts each element back to AlarmActionTriggerInterop and describes it by its start status, end
 * status and repeat flag. It then removes the trigger through the client's AlarmService. Nothing
 * is written to the pipeline and an empty task list is returned.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   [Cmdlet(VerbsCommon.Remove, "AlarmActionTrigger", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class RemoveAlarmActionTrigger : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private AlarmActionTrigger[] _alarmActionTrigger;

      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      public AlarmActionTrigger[] AlarmActionTrigger
      {
         get { return _alarmActionTrigger; }
         set { _alarmActionTrigger = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>((System.Collections.IEnumerable)_alarmActionTrigger);
         parameterName = "AlarmActionTrigger";
         isServerParameterObnOnly = false;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return new System.Type[0];
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // A single try surrounds the loop. The first VimException is written as a non-terminating
         // error and ends processing of the remaining triggers in this call.
         try
         {
             string operationDescription;
             AlarmService alarmService;

             // The foreach casts each element explicitly. An element of another type throws
             // InvalidCastException, which is not a VimException and is not caught here.
             foreach (AlarmActionTriggerInterop alarmActionTrigger in moList)
             {
                 operationDescription = string.Format(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_RemoveAlarmActionTrigger_OperationDescription, alarmActionTrigger.StartStatus, alarmActionTrigger.EndStatus, alarmActionTrigger.Repeat);
                 if (ShouldProcess(operationDescription))
                 {
                     // The service is fetched only for triggers the user confirmed, so under
                     // -WhatIf the service is never called.
                     alarmService = (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(client, typeof(AlarmService));

                     alarmService.RemoveAlarmActionTrigger(alarmActionTrigger);
                 }
             }
         }
         catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
         {
            _messageHelper.WriteNonTerminatingError(exception);
         }

         return new System.Collections.Generic.List<TaskInterop>();
      }
   }
}
