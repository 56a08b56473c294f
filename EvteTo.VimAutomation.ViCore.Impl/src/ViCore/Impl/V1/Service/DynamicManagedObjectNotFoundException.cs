/*
 * Adds a managed object id to a ViError. The constructor passes every other argument to the base
 * unchanged, but takes message before errorCategory, the reverse of the base call's order.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// The dynamic type manager knows no managed object with the given id.
   /// </summary>
   [Serializable]
   public class DynamicManagedObjectNotFoundException : ViError
   {
      private readonly string _moId;

      public DynamicManagedObjectNotFoundException(string moId, string errorId, string message, ErrorCategory errorCategory,
         VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
      {
         _moId = moId;
      }

      /// <summary>
      /// Read-only; set only by the constructor.
      /// </summary>
      public string MoId
      {
         get { return _moId; }
      }
   }
}
