using System;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a <see cref="NotInClusterException"/> instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class NotInClusterException : VimException.VimException
   {
      #region Constructor

      /// <summary>
      /// Creates an instance of <see cref="NotInClusterException"/> class.
      /// </summary>
      public NotInClusterException(string errorId, VimException.ErrorCategory errorCategory, string message, object targetObject, Exception innerException, string recommendedAction, string connectionId)
         : base(errorId, errorCategory, message, VimException.VimExceptionSeverity.Terminating, targetObject, innerException, recommendedAction, connectionId)
      {
      }
      #endregion
   }
}
