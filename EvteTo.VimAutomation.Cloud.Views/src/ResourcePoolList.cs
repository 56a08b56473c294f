/*
 * Lists the ResourcePool views behind a Resource href. UpdateViewData fetches a
 * ResourcePoolListType from GetHref and passes it to PopulateFromSchemaObject. That method fills
 * the Resource base fields and converts each pool into a ResourcePool view. GetSchemaObject builds
 * the schema form back from the type, href, extensions, links and every pool.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class ResourcePoolList : Resource
	{
		
		private ResourcePool[] _resourcePool;
		
		internal ResourcePoolList(ResourcePoolListType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			ResourcePoolListType schemaObject1 = (ResourcePoolListType) schemaObjectData;
			// With no ResourcePool array in the data, _resourcePool is not reset, so a pool list
			// loaded earlier stays in place after a refresh that returns none.
			if (schemaObject1.ResourcePool != null)
			{
				_resourcePool = new ResourcePool[schemaObject1.ResourcePool.Length];
				for (int i = 0; i < schemaObject1.ResourcePool.Length; i++)
				{
					_resourcePool[i] = SchemaConvertable.ConvertFromSchemaObject<ResourcePool>(schemaObject1.ResourcePool[i], client);
				}
			}
			AfterUpdateFromServer();
		}
		
		public ResourcePoolList(string href, CloudClient client)
		: base(href, client)
		{
		}
		
		public ResourcePoolList()
		{
		}
		
		public ResourcePool[] ResourcePool
		{
			get
			{
				return (ResourcePool[]) _resourcePool;
			}
			set
			{
				_resourcePool = value;
			}
		}
		
		internal override object GetSchemaObject()
		{
			ResourcePoolListType result = new ResourcePoolListType();
			int i;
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
			if (ResourcePool != null)
			{
				result.ResourcePool = new ResourcePoolType[ResourcePool.Length];
				for (i = 0; (i < ResourcePool.Length); i = (i + 1))
				{
					// Each pool is serialized through ResourcePool.GetSchemaObject, so no element
					// may be null; two pools give a two-element ResourcePoolType array.
					result.ResourcePool[i] = (ResourcePoolType) ResourcePool[i].GetSchemaObject();
				}
			}
			return result;
		}

        /// <summary>
        /// Refreshes in place, and the view is repopulated only after the GET succeeds.
        /// </summary>
        public override void UpdateViewData()
        {
            ResourcePoolListType rpList;
            try
            {
                rpList = Client.RestClient.GetForObject<ResourcePoolListType>(GetHref());
            }
            catch (Exception ex)
            {
                // Failures are rethrown as the exception that ExceptionUtil.ConvertException
                // builds with this view's Client, leaving the current pool list untouched.
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            
            PopulateFromSchemaObject(rpList, Client);
        }
	}
}
