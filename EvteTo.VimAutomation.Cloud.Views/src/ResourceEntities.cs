/*
 * Holds a list of ResourceReference entries together with the VCloudExtensible data of extra
 * attributes and extensions. PopulateFromSchemaObject turns each ResourceEntitiesType element into
 * a ResourceReference view. GetSchemaObject turns the list back into ResourceReferenceType
 * elements in the same order. There is no href constructor, so the object is filled from a schema
 * object passed in or through its property setter.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class ResourceEntities : VCloudExtensible
	{
		
		/// <summary>
		/// Null when the source had no ResourceEntity array; otherwise it holds one view per schema
		/// element.
		/// </summary>
		private ResourceReference[] _resourceEntity;
		
		internal ResourceEntities(ResourceEntitiesType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			ResourceEntitiesType schemaObject1 = (ResourceEntitiesType) schemaObjectData;
			// A null ResourceEntity array on the server clears the current list.
			_resourceEntity = null;
			if (schemaObject1.ResourceEntity != null)
			{
				_resourceEntity = new ResourceReference[schemaObject1.ResourceEntity.Length];
				for (int i = 0; i < schemaObject1.ResourceEntity.Length; i++)
				{
					_resourceEntity[i] = SchemaConvertable.ConvertFromSchemaObject<ResourceReference>(schemaObject1.ResourceEntity[i], client);
				}
			}
			AfterUpdateFromServer();
		}
		
		public ResourceEntities()
		{
		}
		
		public ResourceReference[] ResourceEntity
		{
			get
			{
				return (ResourceReference[]) _resourceEntity;
			}
			set
			{
				_resourceEntity = value;
			}
		}
		
		/// <summary>
		/// Only the extensible fields and the entity list are written; for example, three entities
		/// give a three-element ResourceEntity array, each element produced by that entry's
		/// GetSchemaObject, so no entry may be null.
		/// </summary>
		internal override object GetSchemaObject()
		{
			ResourceEntitiesType result = new ResourceEntitiesType();
			int i;
			((VCloudExtensibleType)result).AnyAttr = (System.Xml.XmlAttribute[]) base.AnyAttr;
			if (VCloudExtension != null)
			{
				((VCloudExtensibleType)result).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
				for (i = 0; (i < VCloudExtension.Length); i = (i + 1))
				{
					((VCloudExtensibleType)result).VCloudExtension[i] = (VCloudExtensionType) VCloudExtension[i].GetSchemaObject();
				}
			}
			if (ResourceEntity != null)
			{
				result.ResourceEntity = new ResourceReferenceType[ResourceEntity.Length];
				for (i = 0; (i < ResourceEntity.Length); i = (i + 1))
				{
					result.ResourceEntity[i] = (ResourceReferenceType) ResourceEntity[i].GetSchemaObject();
				}
			}
			return result;
		}
	}
}
