using System;
using System.Diagnostics;

using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   /// <summary>
   /// Cmdlet-spesific task info for Virtual Device Setter cmdlet tasks (Set-HardDisk, Set-NetworkAdapter, etc.)
   /// </summary>
   public class VirtualDeviceSetterTaskInfoImpl : CmdletTaskInfoImpl
   {
      /// <summary>
      /// The id of the virtual device from the virtual hardware to be acted on.
      /// </summary>
      private readonly string _associatedDeviceId;

      /// <summary>
      /// SUT's virtual device type.
      /// </summary>
      private readonly Type _virtualDeviceType;

      /// <summary>
      /// Gets the id of the virtual device from the virtual hardware to be acted on.
      /// </summary>
      public string AssociatedDeviceId
      {
         [DebuggerStepThrough]
         get { return _associatedDeviceId; }
      }

      /// <summary>
      /// Gets the SUT's virtual device type.
      /// </summary>
      public Type VirtualDeviceType
      {
         [DebuggerStepThrough]
         get { return _virtualDeviceType; }
      }

      /// <summary>
      /// Initializes a new instance of the VirtualDeviceSetterTaskInfo class.
      /// </summary>
      /// <param name="name">The SUT's name (e.g. Set-HardDisk)</param>
      /// <param name="isRequestedAsync">Is the cmdlet run in Async or Sync mode</param>
      /// <param name="associatedDeviceId">The id of the virtual device from the virtual hardware to be acted on.</param>
      /// <param name="virtualDeviceType">SUT's virtual device type.</param>
      public VirtualDeviceSetterTaskInfoImpl(CmdletTaskName name, bool isRequestedAsync, string associatedDeviceId, Type virtualDeviceType)
         : base(name, isRequestedAsync)
      {
         // Neither value is checked for null; both are stored as passed and exposed only through
         // read-only properties.
         _associatedDeviceId = associatedDeviceId;
         _virtualDeviceType = virtualDeviceType;
      }
   }
}
