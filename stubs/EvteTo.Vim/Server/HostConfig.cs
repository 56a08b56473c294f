// Stand-in for the Vim server (in-process): the host's syslog server as esxcli (system.syslog.config) reads and sets it,
// kept in the host's advanced option Syslog.global.logHost; the round robin limits of its LUNs (storage.nmp.psp.roundrobin.deviceconfig); a host's VMs leaving it for maintenance or standby; written from
// the callers in this project.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private const string SyslogLogHostOption = "Syslog.global.logHost";

      /// <summary>
      /// Before a host enters maintenance mode or standby: in a cluster whose DRS is on and fully automated its powered-on VMs
      /// (and with evacuatePoweredOff its other VMs) move to another host of the cluster that is connected, powered on and not
      /// in maintenance; elsewhere, or with no such host, powered-on VMs keep the host from going.
      /// </summary>
      private void Evacuate(HostSystem host, bool evacuatePoweredOff)
      {
         var vms = (host.Vm ?? new ManagedObjectReference[0]).Where(Exists).Select(r => (VirtualMachine)Get(r)).Where(v => evacuatePoweredOff || v.Runtime.PowerState != VirtualMachinePowerState.poweredOff).ToList();
         if (vms.Count == 0) return;
         var cluster = host.Parent != null && Exists(host.Parent) ? Get(host.Parent) as ClusterComputeResource : null;
         var automated = cluster != null && Equals(Val(cluster.ConfigurationEx, "drsConfig.enabled"), true) && Equals(Val(cluster.ConfigurationEx, "drsConfig.defaultVmBehavior"), DrsBehavior.fullyAutomated);
         var target = !automated ? null : cluster.Host.Where(r => !r.Equals(host.MoRef)).Select(r => (HostSystem)Get(r)).FirstOrDefault(h => h.Runtime.ConnectionState == HostSystemConnectionState.connected &&
            h.Runtime.InMaintenanceMode != true && Equals(Val(h.Runtime, "powerState"), HostSystemPowerState.poweredOn));
         if (target == null)
         {
            if (PoweredOnVms(host).Any()) throw Faults.Raise(new InvalidState(), "The host has powered on virtual machines.");
            return;
         }
         foreach (var vm in vms) { MoveVmToHost(vm, target); RefreshVm(vm); }
      }

      /// <summary>The esxcli commands of the host configuration: get and set of the syslog configuration and of the round robin limits of a LUN.</summary>
      private static CliCommand[] HostConfigCli()
      {
         return new[]
         {
            new CliCommand { Type = "vim.EsxCLI.system.syslog.config", Method = "get", Result = "vim.EsxCLI.system.syslog.config.get.Config",
               Fields = new[] { "RemoteHost" }, Call = (s, h, a) => new[] { new object[] { s.LogHost(h) } } },
            new CliCommand { Type = "vim.EsxCLI.system.syslog.config", Method = "set", Result = "boolean",
               Params = new[] { "loghost?", "reset?" }, Call = (s, h, a) => new[] { new object[] { s.SetLogHost(h, a) } } },
            new CliCommand { Type = "vim.EsxCLI.storage.nmp.psp.roundrobin.deviceconfig", Method = "get", Result = "vim.EsxCLI.storage.nmp.psp.roundrobin.deviceconfig.get.DeviceConfig",
               Fields = new[] { "Device", "ByteLimit", "IOOperationLimit", "LimitType" }, Params = new[] { "device" }, Call = (s, h, a) => new[] { s.RoundRobinConfig(h, a) } },
            new CliCommand { Type = "vim.EsxCLI.storage.nmp.psp.roundrobin.deviceconfig", Method = "set", Result = "boolean",
               Params = new[] { "device", "type?", "iops?", "bytes?" }, Call = (s, h, a) => { s.RoundRobinConfig(h, a); return new[] { new object[] { true } }; } },
         };
      }

      /// <summary>The text of an esxcli argument as sent ("&lt;name xmlns=...&gt;value&lt;/name&gt;", repeated for lists).</summary>
      private static string CliArgument(string val)
      {
         if (string.IsNullOrEmpty(val)) return string.Empty;
         var doc = new XmlDocument { XmlResolver = null };
         doc.LoadXml("<a>" + val + "</a>");
         return doc.DocumentElement.InnerText;
      }

      private OptionManager AdvancedOptions(HostSystem host) { return (OptionManager)Get(host.ConfigManager.AdvancedOption); }

      /// <summary>The remote log host ("host:port"), "&lt;none&gt;" when none is set.</summary>
      private string LogHost(HostSystem host)
      {
         var option = (AdvancedOptions(host).Setting ?? new OptionValue[0]).FirstOrDefault(o => o.Key == SyslogLogHostOption);
         var value = option == null ? null : option.Value as string;
         return string.IsNullOrEmpty(value) ? "<none>" : value;
      }

      /// <summary>Sets the remote log host (loghost) or resets it to none (reset=loghost); other settings are not kept.</summary>
      private bool SetLogHost(HostSystem host, IDictionary<string, string> arguments)
      {
         string value;
         if (arguments.TryGetValue("reset", out value))
         {
            if (value != "loghost") throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "reset"), "The syslog setting " + value + " cannot be reset.");
            value = string.Empty;
         }
         else if (!arguments.TryGetValue("loghost", out value))
         {
            throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "loghost"), "No syslog setting given.");
         }
         OptionManager_UpdateOptions(AdvancedOptions(host), new[] { new OptionValue { Key = SyslogLogHostOption, Value = value } });
         return true;
      }

      /// <summary>The path switching limits of a LUN using round robin (set: of the type given, iops or bytes); 1000 I/Os and 10 MB when none was set.</summary>
      private object[] RoundRobinConfig(HostSystem host, IDictionary<string, string> arguments)
      {
         string device, type, value;
         arguments.TryGetValue("device", out device);
         if (!((string)Val(Lun((HostStorageSystem)Get(host.ConfigManager.StorageSystem), device ?? string.Empty), "policy.policy") ?? string.Empty).ToLowerInvariant().EndsWith("rr"))
            throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "device"), "The device " + device + " does not use the round robin path selection policy.");
         var config = HostBag(host, "roundrobin/" + device);
         if (arguments.TryGetValue("type", out type) && arguments.TryGetValue(type, out value)) { config[type] = value; config["type"] = type == "iops" ? "Iops" : "Bytes"; }
         return new object[] { device, config.TryGetValue("bytes", out value) ? value : "10485760", config.TryGetValue("iops", out value) ? value : "1000", config.TryGetValue("type", out value) ? value : "Default" };
      }
   }
}
