/*
 * Represents a failure where a virtual Ethernet card is reported as not supported. It adds no
 * state to the device-not-supported base, so its only job is to make this case separable by type.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VirtualEthernetCardNotSupported : DeviceNotSupported
   {
      /// <summary>
      /// Every argument is forwarded unchanged to the base constructor, device and reason included.
      /// Callers can therefore tell this failure apart only by its class, for example in a catch
      /// clause or a type test.
      /// </summary>
      public VirtualEthernetCardNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string device, string reason) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, reason)
      {
      }



   }
}
