/*
 * Extends VirtualHardwareCompatibilityIssue with device and reason strings and is the shared base
 * for DeviceBackingNotSupported and DeviceControllerNotSupported. Its constructor forwards the
 * twelve common arguments to the base before storing the two strings, each then exposed through an
 * unchecked get/set property.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceNotSupported : VirtualHardwareCompatibilityIssue
   {
      private string _device;
      /// <summary>
      /// Both strings are kept verbatim; nothing here parses reason or checks that device refers to
      /// a real device.
      /// </summary>
      private string _reason;

      public DeviceNotSupported(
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
         string reason)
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
         faultMessage)
      {
         // Subclasses set their own field only after this assignment runs, because each derived
         // constructor calls this one first.
         this._device = device;
         this._reason = reason;
      }

      public string Device
      {
         get { return this._device; }
         set { this._device = value; }
      }

      public string Reason
      {
         get { return this._reason; }
         set { this._reason = value; }
      }
   }
}
