/*
 * Adds a controller string to DeviceNotSupported, as a sibling of DeviceBackingNotSupported, which
 * adds a backing string instead. Device and reason go up to DeviceNotSupported with the twelve
 * common arguments, while controller is stored here.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceControllerNotSupported : DeviceNotSupported
   {
      /// <summary>
      /// Holds the controller value exactly as passed; nothing links it to the device string in the
      /// base, so the two are set and changed independently.
      /// </summary>
      private string _controller;

      public DeviceControllerNotSupported(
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
         string controller)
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
         reason)
      {
         // Assigned after the base constructor returns.
         this._controller = controller;
      }

      public string Controller
      {
         get { return this._controller; }
         set { this._controller = value; }
      }
   }
}
