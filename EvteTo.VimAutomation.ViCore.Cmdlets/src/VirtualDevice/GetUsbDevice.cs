/*
 * Get-UsbDevice cmdlet that runs through the parallel connection executor: CreateWorker builds one
 * GetUsbDeviceWorker per connection, giving it that connection's objects and the Name and Id
 * filters, and WriteOutput forwards each result object to the pipeline through WriteObject.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
    // Cmdlet args and output.
    [Cmdlet(VerbsCommon.Get, "UsbDevice", ConfirmImpact = ConfirmImpact.None)]
    public class GetUsbDevice : VirtualDeviceGetter, ParallelConnectionExecutor
   {
      #region Visible methods
      
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Reaching this base DoWork path throws NotSupportedException; the lookup is done only by
         // the worker built in CreateWorker.
         throw new NotSupportedException("The cmdlet logic is implemented in GetUsbDeviceWorker class");
      }
      
      #endregion
      
      #region ParallelConnectionExecutor implementation

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The SDK-level object list is downcast to the core interop type the worker's constructor
         // takes.
         return new GetUsbDeviceWorker(
            outputSink,
            connectionId,
            CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList),
            Name,
            Id);
      }
      
      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      
      #endregion
   }
}
