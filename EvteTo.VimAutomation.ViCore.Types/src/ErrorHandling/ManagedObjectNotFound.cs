/*
 * Represents a RuntimeFault for a managed object that cannot be found. It stores the object's
 * reference as a string alongside the shared fault arguments.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class ManagedObjectNotFound : RuntimeFault
   {
      /// <summary>
      /// The reference is kept as plain text, with no parsing or lookup.
      /// </summary>
      private string _obj;

      /// <summary>
      /// Gives the twelve shared arguments to RuntimeFault, then stores obj as passed, whether null
      /// or empty.
      /// </summary>
      public ManagedObjectNotFound(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string obj) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _obj = obj;
      }

      /// <summary>
      /// The public setter allows the reference to be replaced later.
      /// </summary>
      public string Obj
      {
         get => _obj;
         set => _obj = value;
      }
   }
}
