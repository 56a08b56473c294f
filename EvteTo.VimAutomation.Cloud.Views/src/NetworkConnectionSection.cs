/*
 * Represents the section that lists a virtual machine's network connections, and reads and writes
 * it over the REST client. PopulateFromSchemaObject turns a NetworkConnectionSectionType into view
 * fields and converts each nested connection and link into its own view object. GetSchemaObject
 * rebuilds the schema form, including inherited section data such as Required and Info.
 * UpdateViewData GETs the section and repopulates this object. UpdateServerData_Task PUTs the
 * current state and wraps the returned task, and UpdateServerData waits for it to finish. Both
 * requests go to GetHref, which falls back to the original href when Href is null.
 */
using System;

using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class NetworkConnectionSection : OvfEnvelopeSection , IOriginalHref
   {
      /// <summary>
      /// Set by the internal constructor after population; the REST methods shown here use the
      /// Client property rather than this field.
      /// </summary>
      protected CloudClient _client=null;
      /// <summary>
      /// Backs the explicit IOriginalHref property and is the href GetHref returns whenever Href is
      /// null.
      /// </summary>
      protected internal string _originalHref=null;
      internal NetworkConnectionSection(EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         // Population receives client as a parameter, so it does not depend on _client being
         // assigned first.
         PopulateFromSchemaObject(schemaObject, client);
         _client = client;
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType)schemaObjectData;
         #region Convert Properties
         {
            this._href = schemaObject.href;
            this._type = schemaObject.type;
            // The primary index is only overwritten when the schema marks it as specified;
            // otherwise the previous value, null for a new object, is kept.
            if (schemaObject.PrimaryNetworkConnectionIndexSpecified)
            {
              this._primaryNetworkConnectionIndex = schemaObject.PrimaryNetworkConnectionIndex;
            }
            // A null schema array leaves _networkConnection unchanged; otherwise a new array of
            // the same length is built, and an empty one gives an empty array.
            if (schemaObject.NetworkConnection != null)
            {
               this._networkConnection = new NetworkConnection[schemaObject.NetworkConnection.Length];
               for (int i = 0; i < schemaObject.NetworkConnection.Length; i++)
               {
                  this._networkConnection[i] = ConvertFromSchemaObject<NetworkConnection>(schemaObject.NetworkConnection[i], client);
               }
            }
            if (schemaObject.Link != null)
            {
               this._link = new Link[schemaObject.Link.Length];
               for (int i = 0; i < schemaObject.Link.Length; i++)
               {
                  this._link[i] = ConvertFromSchemaObject<Link>(schemaObject.Link[i], client);
               }
            }
            // Only the array reference is assigned, so this view and the schema object share the
            // same XmlElement array.
            this._any = schemaObject.Any;
         }
         #endregion

         AfterUpdateFromServer();
      }

      public NetworkConnectionSection(string href, CloudClient client)
         : base(href, client)
      {
      }

      public NetworkConnectionSection()
      {
      }
