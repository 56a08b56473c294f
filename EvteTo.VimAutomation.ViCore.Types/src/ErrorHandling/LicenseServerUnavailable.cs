/*
 * Represents a fault reporting an unavailable license server. It is a VimFault that adds one
 * string, the license server, to the twelve arguments every fault constructor here shares.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class LicenseServerUnavailable : VimFault
   {
      private string _licenseServer;

      /// <summary>
      /// Forwards the twelve shared arguments unchanged to VimFault, then stores licenseServer.
      /// There is no check, so null or empty text is kept as given.
      /// </summary>
      public LicenseServerUnavailable(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string licenseServer) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _licenseServer = licenseServer;
      }

      /// <summary>
      /// The public setter lets a caller replace the server after construction.
      /// </summary>
      public string LicenseServer
      {
         get => _licenseServer;
         set => _licenseServer = value;
      }
   }
}
