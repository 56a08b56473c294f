/*
 * Converts one named network entry of a network section between its schema form and a view with a
 * name, extra XML attributes and a description. Population copies the fields and converts the
 * description into an OvfMsg view, then calls AfterUpdateFromServer. GetSchemaObject builds a new
 * schema object from the current values.
 */
using System;

using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class NetworkSection_TypeNetwork : SchemaConvertable
   {
      internal NetworkSection_TypeNetwork(EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork)schemaObjectData;
         #region Convert Properties
         {
            this._name = schemaObject.name;
            // The attribute array reference is shared with the schema object rather than copied
            // element by element.
            this._anyAttr = (XmlAttribute[])schemaObject.AnyAttr;
            // The description is passed to ConvertFromSchemaObject every time, whether or not the
            // schema object has one.
            this._description = ConvertFromSchemaObject<OvfMsg>(schemaObject.Description, client);
         }
         #endregion

         AfterUpdateFromServer();
      }

      public NetworkSection_TypeNetwork()
      {
      }
#region properties
      private string _name;
      public string Name
      {
         get { return _name; }
         set
         {
            _name = value;
         }
      }

      private XmlAttribute[] _anyAttr;
      public XmlAttribute[] AnyAttr
      {
         get { return _anyAttr; }
         set
         {
            _anyAttr = value;
         }
      }

      private OvfMsg _description;
      public OvfMsg Description
      {
         get { return _description; }
         set
         {
            _description = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork();
         
         #region Copy Properties
         {
            schemaObject.name = this.Name;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // copy description
            if (this.Description != null)
            {
               // The description is converted only when one is set; otherwise the schema object's
               // Description is not assigned.
               schemaObject.Description = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Description.GetSchemaObject();
            }
         }
         #endregion

         return schemaObject;
      }
   }
}