#region properties
      private string _href;
      public string Href
      {
         get { return _href; }
         set
         {
            _href = value;
         }
      }

      private string _type;
      public string Type
      {
         get { return _type; }
         set
         {
            _type = value;
         }
      }

      private int? _primaryNetworkConnectionIndex;
      public int? PrimaryNetworkConnectionIndex
      {
         get { return _primaryNetworkConnectionIndex; }
         set
         {
            _primaryNetworkConnectionIndex = value;
         }
      }

      private NetworkConnection[] _networkConnection;
      public NetworkConnection[] NetworkConnection
      {
         get { return _networkConnection; }
         set
         {
            _networkConnection = value;
         }
      }

      private LinkCollection _link;
      public LinkCollection Link
      {
         get { return _link; }
         set
         {
            _link = value;
         }
      }

      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any
      {
         get { return _any; }
         set
         {
            _any = value;
         }
      }

      /// <summary>
      ///Represents the original href of the object in the cloud 
      /// </summary>
      string IOriginalHref.OriginalHref
      {
         get { return _originalHref; }
         set { _originalHref = value; }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType();
         
         #region Copy Properties
         {
            schemaObject.type = this.Type;
            // Required and Info belong to the inherited section state and are written back
            // together with this class's own fields.
            schemaObject.required = this.Required;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;
            // copy description
            if (this.Info != null)
            {
               schemaObject.Info = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Info.GetSchemaObject();
            }
            // Example: PrimaryNetworkConnectionIndex = 0 sends 0 with Specified true, while null
            // sets Specified false so no index is serialized.
            switch (this.PrimaryNetworkConnectionIndex.HasValue)
            {
               case true:
                  schemaObject.PrimaryNetworkConnectionIndex = this.PrimaryNetworkConnectionIndex.Value;
                  schemaObject.PrimaryNetworkConnectionIndexSpecified = true;
                  break;

               case false:
                  schemaObject.PrimaryNetworkConnectionIndexSpecified = false;
                  break;
            }
            if (this.NetworkConnection != null)
            {
               schemaObject.NetworkConnection = new EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType[this.NetworkConnection.Length];
               for (int i = 0; i < this.NetworkConnection.Length; i++)
               {
                  schemaObject.NetworkConnection[i] = (EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionType)this.NetworkConnection[i].GetSchemaObject();
               }
            }
            if (this.Link != null)
            {
               schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
               for (int i = 0; i < this.Link.Length; i++)
               {
                  schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
               }
            }
            schemaObject.Any = this.Any;
         }
         #endregion

         return schemaObject;
      }
#region Object Mapping Functions
      /// <summary>
      /// A failed GET is converted by ExceptionUtil and rethrown before population, so the object's
      /// fields are left as they were.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType schemaObject = null;
         try
         {
            //call cloud client rest method 
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType>(GetHref());
         }
         catch (Exception ex)
         {
            //convert web exception to CIS exceptions
            throw ExceptionUtil.ConvertException(ex, Client);
         }
         //call the internal populate function only when the service is successful
         PopulateFromSchemaObject(schemaObject, this.Client);
      }
#endregion
      /// <summary>
      /// Returns the href to be used to GET or DELETE the object on the cloud server. 
      /// If Href is defined on the object, then it is returned. Otherwise it uses the Originalhref
      /// to determine the href to be used.
      /// </summary>
      /// <returns>The href string.</returns>
      protected internal string GetHref()
      {
         // Example: with Href null and an original href set through IOriginalHref, the original
         // href is returned; with both null the result is null.
         if (Href != null)
         {
            return Href;
         }
         else
         {
            return ((IOriginalHref)this).OriginalHref;
         }
      }
      public EvteTo.VimAutomation.Cloud.Views.Task UpdateServerData_Task()
      {
         // The body is built from the current view state at call time, so property changes must be
         // made before this call.
         EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType)this.GetSchemaObject();

         // Receives the schema object before serialization, so changes it makes to schemaObject
         // are included in the PUT body.
         BeforeUpdateServerData(schemaObject);
         IRequestCallback requestCallback = new HttpEntityRequestCallback((object)schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.NetworkConnectionSectionType), Client.RestClient.MessageConverters);
         // The server replies to the PUT with a task, not the updated section, so the response is
         // read as TaskType.
         MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> responseExtractor = new MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(Client.RestClient.MessageConverters);

         EvteTo.VimAutomation.Cloud.Schema.TaskType resultObject;
         try
         {
            // The PUT goes to GetHref(), so a null Href is replaced by the original href here.
            resultObject = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(
               GetHref(), //relative (or absolute) URL
               Spring.Http.HttpMethod.PUT, //HTTP method
               requestCallback, //our request callback
               responseExtractor //our response extractor
            );
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }

         // Only the task is returned; this object is not refreshed from the server, so
         // UpdateViewData is needed to see the new state.
         Task task = new Task(resultObject, Client);
         return task;
      }
      public  void UpdateServerData()
      {
         // Blocks until the server task has ended; the synchronous counterpart of
         // UpdateServerData_Task.
         Task task = UpdateServerData_Task();
         task.Wait();
      }
   }
}
