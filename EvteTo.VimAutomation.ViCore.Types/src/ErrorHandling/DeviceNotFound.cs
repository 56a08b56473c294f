/*
 * Declares a further InvalidDeviceSpec subtype with no state or logic of its own, distinguishable
 * from its siblings only by type.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceNotFound : InvalidDeviceSpec
   {
      /// <summary>
      /// Forwards all fourteen arguments in order; the property string ends up in InvalidVmConfig
      /// and deviceIndex in InvalidDeviceSpec, and neither is looked up or validated against any
      /// real device list.
      /// </summary>
      public DeviceNotFound(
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
