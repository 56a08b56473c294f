/*
 * Adds the OVF item attributes to the CIM resource allocation view, on both the read and the write
 * path. Populating lets the base class read the RASD_Type first and then takes required,
 * configuration, bound and AnyAttr1. Writing lets FillSchemaObject fill the base members of a new
 * RASD_Type before these four are set.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// OVF item of a virtual hardware section: the CIM resource allocation setting data plus the
   /// OVF attributes required, configuration and bound.
   /// </summary>
   public class OvfRASD : CimResourceAllocationSettingData
   {
      /// <summary>
      /// Items are required unless the server data says otherwise, as in the schema.
      /// </summary>
      private bool _required = true;
      private string _configuration;
      private string _bound;
      private XmlAttributeCollection _anyAttr1;

      public OvfRASD()
      {
      }

      /// <summary>
      /// The virtual call reaches this class's override, which chains to the base populate before
      /// reading the OVF attributes.
      /// </summary>
      internal OvfRASD(EvteTo.VimAutomation.Cloud.Schema.RASD_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.RASD_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.RASD_Type)schemaObjectData;
         // Overwrites the true default with whatever the schema object holds, so the default only
         // matters for objects made with the parameterless constructor.
         _required = schemaObject.required;
         _configuration = schemaObject.configuration;
         _bound = schemaObject.bound;
         _anyAttr1 = schemaObject.AnyAttr1;
         AfterUpdateFromServer();
      }

      public bool Required
      {
         get { return _required; }
         set { _required = value; }
      }

      public string Configuration
      {
         get { return _configuration; }
         set { _configuration = value; }
      }

      public string Bound
      {
         get { return _bound; }
         set { _bound = value; }
      }

      public XmlAttributeCollection AnyAttr1
      {
         get { return _anyAttr1; }
         set { _anyAttr1 = value; }
      }

      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.RASD_Type();
         // Runs first, so the OVF attributes set below come last and are the values the result
         // carries.
         FillSchemaObject(schemaObject);
         schemaObject.required = this.Required;
         schemaObject.configuration = this.Configuration;
         schemaObject.bound = this.Bound;
         // AnyAttr1 is shared with the result, not copied.
         schemaObject.AnyAttr1 = this.AnyAttr1;
         return schemaObject;
      }
   }
}
