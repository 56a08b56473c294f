using Vim = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    ///<summary>
    /// This error is thrown in case the import source is corrupt and a proper
    /// operation cannot be performed.
    ///</summary>
    public class ImportSourceCorruptException : CIException
    {
        ///<summary>
        /// Creates new instance of this class.
        ///</summary>
        /// <param name="name">name of the import source</param>
        /// <param name="actualSize">real size of the import source</param>
        /// <param name="expectedSize">expected size of the import source</param>
        /// <param name="errorId">the error unique ID</param>
        /// <param name="connectionId">connection Id of the connection to the server</param>
        public ImportSourceCorruptException(string name, long actualSize,
            long expectedSize, string errorId, string connectionId)
            : base(errorId, Vim.ErrorCategory.InvalidData,
            string.Format(VM.Cloud_Types_ImportSourceCorruptMessage, name, actualSize, expectedSize),
            Vim.VimExceptionSeverity.NonCritical, null, null, null, connectionId)
        {
        }
    }
}
