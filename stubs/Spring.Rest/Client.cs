// Replacement of the Spring.NET REST client's Spring.Http.Client types, written from its callers in this project (no published source of that library read).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Spring.Http.Client.Interceptor;

namespace Spring.Http.Client
{
   /// <summary>A request ready to send: set headers and body, then Execute.</summary>
   public interface IClientHttpRequest : IHttpOutputMessage
   {
      Uri Uri { get; }
      HttpMethod Method { get; }
      IClientHttpResponse Execute();
   }

   /// <summary>A received response; disposing it releases the connection.</summary>
   public interface IClientHttpResponse : IHttpInputMessage, IDisposable
   {
      HttpStatusCode StatusCode { get; }
      string StatusDescription { get; }
   }

   public interface IClientHttpRequestFactory
   {
      IClientHttpRequest CreateRequest(Uri uri, HttpMethod method);
   }

   /// <summary>
   /// Sends the request that the caller's HttpWebRequest describes (method, address, redirects, credentials,
   /// client certificates, proxy, timeout) over HttpClient. The server certificate is checked by the
   /// request's own validation callback, else by ServicePointManager's, else by the default policy.
   /// </summary>
   public class WebClientHttpRequest : IClientHttpRequest
   {
      private readonly HttpWebRequest _httpWebRequest;
      private readonly HttpHeaders _headers = new HttpHeaders();

      public WebClientHttpRequest(HttpWebRequest request)
      {
         _httpWebRequest = request;
      }

      public Uri Uri { get { return _httpWebRequest.RequestUri; } }
      public HttpMethod Method { get { return new HttpMethod(_httpWebRequest.Method); } }
      public HttpHeaders Headers { get { return _headers; } }
      public Action<Stream> Body { get; set; }

      // As HttpWebRequest's pooled connections did, one client per server and connection settings: the
      // server certificate is checked when a connection opens, not on every request.
      private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, HttpClient> s_clients =
         new System.Collections.Concurrent.ConcurrentDictionary<string, HttpClient>();
      // The check of the request being sent; a connection opens within its send, so it flows there.
      private static readonly AsyncLocal<Func<X509Certificate, X509Chain, SslPolicyErrors, bool>> s_validation =
         new AsyncLocal<Func<X509Certificate, X509Chain, SslPolicyErrors, bool>>();

