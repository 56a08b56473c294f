/*
 * Wraps the single external IP string of a RouterInfoType, copying it in through
 * PopulateFromSchemaObject and out through GetSchemaObject.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class RouterInfo : SchemaConvertable  {
      
      private string _externalIp;

      internal RouterInfo(RouterInfoType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RouterInfoType)schemaObjectData;
         _externalIp = schemaObject.ExternalIp;
         AfterUpdateFromServer();
      }


      public RouterInfo(){}


      public string ExternalIp{
         get {
            return _externalIp;
         }
         set {
            _externalIp = value;
         }
      }

      internal override Object GetSchemaObject() {
         // A fresh RouterInfoType is built holding only ExternalIp; nothing else is copied from
         // this view.
         return new RouterInfoType {
            ExternalIp = this.ExternalIp
         };
      }
   }
}
