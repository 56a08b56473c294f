/*
 * Removes one or more vSphere clusters, using the BaseCmdlet framework to turn the bound Cluster
 * objects into managed-object interops and to hand them back to DoWork for each client connection.
 * DoWork first asks the user, one cluster at a time, to confirm through ShouldProcess. It then
 * filters the confirmed list with SharedParameterHelper.ExcludeChildInventoryItems. Only after
 * that does it call the compute resource service for each remaining cluster. A failure on one
 * cluster is reported as a non-terminating error and the loop moves on, so the other clusters are
 * still removed. Any task returned by the service is collected and passed back to the base class.
 */
using System;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Remove-Cluster cmdlet removes cluster objects from their parent folder.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "Cluster", SupportsShouldProcess = true,
           ConfirmImpact = ConfirmImpact.High)]
   public class RemoveCluster : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Extended PowerCLI cmdlet infrastructure

      public RemoveCluster()
      {
         // _opName is an inherited field. DoWork passes it as the action text to ShouldProcess, so
         // the confirmation prompt names the operation with this localized string.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveCluster_Ctor_OperationName");
      }

      #endregion

      #region cmdlet parameters

      /// <summary>
      /// The object(s) representing the cluster(s) that are to be removed.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(SearchUp = false,
                       AcceptableType = typeof (Cluster))]
      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(Cluster))]
      public Cluster[] Cluster
      {
         get { return _cluster; }
         set { _cluster = value; }
      }
      /// <summary>
      /// The backing field starts as DefaultClusterValue.ArrayInstance, not null, so the getter
      /// returns that value until PowerShell binds the Cluster parameter.
      /// </summary>
      private Cluster[] _cluster =
         DefaultClusterValue.ArrayInstance;

      /// <summary>
      /// The server(s) on which the cluster(s) being removed reside.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      /// <summary>
      /// Runs remove-cluster as a separate task that does not block the shell.
      /// </summary>
      [Parameter(ParameterSetName = "DeleteFromDiskSet")]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      bool _runAsync = false;

      #endregion

      #region cmdlet main logic implementation points

      protected override bool ShouldRunAsync
      {
         // The -RunAsync switch value is returned here and also passed straight to RemoveCluster
         // in DoWork.
         get { return _runAsync; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(Cluster) }; }
      }

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
          // The bound Cluster array becomes the managed-object list the base class works from, and
          // "Cluster" names the parameter it came from.
          moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_cluster);
         parameterName = "Cluster";
         isServerParameterObnOnly = true;
      }

      protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client,
                                                                System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // NullToDefault guards against a null list from the base class. Each element is then
         // downcast to ClusterInterop so the cluster's Name and the service call can use it.
         var cluster_io_list = CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, ClusterInterop>(CommonUtil.NullToDefault(moList));
         var filteredObjectList = new System.Collections.Generic.List<ClusterInterop>();

         foreach (ClusterInterop ccr_io in cluster_io_list)
         {
            // The confirmation step runs for every cluster before any removal starts. With
            // -Confirm the user answers all prompts first, and with -WhatIf nothing is added, so
            // no removal is attempted.
            if (ShouldProcess("Cluster " + ccr_io.Name, _opName))
            {
               filteredObjectList.Add(ccr_io);
            }
         }

         // Only the list returned by ExcludeChildInventoryItems is acted on. The clusters removed
         // below can therefore be fewer than the ones the user confirmed.
         filteredObjectList =
            SharedParameterHelper.ExcludeChildInventoryItems(filteredObjectList);

         var tasks = new System.Collections.Generic.List<TaskInterop>();
         foreach (ClusterInterop cluster_io in filteredObjectList)
         {
            try
            {
               // The service may return null instead of a task. Only non-null tasks are collected,
               // so the returned list can be shorter than the number of clusters processed.
               TaskInterop task = client.ComputeResourceService.RemoveCluster(cluster_io, ShouldRunAsync);
               if (task != null)
               {
                  tasks.Add(task);
               }
            }
            catch (VimException vi_exc)
            {
               // Both catch blocks report the error and let the foreach continue. For example, if
               // the second of three clusters fails, the third is still attempted.
               _messageHelper.WriteNonTerminatingError(vi_exc);
            }
            catch (Exception e)
            {
               MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
            }
         }

         return tasks;
      }

      #endregion
   }
}
