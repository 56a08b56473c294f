using System;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
   /// <summary>
   /// Lets a schema object be converted to its view as schemaObject.ConvertFromSchemaObject&lt;T&gt;(client).
   /// </summary>
   internal static class SchemaConvertableExtensions
   {
      /// <summary>
      /// Same as SchemaConvertable.ConvertFromSchemaObject: null for a null schema object.
      /// </summary>
      internal static T ConvertFromSchemaObject<T>(this Object schemaObject, CloudClient client) where T : SchemaConvertable
      {
         return SchemaConvertable.ConvertFromSchemaObject<T>(schemaObject, client);
      }
   }
}
