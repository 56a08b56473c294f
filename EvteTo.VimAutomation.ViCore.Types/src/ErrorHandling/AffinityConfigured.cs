/*
 * Extends MigrationFault with the list of configured affinity settings. The list arrives as the
 * last constructor argument, after the twelve that are forwarded to the base fault.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AffinityConfigured : MigrationFault
   {
      /// <summary>
      /// The caller's list reference is stored as given, so later changes to that list show through
      /// ConfiguredAffinity, and null is accepted.
      /// </summary>
      private List<string> _configuredAffinity;

      public AffinityConfigured(string errorId, ErrorCategory errorCategory, string message,
                                VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                string recommendedAction, string connectionId, string dynamicType,
                                List<object> dynamicPropertyInternal, MethodFault faultCause,
                                List<LocalizableMessage> faultMessage, List<string> configuredAffinity) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _configuredAffinity = configuredAffinity;
      }

      public List<string> ConfiguredAffinity
      {
         get => _configuredAffinity;
         // The setter replaces the whole list reference.
         set => _configuredAffinity = value;
      }
   }
}
