using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10.ErrorHandling
{
   /// <summary>
   /// Where verbose, debug and warning messages of code below the cmdlets go: the running cmdlet
   /// sets itself for its thread.
   /// </summary>
   public interface MessageSink
   {
      void WriteVerbose(string message);

      void WriteDebug(string message);

      void WriteWarning(string message);
   }

   /// <summary>
   /// Builds the project's exceptions from resource strings and reports messages to the cmdlet.
   /// </summary>
   public static class ExceptionHelper
   {
      [ThreadStatic]
      private static MessageSink t_messageSink;

      /// <summary>
      /// The message sink of the current thread (null when no cmdlet runs on it).
      /// </summary>
      public static MessageSink CurrentMessageSink
      {
         get { return t_messageSink; }
         set { t_messageSink = value; }
      }

      /// <summary>
      /// An exception of exceptionType (VimException by default) whose message is the resource string
      /// of errorId formatted with args.
      /// </summary>
      public static VimException CreateClientSideException(string errorId,
         ErrorCategory errorCategory = ErrorCategory.NotSpecified, object targetObject = null,
         Exception innerException = null, Type exceptionType = null, ResourceService resourceService = null,
         string connectionId = null, params object[] args)
      {
         string message = FormatMessage(errorId, resourceService, args);
         return CreateException(exceptionType, errorId, errorCategory, message, targetObject, innerException, connectionId);
      }

      /// <summary>
      /// Wraps an error of the server: the message is the resource string of errorId formatted with
      /// args, followed by the server's message.
      /// </summary>
      public static VimException CreateServerWrapperException(string errorId, ErrorCategory errorCategory,
         object targetObject, Exception innerException, Type exceptionType = null,
         ResourceService resourceService = null, string connectionId = null, params object[] args)
      {
         string message = FormatMessage(errorId, resourceService, args);
         if (innerException != null && !string.IsNullOrEmpty(innerException.Message))
         {
            message = string.IsNullOrEmpty(message) ? innerException.Message : message + " " + innerException.Message;
         }
         VimException inner = innerException as VimException;
         return CreateException(exceptionType, errorId, errorCategory, message, targetObject, innerException,
            connectionId ?? (inner != null ? inner.ConnectionId : null));
      }

      /// <summary>
      /// Makes the error terminating and records it, so that the work for other connections stops too
      /// (an exception that is no VimException is recorded wrapped in one).
      /// </summary>
      public static T MakeDistributedTerminatingError<T>(this T error) where T : Exception
      {
         VimException vimException = error as VimException;
         if (vimException == null)
         {
            vimException = new VimException("Core_ExceptionHelper_MakeDistributedTerminatingError_UnexpectedError",
               ErrorCategory.NotSpecified, error.Message, VimExceptionSeverity.Terminating, null, error);
         }
         vimException.Severity = VimExceptionSeverity.Terminating;
         CoreServiceFactory.CoreService.ErrorService.SetDistributedTerminatingError(vimException);
         return error;
      }

      public static ErrorRecord VimExceptionToErrorRecord(VimException ex)
      {
         return Util10Ps.ErrorHandling.ExceptionHelper.VimExceptionToErrorRecord(ex);
      }

      /// <summary>
      /// Progress callback that reports the errors tasks finish with.
      /// </summary>
      public static void ErrorReportingProgressCallback(TaskInterop task, object result, bool writeResultToScreen)
      {
         VimException error = result as VimException;
         if (error != null)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
         }
      }

      public static void WriteVerbose(string messageId, string message)
      {
         MessageSink sink = t_messageSink;
         if (sink != null)
         {
            sink.WriteVerbose(message);
         }
      }

      public static void WriteDebug(string messageId, string message)
      {
         MessageSink sink = t_messageSink;
         if (sink != null)
         {
            sink.WriteDebug(message);
         }
      }

      public static void WriteWarning(string messageId, string message)
      {
         MessageSink sink = t_messageSink;
         if (sink != null)
         {
            sink.WriteWarning(message);
         }
      }

      private static string FormatMessage(string errorId, ResourceService resourceService, object[] args)
      {
         string format = resourceService != null ? resourceService.GetString(errorId) : null;
         if (format == null)
         {
            format = errorId;
         }
         return args != null && args.Length > 0 ? string.Format(CultureInfo.CurrentCulture, format, args) : format;
      }

      private static VimException CreateException(Type exceptionType, string errorId, ErrorCategory errorCategory,
         string message, object targetObject, Exception innerException, string connectionId)
      {
         if (exceptionType == null || exceptionType == typeof(VimException))
         {
            return new VimException(errorId, errorCategory, message, VimExceptionSeverity.Error, targetObject,
               innerException, null, connectionId);
         }
         if (exceptionType == typeof(ViError))
         {
            return new ViError(errorId, errorCategory, message, VimExceptionSeverity.Error, targetObject,
               innerException, null, connectionId);
         }
         // Other types take the common arguments by their names, as VimException names them (some
         // leave out the severity); any further parameters get their default values.
         ConstructorInfo constructor = exceptionType.GetConstructors()[0];
         ParameterInfo[] parameters = constructor.GetParameters();
         Dictionary<string, object> common = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
         {
            { "errorId", errorId }, { "errorCategory", errorCategory }, { "message", message },
            { "severity", VimExceptionSeverity.Error }, { "targetObject", targetObject },
            { "innerException", innerException }, { "recommendedAction", null }, { "connectionId", connectionId }
         };
         object[] values = new object[parameters.Length];
         for (int i = 0; i < parameters.Length; i++)
         {
            Type parameterType = parameters[i].ParameterType;
            object value;
            values[i] = common.TryGetValue(parameters[i].Name, out value)
               ? value
               : (parameterType.IsValueType ? Activator.CreateInstance(parameterType) : null);
         }
         return (VimException)constructor.Invoke(values);
      }
   }
}
