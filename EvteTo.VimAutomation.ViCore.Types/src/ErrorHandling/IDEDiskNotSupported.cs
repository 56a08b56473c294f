/*
 * Defines a DiskNotSupported subtype that keeps no fields of its own. Its constructor takes a
 * thirteenth argument, an integer disk, and forwards it with the twelve common ones to
 * DiskNotSupported.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class IDEDiskNotSupported : DiskNotSupported
    {
        /// <summary>
        /// disk is not stored here, and this class exposes no property for it. It goes only to the
        /// DiskNotSupported constructor, as the last argument.
        /// </summary>
        public IDEDiskNotSupported(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, int disk) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, disk)
        {
        }
    }
}
