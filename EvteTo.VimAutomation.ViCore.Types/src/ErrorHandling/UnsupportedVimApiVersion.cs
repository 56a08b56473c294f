/*
 * Defines a VimFault subtype that holds one extra string, version. The constructor forwards the
 * twelve common fault values to VimFault and saves version in a private field that the Version
 * property reads and replaces.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    /// <summary>
    /// The class adds only the version value, and nothing in it interprets that value.
    /// </summary>
    public class UnsupportedVimApiVersion : VimFault
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the UnsupportedVimApiVersion class.
        /// </summary>
        public UnsupportedVimApiVersion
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
            System.String version
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // The version is kept as the raw string, with no parsing or comparison, so an empty
            // string or null is stored unchanged. It is assigned only after the base constructor
            // has run.
            this._version = version;
        }

        #endregion

        #region Private members


        /// <summary>
        /// Backing store for Version, separate from any message text given to the base.
        /// </summary>
        private string _version;


        #endregion

        #region public accessors and mutators
        public String Version
        {
            get
            {
                return this._version;
            }
            // The setter overwrites the stored string directly and does nothing else.
            set
            {
                this._version = value;
            }
        }
        #endregion
    }

    #endregion
}
