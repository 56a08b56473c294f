/*
 * Copies the fields of the Schema class of the same name one-to-one into a view and back. Those
 * fields are an id, an order, start and stop delays, a wait-for-guest flag, start and stop
 * actions, and extra XML attributes. Unlike the VCloudExtensible views, it derives from
 * SchemaConvertable and keeps AnyAttr itself, so there is no extension array to convert.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class StartupSection_TypeItem : SchemaConvertable {
		private string _id;
		/// <summary>
		/// Order and both delays are ushort, so each is limited to 0 through 65535 and cannot be
		/// negative.
		/// </summary>
		private ushort _order;
		private ushort _startDelay;
		private bool _waitingForGuest;
		private ushort _stopDelay;
		/// <summary>
		/// A view made with the parameterless constructor starts with powerOn and powerOff as its
		/// actions. PopulateFromSchemaObject overwrites both with whatever the schema holds, null
		/// included.
		/// </summary>
		private string _startAction = "powerOn";
		private string _stopAction = "powerOff";
		private XmlAttribute[] _anyAttr;
		
		/// <summary>
		/// The schema type is fully qualified because inside this namespace the bare name would
		/// resolve to this view class.
		/// </summary>
		internal StartupSection_TypeItem(EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem schemaObject = (EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem)schemaObjectData;

			_id = schemaObject.id;
			_order = schemaObject.order;
			_startDelay = schemaObject.startDelay;
			_waitingForGuest = schemaObject.waitingForGuest;
			_stopDelay = schemaObject.stopDelay;
			_startAction = schemaObject.startAction;
			_stopAction = schemaObject.stopAction;
			_anyAttr = (XmlAttribute[]) schemaObject.AnyAttr;
			AfterUpdateFromServer();
		}
		
		public StartupSection_TypeItem() {}

		public string Id {
			get	{ return _id; }
			set { _id = value; }
		}

		public ushort Order {
			get	{ return _order; }
			set { _order = value; }
		}

		public ushort StartDelay {
			get	{ return _startDelay; }
			set { _startDelay = value; }
		}

		public bool WaitingForGuest {
			get	{ return _waitingForGuest; }
			set { _waitingForGuest = value; }
		}

		public ushort StopDelay {
			get	{ return _stopDelay; }
			set { _stopDelay = value; }
		}

		public string StartAction {
			get	{ return _startAction; }
			set { _startAction = value; }
		}

		public string StopAction {
			get	{ return _stopAction; }
			set { _stopAction = value; }
		}

		public XmlAttribute[] AnyAttr {
			get	{ return _anyAttr; }
			set { _anyAttr = value; }
		}

		/// <summary>
		/// Assignment order does not matter here: each schema field is set on its own and no
		/// Specified flags are involved, so every value, including a null id or action, is written
		/// as it is.
		/// </summary>
		internal override object GetSchemaObject() {
			EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem schemaObject = new EvteTo.VimAutomation.Cloud.Schema.StartupSection_TypeItem();

			schemaObject.id = Id;
			schemaObject.order = Order;
			schemaObject.stopAction = StopAction;
			schemaObject.stopDelay = StopDelay;
			schemaObject.startDelay = StartDelay;
			schemaObject.waitingForGuest = WaitingForGuest;
			schemaObject.AnyAttr = (XmlAttribute[]) AnyAttr;
			schemaObject.startAction = StartAction;
			return schemaObject;
		}
	}
}
