/*
 * Extends VimFault with a reason string, an output string and a list of objects named
 * eventInternal. The constructor forwards the twelve common arguments and keeps the three extras,
 * each exposed through a get/set property with no checks.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DasConfigFault : VimFault
   {
      private string _reason;
      private string _output;
      /// <summary>
      /// Holds the caller's list reference itself, not a copy, so later additions or removals made
      /// through any other reference to that list show through EventInternal, and a null list stays
      /// null.
      /// </summary>
      private List<object> _eventInternal;

      public DasConfigFault(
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
         string reason,
         string output,
         List<object> eventInternal)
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
         this._reason = reason;
         this._output = output;
         this._eventInternal = eventInternal;
      }

      public string Reason
      {
         get { return this._reason; }
         set { this._reason = value; }
      }

      public string Output
      {
         get { return this._output; }
         set { this._output = value; }
      }

      /// <summary>
      /// The setter replaces the reference outright; assigning null is accepted.
      /// </summary>
      public List<object> EventInternal
      {
         get { return this._eventInternal; }
         set { this._eventInternal = value; }
      }
   }
}
