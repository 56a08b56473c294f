/*
 * Defines a MigrationFault subtype that stores three values itself: an atSourceHost flag and the
 * strings failedHost and failedHostEntity. Its constructor passes only the twelve common fault
 * arguments to MigrationFault, then keeps the three extra values in private fields exposed through
 * read-write properties. Derived types such as VMotionLinkDown and VMotionNotConfigured fill these
 * fields by passing the same three values through this constructor.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    /// <summary>
    /// Several faults in this namespace derive from this class, so changing its constructor
    /// signature means changing every derived constructor that calls it.
    /// </summary>
    public class VMotionInterfaceIssue : MigrationFault
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the VMotionInterfaceIssue class.
        /// </summary>
        public VMotionInterfaceIssue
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
            System.Boolean atSourceHost,
            System.String failedHost,
            System.String failedHostEntity
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // The three fields are set after MigrationFault has initialized but before a derived
            // constructor body runs. VMotionLinkDown can therefore rely on them already holding
            // the arguments when it assigns its own network field.
            this._atSourceHost = atSourceHost;
            this._failedHost = failedHost;
            this._failedHostEntity = failedHostEntity;
        }

        #endregion

        #region Private members


        /// <summary>
        /// This is a plain bool, so it cannot represent an unknown value, and callers must pass
        /// either true or false.
        /// </summary>
        private bool _atSourceHost;


        private string _failedHost;


        private string _failedHostEntity;


        #endregion

        #region public accessors and mutators
        public Boolean AtSourceHost
        {
            get
            {
                return this._atSourceHost;
            }
            // The setters replace each value independently, and nothing keeps FailedHost and
            // FailedHostEntity in agreement.
            set
            {
                this._atSourceHost = value;
            }
        }

        public String FailedHost
        {
            get
            {
                return this._failedHost;
            }
            set
            {
                this._failedHost = value;
            }
        }

        public String FailedHostEntity
        {
            get
            {
                return this._failedHostEntity;
            }
            set
            {
                this._failedHostEntity = value;
            }
        }
        #endregion
    }

    #endregion
}
