/*
 * Extends MigrationFault with a list of objects named invalidArgumentInternal and an expected
 * datacenter string, both set by the constructor after the twelve common arguments go to the base,
 * then freely readable and replaceable through properties.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DatacenterMismatch : MigrationFault
   {
      /// <summary>
      /// The list field keeps the reference passed in, so the fault and its creator share one list
      /// object; the element type is object, so nothing here constrains what the entries are.
      /// </summary>
      private List<object> _invalidArgumentInternal;
      private string _expectedDatacenter;

      public DatacenterMismatch(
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
         List<object> invalidArgumentInternal,
         string expectedDatacenter)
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
         this._invalidArgumentInternal = invalidArgumentInternal;
         this._expectedDatacenter = expectedDatacenter;
      }

      public List<object> InvalidArgumentInternal
      {
         get { return this._invalidArgumentInternal; }
         set { this._invalidArgumentInternal = value; }
      }

      /// <summary>
      /// No comparison against any actual datacenter happens here; the string is only stored and
      /// returned.
      /// </summary>
      public string ExpectedDatacenter
      {
         get { return this._expectedDatacenter; }
         set { this._expectedDatacenter = value; }
      }
   }
}
