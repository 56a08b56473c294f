/*
 * Represents a PlatformConfigFault that also records a rollback flag. Every argument except
 * rolledBack goes to the PlatformConfigFault base constructor, and that includes text. Only
 * rolledBack is kept in a private field, exposed through the read-write RolledBack property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class PatchInstallFailed : PlatformConfigFault
    {
        private bool _rolledBack;

        public PatchInstallFailed(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List<VimException.LocalizableMessage> faultMessage,
            string text,
            bool rolledBack
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, text)
        {
            // The flag is stored exactly as passed. The RolledBack setter can later replace it, so
            // the value is not fixed at construction.
            _rolledBack = rolledBack;
        }

        public bool RolledBack
        {
            get { return _rolledBack; }
            set { _rolledBack = value; }
        }
    }
}
