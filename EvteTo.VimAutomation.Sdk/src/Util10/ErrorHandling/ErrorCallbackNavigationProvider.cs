/*
 * Serves as a base for navigation providers and, at construction, builds two helpers bound to the
 * provider instance: a MessageHelper and a bottom error callback. The callback writes each
 * non-terminating VimException as an error record through the provider's WriteError and answers
 * true. For a terminating error it answers false and writes nothing, leaving that error unhandled
 * here.
 */
using System.Management.Automation.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using PsExceptionHelper = EvteTo.VimAutomation.Sdk.Util10Ps.ErrorHandling.ExceptionHelper;

namespace EvteTo.VimAutomation.Sdk.Util10.ErrorHandling
{
   /// <summary>
   /// Base of the navigation providers: inside a scope of _bottomErrorCallback, errors that do not
   /// stop the operation are written as error records of the provider.
   /// </summary>
   public abstract class ErrorCallbackNavigationProvider : NavigationCmdletProvider
   {
      protected readonly ErrorCallback _bottomErrorCallback;
      protected readonly MessageHelper _messageHelper;

      protected ErrorCallbackNavigationProvider()
      {
         _bottomErrorCallback = new ProviderErrorCallback(this);
         _messageHelper = new MessageHelper(this);
      }

      private class ProviderErrorCallback : ErrorCallback
      {
         private readonly ErrorCallbackNavigationProvider _provider;

         public ProviderErrorCallback(ErrorCallbackNavigationProvider provider)
         {
            _provider = provider;
         }

         public bool ProcessError(VimException ex)
         {
            // Terminating errors get false, so this callback does not report them itself.
            if (ErrorService.IsTerminating(ex.Severity))
            {
               return false;
            }
            // The exception is converted by ExceptionHelper, so the record's id and category come
            // from the VimException.
            _provider.WriteError(PsExceptionHelper.VimExceptionToErrorRecord(ex));
            return true;
         }
      }
   }
}
