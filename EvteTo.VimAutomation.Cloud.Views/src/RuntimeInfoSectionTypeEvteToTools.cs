/*
 * Holds the version string of the tools entry inside a runtime info section and converts it to and
 * from the schema class of the same name. That shared name is why every schema reference here is
 * written with its full namespace.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class RuntimeInfoSectionTypeEvteToTools : SchemaConvertable  {
      
      private string _version;

      internal RuntimeInfoSectionTypeEvteToTools(EvteTo.VimAutomation.Cloud.Schema.RuntimeInfoSectionTypeEvteToTools schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (EvteTo.VimAutomation.Cloud.Schema.RuntimeInfoSectionTypeEvteToTools)schemaObjectData;
         // The lower-case schema field version is exposed as Version and is written back by
         // GetSchemaObject.
         _version = schemaObject.version;
         AfterUpdateFromServer();
      }


      public RuntimeInfoSectionTypeEvteToTools(){}


      public string Version{
         get {
            return _version;
         }
         set {
            _version = value;
         }
      }

      internal override Object GetSchemaObject() {
         return new EvteTo.VimAutomation.Cloud.Schema.RuntimeInfoSectionTypeEvteToTools {
            version = this.Version
         };
      }
   }
}
