/*
 * Moves clusters into a datacenter or folder. DoWork first asks ShouldProcess for every cluster,
 * then moves the confirmed ones under a cluster-specific error callback. In asynchronous mode the
 * move tasks are returned right away. Otherwise each task is waited on: a failed task becomes a
 * non-terminating error, and a successful one causes the cluster to be reloaded and stored in
 * _successfullyMovedClusters. EndProcessingErrorHandled writes that list to the pipeline once all
 * input is done. An error that concerns the destination itself stops the whole pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Move, "Cluster", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public class MoveCluster : BaseCmdlet
   {
      #region field

      private Cluster[] _clusters = DefaultClusterValue.ArrayInstance;
      private VIContainer _destination;
      private VIServer[] _server;
      private SwitchParameter _runAsync;

      #endregion

      /// <summary>
      /// Grows across every DoWork call for the cmdlet's lifetime. It is written out only in
      /// synchronous mode, after all records are processed.
      /// </summary>
      private readonly List<Cluster> _successfullyMovedClusters = new List<Cluster>();

      #region Parameter

      public MoveCluster()
        : base()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_MoveCluster_Ctor_OperationName");
      }

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(Cluster))]
      [ProviderContext(SearchUp = true)]
      public Cluster[] Cluster
      {
         get
         {
            return _clusters;
         }
         set
         {
            _clusters = value;
         }
      }

      [Parameter(Position = 1)]
      [ViParameter(Mandatory = true)]
      [Alias("Location")]
      [ObnArgumentTransformation(typeof(Datacenter), typeof(Folder), Critical = true)]
      [ValidateNotNullOrEmpty]
      public VIContainer Destination
      {
         get
         {
            return _destination;
         }
         set
         {
            _destination = value;
         }
      }

      #region SoruceFlag related

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      #endregion

      [Parameter]
      public SwitchParameter RunAsync
      {
         get
         {
            return _runAsync;
         }
         set
         {
            _runAsync = value;
         }
      }

      #endregion

      protected override bool ShouldRunAsync
      {
         get
         {
            // True only when -RunAsync was given.
            return _runAsync.IsPresent;
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The destination is checked on every record before any move. This helper decides whether
         // the container can hold clusters.
         SharedParameterHelper.AssertValidClusterContainer(MoHelper.ConvertToVersion<VIContainerInterop>(_destination));
         return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Cluster is the only type reported as affected by this cmdlet.
            return new[] { typeof(Cluster) };
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_clusters);

         parameterName = "Cluster";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Decides how errors raised during a move are handled. If the error is a connection failure
      /// on the destination's own connection, or a not-found error whose object id equals the
      /// destination's Id, further moves cannot succeed, so the error is rethrown as a distributed
      /// terminating error. Any other error is written as non-terminating and the callback returns
      /// true.
      /// </summary>
      private bool ErrorCallback(VimException error)
      {
         bool isCurrentDestination = false;

         if (error is ViServerConnectionException)
         {
            isCurrentDestination |=
               (error.ConnectionId ==
                (Sdk.Types.V1.DistinguishedName.GetConnectionDn(_destination.Uid)));
         }

         if (error is ManagedObjectNotFound)
         {
            isCurrentDestination |= ((ManagedObjectNotFound)error).Obj == _destination.Id;
         }

         if (isCurrentDestination)
         {
            // we can't continue, throw the error so it crosses the 
            // entire pipeline. 
            throw ExceptionHelper
                  .MakeDistributedTerminatingError(error);
         }

         _messageHelper.WriteNonTerminatingError(error);
         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();

         // Keeps ErrorCallback installed for the whole confirmation and move block, and removes it
         // when the block exits.
         using (new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
         {
            // The two passes mean every confirmation prompt is answered before the first move is
            // started.
            List<ClusterInterop> clusters2Move = new List<ClusterInterop>();
            foreach (ClusterInterop c in moList)
            {
               string shouldProcessMessage = 
                   string.Format(ResourceHelper.ResourceService.GetString("Core_MoveCluster_DoWork_ActionMessage"),
                                     _opName, c.Name);
               string shouldProcessCaption = ResourceHelper.ResourceService.GetString("Core_MoveCluster_DoWork_ActionCaption");

               // The same formatted text is used for both the description and the warning, and the
               // caption comes from resources.
               bool shouldPerformAction = ShouldProcess(shouldProcessMessage, shouldProcessMessage, shouldProcessCaption);
               if (shouldPerformAction)
               {
                  clusters2Move.Add(c);
               }
            }

            foreach (ClusterInterop cluster in clusters2Move)
            {
               try
               {
                  // ShouldRunAsync is also given to the service, which matches the branch below
                  // that either returns the task or waits on it.
                  TaskInterop task = client.ComputeResourceService.MoveCluster(cluster,
                                                                                                   MoHelper.ConvertToVersion<VIContainerInterop>(_destination), ShouldRunAsync);
                  if (ShouldRunAsync)
                  {
                     // Add the task to list and we don't need to wait for task completion in case we
                     // are running asynchronously;
                     result.Add(task);
                  }
                  else
                  {
                     // Wait for completion in order to be able to gather the result object
                     Exception serverEx = null;
                     // Records the server-side error from the wait so it can be wrapped into the
                     // message below when the task ends in the Error state.
                     ErrorHandler serverErrorHandler = delegate (VimException ex)
                     {
                        serverEx = ex;
                        return true;
                     };
                     using (new ErrorCallbackScope(new CustomErrorCallback(serverErrorHandler)))
                     {
                        client.TaskService.WaitForTask(task, ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
                     }
                     // The task's state is read only after WaitForTask returns. Any state other
                     // than Error is treated as success.
                     if (task.State == Sdk.Types.V1.TaskState.Error)
                     {
                        // Builds the error from a resource key, with the cluster's name as the
                        // format argument. The captured server exception is attached as the cause,
                        // along with the connection id.
                        VimException ex = ExceptionHelper.CreateServerWrapperException(
                           "Core_MoveCluster_DoWork_ErrorMessage", Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotSpecified, cluster,
                           serverEx, typeof(VimException),
                           ResourceHelper.ResourceService,
                           client.ConnectionId,
                           cluster.Name);
                        _messageHelper.WriteNonTerminatingError(ex);
                     }
                     else
                     {
                        result.Add(task);
                        // For some reason the returned ClusterInterop does not have valid MoRef.
                        // We should use the one before the operation.
                        Cluster reloadedCluster = client.InventoryService.GetCluster(new[] { cluster.Id }, null, null, true, null, null)[0];
                        _successfullyMovedClusters.Add(reloadedCluster);
                     }
                  }
               }
               catch (VimException reportOnly)
               {
                  // A VimException thrown while moving one cluster is handed to the error service,
                  // and the loop continues with the next cluster.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(reportOnly);
               }
            }
         }
         return result;
      }

      protected sealed override void EndProcessingErrorHandled()
      {
         // In asynchronous mode nothing was collected, so only the tasks returned by DoWork reach
         // the output. The base method runs last in both cases.
         if (!ShouldRunAsync)
         {
            foreach (var cluster in _successfullyMovedClusters)
            {
               WriteObject(cluster);
            }
         }
         base.EndProcessingErrorHandled();
      }
   }
}
