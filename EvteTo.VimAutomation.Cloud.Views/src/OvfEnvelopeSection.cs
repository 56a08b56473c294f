/*
 * Holds an OVF section's required flag, extra XML attributes and info message, read from a
 * Section_Type schema object by the internal constructor. After each populate it fills Href from a
 * vcloud:href extra attribute, but only if Href is still null or empty.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public abstract class OvfEnvelopeSection : Resource 
   {
      private const string HREF_ATTR_NAME = "vcloud:href";

      /// <summary>
      /// Starts as true, and stays true for views made with the public constructors, since their
      /// bodies do not populate from a schema object.
      /// </summary>
      private bool _required = true;
      private XmlAttributeCollection _anyAttr = null;
      private OvfMsg _info;

      /// <summary>
      /// Runs at the end of every populate. When Href is null or empty and extra attributes exist,
      /// it takes the value of the first attribute whose qualified name is exactly vcloud:href and
      /// stops there, so later matches are ignored. An Href that is already set is never
      /// overwritten.
      /// </summary>
      internal void AfterUpdateFromServer()
      {
         if (string.IsNullOrEmpty(Href) && this.AnyAttr != null)
         {
            foreach (System.Xml.XmlAttribute attr in this.AnyAttr)
            {
               if (attr.Name == HREF_ATTR_NAME)
               {
                  Href = attr.Value;
                  break;
               }
            }
         }
      }

      internal OvfEnvelopeSection(Section_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         Section_Type schemaObject = (Section_Type)schemaObjectData;
         _required = schemaObject.@required;
         _anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;

         // The Info message is converted from its schema form through SchemaConvertable, using the
         // same client as the section.
         _info = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObject.Info, client);

         AfterUpdateFromServer();
      }

      public OvfEnvelopeSection(string href, CloudClient client)
         : base(href, client)
      {
         
      }

      public OvfEnvelopeSection()
      {
         
      }

      public bool Required
      {
         get { return _required; }
         set { _required = value; }
      }

      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      public OvfMsg Info
      {
         get { return _info; }
         set { _info = value; }
      }
   }
}
