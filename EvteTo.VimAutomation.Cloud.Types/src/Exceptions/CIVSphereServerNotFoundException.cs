using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when a vSphere server with the given identifier is not found.
    /// </summary>
    public class CIVSphereServerNotFoundException : CIException
    {
        private readonly string _uuid;

        /// <summary>
        /// The uuid fills the message and is the target object. The category is InvalidArgument and
        /// not ObjectNotFound.
        /// </summary>
        public CIVSphereServerNotFoundException(string uuid, string errorId, string connectionId)
            : base(errorId, VimException.ErrorCategory.InvalidArgument,
            string.Format(VM.Cloud_Types_VSphere_Not_Found, uuid),
            VimException.VimExceptionSeverity.NonCritical, uuid, null, null, connectionId)
        {
            _uuid = uuid;
        }

        /// <summary>
        /// Identifier of the vSphere server that was not found.
        /// </summary>
        public string Uuid
        {
            get { return _uuid; }
        }
    }
}
