/*
 * Declares a SnapshotFault subtype that adds no fields or members. Its constructor takes the
 * twelve shared fault arguments and forwards each, in order, to SnapshotFault. Handlers can single
 * it out from other snapshot faults only by its type.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FilesystemQuiesceFault : SnapshotFault
    {
        // Constructors
        public FilesystemQuiesceFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
        }
    }

}
