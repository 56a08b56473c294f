/*
 * Maps StaticRoutingServiceType to a NetworkService view whose only own data is an array of
 * StaticRoute views. Populating converts each schema route to a StaticRoute through
 * ConvertFromSchemaObject. GetSchemaObject converts each route back with
 * StaticRoute.GetSchemaObject, so the two classes together round-trip the route list. The
 * inherited IsEnabled value is written with its IsEnabledSpecified pairing.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class StaticRoutingService : NetworkService {
		private StaticRoute[] _staticRoute;
		
		internal StaticRoutingService(StaticRoutingServiceType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			StaticRoutingServiceType schemaObject = (StaticRoutingServiceType)schemaObjectData;

			// A null schema list leaves the field as it was; an empty list gives an empty view
			// array.
			if (schemaObject.StaticRoute != null) {
				_staticRoute = new StaticRoute[schemaObject.StaticRoute.Length];
				for (var index = 0; index < schemaObject.StaticRoute.Length; index++) {
					_staticRoute[index] = ConvertFromSchemaObject<StaticRoute>(schemaObject.StaticRoute[index], client);
				}
			}
			AfterUpdateFromServer();
		}

		public StaticRoutingService() {}

		public StaticRoute[] StaticRoute {
			get	{ return _staticRoute; }
			set { _staticRoute = value; }
		}

		internal override object GetSchemaObject() {
			StaticRoutingServiceType schemaObject = new StaticRoutingServiceType();

			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			// A null IsEnabled clears IsEnabledSpecified and leaves the value at its default; true
			// or false is written with the flag set.
			if (IsEnabled != null) {
				((NetworkServiceType)schemaObject).IsEnabled = IsEnabled.Value;
				((NetworkServiceType)schemaObject).IsEnabledSpecified = true;
			} else {
				((NetworkServiceType)schemaObject).IsEnabledSpecified = false;
			}
			// Routes keep their positions: route i of the view becomes route i of the schema.
			if (StaticRoute != null) {
				schemaObject.StaticRoute = new StaticRouteType[StaticRoute.Length];
				for (var index = 0; index < StaticRoute.Length; index++) {
					schemaObject.StaticRoute[index] = (StaticRouteType)StaticRoute[index].GetSchemaObject();
				}
			}
			return schemaObject;
		}
	}
}
