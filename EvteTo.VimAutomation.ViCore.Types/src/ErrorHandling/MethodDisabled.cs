/*
 * Represents a RuntimeFault for a disabled method. It holds one string, named sourceInternal, next
 * to the shared fault arguments, and that field is the only state it adds.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MethodDisabled : RuntimeFault
   {
      /// <summary>
      /// Kept exactly as the constructor or setter gives it.
      /// </summary>
      private string _sourceInternal;

      /// <summary>
      /// Passes the twelve shared arguments to RuntimeFault unchanged, then stores sourceInternal.
      /// No check is made, so null passes through.
      /// </summary>
      public MethodDisabled(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string sourceInternal) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _sourceInternal = sourceInternal;
      }

      /// <summary>
      /// Readers get the stored string back as is, possibly null.
      /// </summary>
      public string SourceInternal
      {
         get => _sourceInternal;
         set => _sourceInternal = value;
      }
   }
}
