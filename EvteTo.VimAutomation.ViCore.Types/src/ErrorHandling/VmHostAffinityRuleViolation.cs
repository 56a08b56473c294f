/*
 * Represents a violation of a VM-host affinity rule, as a kind of VM configuration fault. It
 * records the VM name and the host name, and hands the shared fault arguments to the base
 * constructor.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmHostAffinityRuleViolation : VmConfigFault
   {
      /// <summary>
      /// vmName and hostName are both strings stored in parameter order, so passing them swapped
      /// would compile and would put each name in the other property.
      /// </summary>
      public VmHostAffinityRuleViolation(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vmName, string hostName) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _vmName = vmName;
        _hostName = hostName;
      }



      #region Members

      /// <summary>
      /// VmName and HostName have separate setters, and neither value is checked.
      /// </summary>
      private string _vmName;
      public string VmName
      {
        get { return _vmName; }
        set { _vmName = value; }
      }

      private string _hostName;
      public string HostName
      {
        get { return _hostName; }
        set { _hostName = value; }
      }

      #endregion

   }
}
