namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service {
   using System;
   using System.Text;

   using EvteTo.VimAutomation.Logging.SoapInterceptor;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.Sdk.Util10;

   public class DiagnosticServiceImpl : DiagnosticService {

      #region Capture soap in error report logic

      /// <summary>
      /// (Re)register the soap capture logic in case of error report progress.
      /// </summary>
      public void RegisterSoapCaptureForErrorReport() {
         // Adding the handler again on each call makes it run once more per report, so this should
         // be called once per subscription.
         DiagnosticManager.ErrorReportStarting += OnDiagnosticManager_ErrorReportStarting;
         DiagnosticManager.ErrorReportStopping += OnDiagnosticManager_ErrorReportStopping;
      }

      /// <summary>
      /// Unregister the soap capture logic from the error report progress.
      /// </summary>
      public void UnregisterSoapCaptureForErrorReport() {
         // This detaches the start and stop handlers, so later reports no longer enable capture.
         DiagnosticManager.ErrorReportStarting -= OnDiagnosticManager_ErrorReportStarting;
         DiagnosticManager.ErrorReportStopping -= OnDiagnosticManager_ErrorReportStopping;
      }

      /// <summary>
      /// Register for the soap capture in the SoapInterceptor.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private static void OnDiagnosticManager_ErrorReportStarting(object sender, EventArgs e) {
         // Capture runs only between report start and stop, so SOAP traffic is not logged outside
         // an error report.
         SoapInterceptor.SoapMessage += SoapInterceptor_SoapMessage;
      }

      /// <summary>
      /// Unregister from the soap capture in the SoapInterceptor.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private static void OnDiagnosticManager_ErrorReportStopping(object sender, EventArgs e) {
         SoapInterceptor.SoapMessage -= SoapInterceptor_SoapMessage;
      }

      /// <summary>
      /// Write the soap into log files.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="eventArgs"></param>
      private static void SoapInterceptor_SoapMessage(object sender,
                                                      SoapInterceptor.SoapMessageEventArgs eventArgs) {
         // The log entry holds the raw message text first, then the object dump, so both forms of
         // one message stay together.
         StringBuilder sb = new StringBuilder();
         sb.Append(eventArgs.MessageString);
         sb.Append("\n\nSoapMessage object follows:\n");
         sb.Append(DiagnosticManager.ToStringForLog(eventArgs.SoapMessage));

         // The "Soap" tag puts these entries in their own category of the report log.
         DiagnosticManager.WriteLog(null, sb.ToString(), new string[] {"Soap"});
      }

      #endregion
   }
}
