/*
 * Collects lists of error and warning MethodFaults for a fault-tolerance operation, on top of the
 * fault-tolerance-issue base. The shared fault arguments go to the base constructor, and the two
 * lists are held in this class.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmFaultToleranceOpIssuesList : VmFaultToleranceIssue
   {
      /// <summary>
      /// errors and warnings are assigned as the caller passed them. Either can be null or empty,
      /// and the same list object may even be passed for both.
      /// </summary>
      public VmFaultToleranceOpIssuesList(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, List<VimException.MethodFault> errors, List<VimException.MethodFault> warnings) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _errors = errors;
        _warnings = warnings;
      }



      #region Members

      /// <summary>
      /// Holds the caller's list reference rather than a copy, so later changes to that list show
      /// through Errors. The setter replaces the reference.
      /// </summary>
      private List<VimException.MethodFault> _errors;
      public List<VimException.MethodFault> Errors
      {
        get { return _errors; }
        set { _errors = value; }
      }

      /// <summary>
      /// Holds the warnings list in the same way, separate from Errors unless the caller passed one
      /// list for both.
      /// </summary>
      private List<VimException.MethodFault> _warnings;
      public List<VimException.MethodFault> Warnings
      {
        get { return _warnings; }
        set { _warnings = value; }
      }

      #endregion

   }
}
