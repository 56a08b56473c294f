/*
 * Wraps the string value of a ScreenTicketType, copying it in during population and out into a new
 * schema object on request.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class ScreenTicket : SchemaConvertable  {
      
      private string _value;

      internal ScreenTicket(ScreenTicketType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (ScreenTicketType)schemaObjectData;
         // Population goes through the Value setter rather than the field. The setter only
         // assigns, so the result is the same as a direct field write.
         Value = schemaObject.Value;
         AfterUpdateFromServer();
      }


      public ScreenTicket(){}


      public string Value{
         get {
            return _value;
         }
         set {
            _value = value;
         }
      }

      internal override Object GetSchemaObject() {
         return new ScreenTicketType {
            Value = this.Value
         };
      }
   }
}
