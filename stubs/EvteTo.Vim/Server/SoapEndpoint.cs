// Stand-in for the Vim server: its loopback SOAP endpoint for the internal API (licence data, esxtop, linked servers), answering from the same state through the System.Web.Services replacement, datastore files over HTTP (DatastoreHttp) and guest file transfers (GET/PUT /guestFile, VmGuest); written from the callers in this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.Vim.Server
{
   /// <summary>
   /// One HTTP listener on 127.0.0.1 per server stand-in, at "http://127.0.0.1:port/sdk". Each POST carries one operation
   /// (its body element in urn:internalvim25) and the session cookie; the operation is read with the proxy class that
   /// declares it (InternalVimApi_51, or InternalVimApi_49 for the service contents and what only it declares) and run on the server's state.
   /// </summary>
   internal sealed class SoapEndpoint
   {
      internal const string Namespace = "urn:internalvim25";

      private static readonly Dictionary<int, VimServer> s_byPort = new Dictionary<int, VimServer>();
      private static readonly SoapServerProtocol s_api49 = new SoapServerProtocol(typeof(InternalVimApi_49.InternalVimService));
      private static readonly SoapServerProtocol s_api51 = new SoapServerProtocol(typeof(InternalVimApi_51.InternalvimService));
      private static readonly HashSet<string> s_ops51 = Operations(typeof(InternalVimApi_51.InternalvimService));

      private readonly VimServer _server;
      private readonly HttpListener _listener = new HttpListener();

      public string Url { get; private set; }

      private SoapEndpoint(VimServer server, int port)
      {
         _server = server;
         _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
         _listener.Start();
         Url = "http://127.0.0.1:" + port + "/sdk";
         s_byPort[port] = server;
         new Thread(Serve) { IsBackground = true, Name = "Vim stand-in endpoint " + server.Name }.Start();
      }

      /// <summary>
      /// Starts the endpoint of a server: at the port asked for when it is free and not privileged (below 1024),
      /// otherwise at a free port.
      /// </summary>
      public static SoapEndpoint Start(VimServer server, int port)
      {
         lock (s_byPort)
         {
            if (port >= 1024 && !s_byPort.ContainsKey(port))
            {
               try { return new SoapEndpoint(server, port); }
               catch (HttpListenerException) { }
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new SoapEndpoint(server, free);
         }
      }

      /// <summary>The server whose endpoint the URL names, or null.</summary>
      public static VimServer ServerAt(Uri url)
      {
         lock (s_byPort)
         {
            VimServer server;
            return url.Host == "127.0.0.1" && s_byPort.TryGetValue(url.Port, out server) ? server : null;
         }
      }

      private static HashSet<string> Operations(Type proxyType)
      {
         var names = new HashSet<string>();
         foreach (var m in proxyType.GetMethods())
         {
            if (m.IsDefined(typeof(SoapDocumentMethodAttribute), true)) names.Add(m.Name);
         }
         return names;
      }

      private void Serve()
      {
         while (_listener.IsListening)
         {
            HttpListenerContext context;
            try { context = _listener.GetContext(); }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
            ThreadPool.QueueUserWorkItem(_ => Answer(context));
         }
      }

      private void Answer(HttpListenerContext context)
      {
         var response = context.Response;
         try
         {
            if (Uri.UnescapeDataString(context.Request.Url.AbsolutePath).StartsWith("/folder/", StringComparison.Ordinal))
            {
               _server.AnswerFile(context);
               return;
            }
            if (context.Request.Url.AbsolutePath.StartsWith("/nfc/", StringComparison.Ordinal))
            {
               _server.AnswerNfc(context);
               return;
            }
            if (context.Request.Url.AbsolutePath == "/guestFile")
            {
               _server.GuestFileTransfer(context);
               return;
            }
            // Log bundles the server wrote are downloaded from "/downloads/<file>".
            var bundle = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.StartsWith("/downloads/") ? _server.BundleFile(Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring(11))) : null;
            if (bundle != null)
            {
               response.ContentType = "application/octet-stream";
               using (var file = File.OpenRead(bundle)) { response.ContentLength64 = file.Length; file.CopyTo(response.OutputStream); }
               return;
            }
            if (context.Request.HttpMethod != "POST")
            {
               response.StatusCode = 405;
               return;
            }
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            var cookie = context.Request.Cookies[VimClient.SessionCookieName];
            var sessionKey = cookie == null ? null : cookie.Value.Trim('"');
            body.Position = 0;
            var operation = OperationName(body);
            body.Position = 0;
            var output = new MemoryStream();
            // The service contents of InternalVimApi_49 hold more references (property collector, service manager).
            var protocol = s_ops51.Contains(operation) && operation != "RetrieveServiceContent" && operation != "RetrieveInternalContent" ? s_api51 : s_api49;
            string reply;
            // esxcli of a host reached directly (and its help) comes as plain SOAP in urn:vim25 (EsxCliSoap).
            if (operation.StartsWith("VimEsxCLI", StringComparison.Ordinal) || operation.StartsWith("VimCLIInfo", StringComparison.Ordinal)) { response.StatusCode = _server.RunCliSoap(sessionKey, body, out reply); output = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(reply)); }
            else response.StatusCode = protocol.ProcessRequest(body, output, (method, args) => Run(sessionKey, method.Name, args));
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = output.Length;
            output.Position = 0;
            output.CopyTo(response.OutputStream);
         }
         catch (Exception e)
         {
            response.StatusCode = 400;
            response.StatusDescription = e.GetType().Name;
         }
         finally
         {
            response.Close();
         }
      }

      /// <summary>The local name of the first element in the SOAP body.</summary>
      private static string OperationName(Stream body)
      {
         using (var reader = XmlReader.Create(body, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, CloseInput = false }))
         {
            reader.MoveToContent();
            while (reader.Read())
            {
               if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Body")
               {
                  reader.Read();
                  reader.MoveToContent();
                  return reader.LocalName;
               }
            }
         }
         return string.Empty;
      }

      private object[] Run(string sessionKey, string operation, object[] args)
      {
         try
         {
            return _server.RunInternal(sessionKey, operation, args);
         }
         catch (VimException e)
         {
            var fault = e.MethodFault;
            var name = fault is NotAuthenticated ? "NotAuthenticated" : fault is NotSupported || fault is MethodNotFound ? "NotSupported" : "RuntimeFault";
            throw Fault(name, e.Message);
         }
         catch (SoapException)
         {
            throw;
         }
         catch (Exception e)
         {
            throw Fault("SystemError", e.Message);
         }
      }

      /// <summary>A fault whose detail holds "&lt;XFault xmlns="urn:internalvim25"&gt;" written from the InternalVimApi_51 fault class X.</summary>
      private static SoapException Fault(string name, string message)
      {
         var type = typeof(InternalVimApi_51.MethodFault).Assembly.GetType("InternalVimApi_51." + name);
         var value = Activator.CreateInstance(type);
         if (value is InternalVimApi_51.SystemError) ((InternalVimApi_51.SystemError)value).reason = message;
         var text = new StringWriter();
         new XmlSerializer(type, new XmlRootAttribute(name + "Fault") { Namespace = Namespace }).Serialize(text, value);
         var doc = new XmlDocument { XmlResolver = null };
         doc.LoadXml(text.ToString());
         var detail = doc.CreateElement("detail");
         detail.AppendChild(doc.DocumentElement);
         return new SoapException(message, SoapException.ServerFaultCode, null, detail);
      }
   }
}
