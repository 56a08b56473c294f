using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Sdk.Util10.ErrorHandling
{
   /// <summary>
   /// Puts an error callback on the current thread's stack for the scope's lifetime.
   /// </summary>
   public class ErrorCallbackScope : IDisposable
   {
      private readonly ErrorCallback _callback;
      private bool _disposed;

      public ErrorCallbackScope(ErrorCallback callback)
      {
         _callback = callback;
         CoreServiceFactory.CoreService.ErrorService.PushCallback(callback);
      }

      public ErrorCallback Callback
      {
         get { return _callback; }
      }

      /// <summary>
      /// Errors collected by the scope's callback (when it collects).
      /// </summary>
      public List<VimException> CollectedErrors
      {
         get
         {
            StandardErrorCallback standard = _callback as StandardErrorCallback;
            return standard != null ? standard.CollectedErrors : null;
         }
      }

      /// <summary>
      /// A scope in which every reported error is thrown.
      /// </summary>
      public static ErrorCallbackScope CreateTerminatingScope()
      {
         return new ErrorCallbackScope(new StandardErrorCallback().SetTerminatingType(typeof(Exception)));
      }

      public void Dispose()
      {
         if (!_disposed)
         {
            _disposed = true;
            CoreServiceFactory.CoreService.ErrorService.PopCallback();
         }
      }
   }

   /// <summary>
   /// Hands every error to a handler method.
   /// </summary>
   public class CustomErrorCallback : ErrorCallback
   {
      private readonly ErrorHandler _handler;

      public CustomErrorCallback(ErrorHandler handler)
      {
         _handler = handler;
      }

      public bool ProcessError(VimException ex)
      {
         return _handler(ex);
      }
   }

   /// <summary>
   /// Rule-based callback: first changes the severity of errors of the transformation types, then
   /// collects the errors of the collected types (or error ids), throws those of the terminating
   /// types and gives the rest to the handler (if any); what none of these takes goes down the stack,
   /// and so do collected errors of the pass-through types.
   /// </summary>
   public class StandardErrorCallback : ErrorCallback
   {
      private readonly ErrorHandler _handler;
      private readonly List<Type> _terminatingTypes = new List<Type>();
      private readonly List<Type> _collectedTypes = new List<Type>();
      private readonly List<Type> _passThroughTypes = new List<Type>();
      private readonly List<string> _collectedErrorIds = new List<string>();
      private readonly List<KeyValuePair<Type, VimExceptionSeverity>> _transformations = new List<KeyValuePair<Type, VimExceptionSeverity>>();
      private readonly List<VimException> _collectedErrors = new List<VimException>();

      public StandardErrorCallback(ErrorHandler handler = null)
      {
         _handler = handler;
      }

      public List<VimException> CollectedErrors
      {
         get
         {
            lock (_collectedErrors)
            {
               return new List<VimException>(_collectedErrors);
            }
         }
      }

      public StandardErrorCallback SetTerminatingType(params Type[] types)
      {
         _terminatingTypes.AddRange(types);
         return this;
      }

      public StandardErrorCallback SetCollectedType(params Type[] types)
      {
         _collectedTypes.AddRange(types);
         return this;
      }

      /// <summary>
      /// Collected errors of these types also go on down the stack.
      /// </summary>
      public StandardErrorCallback SetPassThroughType(params Type[] types)
      {
         _passThroughTypes.AddRange(types);
         return this;
      }

      /// <summary>
      /// Collects the errors with these error ids.
      /// </summary>
      public StandardErrorCallback SetCollectedVimType(params string[] errorIds)
      {
         _collectedErrorIds.AddRange(errorIds);
         return this;
      }

      public StandardErrorCallback SetTransformation(Type type, VimExceptionSeverity severity)
      {
         _transformations.Add(new KeyValuePair<Type, VimExceptionSeverity>(type, severity));
         return this;
      }

      public bool ProcessError(VimException ex)
      {
         foreach (KeyValuePair<Type, VimExceptionSeverity> transformation in _transformations)
         {
            if (transformation.Key.IsInstanceOfType(ex))
            {
               ex.Severity = transformation.Value;
            }
         }
         if (_collectedTypes.Any(type => type.IsInstanceOfType(ex)) || _collectedErrorIds.Contains(ex.ErrorId))
         {
            lock (_collectedErrors)
            {
               _collectedErrors.Add(ex);
            }
            return !_passThroughTypes.Any(type => type.IsInstanceOfType(ex));
         }
         if (_terminatingTypes.Any(type => type.IsInstanceOfType(ex)))
         {
            throw ex;
         }
         return _handler != null && _handler(ex);
      }
   }

   /// <summary>
   /// The destination of a move does not exist.
   /// </summary>
   [Serializable]
   public class DestinationNotFoundException : VimException
   {
      public DestinationNotFoundException(string errorId, ErrorCategory errorCategory, string message,
         VimExceptionSeverity severity = VimExceptionSeverity.Error, object targetObject = null,
         Exception innerException = null, string recommendedAction = null, string connectionId = null)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
      {
      }
   }

   /// <summary>
   /// An error the code did not expect (a fault in the program rather than in the input).
   /// </summary>
   [Serializable]
   public class UnexpectedErrorException : VimException
   {
      public UnexpectedErrorException(string message, Exception innerException = null)
         : base("Core_UnexpectedError", ErrorCategory.NotSpecified, message, VimExceptionSeverity.Terminating, null, innerException)
      {
      }
   }
}
