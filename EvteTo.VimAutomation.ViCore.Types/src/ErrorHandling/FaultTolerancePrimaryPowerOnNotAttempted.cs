/*
 * Extends VmFaultToleranceIssue with two strings, secondaryVm and primaryVm. They are kept in
 * private fields after the twelve shared fault arguments are handed to the VmFaultToleranceIssue
 * constructor, and read-write properties expose them.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FaultTolerancePrimaryPowerOnNotAttempted : VmFaultToleranceIssue
    {
        private string _secondaryVm;
        private string _primaryVm;

        // Constructors
        public FaultTolerancePrimaryPowerOnNotAttempted(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string secondaryVm, string primaryVm ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // The constructor takes secondaryVm before primaryVm, so positional callers must pass
            // them in that order; swapping them still compiles, since both are strings, but swaps
            // the two properties.
            _secondaryVm = secondaryVm;
            _primaryVm = primaryVm;
        }

        public string SecondaryVm
        {
            get { return _secondaryVm; }
            set { _secondaryVm = value; }
        }

        public string PrimaryVm
        {
            get { return _primaryVm; }
            set { _primaryVm = value; }
        }

    }

}
