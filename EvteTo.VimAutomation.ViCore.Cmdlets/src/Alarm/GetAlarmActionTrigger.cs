using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   /// <summary>
   /// The Get-AlarmActionTrigger cmdlet retrieves the triggers of alarm actions on a VirtualCenter Server system.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "AlarmActionTrigger", ConfirmImpact = ConfirmImpact.None)]
   public class GetAlarmActionTrigger : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Left null when the parameter is omitted, so the worker then reads the actions of every
      /// alarm.
      /// </summary>
      private AlarmAction[] _alarmAction;

      /// <summary>
      /// ValidateNotNullOrEmpty blocks an explicit empty array; to mean "all actions", leave the
      /// parameter out.
      /// </summary>
      [Parameter(Position = 0,
         ValueFromPipeline = true, Mandatory = false)]
      [ValidateNotNullOrEmpty]
      public AlarmAction[] AlarmAction
      {
         get { return _alarmAction; }
         set { _alarmAction = value; }
      }

      #region ParallelConnectionExecutor implementation

      /// <summary>
      /// Returning null declares no affected object types for the base cmdlet to handle.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Retrieve IList of MoIfc instances from the respective cmdlet parameter.
      /// </summary>
      /// <param name="moList">When this function returns contains the list of MoIfc instances representing the cmdlet parameter.</param>
      /// <param name="parameterName">When the function returns contains the name of the parameter from which the MoIfc instances were retrieved.</param>
      /// <param name="isServerParameterObnOnly">If there is a Server parameter in the binding context, return true if it has ObnOnly set, false otherwise.
      ///                                        If there is not Server parameter in the binding context, return false.</param>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {

         // The LINQ expression will not execute unless inside a foreach/ToList type of statement.
         // Caching the list to force the execution of the query. 
         if (_alarmAction != null)
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_alarmAction).ToArray();
         else
            moList = null;

         // The name must match the parameter the list was taken from.
         parameterName = "AlarmAction";
         // This cmdlet has no Server parameter, so this is always false.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Instantiates and executes the implementation of the cmdlet in a derived class.
      /// </summary>
      /// <param name="client">VIAutomation interface through which to execute the cmdlet.</param>
      /// <param name="moList">List of MoIfc instances to execute the cmdlet against.</param>
      /// <returns>List of TaskInterop objects representing the tasks performed by the cmdlet.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The parallel executor calls CreateWorker, so this override is never meant to run.
         throw new NotImplementedException("The cmdlet logic is implemented in GetAlarmActionTriggerWorker class");
      }
      #endregion

      #region ParallelConnectionExecutor Members

      /// <summary>
      /// Connections come from the input actions or from the base default, since this cmdlet has no
      /// Server parameter of its own.
      /// </summary>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         return new GetAlarmActionTriggerWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>());
      }

      public void WriteOutput(object obj)
      {
         base.WriteObject(obj);
      }
      #endregion
   }
}