      public IClientHttpResponse Execute()
      {
         HttpWebRequest settings = _httpWebRequest;
         string key = String.Join("|", settings.RequestUri.GetLeftPart(UriPartial.Authority), settings.AllowAutoRedirect,
            settings.UseDefaultCredentials, RuntimeHelpers.GetHashCode(settings.Credentials), RuntimeHelpers.GetHashCode(settings.Proxy),
            String.Join(",", settings.ClientCertificates.Cast<X509Certificate>().Select(c => c.GetCertHashString())));
         HttpClient client = s_clients.GetOrAdd(key, _ => CreateClient(settings));

         var message = new HttpRequestMessage(new System.Net.Http.HttpMethod(settings.Method), settings.RequestUri);
         if (Body != null)
         {
            message.Content = new BodyContent(Body, _headers.ContentLength);
         }
         foreach (string name in _headers.AllKeys)
         {
            foreach (string value in _headers.GetValues(name))
            {
               if (message.Content != null && name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
               {
                  if (!name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                  {
                     message.Content.Headers.TryAddWithoutValidation(name, value);
                  }
               }
               else
               {
                  message.Headers.TryAddWithoutValidation(name, value);
               }
            }
         }

         // HttpWebRequest ran the validation callback on the thread that sent the request, and callers
         // rely on it (they write to the PowerShell pipeline from it); HttpClient validates on a pool
         // thread, so the callback is handed back to the sending thread while it waits.
         RemoteCertificateValidationCallback callback =
            settings.ServerCertificateValidationCallback ?? ServicePointManager.ServerCertificateValidationCallback;
         var callerCalls = new System.Collections.Concurrent.BlockingCollection<Action>();
         s_validation.Value = (certificate, chain, errors) =>
         {
            if (callback == null)
            {
               return errors == SslPolicyErrors.None;
            }
            bool valid = false;
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
               Action call = () =>
               {
                  try { valid = callback(settings, certificate, chain, errors); }
                  catch (Exception ex) { failure = ex; }
                  finally { done.Set(); }
               };
               // A pooled connection may finish its handshake after its request was served by
               // another one; with no sender waiting, the check is answered here.
               bool queued;
               lock (callerCalls)
               {
                  queued = !callerCalls.IsAddingCompleted;
                  if (queued) callerCalls.Add(call);
               }
               if (!queued) call();
               done.Wait();
            }
            if (failure != null)
            {
               throw failure;
            }
            return valid;
         };
         var timeout = new CancellationTokenSource(settings.Timeout == Timeout.Infinite ? Timeout.InfiniteTimeSpan : TimeSpan.FromMilliseconds(settings.Timeout));
         var send = Task.Run(() => client.Send(message, HttpCompletionOption.ResponseHeadersRead, timeout.Token));
         send.ContinueWith(_ => { lock (callerCalls) callerCalls.CompleteAdding(); });
         foreach (Action call in callerCalls.GetConsumingEnumerable())
         {
            call();
         }
         try
         {
            return new WebClientHttpResponse(send.GetAwaiter().GetResult());
         }
         catch (HttpRequestException ex) when (ex.HttpRequestError == HttpRequestError.SecureConnectionError)
         {
            // As HttpWebRequest did, a refused server certificate fails the request with a WebException of status TrustFailure.
            throw new WebException(ex.Message, ex, WebExceptionStatus.TrustFailure, null);
         }
      }

      private static HttpClient CreateClient(HttpWebRequest settings)
      {
         var handler = new HttpClientHandler
         {
            AllowAutoRedirect = settings.AllowAutoRedirect,
            UseDefaultCredentials = settings.UseDefaultCredentials,
            ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => s_validation.Value(certificate, chain, errors)
         };
         if (settings.Credentials != null)
         {
            handler.Credentials = settings.Credentials;
         }
         if (settings.ClientCertificates.Count > 0)
         {
            handler.ClientCertificates.AddRange(settings.ClientCertificates);
         }
         if (settings.Proxy != null)
         {
            handler.Proxy = settings.Proxy;
         }
         return new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
      }

      /// <summary>Runs the body writer straight into the request stream when the request is sent.</summary>
      private sealed class BodyContent : HttpContent
      {
         private readonly Action<Stream> _write;
         private readonly long _length;

         public BodyContent(Action<Stream> write, long length)
         {
            _write = write;
            _length = length;
         }

         protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
         {
            _write(stream);
            return Task.CompletedTask;
         }

         protected override void SerializeToStream(Stream stream, TransportContext context, CancellationToken cancellationToken)
         {
            _write(stream);
         }

         protected override bool TryComputeLength(out long length)
         {
            length = _length;
            return _length >= 0;
         }
      }
   }

   /// <summary>Response of a WebClientHttpRequest.</summary>
   internal sealed class WebClientHttpResponse : IClientHttpResponse
   {
      private readonly System.Net.Http.HttpResponseMessage _response;
      private readonly HttpHeaders _headers = new HttpHeaders();
      private Stream _body;

      public WebClientHttpResponse(System.Net.Http.HttpResponseMessage response)
      {
         _response = response;
         foreach (var header in response.Headers)
         {
            foreach (string value in header.Value) _headers.Add(header.Key, value);
         }
         foreach (var header in response.Content.Headers)
         {
            foreach (string value in header.Value) _headers.Add(header.Key, value);
         }
      }

      public HttpStatusCode StatusCode { get { return _response.StatusCode; } }
      public string StatusDescription { get { return _response.ReasonPhrase; } }
      public HttpHeaders Headers { get { return _headers; } }

      public Stream Body
      {
         get { return _body ?? (_body = _response.Content.ReadAsStream()); }
      }

      public void Dispose()
      {
         _response.Dispose();
      }
   }
}

namespace Spring.Http.Client.Interceptor
{
   /// <summary>Common type of the interceptors a RestTemplate runs.</summary>
   public interface IClientHttpRequestInterceptor
   {
   }

   /// <summary>Runs when the template creates a request; calls creation.Create() to get it from the next one in line.</summary>
   public interface IClientHttpRequestFactoryInterceptor : IClientHttpRequestInterceptor
   {
      IClientHttpRequest Create(IClientHttpRequestFactoryCreation creation);
   }

   public interface IClientHttpRequestFactoryCreation
   {
      Uri Uri { get; }
      HttpMethod Method { get; }
      IClientHttpRequest Create();
   }

   /// <summary>Runs just before a request is sent.</summary>
   public interface IClientHttpRequestBeforeInterceptor : IClientHttpRequestInterceptor
   {
      void BeforeExecute(IClientHttpRequestContext request);
   }

   /// <summary>The request about to be sent.</summary>
   public interface IClientHttpRequestContext
   {
      Uri Uri { get; }
      HttpMethod Method { get; }
      HttpHeaders Headers { get; }
   }
}
