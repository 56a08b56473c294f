/*
 * View of an external network that adds a vSphere port group reference to the fields Network
 * provides. It moves data between the view and VELLATROExternalNetworkType: populate fills the
 * view from a reply, GetSchemaObject builds the body for an update, and UpdateViewData re-reads
 * the object at its href. Delete_Task issues a DELETE at Href and returns the server's task, while
 * Delete blocks on that task. UpdateServerData PUTs the current state and returns a fresh view
 * rather than changing this one.
 */
using System;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using Spring.Rest.Client.Support;
using Spring.Http;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class VELLATROExternalNetwork : Network
   {
      /// <summary>
      /// Reference to the backing vSphere port group. It is what the mirrored-object lookup in the
      /// other part of this class resolves.
      /// </summary>
      private VimObjectRef _vimPortGroupRef;

      /// <summary>
      /// The base constructor handles the shared network fields from the same schema object. This
      /// constructor then fills the port group reference.
      /// </summary>
      internal VELLATROExternalNetwork(VELLATROExternalNetworkType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         // Base fields are filled before the port group reference is converted, and
         // AfterUpdateFromServer runs last, after all fields are set.
         base.PopulateFromSchemaObject(schemaObjectData, client);

         VELLATROExternalNetworkType schemaObject = (VELLATROExternalNetworkType)schemaObjectData;

         _vimPortGroupRef = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.VimPortGroupRef, client);

         AfterUpdateFromServer();
      }

      public VELLATROExternalNetwork(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VELLATROExternalNetwork()
      {
      }

      public VimObjectRef VimPortGroupRef
      {
         get { return _vimPortGroupRef; }
         set { _vimPortGroupRef = value; }
      }

      /// <summary>
      /// Sends a DELETE to Href and returns the server's task as a Task view without waiting for it
      /// to finish. The caller decides whether to wait.
      /// </summary>
      public Task Delete_Task()
      {
         // The Accept header is set for TaskType, so the reply is read as a task rather than as
         // the network.
         AcceptHeaderRequestCallback requestCallback = new AcceptHeaderRequestCallback(typeof(TaskType), Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<TaskType> responseExtractor = new MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
         TaskType latestTask;

         try
         {
            latestTask = Client.RestClient.Execute<TaskType>(Href, HttpMethod.DELETE, requestCallback, responseExtractor);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         Task view = new Task(latestTask, Client);

         return view;

      }

      /// <summary>
      /// Blocks until the delete task's Wait returns.
      /// </summary>
      public void Delete()
      {
         Task latestTask = Delete_Task();
         latestTask.Wait();
         
      }

      /// <summary>
      /// Only non-null members are converted. A null Tasks, Configuration or port group reference
      /// leaves that element out of the body. The extension and link arrays are converted element
      /// by element, in order.
      /// </summary>
      internal override object GetSchemaObject()
      {
         VELLATROExternalNetworkType entity = new VELLATROExternalNetworkType();

         entity.id = Id;
         entity.name = Name;
         entity.type = Type;
         entity.href = Href;
         entity.AnyAttr = (System.Xml.XmlAttribute[])AnyAttr;
         if (VCloudExtension != null)
         {
            entity.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];

            for (int i = 0; i < VCloudExtension.Length; i++)
            {
               entity.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         if (Link != null)
         {
            entity.Link = new LinkType[Link.Length];

            for (int i = 0; i < Link.Length; i++)
            {
               entity.Link[i] = (LinkType)Link[i].GetSchemaObject();
            }
         }
         entity.Description = Description;
         if (Tasks != null)
         {
            entity.Tasks = (TasksInProgressType)Tasks.GetSchemaObject();
         }
         if (Configuration != null)
         {
            entity.Configuration = (NetworkConfigurationType)Configuration.GetSchemaObject();
         }
         if (VimPortGroupRef != null)
         {
            entity.VimPortGroupRef = (VimObjectRefType)VimPortGroupRef.GetSchemaObject();
         }
         return entity;
      }

      public override void UpdateViewData()
      {
         VELLATROExternalNetworkType viewSchemaObject;

         try
         {
            viewSchemaObject = Client.RestClient.GetForObject<VELLATROExternalNetworkType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         PopulateFromSchemaObject(viewSchemaObject, Client);
      }

      /// <summary>
      /// Path template for retrieving one external network, with {id} as the placeholder for its
      /// id.
      /// </summary>
      protected internal override string GetRetrievalMetaUri()
      {
         return "/admin/extension/externalnet/{id}";
      }

      /// <summary>
      /// Sends the current field values with a PUT to Href and returns a new view built from the
      /// server's reply. This instance is not refreshed, so callers should use the returned view.
      /// </summary>
      public VELLATROExternalNetwork UpdateServerData()
      {
         VELLATROExternalNetworkType entity = (VELLATROExternalNetworkType)GetSchemaObject();
         // The entity is passed to BeforeUpdateServerData before it is serialized, so any change
         // made there is part of what is sent.
         BeforeUpdateServerData(entity);
         HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(entity, typeof(VELLATROExternalNetworkType), Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<VELLATROExternalNetworkType> responseExtractor = new MessageConverterResponseExtractor<VELLATROExternalNetworkType>(Client.RestClient.MessageConverters);
         VELLATROExternalNetworkType responseEntity;

         try
         {
            responseEntity = Client.RestClient.Execute<VELLATROExternalNetworkType>(Href, HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         VELLATROExternalNetwork view = new VELLATROExternalNetwork(responseEntity, Client);

         return view;
      }
   }
}
