/*
 * Wraps a paged container of Reference entries read from the cloud REST API. The internal
 * constructor and UpdateViewData both route a ReferencesType through PopulateFromSchemaObject,
 * which fills the Container base fields and rebuilds the Reference list. UpdateViewData first
 * fetches that ReferencesType from the object's href. GetSchemaObject reverses the mapping,
 * writing paging values, resource identity, extensions, links and each reference into a new
 * ReferencesType.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class References : Container
	{
		
		/// <summary>
		/// Converted Reference views, one per schema element in the same order; null when the
		/// schema data has none.
		/// </summary>
		private Reference[] _reference;
		
		internal References(ReferencesType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			ReferencesType schemaObject1 = (ReferencesType) schemaObjectData;
			// A null Reference array from the server clears any earlier list, so a refresh that
			// returns no references empties the view.
			if (schemaObject1.Reference != null)
			{
				_reference = new Reference[schemaObject1.Reference.Length];
				for (int i = 0; i < schemaObject1.Reference.Length; i++)
				{
					_reference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject1.Reference[i], client);
				}
			}
			else
			{
				_reference = null;
			}
			AfterUpdateFromServer();
		}
		
		/// <summary>
		/// Passes the href and client to the Container base; UpdateViewData later fetches from
		/// whatever GetHref returns.
		/// </summary>
		public References(string href, CloudClient client)
		: base(href, client)
		{
		}
		
		public References()
		{
		}
		
		public Reference[] Reference
		{
			get
			{
				return (Reference[]) _reference;
			}
			set
			{
				_reference = value;
			}
		}
		
		internal override object GetSchemaObject()
		{
			ReferencesType result = new ReferencesType();
			int i;
			// Total, Page and PageSize are nullable, and each one without a value sets its
			// Specified flag to false; for example, Page = 2 writes page = 2 and pageSpecified =
			// true.
			if (base.Total.HasValue)
			{
				((ContainerType)result).total = base.Total.Value;
				((ContainerType)result).totalSpecified = true;
			}
			else
			{
				((ContainerType)result).totalSpecified = false;
			}
			if (base.Page.HasValue)
			{
				((ContainerType)result).page = base.Page.Value;
				((ContainerType)result).pageSpecified = true;
			}
			else
			{
				((ContainerType)result).pageSpecified = false;
			}
			((ContainerType)result).name = base.Name;
			if (base.PageSize.HasValue)
			{
				((ContainerType)result).pageSize = base.PageSize.Value;
				((ContainerType)result).pageSizeSpecified = true;
			}
			else
			{
				((ContainerType)result).pageSizeSpecified = false;
			}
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
			if (Reference != null)
			{
				result.Reference = new ReferenceType[Reference.Length];
				for (i = 0; (i < Reference.Length); i = (i + 1))
				{
					result.Reference[i] = (ReferenceType) Reference[i].GetSchemaObject();
				}
			}
			return result;
		}

        /// <summary>
        /// Reads the current ReferencesType from GetHref through the client's RestClient and
        /// repopulates this view in place.
        /// </summary>
        public override void UpdateViewData()
        {
            ReferencesType refs;
            try
            {
                refs = Client.RestClient.GetForObject<ReferencesType>(GetHref());
            }
            catch (Exception ex)
            {
                // Any failure of the GET goes through ExceptionUtil.ConvertException and the
                // converted exception is thrown, so the view is left unchanged when the fetch
                // fails.
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            
            // Passes this view's own Client, so the converted references share the client that
            // made the request.
            PopulateFromSchemaObject(refs, Client);
        }
	}
}
