/*
 * Represents a host that has too many fault-tolerance VMs, as a kind of insufficient-resources
 * failure. It records the host name and an integer limit, and passes the shared fault arguments to
 * the base constructor.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmFaultToleranceTooManyVMsOnHost : InsufficientResourcesFault
   {
      /// <summary>
      /// hostName and maxNumFtVms are stored here after the base constructor runs.
      /// </summary>
      public VmFaultToleranceTooManyVMsOnHost(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string hostName, int maxNumFtVms) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _hostName = hostName;
        _maxNumFtVms = maxNumFtVms;
      }



      #region Members

      private string _hostName;
      public string HostName
      {
        get { return _hostName; }
        set { _hostName = value; }
      }

      /// <summary>
      /// An int field, so it cannot be null. Zero and negative values are stored without any range
      /// check, and the setter can change the value at any time.
      /// </summary>
      private int _maxNumFtVms;
      public int MaxNumFtVms
      {
        get { return _maxNumFtVms; }
        set { _maxNumFtVms = value; }
      }

      #endregion

   }
}
