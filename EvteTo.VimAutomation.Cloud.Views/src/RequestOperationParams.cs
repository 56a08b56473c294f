/*
 * Views a RequestOperationParamsType, which is a Resource with one extra Message string. Schema
 * data enters through PopulateFromSchemaObject, which fills the Resource fields before copying
 * Message. GetSchemaObject builds a new schema object from the resource type and href, extension
 * data, links and the message.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
	public class RequestOperationParams : Resource
	{
		
		private string _message;
		
		internal RequestOperationParams(RequestOperationParamsType schemaObject, CloudClient client)
		: base(schemaObject, client)
		{
			PopulateFromSchemaObject(schemaObject, client);
		}
		
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			base.PopulateFromSchemaObject(schemaObjectData, client);
			RequestOperationParamsType schemaObject1 = (RequestOperationParamsType) schemaObjectData;
			// Message is taken as it is, including null; nothing here checks or changes the text.
			_message = schemaObject1.Message;
			AfterUpdateFromServer();
		}
		
		/// <summary>
		/// Builds a view tied to an href through the Resource base constructor, with Message left
		/// null until it is populated or set.
		/// </summary>
		public RequestOperationParams(string href, CloudClient client)
		: base(href, client)
		{
		}
		
		public RequestOperationParams()
		{
		}
		
		public string Message
		{
			get
			{
				return (string) _message;
			}
			set
			{
				_message = value;
			}
		}
		
		/// <summary>
		/// Writes type and href, then any Link entries, each converted through that link's own
		/// GetSchemaObject.
		/// </summary>
		internal override object GetSchemaObject()
		{
			RequestOperationParamsType result = new RequestOperationParamsType();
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
			// Copied unconditionally, so a null Message produces a null schema Message.
			result.Message = Message;
			return result;
		}
	}
}
