/*
 * Declares another InvalidDeviceSpec subtype with no members beyond its constructor, so it carries
 * only the property string and device index of its base.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceUnsupportedForVmPlatform : InvalidDeviceSpec
   {
      /// <summary>
      /// The fourteen arguments are forwarded unchanged; unlike DeviceUnsupportedForVmVersion it
      /// takes no version strings, so no platform detail is stored beyond what the common arguments
      /// hold.
      /// </summary>
      public DeviceUnsupportedForVmPlatform(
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
