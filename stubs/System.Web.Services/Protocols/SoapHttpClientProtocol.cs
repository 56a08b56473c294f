// Replacement of the .NET Framework System.Web.Services.Protocols.SoapHttpClientProtocol, written from its callers (the generated proxies): SOAP 1.1 over HttpClient.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services.Configuration;

namespace System.Web.Services.Protocols {
   /// <summary>
   /// Base of the generated proxies: posts each call as a SOAP 1.1 document/literal message to Url with its
   /// SOAPAction, keeps the session cookies in CookieContainer, turns a fault into a SoapException and runs the
   /// configured SOAP extensions at each stage of the call.
   /// </summary>
   public class SoapHttpClientProtocol : Component {
      internal const string Soap11Namespace = "http://schemas.xmlsoap.org/soap/envelope/";

      private static readonly HttpClient s_httpClient = CreateHttpClient();
      private static readonly ConcurrentDictionary<(Type, Type), object> s_typeInitializers = new ConcurrentDictionary<(Type, Type), object>();
      private static readonly ConcurrentDictionary<(MethodInfo, Type), object> s_methodInitializers = new ConcurrentDictionary<(MethodInfo, Type), object>();
      private readonly Dictionary<object, CancellationTokenSource> _pendingCalls = new Dictionary<object, CancellationTokenSource>();
      private readonly List<CancellationTokenSource> _pendingCallsWithoutState = new List<CancellationTokenSource>();

      public SoapHttpClientProtocol() {
         Timeout = 100000;
      }

      public string Url { get; set; }

      /// <summary>Milliseconds a call may take; -1 waits without end.</summary>
      public int Timeout { get; set; }

      /// <summary>The cookies sent with each call and updated from each response (the server's session).</summary>
      public CookieContainer CookieContainer { get; set; }

      /// <summary>Server certificates are checked by ServicePointManager.ServerCertificateValidationCallback when set, as on .NET Framework.</summary>
      private static HttpClient CreateHttpClient() {
         // Redirects are never followed, and there is no AllowAutoRedirect property to turn them
         // on, unlike .NET Framework, where that proxy property (false by default) lets a call
         // follow them.
         SocketsHttpHandler handler = new SocketsHttpHandler {
            UseCookies = false,
            AllowAutoRedirect = false,
            AutomaticDecompression = DecompressionMethods.None
         };
         handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => {
            RemoteCertificateValidationCallback callback = ServicePointManager.ServerCertificateValidationCallback;
            return callback != null ? callback(sender, certificate, chain, errors) : errors == SslPolicyErrors.None;
         };
         return new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
      }

      protected object[] Invoke(string methodName, object[] parameters) {
         return Invoke(methodName, parameters, CancellationToken.None);
      }

