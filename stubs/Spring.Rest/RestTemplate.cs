// Replacement of the Spring.NET REST client's Spring.Rest.Client types, written from its callers in this project (no published source of that library read).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Spring.Http;
using Spring.Http.Client;
using Spring.Http.Client.Interceptor;
using Spring.Http.Converters;
using Spring.Rest.Client.Support;

namespace Spring.Rest.Client
{
   /// <summary>Prepares a request before it is sent (headers, body).</summary>
   public interface IRequestCallback
   {
      void DoWithRequest(IClientHttpRequest request);
   }

   /// <summary>Turns a response into a result.</summary>
   public interface IResponseExtractor<T>
   {
      T ExtractData(IClientHttpResponse response);
   }

   /// <summary>Error of the REST client that is no HTTP error status.</summary>
   public class RestClientException : Exception
   {
      public RestClientException(string message) : base(message) { }
   }

   /// <summary>The server answered with an error status (4xx or 5xx); keeps the response body.</summary>
   public class HttpResponseException : RestClientException
   {
      private readonly byte[] _responseBody;
      private readonly HttpHeaders _responseHeaders;

      public HttpResponseException(Uri requestUri, HttpMethod requestMethod, IClientHttpResponse response)
         : base(String.Format("{0} request for '{1}' resulted in {2:d} - {3}.", requestMethod, requestUri,
                              response.StatusCode, response.StatusDescription))
      {
         StatusCode = response.StatusCode;
         _responseHeaders = response.Headers;
         using (var buffer = new MemoryStream())
         {
            response.Body.CopyTo(buffer);
            _responseBody = buffer.ToArray();
         }
      }

      public HttpStatusCode StatusCode { get; private set; }

      /// <summary>The body in the charset its content type names, else UTF-8; empty when there was none.</summary>
      public string GetResponseBodyAsString()
      {
         MediaType contentType = _responseHeaders.ContentType;
         Encoding encoding = contentType != null && contentType.CharSet != null ? Encoding.GetEncoding(contentType.CharSet) : Encoding.UTF8;
         return encoding.GetString(_responseBody);
      }
   }

   /// <summary>
   /// Sends REST calls: relative addresses resolve against BaseAddress, request bodies are written and
   /// response bodies read by the first fitting MessageConverters entry, requests come from RequestFactory
   /// through the factory interceptors, and an error status raises HttpResponseException.
   /// </summary>
   public class RestTemplate
   {
      private static readonly Regex UriVariable = new Regex(@"\{[^{}]*\}");

      /// <summary>
      /// Starts empty. The library's RestTemplate registers default message converters when it is
      /// constructed, but this stub reads and writes bodies only through the converters the caller
      /// adds.
      /// </summary>
      private readonly IList<IHttpMessageConverter> _messageConverters = new List<IHttpMessageConverter>();
      private readonly IList<IClientHttpRequestInterceptor> _requestInterceptors = new List<IClientHttpRequestInterceptor>();

      public RestTemplate(string baseAddress)
      {
         BaseAddress = new Uri(baseAddress, UriKind.Absolute);
      }

      public Uri BaseAddress { get; private set; }
      /// <summary>
      /// Null until a caller sets it. The library supplies a default request factory. In this stub,
      /// RequestCreation.Create dereferences this property whenever no factory interceptor creates
      /// the request, so a null here throws NullReferenceException.
      /// </summary>
      public IClientHttpRequestFactory RequestFactory { get; set; }
      public IList<IHttpMessageConverter> MessageConverters { get { return _messageConverters; } }
      public IList<IClientHttpRequestInterceptor> RequestInterceptors { get { return _requestInterceptors; } }

      public T GetForObject<T>(string url, params object[] uriVariables) where T : class
      {
         return Execute(url, HttpMethod.GET, new AcceptHeaderRequestCallback(typeof(T), _messageConverters),
                        new MessageConverterResponseExtractor<T>(_messageConverters), uriVariables);
      }

      public T PostForObject<T>(string url, object request, params object[] uriVariables) where T : class
      {
         return Execute(url, HttpMethod.POST, new HttpEntityRequestCallback(request, typeof(T), _messageConverters),
                        new MessageConverterResponseExtractor<T>(_messageConverters), uriVariables);
      }

      public HttpResponseMessage<T> PostForMessage<T>(string url, object request, params object[] uriVariables) where T : class
      {
         return Execute(url, HttpMethod.POST, new HttpEntityRequestCallback(request, typeof(T), _messageConverters),
                        new HttpMessageResponseExtractor<T>(_messageConverters), uriVariables);
      }

      public HttpResponseMessage PostForMessage(string url, object request, params object[] uriVariables)
      {
         return Execute(url, HttpMethod.POST, new HttpEntityRequestCallback(request, _messageConverters),
                        new HttpMessageResponseExtractor(), uriVariables);
      }

      public void Put(string url, object request, params object[] uriVariables)
      {
         Execute<object>(url, HttpMethod.PUT, new HttpEntityRequestCallback(request, _messageConverters), null, uriVariables);
      }

