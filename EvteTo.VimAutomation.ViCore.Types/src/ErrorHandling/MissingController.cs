/*
 * Represents an InvalidDeviceSpec fault for a missing controller. It adds no fields and passes a
 * property name and a device index on to its base.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MissingController : InvalidDeviceSpec
   {
      /// <summary>
      /// Sends the twelve shared arguments plus property and deviceIndex to InvalidDeviceSpec
      /// unchanged, and stores nothing itself.
      /// </summary>
      public MissingController(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string property, int deviceIndex) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property, deviceIndex)
      {
      }
   }
}
