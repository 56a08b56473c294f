/*
 * Declares a fault type with no fields or methods of its own. Its constructor forwards the twelve
 * standard fault arguments to RuntimeFault in the same order, and any handler written for
 * RuntimeFault also catches it.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Carries no extra data beyond RuntimeFault; its only distinguishing trait is the type itself.
   /// </summary>
   public class DatabaseError : RuntimeFault
   {
      /// <summary>
      /// Nothing is validated or transformed here. The two lists and the inner exception pass
      /// through as given, so a null reaches RuntimeFault unchanged.
      /// </summary>
      public DatabaseError(
         string errorId,
         VimException.ErrorCategory errorCategory,
         string message,
         VimException.VimExceptionSeverity severity,
         object targetObject,
         System.Exception innerException,
         string recommendedAction,
         string connectionId,
         string dynamicType,
         List<object> dynamicPropertyInternal,
         VimException.MethodFault faultCause,
         List<VimException.LocalizableMessage> faultMessage)
         :base(
         errorId,
         errorCategory,
         message,
         severity,
         targetObject,
         innerException,
         recommendedAction,
         connectionId,
         dynamicType,
         dynamicPropertyInternal,
         faultCause,
         faultMessage)
      {
      }
   }
}
