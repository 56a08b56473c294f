/*
 * Declares the ViCore task interfaces: TaskInterop adds a settable CmdletTaskInfo to the SDK task,
 * and the core service provider also resolves task locators.
 */
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Task
{
   public interface ClientSideTaskInterop : TaskInterop, ClientSideTask
   {
   }

   public interface TaskInterop : EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop, VIObjectInterop
   {
      CmdletTaskInfo CmdletTaskInfo { get; set; }
   }

   public interface ViCoreTaskCoreServiceProvider : TaskCoreServiceProvider, TaskLocatorResolver
   {
   }
}
