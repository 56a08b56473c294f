// Stand-in of the CI server, written from the client code's calls: a loopback REST endpoint under /api/ that answers with
// XML of the cloud schema classes, computed from the inventory it keeps in memory (State.cs).
// Start: CIServer [--port N] [--http] --user NAME --password PASSWORD [--provider-vdc NAME] [--external-network NAME] [--network-pool NAME] [--vim-server NAME=INSTANCEUUID]
// [--vim-object MOREF=NAME] (the name a vCenter gives the object of that reference, e.g. a datastore added to a provider VDC); it prints "CIServer listening on <url>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using EvteTo.VimAutomation.Cloud.Schema;

namespace CIServer
{
    /// <summary>One request: its method, path segments, the value matched by {id}, the body and the session user.</summary>
    public class Req
    {
        public string Method; public string[] Segs; public string Id; public string Level;
        public byte[] Body; public Dictionary<string, string> Query; public string RawQuery;
        public Item User; public int Status = 200; public HttpContext Http;

        public T Read<T>() where T : class
        {
            if (Body == null || Body.Length == 0) return null;
            using var reader = XmlReader.Create(new MemoryStream(Body));
            reader.MoveToContent();
            return (T)Program.Serializer(typeof(T), reader.LocalName, reader.NamespaceURI).Deserialize(reader);
        }

        public object ReadAs(Type t)
        {
            if (Body == null || Body.Length == 0) return null;
            using var reader = XmlReader.Create(new MemoryStream(Body));
            reader.MoveToContent();
            return Program.Serializer(t, reader.LocalName, reader.NamespaceURI).Deserialize(reader);
        }

        public Item Item(params string[] kinds) => State.Find(Id, kinds);
    }

    public static class Program
    {
        const string TokenHeader = "x-vcloud-authorization";
        static readonly List<(string Method, string[] Pattern, Func<Req, object> Handler)> routes = new List<(string, string[], Func<Req, object>)>();

        public static void Route(string method, string pattern, Func<Req, object> handler)
            => routes.Add((method, pattern.Split('/', StringSplitOptions.RemoveEmptyEntries), handler));

        public static async Task<int> Main(string[] args)
        {
            int port = 0;
            string user = null, password = null;
            bool https = true;
            var seeds = new List<(string Kind, string Name)>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i], v = i + 1 < args.Length ? args[i + 1] : null;
                if (a == "--http") { https = false; continue; }
                if (v == null) { Console.Error.WriteLine("missing value of " + a); return 2; }
                i++;
                switch (a)
                {
                    case "--port": port = int.Parse(v); break;
                    case "--user": user = v; break;
                    case "--password": password = v; break;
                    case "--provider-vdc": seeds.Add(("pvdc", v)); break;
                    case "--external-network": seeds.Add(("extnet", v)); break;
                    case "--network-pool": seeds.Add(("netpool", v)); break;
                    case "--vim-server": seeds.Add(("vimserver", v)); break;
                    case "--vim-object": string[] named = v.Split('=', 2); Provider.VimNames[named[0]] = named.Length > 1 ? named[1] : named[0]; break;
                    default:
                        Console.Error.WriteLine("usage: CIServer [--port N] [--http] --user NAME --password PASSWORD [--provider-vdc NAME] [--external-network NAME] [--network-pool NAME] [--vim-server NAME=INSTANCEUUID] [--vim-object MOREF=NAME]");
                        return 2;
                }
            }
            if (user == null || password == null) { Console.Error.WriteLine("--user and --password are required"); return 2; }

            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            // The cloud client always speaks https: the server answers with a self-signed certificate made at start (--http for plain http).
            X509Certificate2 certificate = https ? SelfSigned() : null;
            builder.WebHost.ConfigureKestrel(k =>
            {
                k.Limits.MaxRequestBodySize = null; // uploaded disk files of a template come whole
                k.Listen(IPAddress.Loopback, port, l => { if (https) l.UseHttps(certificate); });
            });
            WebApplication app = builder.Build();
            app.Run(Handle);
            await app.StartAsync();

