// Stand-in for the Vim server: the internal API operations its loopback SOAP endpoint answers (licence data, esxtop, service content), computed from the server's state; written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using I49 = InternalVimApi_49;
using I51 = InternalVimApi_51;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private static readonly ManagedObjectReference s_licenseManager = new ManagedObjectReference("LicenseManager", "LicenseManager");
      private static readonly ManagedObjectReference s_licenseDataManager = new ManagedObjectReference("LicenseDataManager", "LicenseDataManager");
      private static readonly ManagedObjectReference s_serviceManager = new ManagedObjectReference("ServiceManager", "ServiceManager");
      private static readonly ManagedObjectReference s_serviceDirectory = new ManagedObjectReference("ServiceDirectory", "ServiceDirectory");

      /// <summary>Licence data as the commands gave it, by entity; the stand-in validates and issues no licence.</summary>
      private readonly Dictionary<ManagedObjectReference, I51.LicenseDataManagerLicenseData> _licenseData = new Dictionary<ManagedObjectReference, I51.LicenseDataManagerLicenseData>();
      private readonly Dictionary<ManagedObjectReference, I51.LicenseDataManagerLicenseData> _appliedLicenseData = new Dictionary<ManagedObjectReference, I51.LicenseDataManagerLicenseData>();

      private SoapEndpoint _endpoint;

      /// <summary>The URL of this server's loopback endpoint; started on first use at the port asked for when it can be had.</summary>
      internal string EndpointUrl(int port)
      {
         lock (_lock)
         {
            if (_endpoint == null) _endpoint = SoapEndpoint.Start(this, port);
            return _endpoint.Url;
         }
      }

      /// <summary>Runs one internal API operation; the results are the return value (if any).</summary>
      internal object[] RunInternal(string sessionKey, string operation, object[] args)
      {
         lock (_lock)
         {
            if (operation != "RetrieveServiceContent") CheckSession(sessionKey);
            switch (operation)
            {
               case "RetrieveServiceContent":
                  CheckThis(args[0], "ServiceInstance");
                  return new object[] { InternalServiceContent() };
               case "RetrieveInternalContent":
                  CheckThis(args[0], "ServiceInstance");
                  return new object[] { new I49.InternalServiceInstanceContent { serviceManager = To49(s_serviceManager), serviceDirectory = To49(s_serviceDirectory) } };
               case "QueryServiceEndpointList":
                  CheckThis(args[0], s_serviceDirectory.Value);
                  return new object[] { new[] { new I51.ServiceEndpoint { instanceUuid = _content.About.InstanceUuid, instanceName = Name, protocol = "vimApi" } } };
               case "RetrieveProperties":
                  return new object[] { RetrieveServices((I49.PropertyFilterSpec[])args[1]) };
               case "ExecuteSimpleCommand":
                  return new object[] { EsxTop((I49.ManagedObjectReference)args[0], (string[])args[1]) };
               case "QueryLicenseDataManager":
                  CheckThis(args[0], s_licenseManager.Value);
                  return new object[] { To51(s_licenseDataManager) };
               case "QueryEntityLicenseData":
                  CheckThis(args[0], s_licenseDataManager.Value);
                  return new object[] { _licenseData.Where(e => Exists(e.Key) && HasKeys(e.Value)).Select(e => new I51.LicenseDataManagerEntityLicenseData { key = To51(e.Key), licenseData = e.Value }).ToArray() };
               case "QueryAssociatedLicenseData":
                  CheckThis(args[0], s_licenseDataManager.Value);
                  return new object[] { AssociatedLicenseData(Entity(args[1]), (bool)args[2]) };
               case "UpdateAssociatedLicenseData":
                  CheckThis(args[0], s_licenseDataManager.Value);
                  var entity = Entity(args[1]).MoRef;
                  if (args[2] == null) _licenseData.Remove(entity); else _licenseData[entity] = (I51.LicenseDataManagerLicenseData)args[2];
                  return new object[0];
               case "ApplyAssociatedLicenseData":
                  CheckThis(args[0], s_licenseDataManager.Value);
                  var target = Entity(args[1]);
                  _appliedLicenseData[target.MoRef] = AssociatedLicenseData(target, true);
                  return new object[0];
               case "RetrieveDynamicTypeManager":
                  return new object[] { To51(new ManagedObjectReference("InternalDynamicTypeManager", "dtm-" + HostOfCli(args[0], "").MoRef.Value)) };
               case "RetrieveManagedMethodExecuter":
                  return new object[] { To51(new ManagedObjectReference("ReflectManagedMethodExecuter", "mme-" + HostOfCli(args[0], "").MoRef.Value)) };
               case "DynamicTypeMgrQueryMoInstances":
                  HostOfCli(args[0], "dtm-");
                  return new object[] { s_cli.GroupBy(c => c.Id).Select(g => new I51.DynamicTypeMgrMoInstance { id = g.Key, moType = g.First().Type }).ToArray() };
               case "DynamicTypeMgrQueryTypeInfo":
                  HostOfCli(args[0], "dtm-");
                  return new object[] { CliTypeInfo(((I51.DynamicTypeMgrTypeFilterSpec)args[1] ?? new I51.DynamicTypeMgrTypeFilterSpec()).typeSubstr) };
               case "ExecuteSoap":
                  // A command that fails answers with the fault in its result, as the method executer does.
                  var cliHost = HostOfCli(args[0], "mme-");
                  try { return new object[] { ExecuteCli(cliHost, (string)args[1], (string)args[3], args.Length > 4 ? args[4] as Array : null) }; }
                  catch (VimException e) { return new object[] { new I51.ReflectManagedMethodExecuterSoapResult { fault = new I51.ReflectManagedMethodExecuterSoapFault { faultMsg = e.Message } } }; }
            }
            throw Faults.Raise(new NotSupported(), "The operation " + operation + " is not supported by this server.");
         }
      }

      private static void CheckThis(object moRef, string value)
      {
         var v = moRef == null ? null : (string)moRef.GetType().GetProperty("Value").GetValue(moRef);
         if (v != value) throw Faults.Raise(Faults.With(new ManagedObjectNotFound(), "obj", moRef), "The object " + v + " has no such method.");
      }

      private ManagedEntity Entity(object moRef)
      {
         var m = (I51.ManagedObjectReference)moRef;
         if (m == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "entity"), "No entity given.");
         var obj = Get(new ManagedObjectReference(m.type, m.Value)) as ManagedEntity;
         if (obj == null) throw Faults.Raise(new ManagedObjectNotFound(), "The object " + m.Value + " is no inventory entity.");
         return obj;
      }

      private static bool HasKeys(I51.LicenseDataManagerLicenseData data)
      {
         return data != null && data.licenseKeys != null && data.licenseKeys.Length > 0;
      }

      /// <summary>The entity's own licence data, or (followInheritance) per type id the nearest one up the parent chain; null when there is none.</summary>
      private I51.LicenseDataManagerLicenseData AssociatedLicenseData(ManagedEntity entity, bool followInheritance)
      {
         I51.LicenseDataManagerLicenseData own;
         _licenseData.TryGetValue(entity.MoRef, out own);
         if (!followInheritance) return own;
         var keys = new List<I51.LicenseDataManagerLicenseKeyEntry>();
         for (var e = entity; e != null; e = e.Parent != null && Exists(e.Parent) ? Get(e.Parent) as ManagedEntity : null)
         {
            I51.LicenseDataManagerLicenseData data;
            if (!_licenseData.TryGetValue(e.MoRef, out data) || data.licenseKeys == null) continue;
            keys.AddRange(data.licenseKeys.Where(k => k != null && !keys.Any(n => n.key == k.key)));
         }
         return keys.Count == 0 ? null : new I51.LicenseDataManagerLicenseData { licenseKeys = keys.ToArray() };
      }

      // ---- esxcli: a dynamic type manager and a method executer per host ----

      /// <summary>One esxcli command: its managed type and method, and the data type of what it returns (fields "Name" or "Name[]" for lists of strings,
      /// "Name:type" for data of another type, given as XElements; no fields: a plain value); a command with parameters (string; "name?" for an
      /// optional one) runs Call with the arguments given. Its object is "ha-cli-handler-..." after its type, unless it names another (Moid).</summary>
      private sealed class CliCommand
      {
         public string Type, Method, Result, Moid;
         public bool Many;
         public string[] Fields, Params;
         public Func<VimServer, HostSystem, IEnumerable<object[]>> Rows;
         public Func<VimServer, HostSystem, IDictionary<string, string>, IEnumerable<object[]>> Call;
         public string Id { get { return Moid ?? "ha-cli-handler-" + Type.Substring("vim.EsxCLI.".Length).Replace('.', '-'); } }
         public string Wsdl(string name) { return char.ToUpperInvariant(name[0]) + name.Substring(1).Replace(".", string.Empty); }
      }

      private static readonly CliCommand[] s_cli = new[]
      {
         new CliCommand { Type = "vim.EsxCLI.network.nic", Method = "list", Many = true, Result = "vim.EsxCLI.network.nic.list.Nic",
            Fields = new[] { "Name", "Link", "Speed", "Duplex", "MACAddress", "MTU" }, Rows = (s, h) => s.CliNics(h) },
         new CliCommand { Type = "vim.EsxCLI.network.vswitch.standard", Method = "list", Many = true, Result = "vim.EsxCLI.network.vswitch.standard.list.VirtualSwitch",
            Fields = new[] { "Name", "NumPorts", "UsedPorts", "MTU", "Uplinks[]", "Portgroups[]" }, Rows = (s, h) => s.CliSwitches(h) },
         new CliCommand { Type = "vim.EsxCLI.storage.core.adapter", Method = "list", Many = true, Result = "vim.EsxCLI.storage.core.adapter.list.ScsiAdapter",
            Fields = new[] { "HBAName", "Driver", "LinkState", "Description" }, Rows = (s, h) => s.CliAdapters(h) },
         new CliCommand { Type = "vim.EsxCLI.system.hostname", Method = "get", Result = "vim.EsxCLI.system.hostname.get.HostName",
            Fields = new[] { "HostName", "DomainName", "FullyQualifiedDomainName" }, Rows = (s, h) => s.CliHostName(h) },
         new CliCommand { Type = "vim.EsxCLI.system.version", Method = "get", Result = "vim.EsxCLI.system.version.get.Version",
            Fields = new[] { "Product", "Version", "Build" }, Rows = (s, h) => new[] { new[] { Val(h, "config.product.name"), Val(h, "config.product.version"), Val(h, "config.product.build") } } },
         new CliCommand { Moid = "ha-dynamic-type-manager-local-cli-cliinfo", Type = "vim.CLIInfo", Method = "FetchCLIInfo", Result = "vim.CLIInfo.Info", Params = new[] { "typeName" },
            Fields = new[] { "name", "displayName", "help", "method:vim.CLIInfo.Method[]" }, Call = (s, h, a) => CliHelp(a) },
      }.Concat(HostConfigCli()).ToArray();

      /// <summary>The data types of the esxcli help besides the results of the commands (fields as in CliCommand).</summary>
      private static readonly Dictionary<string, string[]> s_cliHelpTypes = new Dictionary<string, string[]>
      {
         { "vim.CLIInfo.Method", new[] { "name", "displayName", "help", "param:vim.CLIInfo.Param[]", "hints:vim.KeyValue[]", "ret:vim.CLIInfo.Param" } },
         { "vim.CLIInfo.Param", new[] { "name", "displayName", "help", "default", "constraint[]", "aliases[]" } },
      };

      /// <summary>The help of an esxcli namespace ("vim.EsxCLI.system.hostname"): its commands with their parameters, as this table declares them.</summary>
      private static IEnumerable<object[]> CliHelp(IDictionary<string, string> arguments)
      {
         string type;
         arguments.TryGetValue("typeName", out type);
         if (type == null || !type.StartsWith("vim.EsxCLI.") || !s_cli.Any(c => c.Type == type || c.Type.StartsWith(type + "."))) throw Faults.Raise(new NotFound(), "The esxcli namespace " + type + " is not known.");
         var words = "esxcli " + type.Substring("vim.EsxCLI.".Length).Replace('.', ' ');
         var methods = s_cli.Where(c => c.Type == type).Select(c => new XElement("method", new XElement("name", c.Method), new XElement("displayName", c.Method), new XElement("help", words + " " + c.Method),
            (c.Params ?? new string[0]).Select(p => new XElement("param", new XElement("name", p.TrimEnd('?')), new XElement("displayName", p.TrimEnd('?')), new XElement("help", p.EndsWith("?") ? "optional" : "required"))))).ToArray();
         return new[] { new object[] { type, type.Substring(type.LastIndexOf('.') + 1), words, methods } };
      }

      /// <summary>The host of a host reference, or of a "dtm-"/"mme-" reference made for it.</summary>
      private HostSystem HostOfCli(object moRef, string prefix)
      {
         var m = (I51.ManagedObjectReference)moRef;
         var value = m == null || m.Value == null || !m.Value.StartsWith(prefix) ? null : m.Value.Substring(prefix.Length);
         if (HostAgent && m != null && m.Value == "ha-dynamic-type-manager") value = All<HostSystem>().Single().MoRef.Value;
         var host = value == null ? null : Get(new ManagedObjectReference("HostSystem", value)) as HostSystem;
         if (host == null) throw Faults.Raise(Faults.With(new ManagedObjectNotFound(), "obj", moRef), "No host for " + (m == null ? null : m.Value) + ".");
         return host;
      }

      private static I51.DynamicTypeMgrAllTypeInfo CliTypeInfo(string typeSubstr)
      {
         var commands = s_cli.Where(c => string.IsNullOrEmpty(typeSubstr) || c.Type.Contains(typeSubstr) || c.Result.Contains(typeSubstr)).ToList();
         return new I51.DynamicTypeMgrAllTypeInfo
         {
            managedTypeInfo = commands.Where(c => string.IsNullOrEmpty(typeSubstr) || c.Type.Contains(typeSubstr)).GroupBy(c => c.Type).Select(g => new I51.DynamicTypeMgrManagedTypeInfo
            {
               name = g.Key, wsdlName = g.First().Wsdl(g.Key), version = "vim25/5.0",
               method = g.Select(c => new I51.DynamicTypeMgrMethodTypeInfo { name = c.Method, wsdlName = c.Wsdl(c.Type) + char.ToUpperInvariant(c.Method[0]) + c.Method.Substring(1), version = "vim25/5.0",
                  paramTypeInfo = c.Params == null ? null : c.Params.Select(p => new I51.DynamicTypeMgrParamTypeInfo { name = p.TrimEnd('?'), type = "string", version = "vim25/5.0",
                     annotation = p.EndsWith("?") ? new[] { new I51.DynamicTypeMgrAnnotation { name = "optional" } } : null }).ToArray(),
                  returnTypeInfo = new I51.DynamicTypeMgrParamTypeInfo { name = "result", type = c.Result + (c.Many ? "[]" : string.Empty), version = "vim25/5.0" } }).ToArray()
            }).ToArray(),
            dataTypeInfo = commands.Where(c => c.Fields != null && (string.IsNullOrEmpty(typeSubstr) || c.Result.Contains(typeSubstr))).Select(c => new KeyValuePair<string, string[]>(c.Result, c.Fields))
               .Concat(s_cliHelpTypes.Where(t => string.IsNullOrEmpty(typeSubstr) || t.Key.Contains(typeSubstr))).Select(t => new I51.DynamicTypeMgrDataTypeInfo
            {
               name = t.Key, wsdlName = char.ToUpperInvariant(t.Key[0]) + t.Key.Substring(1).Replace(".", string.Empty), version = "vim25/5.0",
               property = t.Value.Select(f => new I51.DynamicTypeMgrPropertyTypeInfo { name = f.Split(':')[0].TrimEnd('[', ']'), type = f.Contains(':') ? f.Split(':')[1] : f.EndsWith("[]") ? "string[]" : "string", version = "vim25/5.0" }).ToArray()
            }).ToArray()
         };
      }

      /// <summary>Runs "type.method" on the host; the response holds one DataObject element per row (lists) or the obj element (single results).</summary>
      private I51.ReflectManagedMethodExecuterSoapResult ExecuteCli(HostSystem host, string moid, string method, Array arguments)
      {
         var command = s_cli.FirstOrDefault(c => c.Id == moid && c.Type + "." + c.Method == method);
         if (command == null) throw Faults.Raise(new NotSupported(), "The esxcli method " + method + " of " + moid + " is not known.");
         var xml = new StringBuilder("<obj xmlns=\"urn:vim25\">");
         var given = (arguments ?? new object[0]).Cast<object>().ToDictionary(a => (string)Val(a, "name"), a => CliArgument((string)Val(a, "val")));
         foreach (var row in command.Call != null ? command.Call(this, host, given) : command.Rows(this, host))
         {
            if (command.Fields == null) { xml.Append(System.Security.SecurityElement.Escape(Convert.ToString(row[0], CultureInfo.InvariantCulture))); continue; }
            if (command.Many) xml.Append("<DataObject>");
            for (int i = 0; i < command.Fields.Length; i++)
            {
               var name = command.Fields[i].Split(':')[0].TrimEnd('[', ']');
               if (row[i] is XElement[]) { foreach (var e in (XElement[])row[i]) xml.Append(e.ToString(SaveOptions.DisableFormatting)); continue; }
               var items = row[i] is string[] ? (string[])row[i] : new[] { Convert.ToString(row[i], CultureInfo.InvariantCulture) };
               foreach (var item in items) xml.Append('<').Append(name).Append('>').Append(System.Security.SecurityElement.Escape(item ?? string.Empty)).Append("</").Append(name).Append('>');
            }
            if (command.Many) xml.Append("</DataObject>");
         }
         return new I51.ReflectManagedMethodExecuterSoapResult { response = xml.Append("</obj>").ToString() };
      }

      private HostNetworkInfo NetworkOf(HostSystem host) { return (HostNetworkInfo)Val(Get(host.ConfigManager.NetworkSystem), "networkInfo"); }

      private IEnumerable<object[]> CliNics(HostSystem host)
      {
         var network = NetworkOf(host);
         foreach (var nic in network.Pnic ?? new PhysicalNic[0])
         {
            var vswitch = (network.Vswitch ?? new HostVirtualSwitch[0]).FirstOrDefault(s => ((Val(s, "spec.bridge.nicDevice") as string[]) ?? new string[0]).Contains(nic.Device));
            yield return new object[] { nic.Device, nic.LinkSpeed != null ? "Up" : "Down", nic.LinkSpeed == null ? 0 : Num(nic, "linkSpeed.speedMb"), Equals(Val(nic, "linkSpeed.duplex"), false) ? "Half" : "Full", nic.Mac, vswitch == null ? 1500 : vswitch.Mtu ?? 1500 };
         }
      }

      private IEnumerable<object[]> CliSwitches(HostSystem host)
      {
         var network = NetworkOf(host);
         foreach (var s in network.Vswitch ?? new HostVirtualSwitch[0])
         {
            var portgroups = (network.Portgroup ?? new HostPortGroup[0]).Where(p => Equals(Val(p, "spec.vswitchName"), s.Name)).Select(p => (string)Val(p, "spec.name")).ToArray();
            yield return new object[] { s.Name, s.NumPorts, s.NumPorts - s.NumPortsAvailable, s.Mtu ?? 1500, (Val(s, "spec.bridge.nicDevice") as string[]) ?? new string[0], portgroups };
         }
      }

      private IEnumerable<object[]> CliAdapters(HostSystem host)
      {
         foreach (var hba in ((HostStorageSystem)Get(host.ConfigManager.StorageSystem)).StorageDeviceInfo.HostBusAdapter ?? new HostHostBusAdapter[0])
         {
            yield return new object[] { hba.Device, hba.Driver, hba.Status == "online" ? "online" : hba.Status == "offline" ? "offline" : "link-n/a", hba.Device + " " + hba.Model };
         }
      }

      private IEnumerable<object[]> CliHostName(HostSystem host)
      {
         var dns = Val(NetworkOf(host), "dnsConfig");
         var name = (string)Val(dns, "hostName") ?? host.Name;
         var domain = (string)Val(dns, "domainName") ?? string.Empty;
         yield return new object[] { name, domain, domain.Length == 0 ? name : name + "." + domain };
      }

      private static I49.ManagedObjectReference To49(ManagedObjectReference m) { return m == null ? null : new I49.ManagedObjectReference { type = m.Type, Value = m.Value }; }

      private static I51.ManagedObjectReference To51(ManagedObjectReference m) { return m == null ? null : new I51.ManagedObjectReference { type = m.Type, Value = m.Value }; }

      /// <summary>The service content with the references its class carries, taken from this server's content by name; plus the licence manager.</summary>
      private I49.ServiceContent InternalServiceContent()
      {
         var result = new I49.ServiceContent { licenseManager = To49(s_licenseManager) };
         foreach (var p in typeof(I49.ServiceContent).GetProperties().Where(p => p.PropertyType == typeof(I49.ManagedObjectReference) && p.CanWrite))
         {
            var own = typeof(ServiceContent).GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (own != null && own.PropertyType == typeof(ManagedObjectReference) && own.GetValue(_content) != null) p.SetValue(result, To49((ManagedObjectReference)own.GetValue(_content)));
         }
         return result;
      }

      // ---- esxtop ----

      /// <summary>The "service" property of the service manager: one esxtop service per host. Other objects are not served here.</summary>
      private I49.ObjectContent[] RetrieveServices(I49.PropertyFilterSpec[] specSet)
      {
         var result = new List<I49.ObjectContent>();
         foreach (var spec in specSet ?? new I49.PropertyFilterSpec[0])
         {
            foreach (var os in spec.objectSet ?? new I49.ObjectSpec[0])
            {
               // Only the service manager's "service" property can be read here, and any other
               // object faults with NotSupported. This differs from the vSphere property
               // collector, which retrieves properties of any managed object it is given.
               if (os.obj == null || os.obj.Value != s_serviceManager.Value) throw Faults.Raise(new NotSupported(), "Only the service manager is read through this endpoint.");
               var services = All<HostSystem>().OrderBy(h => h.MoRef.Value.Length).ThenBy(h => h.MoRef.Value, StringComparer.Ordinal)
                  .Select(h => new I49.ServiceManagerServiceInfo { service = new I49.ManagedObjectReference { type = "EsxtopService", Value = "esxtop-" + h.MoRef.Value } }).ToArray();
               var props = (spec.propSet ?? new I49.PropertySpec[0]).SelectMany(p => p.pathSet ?? new string[0]).Where(p => p == "service")
                  .Select(p => new I49.DynamicProperty { name = p, val = services }).ToArray();
               result.Add(new I49.ObjectContent { obj = os.obj, propSet = props });
            }
         }
         return result.ToArray();
      }

      // Counter types and fields; each counter row gives the values of these fields.
      private static readonly string[] s_esxTopCounters =
      {
         "Server|Name,CSTR|TimeStampInUsec,U64|UpTimeInUsec,U64|NumOfPCPU,U32|NumOfPNIC,U32|NumOfAdapter,U32|NumOfSchedGroup,U32",
         "PCPU|PCPUID,U32|UsedTimeInUsec,U64|NumOfVCPU,U32",
         "PNIC|NicName,CSTR|LinkUp,B|LinkSpeedInMbps,U32|FullDuplex,B|MTU,U32|PktsTx,U64|PktsRx,U64",
         "Adapter|AdapterName,CSTR|DriverName,CSTR|Status,CSTR|NumOfPath,U32",
         "Path|PathName,CSTR|AdapterName,CSTR|State,CSTR",
         "SchedGroup|GroupID,U32|GroupName,CSTR|IsVM,B|NumOfVCPU,U32|PoweredOn,B",
      };

      /// <summary>The esxtop commands: CounterInfo (counter types), FetchStats (topology and values of the host now), FreeStats.</summary>
      private string EsxTop(I49.ManagedObjectReference service, string[] arguments)
      {
         var hostRef = service == null || service.Value == null || !service.Value.StartsWith("esxtop-") ? null : new ManagedObjectReference("HostSystem", service.Value.Substring(7));
         if (hostRef == null || !Exists(hostRef)) throw Faults.Raise(Faults.With(new ManagedObjectNotFound(), "obj", hostRef), "No esxtop service " + (service == null ? null : service.Value) + ".");
         var host = Get<HostSystem>(hostRef);
         var command = arguments == null || arguments.Length == 0 ? null : arguments[0];
         switch (command)
         {
            case "CounterInfo": return string.Join("\n", s_esxTopCounters.Select(c => "|" + c + "|"));
            case "FetchStats": return FetchStats(host);
            case "FreeStats": return string.Empty;
         }
         throw Faults.Raise(new NotSupported(), "The esxtop command " + command + " is not known.");
      }

      private string FetchStats(HostSystem host)
      {
         var now = DateTime.UtcNow;
         var boot = Val(host, "runtime.bootTime") as DateTime? ?? now;
         var uptime = (long)(now - boot).TotalMilliseconds * 1000;
         var threads = Math.Max(1, Num(host, "hardware.cpuInfo.numCpuCores"));
         var network = (HostNetworkInfo)Val(Get(host.ConfigManager.NetworkSystem), "networkInfo");
         var storage = ((HostStorageSystem)Get(host.ConfigManager.StorageSystem)).StorageDeviceInfo;
         var pnics = ((Val(network, "pnic") as Array) ?? new object[0]).Cast<object>().ToList();
         var vswitches = ((Val(network, "vswitch") as Array) ?? new object[0]).Cast<object>().ToList();
         var hbas = (storage.HostBusAdapter ?? new HostHostBusAdapter[0]).ToList();
         var paths = ((Val(storage, "multipathInfo.lun") as Array) ?? new object[0]).Cast<object>().SelectMany(l => ((Val(l, "path") as Array) ?? new object[0]).Cast<object>()).ToList();
         var vms = (host.Vm ?? new ManagedObjectReference[0]).Where(Exists).Select(v => Get<VirtualMachine>(v)).ToList();

         // Running vCPUs go to the physical CPUs in turn; a physical CPU with a vCPU counts as busy since boot.
         var vcpuOn = new int[threads];
         var next = 0;
         foreach (var vm in vms.Where(v => Equals(Val(v, "runtime.powerState"), VirtualMachinePowerState.poweredOn)))
         {
            for (int i = 0; i < Math.Max(1, Num(vm, "config.hardware.numCPU")); i++) vcpuOn[next++ % threads]++;
         }

         var topology = new StringBuilder();
         var values = new StringBuilder();
         Pairs(topology, "Server", "Name", host.Name, "PCPU", threads, "PNIC", pnics.Count, "Adapter", hbas.Count, "SchedGroup", vms.Count);
         Values(values, "Server", host.Name, ToUsec(now), uptime, threads, pnics.Count, hbas.Count, vms.Count);
         for (int i = 0; i < threads; i++)
         {
            Pairs(topology, "PCPU", "PCPUID", i);
            // In this stub a physical CPU's used time is never measured. It is either the whole
            // uptime, when a running vCPU was placed on it, or 0. On a real host, esxtop reports
            // the time the CPU was actually busy.
            Values(values, "PCPU", i, vcpuOn[i] > 0 ? uptime : 0L, vcpuOn[i]);
         }
         foreach (var nic in pnics)
         {
            var device = (string)Val(nic, "device");
            var vswitch = vswitches.FirstOrDefault(s => ((Val(s, "spec.bridge.nicDevice") as string[]) ?? new string[0]).Contains(device));
            Pairs(topology, "PNIC", "NicName", device);
            // The PktsTx and PktsRx counters are always 0 in this stub. On a real host, esxtop
            // gives the number of packets the NIC has sent and received.
            Values(values, "PNIC", device, Val(nic, "linkSpeed") != null, Num(nic, "linkSpeed.speedMb"), Equals(Val(nic, "linkSpeed.duplex"), true), vswitch == null ? 1500 : Num(vswitch, "mtu"), 0L, 0L);
         }
         foreach (var hba in hbas)
         {
            var hbaPaths = paths.Where(p => Convert.ToString(Val(p, "name")).StartsWith(Val(hba, "device") + ":")).ToList();
            Pairs(topology, "Adapter", "AdapterName", Val(hba, "device"), "Path", hbaPaths.Count);
            foreach (var p in hbaPaths) Pairs(topology, "Path", "PathName", Val(p, "name"));
            Values(values, "Adapter", Val(hba, "device"), Val(hba, "driver"), Val(hba, "status"), hbaPaths.Count);
            foreach (var p in hbaPaths) Values(values, "Path", Val(p, "name"), Val(hba, "device"), Val(p, "state"));
         }
         foreach (var vm in vms)
         {
            var id = int.Parse(vm.MoRef.Value.Substring(vm.MoRef.Value.LastIndexOf('-') + 1), CultureInfo.InvariantCulture);
            Pairs(topology, "SchedGroup", "GroupID", id);
            Values(values, "SchedGroup", id, vm.Name, true, Num(vm, "config.hardware.numCPU"), Equals(Val(vm, "runtime.powerState"), VirtualMachinePowerState.poweredOn));
         }
         return "==NUM-OF-OBJ==\n" + topology + "==COUNTER-VALUE==\n" + values;
      }

      private static long ToUsec(DateTime time) { return (time - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10; }

      /// <summary>A topology row of name/value pairs: "|PCPU|PCPUID,0|".</summary>
      private static void Pairs(StringBuilder sb, string name, params object[] items)
      {
         sb.Append('|').Append(name).Append('|');
         for (int i = 0; i + 1 < items.Length; i += 2) sb.Append(Field(items[i])).Append(',').Append(Field(items[i + 1])).Append('|');
         sb.Append('\n');
      }

      /// <summary>A counter row of values in the order of the counter's fields: "|PCPU|0|0|...|"; booleans are 1 or 0.</summary>
      private static void Values(StringBuilder sb, string name, params object[] items)
      {
         sb.Append('|').Append(name).Append('|');
         foreach (var item in items) sb.Append(Field(item)).Append('|');
         sb.Append('\n');
      }

      private static string Field(object value)
      {
         var v = value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value, CultureInfo.InvariantCulture);
         return (v ?? string.Empty).Replace('|', '/').Replace(',', ' ').Replace('\n', ' ');
      }
   }
}
