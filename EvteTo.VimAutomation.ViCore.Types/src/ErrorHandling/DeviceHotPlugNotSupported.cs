/*
 * Declares an InvalidDeviceSpec subtype that stores nothing of its own and differs from its base
 * only in its type.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceHotPlugNotSupported : InvalidDeviceSpec
   {
      /// <summary>
      /// The fourteen arguments pass straight to InvalidDeviceSpec, which keeps deviceIndex itself
      /// and sends property on to InvalidVmConfig; no index range is checked along the way, so a
      /// negative index is kept.
      /// </summary>
      public DeviceHotPlugNotSupported(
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
         string property,
         int deviceIndex)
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
         property,
         deviceIndex)
      {
      }
   }
}
