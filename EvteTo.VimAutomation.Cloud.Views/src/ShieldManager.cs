/*
 * Maps ShieldManagerType schema objects to a Server view and back; the only data this class adds
 * is the AssociatedVimServer reference. The internal constructor lets the Server base copy the
 * shared fields, then reads the reference through ConvertFromSchemaObject. GetSchemaObject goes
 * the other way. It builds a fresh ShieldManagerType from the inherited properties and this one,
 * and turns each nested view back into schema form with that view's own GetSchemaObject.
 */
using System;
using System.ComponentModel;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
	public class ShieldManager : Server {
		private Reference _associatedVimServer;
		
		internal ShieldManager(ShieldManagerType schemaObject, CloudClient client) : base(schemaObject, client) {
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		/// <summary>
		/// The base call runs first so the inherited Server fields are filled before this type's
		/// own field. The cast throws InvalidCastException if anything other than a
		/// ShieldManagerType is passed.
		/// </summary>
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			ShieldManagerType schemaObject = (ShieldManagerType)schemaObjectData;

			_associatedVimServer = ConvertFromSchemaObject<Reference>(schemaObject.AssociatedVimServer, client);
			AfterUpdateFromServer();
		}

		public ShieldManager(string href, CloudClient client)
			: base(href, client) {}
		
		public ShieldManager() {}

		public Reference AssociatedVimServer {
			get	{ return _associatedVimServer; }
			set { _associatedVimServer = value; }
		}

		/// <summary>
		/// Builds a new schema object on each call, so later edits to the result do not flow back
		/// into this view. Nested views (extensions, links, tasks and the associated reference) are
		/// converted by their own GetSchemaObject. A null array or reference leaves that schema
		/// field unset.
		/// </summary>
		internal override object GetSchemaObject() {
			ShieldManagerType schemaObject = new ShieldManagerType();

			((EntityType)schemaObject).id = Id;
			((EntityType)schemaObject).name = Name;
			((ResourceType)schemaObject).type = Type;
			((ResourceType)schemaObject).href = Href;
			((VCloudExtensibleType)schemaObject).AnyAttr = (XmlAttribute[]) AnyAttr;
			if (VCloudExtension != null) {
				((VCloudExtensibleType)schemaObject).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (var index = 0; index < VCloudExtension.Length; index++) {
					((VCloudExtensibleType)schemaObject).VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
				}
			}
			if (Link != null) {
				((ResourceType)schemaObject).Link = new LinkType[Link.Length];
				for (var index = 0; index < Link.Length; index++) {
					((ResourceType)schemaObject).Link[index] = (LinkType)Link[index].GetSchemaObject();
				}
			}
			((EntityType)schemaObject).Description = Description;
			if (Tasks != null) {
				((EntityType)schemaObject).Tasks = (TasksInProgressType)Tasks.GetSchemaObject();
			}
			((ServerType)schemaObject).Username = Username;
			((ServerType)schemaObject).Password = Password;
			((ServerType)schemaObject).Url = Url;
			// With no associated server set, the schema property keeps the default it has on a new
			// ShieldManagerType.
			if (AssociatedVimServer != null) {
				schemaObject.AssociatedVimServer = (ReferenceType)AssociatedVimServer.GetSchemaObject();
			}
			return schemaObject;
		}
	}
}
