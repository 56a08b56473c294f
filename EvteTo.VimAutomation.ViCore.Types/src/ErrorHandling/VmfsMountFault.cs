/*
 * Serves as the shared base for the VMFS mount failures in this set, adding a uuid string to the
 * host-configuration fault. Its subclasses pass their uuid through this constructor, and the value
 * is read back through Uuid.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmfsMountFault : HostConfigFault
   {
      /// <summary>
      /// The host-configuration base receives only the twelve shared fault arguments, and the uuid
      /// is kept here as given. Null or empty strings are accepted.
      /// </summary>
      public VmfsMountFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string uuid) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _uuid = uuid;
      }



      #region Members

      /// <summary>
      /// Backs Uuid. Both the subclasses and any caller holding an instance can replace it through
      /// the public setter.
      /// </summary>
      private string _uuid;
      public string Uuid
      {
        get { return _uuid; }
        set { _uuid = value; }
      }

      #endregion

   }
}
