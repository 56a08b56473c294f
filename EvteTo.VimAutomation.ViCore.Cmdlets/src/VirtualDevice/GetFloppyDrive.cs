/*
 * Lists the virtual floppy drives of the given objects, with one GetFloppyDriveWorker per
 * connection created through ParallelConnectionExecutor. CreateWorker passes the connection's
 * objects and the cmdlet's Name and Id values to the worker. The worker queries the device service
 * once with the objects' Uids and writes each returned drive. The cmdlet's own DoWork always
 * throws.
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
   [Cmdlet(VerbsCommon.Get, "FloppyDrive", ConfirmImpact = ConfirmImpact.None)]
   public class GetFloppyDrive : VirtualDeviceGetter, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Always throws; the message points to the worker built in CreateWorker.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetFloppyDriveWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Captures Name and Id at creation time and downcasts the list to the element type the
         // worker expects.
         return new GetFloppyDriveWorker(outputSink, connectionId, moList.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(),
            Name, Id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }

   public class GetFloppyDriveWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;

      public GetFloppyDriveWorker(ThreadSafeList outputSink, string connectionId,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList, string[] name, string[] id) :
            base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
      }

      protected override List<TaskInterop> DoWork(
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Every object's Uid is collected without filtering by type; an empty list is passed on
         // as is.
         List<string> objectsId = new List<string>();

         foreach (var item in moList)
         {
            objectsId.Add(item.Uid);
         }

         IEnumerable<FloppyDriveInterop> result = Client.VirtualDeviceService.GetVirtualFloppyDrive(objectsId, null, _name, _id);

         foreach (var item in result)
         {
            WriteOutput(item);
         }
         // Null means no tasks were started; the drives have already gone through WriteOutput.
         return null;
      }
   }
}
