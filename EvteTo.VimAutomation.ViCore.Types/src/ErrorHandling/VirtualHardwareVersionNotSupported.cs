/*
 * Represents a virtual hardware version that is not supported. It adds a host name and a host
 * string to the compatibility-issue base. The shared fault arguments go to the base constructor,
 * and the two host values are kept here.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VirtualHardwareVersionNotSupported : VirtualHardwareCompatibilityIssue
   {
      /// <summary>
      /// The base receives only the twelve shared fault arguments. hostName and host are both
      /// strings stored in parameter order, so the compiler cannot catch it if a caller swaps them.
      /// </summary>
      public VirtualHardwareVersionNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string hostName, string host) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _hostName = hostName;
        _host = host;
      }



      #region Members

      /// <summary>
      /// HostName and Host are separate fields. Setting one leaves the other unchanged, and nothing
      /// keeps the two consistent.
      /// </summary>
      private string _hostName;
      public string HostName
      {
        get { return _hostName; }
        set { _hostName = value; }
      }

      private string _host;
      public string Host
      {
        get { return _host; }
        set { _host = value; }
      }

      #endregion

   }
}
