// Stand-in for the Vim server (in-process): host administration (the advanced options a host starts with, the accounts of a
// host reached directly, patches, host profiles and their compliance, diagnostic partitions, and firmware configuration
// bundles, kept in a folder under the temp dir and served on a loopback HTTP/HTTPS endpoint), written from the callers in
// this project.
using System;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using IOPath = System.IO.Path;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The advanced options a new host starts with.</summary>
      internal static OptionValue[] HostAdvancedOptions(string hostName)
      {
         // The list is fixed and far shorter than the advanced options of a real host: a new host
         // starts with only these thirteen, and Misc.HostName takes the part of the host name
         // before the first dot.
         var values = new object[]
         {
            "Misc.HostName", hostName.Split('.')[0],
            "Mem.ShareScanTime", 60, "Mem.ShareScanGHz", 4, "Mem.MemZipEnable", 1, "Disk.MaxLUN", 256, "Disk.SPCmdsToSwitch", 50,
            "Disk.SPBlksToSwitch", 2048, "Net.TcpipHeapSize", 0, "Net.TcpipHeapMax", 64, "Misc.BlueScreenTimeout", 0,
            "Config.HostAgent.log.level", "info", "UserVars.SuppressShellWarning", 0L, "Syslog.global.logHost", string.Empty
         };
         var result = new OptionValue[values.Length / 2];
         for (int i = 0; i < result.Length; i++) result[i] = new OptionValue { Key = (string)values[2 * i], Value = values[2 * i + 1] };
         return result;
      }

      // ---- accounts of a host reached directly ----

      /// <summary>The user directory of a host reached directly: its users (those who log in, with the description of their
      /// account) and groups, and who belongs to which.</summary>
      private UserSearchResult[] HostAccountsFound(string searchStr, string belongsToGroup, string belongsToUser, bool exactMatch, bool findUsers, bool findGroups)
      {
         var host = All<HostSystem>().Single();
         var members = HostBag(host, "members").Keys.Select(k => k.Split('/')).ToList();
         Func<string, bool> match = n => string.IsNullOrEmpty(searchStr) || (exactMatch ? n.Equals(searchStr, StringComparison.OrdinalIgnoreCase) : n.IndexOf(searchStr, StringComparison.OrdinalIgnoreCase) >= 0);
         var result = new List<UserSearchResult>();
         string description;
         if (findUsers)
         {
            foreach (var user in _users.Keys.Where(u => match(u) && (belongsToGroup == null || members.Any(m => m[0] == u && m[1] == belongsToGroup))))
            {
               string shell;
               result.Add(new PosixUserSearchResult { Principal = user, FullName = HostBag(host, "users").TryGetValue(user, out description) && description != "" ? description : user, Group = false,
                  ShellAccess = HostBag(host, "shell").TryGetValue(user, out shell) ? shell == "True" : user == "root" });
            }
         }
         if (findGroups)
         {
            foreach (var group in HostBag(host, "groups").Keys.Where(g => match(g) && (belongsToUser == null || members.Any(m => m[0] == belongsToUser && m[1] == g))))
            {
               result.Add(new UserSearchResult { Principal = group, FullName = HostBag(host, "groups")[group] != "" ? HostBag(host, "groups")[group] : group, Group = true });
            }
         }
         return result.ToArray();
      }

      /// <summary>A POSIX account spec sets whether the user may use the shell.</summary>
      private void KeepShellAccess(HostLocalAccountManager am, HostAccountSpec user)
      {
         var posix = user as HostPosixAccountSpec;
         if (posix != null) HostBag(HostOf(am), "shell")[user.Id] = posix.ShellAccess.ToString();
      }

      // ---- patches ----

      /// <summary>
      /// Installs patch files in order: a web location is fetched into the host's patch folder
      /// (&lt;temp&gt;/vim-server-stand-in/&lt;server&gt;/patches/&lt;host id&gt;/), a host location
      /// ("/vmfs/volumes/&lt;datastore&gt;/&lt;path&gt;") must name a file of that datastore. Each becomes the bulletin named
      /// after its file. The first location that fails ends the install with an error naming it (those before stay installed).
      /// </summary>
      private HostPatchManagerResult InstallPatches(HostSystem host, IEnumerable<string> locations)
      {
         var done = new List<HostPatchManagerStatus>();
         foreach (var location in locations)
         {
            var id = IOPath.GetFileNameWithoutExtension(location.Split('?')[0]);
            string error = null;
            if (location.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || location.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
               try
               {
                  using (var client = new System.Net.Http.HttpClient())
                  {
                     File.WriteAllBytes(IOPath.Combine(PatchFolder(host), IOPath.GetFileName(location.Split('?')[0])), client.GetByteArrayAsync(location).GetAwaiter().GetResult());
                  }
               }
               catch (System.Net.Http.HttpRequestException e)
               {
                  error = "Cannot download " + location + ": " + e.Message;
               }
            }
            else
            {
               var parts = location.Trim('/').Split(new[] { '/' }, 4);
               var ds = parts.Length == 4 && parts[0] == "vmfs" && parts[1] == "volumes" ? (host.Datastore ?? new ManagedObjectReference[0]).Select(r => Get<Datastore>(r)).FirstOrDefault(d => d.Name == parts[2] || ((string)Val(d, "summary.url") ?? "").TrimEnd('/').EndsWith("/" + parts[2])) : null;
               if (ds == null || !Files(ds).ContainsKey(parts[3])) error = "The file " + location + " was not found on the host.";
            }
            if (error != null)
            {
               return Make<HostPatchManagerResult>("xmlResult", "<esxupdate-response><version>1.0</version><error errorClass=\"MetadataDownloadError\"><errorDesc>" + System.Security.SecurityElement.Escape(error) + "</errorDesc><message>" + System.Security.SecurityElement.Escape(error) + "</message></error></esxupdate-response>");
            }
            HostBag(host, "patches")[id] = DateTime.UtcNow.ToString("o") + "|" + location;
            done.Add(Make<HostPatchManagerStatus>("id", id, "applicable", true, "installed", true, "reconnectRequired", false, "restartRequired", true));
         }
         return Make<HostPatchManagerResult>("xmlResult", "<esxupdate-response><version>1.0</version></esxupdate-response>", "status", done.ToArray());
      }

      private string PatchFolder(HostSystem host)
      {
         var dir = IOPath.Combine(IOPath.GetTempPath(), "vim-server-stand-in", SafeName(Name), "patches", host.MoRef.Value);
         Directory.CreateDirectory(dir);
         return dir;
      }

      // ---- host profiles ----

      /// <summary>The option a profile leaves to each host: its value is the input the profile requires.</summary>
      private const string HostSpecificOption = "Misc.HostName";

      private readonly Dictionary<ManagedObjectReference, OptionValue[]> _profileOptions = new Dictionary<ManagedObjectReference, OptionValue[]>();

      /// <summary>A profile holds the advanced options of its reference host as they were when it was made, or those of the
      /// exported profile it was imported from (all but the host-specific one).</summary>
      private void KeepProfileSettings(HostProfile profile, ManagedObjectReference host, string serialized)
      {
         var options = new List<OptionValue>();
         if (serialized != null)
         {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument { XmlResolver = null };
            try { doc.LoadXml(serialized); }
            catch (System.Xml.XmlException) { throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "profileConfigString"), "The profile is not an exported host profile."); }
            foreach (System.Xml.XmlElement o in doc.SelectNodes("/hostProfile/option"))
            {
               options.Add(new OptionValue { Key = o.GetAttribute("key"), Value = Convert.ChangeType(o.InnerText, Type.GetType(o.GetAttribute("type")), System.Globalization.CultureInfo.InvariantCulture) });
            }
         }
         else if (host != null)
         {
            options.AddRange(((OptionManager)Get(Get<HostSystem>(host).ConfigManager.AdvancedOption)).Setting.Where(o => o.Key != HostSpecificOption).Select(o => new OptionValue { Key = o.Key, Value = o.Value }));
         }
         _profileOptions[profile.MoRef] = options.ToArray();
      }

      private OptionValue[] ProfileOptions(HostProfile profile)
      {
         OptionValue[] options;
         return _profileOptions.TryGetValue(profile.MoRef, out options) ? options : new OptionValue[0];
      }

      internal string HostProfile_ExportProfile(HostProfile profile)
      {
         var text = new StringBuilder("<hostProfile><name>" + System.Security.SecurityElement.Escape(profile.Name) + "</name><annotation>" + System.Security.SecurityElement.Escape(Val(profile.Config, "annotation") as string ?? "") + "</annotation>");
         foreach (var o in ProfileOptions(profile))
         {
            text.Append("<option key=\"" + System.Security.SecurityElement.Escape(o.Key) + "\" type=\"" + o.Value.GetType().FullName + "\">" + System.Security.SecurityElement.Escape(Convert.ToString(o.Value, System.Globalization.CultureInfo.InvariantCulture)) + "</option>");
         }
         return text.Append("</hostProfile>").ToString();
      }

      /// <summary>
      /// The configuration a profile gives a host: its options and the host-specific option, whose value the caller must give
      /// (profile path "advancedOption", policy "Misc.HostName", key "value"); without it the result needs that input.
      /// </summary>
      internal ProfileExecuteResult HostProfile_ExecuteHostProfile(HostProfile profile, ManagedObjectReference host, ProfileDeferredPolicyOptionParameter[] deferredParam)
      {
         var h = Get<HostSystem>(host);
         var given = (deferredParam ?? new ProfileDeferredPolicyOptionParameter[0]).Where(p => p.InputPath != null && p.InputPath.PolicyId == HostSpecificOption)
            .SelectMany(p => p.Parameter ?? new KeyAnyValue[0]).FirstOrDefault(v => v.Key == "value");
         if (given == null || given.Value == null)
         {
            var current = ((OptionManager)Get(h.ConfigManager.AdvancedOption)).Setting.FirstOrDefault(o => o.Key == HostSpecificOption);
            return Make<ProfileExecuteResult>("status", "needInput", "requireInput", new[] { Make<ProfileDeferredPolicyOptionParameter>("inputPath", Make<ProfilePropertyPath>("profilePath", "advancedOption", "policyId", HostSpecificOption),
               "parameter", new[] { Make<KeyAnyValue>("key", "value", "value", current == null ? null : current.Value) }) });
         }
         var options = ProfileOptions(profile).Select(o => new OptionValue { Key = o.Key, Value = o.Value }).ToList();
         options.Add(new OptionValue { Key = HostSpecificOption, Value = Convert.ToString(given.Value, System.Globalization.CultureInfo.InvariantCulture) });
         return Make<ProfileExecuteResult>("status", "success", "configSpec", new HostConfigSpec { Option = options.ToArray() });
      }

      /// <summary>
      /// Only the advanced options of configSpec are applied, and userInput is never read, whereas
      /// the real server also takes the deferred inputs of the profile into account.
      /// </summary>
      internal void HostProfileManager_ApplyHostConfig(HostProfileManager hpm, ManagedObjectReference host, HostConfigSpec configSpec, ProfileDeferredPolicyOptionParameter[] userInput)
      {
         var h = Get<HostSystem>(host);
         if (h.Runtime.InMaintenanceMode != true) throw Faults.Raise(new InvalidState(), "The host must be in maintenance mode.");
         if (configSpec != null && configSpec.Option != null) OptionManager_UpdateOptions((OptionManager)Get(h.ConfigManager.AdvancedOption), configSpec.Option);
      }

      /// <summary>A host complies with a profile when each option of the profile has the same value on the host; each other
      /// value is a failure. A cluster's hosts are checked in its place.</summary>
      internal ComplianceResult[] ProfileComplianceManager_CheckCompliance(ProfileComplianceManager pcm, ManagedObjectReference[] profile, ManagedObjectReference[] entity)
      {
         var result = new List<ComplianceResult>();
         foreach (var p in (profile ?? All<HostProfile>().Select(x => x.MoRef).ToArray()).Select(r => Get<HostProfile>(r)))
         {
            foreach (var e in (entity ?? p.Entity ?? new ManagedObjectReference[0]).Where(x => (p.Entity ?? new ManagedObjectReference[0]).Contains(x)))
            {
               var hosts = Get(e) is ComputeResource ? (((ComputeResource)Get(e)).Host ?? new ManagedObjectReference[0]) : new[] { e };
               var failures = new List<ComplianceFailure>();
               foreach (var hostRef in hosts)
               {
                  var setting = ((OptionManager)Get(Get<HostSystem>(hostRef).ConfigManager.AdvancedOption)).Setting ?? new OptionValue[0];
                  foreach (var o in ProfileOptions(p))
                  {
                     var have = setting.FirstOrDefault(x => x.Key == o.Key);
                     // Compliance here compares advanced option values only, as invariant-culture
                     // strings, while a real host profile check covers every policy of the
                     // profile.
                     if (have == null || !Equals(Convert.ToString(have.Value, System.Globalization.CultureInfo.InvariantCulture), Convert.ToString(o.Value, System.Globalization.CultureInfo.InvariantCulture)))
                     {
                        failures.Add(Make<ComplianceFailure>("expressionName", o.Key, "message", Make<LocalizableMessage>("key", "profile.option.mismatch",
                           "message", "Option " + o.Key + " is " + (have == null ? "missing" : Convert.ToString(have.Value, System.Globalization.CultureInfo.InvariantCulture)) + " on " + Get<HostSystem>(hostRef).Name + " but " + o.Value + " in the profile.")));
                     }
                  }
               }
               result.Add(Make<ComplianceResult>("profile", p.MoRef, "entity", e, "complianceStatus", failures.Count == 0 ? "compliant" : "nonCompliant", "checkTime", DateTime.UtcNow, "failure", failures.ToArray()));
            }
         }
         return result.ToArray();
      }

      // ---- diagnostic partitions ----

      private readonly Dictionary<string, List<HostDiagnosticPartition>> _diagnosticPartitions = new Dictionary<string, List<HostDiagnosticPartition>>();

      /// <summary>The diagnostic system of a new host: its boot disk holds two diagnostic partitions (7 and 9); 7 is active.</summary>
      internal HostDiagnosticSystem NewDiagnosticSystem(string hostId, string diskName)
      {
         // Every new host gets the same two partitions on its boot disk, 7 with one slot and 9
         // with ten, rather than partitions found by scanning its disks.
         var list = new[] { 7, 9 }.Select(n => new HostDiagnosticPartition { Id = new HostScsiDiskPartition { DiskName = diskName, Partition = n }, DiagnosticType = "singleHost", StorageType = "directAttached", Slots = n == 7 ? 1 : 10 }).ToList();
         _diagnosticPartitions[hostId] = list;
         return new HostDiagnosticSystem { ActivePartition = list[0] };
      }

      private List<HostDiagnosticPartition> DiagnosticPartitions(HostDiagnosticSystem ds)
      {
         List<HostDiagnosticPartition> list;
         return _diagnosticPartitions.TryGetValue(HostOf(ds).MoRef.Value, out list) ? list : new List<HostDiagnosticPartition>();
      }

      // ---- firmware configuration bundles ----

      /// <summary>The folder of a host's configuration bundles: "downloads" holds backups, "upload" what was sent for a restore.</summary>
      private string FirmwareFolder(HostSystem host, string kind)
      {
         var dir = IOPath.Combine(IOPath.GetTempPath(), "vim-server-stand-in", SafeName(Name), "firmware", host.MoRef.Value, kind);
         Directory.CreateDirectory(dir);
         return dir;
      }

      /// <summary>A bundle: a gzipped tar holding "state.txt", one line per setting ("option|key|type|value", "module|name|options", "user|id|description").</summary>
      private void WriteBundle(HostSystem host, string path)
      {
         var lines = new List<string>();
         foreach (var o in ((OptionManager)Get(host.ConfigManager.AdvancedOption)).Setting ?? new OptionValue[0]) lines.Add("option|" + o.Key + "|" + (o.Value == null ? "" : o.Value.GetType().FullName) + "|" + Convert.ToString(o.Value, System.Globalization.CultureInfo.InvariantCulture));
         foreach (var m in HostBag(host, "modules")) lines.Add("module|" + m.Key + "|" + m.Value);
         foreach (var u in HostBag(host, "users")) lines.Add("user|" + u.Key + "|" + u.Value);
         var data = Encoding.UTF8.GetBytes(string.Join("\n", lines));
         using (var file = File.Create(path))
         using (var gz = new GZipStream(file, CompressionLevel.Optimal))
         using (var tar = new TarWriter(gz))
         {
            tar.WriteEntry(new PaxTarEntry(TarEntryType.RegularFile, "state.txt") { DataStream = new MemoryStream(data) });
         }
      }

      private void ReadBundle(HostSystem host, string path)
      {
         string text = null;
         try
         {
            using (var file = File.OpenRead(path))
            using (var gz = new GZipStream(file, CompressionMode.Decompress))
            using (var tar = new TarReader(gz))
            {
               for (var entry = tar.GetNextEntry(); entry != null; entry = tar.GetNextEntry())
               {
                  if (entry.Name == "state.txt" && entry.DataStream != null) text = new StreamReader(entry.DataStream).ReadToEnd();
               }
            }
         }
         catch (Exception e) when (e is InvalidDataException || e is FormatException || e is EndOfStreamException)
         {
         }
         if (text == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "bundle"), "The uploaded file is not a configuration bundle.");
         var options = new List<OptionValue>();
         HostBag(host, "modules").Clear();
         HostBag(host, "users").Clear();
         foreach (var line in text.Split('\n').Where(l => l.Length > 0))
         {
            var p = line.Split('|');
            if (p[0] == "option") options.Add(new OptionValue { Key = p[1], Value = p[2] == "" ? null : Convert.ChangeType(p[3], Type.GetType(p[2]), System.Globalization.CultureInfo.InvariantCulture) });
            else if (p[0] == "module") HostBag(host, "modules")[p[1]] = p[2];
            else if (p[0] == "user") HostBag(host, "users")[p[1]] = p[2];
         }
         ((OptionManager)Get(host.ConfigManager.AdvancedOption)).Setting = options.ToArray();
         SyncHostManagers(host);
      }

      private HostFileEndpoint _hostFiles;

      /// <summary>The loopback endpoint of this server's host files (started at first use).</summary>
      private HostFileEndpoint HostFiles
      {
         get { return _hostFiles ?? (_hostFiles = new HostFileEndpoint(this)); }
      }

      /// <summary>The file a request path names: "/downloads/host-N/name" (GET) or "/upload/host-N/name" (PUT); null for others.</summary>
      internal string HostFilePath(string urlPath, bool upload)
      {
         var p = urlPath.Trim('/').Split('/');
         if (p.Length != 3 || p[0] != (upload ? "upload" : "downloads") || p[2].IndexOfAny(IOPath.GetInvalidFileNameChars()) >= 0 || p[2].StartsWith(".")) return null;
         lock (_lock)
         {
            var host = All<HostSystem>().FirstOrDefault(h => h.MoRef.Value == p[1]);
            return host == null ? null : IOPath.Combine(FirmwareFolder(host, p[0]), p[2]);
         }
      }

      internal string HostFirmwareSystem_BackupFirmwareConfiguration(HostFirmwareSystem fs)
      {
         var host = HostOf(fs);
         var name = "configBundle-" + host.Name + ".tgz";
         WriteBundle(host, IOPath.Combine(FirmwareFolder(host, "downloads"), name));
         return HostFiles.Url + "downloads/" + host.MoRef.Value + "/" + name;
      }

      internal string HostFirmwareSystem_QueryFirmwareConfigUploadURL(HostFirmwareSystem fs)
      {
         return HostFiles.Url + "upload/" + HostOf(fs).MoRef.Value + "/configBundle.tgz";
      }

      private static void NeedMaintenance(HostSystem host)
      {
         if (host.Runtime.InMaintenanceMode != true) throw Faults.Raise(new InvalidState(), "The host " + host.Name + " is not in maintenance mode.");
      }

      internal void HostFirmwareSystem_ResetFirmwareToFactoryDefaults(HostFirmwareSystem fs)
      {
         var host = HostOf(fs);
         NeedMaintenance(host);
         HostBag(host, "modules").Clear();
         HostBag(host, "users").Clear();
         ((OptionManager)Get(host.ConfigManager.AdvancedOption)).Setting = HostAdvancedOptions(host.Name);
         SyncHostManagers(host);
      }

      /// <summary>Restores the bundle uploaded last (which is then used up); with none, only force restores the factory defaults.</summary>
      internal void HostFirmwareSystem_RestoreFirmwareConfiguration(HostFirmwareSystem fs, bool force)
      {
         var host = HostOf(fs);
         NeedMaintenance(host);
         var path = IOPath.Combine(FirmwareFolder(host, "upload"), "configBundle.tgz");
         if (!File.Exists(path))
         {
            if (!force) throw Faults.Raise(new NotFound(), "No configuration bundle was uploaded to the host " + host.Name + ".");
            HostFirmwareSystem_ResetFirmwareToFactoryDefaults(fs);
            return;
         }
         // The uploaded bundle is deleted even when reading it fails, so a failed restore needs a
         // fresh upload before it is tried again.
         try { ReadBundle(host, path); }
         finally { File.Delete(path); }
      }
   }

   /// <summary>
   /// A loopback endpoint (127.0.0.1, a free port) serving the host files of one server stand-in: GET of a download, PUT of
   /// an upload. It speaks plain HTTP and, on the same port, HTTPS (self-signed certificate). Uploads need basic
   /// credentials with a user name.
   /// </summary>
   internal sealed class HostFileEndpoint
   {
      private readonly VimServer _server;
      private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
      private readonly X509Certificate2 _certificate;

      public string Url { get; private set; }

      public HostFileEndpoint(VimServer server)
      {
         _server = server;
         using (var key = RSA.Create(2048))
         {
            var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using (var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
            {
               _certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
            }
         }
         _listener.Start();
         Url = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";
         new Thread(() => { while (true) { var c = _listener.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => Serve(c)); } }) { IsBackground = true, Name = "Vim stand-in host files " + server.Name }.Start();
      }

      private void Serve(TcpClient client)
      {
         try
         {
            using (client)
            {
               Stream stream = client.GetStream();
               var first = new byte[1];
               // 0x16 is the TLS handshake record type, so a first byte of 0x16 switches the
               // connection to HTTPS on the same port, and any other byte leaves it as plain HTTP.
               if (client.Client.Receive(first, 0, 1, SocketFlags.Peek) == 1 && first[0] == 0x16)
               {
                  var ssl = new SslStream(stream);
                  ssl.AuthenticateAsServer(_certificate);
                  stream = ssl;
               }
               using (stream) Handle(stream);
            }
         }
         catch (IOException) { }
         catch (AuthenticationException) { }
      }

      private static string ReadLine(Stream s)
      {
         var bytes = new List<byte>();
         int b;
         while ((b = s.ReadByte()) >= 0 && b != '\n') bytes.Add((byte)b);
         return Encoding.ASCII.GetString(bytes.ToArray()).TrimEnd('\r');
      }

      private static void Reply(Stream s, int code, string reason, byte[] body, string extraHeader = null)
      {
         var head = "HTTP/1.1 " + code + " " + reason + "\r\nContent-Length: " + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n" + (extraHeader == null ? "" : extraHeader + "\r\n") + "\r\n";
         var h = Encoding.ASCII.GetBytes(head);
         s.Write(h, 0, h.Length);
         if (body != null) s.Write(body, 0, body.Length);
         s.Flush();
      }

      private void Handle(Stream s)
      {
         var request = ReadLine(s).Split(' ');
         var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
         for (var line = ReadLine(s); line.Length > 0; line = ReadLine(s))
         {
            var i = line.IndexOf(':');
            if (i > 0) headers[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
         }
         if (request.Length < 2) { Reply(s, 400, "Bad Request", null); return; }
         var path = Uri.UnescapeDataString(request[1].Split('?')[0]);
         if (request[0] == "GET")
         {
            var file = _server.HostFilePath(path, false);
            if (file == null || !File.Exists(file)) { Reply(s, 404, "Not Found", null); return; }
            Reply(s, 200, "OK", File.ReadAllBytes(file));
            return;
         }
         if (request[0] != "PUT") { Reply(s, 405, "Method Not Allowed", null); return; }
         var target = _server.HostFilePath(path, true);
         if (target == null) { Reply(s, 404, "Not Found", null); return; }
         string auth;
         // Only the user name is taken from the Basic credentials; the password is never checked,
         // so any non-empty name may upload, unlike a real host, which verifies the account.
         var user = headers.TryGetValue("Authorization", out auth) && auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
            ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())).Split(':')[0] : "";
         if (user.Length == 0) { Reply(s, 401, "Unauthorized", null, "WWW-Authenticate: Basic realm=\"host\""); return; }
         string expect;
         if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
         {
            var c = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
            s.Write(c, 0, c.Length);
            s.Flush();
         }
         var body = new MemoryStream();
         string length, encoding;
         if (headers.TryGetValue("Transfer-Encoding", out encoding) && encoding.Contains("chunked"))
         {
            for (var size = Convert.ToInt32(ReadLine(s).Split(';')[0], 16); size > 0; size = Convert.ToInt32(ReadLine(s).Split(';')[0], 16))
            {
               Copy(s, body, size);
               ReadLine(s);
            }
            ReadLine(s);
         }
         else if (headers.TryGetValue("Content-Length", out length))
         {
            Copy(s, body, long.Parse(length));
         }
         File.WriteAllBytes(target, body.ToArray());
         Reply(s, 200, "OK", null);
      }

      private static void Copy(Stream from, Stream to, long count)
      {
         var buffer = new byte[8192];
         while (count > 0)
         {
            var n = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
            if (n <= 0) throw new IOException("The request ended early.");
            to.Write(buffer, 0, n);
            count -= n;
         }
      }
   }
}