      public void Delete(string url, params object[] uriVariables)
      {
         Execute<object>(url, HttpMethod.DELETE, null, null, uriVariables);
      }

      public T GetForObject<T>(Uri url) where T : class
      {
         return Execute(url, HttpMethod.GET, new AcceptHeaderRequestCallback(typeof(T), _messageConverters),
                        new MessageConverterResponseExtractor<T>(_messageConverters));
      }

      public T PostForObject<T>(Uri url, object request) where T : class
      {
         return Execute(url, HttpMethod.POST, new HttpEntityRequestCallback(request, typeof(T), _messageConverters),
                        new MessageConverterResponseExtractor<T>(_messageConverters));
      }

      public HttpResponseMessage<T> PostForMessage<T>(Uri url, object request) where T : class
      {
         return Execute(url, HttpMethod.POST, new HttpEntityRequestCallback(request, typeof(T), _messageConverters),
                        new HttpMessageResponseExtractor<T>(_messageConverters));
      }

      public HttpResponseMessage PostForMessage(Uri url, object request)
      {
         return Execute(url, HttpMethod.POST, new HttpEntityRequestCallback(request, _messageConverters),
                        new HttpMessageResponseExtractor());
      }

      public void Put(Uri url, object request)
      {
         Execute<object>(url, HttpMethod.PUT, new HttpEntityRequestCallback(request, _messageConverters), null);
      }

      public void Delete(Uri url)
      {
         Execute<object>(url, HttpMethod.DELETE, null, null);
      }

      public T Execute<T>(string url, HttpMethod method, IRequestCallback requestCallback,
                          IResponseExtractor<T> responseExtractor, params object[] uriVariables) where T : class
      {
         return DoExecute(BuildUri(url, uriVariables), method, requestCallback, responseExtractor);
      }

      public T Execute<T>(Uri url, HttpMethod method, IRequestCallback requestCallback,
                          IResponseExtractor<T> responseExtractor) where T : class
      {
         return DoExecute(url.IsAbsoluteUri ? url : new Uri(BaseAddress, url), method, requestCallback, responseExtractor);
      }

      /// <summary>Fills "{name}" placeholders with the variables in order, then resolves against BaseAddress.</summary>
      private Uri BuildUri(string url, object[] uriVariables)
      {
         if (uriVariables != null && uriVariables.Length > 0)
         {
            int index = 0;
            url = UriVariable.Replace(url, m => index < uriVariables.Length
               ? Uri.EscapeDataString(Convert.ToString(uriVariables[index++], System.Globalization.CultureInfo.InvariantCulture))
               : m.Value);
         }
         Uri uri;
         if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme != Uri.UriSchemeFile)
         {
            return uri;
         }
         return new Uri(BaseAddress, url);
      }

      private T DoExecute<T>(Uri uri, HttpMethod method, IRequestCallback requestCallback, IResponseExtractor<T> responseExtractor)
      {
         IClientHttpRequest request = new RequestCreation(this, uri, method, 0).Create();
         if (requestCallback != null)
         {
            requestCallback.DoWithRequest(request);
         }
         foreach (var interceptor in _requestInterceptors.OfType<IClientHttpRequestBeforeInterceptor>())
         {
            interceptor.BeforeExecute(new RequestContext(request));
         }
         using (IClientHttpResponse response = request.Execute())
         {
            // Any status of 400 or above raises HttpResponseException itself. The library instead
            // routes error statuses through a replaceable error handler, whose default throws
            // HttpClientErrorException for 4xx and HttpServerErrorException for 5xx.
            if ((int)response.StatusCode >= 400)
            {
               throw new HttpResponseException(uri, method, response);
            }
            return responseExtractor != null ? responseExtractor.ExtractData(response) : default(T);
         }
      }

      /// <summary>Creates the request through the factory interceptors in order, the last one asking the factory.</summary>
      private sealed class RequestCreation : IClientHttpRequestFactoryCreation
      {
         private readonly RestTemplate _template;
         private readonly int _next;

         public RequestCreation(RestTemplate template, Uri uri, HttpMethod method, int next)
         {
            _template = template;
            Uri = uri;
            Method = method;
            _next = next;
         }

         public Uri Uri { get; private set; }
         public HttpMethod Method { get; private set; }

         public IClientHttpRequest Create()
         {
            var interceptors = _template._requestInterceptors;
            for (int i = _next; i < interceptors.Count; i++)
            {
               var factoryInterceptor = interceptors[i] as IClientHttpRequestFactoryInterceptor;
               if (factoryInterceptor != null)
               {
                  return factoryInterceptor.Create(new RequestCreation(_template, Uri, Method, i + 1));
               }
            }
            return _template.RequestFactory.CreateRequest(Uri, Method);
         }
      }

      private sealed class RequestContext : IClientHttpRequestContext
      {
         private readonly IClientHttpRequest _request;

         public RequestContext(IClientHttpRequest request)
         {
            _request = request;
         }

