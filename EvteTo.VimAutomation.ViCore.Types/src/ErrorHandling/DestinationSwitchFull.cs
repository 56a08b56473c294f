/*
 * Declares a CannotAccessNetwork subtype with no fields or logic of its own; it carries the same
 * device, backing and connected values as its base and differs from it only in its type.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DestinationSwitchFull : CannotAccessNetwork
   {
      /// <summary>
      /// The fifteen arguments, ending with device, backing and the bool connected, are forwarded
      /// in order to CannotAccessNetwork with nothing checked or stored here.
      /// </summary>
      public DestinationSwitchFull(
         string errorId,
         VimException.ErrorCategory errorCategory,
         string message,
         VimException.VimExceptionSeverity severity,
         object targetObject,
         System.Exception innerException,
         string recommendedAction,
         string connectionId,
         string dynamicType,
         List<object> dynamicPropertyInternal,
         VimException.MethodFault faultCause,
         List<VimException.LocalizableMessage> faultMessage,
         string device,
         string backing,
         bool connected)
         :base(
         errorId,
         errorCategory,
         message,
         severity,
         targetObject,
         innerException,
         recommendedAction,
         connectionId,
         dynamicType,
         dynamicPropertyInternal,
         faultCause,
         faultMessage,
         device,
         backing,
         connected)
      {
      }
   }
}