      protected IAsyncResult BeginInvoke(string methodName, object[] parameters, AsyncCallback callback, object asyncState) {
         Task<object[]> task = Task.Factory.StartNew(state => Invoke(methodName, parameters, CancellationToken.None), asyncState,
            CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
         if (callback != null) {
            task.ContinueWith(t => callback(t), TaskScheduler.Default);
         }
         return task;
      }

      /// <summary>Waits for a call started by BeginInvoke; rethrows its fault.</summary>
      protected object[] EndInvoke(IAsyncResult asyncResult) {
         Task<object[]> task = asyncResult as Task<object[]>;
         if (task == null) {
            throw new ArgumentException("The IAsyncResult was not returned by BeginInvoke of this class.", "asyncResult");
         }
         return task.GetAwaiter().GetResult();
      }

      protected void InvokeAsync(string methodName, object[] parameters, SendOrPostCallback callback) {
         InvokeAsync(methodName, parameters, callback, null);
      }

      /// <summary>Runs the call in the background and posts an InvokeCompletedEventArgs to callback on the caller's context.</summary>
      protected void InvokeAsync(string methodName, object[] parameters, SendOrPostCallback callback, object userState) {
         CancellationTokenSource cancellation = new CancellationTokenSource();
         lock (_pendingCalls) {
            if (userState == null) {
               _pendingCallsWithoutState.Add(cancellation);
            } else if (_pendingCalls.ContainsKey(userState)) {
               throw new ArgumentException("There was an error during asynchronous processing. Unique state object is required for multiple asynchronous simultaneous operations to be outstanding.", "userState");
            } else {
               _pendingCalls.Add(userState, cancellation);
            }
         }
         AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
         Task.Run(() => {
            object[] results = null;
            Exception error = null;
            bool cancelled = false;
            try {
               results = Invoke(methodName, parameters, cancellation.Token);
            }
            catch (OperationCanceledException) when (cancellation.IsCancellationRequested) {
               cancelled = true;
            }
            catch (Exception ex) {
               error = ex;
            }
            lock (_pendingCalls) {
               if (userState == null) {
                  _pendingCallsWithoutState.Remove(cancellation);
               } else {
                  _pendingCalls.Remove(userState);
               }
               cancellation.Dispose();
            }
            operation.PostOperationCompleted(callback, new InvokeCompletedEventArgs(results, error, cancelled, userState));
         });
      }

      /// <summary>
      /// Cancels the InvokeAsync call started with userState (with null: those started without one); its
      /// completion then reports Cancelled.
      /// </summary>
      protected void CancelAsync(object userState) {
         // Under the lock, so a call that completes meanwhile cannot dispose its source first.
         lock (_pendingCalls) {
            CancellationTokenSource cancellation;
            if (userState == null) {
               _pendingCallsWithoutState.ForEach(c => c.Cancel());
            } else if (_pendingCalls.TryGetValue(userState, out cancellation)) {
               cancellation.Cancel();
            }
         }
      }

      private object[] Invoke(string methodName, object[] parameters, CancellationToken cancel) {
         SoapOperation operation = SoapOperation.Get(GetType(), methodName);
         Uri uri = new Uri(Url);
         SoapClientMessage message = new SoapClientMessage(this, operation.Method, Url, operation.Action);
         List<SoapExtension> extensions = CreateExtensions(operation.Method);

         // The request: serialized into the outermost extension stream, handed on by each extension to the buffer sent.
         MemoryStream requestBuffer = new MemoryStream();
         message.Stream = ChainStreams(extensions, requestBuffer);
         message.ContentType = "text/xml; charset=utf-8";
         RunExtensions(extensions, message, SoapMessageStage.BeforeSerialize, false);
         operation.WriteRequest(message.Stream, parameters);
         RunExtensions(extensions, message, SoapMessageStage.AfterSerialize, false);

         // Only the content type, the SOAPAction and the cookies go into the request; no
         // User-Agent or credentials are sent, unlike .NET Framework, where the proxy's UserAgent
         // (set by default) and any Credentials it is given go into each request.
         HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, uri);
         request.Content = new ByteArrayContent(requestBuffer.ToArray());
         request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(message.ContentType);
         request.Headers.TryAddWithoutValidation("SOAPAction", "\"" + operation.Action + "\"");
         if (CookieContainer != null) {
            string cookies = CookieContainer.GetCookieHeader(uri);
            if (cookies.Length > 0) {
               request.Headers.TryAddWithoutValidation("Cookie", cookies);
            }
         }

         MemoryStream responseBuffer = new MemoryStream();
         HttpStatusCode status;
         string contentType;
         using (CancellationTokenSource timeout = CancellationTokenSource.CreateLinkedTokenSource(cancel)) {
            if (Timeout >= 0) {
               timeout.CancelAfter(Timeout);
            }
            try {
               using (HttpResponseMessage response = s_httpClient.Send(request, HttpCompletionOption.ResponseHeadersRead, timeout.Token)) {
                  IEnumerable<string> setCookies;
                  if (CookieContainer != null && response.Headers.TryGetValues("Set-Cookie", out setCookies)) {
                     foreach (string setCookie in setCookies) {
                        CookieContainer.SetCookies(uri, setCookie);
                     }
                  }
                  status = response.StatusCode;
                  contentType = response.Content.Headers.ContentType?.MediaType ?? string.Empty;
                  if (status != HttpStatusCode.OK && !(status == HttpStatusCode.InternalServerError && contentType.EndsWith("xml", StringComparison.OrdinalIgnoreCase))) {
                     // This WebException carries no Response, so a caller reading its Response
                     // gets null, unlike .NET Framework, where a protocol error keeps the
                     // HttpWebResponse with its status code and headers.
                     throw new WebException("The request failed with HTTP status " + (int)status + ": " + response.ReasonPhrase + ".",
                        null, WebExceptionStatus.ProtocolError, null);
                  }
                  response.Content.ReadAsStream(timeout.Token).CopyTo(responseBuffer);
               }
            }
            catch (OperationCanceledException) when (!cancel.IsCancellationRequested) {
               throw new WebException("The operation has timed out", WebExceptionStatus.Timeout);
            }
            catch (HttpRequestException ex) {
               // As on .NET Framework, a failed connection carries the SocketException as inner exception.
               throw new WebException(ex.Message, (Exception)(ex.InnerException as SocketException) ?? ex, ToWebExceptionStatus(ex), null);
            }
         }
         if (operation.OneWay && responseBuffer.Length == 0) {
            return new object[0];
         }

         // The response: read from the network buffer through the extension streams.
         responseBuffer.Position = 0;
         message.Stream = ChainStreams(extensions, responseBuffer);
         message.ContentType = contentType;
         RunExtensions(extensions, message, SoapMessageStage.BeforeDeserialize, true);
         if (ReferenceEquals(message.Stream, responseBuffer)) {
            responseBuffer.Position = 0;
         }
         SoapException fault;
         object[] results = operation.ReadResponse(message.Stream, out fault);
         message.Exception = fault;
         RunExtensions(extensions, message, SoapMessageStage.AfterDeserialize, true);
         if (fault != null) {
            throw fault;
         }
         return results;
      }

