/*
 * Converts a VimException into a PowerShell ErrorRecord. The record keeps the exception and its
 * target object. The error id falls back to the exception's type name. The category goes through
 * ToPsCategory, and ErrorDetails is attached only when a recommended action exists.
 */
using System.Management.Automation;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.ErrorHandling
{
   /// <summary>
   /// Turns the project's exceptions into PowerShell error records.
   /// </summary>
   public static class ExceptionHelper
   {
      public static ErrorRecord VimExceptionToErrorRecord(VimException ex)
      {
         // Only a null ErrorId falls back to the type name; an empty id is used as it is.
         ErrorRecord record = new ErrorRecord(ex, ex.ErrorId ?? ex.GetType().Name, ToPsCategory(ex.ErrorCategory), ex.TargetObject);
         if (!string.IsNullOrEmpty(ex.RecommendedAction))
         {
            // The details repeat the exception message because they exist only to carry
            // RecommendedAction; without one, ErrorDetails stays unset.
            record.ErrorDetails = new ErrorDetails(ex.Message) { RecommendedAction = ex.RecommendedAction };
         }
         return record;
      }

      /// <summary>
      /// The PowerShell category nearest to the project's category.
      /// </summary>
      public static ErrorCategory ToPsCategory(VimErrorCategory category)
      {
         // Several project categories map to one PowerShell category: ResourceInUse and
         // ResourceBusy, for instance, both become ResourceUnavailable.
         switch (category)
         {
            case VimErrorCategory.InvalidArgument:
            case VimErrorCategory.UserInput:
               return ErrorCategory.InvalidArgument;
            case VimErrorCategory.InvalidOperation:
            case VimErrorCategory.InvalidState:
            case VimErrorCategory.InvalidModification:
               return ErrorCategory.InvalidOperation;
            case VimErrorCategory.InvalidData:
            case VimErrorCategory.InvalidResult:
               return ErrorCategory.InvalidData;
            case VimErrorCategory.ObjectNotFound:
            case VimErrorCategory.NotFound:
               return ErrorCategory.ObjectNotFound;
            case VimErrorCategory.FileOrDirectoryNotFound:
               return ErrorCategory.ObjectNotFound;
            case VimErrorCategory.ResourceUnavailable:
            case VimErrorCategory.ResourceInUse:
            case VimErrorCategory.ResourceBusy:
               return ErrorCategory.ResourceUnavailable;
            case VimErrorCategory.ResourceExists:
               return ErrorCategory.ResourceExists;
            case VimErrorCategory.NotSupported:
               // PowerShell's NotImplemented also covers NotSupported.
               return ErrorCategory.NotImplemented;
            case VimErrorCategory.NotImplemented:
               return ErrorCategory.NotImplemented;
            case VimErrorCategory.NotConnected:
            case VimErrorCategory.ConnectionFailed:
               return ErrorCategory.ConnectionError;
            case VimErrorCategory.AuthenticationError:
               return ErrorCategory.AuthenticationError;
            case VimErrorCategory.PermissionDenied:
            case VimErrorCategory.PermissionError:
               return ErrorCategory.PermissionDenied;
            case VimErrorCategory.OperationCanceled:
            case VimErrorCategory.OperationStopped:
               return ErrorCategory.OperationStopped;
            case VimErrorCategory.OperationTimeout:
            case VimErrorCategory.Timeout:
               return ErrorCategory.OperationTimeout;
            case VimErrorCategory.WriteError:
               return ErrorCategory.WriteError;
            case VimErrorCategory.DeserializationError:
               // Deserialization failures are reported as ParserError.
               return ErrorCategory.ParserError;
            // Any category not listed above becomes NotSpecified.
            default:
               return ErrorCategory.NotSpecified;
         }
      }
   }
}
