/*
 * Runs on one server connection and emits the actions of alarm definitions, optionally limited to
 * the action types given to the cmdlet. With no definitions passed in, it asks the AlarmService
 * for every definition, passing null for all four filters. Otherwise it casts the passed objects.
 * It then queries the actions of each definition separately and writes each result list to the
 * output sink.
 */
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   /// <summary>
   /// Stateful resource that holds all information to execute the Alarms Cmdlet on a specific Server
   /// </summary>
   public class GetAlarmActionWorker : CmdletWorker
   {
      #region Constructors

      public GetAlarmActionWorker(ThreadSafeList outputSink, string connectionId, List<ViCore.Interop.V1.VIObjectCoreInterop> moList, ActionType[] actionType)
         : base(outputSink, connectionId, moList)
      {
         // Null when the cmdlet's ActionType parameter was not bound. It is handed unchanged to
         // every GetAlarmAction call.
         _actionType = actionType;
      }
      #endregion

      #region Properties

      private readonly ActionType[] _actionType;


      #endregion


      #region CmdletWorker implementation

      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         try
         {
            ViCore.Interop.V1.Alarm.AlarmDefinitionInterop[] alarmDefinitions;
            AlarmService alarmService =
               (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(Client, typeof(AlarmService));
            if (moList.IsEmpty())
            {
               alarmDefinitions = alarmService.GetAlarmDefinition(null, null, null, null).ToArray();
            }
            else
            {
               // Each entry must be an AlarmDefinitionInterop, or the cast throws, and that
               // exception is not caught below.
               alarmDefinitions = moList.ConvertAll(
                  coreInterop => (ViCore.Interop.V1.Alarm.AlarmDefinitionInterop)coreInterop).ToArray();
            }

            // An empty definition array produces no output. Because output goes out per
            // definition, a VimException on one definition stops the remaining ones, while earlier
            // results stay written.
            foreach (var alarmDefinitionInterop in alarmDefinitions)
            {
               List<ViCore.Interop.V1.Alarm.AlarmActionInterop> objList =
                  alarmService.GetAlarmAction(new[] { alarmDefinitionInterop }, _actionType);

               WriteOutput(objList, true);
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
