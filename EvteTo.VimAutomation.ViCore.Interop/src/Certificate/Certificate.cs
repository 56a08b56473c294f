/*
 * Declares the contracts for handling an invalid server certificate. A validation manager exposes
 * the host, the thumbprint and a mediator, and its only writable state is the selected
 * PromptAction and the warning text. The mediator's prompt method returns the same PromptAction
 * type that ReportRequestCompleted accepts.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Certificate
{
   public interface IInvalidCertificateMediator
   {
      IInvalidCertificateUiEventRequest PollForRequest();
      PromptAction PromptInvalidCertificateAction(string warningMessage);
      void ReportRequestCompleted(PromptAction promptAction);
      void ReportWriteWarningCompleted();
      void WriteValidationWarning(string warningMessage);
   }

   public interface IServerCertificateValidationManager
   {
      string CertificateThumbprint { get; }
      string Host { get; }
      IInvalidCertificateMediator Mediator { get; }
      PromptAction PromptActionSelected { get; set; }
      string WarningMessage { get; set; }
   }

   public interface IViServerCertificateValidationManager : IServerCertificateValidationManager
   {
      /// <summary>
      /// The (object, args) parameter shape lets this method be attached as a handler to any event
      /// whose delegate takes a sender and a CertificateErrorEventArg.
      /// </summary>
      void CertificateValidationCallback(object obj, CertificateErrorEventArg eventArgs);
   }
}
