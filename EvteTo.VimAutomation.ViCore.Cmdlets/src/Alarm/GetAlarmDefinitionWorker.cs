/*
 * Runs on one server connection and emits alarm definitions filtered by name, id, enabled state
 * and the entities passed to the cmdlet, all through a single AlarmService query. The filters come
 * from the cmdlet through the constructor and stay fixed for the worker's life.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   /// <summary>
   /// Stateful resource that holds all information to execute the Alarms Cmdlet on a specific Server
   /// </summary>
   public class GetAlarmDefinitionWorker : CmdletWorker
   {
      #region Constructors

      public GetAlarmDefinitionWorker(ThreadSafeList outputSink, string connectionId, List<ViCore.Interop.V1.VIObjectCoreInterop> moList, string[] name, bool?
         enabled, string[] id)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _enabled = enabled;
      }
      #endregion

      #region Properties

      private readonly string[] _name;
      private readonly string[] _id;
      /// <summary>
      /// Null when the cmdlet's Enabled parameter was not bound, which is kept apart from an
      /// explicit false.
      /// </summary>
      private readonly bool? _enabled;
      #endregion


      #region CmdletWorker implementation

      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         try
         {
            // Stays null when no entities were passed, the same value the other alarm workers give
            // this argument.
            VIObjectInterop[] moHosts = null;
            if (!moList.IsEmpty())
            {
               // Each entry must be a VIObjectInterop, or the cast throws, and that exception is
               // not caught below.
               moHosts = moList.ConvertAll(
                  coreInterop => (VIObjectInterop)coreInterop).ToArray();
            }

            AlarmService alarmService = (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(Client, typeof(AlarmService));

            // All four filters go into one call, so a VimException here means this worker writes
            // no output at all.
            List<ViCore.Interop.V1.Alarm.AlarmDefinitionInterop> objList = alarmService.GetAlarmDefinition(_name, _id, moHosts, _enabled);
            WriteOutput(objList, true);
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
