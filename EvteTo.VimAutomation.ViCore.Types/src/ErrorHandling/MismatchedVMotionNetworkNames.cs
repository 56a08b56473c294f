/*
 * Represents a MigrationFault for mismatched network names. It stores a source and a destination
 * network name as two strings, set by the constructor and replaceable through public setters.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MismatchedVMotionNetworkNames : MigrationFault
   {
      /// <summary>
      /// Both names are kept as given, and the code never compares them.
      /// </summary>
      private string _sourceNetwork;
      private string _destNetwork;

      /// <summary>
      /// Passes the twelve shared arguments to MigrationFault, then stores sourceNetwork and
      /// destNetwork. Equal, null or empty names are all accepted.
      /// </summary>
      public MismatchedVMotionNetworkNames(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string sourceNetwork, string destNetwork) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _sourceNetwork = sourceNetwork;
         _destNetwork = destNetwork;
      }

      public string SourceNetwork
      {
         get => _sourceNetwork;
         set => _sourceNetwork = value;
      }

      /// <summary>
      /// Setting one name leaves the other unchanged.
      /// </summary>
      public string DestNetwork
      {
         get => _destNetwork;
         set => _destNetwork = value;
      }
   }
}
