#region

using System;
using System.Collections.Generic;
using Spring.Http;
using Spring.Http.Client;
using Spring.Http.Client.Interceptor;

#endregion

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// An interceptor for adding the authentication header to all REST calls.
    /// </summary>
	internal class AuthenticationRequestFactoryInterceptor : IClientHttpRequestFactoryInterceptor
	{
        #region Fields

        private readonly String _authenticationHeader;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct the interceptor instance for a given authentication header.
        /// </summary>
        /// <param name="authenticationHeader">Authentication header for all the rest calls.</param>
        internal AuthenticationRequestFactoryInterceptor(String authenticationHeader)
        {
            _authenticationHeader = authenticationHeader;
        }

        #endregion

        #region IClientHttpRequestFactoryInterceptor Members

        /// <summary>
        /// Runs for every request the template creates, so the key and Accept header never need to
        /// be set per call.
        /// </summary>
        public IClientHttpRequest Create(IClientHttpRequestFactoryCreation creation)
        {
            var request = creation.Create();
            
            request.Headers.Add(CloudClient.AUTHORIZATION_HEADER, _authenticationHeader);

            var contentTypeParams = new Dictionary<String, String>();
            contentTypeParams.Add(CloudClient.CONTENT_TYPE_VERSION_PARAM, CloudClient.SUPPORTED_API_VERSION);

            // Replaces any Accept header set earlier, so callers cannot ask for other media types
            // through this template.
            request.Headers.Accept = new[] { new MediaType("application", "*+xml", contentTypeParams) }; //accept all xml formats
            
            return request;
        }

        #endregion
    }
}
