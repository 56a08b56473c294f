/*
 * Wraps a server task record in the TaskInfo shape that result converters read. It passes Result,
 * Error and DescriptionId through unchanged, joins the entity reference into one string, and maps
 * the server's task states onto TaskState.
 */
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using VimTaskInfo = EvteTo.Vim.TaskInfo;
using VimTaskInfoState = EvteTo.Vim.TaskInfoState;

namespace EvteTo.VimAutomation.ViCore.Util10.Task
{
   /// <summary>
   /// The server's information of a task, as the task result converters read it. Entity is the
   /// "type-value" id of the task's entity.
   /// </summary>
   public class TaskInfoImpl : TaskInfo
   {
      /// <summary>
      /// Every property reads this record each time it is called, so the view reflects whatever
      /// record it was given.
      /// </summary>
      private readonly VimTaskInfo _taskInfo;

      public TaskInfoImpl(VimTaskInfo taskInfo)
      {
         _taskInfo = taskInfo;
      }

      public string Entity
      {
         get
         {
            // A task without an entity gives null rather than a "-" string.
            if (_taskInfo.Entity == null)
            {
               return null;
            }
            // For example, Type "VirtualMachine" and Value "vm-12" give "VirtualMachine-vm-12".
            // When Type is null, only the Value is returned.
            return _taskInfo.Entity.Type == null ? _taskInfo.Entity.Value : _taskInfo.Entity.Type + "-" + _taskInfo.Entity.Value;
         }
      }

      public object Result
      {
         get { return _taskInfo.Result; }
      }

      public object Error
      {
         get { return _taskInfo.Error; }
      }

      public string DescriptionId
      {
         get { return _taskInfo.DescriptionId; }
      }

      public TaskState State
      {
         get
         {
            switch (_taskInfo.State)
            {
               case VimTaskInfoState.success:
                  return TaskState.Success;
               case VimTaskInfoState.error:
                  return TaskState.Error;
               case VimTaskInfoState.queued:
                  return TaskState.Queued;
               case VimTaskInfoState.running:
                  return TaskState.Running;
               // Any server state other than the four listed, including one added later, is
               // reported as Unknown rather than throwing.
               default:
                  return TaskState.Unknown;
            }
         }
      }
   }
}
