using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   /// <summary>
   /// Cmdlet-spesific task info for Virtual Device Remover cmdlet tasks (Remove-HardDisk, Remove-NetworkAdapter, etc.)
   /// </summary>
   public class VirtualDeviceDestroyerTaskInfoImpl : CmdletTaskInfoImpl
   {
      /// <summary>
      /// Initializes a new instance of the VirtualDeviceDestroyerTaskInfo class.
      /// </summary>
      /// <param name="name">The SUT's name (e.g. Remove-HardDisk)</param>
      /// <param name="isRequestedAsync">Is the cmdlet run in Async or Sync mode</param>
      public VirtualDeviceDestroyerTaskInfoImpl(CmdletTaskName name, bool isRequestedAsync)
         : base(name, isRequestedAsync)
      {
      }
   }
}
