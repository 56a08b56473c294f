/*
 * Wraps a Msg_Type so that a message's text, message id and extra attributes can be read, changed
 * and written back as a new Msg_Type.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// An OVF message: a text with an optional message id that refers to a localized string in the
   /// Strings parts of the envelope.
   /// </summary>
   public class OvfMsg : SchemaConvertable
   {
      /// <summary>
      /// The empty default holds only for objects made with the parameterless constructor;
      /// populating overwrites it with the schema's msgid, null included.
      /// </summary>
      private string _msgid = "";
      private XmlAttributeCollection _anyAttr;
      private string _value;

      internal OvfMsg(EvteTo.VimAutomation.Cloud.Schema.Msg_Type schemaObject, CloudClient client) : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.Msg_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)schemaObjectData;
         _msgid = schemaObject.msgid;
         _anyAttr = schemaObject.AnyAttr;
         // Set through the property, which stores straight into _value.
         Value = schemaObject.Value;
         AfterUpdateFromServer();
      }

      public OvfMsg()
      {
      }

      public string Msgid
      {
         get { return _msgid; }
         set { _msgid = value; }
      }

      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      public string Value
      {
         get { return _value; }
         set { _value = value; }
      }

      /// <summary>
      /// Builds a fresh Msg_Type on each call; AnyAttr is shared with it, not copied.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.Msg_Type schemaObject = new EvteTo.VimAutomation.Cloud.Schema.Msg_Type();
         schemaObject.msgid = Msgid;
         schemaObject.AnyAttr = AnyAttr;
         schemaObject.Value = Value;
         return schemaObject;
      }

      /// <summary>
      /// Returns the text alone, without the message id, and null when Value is null.
      /// </summary>
      public override string ToString()
      {
         return Value;
      }
   }
}
