/*
 * Represents a resource pool entity: the Entity fields plus the MoRef and VimObjectType strings
 * and a VimObjectRefs set of datastore references. PopulateFromSchemaObject fills the Entity base
 * first, then copies the two strings and converts DataStoreRefs. GetSchemaObject builds a new
 * ResourcePoolType from the entity identity, links, extensions, tasks and these three members.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class ResourcePool : Entity
	{
		
		private string _moRef;
		
		private string _vimObjectType;
		
		private VimObjectRefs _dataStoreRefs;
		
		internal ResourcePool(ResourcePoolType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			ResourcePoolType schemaObject1 = (ResourcePoolType) schemaObjectData;
			// Both strings are copied directly and overwrite earlier values, even when the schema
			// values are null.
			_moRef = schemaObject1.MoRef;
			_vimObjectType = schemaObject1.VimObjectType;
			// Replaced on every populate with whatever the conversion yields for the schema
			// DataStoreRefs.
			_dataStoreRefs = SchemaConvertable.ConvertFromSchemaObject<VimObjectRefs>(schemaObject1.DataStoreRefs, client);
			AfterUpdateFromServer();
		}
		
		/// <summary>
		/// Binds the view to an href through the Entity base constructor; the pool-specific members
		/// stay null until they are populated or set.
		/// </summary>
		public ResourcePool(string href, CloudClient client)
		: base(href, client)
		{
		}
		
		public ResourcePool()
		{
		}
		
		public string MoRef
		{
			get
			{
				return (string) _moRef;
			}
			set
			{
				_moRef = value;
			}
		}
		
		public string VimObjectType
		{
			get
			{
				return (string) _vimObjectType;
			}
			set
			{
				_vimObjectType = value;
			}
		}
		
		public VimObjectRefs DataStoreRefs
		{
			get
			{
				return (VimObjectRefs) _dataStoreRefs;
			}
			set
			{
				_dataStoreRefs = value;
			}
		}
		
		internal override object GetSchemaObject()
		{
			ResourcePoolType result = new ResourcePoolType();
			int i;
			((EntityType)result).id = base.Id;
			((EntityType)result).name = base.Name;
			((ResourceType)result).type = base.Type;
			((ResourceType)result).href = base.Href;
			((VCloudExtensibleType)result).AnyAttr = (System.Xml.XmlAttribute[]) base.AnyAttr;
			if (VCloudExtension != null)
			{
				((VCloudExtensibleType)result).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (i = 0; (i < VCloudExtension.Length); i = (i + 1))
				{
					((VCloudExtensibleType)result).VCloudExtension[i] = (VCloudExtensionType) VCloudExtension[i].GetSchemaObject();
				}
			}
			if (base.Link != null)
			{
				((ResourceType)result).Link = new LinkType[base.Link.Length];
				for (i = 0; (i < base.Link.Length); i = (i + 1))
				{
					((ResourceType)result).Link[i] = (LinkType) base.Link[i].GetSchemaObject();
				}
			}
			((EntityType)result).Description = base.Description;
			// Tasks is converted only when present, so a pool with no Tasks view leaves
			// EntityType.Tasks unset.
			if (base.Tasks != null)
			{
				((EntityType)result).Tasks = (TasksInProgressType) base.Tasks.GetSchemaObject();
			}
			result.MoRef = MoRef;
			result.VimObjectType = VimObjectType;
			// The VimObjectRefs view's schema form is cast to a VimObjectRefType array rather than
			// to a single wrapper object.
			if (DataStoreRefs != null)
			{
				result.DataStoreRefs = (VimObjectRefType[]) DataStoreRefs.GetSchemaObject();
			}
			return result;
		}
	}
}
