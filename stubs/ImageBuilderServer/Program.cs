// Stand-in for the image builder server: a loopback SOAP 1.1 endpoint (ImagefactoryService, urn:imagefactory) that
// holds depots and their software channels and answers the operations the image builder cmdlets send, from that state.
// Start: ImageBuilderServer [--port N] --depot NAME=CHANNEL1,CHANNEL2 [--depot ...]; it prints the URL it listens on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ImageBuilderServer
{
    public class Depot
    {
        public string Name;
        public string Url;
        public List<string> Channels = new List<string>();
    }

    public static class Program
    {
        const string ServicePath = "/sdk/imagefactoryService";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace If = "urn:imagefactory";
        static readonly List<Depot> depots = new List<Depot>();
        // The managed objects the server holds: type -> value.
        static readonly Dictionary<string, string> managedObjects = new Dictionary<string, string>
        {
            { "ServiceInstance", "ServiceInstance" },
            { "DepotManager", "DepotManager" },
        };

        public static async Task<int> Main(string[] args)
        {
            int port = 0;
            var named = new List<(string Name, string[] Channels)>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                    port = int.Parse(args[++i]);
                else if (args[i] == "--depot" && i + 1 < args.Length)
                {
                    string[] parts = args[++i].Split('=', 2);
                    string[] channels = parts.Length > 1
                        ? parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                        : new string[0];
                    named.Add((parts[0], channels));
                }
                else
                {
                    Console.Error.WriteLine("usage: ImageBuilderServer [--port N] --depot NAME=CHANNEL1,CHANNEL2 [--depot ...]");
                    return 2;
                }
            }

            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            WebApplication app = builder.Build();
            app.MapPost(ServicePath, Handle);
            await app.StartAsync();

            string baseUrl = app.Urls.First().TrimEnd('/');
            foreach (var (name, channels) in named)
            {
                // The depot URL is used only to match channelFilter entries. The app maps no route
                // for it (only the POST on ServicePath), so fetching it from this stub gets a 404
                // instead of an index document.
                var depot = new Depot { Name = name, Url = baseUrl + "/depots/" + name + "/index.xml" };
                depot.Channels.AddRange(channels);
                depots.Add(depot);
            }
            Console.WriteLine("ImageBuilderServer listening on " + baseUrl + ServicePath);
            foreach (Depot depot in depots)
                Console.WriteLine("depot " + depot.Name + " " + depot.Url + " channels: " + string.Join(",", depot.Channels));
            Console.Out.Flush();
            await app.WaitForShutdownAsync();
            return 0;
        }

        static async Task Handle(HttpContext context)
        {
            XElement request;
            try
            {
                XDocument envelope = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
                request = envelope.Root.Element(Soap + "Body").Elements().First();
            }
            catch (Exception e)
            {
                await Reply(context, Fault("Client", "Malformed SOAP request: " + e.Message));
                return;
            }

            XElement answer;
            try
            {
                answer = Answer(request);
            }
            catch (SoapFault fault)
            {
                answer = Fault(fault.Code, fault.Message);
            }
            await Reply(context, answer);
        }

        static XElement Answer(XElement request)
        {
            string operation = request.Name.LocalName;
            switch (operation)
            {
                case "GetDepotManager":
                    This(request, "ServiceInstance");
                    return Response(operation, Reference("returnval", "DepotManager"));
                case "QueryDepotManagerChannels":
                    This(request, "DepotManager");
                    XElement filter = request.Element(If + "channelFilter");
                    List<string> urls = filter == null
                        ? new List<string>()
                        : filter.Elements(If + "matchDepotUrl").Select(e => e.Value).ToList();
                    IEnumerable<Depot> matching = urls.Count == 0 ? depots : depots.Where(d => urls.Contains(d.Url));
                    return Response(operation, matching.SelectMany(d => d.Channels.Select(channel =>
                        new XElement(If + "returnval",
                            new XElement(If + "name", channel),
                            new XElement(If + "depotUrl", d.Url)))).ToArray());
                // Only GetDepotManager and QueryDepotManagerChannels are answered. Any other
                // operation gets a Client fault here, whereas the server this imitates answers
                // many more operations.
                default:
                    throw new SoapFault("Client", "Operation not supported by this server: " + operation);
            }
        }

        // Checks that _this names a managed object of the given type that the server holds.
        static void This(XElement request, string type)
        {
            XElement self = request.Element(If + "_this");
            string selfType = (string)self?.Attribute("type");
            string value;
            if (self == null || selfType != type || !managedObjects.TryGetValue(selfType, out value) || value != self.Value)
                throw new SoapFault("Client", "Managed object not found: " + (self == null ? "(none)" : selfType + ":" + self.Value));
        }

        static XElement Reference(string element, string type)
        {
            return new XElement(If + element, new XAttribute("type", type), managedObjects[type]);
        }

        static XElement Response(string operation, params object[] content)
        {
            return new XElement(If + (operation + "Response"), content);
        }

        static XElement Fault(string code, string message)
        {
            return new XElement(Soap + "Fault",
                new XElement("faultcode", "soapenv:" + code),
                new XElement("faultstring", message));
        }

        static async Task Reply(HttpContext context, XElement body)
        {
            var envelope = new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
                new XElement(Soap + "Body", body));
            context.Response.StatusCode = body.Name == Soap + "Fault" ? 500 : 200;
            context.Response.ContentType = "text/xml; charset=utf-8";
            await context.Response.WriteAsync("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
        }
    }

    class SoapFault : Exception
    {
        public string Code { get; }
        public SoapFault(string code, string message) : base(message) { Code = code; }
    }
}
