/*
 * Moves hosts into a datacenter, folder, cluster or resource pool. The hosts come from the VMHost
 * parameter through GetMoListFromCmdletParameter, and the connections come from Server. The
 * destination is checked as a valid host parent on each record. DoWork asks for confirmation for
 * every host first, then moves the confirmed hosts one by one through the compute resource
 * service. When a synchronous move returns a task already in the error state, the server exception
 * is captured, wrapped with the host name and reported as a non-terminating error.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Management.Automation;

   using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;

   using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
   using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using SdkExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
   using SdkVIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

   [Cmdlet(VerbsCommon.Move, "VMHost", SupportsShouldProcess = true,
         ConfirmImpact = ConfirmImpact.Low)]
   public class MoveVMHost : BaseCmdlet
   {
      #region Constructors

      public MoveVMHost()
      {
      }
      #endregion

      #region Properties

      [ValidateNotNullOrEmpty]
      [Parameter(Position = 1)]
      [Alias("Location")]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(
         typeof(Datacenter),
         typeof(Folder),
         typeof(Cluster),
         typeof(ResourcePool),
         Critical = true)]
      public VIContainer Destination
      {
         get { return _destination; }
         set { _destination = value; }
      }

      private VIContainer _destination;

      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(
         typeof(VMHost))]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(SearchUp = true)]
      public VMHost[] VMHost
      {
         get { return _hosts; }
         set { _hosts = value; }
      }

      [Parameter]
      [ObnArgumentTransformation(
         typeof(VIServer),
         Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      private VIServer[] _server;

      /// <summary>
      /// Starts from DefaultValue.DefaultVmHostValue.ArrayInstance instead of null, so
      /// GetMoListFromCmdletParameter converts a non-null array even when no hosts were bound.
      /// </summary>
      private VMHost[] _hosts = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      private bool _runAsync;

      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Called for every record, so an invalid host parent is rejected before DoWork moves any
         // host.
         SharedParameterHelper.TryValidateVmHostParentContainer(MoHelper.ConvertToVersion<VIContainerInterop>(_destination));
         return true;
      }

      protected override Type[] AffectedObjectTypes { get { return null; } }

      protected override void GetMoListFromCmdletParameter(
         out IList<SdkVIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VMHostInterop>(_hosts).ToArray();
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var ret = new List<TaskInterop>();
         var hosts = new List<VMHostInterop>();

         // The cast in the loop header assumes every item is a VMHostInterop. Any other item
         // throws InvalidCastException out of DoWork before any host is moved.
         foreach (VMHostInterop host in moList)
         {
            string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_MoveVMHost_DoWork_ActionMessage"), host.Name, this.Destination.Name);
            string operationName = string.Format(ResourceHelper.ResourceService.GetString("Core_MoveVMHost_DoWork_ActionMessage"), host.Name, this.Destination.Name);
            // All confirmations are gathered before the first move, so a declined host is simply
            // left out of the second loop.
            bool found = ShouldProcess(actionMessage, operationName, ResourceHelper.ResourceService.GetString("Core_MoveVMHost_DoWork_ActionCaption"));

            if (found)
               hosts.Add(host);
         }

         foreach (var host in hosts)
         {
            try
            {
               var task = client.ComputeResourceService.MoveVMHost(MoHelper.ConvertToVersion<VIContainerInterop>(Destination), host, ShouldRunAsync);

               if (task != null)
               {
                  // Only a synchronous call enters this branch. In async mode an errored task is
                  // returned to the caller unchanged.
                  if ((task.State == TaskState.Error) && !ShouldRunAsync)
                  {
                     ErrorHandler localErrorHandler = null;
                     Exception serverEx = null;

                     if (localErrorHandler == null)
                     {
                        localErrorHandler =
                           (ex) =>
                           {
                              serverEx = ex;
                              return true;
                           };
                     }

                     // The scope installs the callback only while WaitForTask runs. The callback
                     // stores the task's exception in serverEx so it can be wrapped with the host
                     // name below.
                     using (new ErrorCallbackScope(new CustomErrorCallback(localErrorHandler)))
                     {
                       client.TaskService.WaitForTask(task, ExceptionHelper.ErrorReportingProgressCallback);
                     }
                     // if we get here, the local error handler was called
                     throw SdkExceptionHelper.CreateServerWrapperException("Core_MoveVMHost_DoWork_ErrorMessage", ErrorCategory.NotSpecified, host, serverEx, typeof(VimException), ResourceHelper.ResourceService, host.Client.ConnectionId, new object[] { host.Name });
                  }
                  // Not reached when the wrapper exception is thrown, so a failed synchronous move
                  // adds no task to the result.
                  ret.Add(task);
               }
            }
            catch (VimException vimEx)
            {
               // A failure on one host is written as a non-terminating error, and the loop
               // continues with the remaining hosts.
               _messageHelper.WriteNonTerminatingError(vimEx);
            }
            catch (Exception ex)
            {
               MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
            }
         }

         // Holds the tasks of the hosts that were confirmed and did not throw; the list is empty
         // if every host was declined or failed.
         return ret;
      }
   }
   #endregion
}