            string baseUrl = app.Urls.First().TrimEnd('/');
            State.BaseUrl = baseUrl + "/api/";
            Provider.Register();
            Admin.Register();
            Query.Register();
            VApps.Register();
            lock (State.Lock)
            {
                Admin.Seed(user, password);
                foreach (var (kind, name) in seeds) Admin.SeedProvider(kind, name);
            }
            Console.WriteLine("CIServer listening on " + baseUrl);
            Console.Out.Flush();
            await app.WaitForShutdownAsync();
            return 0;
        }

        static X509Certificate2 SelfSigned()
        {
            using RSA key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
        }

        static async Task Handle(HttpContext context)
        {
            var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            string path = context.Request.Path.Value ?? "";
            object result;
            var req = new Req
            {
                Method = context.Request.Method, Body = body.ToArray(), Http = context,
                RawQuery = context.Request.QueryString.HasValue ? context.Request.QueryString.Value.TrimStart('?') : "",
                Query = context.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString(), StringComparer.OrdinalIgnoreCase),
            };
            try
            {
                if (!path.StartsWith("/api/") && path != "/api") throw new ApiError(404, "RESOURCE_NOT_FOUND", "Not found: " + path);
                req.Segs = path.Substring(4).Split('/', StringSplitOptions.RemoveEmptyEntries);
                req.Level = req.Segs.Length > 1 && req.Segs[0] == "admin" ? (req.Segs[1] == "extension" ? "ext" : "admin") : "user";
                // One lock covers every request from the route match to the reply, so this stub
                // serves calls one at a time, where the real server serves them in parallel.
                lock (State.Lock)
                {
                    State.BaseUrl = context.Request.Scheme + "://" + context.Request.Host + "/api/"; // hrefs on the host name the client called
                    result = Dispatch(req, context);
                }
            }
            catch (ApiError e)
            {
                req.Status = e.Status;
                result = new ErrorType { majorErrorCode = e.Status, minorErrorCode = e.Minor, message = e.Message };
            }
            catch (Exception e) when (e is InvalidOperationException || e is XmlException || e is FormatException)
            {
                req.Status = 400;
                result = new ErrorType { majorErrorCode = 400, minorErrorCode = "BAD_REQUEST", message = e.InnerException?.Message ?? e.Message };
            }
            catch (Exception e)
            {
                req.Status = 500;
                result = new ErrorType { majorErrorCode = 500, minorErrorCode = "INTERNAL_SERVER_ERROR", message = e.GetType().Name + ": " + e.Message, stackTrace = e.StackTrace };
            }
            context.Response.StatusCode = req.Status;
            if (result == null) { if (req.Status == 200) context.Response.StatusCode = 204; return; }
            byte[] xml;
            string element;
            lock (State.Lock) xml = Serialize(result, out element); // the answer may share objects with the state
            string media = result is ResourceType r && r.type != null ? r.type
                : "application/vnd.evteto.vcloud." + char.ToLowerInvariant(element[0]) + element.Substring(1) + "+xml";
            // Every reply is labelled version 1.5 whatever version the request's Accept header
            // names; the real server answers in the version the client asks for.
            context.Response.ContentType = media + ";version=1.5";
            context.Response.ContentLength = xml.Length;
            await context.Response.Body.WriteAsync(xml);
        }

        static object Dispatch(Req req, HttpContext context)
        {
            string[] segs = req.Segs;
            // This stub offers only version 1.5, with its own sessions path as the login link, and
            // it needs no session; the real server lists each API version it supports.
            if (req.Method == "GET" && segs.Length == 1 && segs[0] == "versions")
                return new SupportedVersionsType { VersionInfo = new[] { new VersionInfoType { Version = "1.5", LoginUrl = State.BaseUrl + "sessions" } } };
            if (req.Method == "POST" && segs.Length == 1 && segs[0] == "sessions")
                return Login(req, context);

            string token = context.Request.Headers[TokenHeader];
            if (string.IsNullOrEmpty(token) || !State.Sessions.TryGetValue(token, out req.User) || !State.Items.ContainsKey(req.User.Id))
                throw new ApiError(401, "UNAUTHORIZED", "This request needs a valid session: log in first.");
            if (segs.Length == 1 && segs[0] == "session")
            {
                if (req.Method == "DELETE") { State.Sessions.Remove(token); return null; }
                return Session(req.User);
            }

            foreach (var (method, pattern, handler) in routes)
            {
                if (method != req.Method || pattern.Length != segs.Length) continue;
                string id = null;
                bool match = true;
                for (int i = 0; i < pattern.Length && match; i++)
                {
                    if (pattern[i] == "{id}") id = segs[i];
                    else if (pattern[i].StartsWith("{")) continue;
                    else match = string.Equals(pattern[i], segs[i], StringComparison.OrdinalIgnoreCase);
                }
                if (!match) continue;
                req.Id = id;
                return handler(req);
            }
            throw new ApiError(404, "RESOURCE_NOT_FOUND", "The server has no resource at " + req.Method + " /api/" + string.Join("/", segs) + ".");
        }

        static SessionType Login(Req req, HttpContext context)
        {
            string auth = context.Request.Headers["Authorization"];
            string credentials = null;
            if (auth != null && auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                try { credentials = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())); }
                catch (FormatException) { }
            }
            // user@org:password; the organization follows the last '@' of the user part.
            int colon = credentials?.IndexOf(':') ?? -1;
            string userPart = colon < 0 ? "" : credentials.Substring(0, colon), password = colon < 0 ? null : credentials.Substring(colon + 1);
            int at = userPart.LastIndexOf('@');
            string userName = at < 0 ? userPart : userPart.Substring(0, at), orgName = at < 0 ? "" : userPart.Substring(at + 1);
            Item org = State.OfKind("org").FirstOrDefault(o => string.Equals(o.Name, orgName, StringComparison.OrdinalIgnoreCase));
            Item user = org == null ? null : State.Children(org, "user").FirstOrDefault(u => string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase));
            if (user == null || password == null || user.Password != password || !user.Enabled || !org.Enabled)
                throw new ApiError(401, "UNAUTHORIZED", "Invalid user name or password.");
            // The token is a random GUID in base64 and stays valid until DELETE /session removes
            // it. Nothing in this file expires it, where the real server ends a session after a
            // period without use.
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            State.Sessions[token] = user;
            context.Response.Headers[TokenHeader] = token;
            return Session(user);
        }

        static SessionType Session(Item user)
        {
            Item org = State.OrgOf(user);
            string role = Admin.RoleOf(user)?.Name;
            var links = new List<LinkType>
            {
                State.Link("down", State.BaseUrl + "org/", "application/vnd.evteto.vcloud.orgList+xml"),
                State.Link("down", State.BaseUrl + "query", "application/vnd.evteto.vcloud.query.queryList+xml"),
                State.Link("entityResolver", State.BaseUrl + "entity/", "application/vnd.evteto.vcloud.entity+xml"),
            };
            if (role == Admin.SysAdminRole || role == Admin.OrgAdminRole)
                links.Add(State.Link("down", State.BaseUrl + "admin/", "application/vnd.evteto.admin.vcloud+xml"));
            if (role == Admin.SysAdminRole && org == State.SystemOrg)
                links.Add(State.Link("down", State.BaseUrl + "admin/extension", "application/vnd.evteto.admin.vellatroExtension+xml"));
            return new SessionType
            {
                user = user.Name, org = org.Name, href = State.BaseUrl + "session/", type = "application/vnd.evteto.vcloud.session+xml",
                Link = links.ToArray(),
            };
        }

        /// <summary>Writes a schema object under the element name and namespace its class declares (the class name without "Type" when it declares none).</summary>
        public static byte[] Serialize(object o, out string element)
        {
            Type t = o is VELLATRONetworkPoolType ? typeof(VELLATRONetworkPoolType) : o.GetType();
            var rootAttr = (XmlRootAttribute)Attribute.GetCustomAttribute(t, typeof(XmlRootAttribute), false);
            var typeAttr = (XmlTypeAttribute)Attribute.GetCustomAttribute(t, typeof(XmlTypeAttribute), false);
            element = rootAttr?.ElementName;
            if (string.IsNullOrEmpty(element)) element = Names.TryGetValue(t, out string n) ? n : t.Name.EndsWith("Type") ? t.Name.Substring(0, t.Name.Length - 4) : t.Name;
            var ms = new MemoryStream();
            using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                Serializer(t, element, rootAttr?.Namespace ?? typeAttr?.Namespace ?? "http://www.evteto.com/vcloud/v1.5").Serialize(w, o);
            return ms.ToArray();
        }

        // Serializers made with a root override are not cached by the framework: one per type and root.
        static readonly System.Collections.Concurrent.ConcurrentDictionary<string, XmlSerializer> serializers = new System.Collections.Concurrent.ConcurrentDictionary<string, XmlSerializer>();

        public static XmlSerializer Serializer(Type t, string element, string ns)
            => serializers.GetOrAdd(t.FullName + "|" + ns + "|" + element, _ => new XmlSerializer(t, new XmlRootAttribute(element) { Namespace = ns }));

        /// <summary>Element names that differ from the class name.</summary>
        static readonly Dictionary<Type, string> Names = new Dictionary<Type, string>
        {
            [typeof(OrgGeneralSettingsType)] = "GeneralOrgSettings",
            [typeof(OrgLeaseSettingsType)] = "VAppLeaseSettings",
            [typeof(OrgVAppTemplateLeaseSettingsType)] = "VAppTemplateLeaseSettings",
            [typeof(QueryResultRecordsType)] = "QueryResultRecords",
        };
    }
}
