using System.Threading;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Util10.Certificate
{
   /// <summary>
   /// Passes the warnings and questions about invalid certificates from the thread that connects to
   /// the pipeline thread, which polls for them, shows them and reports back.
   /// </summary>
   public class InvalidCertificateMediator : IInvalidCertificateMediator
   {
      private readonly int _timeoutMs;
      private readonly object _sync = new object();
      private PendingRequest _request;
      private bool _warningWritten;
      private PromptAction? _answer;

      public InvalidCertificateMediator(int timeoutMs)
      {
         _timeoutMs = timeoutMs;
      }

      /// <summary>
      /// How long PollForRequest waits for a request.
      /// </summary>
      public int TimeoutMs
      {
         get { return _timeoutMs; }
      }

      public IInvalidCertificateUiEventRequest UiEventRequest
      {
         get { lock (_sync) { return _request; } }
      }

      /// <summary>
      /// Connecting thread: has the warning written and waits until it is.
      /// </summary>
      public void WriteValidationWarning(string warningMessage)
      {
         Post(new PendingRequest(warningMessage, false));
      }

      /// <summary>
      /// Connecting thread: has the warning written and the user asked; waits for the answer.
      /// </summary>
      public PromptAction PromptInvalidCertificateAction(string warningMessage)
      {
         return Post(new PendingRequest(warningMessage, true)) ?? PromptAction.Deny;
      }

      /// <summary>
      /// Pipeline thread: the pending request (waits up to TimeoutMs); null when there is none.
      /// </summary>
      public IInvalidCertificateUiEventRequest PollForRequest()
      {
         lock (_sync)
         {
            if (_request == null || _request.Taken)
            {
               Monitor.Wait(_sync, _timeoutMs);
            }
            if (_request == null || _request.Taken)
            {
               return null;
            }
            _request.Taken = true;
            return _request;
         }
      }

      public void ReportWriteWarningCompleted()
      {
         lock (_sync)
         {
            _warningWritten = true;
            Monitor.PulseAll(_sync);
         }
      }

      public void ReportRequestCompleted(PromptAction promptAction)
      {
         lock (_sync)
         {
            _answer = promptAction;
            Monitor.PulseAll(_sync);
         }
      }

      private PromptAction? Post(PendingRequest request)
      {
         lock (_sync)
         {
            _request = request;
            _warningWritten = false;
            _answer = null;
            Monitor.PulseAll(_sync);
            while (!_warningWritten || (request.PromptInvalidCertificateAction && !_answer.HasValue))
            {
               Monitor.Wait(_sync);
            }
            _request = null;
            return _answer;
         }
      }

      private class PendingRequest : IInvalidCertificateUiEventRequest
      {
         public PendingRequest(string warning, bool promptInvalidCertificateAction)
         {
            Warning = warning;
            PromptInvalidCertificateAction = promptInvalidCertificateAction;
         }

         public string Warning { get; private set; }

         public bool PromptInvalidCertificateAction { get; private set; }

         public bool Taken { get; set; }
      }
   }
}
