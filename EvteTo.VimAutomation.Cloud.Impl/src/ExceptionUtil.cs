using System;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// Converts exceptions into CIException and decides how access-denied (403) failures are
   /// reported.
   /// </summary>
   internal static class ExceptionUtil
   {
      /// <summary>
      /// Converts any exception to <class>EvteTo.VimAutomation.Cloud.Types.V1.CIException</class>
      /// </summary>
      /// <param name="exception">Exception to be converted.</param>
      /// <param name="errorId">ErrorId in the new exception.</param>
      /// <param name="connectionId"> Connection Id corresponding to the target connection.
      /// May be null if the exception does not relate to any connection. </param>
      /// <returns>The converted exception.</returns>
      internal static CIException ConvertException(Exception exception, string errorId, string connectionId)
      {
         // A CIServerException is built only when the exception is a CloudException that carries
         // an Error. Every other case gets a plain CIException.
         CIException result = null;

         var cloudException = exception as CloudException;
         if (cloudException != null)
         {
            var error = cloudException.Error;
            if (error != null)
            {
               result = CreateCiException(errorId, connectionId, error, exception);
            }
         }

         if (result == null)
         {
            result = new CIException(errorId, ErrorCategory.NotSpecified, exception.Message, 
                                          VimExceptionSeverity.Terminating, null, exception, null, connectionId);
         }

         return result;
      }

     /// <summary>
      /// This method converts an API error into ps cloud exception.
     /// </summary>
     /// <param name="errorId">The error Id of the new exception.</param>
     /// <param name="connectionId">The  connection Id  related to this exception null if there is no relation.</param>
     /// <param name="error">The error returned by the service.</param>
     /// <param name="innerException">The source exception.</param>
     /// <returns>The new CloudException.</returns>
      public static CIException CreateCiException(string errorId, string connectionId, Error error, Exception innerException)
      {
          // The message takes the form "minor code: message". The error must not be null, since
          // its fields are read directly.
          return new CIServerException(error, errorId, ErrorCategory.NotSpecified, string.Format("{0}: {1}",error.MinorErrorCode,error.Message), 
                                       VimExceptionSeverity.Terminating, null, innerException, null, connectionId);
      }

      #region static exception handling functions

      /// <summary>
      /// Checks if an exception is of type CloudAccessViolationException.
      /// </summary>
      /// <param name="cloudException">any cloud exception.</param>
      /// <returns>false if not else true.</returns>
      public static bool IsAccessViolationException(CIException cloudException)
      {
         // Only a CIServerException carries the service Error, so any other CIException never
         // counts as access-denied.
         return cloudException is CIServerException && IsErrorCodeForbidden((cloudException as CIServerException).ServerError);
      }

      /// <summary>
      /// Checks if a service exception is an access violation.
      /// </summary>
      /// <param name="cloudException">The service exception.</param>
      /// <returns>true if the service returned 403 else false.</returns>
      public static bool IsAccessViolationException(Views.Exceptions.CloudException cloudException)
      {
         // Throws on a null cloudException. A null Error gives false.
         return IsErrorCodeForbidden(cloudException.Error);
      }

      /// <summary>
      /// Method which process exceptions
      /// </summary>
      /// <param name="ex">Exception</param>
      /// <param name="errorId">the new exception error id.</param>
      /// /// <param name="connectionId">the connection id in wich the exception was encountered, null if no connection is involved.</param>
      public static void ProcessCloudError(Exception ex, string errorId, string connectionId)
      {
         // Exceptions that are already CIException are passed on unchanged, keeping their own
         // error id.
         var cloudException = ex as CIException;
         if (cloudException == null)
         {
            cloudException = ConvertException(ex, errorId, connectionId);
         }

         CoreServiceFactory.CoreService.ErrorService.ProcessError(cloudException);
      }

      /// <summary>
      /// Reports a 403 through the error service and returns true. Any other failure gives false
      /// and is left to the caller.
      /// </summary>
      internal static bool HandleAccessViolationExceptionNonTerminating(CIException ex)
      {
         var isHandled = false;
         if (IsAccessViolationException(ex))
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            isHandled = true;
         }
         return isHandled;
      }

      internal static void HandleAccessViolationExceptionTerminating(CIException ex)
      {
         if (IsAccessViolationException(ex))
         {
            throw ex;
         }

         throw ex;
      }

      /// <summary>
      /// Handles APE when exceptions are encountered in lazy initialized IObjects
      /// Currently lazy initialized IObjects work silently. The exception is thrown only 
      /// on accessing the not-initialized data.
      /// </summary>
      /// <param name="ex">The encountered exception.</param>
      internal static void HandleAccessViolationExeptionInLazyInitializedIObjects(CIException ex)
      {
         //Access violations are ignored, any other exception is thrown
         if (IsAccessViolationException(ex))
         {
            // A 403 is swallowed so the object stays partly initialised.
            return;
         }

         throw ex;
      }

      /// <summary>
      /// Handles exceptions with readonly operations when an access violation exception is encountered.
      /// </summary>
      /// <param name="ex">The encountered exception.</param>
      internal static void SkipAccessViolationException(CIException ex)
      {
      
      }

      /// <summary>
      /// Check if error is 403 - FORBIDDEN.
      /// </summary>
      /// <param name="error">Error information from the service response.</param>
      /// <returns>true if errorCode = 403 else false.</returns>
      private static bool IsErrorCodeForbidden(Error error)
      {
         // Only the major code is checked; a missing Error is never treated as forbidden.
         return error != null && error.MajorErrorCode == 403;
      }
      #endregion  
   }
}
