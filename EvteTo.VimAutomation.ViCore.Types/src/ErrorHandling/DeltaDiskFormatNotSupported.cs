/*
 * Extends VmConfigFault with a list of datastore strings and a delta-disk format string. After the
 * twelve shared arguments go to the base, both extras are stored and then exposed through
 * unchecked get/set properties.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeltaDiskFormatNotSupported : VmConfigFault
   {
      /// <summary>
      /// Unlike InvalidDatastore, which holds one datastore string, this field holds a list; the
      /// constructor stores the caller's list reference, so an empty list, a null list or later
      /// changes to that list all pass through Datastore as they are.
      /// </summary>
      private List<string> _datastore;
      private string _deltaDiskFormat;

      public DeltaDiskFormatNotSupported(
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
         List<string> datastore,
         string deltaDiskFormat)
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
         this._datastore = datastore;
         this._deltaDiskFormat = deltaDiskFormat;
      }

      public List<string> Datastore
      {
         get { return this._datastore; }
         set { this._datastore = value; }
      }

      public string DeltaDiskFormat
      {
         get { return this._deltaDiskFormat; }
         set { this._deltaDiskFormat = value; }
      }
   }
}
