/*
 * Extends the network view with the org network's pool reference and its allowed external IP
 * addresses. PopulateFromSchemaObject converts both through SchemaConvertable after the base
 * Network fields are filled. GetSchemaObject writes the entity, resource and network parts plus
 * these two into a new OrgNetworkType. UpdateViewData refreshes the view with a GET.
 * UpdateServerData_Task sends a PUT and returns the task the server starts. UpdateServerData waits
 * on that task but does not reload this view. GetMetadata fetches the metadata view that sits
 * under the network's href.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
   using System;
   using System.Xml.Serialization;
   using System.Xml.Schema;
   using Spring.Rest.Client.Support;
   using System.ComponentModel;
   
   /// <summary>
   /// Inherits Configuration, Description, Tasks and the entity fields from Network, and all of
   /// them are copied in GetSchemaObject.
   /// </summary>
   public class OrgNetwork : Network
   {

      /// <summary>
      /// Both fields are set from the schema object on every populate, whether or not the reply
      /// carried them.
      /// </summary>
      private Reference _networkPool;
      private IpAddresses _allowedExternalIpAddresses;

      internal OrgNetwork(EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType schemaObject, CloudClient client) : 
         base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType)schemaObjectData;
         				// Both are assigned unconditionally, so whatever ConvertFromSchemaObject
         				// returns for an absent element replaces the previous value.
         				this._networkPool = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Reference>(schemaObject.NetworkPool, client); 					this._allowedExternalIpAddresses = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.IpAddresses>(schemaObject.AllowedExternalIpAddresses, client);
AfterUpdateFromServer();
      }
      
      public OrgNetwork(string href, CloudClient client) :
         base(href, client)
      {
      }

      public OrgNetwork()
      {
      }
      
      public Reference NetworkPool
      {
            get { return this._networkPool; }
         set { this._networkPool = value; }
      }
      
      public IpAddresses AllowedExternalIpAddresses
      {
            get { return this._allowedExternalIpAddresses; }
         set { this._allowedExternalIpAddresses = value; }
      }

      internal override object GetSchemaObject()
      {
         // Copies id and name, type and href, extensions, links, Description, Tasks and
         // Configuration, then the two fields of this class. Each child object that is null is
         // left out of the schema object rather than sent empty.
         EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType();
         ((EvteTo.VimAutomation.Cloud.Schema.EntityType)(schemaObject)).id = this.Id; ((EvteTo.VimAutomation.Cloud.Schema.EntityType)(schemaObject)).name = this.Name; ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).type = this.Type; ((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).href = this.Href; ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr; if (this.VCloudExtension != null) { 						((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length]; for (int i = 0; (i  < this.VCloudExtension.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensibleType)(schemaObject)).VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject());  						} 					} 					if (this.Link != null) { 						((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length]; for (int i = 0; (i  < this.Link.Length); i = (i + 1)) { 							((EvteTo.VimAutomation.Cloud.Schema.ResourceType)(schemaObject)).Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject());  						} 					} 					((EvteTo.VimAutomation.Cloud.Schema.EntityType)(schemaObject)).Description = this.Description; 					if (this.Tasks != null) { 						((EvteTo.VimAutomation.Cloud.Schema.EntityType)(schemaObject)).Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)this.Tasks.GetSchemaObject();  					} 					if (this.Configuration != null) { 						((EvteTo.VimAutomation.Cloud.Schema.NetworkType)(schemaObject)).Configuration = (EvteTo.VimAutomation.Cloud.Schema.NetworkConfigurationType)this.Configuration.GetSchemaObject();  					} 					if (this.NetworkPool != null) { 						schemaObject.NetworkPool = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.NetworkPool.GetSchemaObject(); 					} 					if (this.AllowedExternalIpAddresses != null) { 						schemaObject.AllowedExternalIpAddresses = (EvteTo.VimAutomation.Cloud.Schema.IpAddressesType)this.AllowedExternalIpAddresses.GetSchemaObject(); 					}
return schemaObject;

      }

      public override void UpdateViewData()
      {
         // Requires an absolute href, because new Uri(string) throws on a relative one before any
         // request is made.
         System.Uri uri = new System.Uri(this.GetHref());
         EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType loaded;
         try
         {
            loaded = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType>(uri);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
         // Repopulates through this class's override, so the base Network fields and both fields
         // here are refreshed together.
         this.PopulateFromSchemaObject(loaded, Client);
      }

      /// <summary>
      /// Returns a path template with an {id} placeholder.
      /// </summary>
      protected internal override string GetRetrievalMetaUri()
      {
         return "/network/{id}";
      }

      /// <summary>
      /// PUTs the current state to Href. The reply is a TaskType rather than the network, so the
      /// result is wrapped in a Task view.
      /// </summary>
      public Task UpdateServerData_Task()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType)this.GetSchemaObject();
         // Runs before the request is built, so any change the hook makes to schemaObject is what
         // gets sent.
         this.BeforeUpdateServerData(schemaObject);
         Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.OrgNetworkType), Client.RestClient.MessageConverters);
         Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(Client.RestClient.MessageConverters);
         EvteTo.VimAutomation.Cloud.Schema.TaskType response;
         try
         {
            // Errors are converted through ExceptionUtil, so no Task is created when the PUT
            // fails.
            response = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }

         //The response of handing a Put request is the Task with the updated data.
         Task itemReturned = new Task(response, Client);

         return itemReturned;
      }
      
      public void UpdateServerData()
      {
         // Blocks until the server task ends through Task.Wait. This view keeps its old values,
         // and UpdateViewData is needed to see the server's result.
         Task task = this.UpdateServerData_Task();
         task.Wait();
      }


      public virtual Metadata GetMetadata()
      {
         // Appends /metadata to this network's href to address its metadata resource.
         string href = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.BuildUrl(this.Href,"/metadata");
         try
         {
            // The cast sits inside the try, so a view of the wrong type also goes through
            // ConvertException rather than escaping as a raw InvalidCastException.
            return (Metadata)(object)Client.GetView(href);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }

   }
}
