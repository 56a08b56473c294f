using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// FinishTime stays null until the task completes. Result is untyped, so callers cast it by task
   /// kind.
   /// </summary>
   public interface Task : VIObject
   {
      // The ID of the virtual infrastructure management server (VIServer)
      // where this task is defined.
      string ServerId { get; }

      // State of the task.
      TaskState State { get; }

      // Flag specifying whether or not this task is cancelable.
      bool IsCancelable { get; }

      // Progress of the task if state is Running, zero otherwise.
      float PercentComplete { get; }

      // Time when the task was enqueued.
      DateTime StartTime { get; }

      // Time when the task was completed. If the task is not completed, finish time is null.
      DateTime? FinishTime { get; }      

      // ID of the object this task is running on.
      string ObjectId { get; }

      // Task result.
      object Result { get; }

      // Task description.
      string Description { get; }
   }
}
