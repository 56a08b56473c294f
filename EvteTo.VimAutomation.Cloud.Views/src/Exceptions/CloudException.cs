using System;

namespace EvteTo.VimAutomation.Cloud.Views.Exceptions
{
   /// <summary>
   /// Represents error that occurred in some operation over remote server.
   /// </summary>
   public class CloudException : ApplicationException
   {
      #region Properties.

      /// <summary>
      /// Gets the holded CIEntity that describes the error that occurred in remote system.
      /// </summary>
      public Error Error
      {
         // Null when the exception was built from a message only.
         get { return _error; }
      } private Error _error;

      #endregion

      #region Constructors.

      /// <summary>
      /// Inits an object with error mesage.
      /// </summary>
      /// <param name="message"></param>
      public CloudException(string message)
         : base(message)
      {
      }

      /// <summary>
      /// Inits an object with Error Entity that describes the occurred error.
      /// </summary>
      /// <param name="error">A <c>CIEntity</c> that describes the CI error.</param>
      public CloudException(Error error)
         : base(error.Message)
      {
         // The error must not be null, since its Message is read before the constructor body runs.
         _error = error;
      }

      /// <summary>
      /// Inits an object with the specified message and the Error Entity that describes the occurred error.
      /// </summary>
      /// <param name="message"></param>
      /// <param name="error"></param>
      public CloudException(string message, Error error)
         : base(message)
      {
         _error = error;
      }

      /// <summary>
      /// Initializes a new instance of the CloudException class with a specified error
      /// message and a reference to the inner exception that is the cause of this exception. 
      /// </summary>
      /// <param name="message"></param>
      /// <param name="error"></param>
      /// <param name="inner"></param>
      public CloudException(string message, Error error, Exception inner)
         : base(message, inner)
      {
         // The inner exception is kept for the cause chain while the error entity stays reachable
         // through Error.
         _error = error;
      }

      #endregion
   }
}
