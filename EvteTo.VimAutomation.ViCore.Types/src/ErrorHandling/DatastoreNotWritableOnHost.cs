/*
 * Narrows InvalidDatastore by adding a host string: datastore and name go to the base constructor
 * together with the twelve common arguments, while host is kept in this class's own field.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DatastoreNotWritableOnHost : InvalidDatastore
   {
      /// <summary>
      /// Only host is stored here; datastore and name live in InvalidDatastore and are reached
      /// through its Datastore and Name properties.
      /// </summary>
      private string _host;

      public DatastoreNotWritableOnHost(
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
         string name,
         string host)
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
         datastore,
         name)
      {
         // Assigned after the base constructor has stored datastore and name.
         this._host = host;
      }

      public string Host
      {
         get { return this._host; }
         set { this._host = value; }
      }
   }
}
