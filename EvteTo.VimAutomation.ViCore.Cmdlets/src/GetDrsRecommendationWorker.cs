/*
 * Fetches DRS recommendations for each cluster passed in, or for clusters the inventory service
 * returns when none are passed, and writes each non-null result to the output sink. The captured
 * priority filter and refresh switch go unchanged into every per-cluster call. A VimException for
 * one cluster is passed to the core error service and the loop continues, so one failing cluster
 * does not stop the others.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetDrsRecommendationWorker : CmdletWorker
   {
      private readonly SwitchParameter _refresh;
      private readonly int[] _priority;

      public GetDrsRecommendationWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, SwitchParameter refresh, int[] priority)
         : base(outputSink, connectionId, moList)
      {
         _refresh = refresh;
         _priority = priority;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // A null or empty list means no clusters were given, so the fallback asks this worker's
         // connection for clusters with every filter argument null.
         IList<ClusterInterop> clusterList = moList != null && moList.Count > 0
            ? moList.DowncastList<VIObjectCoreInterop, ClusterInterop>()
            : Client.InventoryService.GetCluster(null, null, null, true, null, null);

         foreach (ClusterInterop cluster in clusterList)
         {
            try
            {
               // The call goes through the cluster's own Client rather than the worker's, so each
               // cluster is queried on the connection it came from.
               var drsRecommendations = cluster.Client.ComputeResourceService.GetDrsRecommendation(
                  cluster,
                  _priority != null ? new List<int>(_priority) : null,
                  _refresh.IsPresent);
               if (drsRecommendations != null)
               {
                  WriteOutput(drsRecommendations, true);
               }
            }
            catch (VimException ex)
            {
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }

         // Doing nothing here
         return null;

      }
   }
}
