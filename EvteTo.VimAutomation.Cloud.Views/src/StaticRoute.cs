/*
 * Maps StaticRouteType to a VCloudExtensible view with four strings: name, network, next-hop IP
 * and interface. Populating lets the base copy the extension data, then copies the four strings
 * unchanged. GetSchemaObject builds a new StaticRouteType, converts the extension views back and
 * writes the same strings. No parsing or validation happens, so whatever text the schema carries
 * for the network or address passes straight through.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class StaticRoute : VCloudExtensible {
		private string _name;
		private string _network;
		private string _nextHopIp;
		private string _interface;
		
		internal StaticRoute(StaticRouteType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		/// <summary>
		/// Each call overwrites all four fields after the base has run, nulls included.
		/// </summary>
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			StaticRouteType schemaObject = (StaticRouteType)schemaObjectData;

			_name = schemaObject.Name;
			_network = schemaObject.Network;
			_nextHopIp = schemaObject.NextHopIp;
			_interface = schemaObject.Interface;
			AfterUpdateFromServer();
		}

		public StaticRoute() {}

		public string Name {
			get	{ return _name; }
			set { _name = value; }
		}

		public string Network {
			get	{ return _network; }
			set { _network = value; }
		}

		public string NextHopIp {
			get	{ return _nextHopIp; }
			set { _nextHopIp = value; }
		}

		public string Interface {
			get	{ return _interface; }
			set { _interface = value; }
		}

		internal override object GetSchemaObject() {
			StaticRouteType schemaObject = new StaticRouteType();

			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			schemaObject.Name = Name;
			schemaObject.Network = Network;
			schemaObject.NextHopIp = NextHopIp;
			schemaObject.Interface = Interface;
			return schemaObject;
		}
	}
}
