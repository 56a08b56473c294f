/*
 * Raises an InvalidArgument VimException for an id in an unaccepted format, using a fixed error id
 * and Error severity. The id serves as both the target object and the Id property, and the inner
 * exception and recommended action are passed as null.
 */
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class InvalidIdFormatException : VimException
   {
      public string Id
      {
         get; set; }

      public InvalidIdFormatException(string id, string message, string connectionId) :
         base("ViCore_Types_InvalidIdFormatException", ErrorCategory.InvalidArgument, message,
                     VimExceptionSeverity.Error, id, null, null, connectionId)
      {
         Id = id;
      }
   }
}
