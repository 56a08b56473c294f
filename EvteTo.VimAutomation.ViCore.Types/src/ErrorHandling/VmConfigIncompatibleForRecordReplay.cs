/*
 * Represents a VM configuration found incompatible for record and replay. It has the same shape as
 * the fault-tolerance variant: a nested MethodFault is kept apart from the base's faultCause.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmConfigIncompatibleForRecordReplay : VmConfigFault
   {
      /// <summary>
      /// faultCause is forwarded to the base constructor, and fault is stored here. Swapping the
      /// two arguments would compile without error, because both are the same type.
      /// </summary>
      public VmConfigIncompatibleForRecordReplay(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, VimException.MethodFault fault) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _fault = fault;
      }



      #region Members

      /// <summary>
      /// Backs Fault, which is independent of any cause the base holds. Null is accepted.
      /// </summary>
      private VimException.MethodFault _fault;
      public VimException.MethodFault Fault
      {
        get { return _fault; }
        set { _fault = value; }
      }

      #endregion

   }
}
