/*
 * Runs on one server connection and emits the triggers of alarm actions. It uses the actions
 * passed to the cmdlet, or, when none were passed, every action of every alarm definition on the
 * server. It gets the AlarmService for the worker's Client and gathers the actions first. It then
 * queries triggers one action at a time and writes each result list to the output sink. A
 * VimException is handed to the shared error service instead of escaping.
 */
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using AlarmActionTriggerInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Alarm.AlarmActionTriggerInterop;
using AlarmActionInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Alarm.AlarmActionInterop;
using AlarmDefinitionInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Alarm.AlarmDefinitionInterop;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   /// <summary>
   /// Stateful resource that holds all information to execute the Alarms Cmdlet on a specific Server
   /// </summary>
   public class GetAlarmActionTriggerWorker : CmdletWorker
   {
      #region Constructors

      /// <summary>
      /// moList holds the AlarmAction objects bound to the cmdlet, already downcast by the cmdlet's
      /// CreateWorker; it may be empty.
      /// </summary>
      public GetAlarmActionTriggerWorker(ThreadSafeList outputSink, string connectionId, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }
      #endregion


      #region CmdletWorker implementation

      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         try
         {
            // Stays null when the server returns no alarm definitions, and the check further down
            // relies on that.
            AlarmActionInterop[] alarmActions = null;
            AlarmService alarmService =
               (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(Client, typeof(AlarmService));

            if (moList.IsEmpty())
            {
               // No AlarmActions were sent as objects
               // Go and find the AlarmActions of all Alarms
               ViCore.Interop.V1.Alarm.AlarmDefinitionInterop[] alarmDefinitions = alarmService.GetAlarmDefinition(null, null, null, null).ToArray();
               // With no definitions, the action query is skipped and alarmActions keeps its null
               // value.
               if (!alarmDefinitions.IsEmpty())
               {
                  // Null is passed where GetAlarmActionWorker passes its action-type array.
                  alarmActions = alarmService.GetAlarmAction(alarmDefinitions, null).ToArray();
               }
            }
            else
            {
               // Each entry must be an AlarmActionInterop, or the cast throws, and that exception
               // is not caught below.
               alarmActions = moList.ConvertAll(
                  coreInterop => (ViCore.Interop.V1.Alarm.AlarmActionInterop)coreInterop).ToArray();
            }


            if (!alarmActions.IsEmpty())
            {
               foreach (var alarmActionInterop in alarmActions)
               {
                  // Triggers are fetched per action. Output already written stays written if a
                  // later call throws a VimException, which ends the loop.
                  var objList = alarmService.GetAlarmActionTrigger(new[] { alarmActionInterop });
                  WriteOutput(objList, true);
               }
            }
         }
         catch (VimException vex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(vex);
         }

         return null; // New tasks are created by the parent worker (implementation of the ParallelExecutionWorker above).
      }
      #endregion
   }

}
