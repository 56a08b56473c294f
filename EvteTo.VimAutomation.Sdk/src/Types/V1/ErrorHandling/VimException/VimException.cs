using System;

namespace EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException
{
   /// <summary>
   /// Base of the project's errors: an id, a category and a severity that tell the cmdlet layer
   /// how to report the error, plus the object and connection it concerns.
   /// </summary>
   [Serializable]
   public class VimException : Exception
   {
      private readonly string _errorId;
      private readonly ErrorCategory _errorCategory;
      private VimExceptionSeverity _severity;
      private readonly object _targetObject;
      private readonly string _recommendedAction;
      private readonly string _connectionId;

      public VimException(string errorId, ErrorCategory errorCategory, string message,
         VimExceptionSeverity severity = VimExceptionSeverity.Error, object targetObject = null,
         Exception innerException = null, string recommendedAction = null, string connectionId = null)
         : base(message, innerException)
      {
         _errorId = errorId;
         _errorCategory = errorCategory;
         _severity = severity;
         _targetObject = targetObject;
         _recommendedAction = recommendedAction;
         _connectionId = connectionId;
      }

      public string ErrorId
      {
         get { return _errorId; }
      }

      public ErrorCategory ErrorCategory
      {
         get { return _errorCategory; }
      }

      public VimExceptionSeverity Severity
      {
         get { return _severity; }
         set { _severity = value; }
      }

      public object TargetObject
      {
         get { return _targetObject; }
      }

      public string RecommendedAction
      {
         get { return _recommendedAction; }
      }

      /// <summary>
      /// Distinguished name of the connection the error came from (null when none).
      /// </summary>
      public string ConnectionId
      {
         get { return _connectionId; }
      }

      /// <summary>
      /// The error's message, by its error id.
      /// </summary>
      public VimErrorMessage ErrorMessage
      {
         get { return new VimErrorMessage(_errorId); }
      }
   }

   /// <summary>
   /// The message of an error, known by the id of the error it describes.
   /// </summary>
   [Serializable]
   public class VimErrorMessage
   {
      public VimErrorMessage(string id)
      {
         Id = id;
      }

      public string Id { get; private set; }
   }

   /// <summary>
   /// An error reported by or about a server.
   /// </summary>
   [Serializable]
   public class ViError : VimException
   {
      public ViError(string errorId, ErrorCategory errorCategory, string message,
         VimExceptionSeverity severity = VimExceptionSeverity.Error, object targetObject = null,
         Exception innerException = null, string recommendedAction = null, string connectionId = null)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
      {
      }
   }

   /// <summary>
   /// An error while connecting to (or being connected to) a server.
   /// </summary>
   [Serializable]
   public class ViServerConnectionException : ViError
   {
      public ViServerConnectionException(string errorId, ErrorCategory errorCategory, string message,
         object targetObject = null, Exception innerException = null, string recommendedAction = null,
         string connectionId = null)
         : base(errorId, errorCategory, message, VimExceptionSeverity.Error, targetObject, innerException,
            recommendedAction, connectionId)
      {
      }
   }

   /// <summary>
   /// Client-side form of a server fault. Subclasses (one per server fault type) add the fault's own
   /// fields after the twelve common constructor arguments.
   /// </summary>
   [Serializable]
   public class MethodFault : ViError
   {
      private readonly string _dynamicType;
      private readonly System.Collections.Generic.List<object> _dynamicPropertyInternal;
      private readonly MethodFault _faultCause;
      private readonly System.Collections.Generic.List<LocalizableMessage> _faultMessage;

      public MethodFault(string errorId, ErrorCategory errorCategory, string message,
         VimExceptionSeverity severity, object targetObject, Exception innerException,
         string recommendedAction, string connectionId, string dynamicType,
         System.Collections.Generic.List<object> dynamicPropertyInternal, MethodFault faultCause,
         System.Collections.Generic.List<LocalizableMessage> faultMessage)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
      {
         _dynamicType = dynamicType;
         _dynamicPropertyInternal = dynamicPropertyInternal;
         _faultCause = faultCause;
         _faultMessage = faultMessage;
      }

      public string DynamicType
      {
         get { return _dynamicType; }
      }

      public System.Collections.Generic.List<object> DynamicPropertyInternal
      {
         get { return _dynamicPropertyInternal; }
      }

      public MethodFault FaultCause
      {
         get { return _faultCause; }
      }

      public System.Collections.Generic.List<LocalizableMessage> FaultMessage
      {
         get { return _faultMessage; }
      }
   }

   /// <summary>
   /// A server message with its key and arguments.
   /// </summary>
   [Serializable]
   public class LocalizableMessage
   {
      private readonly string _message;
      private readonly string _key;
      private readonly System.Collections.Generic.Dictionary<string, object> _arg;

      public LocalizableMessage(string message, string key, System.Collections.Generic.Dictionary<string, object> arg)
      {
         _message = message;
         _key = key;
         _arg = arg;
      }

      public string Message
      {
         get { return _message; }
      }

      public string Key
      {
         get { return _key; }
      }

      public System.Collections.Generic.Dictionary<string, object> Arg
      {
         get { return _arg; }
      }

      public override string ToString()
      {
         return _message;
      }
   }
}
