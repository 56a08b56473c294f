/*
 * Defines a stateless subtype of SnapshotCopyNotSupported, which also appears in this document,
 * forming a chain down from MigrationFault. A type test for either ancestor also matches this
 * class.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class HotSnapshotMoveNotSupported : SnapshotCopyNotSupported
    {
        /// <summary>
        /// Forwards the twelve common fault arguments, in the same positional order, to
        /// SnapshotCopyNotSupported, which passes them on to MigrationFault unchanged.
        /// </summary>
        public HotSnapshotMoveNotSupported(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}
