/*
 * Represents an attempt to mount a VMFS volume that is already mounted. It adds nothing to
 * VmfsMountFault, which keeps the uuid.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmfsAlreadyMounted : VmfsMountFault
   {
      /// <summary>
      /// uuid is forwarded to the VmfsMountFault constructor, which stores it and exposes it as
      /// Uuid. No field is added here.
      /// </summary>
      public VmfsAlreadyMounted(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string uuid) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, uuid)
      {
      }



   }
}
