/*
 * Declares a FileFault subtype that stores nothing itself. Its constructor passes the twelve
 * shared fault arguments plus file straight to FileFault, so any length limit on file is neither
 * applied nor checked here. The type alone distinguishes it from its sibling file faults.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FileNameTooLong : FileFault
    {
        // Constructors
        public FileNameTooLong(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string file ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage,file)
        {
        }
    }

}
