/*
 * Extends VimFault with datastore and name strings, and is the base of DatastoreNotWritableOnHost,
 * which adds a host. The constructor passes the twelve common arguments to VimFault and then
 * stores the two strings, each exposed through an unchecked get/set property.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class InvalidDatastore : VimFault
   {
      /// <summary>
      /// Datastore and name are independent strings; nothing requires them to refer to the same
      /// datastore or to be non-empty, and either setter can change one without the other.
      /// </summary>
      private string _datastore;
      private string _name;

      public InvalidDatastore(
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
         string datastore,
         string name)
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
         this._name = name;
      }

      public string Datastore
      {
         get { return this._datastore; }
         set { this._datastore = value; }
      }

      public string Name
      {
         get { return this._name; }
         set { this._name = value; }
      }
   }
}
