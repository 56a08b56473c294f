// Stand-in for the Vim server (in-process): guest operations (processes, files, transfers) and what the guest tools report, written from the callers in this project (Invoke-VMScript, Copy-VMGuestFile, Get-VMGuest, Update-Tools).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      // ---- the guest: a folder on this machine, the same one the VixCOM stand-in uses for the VM ----

      /// <summary>The guest folder of a VM: &lt;temp&gt;/vixcom-guests/&lt;server name:.vmx path, each char other than letter, digit, '-', '.', '_' made '_'&gt;.</summary>
      private string GuestRoot(VirtualMachine vm)
      {
         var name = new StringBuilder();
         foreach (char c in Name.ToLowerInvariant() + ":" + (string)Val(vm.Config, "files.vmPathName"))
            name.Append(char.IsLetterOrDigit(c) || c == '-' || c == '.' || c == '_' ? c : '_');
         return Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vixcom-guests", name.ToString())).FullName;
      }

      /// <summary>A VM made new has an empty guest: what a former VM of that .vmx path left in the folder goes.</summary>
      private VirtualMachine NewGuest(VirtualMachine vm)
      {
         Directory.Delete(GuestRoot(vm), true);
         return vm;
      }

      /// <summary>A guest path in the guest folder: '\' counts as '/', a drive "C:" is the folder "C", ".." stops at the folder.</summary>
      private string GuestPath(VirtualMachine vm, string guestPath)
      {
         var parts = new List<string>();
         string path = (guestPath ?? "").Replace('\\', '/');
         if (path.Length > 1 && path[1] == ':') path = path[0] + "/" + path.Substring(2);
         foreach (var part in path.Split('/'))
         {
            if (part == ".." && parts.Count > 0) parts.RemoveAt(parts.Count - 1);
            else if (part != "" && part != "." && part != "..") parts.Add(part);
         }
         return System.IO.Path.Combine(new[] { GuestRoot(vm) }.Concat(parts).ToArray());
      }

      private static VimException GuestFileNotFound(string guestPath)
      {
         return Faults.Raise(Make<FileNotFound>("file", guestPath), "The file " + guestPath + " was not found in the guest.");
      }

      private VirtualMachine GuestVm(ManagedObjectReference vm, GuestAuthentication auth)
      {
         var v = Get<VirtualMachine>(vm);
         CheckTools(v);
         if (auth == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "auth"), "Guest credentials are required.");
         var np = auth as NamePasswordAuthentication;
         if (np != null && string.IsNullOrEmpty(np.Username)) throw Faults.Raise(new InvalidLogin(), "The guest user name is empty.");
         return v;
      }

      internal GuestAuthentication GuestAuthManager_AcquireCredentialsInGuest(GuestAuthManager m, ManagedObjectReference vm, GuestAuthentication requestedAuth, long? sessionID) { GuestVm(vm, requestedAuth); return requestedAuth; }
      internal void GuestAuthManager_ReleaseCredentialsInGuest(GuestAuthManager m, ManagedObjectReference vm, GuestAuthentication auth) { GuestVm(vm, auth); }

      /// <summary>A folder lists "." and its entries; a file lists itself; only names matching the pattern (when given) are listed.</summary>
      internal GuestListFileInfo GuestFileManager_ListFilesInGuest(GuestFileManager m, ManagedObjectReference vm, GuestAuthentication auth, string filePath, int? index, int? maxResults, string matchPattern)
      {
         var local = GuestPath(GuestVm(vm, auth), filePath);
         GuestFileInfo[] files;
         if (File.Exists(local)) files = new[] { Make<GuestFileInfo>("path", System.IO.Path.GetFileName(local), "type", "file") };
         else if (Directory.Exists(local))
            files = new[] { Make<GuestFileInfo>("path", ".", "type", "directory") }
               .Concat(Directory.GetDirectories(local).OrderBy(d => d).Select(d => Make<GuestFileInfo>("path", System.IO.Path.GetFileName(d), "type", "directory")))
               .Concat(Directory.GetFiles(local).OrderBy(f => f).Select(f => Make<GuestFileInfo>("path", System.IO.Path.GetFileName(f), "type", "file"))).ToArray();
         else throw GuestFileNotFound(filePath);
         if (!string.IsNullOrEmpty(matchPattern)) files = files.Where(f => System.Text.RegularExpressions.Regex.IsMatch(f.Path, matchPattern)).ToArray();
         var all = files.Skip(index ?? 0).ToArray();
         var page = maxResults.HasValue ? all.Take(maxResults.Value).ToArray() : all;
         return Make<GuestListFileInfo>("files", page, "remaining", all.Length - page.Length);
      }

      internal void GuestFileManager_MakeDirectoryInGuest(GuestFileManager m, ManagedObjectReference vm, GuestAuthentication auth, string directoryPath, bool createParentDirectories)
      {
         var local = GuestPath(GuestVm(vm, auth), directoryPath);
         if (!createParentDirectories && !Directory.Exists(System.IO.Path.GetDirectoryName(local))) throw GuestFileNotFound(directoryPath);
         if (File.Exists(local) || (Directory.Exists(local) && !createParentDirectories)) throw Faults.Raise(Make<FileAlreadyExists>("file", directoryPath), "The path " + directoryPath + " already exists in the guest.");
         Directory.CreateDirectory(local);
      }

      /// <summary>Temporary files go to the guest's "tmp" folder (or the folder given); the path comes back relative to the guest folder, which programs run in.</summary>
      internal string GuestFileManager_CreateTemporaryFileInGuest(GuestFileManager m, ManagedObjectReference vm, GuestAuthentication auth, string prefix, string suffix, string directoryPath)
      {
         var v = GuestVm(vm, auth);
         var dir = string.IsNullOrEmpty(directoryPath) ? "tmp" : directoryPath;
         Directory.CreateDirectory(GuestPath(v, dir));
         var guestPath = dir.TrimEnd('/', '\\') + "/" + prefix + Guid.NewGuid().ToString("N").Substring(0, 8) + suffix;
         File.WriteAllBytes(GuestPath(v, guestPath), new byte[0]);
         return guestPath;
      }

      internal void GuestFileManager_DeleteFileInGuest(GuestFileManager m, ManagedObjectReference vm, GuestAuthentication auth, string filePath)
      {
         var local = GuestPath(GuestVm(vm, auth), filePath);
         if (!File.Exists(local)) throw GuestFileNotFound(filePath);
         File.Delete(local);
      }

      // ---- transfers: a one-time URL of the server's loopback endpoint (GET reads the file, PUT writes it) ----

      private readonly Dictionary<string, string> _guestTransfers = new Dictionary<string, string>();

      private string TransferUrl(string localPath)
      {
         var token = Guid.NewGuid().ToString("N");
         _guestTransfers[token] = localPath;
         return new Uri(new Uri(EndpointUrl(0)), "/guestFile?id=" + token).ToString();
      }

      internal FileTransferInformation GuestFileManager_InitiateFileTransferFromGuest(GuestFileManager m, ManagedObjectReference vm, GuestAuthentication auth, string guestFilePath)
      {
         var local = GuestPath(GuestVm(vm, auth), guestFilePath);
         if (!File.Exists(local)) throw GuestFileNotFound(guestFilePath);
         return Make<FileTransferInformation>("url", TransferUrl(local));
      }

      internal string GuestFileManager_InitiateFileTransferToGuest(GuestFileManager m, ManagedObjectReference vm, GuestAuthentication auth, string guestFilePath, GuestFileAttributes fileAttributes, long fileSize, bool overwrite)
      {
         var local = GuestPath(GuestVm(vm, auth), guestFilePath);
         if (!Directory.Exists(System.IO.Path.GetDirectoryName(local))) throw GuestFileNotFound(guestFilePath);
         if (File.Exists(local) && !overwrite) throw Faults.Raise(Make<FileAlreadyExists>("file", guestFilePath), "The file " + guestFilePath + " already exists in the guest.");
         return TransferUrl(local);
      }

      /// <summary>Answers a transfer request of the loopback endpoint; a multipart form body carries the file in its one part.</summary>
      internal void GuestFileTransfer(HttpListenerContext context)
      {
         string local;
         lock (_lock)
         {
            var token = context.Request.QueryString["id"] ?? "";
            if (!_guestTransfers.TryGetValue(token, out local)) { context.Response.StatusCode = 404; return; }
            _guestTransfers.Remove(token);
         }
         if (context.Request.HttpMethod == "GET")
         {
            var bytes = File.ReadAllBytes(local);
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            return;
         }
         var body = new MemoryStream();
         context.Request.InputStream.CopyTo(body);
         var data = body.ToArray();
         var type = context.Request.ContentType ?? "";
         var at = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
         if (type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && at >= 0)
         {
            var boundary = Encoding.ASCII.GetBytes("\r\n--" + type.Substring(at + 9).Trim('"'));
            var start = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), 0) + 4;
            var end = IndexOf(data, boundary, start);
            data = data.Skip(start).Take((end < 0 ? data.Length : end) - start).ToArray();
         }
         File.WriteAllBytes(local, data);
      }

      private static int IndexOf(byte[] data, byte[] what, int from)
      {
         for (int i = from; i <= data.Length - what.Length; i++)
         {
            int j = 0;
            while (j < what.Length && data[i + j] == what[j]) j++;
            if (j == what.Length) return i;
         }
         return -1;
      }

      // ---- processes: run on this machine through /bin/sh, in the guest folder, to their end ----

      private readonly Dictionary<long, GuestProcessInfo> _guestProcesses = new Dictionary<long, GuestProcessInfo>();

      internal long GuestProcessManager_StartProgramInGuest(GuestProcessManager m, ManagedObjectReference vm, GuestAuthentication auth, GuestProgramSpec spec)
      {
         var v = GuestVm(vm, auth);
         var program = spec.ProgramPath ?? "";
         var found = program.Contains('/') ? File.Exists(program) : (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':').Any(d => d != "" && File.Exists(System.IO.Path.Combine(d, program)));
         if (!found) throw GuestFileNotFound(program);
         var start = new ProcessStartInfo("/bin/sh") { WorkingDirectory = GuestRoot(v), UseShellExecute = false, RedirectStandardInput = true };
         start.ArgumentList.Add("-c");
         start.ArgumentList.Add("'" + program.Replace("'", "'\\''") + "' " + spec.Arguments);
         var began = DateTime.UtcNow;
         using (var process = Process.Start(start))
         {
            process.StandardInput.Close();
            process.WaitForExit();
            var info = Make<GuestProcessInfo>("endTime", DateTime.UtcNow, "exitCode", process.ExitCode);
            _guestProcesses[process.Id] = info;
            return process.Id;
         }
      }

      internal GuestProcessInfo[] GuestProcessManager_ListProcessesInGuest(GuestProcessManager m, ManagedObjectReference vm, GuestAuthentication auth, long[] pids)
      {
         GuestVm(vm, auth);
         GuestProcessInfo info;
         return (pids ?? _guestProcesses.Keys.ToArray()).Where(p => _guestProcesses.ContainsKey(p)).Select(p => _guestProcesses.TryGetValue(p, out info) ? info : null).ToArray();
      }

      // ---- what the running tools report ----

      /// <summary>The family of a guest id: "win..." Windows, ids naming a Linux distribution Linux, else other.</summary>
      private static string GuestFamily(string guestId)
      {
         var id = (guestId ?? "").ToLowerInvariant();
         if (id.StartsWith("win")) return "windowsGuest";
         return new[] { "linux", "rhel", "centos", "ubuntu", "debian", "sles", "suse", "oracle", "fedora", "mandrake", "mandriva", "redhat", "turbo", "asianux", "otherlinux", "other24x", "other26x" }.Any(id.StartsWith) ? "linuxGuest" : "otherGuest";
      }

      /// <summary>The running tools of a Linux guest report the static address in its ifcfg-eth&lt;n&gt; file as the IP of card n; a NIC is connected as its card is; of each guest disk, its capacity less the files on it as free (a file is on the disk of the longest path it begins with).</summary>
      private void GuestAddresses(VirtualMachine vm)
      {
         var disks = (Val(vm.Guest, "disk") as GuestDiskInfo[]) ?? new GuestDiskInfo[0];
         foreach (var d in disks)
         {
            var root = GuestPath(vm, d.DiskPath);
            var inner = disks.Select(o => GuestPath(vm, o.DiskPath) + System.IO.Path.DirectorySeparatorChar).Where(o => o.Length > root.Length + 1 && o.StartsWith(root + System.IO.Path.DirectorySeparatorChar)).ToList();
            d.FreeSpace = Math.Max(0, (d.Capacity ?? 0) - (Directory.Exists(root) ? new DirectoryInfo(root).EnumerateFiles("*", SearchOption.AllDirectories).Where(f => !inner.Any(f.FullName.StartsWith)).Sum(f => f.Length) : 0));
         }
         var nics = Val(vm.Guest, "net") as GuestNicInfo[];
         var cards = ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualEthernetCard>().ToList();
         foreach (var n in nics ?? new GuestNicInfo[0]) n.Connected = cards.Where(c => c.Key == n.DeviceConfigId).Select(c => c.Connectable == null || c.Connectable.Connected).DefaultIfEmpty(true).First();
         if (nics == null || nics.Length == 0 || GuestFamily((string)Val(vm.Config, "guestId")) != "linuxGuest") return;
         for (int i = 0; i < nics.Length; i++)
         {
            var cfg = GuestPath(vm, "etc/sysconfig/network-scripts/ifcfg-eth" + i);
            var line = File.Exists(cfg) ? File.ReadAllLines(cfg).FirstOrDefault(l => l.StartsWith("IPADDR=")) : null;
            nics[i].IpAddress = line == null ? new string[0] : new[] { line.Substring(7).Trim().Trim('"') };
         }
         Set(vm.Guest, "ipAddress", nics.SelectMany(n => n.IpAddress).FirstOrDefault());
      }

      /// <summary>While the tools run, the guest reports its family, its NICs (one per ethernet card) and its disks (whose paths, e.g. a Windows drive, are there); otherwise none of these, nor an address.</summary>
      private void GuestReport(VirtualMachine vm, bool running)
      {
         var devices = (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0];
         Set(vm.Guest, "guestFamily", running ? GuestFamily((string)Val(vm.Config, "guestId")) : null);
         Set(vm.Guest, "net", running ? devices.OfType<VirtualEthernetCard>().Select(c => Make<GuestNicInfo>("connected", true, "deviceConfigId", c.Key, "macAddress", Val(c, "macAddress"), "network", Val(c, "backing.deviceName"), "ipAddress", new string[0])).ToArray() : new GuestNicInfo[0]);
         Set(vm.Guest, "disk", running ? devices.OfType<VirtualDisk>().Select((d, i) => Make<GuestDiskInfo>("diskPath", GuestFamily((string)Val(vm.Config, "guestId")) == "windowsGuest" ? (char)('C' + i) + ":\\" : i == 0 ? "/" : "/disk" + i, "capacity", Convert.ToInt64(Val(d, "capacityInKB") ?? 0L) * 1024, "freeSpace", Convert.ToInt64(Val(d, "capacityInKB") ?? 0L) * 1024)).ToArray() : new GuestDiskInfo[0]);
         Set(vm.Guest, "guestOperationsReady", running);
         if (!running) Set(vm.Guest, "ipAddress", null);
         foreach (var d in (GuestDiskInfo[])Val(vm.Guest, "disk")) Directory.CreateDirectory(GuestPath(vm, d.DiskPath));
         // A Linux guest shows its NICs as sys/class/net/eth<n>/address, in the order of the cards.
         if (!running || GuestFamily((string)Val(vm.Config, "guestId")) != "linuxGuest") return;
         var cards = devices.OfType<VirtualEthernetCard>().ToList();
         for (int i = 0; i < cards.Count; i++)
         {
            var dir = Directory.CreateDirectory(GuestPath(vm, "sys/class/net/eth" + i)).FullName;
            File.WriteAllText(System.IO.Path.Combine(dir, "address"), (string)Val(cards[i], "macAddress") + "\n");
         }
      }
   }
}
