/*
 * Signals that a feature is unavailable from a given provider. Unlike the other exceptions here,
 * the caller supplies both the error id and the message, while severity is fixed at Error and the
 * provider and connection id are passed on unchanged.
 */
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions {
   public class FeatureUnavailableExceptionImpl : 
      FeatureUnavailableException {
      /// <summary>
      /// General FeatureUnavailableException, for a feature provider which has been pre-determined.
      /// </summary>
      public FeatureUnavailableExceptionImpl(string errorId, string message, NamedObjectInterop featureProvider, string connectionId) 
         : base(errorId, message, VimExceptionSeverity.Error, null, featureProvider, connectionId) {
      }
   }
}
