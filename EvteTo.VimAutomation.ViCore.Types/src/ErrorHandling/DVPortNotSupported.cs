/*
 * Declares a DeviceBackingNotSupported subtype with no state of its own, so a device, reason and
 * backing string are all it carries beyond the common fault arguments.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DVPortNotSupported : DeviceBackingNotSupported
   {
      /// <summary>
      /// All fifteen arguments go to DeviceBackingNotSupported unchanged; that constructor in turn
      /// sends device and reason on to DeviceNotSupported and keeps backing itself.
      /// </summary>
      public DVPortNotSupported(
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
         string reason,
         string backing)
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
         reason,
         backing)
      {
      }
   }
}
