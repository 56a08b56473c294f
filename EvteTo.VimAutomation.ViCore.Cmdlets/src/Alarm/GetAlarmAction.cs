using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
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
   /// The Get-AlarmAction cmdlet retrieves the actions of alarms on a VirtualCenter Server system.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "AlarmAction", ConfirmImpact = ConfirmImpact.None)]
   public class GetAlarmAction : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Bound from the AlarmDefinition parameter; left null when the parameter is omitted, which
      /// is reported to workers as "no input objects".
      /// </summary>
      private AlarmDefinition[] _alarmDefinition;
      /// <summary>
      /// Passed unchanged to every worker; null means actions of all types are returned.
      /// </summary>
      private ActionType[] _actionType;
      protected VIServer[] _server;


      /// <summary>
      /// Accepts pipeline input, so a definition piped from Get-AlarmDefinition selects which
      /// alarms' actions are listed.
      /// </summary>
      [Parameter(Position = 0,
         ValueFromPipeline = true, Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(AlarmDefinition) }, Critical = true)]
      public AlarmDefinition[] AlarmDefinition
      {
         get { return _alarmDefinition; }
         set { _alarmDefinition = value; }
      }

      [Parameter(Mandatory = false)]
      public ActionType[] ActionType
      {
         get { return _actionType; }
         set { _actionType = value; }
      }

      [Parameter(Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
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
         if (_alarmDefinition != null)
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_alarmDefinition).ToArray();
         else
            moList = null;

         // The name must match the parameter the list was taken from, since it identifies the
         // source of the objects.
         parameterName = "AlarmDefinition";
         // This cmdlet's Server parameter carries no ObnOnly setting, so this is always false.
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
         // The parallel executor runs each connection through a worker made by CreateWorker, so
         // this override is never meant to run.
         throw new NotImplementedException("The cmdlet logic is implemented in GetAlarmActionWorker class");
      }
      #endregion

      #region ParallelConnectionExecutor Members

      public override List<VIConnection> ConnectionListFromParameter
      {
         // With no Server given, the base helper picks the connections to use; each one gets its
         // own worker.
         get { return BaseCmdlet.GetConnectionListFromParameter(Server); }
      }

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The action type filter is shared by reference across workers, which only read it.
         return new GetAlarmActionWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _actionType);
      }

      public void WriteOutput(object obj)
      {
         // Output from all workers comes back here to be written on the cmdlet's pipeline.
         base.WriteObject(obj);
      }
      #endregion
   }
}
