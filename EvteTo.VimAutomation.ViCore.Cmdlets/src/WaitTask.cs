using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using TaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using Task = EvteTo.VimAutomation.Sdk.Types.V1.Task;

   /// <summary>
   /// <para type="synopsis">The Wait-Task cmdlet waits for one or more tasks to complete. You can use a pipeline to send Task objects that are returned by other cmdlets.</para>
   /// <para type="description">Waits for one or more tasks to complete.</para>
   /// </summary>
   /// <example>
   /// <para>C:\Bin\PowerCLI&gt;Get-VM "VM Name"  | Stop-VM -Async | Wait-Task</para>
   /// <para>The example first determines whether any VMs are named "VM Name". Then it Asynchronously
   /// stops the first VM that it finds in the current messageHandler
   /// collection, and pipes the resulting Task object to the Wait-Task
   /// cmdlet.</para>
   /// </example>
   [Cmdlet(VerbsLifecycle.Wait, "Task")]
   public class WaitTask : EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      /// <summary>
      /// <para type="description">Specifies the task to wait for to complete.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      public EvteTo.VimAutomation.Sdk.Types.V1.Task[] Task
      {
         get { return _tasks; }
         set { _tasks = value; }
      }
      private EvteTo.VimAutomation.Sdk.Types.V1.Task[] _tasks;
      #endregion


      /// <summary>
      /// The tasks are turned into core objects so the base cmdlet can group them by connection
      /// before DoWork runs.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<TaskInterop>(_tasks).ToArray();
         parameterName = "Task";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Tasks already carry their own connection, so an empty list replaces the default-server
      /// lookup. This keeps Wait-Task from failing when no server is connected.
      /// </summary>
      protected override List<VIConnection> TryGetDefaultConnectionList()
      {
         // there is no default server - do not throw
         return new List<VIConnection>();
      }

      /// <summary>
      /// No call is made here; the tasks are handed back so the base cmdlet waits on them as
      /// related tasks.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIConnection connection, List<VIObjectCoreInterop> moList)
      {
         List<Task> taskList = new List<Task>();
         foreach (Task _task in moList)
         {
            taskList.Add(_task);
         }
         return MoHelper.ConvertToVersion<TaskInterop>(taskList);
      }
   }
}
