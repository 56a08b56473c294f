/*
 * Removes one or more alarm actions and confirms each one separately, since ConfirmImpact is High.
 * GetMoListFromCmdletParameter converts the actions to a list. DoWork casts each element back to
 * AlarmActionInterop and builds a description from the action type and the owning alarm
 * definition's name. It then calls the client's AlarmService to remove the action. No objects are
 * written and no tasks are returned.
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
   [Cmdlet(VerbsCommon.Remove, "AlarmAction", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class RemoveAlarmAction : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private AlarmAction[] _alarmAction;

      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      public AlarmAction[] AlarmAction
      {
         get { return _alarmAction; }
         set { _alarmAction = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>((System.Collections.IEnumerable)_alarmAction);
         parameterName = "AlarmAction";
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
         // The try wraps the whole loop. A VimException on one action is reported as a
         // non-terminating error, and every action after it in this call is skipped.
         try
         {
             string operationDescription;
             AlarmService alarmService;

             // The foreach performs an explicit cast on each element, so an element that is not an
             // AlarmActionInterop throws InvalidCastException, which is not caught here.
             foreach (AlarmActionInterop alarmAction in moList)
             {
                 operationDescription = string.Format(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_RemoveAlarmAction_OperationDescription, alarmAction.ActionType, alarmAction.AlarmDefinition.Name);
                 if (ShouldProcess(operationDescription))
                 {
                     // The service is looked up only after confirmation, once for each confirmed
                     // action.
                     alarmService = (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(client, typeof(AlarmService));

                     alarmService.RemoveAlarmAction(alarmAction);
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
