using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Root server entity offering typed lookups by id, record queries, session creation and admin
   /// access.
   /// </summary>
   public class CloudServer : Entity
   {

      public QueryResultRecords Query(QueryType type)
      {
         return Query(type, null, null, null, null, null, null, null, null);
      }

      /// <summary>
      /// Only parameters with values are added to the query string, and type is always sent. For
      /// example, type Vm with pageSize 25 gives "query?type=vm&amp;pageSize=25".
      /// </summary>
      public QueryResultRecords Query(QueryType type,
                                      string format,
                                      string[] fields,
                                      string filter,
                                      string sortAscBy = null,
                                      string sortDescBy = null,
                                      int? page = null,
                                      int? pageSize = null,
                                      int? offset = null)
      {
         var uriString = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, "query");

         var urlParams = new Dictionary<string, string>();
         // The server expects the enum name with its first letter lowercased, as in "adminVApp".
         urlParams["type"] = CommonUtils.LowercaseFirst(type.ToString());
         if (!string.IsNullOrEmpty(format))
         {
            urlParams["format"] = format;
         }
        
         if (fields != null)
         {
            // Fields are joined with commas; an empty array still sends "fields=" with no value.
            urlParams["fields"] = string.Join(",", fields);
         }
         if (!string.IsNullOrEmpty(filter))
         {
            urlParams["filter"] = filter;
         }
         if (!string.IsNullOrEmpty(sortAscBy))
         {
            urlParams["sortAsc"] = sortAscBy;
         }
         if (!string.IsNullOrEmpty(sortDescBy))
         {
            urlParams["sortDesc"] = sortDescBy;
         }
         if (page != null)
         {
            urlParams["page"] = page.ToString();
         }
         if (pageSize != null)
         {
            urlParams["pageSize"] = pageSize.ToString();
         }
         if (offset != null)
         {
            urlParams["offset"] = offset.ToString();
         }

         // Values are inserted exactly as given, with no URL escaping, so filters containing '&',
         // '=' or spaces need to be encoded by the caller.
         uriString = String.Format("{0}?{1}", uriString, FormatQueryParameters(urlParams));
         return (QueryResultRecords)Client.GetView(uriString);
      }

      /// <summary>
      /// Produces key=value pairs joined by '&amp;', in dictionary enumeration order.
      /// </summary>
      private static string FormatQueryParameters(Dictionary<string, string> parameters)
      {
         var args = new List<string>();
         foreach (var key in parameters.Keys)
         {
            args.Add(String.Format("{0}={1}", key, parameters[key]));
         }
         var result = string.Join("&", args.ToArray());
         return result;
      }

      /// <summary>
      /// <p>a generic method of getting an entity object by Id</p>
      /// <p>It is able to retrieve any entity objects. However if you want to have a more strongly
      /// typed object then it is recommended using the appropriate method.</p>
      /// </summary>
      /// <exception cref="CloudException">if server is not found or if id is not a valid entity id</exception>
      /// <param name="id">the id of the entity in the server</param>
      /// <returns>Entity object</returns>
      public virtual Entity GetEntity(String id)
      {
         // Any failure, including a cast to Entity that does not fit, comes out as a
         // CloudException.
         try
         {
            // The id is appended unchanged, unlike the typed getters, which strip the URN prefix
            // first.
            return (Entity) Client.GetView(CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, "entity/" + id));
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      ///<summary>
      /// Constructor
      ///</summary>
      ///<param name="schemaObject">the underlying schema object</param>
      ///<param name="client">the client used to make all requests</param>
      internal CloudServer(EntityType schemaObject, CloudClient client) : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// The cast result is not used; this override only adds the AfterUpdateFromServer call after
      /// the base population.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var obj = (EntityType)schemaObjectData;
         AfterUpdateFromServer();
      }

      ///<summary>
      /// Constructor
      ///</summary>
      ///<param name="href">the href to retrieve from</param>
      ///<param name="client">the client to retrieve with</param>
      /// <exception cref="CloudException">Error with parameter href or client!</exception>
      public CloudServer(string href, CloudClient client)
          : base(href, client)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      public CloudServer() : base()
      {
      }
       
      /// <summary>
      /// Base path from which the meta URIs for the typed getters are derived; overrides shift
      /// every lookup that uses it.
      /// </summary>
      protected internal virtual String GetRetrievalMetaUri()
      {
         return "/";
      }

      /// <summary>
      /// Create a REST API session with the server.
      /// </summary>
      /// <returns>result of session operation</returns>
      /// <exception cref="CloudException">on error</exception>
      public virtual Session CreateSession()
      {
         // Creating a session posts no body; the credentials have to be carried by the client's
         // request setup.
         object requestData = null;
         SessionType session;
         var requestUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/sessions");
         try
         {
            session = Client.RestClient.PostForObject<SessionType>(requestUri, requestData);
         }
         catch (Exception e)
         {

            throw ExceptionUtil.ConvertException(e, Client);
         }

         var result = new Session(session, Client);
         return result;
      }

      /// <summary>
      /// Gets the admin object associated with the server.  This will provide a way to access
      /// the provider view of the server.
      /// </summary>
      /// <exception cref="CloudException">this server is not valid or on error</exception>
      /// <returns>the admin</returns>  
      public virtual VCloud GetAdmin()
      {
         // Each typed getter follows the same three steps: build a path under Href, let
         // ComposeOperationHref choose the final operation href using the meta path and the
         // template, then make it absolute against the base address.
         var uri = CommonUtils.BuildUrl(Href, "admin/");
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "admin/"), "/admin/");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (VCloud)Client.GetView(uri);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }

      /// <summary>
      /// Gets a catalog item object in the locaion specified by the id.
      /// </summary>
      public virtual CatalogItem GetCatalogItem(String id)
      {
         // The URN prefix is stripped so that both a full URN and a bare id end up as the same URL
         // segment.
         var uri = CommonUtils.BuildUrl(Href, "catalogItem/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "catalogItem/{id}"), "/catalogItem/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (CatalogItem)Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets a catalog object for a specified catalog in the server by id.
      /// </summary>
      /// <exception cref="CloudException">if server is not found or if id is not a valid catalog id</exception>
      /// <param name="id">the id of the catalog in the server</param>
      /// <returns>Catalog object</returns>
      public virtual Catalog GetCatalog(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "catalog/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "catalog/{id}"), "/catalog/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (Catalog)Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets a media object in the locaion specified by id
      /// </summary>
      public virtual Media GetMedia(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "media/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "media/{id}"), "/media/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (Media)Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets an organization network object in the locaion specified by the id.
      /// </summary>
      public virtual OrgNetwork GetNetwork(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "network/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "network/{id}"), "/network/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (OrgNetwork)Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets the organizations available for the user to preform actions in.
      /// </summary>
      /// <exception cref="CloudException">if server is not found</exception>
      /// <returns>the list of organizations</returns>
      public virtual OrgList GetOrg()
      {
         var uri = CommonUtils.BuildUrl(Href, "org");
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "org"), "/org");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (OrgList) Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets an organization object for a specified organization in the server by id.
      /// </summary>
      /// <exception cref="CloudException">if server is not found or if id is not a valid organization id</exception>
      /// <param name="id">the id of the organization in the server</param>
      /// <returns>Organization object</returns>
      public virtual Org GetOrg(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "org/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "org/{id}"), "/org/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (Org) Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }
      /// <summary>
      /// Get the current session
      /// </summary>
      /// <returns>the current session</returns>
      public virtual Session GetSession()
      {
         var uri = CommonUtils.BuildUrl(Href, "session");
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "session"), "/session");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (Session) Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets a task object in the locaion specified by the id
      /// </summary>
      public virtual Task GetTask(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "task/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "task/{id}"), "/task/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (Task)Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets a task list object in the locaion specified by the id
      /// </summary>
      public virtual TasksList GetTasksList(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "tasksList/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "tasksList/{id}"), "/tasksList/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (TasksList) Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets a handle to a vAppTemplate. The post condition is that properties such as name href, type etc.
      /// are retrieved.
      /// </summary>
      /// <exception cref="CloudException">If the href is null or we are unable to retrieve it</exception>
      /// <param name="href">the href to populate the vApp template from</param>      
      /// <returns>A handle constructed by querying the server, based on the resource type.</returns>
      public virtual VAppTemplate GetVAppTemplate(string href)
      {
         // The href is passed as given, with no composition and no prefix trimming.
         try
         {
            return (VAppTemplate) Client.GetView(href);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }
      /// <summary>
      /// Gets a handle to a vApp. The post condition is that properties such as name href, type etc.
      /// are retrieved.
      /// </summary>
      /// <exception cref="CloudException">If the href is null or we are unable to retrieve it</exception>
      /// <param name="href">the ResourceEntityType href to populate the vapp from</param>      
      /// <returns>A handle constructed by querying the server, based on the resource type.</returns>
      public virtual AbstractVApp GetVApp(string href)
      {
         try
         {
            return (AbstractVApp)Client.GetView(href);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }

      /// <summary>
      /// Gets a virtual datacenter object in the locaion specified by the id
      /// </summary>
      public virtual Vdc GetVdc(String id)
      {
         var uri = CommonUtils.BuildUrl(Href, "vdc/" + CommonUtils.TrimUriUrnPrefix(id));
         uri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, uri, CommonUtils.BuildUrl(GetRetrievalMetaUri(), "vdc/{id}"), "/vdc/{id}");
         uri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, uri);
         try
         {
            return (Vdc)Client.GetView(uri);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, Client);
         }
      }
   }
}
