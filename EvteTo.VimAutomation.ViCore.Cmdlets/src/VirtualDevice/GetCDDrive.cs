/*
 * Lists the virtual CD drives of the given objects, with the work split per connection through
 * ParallelConnectionExecutor. For each connection, CreateWorker builds a GetCDDriveWorker holding
 * that connection's objects plus the cmdlet's Name and Id filter values. The worker gathers the
 * objects' Uids, makes one device-service query, and passes each returned drive to WriteOutput.
 * The cmdlet's own DoWork always throws, so results come only from the workers.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.DatastoreProvider;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   [Cmdlet(VerbsCommon.Get, "CDDrive", ConfirmImpact = ConfirmImpact.None)]
   public class GetCDDrive : VirtualDeviceGetter, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(
         VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Always throws; the message points to the worker built in CreateWorker.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetCDDriveWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId,
         List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Name and Id are read here and stored in the worker, so it does not read cmdlet
         // properties later; the list is downcast to the ViCore interop element type the worker
         // takes.
         return new GetCDDriveWorker(outputSink, connectionId,
            moList.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(),
            Name,
            Id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }

   /// <summary>
   /// Holds one connection's objects and the filter arrays; both arrays may be null when the
   /// filters were not given.
   /// </summary>
   public class GetCDDriveWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      
      public GetCDDriveWorker(ThreadSafeList outputSink, string connectionId,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList, 
         string[] name, string[] id) : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
      }

      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Unlike the hard-disk worker, an empty Uid list is passed to the service as an empty
         // list, not as null.
         List<string> objectsId = new List<string>();

         foreach (var item in moList)
         {
            objectsId.Add(item.Uid);
         }

         IEnumerable<CDDriveInterop> result = Client.VirtualDeviceService.GetVirtualCDDrive(objectsId, null, _name, _id);

         foreach (var item in result)
         {
            WriteOutput(item);
         }
         // Returns null instead of a task list, because the query creates no tasks and results are
         // already written.
         return null;
      }
   }
}
