/*
 * Represents a MigrationFault carrying a count and a flag. The constructor passes the twelve
 * shared arguments to MigrationFault and stores roDiskCount and timeoutDanger in private fields.
 * Those fields are exposed through the read-write RoDiskCount and TimeoutDanger properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class ReadOnlyDisksWithLegacyDestination : MigrationFault
    {
        /// <summary>
        /// Any int is accepted, including zero and negative values. This class holds no disk list
        /// to check the count against.
        /// </summary>
        private int _roDiskCount;
        /// <summary>
        /// The flag is not derived from _roDiskCount. For example, a count of 0 with the flag true
        /// is stored exactly as given.
        /// </summary>
        private bool _timeoutDanger;

        public ReadOnlyDisksWithLegacyDestination(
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
            int roDiskCount,
            bool timeoutDanger
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _roDiskCount = roDiskCount;
            _timeoutDanger = timeoutDanger;
        }

        /// <summary>
        /// The setter replaces the count without touching TimeoutDanger.
        /// </summary>
        public int RoDiskCount
        {
            get
            {
                return _roDiskCount;
            }

            set
            {
                _roDiskCount = value;
            }
        }

        public bool TimeoutDanger
        {
            get
            {
                return _timeoutDanger;
            }

            set
            {
                _timeoutDanger = value;
            }
        }
    }
}
