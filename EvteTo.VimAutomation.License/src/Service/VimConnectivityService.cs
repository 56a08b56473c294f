/*
 * Builds a SOAP client that reuses an existing session by sending its cookie, rather than logging
 * in again. The constructor only stores the URL, session id and connection id, and nothing is sent
 * over the network until VimWebService or VimWebServiceContent is first read. Either getter then
 * runs GetVimService50, which fills both cached fields at once.
 */
using System;
using System.Net;
using InternalVimApi_51;
using ServiceContent = InternalVimApi_51.ServiceContent;
using ManagedObjectReference = InternalVimApi_51.ManagedObjectReference;

namespace EvteTo.VimAutomation.License.Service
{
   public class VimConnectivityService
   {
      private const string SESSION_COOKIE_NAME = "evteto_soap_session";
      private const int TIMEOUT = 30000; // 30 seconds

      private const string SERVICE_INSTANCE_MOREF_TYPE = "ServiceInstance";
      private const string SERVICE_INSTANCE_MOREF_VALUE = "ServiceInstance";

      private string _serverUrl;
      private string _soapSessionId;
      private string _connectionId;

      private ServiceContent _serviceContent;
      private InternalvimService _vimWebService;

      /// <summary>
      /// serverUrl must be an absolute URI and soapSessionId must be non-null, because
      /// GetVimService50 passes the first to new Uri and calls Trim on the second.
      /// </summary>
      public VimConnectivityService(string serverUrl, string soapSessionId, string connectionId)
      {
         _serverUrl = serverUrl;
         _soapSessionId = soapSessionId;
         _connectionId = connectionId;
      }

      /// <summary>
      /// Returns the current VimWebService.
      /// </summary>
      public InternalvimService VimWebService
      {
         get
         {
            if (_vimWebService == null)
            {
               GetVimService50();
            }

            return _vimWebService;
         }
      }

      /// <summary>
      /// Returns the current VimWebService's ServiceContent.
      /// </summary>
      public ServiceContent VimWebServiceContent
      {
         get
         {
            // A rerun here also replaces the cached web service, not only the content.
            if (_serviceContent == null)
            {
               GetVimService50();
            }

            return _serviceContent;
         }
      }

      public string ConnectionId
      {
         get { return _connectionId; }
      }

      /// <summary>
      /// Create the Vim web service.
      /// </summary>
      private void GetVimService50()
      {
         _vimWebService = new InternalvimService();
         _vimWebService.Timeout = TIMEOUT;
         _vimWebService.Url = _serverUrl;
         _vimWebService.CookieContainer = new CookieContainer();
         // Quotes already around the session id are stripped and one pair is added, so both abc
         // and "abc" become "abc". The cookie is scoped to the server host and path "/".
         string cookie = "\"" + _soapSessionId.Trim(new char[] {'"'}) + "\"";
         // Add the existing session cookie.
         _vimWebService.CookieContainer.Add(new Cookie(SESSION_COOKIE_NAME,
                                                       cookie, "/",
                                                       new Uri(_serverUrl).Host));

         // The fixed ServiceInstance reference is the entry point for RetrieveServiceContent, and
         // the result is cached in _serviceContent.
         ManagedObjectReference morefServiceInstance = new ManagedObjectReference();
         morefServiceInstance.type = SERVICE_INSTANCE_MOREF_TYPE;
         morefServiceInstance.Value = SERVICE_INSTANCE_MOREF_VALUE;
         _serviceContent = _vimWebService.RetrieveServiceContent(morefServiceInstance);
      }
   }
}
