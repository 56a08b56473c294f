/*
 * Reports a certificate problem for a host as a VimException, recording the host and certificate
 * thumbprint next to the usual error data. It takes no severity argument: it always passes Error
 * to the base, along with seven caller values.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class InvalidCertificateException : VimException
   {
      public string CertificateThumbprint
      {
         get => _certificateThumbprint;
         set => _certificateThumbprint = value;
      }

      public string Host
      {
         get => _host;
         set => _host = value;
      }

      private string _certificateThumbprint;
      private string _host;

      public InvalidCertificateException(string errorId, ErrorCategory errorCategory, string message,
                                         object targetObject, Exception innerException,
                                         string recommendedAction, string connectionId, string host,
                                         string certificateThumbprint) :
         base(errorId, errorCategory, message, VimExceptionSeverity.Error, targetObject, innerException,
              recommendedAction, connectionId)
      {
         // Both values are set through the properties after the base constructor has run, and
         // neither is checked.
         CertificateThumbprint = certificateThumbprint;
         Host = host;
      }
   }
}
