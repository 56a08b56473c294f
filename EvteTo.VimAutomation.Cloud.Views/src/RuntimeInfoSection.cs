/*
 * Maps an OVF runtime info section to and from RuntimeInfoSectionType. It keeps a nested tools
 * view and an array of raw XML elements alongside the inherited section fields. Data comes in
 * through PopulateFromSchemaObject, either from the internal constructor or after UpdateViewData
 * fetches the section at GetHref(). GetSchemaObject rebuilds the schema object from the current
 * properties.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class RuntimeInfoSection : OvfEnvelopeSection  {
      
      private RuntimeInfoSectionTypeEvteToTools _evteToTools;
      private XmlElement[] _any;

      internal RuntimeInfoSection(RuntimeInfoSectionType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RuntimeInfoSectionType)schemaObjectData;
         // The nested tools object is converted into its view type. Any, by contrast, keeps the
         // same XmlElement array reference without copying it.
         _evteToTools = ConvertFromSchemaObject<RuntimeInfoSectionTypeEvteToTools>(schemaObject.EvteToTools, client);
         _any = schemaObject.Any;
         AfterUpdateFromServer();
      }


      public RuntimeInfoSection(string href, CloudClient client)
            : base(href, client) {
      }


      public RuntimeInfoSection(){}


      public RuntimeInfoSectionTypeEvteToTools EvteToTools{
         get {
            return _evteToTools;
         }
         set {
            _evteToTools = value;
         }
      }


      public XmlElement[] Any{
         get {
            return _any;
         }
         set {
            _any = value;
         }
      }

      internal override Object GetSchemaObject() {
         var schemaObject = new RuntimeInfoSectionType();
         // Required and Info come from the base section, and Info is converted only when present.
         schemaObject.required = Required;
         schemaObject.AnyAttr = AnyAttr;
         if (Info != null) {
            schemaObject.Info = (Msg_Type)Info.GetSchemaObject();
         }
         if (EvteToTools != null) {
            // The cast uses the full schema type name because a view class with the same simple
            // name exists in this namespace.
            schemaObject.EvteToTools = (EvteTo.VimAutomation.Cloud.Schema.RuntimeInfoSectionTypeEvteToTools)EvteToTools.GetSchemaObject();
         }
         // Any is handed back as the same array reference, so editing its elements also changes
         // what this view holds.
         schemaObject.Any = Any;
         return schemaObject;
      }


      public override void UpdateViewData() {
         RuntimeInfoSectionType schemaObject;
         try {
            schemaObject = Client.RestClient.GetForObject<RuntimeInfoSectionType>(GetHref());
         } catch (Exception e) {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}
