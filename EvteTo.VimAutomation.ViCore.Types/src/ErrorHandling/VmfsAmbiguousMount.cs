/*
 * Represents an ambiguous VMFS mount. It has the same shape as the already-mounted case, and the
 * uuid is kept by the VmfsMountFault base.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmfsAmbiguousMount : VmfsMountFault
   {
      /// <summary>
      /// All arguments, uuid included, pass to the VmfsMountFault constructor, so Uuid on this
      /// instance returns whatever was given here.
      /// </summary>
      public VmfsAmbiguousMount(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string uuid) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, uuid)
      {
      }



   }
}
