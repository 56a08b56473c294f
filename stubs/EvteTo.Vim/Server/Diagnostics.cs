// Stand-in for the Vim server (in-process): the diagnostic manager, whose logs are the server's own event and task
// history, written from the callers in this project. A log bundle is a .tgz of those logs written under the temp folder;
// the server's loopback endpoint serves it at "http://127.0.0.1:port/downloads/<file>".
using System;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private static readonly string[] s_logKeys = { "events", "tasks" };
      private int _bundleCount;

      /// <summary>The logs of the server (host null) or of one host: its events and its tasks.</summary>
      internal DiagnosticManagerLogDescriptor[] DiagnosticManager_QueryDescriptions(DiagnosticManager dm, ManagedObjectReference host)
      {
         var creator = host == null ? Name : Get<HostSystem>(host).Name;
         return s_logKeys.Select(key => new DiagnosticManagerLogDescriptor
         {
            Key = key, FileName = key + ".log", Creator = creator, Format = "plain", MimeType = "text/plain",
            Info = new Description { Label = key == "events" ? "Events" : "Tasks", Summary = "The " + key + " of " + creator }
         }).ToArray();
      }

      /// <summary>Lines start..start+lines-1 of a log (1-based; start 1 and 1000 lines when not given).</summary>
      internal DiagnosticManagerLogHeader DiagnosticManager_BrowseDiagnosticLog(DiagnosticManager dm, ManagedObjectReference host, string key, int? start, int? lines)
      {
         var all = LogLines(host, key);
         var first = Math.Max(1, start ?? 1);
         var text = all.Skip(first - 1).Take(lines ?? 1000).ToArray();
         return new DiagnosticManagerLogHeader { LineStart = first, LineEnd = first + text.Length - 1, LineText = text };
      }

      /// <summary>One bundle for the server (when includeDefault or no host is given) and one per host.</summary>
      internal DiagnosticManagerBundleInfo[] DiagnosticManager_GenerateLogBundles(DiagnosticManager dm, bool includeDefault, ManagedObjectReference[] host)
      {
         var hosts = host ?? new ManagedObjectReference[0];
         foreach (var h in hosts) Get<HostSystem>(h);
         var bundles = new List<DiagnosticManagerBundleInfo>();
         if (includeDefault || hosts.Length == 0) bundles.Add(WriteBundle(null));
         bundles.AddRange(hosts.Select(WriteBundle));
         return bundles.ToArray();
      }

      private List<string> LogLines(ManagedObjectReference host, string key)
      {
         if (host != null) Get<HostSystem>(host);
         if (key == "events")
         {
            // A host's log holds the events of the host, of its compute resource and of the VMs on it.
            var own = host == null ? null : new HashSet<ManagedObjectReference>(All<VirtualMachine>().Where(v => host.Equals(Val(v, "runtime.host"))).Select(v => v.MoRef)) { host, Get<HostSystem>(host).Parent };
            return _events.Where(e => host == null || (_eventEntity[e] != null && own.Contains(_eventEntity[e])))
               .Select(e => e.CreatedTime.ToString("o") + " " + _eventText[e]).ToList();
         }
         if (key == "tasks")
         {
            return All<Task>().Select(t => t.Info).Where(i => i != null && (host == null || host.Equals(i.Entity))).OrderBy(i => i.StartTime)
               .Select(i => string.Format("{0:o} {1} {2} {3}{4}", i.StartTime, i.Name, EntityName(i.Entity), i.State,
                  i.Error == null ? "" : ": " + i.Error.LocalizedMessage)).ToList();
         }
         throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "key"), "The log key " + key + " is not known.");
      }

      private string EntityName(ManagedObjectReference moRef)
      {
         var entity = Exists(moRef) ? Get(moRef) as ManagedEntity : null;
         return entity != null ? entity.Name : moRef == null ? "-" : moRef.Value;
      }

      private DiagnosticManagerBundleInfo WriteBundle(ManagedObjectReference host)
      {
         var owner = host == null ? Name : Get<HostSystem>(host).Name;
         var dir = BundleFolder();
         Directory.CreateDirectory(dir);
         var file = System.IO.Path.Combine(dir, "vm-support-" + SafeName(owner) + "-" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "-" + (++_bundleCount) + ".tgz");
         using (var stream = File.Create(file))
         using (var gzip = new GZipStream(stream, CompressionLevel.Optimal))
         using (var tar = new TarWriter(gzip))
         {
            foreach (var key in s_logKeys)
            {
               var data = Encoding.UTF8.GetBytes(string.Join("\n", LogLines(host, key)) + "\n");
               tar.WriteEntry(new PaxTarEntry(TarEntryType.RegularFile, key + ".log") { DataStream = new MemoryStream(data) });
            }
         }
         var url = _endpoint == null ? new Uri(file).AbsoluteUri : new Uri(new Uri(_endpoint.Url), "/downloads/").AbsoluteUri + System.IO.Path.GetFileName(file);
         return new DiagnosticManagerBundleInfo { System = host, Url = url };
      }

      private string BundleFolder()
      {
         return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vim-server-stand-in", SafeName(Name), "bundles");
      }

      /// <summary>The bundle file of this name the server wrote, or null.</summary>
      internal string BundleFile(string name)
      {
         var file = System.IO.Path.Combine(BundleFolder(), System.IO.Path.GetFileName(name));
         return name.EndsWith(".tgz") && File.Exists(file) ? file : null;
      }

      private static string SafeName(string name)
      {
         return new string(name.Select(c => System.IO.Path.GetInvalidFileNameChars().Contains(c) || c == ':' ? '_' : c).ToArray());
      }
   }
}
