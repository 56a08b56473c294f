/*
 * Task info for a move operation. It records the objects being moved and the destination container
 * alongside the base task name and the async flag. The constructor stores both references as given
 * and the getters return them.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10.Task;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   public class MoveTaskInfoImpl : CmdletTaskInfoImpl
   {
      private readonly ICollection<VIObjectInterop> _targetList;
      private readonly VIContainerInterop _destination;

      public MoveTaskInfoImpl(
                            Sdk.Interop.V1.Task.CmdletTaskName name,
                            bool isRequestedAsync,
                            ICollection<VIObjectInterop> targetList,
                            VIContainerInterop destination)
         : base(name, isRequestedAsync)
      {
         _targetList = targetList;
         _destination = destination;
      }

      public ICollection<VIObjectInterop> TargetList
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _targetList; }
      }

      public VIContainerInterop Destination
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _destination; }
      }
   }
}
