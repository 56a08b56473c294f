// Stand-in for the Vim server (in-process): OVF descriptors and NFC leases (guest operations: VmGuest.cs), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      // ---- guest operations: see VmGuest.cs ----

      // ---- OVF ----

      private static readonly XNamespace Ovf = "http://schemas.dmtf.org/ovf/envelope/1";
      private static readonly XNamespace Rasd = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData";

      // A disk of an exported VM is the lease device "/<vm>/<disk key>"; the descriptor refers to the file the client
      // wrote for that device. An imported VM's n-th disk with a file is the lease device of import key "/<vm index>/<n>".
      private static string DiskDevice(VirtualMachine vm, VirtualDevice disk) { return "/" + vm.MoRef.Value + "/" + disk.Key; }

      private XElement VirtualSystem(VirtualMachine vm, Dictionary<string, OvfFile> files, XElement references, XElement disks)
      {
         var devices = (Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0];
         var items = new List<XElement>
         {
            new XElement(Ovf + "Item", new XElement(Rasd + "ElementName", Num(vm.Config, "hardware.numCPU") + " virtual CPU(s)"), new XElement(Rasd + "ResourceType", 3), new XElement(Rasd + "VirtualQuantity", Num(vm.Config, "hardware.numCPU"))),
            new XElement(Ovf + "Item", new XElement(Rasd + "ElementName", Num(vm.Config, "hardware.memoryMB") + "MB of memory"), new XElement(Rasd + "ResourceType", 4), new XElement(Rasd + "VirtualQuantity", Num(vm.Config, "hardware.memoryMB")))
         };
         foreach (var disk in devices.OfType<VirtualDisk>())
         {
            var item = new XElement(Ovf + "Item", new XElement(Rasd + "ElementName", Val(disk, "deviceInfo.label") ?? "Hard disk"), new XElement(Rasd + "ResourceType", 17), new XElement(Rasd + "VirtualQuantity", Convert.ToInt64(Val(disk, "capacityInKB") ?? 0L)));
            OvfFile file;
            if (files.TryGetValue(DiskDevice(vm, disk), out file))
            {
               var id = "file" + (references.Elements().Count() + 1);
               references.Add(new XElement(Ovf + "File", new XAttribute(Ovf + "id", id), new XAttribute(Ovf + "href", file.Path), new XAttribute(Ovf + "size", file.Size)));
               disks.Add(new XElement(Ovf + "Disk", new XAttribute(Ovf + "diskId", "vmdisk" + (disks.Elements().Count() + 1)), new XAttribute(Ovf + "fileRef", id), new XAttribute(Ovf + "capacity", Convert.ToInt64(Val(disk, "capacityInKB") ?? 0L) * 1024)));
               item.Add(new XElement(Rasd + "HostResource", "ovf:/disk/vmdisk" + disks.Elements().Count()));
            }
            items.Add(item);
         }
         foreach (var nic in devices.OfType<VirtualEthernetCard>())
         {
            items.Add(new XElement(Ovf + "Item", new XElement(Rasd + "ElementName", Val(nic, "deviceInfo.label") ?? "Network adapter"), new XElement(Rasd + "ResourceType", 10), new XElement(Rasd + "Connection", Val(nic, "backing.deviceName") ?? "")));
         }
         return new XElement(Ovf + "VirtualSystem", new XAttribute(Ovf + "id", vm.Name), new XElement(Ovf + "Name", vm.Name),
            new XElement(Ovf + "OperatingSystemSection", new XAttribute(Ovf + "id", 1), new XElement(Ovf + "Description", Val(vm.Config, "guestId") ?? "otherGuest")),
            new XElement(Ovf + "VirtualHardwareSection", items));
      }

      internal OvfCreateDescriptorResult OvfManager_CreateDescriptor(OvfManager m, ManagedObjectReference obj, OvfCreateDescriptorParams cdp)
      {
         var entity = Get(obj);
         var vms = entity is VirtualMachine ? new[] { (VirtualMachine)entity } : entity is VirtualApp ? VAppVms((VirtualApp)entity).ToArray() : new VirtualMachine[0];
         if (vms.Length == 0) throw Faults.Raise(new NotSupported(), "Only virtual machines and vApps can be exported.");
         var files = ((cdp == null ? null : cdp.OvfFiles) ?? new OvfFile[0]).Where(f => f.DeviceId != null).GroupBy(f => f.DeviceId).ToDictionary(g => g.Key, g => g.First());
         XElement references = new XElement(Ovf + "References"), disks = new XElement(Ovf + "DiskSection");
         object content = entity is VirtualApp
            ? new XElement(Ovf + "VirtualSystemCollection", new XAttribute(Ovf + "id", ((VirtualApp)entity).Name), vms.Select(v => VirtualSystem(v, files, references, disks)).ToList())
            : VirtualSystem(vms[0], files, references, disks);
         var networks = vms.SelectMany(v => ((Val(v.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualEthernetCard>().Select(n => Val(n, "backing.deviceName") as string)).Where(n => n != null).Distinct();
         var doc = new XElement(Ovf + "Envelope", new XAttribute(XNamespace.Xmlns + "ovf", Ovf), new XAttribute(XNamespace.Xmlns + "rasd", Rasd), references, disks,
            new XElement(Ovf + "NetworkSection", networks.Select(n => new XElement(Ovf + "Network", new XAttribute(Ovf + "name", n)))), content);
         return Make<OvfCreateDescriptorResult>("ovfDescriptor", doc.ToString(), "includeImageFiles", false);
      }

      private static XElement ParseOvf(string ovfDescriptor)
      {
         try { return XElement.Parse(ovfDescriptor); }
         catch (System.Xml.XmlException e) { throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "ovfDescriptor"), "The OVF descriptor is not valid XML: " + e.Message); }
      }

      internal OvfParseDescriptorResult OvfManager_ParseDescriptor(OvfManager m, string ovfDescriptor, OvfParseDescriptorParams pdp)
      {
         var doc = ParseOvf(ovfDescriptor);
         var systems = doc.Descendants(Ovf + "VirtualSystem").ToList();
         var top = doc.Elements().FirstOrDefault(e => e.Name == Ovf + "VirtualSystem" || e.Name == Ovf + "VirtualSystemCollection");
         // The error list is always empty here and the parse parameters are ignored, whereas
         // vSphere reports problems it finds in the descriptor as errors and warnings of the
         // result.
         return Make<OvfParseDescriptorResult>("defaultEntityName", top == null ? null : (string)top.Attribute(Ovf + "id"), "virtualApp", top != null && top.Name == Ovf + "VirtualSystemCollection",
            "error", new LocalizedMethodFault[0], "approximateFlatDeploymentSize", systems.SelectMany(s => s.Descendants(Ovf + "Item")).Where(i => (int?)i.Element(Rasd + "ResourceType") == 17).Sum(i => ((long?)i.Element(Rasd + "VirtualQuantity") ?? 0) * 1024));
      }

      internal OvfValidateHostResult OvfManager_ValidateHost(OvfManager m, string ovfDescriptor, ManagedObjectReference host, OvfValidateHostParams vhp)
      {
         // Only the XML and the host's connection state are checked here, and the parameters are
         // ignored, whereas vSphere's ValidateHost also checks the descriptor's hardware against
         // the host and reports what does not fit.
         ParseOvf(ovfDescriptor);
         var h = Get<HostSystem>(host);
         if (h.Runtime.ConnectionState != HostSystemConnectionState.connected) throw Faults.Raise(new InvalidState(), "The host " + h.Name + " is not connected.");
         return new OvfValidateHostResult();
      }

      private VirtualMachineConfigSpec ImportConfig(XElement doc, XElement system, string dsName, int vmIndex, List<OvfFileItem> fileItems, string provisioning)
      {
         var items = system.Descendants(Ovf + "Item").ToList();
         Func<int, IEnumerable<XElement>> of = t => items.Where(i => (int?)i.Element(Rasd + "ResourceType") == t);
         var name = (string)system.Element(Ovf + "Name") ?? (string)system.Attribute(Ovf + "id");
         // Every imported VM gets one LSI Logic controller at bus 0, whatever controllers the
         // descriptor describes, whereas vSphere builds the controllers the descriptor names and
         // puts each disk on its own controller.
         var changes = new List<VirtualDeviceConfigSpec> { Make<VirtualDeviceConfigSpec>("operation", VirtualDeviceConfigSpecOperation.add, "device", Make<VirtualLsiLogicController>("key", -100, "busNumber", 0)) };
         int unit = 0, key = -101;
         foreach (var d in of(17))
         {
            var diskId = ((string)d.Element(Rasd + "HostResource") ?? "").Replace("ovf:/disk/", "");
            var disk = doc.Descendants(Ovf + "Disk").FirstOrDefault(x => (string)x.Attribute(Ovf + "diskId") == diskId);
            var file = disk == null ? null : doc.Descendants(Ovf + "File").FirstOrDefault(x => (string)x.Attribute(Ovf + "id") == (string)disk.Attribute(Ovf + "fileRef"));
            if (file != null)
            {
               fileItems.Add(Make<OvfFileItem>("deviceId", "/" + vmIndex + "/" + unit, "path", (string)file.Attribute(Ovf + "href"), "size", (long?)file.Attribute(Ovf + "size") ?? -1L, "create", true));
            }
            changes.Add(Make<VirtualDeviceConfigSpec>("operation", VirtualDeviceConfigSpecOperation.add, "fileOperation", VirtualDeviceConfigSpecFileOperation.create,
               "device", Make<VirtualDisk>("key", key--, "controllerKey", -100, "unitNumber", unit++, "capacityInKB", (long?)d.Element(Rasd + "VirtualQuantity") ?? 0L, "backing", Make<VirtualDiskFlatVer2BackingInfo>("fileName", "[" + dsName + "]", "diskMode", "persistent",
                  "thinProvisioned", provisioning == "thin" || provisioning == "sparse" || provisioning == "twoGbMaxExtentSparse", "eagerlyScrub", provisioning == "eagerZeroedThick"))));
         }
         foreach (var n in of(10))
         {
            // Every network item becomes an E1000 backed by the OVF network name itself, whereas
            // vSphere picks the adapter type from the item's ResourceSubType and maps network
            // names through the network mapping of the import spec parameters.
            changes.Add(Make<VirtualDeviceConfigSpec>("operation", VirtualDeviceConfigSpecOperation.add,
               "device", Make<VirtualE1000>("key", key--, "backing", Make<VirtualEthernetCardNetworkBackingInfo>("deviceName", (string)n.Element(Rasd + "Connection")))));
         }
         var spec = Make<VirtualMachineConfigSpec>("name", name, "guestId", (string)system.Descendants(Ovf + "Description").FirstOrDefault() ?? "otherGuest",
            "numCPUs", (int?)of(3).Select(i => i.Element(Rasd + "VirtualQuantity")).FirstOrDefault() ?? 1, "memoryMB", (long?)of(4).Select(i => i.Element(Rasd + "VirtualQuantity")).FirstOrDefault() ?? 256L,
            "files", Make<VirtualMachineFileInfo>("vmPathName", "[" + dsName + "]"), "deviceChange", changes.ToArray());
         return spec;
      }

      internal OvfCreateImportSpecResult OvfManager_CreateImportSpec(OvfManager m, string ovfDescriptor, ManagedObjectReference resourcePool, ManagedObjectReference datastore, OvfCreateImportSpecParams cisp)
      {
         var doc = ParseOvf(ovfDescriptor);
         Get<ResourcePool>(resourcePool);
         var dsName = Get<Datastore>(datastore).Name;
         // An empty entity name means the OVF's own name.
         var entityName = Val(cisp, "entityName") as string;
         if (entityName == "") entityName = null;
         // The disks take the provisioning asked for (thick without one).
         var provisioning = Val(cisp, "diskProvisioning") as string;
         var collection = doc.Element(Ovf + "VirtualSystemCollection");
         ImportSpec spec;
         var fileItems = new List<OvfFileItem>();
         if (collection != null)
         {
            var app = Make<VirtualAppImportSpec>("name", entityName ?? (string)collection.Attribute(Ovf + "id"), "resourcePoolSpec", DefaultResourceConfig(),
               "child", collection.Elements(Ovf + "VirtualSystem").Select((s, i) => (ImportSpec)Make<VirtualMachineImportSpec>("configSpec", ImportConfig(doc, s, dsName, i, fileItems, provisioning))).ToArray());
            spec = app;
         }
         else
         {
            var system = doc.Element(Ovf + "VirtualSystem");
            if (system == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "ovfDescriptor"), "The OVF descriptor has no virtual system.");
            var config = ImportConfig(doc, system, dsName, 0, fileItems, provisioning);
            if (entityName != null) config.Name = entityName;
            spec = Make<VirtualMachineImportSpec>("configSpec", config);
         }
         return Make<OvfCreateImportSpecResult>("importSpec", spec, "fileItem", fileItems.ToArray());
      }

      // ---- NFC leases: the entities are made (or read) at once; the lease is ready ----

      private HttpNfcLease NewLease(ManagedObjectReference entity, bool import)
      {
         // vSphere hands out a lease that starts out initializing and only later turns ready; here
         // a caller that waits for ready passes at once.
         var lease = Add(new HttpNfcLease { State = HttpNfcLeaseState.ready, InitializeProgress = 100 }, "session[" + _callerKey + "]");
         // Each disk is read (export) or written (import) as its datastore file at "/nfc/<lease>/<vm>-<n>.vmdk" of the endpoint.
         var e = Get(entity);
         var vms = e is VirtualApp ? VAppVms((VirtualApp)e).ToList() : new List<VirtualMachine> { (VirtualMachine)e };
         var urls = vms.SelectMany((vm, i) => ((Val(vm.Config, "hardware.device") as VirtualDevice[]) ?? new VirtualDevice[0]).OfType<VirtualDisk>().Select((disk, n) =>
            Make<HttpNfcLeaseDeviceUrl>("key", DiskDevice(vm, disk), "importKey", import ? "/" + i + "/" + n : null, "disk", true, "url", NfcUrl(lease, vm, n, (string)Val(disk, "backing.fileName"))))).ToArray();
         lease.Info = Make<HttpNfcLeaseInfo>("lease", lease.MoRef, "entity", entity, "deviceUrl", urls, "leaseTimeout", 300);
         return lease;
      }

      private readonly Dictionary<string, Tuple<HttpNfcLease, Datastore, string>> _nfcFiles = new Dictionary<string, Tuple<HttpNfcLease, Datastore, string>>();

      private string NfcUrl(HttpNfcLease lease, VirtualMachine vm, int n, string dsPath)
      {
         string dsName, path;
         SplitDsPath(dsPath, out dsName, out path);
         var urlPath = "/nfc/" + Uri.EscapeDataString(lease.MoRef.Value) + "/" + Uri.EscapeDataString(vm.Name + "-" + n) + ".vmdk";
         _nfcFiles[urlPath] = Tuple.Create(lease, DatastoreByName(dsName, DatacenterOf(vm)), path);
         return _endpoint.Url.Substring(0, _endpoint.Url.Length - "/sdk".Length) + urlPath;
      }

      /// <summary>
      /// A disk of a ready lease: GET gives the bytes of its datastore file, PUT or POST writes them (201, with their SHA-1). The lease's URL
      /// is its ticket: 404 for an unknown one or a lease that is no longer ready.
      /// </summary>
      internal void AnswerNfc(System.Net.HttpListenerContext context)
      {
         Tuple<HttpNfcLease, Datastore, string> disk;
         string file;
         lock (_lock)
         {
            if (!_nfcFiles.TryGetValue(context.Request.Url.AbsolutePath, out disk) || disk.Item1.State != HttpNfcLeaseState.ready || disk.Item2 == null)
            {
               context.Response.StatusCode = 404;
               return;
            }
            file = ContentPath(disk.Item2, disk.Item3);
         }
         if (context.Request.HttpMethod == "GET")
         {
            WriteContent(file, context.Response);
            return;
         }
         System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
         // The answer tells the SHA-1 of what arrived (lower-case hex), for the client to check: hashed as it is written.
         using (var sha1 = System.Security.Cryptography.SHA1.Create())
         {
            using (var output = new System.Security.Cryptography.CryptoStream(System.IO.File.Create(file), sha1, System.Security.Cryptography.CryptoStreamMode.Write))
            {
               context.Request.InputStream.CopyTo(output);
            }
            context.Response.Headers["x-content-sha1"] = string.Concat(sha1.Hash.Select(b => b.ToString("x2")));
         }
         lock (_lock)
         {
            Files(disk.Item2)[disk.Item3] = new System.IO.FileInfo(file).Length;
            UpdateFreeSpace(disk.Item2);
         }
         context.Response.StatusCode = 201;
      }

      private ManagedObjectReference Import(ImportSpec spec, ResourcePool pool, ManagedObjectReference folder, ManagedObjectReference host)
      {
         var vmSpec = spec as VirtualMachineImportSpec;
         if (vmSpec != null)
         {
            var f = folder != null ? Get<Folder>(folder) : pool is VirtualApp && ((VirtualApp)pool).ParentFolder != null ? Get<Folder>(((VirtualApp)pool).ParentFolder) : null;
            return NewVm(f, (VirtualMachineConfigSpec)Val(vmSpec, "configSpec"), pool, host).MoRef;
         }
         var appRef = ResourcePool_CreateVApp(pool, (string)Val(spec, "name"), (ResourceConfigSpec)Val(spec, "resourcePoolSpec"), (VAppConfigSpec)Val(spec, "vAppConfigSpec"), folder);
         var app = Get<VirtualApp>(appRef);
         try
         {
            foreach (var child in (Val(spec, "child") as ImportSpec[]) ?? new ImportSpec[0])
            {
               var vm = Import(child, app, folder, host);
               Set(Get(vm), "parentVApp", appRef);
            }
         }
         catch (VimException)
         {
            // A failed import leaves nothing behind.
            VirtualApp_Destroy(app);
            throw;
         }
         return appRef;
      }

      internal ManagedObjectReference ResourcePool_ImportVApp(ResourcePool pool, ImportSpec spec, ManagedObjectReference folder, ManagedObjectReference host)
      {
         return NewLease(Import(spec, pool, folder, host), true).MoRef;
      }

      internal ManagedObjectReference VirtualMachine_ExportVm(VirtualMachine vm)
      {
         if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         return NewLease(vm.MoRef, false).MoRef;
      }

      internal ManagedObjectReference VirtualApp_ExportVApp(VirtualApp app)
      {
         if (VAppVms(app).Any(v => v.Runtime.PowerState != VirtualMachinePowerState.poweredOff)) throw Faults.Raise(new InvalidState(), "The vApp has powered on virtual machines.");
         return NewLease(app.MoRef, false).MoRef;
      }

      private static void LeaseOpen(HttpNfcLease lease)
      {
         if (lease.State != HttpNfcLeaseState.ready) throw Faults.Raise(new InvalidState(), "The lease is " + lease.State + ".");
      }

      /// <summary>
      /// The percent is ignored, whereas vSphere records the progress and renews the lease's
      /// timeout.
      /// </summary>
      internal void HttpNfcLease_HttpNfcLeaseProgress(HttpNfcLease lease, int percent) { LeaseOpen(lease); Set(lease, "info.totalDiskCapacityInKB", Val(lease.Info, "totalDiskCapacityInKB")); }

      internal void HttpNfcLease_HttpNfcLeaseComplete(HttpNfcLease lease) { LeaseOpen(lease); lease.State = HttpNfcLeaseState.done; }

      internal void HttpNfcLease_HttpNfcLeaseAbort(HttpNfcLease lease, LocalizedMethodFault fault) { LeaseOpen(lease); lease.State = HttpNfcLeaseState.error; lease.Error = fault; }

      /// <summary>
      /// An empty manifest comes back here, whereas vSphere returns an entry with a SHA-1 for each
      /// disk of the lease.
      /// </summary>
      internal HttpNfcLeaseManifestEntry[] HttpNfcLease_HttpNfcLeaseGetManifest(HttpNfcLease lease) { LeaseOpen(lease); return new HttpNfcLeaseManifestEntry[0]; }
   }
}
