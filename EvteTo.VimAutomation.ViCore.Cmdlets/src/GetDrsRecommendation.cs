using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VIServer = EvteTo.VimAutomation.ViCore.Types.V1.VIServer;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Retrieves the current DRS recommendations.</para>
   /// <para type="description">The Get-DrsRecommendation cmdlet allows users to retrieve the DRS recommendations affecting the VMHost a VM resides on, a VM resides on or a DrsCluster. The DRS recommendations that will be retrieved can be constrained by both the Refresh and Priority parameters.</para>
   /// </summary>
   /// <example>
   /// <code>PS C:\>Get-DrsRecommendation -Cluster (Get-Cluster Cluster1)</code>
   /// <para>Gets the DRS recommendations for DRS cluster Cluster1.</para>
   /// </example>
   /// <example>
   /// <code>PS C:\>Get-DrsRecommendation -Cluster Cluster1 -Refresh -Priority 5 -Server (Connect-VIServer -Server myserver.mydomain.example)</code>
   /// <para>Computes the new DRS recommendations for DRS cluster Cluster1 and returns only the recommendations with Priority = 5. The operations is done on the VIServer connection c1.</para>
   /// </example>
   /// <example>
   /// <code>PS C:\>Get-DrsRecommendation -Cluster $cluster1, $cluster2 -Priority (3,4,5)</code>
   /// <para>Gets the DRS recommendations for DRS cluster $cluster1 and $cluster2 returning only priority 3, 4 and 5 recommendations.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Get, "DrsRecommendation", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
   public class GetDrsRecommendation : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region parameters
      /// <summary>
      /// <para type="description">Specifies the DRS Cluster (of type ClusterComputeResource) for which we want to retrieve the DRS recommendations</para>
      /// </summary>
      [ObnArgumentTransformation(new Type[] { typeof(Cluster) })]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      public Cluster[] Cluster
      {
         get { return _cluster; }
         set { _cluster = value; }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies whether the DRS recommendations should be recomputed before retrieving (set the switch) or they should simply be retrieved without refreshing (leave the switch out). If not specified (leave the switch out) then
      /// the DRS recommendations will be retrieved without refreshing them. In other words the recommendations will be taken as last computed.
      /// </para>
      /// </summary>
      [Parameter]
      public SwitchParameter Refresh
      {
         get { return _refresh; }
         set { _refresh = value; }
      }

      /// <summary>
      /// <para type="description">Constrains the resulting set of DRS recommendations based on a priority. Valid priority values are 1 to 5 inclusive, where 1 - priority level is high, 2 - priority level is mid, 3 - priority level is low, 4 - prirority level is As Available and 5 - priority level is Defered</para>
      /// </summary>
      [Parameter]
      public int[] Priority
      {
         get { return _priority; }
         set { _priority = value; }
      }

      /// <summary>
      /// <para type="description">The server(s) on which the command should be executed. If no value is passed to this parameter, the command will run on the default servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server { get; set; }

      /// <summary>
      /// The server parameter needs more flexible Connection Management.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }
      #endregion
      #region IMoListSupport Members
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "Cluster";
         // Each cluster is converted to the interop reference type. A null result means no cluster
         // was bound and gives a null list.
         List<Sdk.Interop.V1.VIObjectCoreInterop> mos = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_cluster);
         moList = mos != null ? mos.ToArray() : null;
         // The Server parameter is treated as used only for resolving object names.
         isServerParameterObnOnly = true;
      }
      #endregion
      #region IVIObjectCmdlet Members
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         //Make sure the priority specified is within the valid range.
         if (_priority != null)
         {
            // An empty array passes through unchanged, as does a null one.
            if (_priority.Length > 0)
            {
               var priorities = new List<int>();
               var invalidPriority = new List<int>();

               foreach (var p in _priority)
               {
                  // Only values from 1 to 5 are kept, and duplicates are dropped in both lists.
                  // For example, (3,3,7,0) keeps [3] and reports 7 and 0.
                  if (p >= 1 && p <= 5)
                  {
                     if (!priorities.Contains(p))
                     {
                        priorities.Add(p);
                     }
                  }
                  else
                  {
                     if (!invalidPriority.Contains(p))
                     {
                        invalidPriority.Add(p);
                     }
                  }
               }

               if (invalidPriority.Count > 0)
               {
                  // The singular message is used for one bad value and the list message for
                  // several. The values are joined as "7, 0".
                  string message =
                     invalidPriority.Count == 1
                        ? "Core_GetDrsRecommendation_TryValidateParameterList_InvalidPriority"
                        : "Core_GetDrsRecommendation_TryValidateParameterList_InvalidPriorityList";
                  var vals = new List<string>();
                  foreach (var p in invalidPriority)
                  {
                     vals.Add(string.Format("{0}", p));
                  }

                  // This error is non-terminating, so the valid priorities are still used after
                  // bad ones are reported.
                  _messageHelper.WriteNonTerminatingError(
                      ExceptionHelper.CreateClientSideException(
                          message,
                          VimException.ErrorCategory.InvalidArgument,
                          invalidPriority,
                          null,
                          typeof(VimException.VimException),
                          ResourceHelper.ResourceService,
                          null,
                          new object[] { string.Join(", ", vals.ToArray()) }));
               }

               // The parameter is replaced by the cleaned, de-duplicated list, which the worker
               // then receives.
               if (priorities.Count > 0)
               {
                  _priority = priorities.ToArray();
               }
               else
               {
                  // If every given value is out of range the command stops with a terminating
                  // error, since nothing valid is left to filter on.
                  throw ExceptionHelper.MakeDistributedTerminatingError<VimException.VimException>(
                      ExceptionHelper.CreateClientSideException(
                          "Core_GetDrsRecommendation_TryValidateParameterList_NoValidPrioritySpecified",
                          VimException.ErrorCategory.InvalidArgument,
                          null,
                          null,
                          typeof(VimException.VimException),
                          ResourceHelper.ResourceService,
                          null,
                          new object[0]
                      )
                  );
               }
            }
         }

         // This always returns true, because bad input is either reported above or ends the
         // command with a throw.
         return true;
      }
      #endregion
      #region CmdletDriver Members
      // The command's logic is delegated to a worker, whicn can be executed in parallel.
      protected override List<Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The real work is done per connection by the worker from CreateWorker, so this is not
         // meant to run.
         throw new NotImplementedException("The cmdlet logic is implemented in GetDrsRecommendationWorker class");
      }
      #endregion
      #region ParallelCmdlet Members
      /// <summary>
      /// Create an instance of the GetDrsRecommendationWorker class to handle the command's work.
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The list is downcast to the ViCore interop type that the worker expects. The worker
         // also receives the already-filtered priorities.
         return new GetDrsRecommendationWorker(outputSink, connectionId, CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), _refresh, _priority);
      }
      /// <summary>
      /// Send objects to the output sink, because only the worker instance has access to it.
      /// </summary>
      public void WriteOutput(Object obj)
      {
         // Workers write through this method because only the cmdlet instance can write to the
         // pipeline.
         WriteObject(obj);
      }
      #endregion
      #region fields
      private Cluster[] _cluster;
      private SwitchParameter _refresh;
      private int[] _priority;
      #endregion
   }
}
