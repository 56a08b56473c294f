using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.Cloud.Interop.V1.Task
{
   /// <summary>
   /// The task provider of the cloud connections: waits for, lists and cancels cloud tasks and
   /// resolves task names for the core task service.
   /// </summary>
   public interface CITaskServiceProvider : TaskCoreServiceProvider, TaskLocatorResolver
   {
   }
}
