/*
 * Declares a FileFault subtype with no state of its own; the file string it is built with is
 * handed to FileFault.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DirectoryNotEmpty : FileFault
   {
      /// <summary>
      /// Thirteen arguments, the common twelve plus file, are forwarded in order; nothing checks
      /// the file string, so an empty or null path reaches the base as given.
      /// </summary>
      public DirectoryNotEmpty(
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
         List<VimException.LocalizableMessage> faultMessage,
         string file)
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
         faultMessage,
         file)
      {
      }
   }
}
