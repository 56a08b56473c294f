/*
 * Pairs a cmdlet task with an optional converter that builds the task's result from the server
 * task and its information. The task is expected to check ConvertsOnSuccess first, and then call
 * ConvertResultOnSuccess only when the task has succeeded.
 */
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Util10.Task
{
   /// <summary>
   /// Cmdlet task information whose converter makes the task's result when the task succeeds.
   /// </summary>
   public class ResultConvertingCmdletTaskInfoImpl : CmdletTaskInfoImpl, ResultConvertingCmdletTaskInfo
   {
      /// <summary>
      /// Gets the server task and its TaskInfo view, and returns the object that the cmdlet should
      /// output.
      /// </summary>
      public delegate object ResultConverter(TaskInterop task, TaskInfo taskInfo);

      private readonly ResultConverter _resultConverter;

      public ResultConvertingCmdletTaskInfoImpl(CmdletTaskName name, bool isRequestedAsync, ResultConverter resultConverter)
         : base(name, isRequestedAsync)
      {
         _resultConverter = resultConverter;
      }

      /// <summary>
      /// Is false when the constructor got a null converter.
      /// </summary>
      public bool ConvertsOnSuccess
      {
         get { return _resultConverter != null; }
      }

      public object ConvertResultOnSuccess(TaskInterop task, TaskInfo taskInfo)
      {
         // Invoking a null delegate throws NullReferenceException, so callers must check
         // ConvertsOnSuccess before calling this.
         return _resultConverter(task, taskInfo);
      }
   }
}
