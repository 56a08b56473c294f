using System;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Represents error that occurs when the cloud service was unable to convert the given
    /// string into an entity identifier.
    /// </summary>
    public class InvalidIdFormatException : CIException
    {
        /// <summary>
        /// The ID of the entity with an invalid format.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Initializes a new instance of the InvalidIdFormatException
        /// class with the specified entity ID and inner exception.
        /// </summary>
        ///
        /// <param name="id">ID of the entity with an invalid format</param>
        /// <param name="innerException">Inner exception of this new exception</param>
        public InvalidIdFormatException(string id, Exception innerException)
            : base("Cloud_InvalidIdFormat", VimException.ErrorCategory.InvalidArgument, string.Format(VM.Cloud_Types_InvalidIdFormatException_Message, id),
            VimException.VimExceptionSeverity.NonCritical, id, innerException, null, null)
        {
            // The id is also the message argument and the target object, and there is no
            // connection id.
            Id = id;
        }
    }
}
