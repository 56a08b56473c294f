using System.Collections.ObjectModel;
using System.Management.Automation.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10.Certificate;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.Certificate
{
   /// <summary>
   /// Decides about a server certificate that failed validation, by the configured action or by
   /// asking the user.
   /// </summary>
   public static class SharedCertificateHelper
   {
      /// <summary>
      /// Asks the user what to do with the certificate; Deny without a user interface.
      /// </summary>
      public static PromptAction PromptForInvalidCertificateAction(PSHostUserInterface ui)
      {
         if (ui == null)
         {
            return PromptAction.Deny;
         }
         Collection<ChoiceDescription> choices = new Collection<ChoiceDescription>
         {
            new ChoiceDescription("&Deny", "Do not connect to the server."),
            new ChoiceDescription("Accept &Once", "Connect this time only."),
            new ChoiceDescription("Accept &Permanently", "Trust the certificate of this server from now on."),
            new ChoiceDescription("Accept For &All Users", "Trust the certificate of this server for all users from now on.")
         };
         int choice = ui.PromptForChoice("Invalid server certificate",
            "The certificate of the server could not be validated. Do you want to connect anyway?", choices, 0);
         switch (choice)
         {
            case 1:
               return PromptAction.Once;
            case 2:
               return PromptAction.Always;
            case 3:
               return PromptAction.All;
            default:
               return PromptAction.Deny;
         }
      }

      /// <summary>
      /// Whether to accept the certificate: Ignore accepts, Fail refuses, Warn shows the warning and
      /// accepts; otherwise the user is asked through the validator's mediator, and a permanent
      /// answer is kept in the trusted certificate store.
      /// </summary>
      public static bool PromptForInvalidCertificateActionCallback(BadCertificateAction badCertificateAction,
         IServerCertificateValidationManager certificateValidator)
      {
         switch (badCertificateAction)
         {
            case BadCertificateAction.Ignore:
               return true;
            case BadCertificateAction.Fail:
               certificateValidator.Mediator.WriteValidationWarning(certificateValidator.WarningMessage);
               return false;
            case BadCertificateAction.Warn:
               certificateValidator.Mediator.WriteValidationWarning(certificateValidator.WarningMessage);
               return true;
         }
         PromptAction action = Prompt(certificateValidator.Mediator, certificateValidator.WarningMessage);
         certificateValidator.PromptActionSelected = action;
         switch (action)
         {
            case PromptAction.Once:
               return true;
            case PromptAction.Always:
               TrustedCertificateStore.AddCertificateException(certificateValidator.Host, certificateValidator.CertificateThumbprint, false);
               return true;
            case PromptAction.All:
               TrustedCertificateStore.AddCertificateException(certificateValidator.Host, certificateValidator.CertificateThumbprint, true);
               return true;
            default:
               return false;
         }
      }

      private static PromptAction Prompt(IInvalidCertificateMediator mediator, string warningMessage)
      {
         return mediator.PromptInvalidCertificateAction(warningMessage);
      }
   }
}
