/*
 * Defines a MigrationFault subtype whose only member is a constructor. The constructor takes the
 * twelve shared fault arguments and passes them in order to MigrationFault, without storing
 * anything or running any code of its own.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    /// <summary>
    /// VMotionInterfaceIssue also derives from MigrationFault, but unlike it this type keeps no
    /// host information. Callers learn nothing from it beyond the base data and its type.
    /// </summary>
    public class VMotionProtocolIncompatible : MigrationFault
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the VMotionProtocolIncompatible class.
        /// </summary>
        public VMotionProtocolIncompatible
        (
            System.String errorId,
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            System.String message,
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            Object targetObject,
            Exception innerException,
            String recommendedAction,
            String connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }

        #endregion
    }

    #endregion
}
