/*
 * Gets virtual switches in one of two ways: by the given ids on the whole connection, or by name
 * within the given hosts. The Standard and Distributed switches choose which kinds of switch to
 * return. Found switches are written to the output, and the method returns null because it makes
 * no server tasks.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;

   public class GetVirtualSwitchWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      private readonly bool _distributed;
      private readonly bool _standard;

      public GetVirtualSwitchWorker(ThreadSafeList outputSink,
                           string connectionId,
                           List<VIObjectCoreInterop> moList,
                           string[] name,
                           bool distributed,
                           bool standard,
                           string[] id)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _standard = standard;
         _distributed = distributed;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // A null host list stays null; otherwise the items are downcast to VIObjectInterop for
         // the service call.
         var hostList = moList == null ? null :
            moList.DowncastList<VIObjectCoreInterop, VIObjectInterop>();

         // Calling obsolete method that returns both standard and distributed virtual switches
         #pragma warning disable 618
         if (!CommonUtil.IsEmpty(_id))
         {
            // Id lookups run inside a scope whose error callback is set to collect
            // ManagedObjectNotFound errors.
            using (var errorScope = new ErrorCallbackScope(
               new StandardErrorCallback().SetCollectedType(typeof (ManagedObjectNotFound))))
            {
               // Names and hosts are left out, so only the ids filter the search. Standard
               // switches are always included, and distributed switches are included only when the
               // server supports API version 4.0.
               var vswitches = Client.VirtualNetworkService.GetVirtualSwitch(null, _id, null,
                  true, Client.ConnectivityService.IsApiVersionSupported(4, 0));
               if (vswitches != null)
               {
                  this.WriteOutput(vswitches, true);
               }
            }
         }
         else
         {
            // If neither switch is set, the call asks for standard switches, plus distributed ones
            // when API 4.0 is supported. With only Standard set it asks for standard=true and
            // distributed=false; with only Distributed set, false and true; with both set, true
            // and true.
            var vswitches = Client.VirtualNetworkService.GetVirtualSwitch(_name, null, hostList,
               !(_standard || _distributed) || _standard,
               !(_standard || _distributed) ? Client.ConnectivityService.IsApiVersionSupported(4, 0) : _distributed);

            if (vswitches != null)
            {
               this.WriteOutput(vswitches, true);
            }
         }
         #pragma warning restore 618         
         return null;
      }
   }
}
