using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Service
{
   /// <summary>
   /// Called for each server as soon as it is connected.
   /// </summary>
   public delegate void ServerConnectedCallback(VIServerInterop server);

   /// <summary>
   /// The server tasks of a client.
   /// </summary>
   public interface TaskService
   {
      /// <summary>
      /// Returns when the task has ended; progressCallback gets the progress and the result.
      /// </summary>
      void WaitForTask(TaskInterop task, ProgressCallback progressCallback);
   }
}
