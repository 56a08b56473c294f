using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
	/// <summary>
	/// An entity is the base class for many but not all of the major vCloud data 
	/// structures. Virtual datacenters and content catalogs are examples of
	/// entities.
	/// </summary>
	/// <remarks>See also:
	/// <see cref="EvteTo.VimAutomation.Cloud.Views.Resource" /> and
	/// <see cref="EvteTo.VimAutomation.Cloud.Views.TasksInProgress" />
	/// for more information. Additionaly, the EvteTo vCloud API Programming
	/// Guide describes the semantics of major vCloud entity types.
	/// </remarks>
	public class Entity : Resource
	{
		internal Entity(EvteTo.VimAutomation.Cloud.Schema.EntityType schemaObject, CloudClient client)
			: base(schemaObject, client)
		{
			
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			// Base fields are filled first; this type's fields are then set from the same object.
			base.PopulateFromSchemaObject(schemaObjectData, client);
				
			// Throws InvalidCastException when the data is not an EntityType.
			EvteTo.VimAutomation.Cloud.Schema.EntityType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.EntityType) schemaObjectData;			
			this.Name = schemaObject.name;
			this.Id = schemaObject.id;
			this.Description = schemaObject.Description;
			this.Tasks = SchemaConvertable.ConvertFromSchemaObject<TasksInProgress>(schemaObject.Tasks, client);
			// Runs last, so it sees Name, Id, Description and Tasks already replaced by the server
			// values.
			this.AfterUpdateFromServer();
		}

		public Entity(String href, CloudClient client)
			: base(href, client)
		{
		}
		public Entity()
		{
		}


        /// <summary>
		/// the name of the entity
		/// </summary>
		private string _name;

		public string Name
		{
			get { return _name; }
			set { _name = value;  }
		}
		
		/// <summary>
		/// The entity identifier. The value is in the form: uuid:identifier,
		/// Where identifier is an UUID.
		/// </summary>
		private string _id;

		public string Id
		{
			get { return _id; }
			set { _id = value;  }
		}

		
		private string _description;

		public string Description
		{
			get { return _description; }
			set { _description = value;  }
		}

		/// <summary>
		/// the description of a pending task on a resource
		/// </summary>
		private TasksInProgress _tasks;		

		public TasksInProgress Tasks
		{
			get { return _tasks; }
			set { _tasks = value; }
		}

		internal override object GetSchemaObject()
		{
			EvteTo.VimAutomation.Cloud.Schema.EntityType entityType = new EvteTo.VimAutomation.Cloud.Schema.EntityType();
			entityType.id = this.Id;
			entityType.name = this.Name;
			entityType.type = this.Type;
			entityType.href = this.Href;
			// A null AnyAttr passes through. Any other array type throws InvalidCastException.
			entityType.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
			// A null VCloudExtension or Link stays null in the schema object. An empty one gives
			// an empty array, with order kept.
			if (this.VCloudExtension != null) {
				entityType.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < VCloudExtension.Length; i++) {
					entityType.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
				}
			}
			if (this.Link != null) {
				entityType.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
				for (int i = 0; i < Link.Length; i++) {
					entityType.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[i].GetSchemaObject();
				}
			}
			entityType.Description = this.Description;
			// With no Tasks, the schema Tasks is left unset.
			if (this.Tasks != null) {
				entityType.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType) this.Tasks.GetSchemaObject();
			}
			return entityType;
		}

		/// <summary>
		/// Always throws here. Types that support deletion must override this.
		/// </summary>
		public virtual Task Delete_Task()
		{
			throw new System.NotSupportedException();
		}
	}
}
