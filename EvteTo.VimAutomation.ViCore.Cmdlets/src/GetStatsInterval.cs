using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Utilities;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "StatInterval")]
   public class GetStatsInterval : BaseCmdlet, ParallelConnectionExecutor
   {
      [Parameter(Position = 0)]
      public string[] Name{ get; set; }

      /// <summary>
      /// Each element must be at least 1, so zero and negative periods are rejected at binding,
      /// before any server is contacted.
      /// </summary>
      [Parameter(Position = 1)]
      [ValidateRange(1, Int32.MaxValue)]
      public int[] SamplingPeriodSecs { get; set; }

      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server { get; set; }

      #region BaseCmdlet abstract members implementation

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      #endregion

      /// <summary>
      /// Specifies the mapping between the visible cmdlet parameter and the parameter used to
      /// invoke the logic. This property returns the list of connections that are specified with the
      /// cmdlet (via the Server parameter).
      /// </summary>
      /// <remarks>
      /// This is used by parallel processing infrastructure.
      /// </remarks>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Stays null, not an empty list, when Server was not bound.
            List<VIConnection> connectionList = null;

            if (Server != null)
            {
               // Every entry is cast to VIConnection, keeping the Server order. An object that is
               // not a VIConnection throws InvalidCastException here instead of being skipped.
               connectionList = new List<VIConnection>(Array.ConvertAll(Server, input => (VIConnection)input));
            }

            return connectionList;
         }
      }

      /// <summary>
      /// The method called by the BaseCmdlet during command execution. The cmdlet logic
      /// for this cmdlets is to be implemented in CmdletWorker derived class and this
      /// method is not used.
      /// </summary>
      /// <param name="client">The VIAutomation client to be used.</param>
      /// <param name="refs">List of references to objects to work on.</param>
      /// <returns></returns>
      protected override List<ViCore.Interop.V1.Task.TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> refs)
      {
         // Only the worker from CreateWorker runs the lookup.
         throw new NotImplementedException("The cmdlet logic is implemented in GetAdvancedSettingWorker class");
      }

      /// <summary>
      /// One worker is built per connection, and each gets the same Name and SamplingPeriodSecs
      /// filters. A filter that was not bound is passed on as null.
      /// </summary>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         return new GetStatIntervalWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), Name, SamplingPeriodSecs);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }
}
