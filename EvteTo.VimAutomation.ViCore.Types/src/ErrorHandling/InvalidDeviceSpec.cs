/*
 * Extends InvalidVmConfig with an integer device index and is the base for
 * DeviceHotPlugNotSupported, DeviceNotFound and both DeviceUnsupportedFor types. Its constructor
 * sends property to InvalidVmConfig with the twelve common arguments, then stores deviceIndex.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class InvalidDeviceSpec : InvalidVmConfig
   {
      /// <summary>
      /// Any int is accepted, with no lower bound, so zero or a negative index is kept as passed
      /// and returned by DeviceIndex.
      /// </summary>
      private int _deviceIndex;

      public InvalidDeviceSpec(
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
         property)
      {
         this._deviceIndex = deviceIndex;
      }

      public int DeviceIndex
      {
         get { return this._deviceIndex; }
         set { this._deviceIndex = value; }
      }
   }
}
