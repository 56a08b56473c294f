/*
 * Defines a CpuIncompatible subtype that adds no data or behaviour of its own; its constructor
 * hands every argument straight through, so an instance carries the same level, register,
 * bit-string and host values as its base and differs only in its type.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class CpuCompatibilityUnknown : CpuIncompatible
   {
      /// <summary>
      /// All seventeen arguments go to the CpuIncompatible constructor in the same order and the
      /// body is empty, so any change to the base parameter list has to be mirrored here.
      /// </summary>
      public CpuCompatibilityUnknown(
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
         int level,
         string registerName,
         string registerBits,
         string desiredBits,
         string host)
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
         level,
         registerName,
         registerBits,
         desiredBits,
         host)
      {
      }
   }
}
