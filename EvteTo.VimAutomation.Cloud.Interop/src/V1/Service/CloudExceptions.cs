using System;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Interop.V1.Service
{
   // Errors the cloud services raise; the Impl part gives each its message.

   /// <summary>
   /// The object was changed on the server since it was read.
   /// </summary>
   public abstract class StaleObjectException : CIException
   {
      protected StaleObjectException(string errorId, string message, VimExceptionSeverity severity,
         NamedObjectInterop staleObject, string connectionId)
         : base(errorId, ErrorCategory.InvalidState, message, severity, staleObject, null, null, connectionId)
      {
      }
   }

   /// <summary>
   /// The server (the feature provider) does not offer the requested feature.
   /// </summary>
   public abstract class FeatureUnavailableException : CIException
   {
      protected FeatureUnavailableException(string errorId, string message, VimExceptionSeverity severity,
         Exception innerException, NamedObjectInterop featureProvider, string connectionId)
         : base(errorId, ErrorCategory.NotSupported, message, severity, featureProvider, innerException, null, connectionId)
      {
      }
   }

   /// <summary>
   /// Objects that must belong to one connection belong to different ones.
   /// </summary>
   public abstract class ConnectionMismatchException : CIException
   {
      protected ConnectionMismatchException(string errorId, ErrorCategory errorCategory, string message,
         VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction,
         string connectionId)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
      {
      }
   }

   /// <summary>
   /// The vApp holds no network configuration for the vApp network.
   /// </summary>
   public class VAppNetworkNotFoundException : CIException
   {
      public VAppNetworkNotFoundException(string errorId, string message, object network, string connectionId)
         : base(errorId, ErrorCategory.ObjectNotFound, message, VimExceptionSeverity.Error, network, null, null, connectionId)
      {
      }
   }
}
