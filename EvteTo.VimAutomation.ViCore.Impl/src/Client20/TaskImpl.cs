/*
 * Read-only view of a server task: state, cancelability, percent complete, start time and a
 * Nullable finish time, plus target object id, result and description.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   public interface TaskImpl
      : Types.Task
   {
      string ServerId { get; }

      TaskState State { get; }

      bool IsCancelable { get; }

      float PercentComplete { get; }

      System.DateTime StartTime { get; }

      Nullable<System.DateTime> FinishTime { get; }

      string ObjectId { get; }

      Object Result { get; }

      string Description { get; }
   }
}
