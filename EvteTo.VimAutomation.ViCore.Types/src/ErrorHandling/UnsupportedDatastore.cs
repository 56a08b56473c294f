/*
 * Defines a VmConfigFault subtype that adds one string, datastore. The constructor passes the
 * twelve common fault arguments to VmConfigFault and then stores datastore in a private field. The
 * Datastore property returns that field and lets callers replace it.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    public class UnsupportedDatastore : VmConfigFault
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the UnsupportedDatastore class.
        /// </summary>
        public UnsupportedDatastore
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
            System.String datastore
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // This is assigned once the VmConfigFault constructor has run. The field declared
            // further down is usable here because the order of members inside a C# class does not
            // affect their visibility.
            this._datastore = datastore;
        }

        #endregion

        #region Private members


        /// <summary>
        /// This value is kept only in this class and never passed to the base, so it is independent
        /// of the data given to the base constructor.
        /// </summary>
        private string _datastore;


        #endregion

        #region public accessors and mutators
        public String Datastore
        {
            get
            {
                return this._datastore;
            }
            // There is no validation, so null or an empty string replaces the stored value as it
            // is.
            set
            {
                this._datastore = value;
            }
        }
        #endregion
    }

    #endregion
}
