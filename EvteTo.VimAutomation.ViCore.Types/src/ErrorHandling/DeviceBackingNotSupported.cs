/*
 * Extends DeviceNotSupported with a backing string: the constructor sends the twelve common
 * arguments plus device and reason to DeviceNotSupported, then keeps backing in its own field.
 * DVPortNotSupported derives from it and adds nothing.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceBackingNotSupported : DeviceNotSupported
   {
      /// <summary>
      /// Stored as given, with null or empty accepted; it is read and replaced only through
      /// Backing.
      /// </summary>
      private string _backing;

      public DeviceBackingNotSupported(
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
         reason)
      {
         // Runs after DeviceNotSupported has stored device and reason.
         this._backing = backing;
      }

      public string Backing
      {
         get { return this._backing; }
         set { this._backing = value; }
      }
   }
}