      private static WebExceptionStatus ToWebExceptionStatus(HttpRequestException ex) {
         switch (ex.HttpRequestError) {
            case HttpRequestError.NameResolutionError:
               return WebExceptionStatus.NameResolutionFailure;
            case HttpRequestError.SecureConnectionError:
               return WebExceptionStatus.TrustFailure;
            case HttpRequestError.ConnectionError:
               return WebExceptionStatus.ConnectFailure;
            default:
               return WebExceptionStatus.UnknownError;
         }
      }

      /// <summary>
      /// New extension instances for one call: those configured in WebServicesSection (initialized per proxy type)
      /// and those put on the method by a SoapExtensionAttribute (initialized per method).
      /// </summary>
      private List<SoapExtension> CreateExtensions(LogicalMethodInfo method) {
         List<SoapExtension> extensions = new List<SoapExtension>();
         Type protocolType = GetType();
         foreach (SoapExtensionTypeElement element in WebServicesSection.Current.SoapExtensionTypes) {
            object initializer = s_typeInitializers.GetOrAdd((protocolType, element.Type),
               key => ((SoapExtension)Activator.CreateInstance(key.Item2)).GetInitializer(key.Item1));
            SoapExtension extension = (SoapExtension)Activator.CreateInstance(element.Type);
            extension.Initialize(initializer);
            extensions.Add(extension);
         }
         List<SoapExtensionAttribute> attributes = new List<SoapExtensionAttribute>(method.MethodInfo.GetCustomAttributes<SoapExtensionAttribute>(true));
         attributes.Sort((a, b) => a.Priority.CompareTo(b.Priority));
         foreach (SoapExtensionAttribute attribute in attributes) {
            object initializer = s_methodInitializers.GetOrAdd((method.MethodInfo, attribute.ExtensionType),
               key => ((SoapExtension)Activator.CreateInstance(key.Item2)).GetInitializer(method, attribute));
            SoapExtension extension = (SoapExtension)Activator.CreateInstance(attribute.ExtensionType);
            extension.Initialize(initializer);
            extensions.Add(extension);
         }
         return extensions;
      }

      /// <summary>The last extension gets the network buffer; each one before it gets the stream of the one after.</summary>
      private static Stream ChainStreams(List<SoapExtension> extensions, Stream networkStream) {
         Stream stream = networkStream;
         for (int i = extensions.Count - 1; i >= 0; i--) {
            stream = extensions[i].ChainStream(stream);
         }
         return stream;
      }

      /// <summary>Outgoing data passes the extensions first to last; incoming data last to first.</summary>
      private static void RunExtensions(List<SoapExtension> extensions, SoapMessage message, SoapMessageStage stage, bool reverse) {
         message.Stage = stage;
         for (int i = 0; i < extensions.Count; i++) {
            extensions[reverse ? extensions.Count - 1 - i : i].ProcessMessage(message);
         }
      }
   }
}
