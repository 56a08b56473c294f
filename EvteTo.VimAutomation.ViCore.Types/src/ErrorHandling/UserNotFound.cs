/*
 * Declares a VimFault subtype that records a principal string and an unresolved flag. The
 * constructor gives the twelve common fault values to VimFault, then copies principal and
 * unresolved into private fields that the Principal and Unresolved properties read and overwrite.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    public class UserNotFound : VimFault
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the UserNotFound class.
        /// </summary>
        public UserNotFound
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
            List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.String principal,
            System.Boolean unresolved
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Both assignments run after the base constructor, so during that call the fields
            // still hold their defaults, null and false.
            this._principal = principal;
            this._unresolved = unresolved;
        }

        #endregion

        #region Private members


        /// <summary>
        /// Stored as received; null and empty strings are accepted.
        /// </summary>
        private string _principal;


        /// <summary>
        /// Because this is a bool, it has no unset state and reads false by default. The
        /// constructor always sets it from its argument.
        /// </summary>
        private bool _unresolved;


        #endregion

        #region public accessors and mutators
        public String Principal
        {
            get
            {
                return this._principal;
            }
            set
            {
                this._principal = value;
            }
        }

        public Boolean Unresolved
        {
            get
            {
                return this._unresolved;
            }
            // Each setter changes only its own field, and this class does nothing to keep
            // Principal and Unresolved consistent with each other.
            set
            {
                this._unresolved = value;
            }
        }
        #endregion
    }

    #endregion
}
