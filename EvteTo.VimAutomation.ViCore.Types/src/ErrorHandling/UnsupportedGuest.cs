/*
 * Declares an InvalidVmConfig subtype that adds the string unsupportedGuestOS. Its constructor
 * gives InvalidVmConfig the twelve common fault values plus property, then keeps
 * unsupportedGuestOS in a private field exposed through the UnsupportedGuestOS property.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    /// <summary>
    /// The two trailing parameters go different ways: property goes to the base and is not stored
    /// here, while unsupportedGuestOS stays in this class. Since both are strings, swapping them at
    /// a call site would compile without notice.
    /// </summary>
    public class UnsupportedGuest : InvalidVmConfig
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the UnsupportedGuest class.
        /// </summary>
        public UnsupportedGuest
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
            System.String property,
            System.String unsupportedGuestOS
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property)
        {
            // Stored after the InvalidVmConfig constructor returns; until then the field is null.
            this._unsupportedGuestOS = unsupportedGuestOS;
        }

        #endregion

        #region Private members


        private string _unsupportedGuestOS;


        #endregion

        #region public accessors and mutators
        public String UnsupportedGuestOS
        {
            get
            {
                return this._unsupportedGuestOS;
            }
            // The setter replaces the value without checks, so the value can later differ from
            // what the constructor was given.
            set
            {
                this._unsupportedGuestOS = value;
            }
        }
        #endregion
    }

    #endregion
}
