using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling
{
   /// <summary>
   /// Receives the errors reported through the error service while it is on the callback stack.
   /// Returns true when it handled the error; false passes the error to the callback below.
   /// </summary>
   public interface ErrorCallback
   {
      bool ProcessError(VimException ex);
   }

   /// <summary>
   /// Handles one error; true means handled.
   /// </summary>
   public delegate bool ErrorHandler(VimException ex);
}
