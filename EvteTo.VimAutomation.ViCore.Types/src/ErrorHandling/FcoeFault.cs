/*
 * Declares a VimFault subtype that adds no fields or members. Its constructor accepts the twelve
 * shared fault arguments and passes each, in order, to the VimFault constructor. Instances differ
 * from other VimFault values only by their runtime type, which catch clauses and type tests can
 * match on.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FcoeFault : VimFault
    {
        // Constructors
        public FcoeFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
        }
    }

}
