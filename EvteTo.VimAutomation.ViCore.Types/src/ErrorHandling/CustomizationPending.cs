/*
 * Declares a fault type with no state or logic of its own. Its one constructor hands all twelve
 * standard fault arguments to CustomizationFault, which holds every value a handler reads. A catch
 * on CustomizationFault also receives it.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Adds nothing beyond CustomizationFault, so its only distinguishing trait is the type itself,
   /// which scripts can match on.
   /// </summary>
   public class CustomizationPending : CustomizationFault
   {
      /// <summary>
      /// No argument is checked here, so nulls reach the base unchanged. errorId, message,
      /// recommendedAction, connectionId and dynamicType are all strings, so a swapped pair still
      /// compiles.
      /// </summary>
      public CustomizationPending(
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
