using System;
using System.Collections.Generic;
using System.Diagnostics;

using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   /// <summary>
   /// Cmdlet-spesific task info for Virtual Device Creator cmdlet tasks (New-HardDisk, New-NetworkAdapter, etc.)
   /// </summary>
   public class VirtualDeviceCreatorTaskInfoImpl : CmdletTaskInfoImpl
   {
      /// <summary>
      /// The ids of the virtual devices already existing on the VM SUT before the metod had been invoked.
      /// </summary>
      private readonly List<string> _existingDeviceIds;

      /// <summary>
      /// SUT's virtual device type.
      /// </summary>
      private readonly Type _virtualDeviceType;

      /// <summary>
      /// Gets the ids of the virtual devices already existing on the VM SUT before the metod had been invoked.
      /// </summary>
      public List<string> ExistingDeviceIds
      {
         [DebuggerStepThrough]
         get { return _existingDeviceIds; }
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
      /// VM moref value
      /// </summary>
      private string _vmUid;

      /// <summary>
      /// Gets the VM moref value.
      /// </summary>
      public string VMUid
      {
         [DebuggerStepThrough]
         get { return _vmUid; }
      }

      /// <summary>
      /// Initializes a new instance of the VirtualDeviceCreatorTaskInfo class.
      /// </summary>
      /// <param name="name">The SUT's name (e.g. New-HardDisk)</param>
      /// <param name="isRequestedAsync">Is the cmdlet run in Async or Sync mode</param>
      /// <param name="existingDeviceIds">The ids of the virtual devices already existing on the VM SUT before the metod had been invoked.</param>
      /// <param name="virtualDeviceType">SUT's virtual device type.</param>
      public VirtualDeviceCreatorTaskInfoImpl(CmdletTaskName name, bool isRequestedAsync, List<string> existingDeviceIds, Type virtualDeviceType)
         : base(name, isRequestedAsync)
      {
         // The list is kept by reference, so later changes made by the caller are visible through
         // ExistingDeviceIds.
         _existingDeviceIds = existingDeviceIds;
         // Together with the existing ids, this type allows the new device to be told apart from
         // the devices that were already on the VM after the task ends.
         _virtualDeviceType = virtualDeviceType;
      }

      /// <summary>
      /// Initializes a new instance of the VirtualDeviceCreatorTaskInfo class.
      /// </summary>
      /// <param name="name">The SUT's name (e.g. New-HardDisk)</param>
      /// <param name="isRequestedAsync">Is the cmdlet run in Async or Sync mode</param>
      /// <param name="existingDeviceIds">The ids of the virtual devices already existing on the VM SUT before the metod had been invoked.</param>
      /// <param name="virtualDeviceType">SUT's virtual device type.</param>
      public VirtualDeviceCreatorTaskInfoImpl(CmdletTaskName name, bool isRequestedAsync, List<string> existingDeviceIds, Type virtualDeviceType, string vmUid)
         : this(name, isRequestedAsync, existingDeviceIds, virtualDeviceType)
      {
         // Only this overload sets the VM moref value; with the shorter constructor VMUid stays
         // null.
         _vmUid = vmUid;
      }
   }
}
