/*
 * Carries the Error returned by the cloud service alongside the usual exception data.
 * ExceptionUtil.CreateCiException builds it, and the access-violation checks read ServerError to
 * test for major code 403.
 */
using System;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions
{
   internal class CIServerException : Cloud.Types.V1.Exceptions.CIServerException  
   {
      private readonly Error _serverError;

      public CIServerException(Error serverError, string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId)
         :base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
      {
         _serverError = serverError;
      }

      public Error ServerError
      {
         get { return _serverError; }
      }

      /// <summary>
      /// Exposes the same server Error object as the extension data.
      /// </summary>
      public override object ExtensionData
      {
         get { return _serverError; }
      }
   }
}
