/*
 * Looks up managed objects by id on the worker's client and writes each one it finds to the output
 * sink. The ids come from the object list passed to DoWork, where each item is matched by the RDN
 * value of its Uid. When that list is null, they come instead from the managed object references
 * given to the constructor. A missing object or a VimException is reported through the error
 * service for that item only, and the loop moves on to the next id.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ManagedObjectReference = EvteTo.Vim.ManagedObjectReference;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.DotNetInterop
{
   public class GetVIObjectByVIViewCommandWorker : CmdletWorker
   {
      /// <summary>
      /// Read only when DoWork receives a null object list; if this is also null, nothing is looked
      /// up.
      /// </summary>
      private readonly ManagedObjectReference[] _moRef;

      public GetVIObjectByVIViewCommandWorker(
         ThreadSafeList outputSink, string connectionId,
         List<VIObjectCoreInterop> moList, ManagedObjectReference[] moRef)
         : base(outputSink, connectionId, moList)
      {
         _moRef = moRef;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         if (moList != null)
         {
            // Each element is cast to DispatchableUidWrapper, so the list must hold only that
            // type.
            foreach (DispatchableUidWrapper item in moList)
            {
               try
               {
                  // Only the RDN value of the Uid is passed as the id, not the full distinguished
                  // name.
                  var result = 
                     Client.MoService.GetMoById(DistinguishedName.GetRdnValue(item.Uid));
                  if (result != null)
                  {
                     WriteOutput(result);
                  }
                  else
                  {
                     // A null result is turned into an ObjectNotFound error for this item, and the
                     // loop continues.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        ExceptionHelper.CreateClientSideException(
                           "Core_GetViObjectByViView_ReportNotFound_ObjectNotFound",
                           ErrorCategory.ObjectNotFound,
                           exceptionType: typeof(VimException),
                           resourceService: ResourceHelper.ResourceService));
                  }
               }
               catch (VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }
         else if (_moRef != null)
         {
            foreach (var item in _moRef)
            {
               try
               {
                  // The reference's string form is the lookup id, and the not-found error below
                  // quotes the same string.
                  var result = Client.MoService.GetMoById(item.ToString());
                  if (result != null)
                  {
                     WriteOutput(result);
                  }
                  else
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        ExceptionHelper.CreateClientSideException(
                           "Core_ContainerCmdletBase_ObjectNotFoundById",
                           ErrorCategory.ObjectNotFound,
                           exceptionType: typeof(VimException),
                           resourceService: ResourceHelper.ResourceService,
                           args: new object[]
                           {
                              "Object", item.ToString()
                           }));
                  }
               }
               catch (VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         // No tasks are started here because results go out through WriteOutput, so null is
         // returned.
         return null;
      }
   }
}
