/*
 * Gets network adapters for the objects bound to the cmdlet, grouped by server connection so that
 * each connection is handled by its own worker. The cmdlet keeps no per-connection state, and each
 * worker receives its objects and the Name and Id filters as arguments.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   /// <summary>
   /// Lists network adapters per connection in parallel; the worker receives Name and Id captured
   /// here.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "NetworkAdapter", ConfirmImpact = ConfirmImpact.None)]
   public class GetNetworkAdapter : VirtualDeviceGetter, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Never reached, because the executor runs the worker created by CreateWorker instead.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetNetworkAdapterWorker class");
      }

      /// <summary>
      /// Receives one connection id with its object list, and downcasts the objects from the Sdk
      /// interop type to the ViCore interop type the worker takes.
      /// </summary>
      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         return new GetNetworkAdapterWorker(outputSink, connectionId,
            moList.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop,EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(),
            Name,
            Id);
      }

      /// <summary>
      /// Exposes the protected WriteObject as a public method, so results can be written through
      /// this cmdlet from outside the class.
      /// </summary>
      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }
}
