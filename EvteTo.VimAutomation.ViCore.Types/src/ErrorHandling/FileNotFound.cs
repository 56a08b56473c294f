/*
 * Declares a FileFault subtype with no state of its own whose constructor makes every parameter
 * after message optional. For example, new FileNotFound(id, category, text) passes severity Error
 * and null for the other nine values, including file, to FileFault.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FileNotFound : FileFault
    {
        // Constructors
        public FileNotFound(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity = VimException.VimExceptionSeverity.Error, object targetObject = null, Exception innerException = null, string recommendedAction = null, string connectionId = null, string dynamicType = null, List<object> dynamicPropertyInternal = null, VimException.MethodFault faultCause = null, List<VimException.LocalizableMessage> faultMessage = null, string file = null ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage,file)
        {
        }
    }

}
