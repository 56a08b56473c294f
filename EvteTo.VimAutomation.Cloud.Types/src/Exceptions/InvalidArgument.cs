/*
 * Signals an invalid argument, always with category InvalidArgument and severity NonCritical, and
 * records the parameter name as the target object.
 */
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    ///<summary>
    /// This error is thrown in case an argument is invalid.
    ///</summary>
    public class InvalidArgument : CIException
    {
        /// <summary>
        /// Use this one when there is no causing exception; inner exception and recommended action
        /// are null.
        /// </summary>
        public InvalidArgument(string errorId, string message,
            string parameterName, string connectionId)
            : base(errorId, ErrorCategory.InvalidArgument, message,
            VimExceptionSeverity.NonCritical, parameterName, null, null, connectionId)
        {
        }

        /// <summary>
        /// Also carries the causing exception, as IPRange passes when IPAddress.Parse fails.
        /// </summary>
        public InvalidArgument(string errorId, string message,
            string parameterName, System.Exception innerException, string connectionId)
            : base(errorId, ErrorCategory.InvalidArgument, message,
            VimExceptionSeverity.NonCritical, parameterName, innerException, null, connectionId)
        {
        }
    }
}
