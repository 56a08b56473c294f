#region

using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Spring.Http;
using MediaType = Spring.Http.MediaType;
using Spring.Http.Client.Interceptor;
using Spring.Http.Converters;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Views.Resources;
using EvteTo.VimAutomation.Cloud.Views.Util;

#endregion

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// This class encapsulates a connection to a Cloud Director server.
    /// </summary>
    public class CloudClient
    {
        /// <summary>
        /// The server returns the session key in this response header, and every authenticated
        /// request must send it back under the same name.
        /// </summary>
        internal const String AUTHORIZATION_HEADER = "x-vcloud-authorization";
        
        internal const String CONTENT_TYPE_VERSION_PARAM = "version";

        internal const String SUPPORTED_VERSIONS_URL = "versions";

        private const String CURRENT_SESSION_URL = "session";

        /// <summary>
        /// Used both to pick the login URL from the versions list and as the version parameter of
        /// the accepted XML media type, so both always agree.
        /// </summary>
        internal const String SUPPORTED_API_VERSION = "1.5";

        #region Fields

        private String _serverUrl;

        private Boolean _isConnected;

        private RestTemplate _restClient;

        private String _sessionKey;

        private Session _session;

        private CloudXmlSerializableHttpMessageConverter _xmlSerializableHttpMessageConverter;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the client is currently connected or not.
        /// </summary>
        public Boolean IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// Gets the REST client for the current connection. <c>null</c> if not connected.
        /// </summary>
        public RestTemplate RestClient
        {
            get { return _restClient; }
        }

        /// <summary>
        /// Gets the session key of the client's current connection. <c>null</c> if not connected.
        /// </summary>
        public String SessionKey
        {
            get { return _sessionKey; }
        }

        /// <summary>
        /// Gets the session of the client's current connection. <c>null</c> if not connected.
        /// </summary>
        public Session Session
        {
            get { return _session; }
        }

        /// <summary>
        /// Created lazily on first use and reused afterwards, so every RestTemplate built by this
        /// client shares the same converter instance.
        /// </summary>
        internal CloudXmlSerializableHttpMessageConverter XmlSerializableHttpMessageConverter
        {
            get
            {
                if (_xmlSerializableHttpMessageConverter == null)
                {
                    _xmlSerializableHttpMessageConverter = CreateXmlSerializableHttpMessageConverter();
                }

                return _xmlSerializableHttpMessageConverter;
            }
        }

        #endregion

        /// <summary>
        /// Sets the client's current connection with the specified url using the specified credentials.
        /// </summary>
        /// <param name="serverUrl">The url of the Cloud Director server.</param>
        /// <param name="organization">The organization used for logging in to the server.</param>
        /// <param name="username">The user name used for logging in to the server.</param>
        /// <param name="password">The password used for logging in to the server.</param>
        public Session Connect(String serverUrl, String organization, String username, String password)
        {
            _serverUrl = serverUrl;

            // The template is built before the login URL is resolved because GetLoginUrl queries
            // the versions list through it.
            _restClient = CreateRestTemplate(serverUrl);

            // Falls back to "sessions" when the server lists no entry for this API version.
            var loginUrl = GetLoginUrl(SUPPORTED_API_VERSION);

             var base64 = GetBase64Credentials(organization, username, password);

            var entity = new HttpEntity();
            // Basic authentication carries the organization inside the user part, e.g.
            // "user@org:pass" encoded as Base64.
            entity.Headers.Add("Authorization", "Basic " + base64);

            HttpResponseMessage<SessionType> response;

             Session session = null;

            try
            {
                response = _restClient.PostForMessage<SessionType>(loginUrl, entity);
            }
            catch (Exception ex)
            {
                // Dropping the template on failure leaves RestClient null, matching the documented
                // state when not connected.
                _restClient = null;

                throw ExceptionUtil.ConvertException(ex, this);
            }

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // The key must be read before the interceptor is added, since the interceptor
                // copies it and attaches it to every later request.
                _sessionKey = response.Headers[AUTHORIZATION_HEADER];

                _restClient.RequestInterceptors.Add(new AuthenticationRequestFactoryInterceptor(_sessionKey));

                session = new Session(response.Body, this);
                // The session is only stored after the key and interceptor are set, so a published
                // Session always belongs to a usable connection.
                _session = session;

                _isConnected = true;
            }
            else
            {
                _restClient = null;
                _sessionKey = null;
                _session = null;

                throw new CloudException(String.Format(Strings.Views_CloudClient_Connect_ConnectionFailed, _serverUrl,
                                                       response.StatusCode, response.StatusDescription));
            }

            return session;
        }

        /// <summary>
        /// Sets the client's current connection with the specified url using the specified session key.
        /// </summary>
        /// <param name="serverUrl">The url of the Cloud Director server.</param>
        /// <param name="sessionKey">The session key identification.</param>
        public Session Connect(String serverUrl, String sessionKey)
        {
            // No login request is made here; the key is only checked by fetching the current
            // session with it.
            _serverUrl = serverUrl;
            _sessionKey = sessionKey;
            _restClient = CreateRestTemplate(serverUrl);

            // The interceptor is added before the session fetch so that this first request already
            // carries the key.
            _restClient.RequestInterceptors.Add(new AuthenticationRequestFactoryInterceptor(sessionKey));

            Session result = null;

            try
            {
                result = (Session) GetView(new Uri(new Uri(_serverUrl), CURRENT_SESSION_URL));
            }
            catch (Exception ex)
            {
                _restClient = null;
                _sessionKey = null;
                _session = null;

                throw ExceptionUtil.ConvertException(ex, this);
            }

            // A successful session fetch marks the client as connected, so Disconnect ends the
            // server session for a connection made with a session key too.
            _session = result;

            _isConnected = true;

            return result;
        }

        #region view operations

        #region generic methods

        /// <summary>
        /// Retrieves the View Object at the given href. 
        /// </summary>
        /// <typeparam name="T">Type of the View expected to be retrieved from the href.</typeparam>
        /// <param name="href">The href of the View to retrieve.</param>
        /// <returns>The View Object populated with the entire View data.</returns>
        /// <exception cref="OperationFailedException">Thrown when there is an error getting the View Object.</exception>
        public T GetView<T>(String href) where T : Resource
        {
            // Throws InvalidCastException when the returned view is not a T.
            T result = (T) GetView(href);

            return result;
        }

        /// <summary>
        /// Retrieves the View Object for the specified href. 
        /// </summary>
        /// <param name="href">The href of the View to retrieve.</param>
        /// <returns>The View Object populated with the entire View data.</returns>
        /// <exception cref="OperationFailedException">Thrown when there is an error getting the View Object.</exception>
        public SchemaConvertable GetView(String href)
        {
            Uri uri = null;

            // Only absolute http or https addresses are accepted; relative paths and other schemes
            // end in the same invalid-href error.
            if (Uri.IsWellFormedUriString(href, UriKind.Absolute))
            {
                uri = new Uri(href);
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                {
                    uri = null;
                }
            }

            if (uri == null)
            {
                throw new CloudException(String.Format(Strings.Views_CloudClient_GetView_InvalidHref, href));
            }

            var result = GetView(uri);

            return result;
        }

        /// <summary>
        /// Gets the view of the resource with the specified id.
        /// </summary>
        /// <param name="id">The uuid of the resource or its entity URL.</param>
        /// <param name="viewType">The type of the view to retrieve.</param>
        /// <returns>The view of the specified type.</returns>
        public SchemaConvertable GetView(String id, Type viewType)
        {
            if (String.IsNullOrEmpty(id))
            {
                // Empty strings are rejected too, with the same exception type as null.
                throw new ArgumentNullException("id");
            }

            var entity = GetViewEntityById(id);

            Link viewLink;
            if (viewType != null)
            {
                viewLink = EntityUtils.ResolveLinkByViewType(entity, viewType);
            }
            else
            {
                //if the expected view type is unknown then get the default view - the most detailed one for the current user rights
                viewLink = EntityUtils.ResolveLinkByCloudApiType(entity, null);
            }

            var result = GetView(new Uri(viewLink.Href));

            return result;
        }

        /// <summary>
        /// Gets the view of the resource with the specified id.
        /// </summary>
        /// <param name="id">The uuid of the resource or its entity URL.</param>
        /// <param name="viewLevel">The level of the view to retrieve.</param>
        /// <returns>The view of the specified level.</returns>
        public SchemaConvertable GetView(String id, CIViewLevel? viewLevel)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            var entity = GetViewEntityById(id);

            var viewLink = EntityUtils.ResolveLinkByCloudApiType(entity, viewLevel);

            var uri = new Uri(viewLink.Href);

            var result = GetView(uri);

            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Retrieves the View Object for the specified absolute uri value. 
        /// </summary>
        /// <param name="href">The URI of the View to retrieve.</param>
        /// <returns>The View Object populated with the entire View data.</returns>
        /// <exception cref="OperationFailedException">Thrown when there is an error getting the View Object.</exception>
        private SchemaConvertable GetView(Uri href)
        {
            SchemaConvertable result;

            Object schemaObject;

            try
            {
                // Requesting Object lets the XML converter produce whatever schema type the
                // response holds; the view type is picked from it afterwards.
                schemaObject = RestClient.GetForObject<Object>(href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this);
            }

            // Returns null when the body was empty, in which case no original href is recorded.
            result = SchemaConvertable.ConvertFromSchemaObject<SchemaConvertable>(schemaObject, this);

            var originalHref = result as IOriginalHref;
            if (originalHref != null)
            {
                // Records the exact address used, so the view can be fetched again even when the
                // server omits its own href.
                originalHref.OriginalHref = href.AbsoluteUri;
            }

            return result;
        }

        /// <summary>
        /// Gets the view entity with the specified id.
        /// </summary>
        /// <param name="id">The uuid of the entity or its url.</param>
        /// <returns>The entity.</returns>
        private Entity GetViewEntityById(String id)
        {
            // A new CloudServer is created per call and holds no state across lookups.
            var cloudClient = new CloudServer(_serverUrl, this);

            Entity result;

            try
            {
                result = cloudClient.GetEntity(id);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this);
            }

            if (result == null)
            {
                // A lookup that returns nothing is reported as not found rather than as a null
                // entity.
                throw new EntityNotFoundException(id, null);
            }

            return result;
        }

        /// <summary>
        /// Sets the client's connection to null and disconnects the rest client from cloud.
        /// </summary>
        public void Disconnect()
        {
            if (_isConnected)
            {
                // Ends the server session before the local flag is cleared; if the delete throws,
                // IsConnected stays true.
                _restClient.Delete(CURRENT_SESSION_URL);

                _isConnected = false;
            }
        }

        private static String GetBase64Credentials(String organization, String username, String password)
        {
            // Format is user@organization:password; a colon in the user name would shift where the
            // server splits it.
            var credentials = String.Format("{0}@{1}:{2}", username, organization, password);

            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
            return base64;
        }

        private String GetLoginUrl(String version)
        {
            var loginUrl = "sessions";

            var supportedVersions = _restClient.GetForObject<SupportedVersionsType>(SUPPORTED_VERSIONS_URL);

            if (supportedVersions != null)
            {
                foreach (var i in supportedVersions.VersionInfo)
                {
                    // Exact string match, so "1.5" will not match "1.50"; the first match wins.
                    if (i.Version.Equals(version))
                    {
                        loginUrl = i.LoginUrl;
                        break;
                    }
                }
            }

            return loginUrl;
        }

        private static CloudXmlSerializableHttpMessageConverter CreateXmlSerializableHttpMessageConverter()
        {
            var contentTypeParams = new Dictionary<String, String>();
            contentTypeParams.Add(CONTENT_TYPE_VERSION_PARAM, SUPPORTED_API_VERSION);

            return new CloudXmlSerializableHttpMessageConverter(
                new MediaType[] { new MediaType("application", "*+xml", contentTypeParams) });
        }

        #endregion

        /// <summary>
        /// Converter order matters: the XML converter is tried first for "*+xml" bodies, the
        /// content stream converter handles the rest.
        /// </summary>
        private RestTemplate CreateRestTemplate(String serverUri)
        {
            var result = new RestTemplate(serverUri)
            {
                RequestFactory = new Util.CustomWebClientHttpRequestFactory(),
                MessageConverters = {XmlSerializableHttpMessageConverter, new ContentStreamHttpMessageConverter()}
            };

            return result;
        }
        #endregion
    }
}
