/*
 * Client-side view of the admin extension resource. It rebuilds itself from a
 * VELLATROExtensionType fetched at its href and offers calls that create, register, list or fetch
 * the objects under it. Create and register calls convert a view to its schema type, POST it to a
 * URL built from the REST client's base address, Href and a fixed admin/extension path, and wrap
 * the server's reply in a new view. Get calls join a suffix onto Href and cast what Client.GetView
 * returns. Every remote call passes any exception through ExceptionUtil.ConvertException with the
 * client, so callers see the converted exception rather than the raw one.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class VELLATROExtension : Resource
   {
      /// <summary>
      /// Used when a server reply is already in hand. The view is filled at once, so it is usable
      /// without a separate UpdateViewData call.
      /// </summary>
      internal VELLATROExtension(VELLATROExtensionType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// The base class fills the shared resource fields first. AfterUpdateFromServer, in the other
      /// part of this class, then supplies a default Href when the reply carried none.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         VELLATROExtensionType schemaObject = (VELLATROExtensionType)schemaObjectData;

         AfterUpdateFromServer();
      }

      public VELLATROExtension(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VELLATROExtension()
      {
      }

      /// <summary>
      /// Builds the schema form sent back to the server. It copies type, href and extra attributes,
      /// and converts each extension and link element through that element's own GetSchemaObject. A
      /// null array is left null so the element is omitted, while an empty array gives an empty
      /// array. For example, a view with two links yields a LinkType[2] holding each link's
      /// converted form in the same order.
      /// </summary>
      internal override object GetSchemaObject()
      {
         VELLATROExtensionType schemaObject = new VELLATROExtensionType();

         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];

            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new LinkType[this.Link.Length];

            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Refreshes this instance in place. It GETs the object at GetHref() and repopulates every
      /// field from the reply, so values changed locally and not yet sent are replaced by the
      /// server's.
      /// </summary>
      public override void UpdateViewData()
      {
         VELLATROExtensionType viewSchemaObject;

         try
         {
            // A failed GET throws before PopulateFromSchemaObject runs, so the view keeps its
            // previous state.
            viewSchemaObject = Client.RestClient.GetForObject<VELLATROExtensionType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         PopulateFromSchemaObject(viewSchemaObject, Client);
      }
      /// <summary>
      /// The argument is only read, to make the POST body. The created network comes back as a new
      /// view built from the server's reply, which carries server-assigned values such as href and
      /// id. The passed-in object does not receive them.
      /// </summary>
      public virtual VELLATROExternalNetwork CreateExternalnet(VELLATROExternalNetwork vellaTroExternalNetwork)
      {
         VELLATROExternalNetworkType entity = CommonUtils.ConvertSingleObjectToSchemaObject<VELLATROExternalNetworkType>(vellaTroExternalNetwork);
         VELLATROExternalNetworkType responseEntity;
         // The URL comes from the REST client's base address rather than from Href alone, joined
         // with the admin extension path for external networks.
         string apiOperation = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/externalnets");

         try
         {
            responseEntity = Client.RestClient.PostForObject<VELLATROExternalNetworkType>(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         VELLATROExternalNetwork view = new VELLATROExternalNetwork(responseEntity, Client);

         return view;
      }
      /// <summary>
      /// Works like CreateExternalnet but against the network pool collection. It returns a new
      /// view from the server's reply and leaves the argument unchanged.
      /// </summary>
      public virtual VELLATRONetworkPool CreateNetworkPool(VELLATRONetworkPool vellaTroNetworkPool)
      {
         VELLATRONetworkPoolType entity = CommonUtils.ConvertSingleObjectToSchemaObject<VELLATRONetworkPoolType>(vellaTroNetworkPool);
         VELLATRONetworkPoolType responseEntity;
         string apiOperation = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/networkPools");

         try
         {
            responseEntity = Client.RestClient.PostForObject<VELLATRONetworkPoolType>(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         VELLATRONetworkPool view = new VELLATRONetworkPool(responseEntity, Client);

         return view;
      }
      /// <summary>
      /// Same POST-and-wrap pattern for provider VDCs. The returned view, not the argument,
      /// reflects what the server stored.
      /// </summary>
      public virtual VELLATROProviderVdc CreateProvidervdc(VELLATROProviderVdc vellaTroProviderVdc)
      {
         VELLATROProviderVdcType entity = CommonUtils.ConvertSingleObjectToSchemaObject<VELLATROProviderVdcType>(vellaTroProviderVdc);
         VELLATROProviderVdcType responseEntity;
         string apiOperation = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/providervdcs");

         try
         {
            responseEntity = Client.RestClient.PostForObject<VELLATROProviderVdcType>(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         VELLATROProviderVdc view = new VELLATROProviderVdc(responseEntity, Client);

         return view;
      }
      /// <summary>
      /// The id is passed through TrimUriUrnPrefix before it is appended, so the path ends in the
      /// trimmed id. The cast sits inside the try block, so a reply of another view type raises an
      /// InvalidCastException that is converted like any other failure.
      /// </summary>
      public virtual LicensingReport GetLicensingReport(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/licensing/report/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (LicensingReport)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Lists licensing reports from a fixed path under Href. The result is cast to
      /// LicensingReportList inside the try block, so a cast failure is converted as well.
      /// </summary>
      public virtual LicensingReportList GetLicensingReports()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/licensing/reports");
         
         try
         {
            return (LicensingReportList)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      public virtual OrganizationResourcePoolSet GetVdcResourcePools(string vdcId)
      {
         // Unlike the other getters that take an id, vdcId is not passed through TrimUriUrnPrefix,
         // so it is placed in the path exactly as given.
         string apiOperation = CommonUtils.BuildUrl(Href, "/vdc/" + vdcId + "/resourcePools");
         
         try
         {
            return (OrganizationResourcePoolSet)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Trims the id as GetLicensingReport does and returns the blocking task view found at that
      /// path.
      /// </summary>
      public virtual BlockingTask GetBlockingTask(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/blockingTask/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (BlockingTask)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns the reference list of blocking tasks as a References view, not as task views. Use
      /// GetBlockingTask to fetch each one.
      /// </summary>
      public virtual References GetBlockingTasks()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/blockingTasks");
         
         try
         {
            return (References)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// The id is trimmed before it is appended, and a reply of another type fails inside the try
      /// block, so the failure is converted.
      /// </summary>
      public virtual Datastore GetDatastore(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/datastore/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (Datastore)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns plain References for datastores. Individual datastores are fetched with
      /// GetDatastore.
      /// </summary>
      public virtual References GetDatastores()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/datastores");
         
         try
         {
            return (References)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns references only. Each external network is fetched with GetExternalnet, which trims
      /// its id the same way.
      /// </summary>
      public virtual VELLATROExternalNetworkReferences GetExternalNetworkReferences()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/externalNetworkReferences");
         
         try
         {
            return (VELLATROExternalNetworkReferences)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Fetches one external network by trimmed id. The resulting view can later be updated or
      /// deleted through its own Href.
      /// </summary>
      public virtual VELLATROExternalNetwork GetExternalnet(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/externalnet/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (VELLATROExternalNetwork)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns host references. GetHost fetches a full host view by id.
      /// </summary>
      public virtual VELLATROHostReferences GetHostReferences()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/hostReferences");
         
         try
         {
            return (VELLATROHostReferences)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Fetches one host by id, after passing the id through TrimUriUrnPrefix.
      /// </summary>
      public virtual Host GetHost(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/host/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (Host)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns network pool references, which can be fed to GetNetworkPool one by one.
      /// </summary>
      public virtual VELLATRONetworkPoolReferences GetNetworkPoolReferences()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/networkPoolReferences");
         
         try
         {
            return (VELLATRONetworkPoolReferences)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Fetches one network pool by trimmed id.
      /// </summary>
      public virtual VELLATRONetworkPool GetNetworkPool(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/networkPool/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (VELLATRONetworkPool)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns provider VDC references. GetProvidervdc fetches each one.
      /// </summary>
      public virtual VELLATROProviderVdcReferences GetProviderVdcReferences()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/providerVdcReferences");
         
         try
         {
            return (VELLATROProviderVdcReferences)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Fetches one provider VDC by trimmed id and casts the result inside the try block.
      /// </summary>
      public virtual VELLATROProviderVdc GetProvidervdc(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/providervdc/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (VELLATROProviderVdc)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Reads the system settings view from a fixed path under Href.
      /// </summary>
      public virtual SystemSettings GetSettings()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/settings");
         
         try
         {
            return (SystemSettings)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Reads the settings view at the uberAdminSettings path under Href.
      /// </summary>
      public virtual UberAdminSettings GetUberAdminSettings()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/uberAdminSettings");
         
         try
         {
            return (UberAdminSettings)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Returns references to registered vim servers. GetVimServer fetches each one.
      /// </summary>
      public virtual VELLATROVimServerReferences GetVimServerReferences()
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/vimServerReferences");
         
         try
         {
            return (VELLATROVimServerReferences)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Fetches one vim server by trimmed id.
      /// </summary>
      public virtual VimServer GetVimServer(string id)
      {
         string apiOperation = CommonUtils.BuildUrl(Href, "/vimServer/" + CommonUtils.TrimUriUrnPrefix(id));
         
         try
         {
            return (VimServer)Client.GetView(apiOperation);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }
      }
      /// <summary>
      /// Builds the request body from two separate views, converting each one to its schema type on
      /// its own. It then posts to the same action URL as the other overload and wraps the reply in
      /// a new RegisterVimServerParams view.
      /// </summary>
      public virtual RegisterVimServerParams Registervimserver(ShieldManager shieldManager, VimServer vimServer)
      {
         RegisterVimServerParamsType entity = new RegisterVimServerParamsType();
         entity.ShieldManager = CommonUtils.ConvertSingleObjectToSchemaObject<ShieldManagerType>(shieldManager);
         entity.VimServer = CommonUtils.ConvertSingleObjectToSchemaObject<VimServerType>(vimServer);
         RegisterVimServerParamsType responseEntity;
         string apiOperation = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/action/registervimserver");

         try
         {
            responseEntity = Client.RestClient.PostForObject<RegisterVimServerParamsType>(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         RegisterVimServerParams view = new RegisterVimServerParams(responseEntity, Client);

         return view;
      }

      /// <summary>
      /// Takes an already assembled parameters view and converts it as a whole. Apart from how the
      /// body is built, it behaves exactly like the two-argument overload.
      /// </summary>
      public virtual RegisterVimServerParams Registervimserver(RegisterVimServerParams registerVimServerParams)
      {
         RegisterVimServerParamsType entity = CommonUtils.ConvertSingleObjectToSchemaObject<RegisterVimServerParamsType>(registerVimServerParams);
         RegisterVimServerParamsType responseEntity;
         string apiOperation = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/action/registervimserver");

         try
         {
            responseEntity = Client.RestClient.PostForObject<RegisterVimServerParamsType>(apiOperation, entity);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, Client);
         }

         RegisterVimServerParams view = new RegisterVimServerParams(responseEntity, Client);

         return view;
      }
   }
}
