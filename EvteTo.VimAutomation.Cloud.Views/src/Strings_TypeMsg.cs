/*
 * Holds a message id, its text and any extra XML attributes, copied one-to-one to and from the
 * Schema class of the same name. It derives from SchemaConvertable, so there is no extension data
 * to convert.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class Strings_TypeMsg : SchemaConvertable {
		private string _msgid;
		private XmlAttribute[] _anyAttr;
		private string _value;
		
		/// <summary>
		/// The schema type is fully qualified because the bare name would resolve to this view
		/// class.
		/// </summary>
		internal Strings_TypeMsg(EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg schemaObject = (EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg)schemaObjectData;

			_msgid = schemaObject.msgid;
			_anyAttr = (XmlAttribute[]) schemaObject.AnyAttr;
			// Assigned through the Value property rather than the field; the setter only stores
			// the value, so the effect is the same.
			Value = schemaObject.Value;
			AfterUpdateFromServer();
		}
		
		public Strings_TypeMsg() {}

		public string Msgid {
			get	{ return _msgid; }
			set { _msgid = value; }
		}

		public XmlAttribute[] AnyAttr {
			get	{ return _anyAttr; }
			set { _anyAttr = value; }
		}

		public string Value {
			get	{ return _value; }
			set { _value = value; }
		}

		internal override object GetSchemaObject() {
			EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg schemaObject = new EvteTo.VimAutomation.Cloud.Schema.Strings_TypeMsg();

			schemaObject.msgid = Msgid;
			schemaObject.AnyAttr = (XmlAttribute[]) AnyAttr;
			schemaObject.Value = Value;
			return schemaObject;
		}
	}
}
