/*
 * Extends VmConfigFault with a single property string and sits under InvalidDeviceSpec, so every
 * device-spec fault built on that type also carries this value. The constructor forwards the
 * twelve common arguments before storing property.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class InvalidVmConfig : VmConfigFault
   {
      /// <summary>
      /// Stored verbatim, null or empty included; the Property setter can overwrite it at any time
      /// after construction without affecting any other field.
      /// </summary>
      private string _property;

      public InvalidVmConfig(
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
         string property)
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
         this._property = property;
      }

      public string Property
      {
         get { return this._property; }
         set { this._property = value; }
      }
   }
}