         public Uri Uri { get { return _request.Uri; } }
         public HttpMethod Method { get { return _request.Method; } }
         public HttpHeaders Headers { get { return _request.Headers; } }

         public override string ToString()
         {
            return String.Format("{0} {1}", Method, Uri);
         }
      }
   }
}

namespace Spring.Rest.Client.Support
{
   /// <summary>Sets the Accept header to the media types of the converters that can read the response type.</summary>
   public class AcceptHeaderRequestCallback : IRequestCallback
   {
      private readonly Type _responseType;
      protected readonly IList<IHttpMessageConverter> messageConverters;

      public AcceptHeaderRequestCallback(Type responseType, IList<IHttpMessageConverter> messageConverters)
      {
         _responseType = responseType;
         this.messageConverters = messageConverters;
      }

      public virtual void DoWithRequest(IClientHttpRequest request)
      {
         if (_responseType == null)
         {
            return;
         }
         MediaType[] accept = messageConverters.Where(c => c.CanRead(_responseType, null))
                                               .SelectMany(c => c.SupportedMediaTypes).Distinct().ToArray();
         if (accept.Length > 0)
         {
            request.Headers.Accept = accept;
         }
      }
   }

   /// <summary>
   /// Also writes the request: an HttpEntity gives its headers and body, any other object is the body;
   /// the body goes through the first converter that can write its type.
   /// </summary>
   public class HttpEntityRequestCallback : AcceptHeaderRequestCallback
   {
      private readonly HttpEntity _requestEntity;

      public HttpEntityRequestCallback(object request, IList<IHttpMessageConverter> messageConverters)
         : this(request, null, messageConverters)
      {
      }

      public HttpEntityRequestCallback(object request, Type responseType, IList<IHttpMessageConverter> messageConverters)
         : base(responseType, messageConverters)
      {
         _requestEntity = request as HttpEntity ?? new HttpEntity(request);
      }

      public override void DoWithRequest(IClientHttpRequest request)
      {
         base.DoWithRequest(request);
         foreach (string name in _requestEntity.Headers.AllKeys)
         {
            request.Headers.Remove(name);
            foreach (string value in _requestEntity.Headers.GetValues(name))
            {
               request.Headers.Add(name, value);
            }
         }
         object body = _requestEntity.Body;
         if (body == null)
         {
            return;
         }
         MediaType contentType = _requestEntity.Headers.ContentType;
         IHttpMessageConverter converter = messageConverters.FirstOrDefault(c => c.CanWrite(body.GetType(), contentType));
         if (converter == null)
         {
            throw new RestClientException(String.Format(
               "Could not write request: no suitable HttpMessageConverter found for request type [{0}] and content type [{1}]",
               body.GetType().FullName, contentType));
         }
         converter.Write(body, contentType, request);
      }
   }

   /// <summary>Reads the response body with the first converter that can read T from its content type; null when there is no body.</summary>
   public class MessageConverterResponseExtractor<T> : IResponseExtractor<T> where T : class
   {
      private readonly IList<IHttpMessageConverter> _messageConverters;

      public MessageConverterResponseExtractor(IList<IHttpMessageConverter> messageConverters)
      {
         _messageConverters = messageConverters;
      }

      public virtual T ExtractData(IClientHttpResponse response)
      {
         if (response.StatusCode == HttpStatusCode.NoContent || response.StatusCode == HttpStatusCode.NotModified
             || response.Headers.ContentLength == 0)
         {
            return null;
         }
         MediaType contentType = response.Headers.ContentType;
         IHttpMessageConverter converter = _messageConverters.FirstOrDefault(c => c.CanRead(typeof(T), contentType));
         if (converter == null)
         {
            throw new RestClientException(String.Format(
               "Could not extract response: no suitable HttpMessageConverter found for response type [{0}] and content type [{1}]",
               typeof(T).FullName, contentType));
         }
         return converter.Read<T>(response);
      }
   }

   /// <summary>Status, headers and converted body of a response.</summary>
   internal class HttpMessageResponseExtractor<T> : IResponseExtractor<HttpResponseMessage<T>> where T : class
   {
      private readonly MessageConverterResponseExtractor<T> _bodyExtractor;

      public HttpMessageResponseExtractor(IList<IHttpMessageConverter> messageConverters)
      {
         _bodyExtractor = new MessageConverterResponseExtractor<T>(messageConverters);
      }

      public HttpResponseMessage<T> ExtractData(IClientHttpResponse response)
      {
         return new HttpResponseMessage<T>(_bodyExtractor.ExtractData(response), response.Headers, response.StatusCode, response.StatusDescription);
      }
   }

   /// <summary>Status and headers of a response, body ignored.</summary>
   internal class HttpMessageResponseExtractor : IResponseExtractor<HttpResponseMessage>
   {
      public HttpResponseMessage ExtractData(IClientHttpResponse response)
      {
         return new HttpResponseMessage(response.Headers, response.StatusCode, response.StatusDescription);
      }
   }
}
