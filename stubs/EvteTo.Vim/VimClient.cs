// Stand-in for the EvteTo.Vim client library: the client, written from its callers in this project; it talks to an in-process server stand-in (Server/).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using EvteTo.Vim.Server;

namespace EvteTo.Vim
{
   /// <summary>Connection to one Vim server: session, service content and view access.</summary>
   public class VimClient
   {
      internal const string SessionCookieName = "evteto_soap_session";

      private ServiceContent _serviceContent;

      public VimClient()
      {
         VimService = new VimService();
      }

      /// <summary>The URL the caller connected with; the calls go to VimService.Url (the server's endpoint once connected).</summary>
      public string ServiceUrl
      {
         get { return _serverUrl ?? VimService.Url; }
         set { _serverUrl = null; VimService.Url = value; }
      }

      public VimService VimService { get; private set; }

      public EventHandler<CertificateErrorEventArg> CertificateError { get; set; }

      public ServiceContent ServiceContent
      {
         get { return _serviceContent; }
      }

      public ViewService ViewService { get; private set; }

      public PropertyCollector PropertyCollector
      {
         get { return new PropertyCollector(this, _serviceContent.PropertyCollector); }
      }

      internal VimServer Server { get; private set; }

      /// <summary>
      /// The session named by the session cookie the client holds for its URL. A cookie set for the server's own name
      /// (as the caller connected) holds for its endpoint URL too, and is copied there.
      /// </summary>
      internal string SessionKey
      {
         get
         {
            if (VimService.CookieContainer == null || string.IsNullOrEmpty(VimService.Url)) return null;
            var key = CookieAt(VimService.Url);
            if (key == null && _serverUrl != null && (key = CookieAt(_serverUrl)) != null) AddCookie(VimService.Url, key);
            return key;
         }
      }

      private string CookieAt(string url)
      {
         foreach (Cookie c in VimService.CookieContainer.GetCookies(new Uri(url)))
         {
            if (c.Name.Equals(SessionCookieName, StringComparison.OrdinalIgnoreCase)) return c.Value.Trim('"');
         }
         return null;
      }

      private void AddCookie(string url, string key)
      {
         VimService.CookieContainer.Add(new Cookie(SessionCookieName, "\"" + key + "\"", "/", new Uri(url).Host));
      }

      /// <summary>The URL the caller connected with, before it was turned into the server's endpoint URL.</summary>
      private string _serverUrl;

      /// <summary>The service classes calls go through (for call logging).</summary>
      public static Type[] GetSupportedVimServiceTypes()
      {
         return new[] { typeof(VimService) };
      }

      /// <summary>
      /// Binds to the server stand-in named by the host of ServiceUrl and reads its service content. The server's loopback
      /// endpoint (started on first use, at the URL's port when it is free and not privileged) becomes the URL the calls
      /// go to (VimService.Url, "http://127.0.0.1:port/sdk"); connecting with that URL binds to the same server.
      /// </summary>
      public ServiceContent Connect()
      {
         if (string.IsNullOrEmpty(ServiceUrl)) throw new WebException("No service URL.", WebExceptionStatus.NameResolutionFailure);
         Uri uri;
         if (!Uri.TryCreate(ServiceUrl, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
         {
            throw new WebException("Invalid URI: " + ServiceUrl, WebExceptionStatus.NameResolutionFailure);
         }
         if (VimService.CookieContainer == null) VimService.CookieContainer = new CookieContainer();
         Server = SoapEndpoint.ServerAt(uri);
         if (Server == null)
         {
            Server = VimServer.Get(uri.Host);
            var given = ServiceUrl;
            VimService.Url = Server.EndpointUrl(uri.Port);
            _serverUrl = given;
         }
         _serviceContent = Server.RetrieveServiceContent();
         ViewService = new ViewService(this);
         return _serviceContent;
      }


      /// <summary>Logs in; the session key comes back as the session cookie.</summary>
      public UserSession Login(string username, string password)
      {
         var sessionManager = new SessionManager(this, _serviceContent.SessionManager);
         return sessionManager.Login(username, password, null);
      }

      internal void SetSessionCookie(string key)
      {
         AddCookie(VimService.Url, key);
         if (_serverUrl != null) AddCookie(_serverUrl, key);
      }

      public void Logout()
      {
         var sessionManager = new SessionManager(this, _serviceContent.SessionManager);
         sessionManager.Logout();
      }

      public ViewBase GetView(ManagedObjectReference moRef, string[] properties)
      {
         var content = Server.RetrieveOne(SessionKey, moRef, properties);
         var view = (ViewBase)Activator.CreateInstance(ViewBase.GetViewType(content.Obj.Type), this, content.Obj);
         view.SetViewData(content, properties);
         return view;
      }

      public List<ViewBase> GetViews(ManagedObjectReference[] moRefs, string[] properties)
      {
         var result = new List<ViewBase>();
         foreach (var moRef in moRefs)
         {
            try { result.Add(GetView(moRef, properties)); }
            catch (VimException e) { if (!(e.MethodFault is ManagedObjectNotFound)) throw; }
         }
         return result;
      }

      public List<ViewBase> GetViews(List<ManagedObjectReference> moRefs, string[] properties)
      {
         return GetViews(moRefs.ToArray(), properties);
      }

      /// <summary>Makes views of retrieved object contents.</summary>
      public List<ViewBase> GetViews(ObjectContent[] objectContents, string[] properties)
      {
         var result = new List<ViewBase>();
         if (objectContents == null) return result;
         foreach (var oc in objectContents)
         {
            var view = (ViewBase)Activator.CreateInstance(ViewBase.GetViewType(oc.Obj.Type), this, oc.Obj);
            view.SetViewData(oc, properties);
            result.Add(view);
         }
         return result;
      }

      /// <summary>Finds the entities of a view type under beginEntity (root folder when null) whose properties match the filter (regular expressions).</summary>
      public List<EntityViewBase> FindEntityViews(Type viewType, ManagedObjectReference beginEntity, NameValueCollection filter, string[] properties)
      {
         var refs = Server.FindEntities(SessionKey, viewType, beginEntity ?? _serviceContent.RootFolder, filter);
         var result = new List<EntityViewBase>();
         foreach (var moRef in refs)
         {
            result.Add((EntityViewBase)GetView(moRef, properties));
         }
         return result;
      }

   }

   /// <summary>The service endpoint settings the client keeps (URL, cookies, timeout).</summary>
   public class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol
   {
      public VimService() { CookieContainer = new CookieContainer(); Timeout = 100000; }
   }

   /// <summary>Creates container views over the inventory.</summary>
   public class ViewService
   {
      private readonly VimClient _client;

      internal ViewService(VimClient client) { _client = client; }

      public ManagedObjectReference RootFolder { get { return _client.ServiceContent.RootFolder; } }

      public ContainerView CreateContainerView(ManagedObjectReference container, string[] type, bool recursive)
      {
         var moRef = _client.Server.Call(_client.SessionKey, s => s.CreateContainerView(container, type, recursive));
         var view = new ContainerView(_client, moRef);
         view.UpdateViewData();
         return view;
      }
   }
}
