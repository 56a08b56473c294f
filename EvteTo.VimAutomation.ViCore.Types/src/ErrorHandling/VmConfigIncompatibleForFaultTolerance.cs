/*
 * Represents a VM configuration found incompatible for fault tolerance, as a kind of VM
 * configuration fault. It carries a second MethodFault that is stored separately from the
 * faultCause handed to the base constructor.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmConfigIncompatibleForFaultTolerance : VmConfigFault
   {
      /// <summary>
      /// Two MethodFault values arrive here and are kept apart: faultCause goes to the base
      /// constructor with the other shared arguments, while fault is stored in this class.
      /// </summary>
      public VmConfigIncompatibleForFaultTolerance(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, VimException.MethodFault fault) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _fault = fault;
      }



      #region Members

      /// <summary>
      /// Backs Fault. It may be null and can be replaced through the setter.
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
