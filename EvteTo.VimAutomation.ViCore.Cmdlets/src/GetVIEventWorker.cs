/*
 * Retrieves events from the inventory service and streams them to the output sink, with
 * WriteOutput passed in as the callback. DoWork walks the piped-in objects. It fetches events for
 * each inventory item and reports any other object type as an invalid argument. With no objects it
 * fetches events with no particular entity. WriteEventsByObject turns the optional time window
 * into a sample limit and sends VIM failures to the error service, so one failing object does not
 * stop the rest.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetVIEventWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      readonly DateTime? _start;
      readonly DateTime? _finish;
      readonly string _username;
      /// <summary>
      /// This limit only takes effect when the time window is open at one end or at both ends; see
      /// WriteEventsByObject.
      /// </summary>
      readonly int _maxSamples;
      readonly EventCategory[] _types;

      public GetVIEventWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList,
         DateTime? start, DateTime? finish, string username, int maxSamples, EventCategory[] types)
         : base(outputSink, connectionId, moList)
      {
         _start = start;
         _types = types;
         _maxSamples = maxSamples;
         _username = username;
         _finish = finish;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         if (moList != null)
         {
            // The foreach casts each item to VIObjectInterop, and null entries are skipped.
            foreach (VIObjectInterop viObject in moList)
            {
               if (viObject == null)
                  continue;
               if (viObject is InventoryItemInterop)
               {
                  WriteEventsByObject(viObject, Client);
               }
               else
               {
                  // Non-inventory objects are reported through the error service, and the loop
                  // moves on to the next object.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(
                     ExceptionHelper.NewInvalidArgument("Core_GetEvent_DoWork_InvalidEntityType",
                        "Entity", viObject.GetType().FullName));
               }
            }
         }
         else
         {
            // A null list means no entity filter, so the service is queried with a null object.
            WriteEventsByObject(null, Client);
         }

         return null;
      }

      private void WriteEventsByObject(VIObjectInterop viObject, VIAutomation client)
      {
         try
         {
            // The sample cap is passed only if start or finish is missing. With both set it
            // becomes null, and the window alone bounds the result. With only a start, _maxSamples
            // applies.
            client.InventoryService.GetEvent(
               viObject,
               _start,
               _finish,
               _username,
               ((_start == null) || (_finish == null) ? _maxSamples : (int?)null),
               _types,
               WriteOutput
               );
         }
         catch (VimException vimException)
         {
            // The exception is caught here rather than in DoWork, so the loop continues with the
            // next object after a failure.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
         }
      }
   }
}
