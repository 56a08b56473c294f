// Stand-in of the CI server, written from the client code's calls: vApps, VMs and their NICs, vApp networks, vApp templates,
// media, catalog items, access control, the VDC actions that make them and the power actions that change their state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;
using static CIServer.State;

namespace CIServer
{
    public static class VApps
    {
        const string V = "application/vnd.evteto.vcloud.";
        const int On = 4, Off = 8, Suspended = 3;

        /// <summary>The status of a vApp or VM: a vApp's follows its VMs (1 resolved when it has none, 10 mixed when they differ).</summary>
        public static int StatusOf(Item it)
        {
            if (it.Kind != "vapp") return it.Status;
            var states = Vms(it).Select(vm => vm.Status).Distinct().ToList();
            return states.Count == 0 ? 1 : states.Count == 1 ? states[0] : 10;
        }

        public static IEnumerable<Item> Vms(Item vapp) => Children(vapp, vapp.Kind == "template" ? "tvm" : "vm");

        public static bool UsesNetwork(Item vapp, Item orgnet)
            => Children(vapp, "vappnet").Any(n => ((VAppNetworkConfigurationType)n.Body).Configuration?.ParentNetwork?.href is string h && FindOrNull(h) == orgnet);

        static Item FindOrNull(string href) { try { return FindByHref(href); } catch (ApiError) { return null; } }

        public static T Clone<T>(T o) where T : class
        {
            if (o == null) return null;
            var s = new XmlSerializer(o.GetType());
            var ms = new MemoryStream();
            s.Serialize(ms, o);
            ms.Position = 0;
            return (T)s.Deserialize(ms);
        }

        // The sections of a vApp, VM or template body (their Items).
        static object[] ItemsOf(object body) => (object[])body?.GetType().GetProperty("Items")?.GetValue(body) ?? new object[0];

        static T Section<T>(object body) where T : class => ItemsOf(body).OfType<T>().FirstOrDefault();

        static void SetSection(object body, object section)
        {
            var list = ItemsOf(body).Where(s => s.GetType() != section.GetType()).ToList();
            list.Add(section);
            body.GetType().GetProperty("Items").SetValue(body, list.ToArray());
        }

        /// <summary>A VM body with plain hardware: the CPUs, memory (MB), hardware version and guest OS given.</summary>
        static VmType NewVm(int cpus = 1, int memoryMb = 512, string hw = "vmx-07", string os = "Other (32-bit)")
        {
            var hardware = new VirtualHardwareSection_Type
            {
                Info = new Msg_Type { Value = "Virtual hardware requirements" },
                System = new VSSD_Type { VirtualSystemType = new cimString { Value = hw }, ElementName = new cimString { Value = "Virtual Hardware Family" }, InstanceID = new cimString { Value = "0" } },
                Item = new[] { Rasd(3, "hertz * 10^6", (ulong)cpus, "1", "Number of Virtual CPUs"), Rasd(4, "byte * 2^20", (ulong)memoryMb, "2", "Memory Size") },
            };
            var vm = new VmType { Items = new object[] { hardware, new OperatingSystemSection_Type { Info = new Msg_Type { Value = "Guest operating system" }, Description = new Msg_Type { Value = os } },
                new NetworkConnectionSectionType { Info = new Msg_Type { Value = "Network connections" }, NetworkConnection = new NetworkConnectionType[0] },
                new GuestCustomizationSectionType { Info = new Msg_Type { Value = "Guest customization" }, Enabled = false } } };
            return vm;
        }

        static RASD_Type Rasd(int type, string units, ulong quantity, string instance, string name) => new RASD_Type
        {
            ResourceType = new ResourceType1 { Value = type.ToString() }, AllocationUnits = new cimString { Value = units },
            VirtualQuantity = new cimUnsignedLong { Value = quantity }, InstanceID = new cimString { Value = instance }, ElementName = new cimString { Value = name },
        };

        /// <summary>CPUs, memory, guest OS, hardware version and first network of a VM, for its query records.</summary>
        public static Dictionary<string, object> VmFacts(Item vm)
        {
            var body = (VmType)vm.Body;
            var hw = Section<VirtualHardwareSection_Type>(body);
            var facts = new Dictionary<string, object>();
            var cpu = hw?.Item?.FirstOrDefault(i => i.ResourceType?.Value == "3");
            var mem = hw?.Item?.FirstOrDefault(i => i.ResourceType?.Value == "4");
            if (cpu?.VirtualQuantity != null) facts["numberOfCpus"] = (int)cpu.VirtualQuantity.Value;
            if (mem?.VirtualQuantity != null) facts["memoryMB"] = (int)mem.VirtualQuantity.Value;
            string version = hw?.System?.VirtualSystemType?.Value;
            if (version != null && version.StartsWith("vmx-")) facts["hardwareVersion"] = int.Parse(version.Substring(4));
            facts["guestOs"] = Section<OperatingSystemSection_Type>(body)?.Description?.Value;
            var nic = Section<NetworkConnectionSectionType>(body)?.NetworkConnection?.FirstOrDefault();
            facts["networkName"] = nic?.network; facts["ipAddress"] = nic?.IpAddress;
            return facts;
        }

        public static void Register()
        {
            Program.Route("POST", "vdc/{id}/action/instantiateVAppTemplate", r =>
            {
                var p = r.Read<InstantiateVAppTemplateParamsType>();
                Item source = FindByHref(p?.Source?.href, "template");
                return NewVApp(r, p, new[] { source });
            });
            Program.Route("POST", "vdc/{id}/action/composeVApp", r =>
            {
                var p = r.Read<ComposeVAppParamsType>();
                var sources = (p?.SourcedItem ?? new SourcedCompositionItemParamType[0]).Select(s => FindByHref(s.Source?.href, "template", "tvm", "vm", "vapp")).ToArray();
                return NewVApp(r, p, sources);
            });
            Program.Route("POST", "vdc/{id}/action/cloneVApp", r =>
            {
                var p = r.Read<CloneVAppParamsType>();
                Item source = FindByHref(p?.Source?.href, "vapp");
                var result = NewVApp(r, p, new[] { source }, "vdcCopyVapp");
                if (p.IsSourceDelete) Remove(source);
                return result;
            });
            Program.Route("POST", "vdc/{id}/action/captureVApp", r =>
            {
                var p = r.Read<CaptureVAppParamsType>();
                Item source = FindByHref(p?.Source?.href, "vapp");
                var result = (VAppTemplateType)NewTemplate(r, p?.name, p?.Description, Vms(source));
                // The template keeps the customization section it is captured with (Customize on instantiate).
                if (p?.Items?.OfType<CustomizationSectionType>().FirstOrDefault() is CustomizationSectionType custom) SetSection(Find(result.id, "template").Body, custom);
                return result;
            });
            Program.Route("POST", "vdc/{id}/action/uploadVAppTemplate", r =>
            {
                var p = r.Read<UploadVAppTemplateParamsType>();
                var result = (VAppTemplateType)NewTemplate(r, p?.name, p?.Description, new Item[0]);
                Item t = Find(result.id, "template");
                t.Status = 0;
                var body = (VAppTemplateType)t.Body;
                body.ovfDescriptorUploaded = false; body.ovfDescriptorUploadedSpecified = true;
                body.Files = new FilesListType { File = new[] { NewFile(t, "descriptor.ovf", -1) } };
                var answer = (VAppTemplateType)Render(t, "user", r.User);
                answer.Tasks = result.Tasks;
                return answer;
            });
            Program.Route("POST", "vdc/{id}/action/cloneVAppTemplate", r =>
            {
                var p = r.Read<CloneVAppTemplateParamsType>();
                Item source = FindByHref(p?.Source?.href, "template");
                var result = NewTemplate(r, p.name, p.Description, Vms(source));
                if (p.IsSourceDeleteSpecified && p.IsSourceDelete) Remove(source);
                return result;
            });
            Program.Route("POST", "vdc/{id}/media", r =>
            {
                Item vdc = Vdc(r);
                var m = r.Read<MediaType>();
                Unique(vdc, "media", m?.name);
                Item it = Add("media", m.name, vdc, m);
                it.Description = m.Description;
                it.Refs.Add(r.User);
                return Created(r, it, "vdcUploadMedia");
            });
            Program.Route("POST", "vdc/{id}/action/cloneMedia", r =>
            {
                Item vdc = Vdc(r);
                var p = r.Read<CloneMediaParamsType>();
                Item source = FindByHref(p?.Source?.href, "media");
                Unique(vdc, "media", p.name);
                Item it = Add("media", p.name, vdc, Clone((MediaType)source.Body));
                it.Description = p.Description; it.Refs.Add(r.User);
                if (p.IsSourceDeleteSpecified && p.IsSourceDelete) Remove(source);
                return Created(r, it, "vdcCopyMedia");
            });
            Program.Route("PUT", "transfer/{id}/{name}", r => Transfer(r));

            // Imports from a registered vCenter: the VM comes in with plain hardware under the name given.
            Program.Route("POST", "admin/extension/vimServer/{id}/importVmAsVApp", r =>
            {
                Item vc = Vim(r);
                var p = r.Read<ImportVmAsVAppParamsType>();
                r.Id = FindByHref(p?.Vdc?.href, "vdc").Id;
                Item source = Add("vm", p.VmName ?? p.name, vc, NewVm());
                try { return NewVApp(r, p, new[] { source }, "importSingletonVapp"); }
                finally { Remove(source); }
            });
            Program.Route("POST", "admin/extension/vimServer/{id}/importVmAsVAppTemplate", r =>
            {
                Item vc = Vim(r);
                var p = r.Read<ImportVmAsVAppTemplateParamsType>();
                r.Id = FindByHref(p?.Vdc?.href, "vdc").Id;
                Item source = Add("vm", p.VmName ?? p.name, vc, NewVm());
                VAppTemplateType result;
                try { result = (VAppTemplateType)NewTemplate(r, p.name, p.Description, new[] { source }, "importSingletonTemplate"); }
                finally { Remove(source); }
                ((VAppTemplateType)Find(result.id, "template").Body).goldMaster = p.goldMaster;
                if (p.Catalog?.href != null) AddToCatalog(FindByHref(p.Catalog.href, "catalog"), Find(result.id, "template"));
                return result;
            });
            Program.Route("POST", "admin/extension/vimServer/{id}/importVmIntoExistingVApp", r =>
            {
                Item vc = Vim(r);
                var p = r.Read<ImportVmIntoExistingVAppParamsType>();
                Item vapp = FindByHref(p?.VApp?.href, "vapp");
                string name = p.VmName ?? p.VmMoRef;
                if (Vms(vapp).Any(v => v.Name == name)) throw new ApiError(400, "DUPLICATE_NAME", "The vApp " + vapp.Name + " already has a VM named " + name + ".");
                Item vm = Add("vm", name, vapp, NewVm());
                vm.Description = p.VmDescription;
                r.Status = 202;
                return Task("importIntoExistingVapp", vapp, r.User);
            });
            Program.Route("POST", "admin/extension/vimServer/{id}/importMedia", r =>
            {
                Item vc = Vim(r);
                var p = r.Read<ImportMediaParamsType>();
                Item vdc = FindByHref(p?.Vdc?.href, "vdc");
                Unique(vdc, "media", p.name);
                Item it = Add("media", p.name, vdc, new MediaType { imageType = "iso" });
                it.Description = p.Description; it.Refs.Add(r.User);
                if (p.Catalog?.href != null) AddToCatalog(FindByHref(p.Catalog.href, "catalog"), it);
                return Created(r, it, "vdcImportMedia");
            });
            foreach (string op in new[] { "unregister", "forcevimserverreconnect" })
                Program.Route("POST", "admin/extension/vimServer/{id}/action/" + op, r =>
                {
                    Item vc = Vim(r);
                    r.Status = 202;
                    var task = Task(op, vc, r.User);
                    if (op == "unregister") { Items[task.id.Substring(task.id.LastIndexOf(':') + 1)].Parent = null; Remove(vc); }
                    return task;
                });
            Program.Route("POST", "catalog/{id}/catalogItems", r =>
            {
                Item catalog = r.Item("catalog");
                if (!Admin.Visible(r.User, catalog)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to the catalog.");
                var ci = r.Read<CatalogItemType>();
                Item entity = FindByHref(ci?.Entity?.href, "template", "media");
                if (Children(catalog, "catalogitem").Any(x => string.Equals(x.Name, ci.name, StringComparison.OrdinalIgnoreCase)))
                    throw new ApiError(400, "DUPLICATE_NAME", "The catalog item name " + ci.name + " is already in use.");
                Item it = Add("catalogitem", ci.name ?? entity.Name, catalog, ci);
                it.Description = ci.Description;
                it.Refs.Add(entity);
                r.Status = 201;
                return Admin.Render(it, "user", r.User);
            });

            // Power and deployment actions of vApps and VMs.
            Program.Route("POST", "vApp/{id}/action/deploy", r => Power(r, "deploy", r.Read<DeployVAppParamsType>()?.powerOn == true ? "powerOn" : null));
            Program.Route("POST", "vApp/{id}/action/undeploy", r => Power(r, "undeploy", (r.Read<UndeployVAppParamsType>()?.UndeployPowerAction ?? "powerOff")));
            foreach (string op in new[] { "powerOn", "powerOff", "suspend", "reset", "reboot", "shutdown" })
                Program.Route("POST", "vApp/{id}/power/action/" + op, r => Power(r, op, op));
            Program.Route("POST", "vApp/{id}/action/discardSuspendedState", r => Power(r, "discardSuspendedState", "discard"));
            foreach (string op in new[] { "consolidate", "upgradeHardwareVersion", "installEvteToTools", "enterMaintenanceMode", "exitMaintenanceMode" })
                Program.Route("POST", "vApp/{id}/action/" + op, r => { Item it = Own(r); r.Status = 202; return Task(op, it, r.User); });
            Program.Route("POST", "vApp/{id}/action/recomposeVApp", r => Recompose(r));
            foreach (string op in new[] { "enableDownload", "disableDownload", "consolidate", "relocate" })
                Program.Route("POST", "vAppTemplate/{id}/action/" + op, r => { Item it = Own(r, "template"); r.Status = 202; return Task("vappTemplate" + op, it, r.User); });
            Program.Route("POST", "vApp/{id}/action/relocate", r => { Item it = Own(r, "vm"); r.Status = 202; return Task("vappRelocate", it, r.User); });
            foreach (string op in new[] { "insertMedia", "ejectMedia" })
                Program.Route("POST", "vApp/{id}/media/action/" + op, r =>
                {
                    Item vm = Own(r, "vm");
                    Item media = FindByHref(r.Read<MediaInsertOrEjectParamsType>()?.Media?.href, "media");
                    if (OrgOf(media) != OrgOf(vm)) throw new ApiError(400, "BAD_REQUEST", "The media " + media.Name + " is not in the organization of " + vm.Name + ".");
                    r.Status = 202;
                    return Task("vapp" + char.ToUpperInvariant(op[0]) + op.Substring(1), vm, r.User);
                });
            Program.Route("POST", "vApp/{id}/screen/action/acquireTicket", r =>
            {
                Item vm = Own(r, "vm");
                if (vm.Status != On) throw new ApiError(400, "BAD_REQUEST", "The VM " + vm.Name + " is not powered on.");
                // The ticket always names the loopback address with a random token, so no console
                // can be reached through it, unlike the real server, whose ticket opens the VM's
                // console.
                return new ScreenTicketType { Value = "mks://127.0.0.1/" + vm.Id + "/" + Guid.NewGuid().ToString("N") };
            });
            foreach (string root in new[] { "vApp", "vAppTemplate" })
            {
                Program.Route("PUT", root + "/{id}/owner", r =>
                {
                    Item it = Own(r, "vapp", "template");
                    Item owner = FindByHref(r.Read<OwnerType>()?.User?.href, "user");
                    if (OrgOf(owner) != OrgOf(it)) throw new ApiError(400, "BAD_REQUEST", "The user " + owner.Name + " is not in the organization of " + it.Name + ".");
                    it.Refs.RemoveAll(x => x.Kind == "user");
                    it.Refs.Add(owner);
                    return null;
                });
            }
            Program.Route("POST", "vApp/{id}/action/controlAccess", r => { Item it = Own(r, "vapp"); SetAccess(it, r.Read<ControlAccessParamsType>()); return Access(it); });
            Program.Route("GET", "vApp/{id}/controlAccess", r => Access(Own(r, "vapp")));
            Program.Route("POST", "org/{id}/catalog/{cid}/action/controlAccess", r => { Item it = CatalogOf(r); SetAccess(it, r.Read<ControlAccessParamsType>()); return Access(it); });
            Program.Route("GET", "org/{id}/catalog/{cid}/controlAccess", r => Access(CatalogOf(r)));
            Program.Route("GET", "vApp/{id}/owner", r => Owner(Own(r, "vapp")));
            Program.Route("GET", "vAppTemplate/{id}/owner", r => Owner(Own(r, "template")));

            // Sections of vApps, VMs and templates: read and replaced whole.
            foreach (var (path, type) in new[] { ("networkConfigSection", typeof(NetworkConfigSectionType)), ("startupSection", typeof(StartupSection_Type)),
                ("leaseSettingsSection", typeof(LeaseSettingsSectionType)), ("networkConnectionSection", typeof(NetworkConnectionSectionType)),
                ("virtualHardwareSection", typeof(VirtualHardwareSection_Type)), ("operatingSystemSection", typeof(OperatingSystemSection_Type)),
                ("guestCustomizationSection", typeof(GuestCustomizationSectionType)) })
            {
                foreach (string root in new[] { "vApp", "vAppTemplate" })
                {
                    Program.Route("GET", root + "/{id}/" + path, r => SectionOf(Own(r), type, true));
                    Program.Route("PUT", root + "/{id}/" + path, r =>
                    {
                        Item it = Own(r);
                        object section = r.ReadAs(type);
                        if (section is NetworkConfigSectionType ncs) SyncNetworks(it, ncs);
                        else if (section is NetworkConnectionSectionType nics) SetNics(it, nics);
                        else if (section is StartupSection_Type startup && startup.Item?.FirstOrDefault(x => !Vms(it).Any(vm => vm.Name == x.id)) is StartupSection_TypeItem unknown)
                            throw new ApiError(400, "BAD_REQUEST", "The vApp " + it.Name + " has no VM named " + unknown.id + ".");
                        else SetSection(it.Body, section);
                        r.Status = 202;
                        return Task(it.Kind == "vm" ? "vappUpdateVm" : it.Kind == "vapp" ? "vappUpdateVapp" : "vdcUpdateTemplate", it, r.User);
                    });
                }
            }
        }

        static Item Vim(Req r)
        {
            if (!Admin.IsSysAdmin(r.User)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "Not allowed: the extension API.");
            return r.Item("vimserver");
        }

        static void AddToCatalog(Item catalog, Item entity)
        {
            Item ci = Add("catalogitem", entity.Name, catalog, new CatalogItemType());
            ci.Refs.Add(entity);
        }

        static Item Vdc(Req r)
        {
            Item vdc = r.Item("vdc");
            if (!Admin.Visible(r.User, vdc)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to the VDC.");
            if (!vdc.Enabled) throw new ApiError(400, "BAD_REQUEST", "The VDC " + vdc.Name + " is disabled.");
            return vdc;
        }

        static Item Own(Req r, params string[] kinds)
        {
            Item it = Find(r.Id, kinds.Length > 0 ? kinds : new[] { "vapp", "vm", "template", "tvm" });
            if (!Admin.Visible(r.User, it)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + Urn(it) + "\".");
            return it;
        }

        static Item CatalogOf(Req r)
        {
            Item catalog = Find(r.Segs[3], "catalog");
            if (!Admin.Visible(r.User, catalog)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to the catalog.");
            return catalog;
        }

        static void Unique(Item vdc, string kind, string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ApiError(400, "BAD_REQUEST", "A name is required.");
            if (Children(vdc, kind).Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new ApiError(400, "DUPLICATE_NAME", "The " + kind + " name " + name + " is already in use in VDC " + vdc.Name + ".");
        }

        static object Created(Req r, Item it, string operation)
        {
            r.Status = 201;
            var result = (EntityType)Render(it, "user", r.User);
            result.Tasks = InProgress(Task(operation, it, r.User));
            return result;
        }

        /// <summary>A new vApp in a VDC holding copies of the VMs of its sources (templates, template VMs, VMs or vApps).</summary>
        static object NewVApp(Req r, VAppCreationParamsType p, Item[] sources, string operation = "vdcInstantiateVapp")
        {
            Item vdc = Vdc(r);
            Unique(vdc, "vapp", p?.name);
            Item vapp = Add("vapp", p.name, vdc, new VAppType());
            vapp.Description = p.Description;
            vapp.Refs.Add(r.User);
            var ncs = p.InstantiationParams?.Items?.OfType<NetworkConfigSectionType>().FirstOrDefault();
            foreach (Item source in sources)
            {
                var vms = source.Kind == "template" || source.Kind == "vapp" ? Vms(source) : new[] { source };
                foreach (Item vm in vms) CopyVm(vm, vapp);
                if (ncs == null && (source.Kind == "template" || source.Kind == "vapp"))
                    foreach (Item n in Children(source, "vappnet")) Add("vappnet", n.Name, vapp, Clone((VAppNetworkConfigurationType)n.Body));
            }
            if (ncs != null) SyncNetworks(vapp, ncs);
            // A copied pool address that a VM of another vApp holds on the same network (one bridged to it) gives way to a free one.
            foreach (Item vm in Vms(vapp)) foreach (var nic in Section<NetworkConnectionSectionType>((VmType)vm.Body)?.NetworkConnection ?? new NetworkConnectionType[0])
                if (nic.IpAddressAllocationMode?.ToUpperInvariant() == "POOL" && Children(vapp, "vappnet").FirstOrDefault(n => n.Name == nic.network) is Item net && Holders(Chain(net).Last()).Any(h => h.Vm != vm && h.Nic.IpAddress == nic.IpAddress))
                    nic.IpAddress = FreeAddress(vm, nic.network, Section<NetworkConnectionSectionType>((VmType)vm.Body).NetworkConnection.Select(o => o.IpAddress));
            var lease = p.InstantiationParams?.Items?.OfType<LeaseSettingsSectionType>().FirstOrDefault();
            if (lease != null) SetSection(vapp.Body, lease);
            if (p.deploy) { vapp.Deployed = true; foreach (Item vm in Vms(vapp)) vm.Deployed = true; }
            if (p.powerOn) { vapp.Deployed = true; vapp.Status = On; foreach (Item vm in Vms(vapp)) { vm.Deployed = true; vm.Status = On; } }
            return Created(r, vapp, operation);
        }

        static Item CopyVm(Item vm, Item parent)
        {
            Item copy = Add(parent.Kind == "template" ? "tvm" : "vm", vm.Name, parent, Clone((VmType)vm.Body));
            copy.Description = vm.Description;
            var nics = Section<NetworkConnectionSectionType>((VmType)copy.Body);
            foreach (var nic in nics?.NetworkConnection ?? new NetworkConnectionType[0]) nic.MACAddress = Mac();
            return copy;
        }

        static object NewTemplate(Req r, string name, string description, IEnumerable<Item> vms, string operation = "vdcCaptureTemplate")
        {
            Item vdc = Vdc(r);
            Unique(vdc, "template", name);
            Item t = Add("template", name, vdc, new VAppTemplateType());
            t.Description = description;
            t.Refs.Add(r.User);
            foreach (Item vm in vms.ToList()) CopyVm(vm, t);
            foreach (Item src in vms.Select(v => v.Parent).Distinct().ToList())
                foreach (Item n in Children(src, "vappnet")) Add("vappnet", n.Name, t, Clone((VAppNetworkConfigurationType)n.Body));
            return Created(r, t, operation);
        }

        static FileType NewFile(Item t, string name, long size) => new FileType
        {
            name = name, size = size, sizeSpecified = true, bytesTransferred = 0, bytesTransferredSpecified = true,
            Link = new[] { Link("upload:default", BaseUrl + "transfer/" + t.Id + "/" + name) },
        };

        /// <summary>Receives an uploaded file of a template or media: the OVF descriptor makes the template's VMs, networks and further files.</summary>
        static object Transfer(Req r)
        {
            Item it = Find(r.Id, "media", "template");
            string name = Uri.UnescapeDataString(r.Segs[2]);
            long offset = 0;
            string range = r.Http.Request.Headers["Content-Range"];
            var m = range == null ? null : System.Text.RegularExpressions.Regex.Match(range, @"(\d+)-");
            if (m != null && m.Success) offset = long.Parse(m.Groups[1].Value);
            // Uploaded media keeps only its size here, which is the Content-Range start plus this
            // chunk's length, and the bytes themselves are dropped; the real server stores the
            // uploaded image.
            if (it.Body is MediaType media) { media.size = offset + r.Body.Length; return null; }
            var body = (VAppTemplateType)it.Body;
            FileType file = body.Files?.File?.FirstOrDefault(f => f.name == name) ?? throw new ApiError(404, "RESOURCE_NOT_FOUND", "The template " + it.Name + " expects no file " + name + ".");
            file.bytesTransferred = offset + r.Body.Length;
            if (name == "descriptor.ovf")
            {
                file.size = file.bytesTransferred;
                var files = ReadOvf(it, r.Body);
                body.Files.File = body.Files.File.Concat(files.Select(f => NewFile(it, f.Name, f.Size))).ToArray();
                body.ovfDescriptorUploaded = true;
            }
            if (body.ovfDescriptorUploaded && body.Files.File.All(f => f.bytesTransferred >= f.size))
            {
                it.Status = 8;
                body.Files = null;
            }
            return null;
        }

        static System.Xml.Linq.XElement Child(System.Xml.Linq.XElement e, string name) => e?.Elements().FirstOrDefault(x => x.Name.LocalName == name);
        static IEnumerable<System.Xml.Linq.XElement> Desc(System.Xml.Linq.XElement e, string name) => e?.Descendants().Where(x => x.Name.LocalName == name) ?? Enumerable.Empty<System.Xml.Linq.XElement>();
        static string Attr(System.Xml.Linq.XElement e, string name) => e?.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        /// <summary>Makes the VMs and networks an OVF descriptor declares; returns the files it references.</summary>
        static List<(string Name, long Size)> ReadOvf(Item template, byte[] ovf)
        {
            System.Xml.Linq.XDocument doc;
            try { doc = System.Xml.Linq.XDocument.Load(new MemoryStream(ovf)); }
            catch (System.Xml.XmlException e) { throw new ApiError(400, "BAD_REQUEST", "The OVF descriptor is not valid XML: " + e.Message); }
            var root = doc.Root;
            if (root.Name.LocalName != "Envelope") throw new ApiError(400, "BAD_REQUEST", "The OVF descriptor has no Envelope.");
            var files = Desc(Child(root, "References"), "File").Select(f => (Attr(f, "href"), long.TryParse(Attr(f, "size"), out long size) ? size : -1L)).ToList();
            foreach (var net in Desc(Child(root, "NetworkSection"), "Network"))
                Add("vappnet", Attr(net, "name"), template, new VAppNetworkConfigurationType { networkName = Attr(net, "name"), Configuration = new NetworkConfigurationType { FenceMode = "isolated" } });
            var systems = Desc(root, "VirtualSystem").ToList();
            foreach (var vs in systems)
            {
                var items = Desc(Child(vs, "VirtualHardwareSection"), "Item").ToList();
                string Quantity(int type) => items.Select(i => (Type: Child(i, "ResourceType")?.Value, Q: Child(i, "VirtualQuantity")?.Value)).FirstOrDefault(i => i.Type == type.ToString()).Q;
                int cpus = int.TryParse(Quantity(3), out int c) ? c : 1, mem = int.TryParse(Quantity(4), out int mb) ? mb : 512;
                string hw = Desc(Child(vs, "VirtualHardwareSection"), "VirtualSystemType").FirstOrDefault()?.Value ?? "vmx-07";
                string os = Child(Child(vs, "OperatingSystemSection"), "Description")?.Value ?? "Other (32-bit)";
                var vm = NewVm(cpus, mem, hw, os);
                int index = 0;
                var nics = items.Where(i => Child(i, "ResourceType")?.Value == "10").Select(i => new NetworkConnectionType
                {
                    network = Child(i, "Connection")?.Value ?? "none", NetworkConnectionIndex = index++, IsConnected = true, MACAddress = Mac(), IpAddressAllocationMode = "DHCP",
                }).ToArray();
                Section<NetworkConnectionSectionType>(vm).NetworkConnection = nics;
                // The first NIC is the primary one.
                if (nics.Length > 0) { Section<NetworkConnectionSectionType>(vm).PrimaryNetworkConnectionIndex = 0; Section<NetworkConnectionSectionType>(vm).PrimaryNetworkConnectionIndexSpecified = true; }
                Item tvm = Add("tvm", Child(vs, "Name")?.Value ?? Attr(vs, "id") ?? "vm" + (systems.IndexOf(vs) + 1), template, vm);
                tvm.Description = Child(Child(vs, "AnnotationSection"), "Annotation")?.Value;
            }
            return files;
        }

        static int macCounter;
        static string Mac() { int n = ++macCounter; return string.Format("00:50:56:01:{0:x2}:{1:x2}", (n >> 8) & 0xff, n & 0xff); }

        /// <summary>Applies a power or deployment operation to a vApp (and its VMs) or a VM, checking the state it needs.</summary>
        static object Power(Req r, string operation, string action)
        {
            Item it = Own(r, "vapp", "vm");
            var targets = it.Kind == "vapp" ? Vms(it).Prepend(it).ToList() : new List<Item> { it };
            bool running = it.Kind == "vapp" ? Vms(it).Any(v => v.Status == On) || it.Status == On : it.Status == On;
            if (operation == "undeploy" && !targets.Any(t => t.Deployed)) throw new ApiError(400, "BAD_REQUEST", "The " + it.Kind + " \"" + it.Name + "\" is not deployed.");
            switch (action)
            {
                case "powerOn":
                    if (it.Kind == "vapp" && !Vms(it).Any()) throw new ApiError(400, "BAD_REQUEST", "The vApp " + it.Name + " has no VMs to power on.");
                    // A vApp starts the VMs whose start rule says powerOn; one with start action none stays as it is.
                    var rules = it.Kind == "vapp" ? Section<StartupSection_Type>(it.Body)?.Item : null;
                    foreach (Item t in targets) { if (t.Kind == it.Kind || rules?.FirstOrDefault(x => x.id == t.Name)?.startAction != "none") t.Status = On; t.Deployed = true; }
                    break;
                case "powerOff": case "shutdown": case "suspend": case "reset": case "reboot":
                    if (operation != "undeploy" && !running)
                        throw new ApiError(400, "BAD_REQUEST", "The requested operation could not be executed since " + it.Kind + " \"" + it.Name + "\" is not running.");
                    if (action == "powerOff" || action == "shutdown") foreach (Item t in targets) t.Status = Off;
                    if (action == "suspend") foreach (Item t in targets.Where(t => t.Status == On || t == it)) t.Status = Suspended;
                    break;
                case "discard":
                    if (targets.All(t => t.Status != Suspended)) throw new ApiError(400, "BAD_REQUEST", "The " + it.Kind + " \"" + it.Name + "\" is not suspended.");
                    foreach (Item t in targets) if (t.Status == Suspended) t.Status = Off;
                    break;
                case "default": case "force":
                    foreach (Item t in targets) t.Status = Off;
                    break;
            }
            if (operation == "deploy") foreach (Item t in targets) t.Deployed = true;
            if (operation == "undeploy")
            {
                foreach (Item t in targets) { t.Deployed = false; if (t.Status == On) t.Status = Off; }
            }
            if (it.Kind == "vm" && it.Parent.Kind == "vapp")
            {
                it.Parent.Status = Vms(it.Parent).Any(v => v.Status == On) ? On : Vms(it.Parent).Any(v => v.Status == Suspended) ? Suspended : Off;
                it.Parent.Deployed = Vms(it.Parent).Any(v => v.Deployed);
            }
            r.Status = 202;
            return Task(OperationName(operation, action), it, r.User);
        }

        /// <summary>The name a power or deployment task carries: the same for vApps and VMs.</summary>
        static string OperationName(string operation, string action)
        {
            switch (operation)
            {
                case "deploy": return "vappDeploy";
                case "undeploy": return action == "shutdown" ? "vappUndeployShutdown" : action == "suspend" ? "vappUndeploySuspend" : "vappUndeployPowerOff";
                case "reboot": return "vappRebootGuest";
                case "shutdown": return "vappShutdownGuest";
                default: return "vapp" + char.ToUpperInvariant(operation[0]) + operation.Substring(1);
            }
        }

        static object Recompose(Req r)
        {
            Item vapp = Own(r, "vapp");
            var p = r.Read<RecomposeVAppParamsType>();
            foreach (var s in p?.SourcedItem ?? new SourcedCompositionItemParamType[0])
            {
                Item source = FindByHref(s.Source?.href, "template", "tvm", "vm", "vapp");
                foreach (Item vm in source.Kind == "template" || source.Kind == "vapp" ? Vms(source) : new[] { source })
                {
                    Item copy = CopyVm(vm, vapp);
                    if (s.sourceDelete && vm.Kind == "vm") Remove(vm);
                    var nics = s.InstantiationParams?.Items?.OfType<NetworkConnectionSectionType>().FirstOrDefault();
                    if (nics != null) SetNics(copy, nics);
                }
            }
            foreach (var d in p?.DeleteItem ?? new ReferenceType[0])
            {
                Item vm = FindByHref(d.href, "vm");
                if (vm.Parent != vapp) throw new ApiError(400, "BAD_REQUEST", "The VM " + vm.Name + " is not in vApp " + vapp.Name + ".");
                if (vm.Status == On) throw new ApiError(400, "BAD_REQUEST", "The VM " + vm.Name + " is powered on.");
                Remove(vm);
            }
            if (!string.IsNullOrEmpty(p?.name)) vapp.Name = p.name;
            if (p?.Description != null) vapp.Description = p.Description;
            r.Status = 202;
            return Task("vdcRecomposeVapp", vapp, r.User);
        }

        /// <summary>Makes the vApp networks of a vApp or template those a NetworkConfigSection names.</summary>
        static void SyncNetworks(Item vapp, NetworkConfigSectionType section)
        {
            var configs = section.NetworkConfig ?? new VAppNetworkConfigurationType[0];
            foreach (Item n in Children(vapp, "vappnet").ToList())
            {
                if (configs.Any(c => c.networkName == n.Name)) continue;
                Item user = Vms(vapp).FirstOrDefault(vm => Section<NetworkConnectionSectionType>((VmType)vm.Body)?.NetworkConnection?.Any(nic => nic.network == n.Name) == true);
                if (user != null) throw new ApiError(400, "BAD_REQUEST", "The vApp network " + n.Name + " is in use by VM " + user.Name + ".");
                Remove(n);
            }
            foreach (var c in configs)
            {
                if (string.IsNullOrEmpty(c.networkName)) throw new ApiError(400, "BAD_REQUEST", "A vApp network needs a name.");
                if (c.Configuration?.ParentNetwork?.href != null)
                {
                    Item parent = FindByHref(c.Configuration.ParentNetwork.href, "orgnet", "extnet");
                    c.Configuration.ParentNetwork = Ref(parent, "user");
                }
                Item n = Children(vapp, "vappnet").FirstOrDefault(x => x.Name == c.networkName) ?? Add("vappnet", c.networkName, vapp);
                c.href = null; c.type = null; c.Link = null;
                n.Body = c;
                n.Description = c.Description;
            }
        }

        /// <summary>Replaces the NICs of a VM, checking that each names a network of its vApp and giving new NICs a MAC address.</summary>
        static void SetNics(Item vm, NetworkConnectionSectionType section)
        {
            var nics = section.NetworkConnection ?? new NetworkConnectionType[0];
            var before = Section<NetworkConnectionSectionType>((VmType)vm.Body)?.NetworkConnection ?? new NetworkConnectionType[0];
            foreach (var nic in nics)
            {
                if (!string.IsNullOrEmpty(nic.network) && nic.network != "none" && vm.Parent.Kind == "vapp" && !Children(vm.Parent, "vappnet").Any(n => n.Name == nic.network))
                    throw new ApiError(400, "BAD_REQUEST", "The vApp " + vm.Parent.Name + " has no network named " + nic.network + ".");
                if (string.IsNullOrEmpty(nic.MACAddress)) nic.MACAddress = Mac();
                // A NIC on a pool takes the first free address of its network's static pool (again when it comes to the pool or to another network); one on DHCP or none holds no fixed address.
                if (nic.network == "none") nic.IpAddressAllocationMode = "NONE";
                string mode = nic.IpAddressAllocationMode?.ToUpperInvariant();
                var was = before.FirstOrDefault(o => o.NetworkConnectionIndex == nic.NetworkConnectionIndex);
                if (mode == "POOL" && (string.IsNullOrEmpty(nic.IpAddress) || was == null || was.network != nic.network || was.IpAddressAllocationMode?.ToUpperInvariant() != "POOL") && vm.Parent.Kind == "vapp")
                    nic.IpAddress = FreeAddress(vm, nic.network, nics.Where(n => n != nic).Select(n => n.IpAddress));
                else if (mode == "DHCP" || mode == "NONE") nic.IpAddress = null;
                // A manual address must lie in the subnet of the NIC's network.
                else if (mode == "MANUAL" && vm.Parent.Kind == "vapp" && Children(vm.Parent, "vappnet").FirstOrDefault(n => n.Name == nic.network)?.Body is VAppNetworkConfigurationType mc && !InSubnet(Scoped(mc.Configuration).IpScope, nic.IpAddress))
                    throw new ApiError(400, "BAD_REQUEST", "The IP address " + nic.IpAddress + " is not in the subnet of network " + nic.network + ".");
            }
            if (nics.Select(n => n.NetworkConnectionIndex).Distinct().Count() != nics.Length)
                throw new ApiError(400, "BAD_REQUEST", "Two NICs have the same index.");
            section.href = null; section.type = null; section.Link = null;
            SetSection((VmType)vm.Body, section);
        }

        static bool InSubnet(IpScopeType s, string ip)
        {
            static long N(string a) => System.Net.IPAddress.TryParse(a, out var x) ? x.GetAddressBytes().Aggregate(0L, (n, b) => n * 256 + b) : -1;
            long mask = N(s?.Netmask);
            return mask < 0 || ip == null || (N(ip) & mask) == (N(s.Gateway) & mask);
        }

        static string FreeAddress(Item vm, string network, IEnumerable<string> ownOthers)
        {
            Item net = Children(vm.Parent, "vappnet").First(n => n.Name == network);
            var scope = Scoped(((VAppNetworkConfigurationType)net.Body).Configuration).IpScope;
            // Taken are the addresses other VMs hold of the network whose pool this is (one a vApp network is bridged to is shared by other vApps).
            // The VM's own other NICs (as the request gives them) hold theirs too.
            var used = Holders(Chain(net).Last()).Where(h => h.Vm != vm).Select(h => h.Nic.IpAddress).Concat(ownOthers).ToHashSet();
            foreach (var range in scope.IpRanges?.IpRange ?? new IpRangeType[0])
            {
                byte[] start = System.Net.IPAddress.Parse(range.StartAddress).GetAddressBytes();
                for (long i = 0; i < Provider.Count(range); i++)
                {
                    long n = start.Aggregate(0L, (a, b) => a * 256 + b) + i;
                    string ip = string.Join(".", new[] { n >> 24, (n >> 16) & 255, (n >> 8) & 255, n & 255 });
                    if (!used.Contains(ip)) return ip;
                }
            }
            throw new ApiError(400, "BAD_REQUEST", "The network " + network + " has no free address in its static pool.");
        }

        /// <summary>The NICs of VMs that hold an address on a network: those on a vApp network that is it or is bridged to it (directly or through a bridged org network).</summary>
        static IEnumerable<(Item Vm, NetworkConnectionType Nic)> Holders(Item network) => OfKind("vm").Where(vm => vm.Parent.Kind == "vapp")
            .SelectMany(vm => (Section<NetworkConnectionSectionType>((VmType)vm.Body)?.NetworkConnection ?? new NetworkConnectionType[0])
                .Where(n => n.IpAddress != null && Chain(Children(vm.Parent, "vappnet").FirstOrDefault(x => x.Name == n.network)).Contains(network)).Select(n => (vm, n)));

        public static int UsedAddresses(Item network) => Holders(network).Count();

        static IEnumerable<Item> Chain(Item net)
        {
            while (net != null)
            {
                yield return net;
                var c = net.Body is VAppNetworkConfigurationType v ? v.Configuration : (net.Body as NetworkType)?.Configuration;
                net = c?.FenceMode != "bridged" ? null : net.Kind == "vappnet" ? FindOrNull(c.ParentNetwork?.href) : net.Refs.FirstOrDefault(x => x.Kind == "extnet");
            }
        }

        static object SectionOf(Item it, Type type, bool withLinks)
        {
            object section;
            string name = char.ToLowerInvariant(type.Name[0]) + type.Name.Substring(1).Replace("_Type", "").Replace("Type", "");
            string href = Href(it) + "/" + name + "/";
            if (type == typeof(NetworkConfigSectionType))
            {
                section = new NetworkConfigSectionType
                {
                    Info = new Msg_Type { Value = "The configuration parameters for logical networks" }, href = href, type = V + "networkConfigSection+xml",
                    Link = new[] { Link("edit", href, V + "networkConfigSection+xml") },
                    NetworkConfig = Children(it, "vappnet").Select(n =>
                    {
                        var c = Clone((VAppNetworkConfigurationType)n.Body);
                        c.networkName = n.Name; c.href = Href(n); c.type = V + "vAppNetwork+xml";
                        c.Configuration = Scoped(c.Configuration);
                        return c;
                    }).ToArray(),
                };
            }
            else if (type == typeof(LeaseSettingsSectionType))
            {
                section = Section<LeaseSettingsSectionType>(it.Body);
                if (section == null)
                {
                    // No lease set: both leases 0 (never expire).
                    var lease = (LeaseSettingsSectionType)Fill(typeof(LeaseSettingsSectionType), new Dictionary<string, object> { ["DeploymentLeaseInSeconds"] = 0, ["StorageLeaseInSeconds"] = 0 });
                    lease.Info = new Msg_Type { Value = "Lease settings section" };
                    section = lease;
                }
            }
            else if (type == typeof(StartupSection_Type))
            {
                // One entry per VM, in the VM's order: the stored entry when there is one.
                var stored = Section<StartupSection_Type>(it.Body);
                section = new StartupSection_Type
                {
                    Info = new Msg_Type { Value = "VApp startup section" },
                    Item = Vms(it).Select((vm, i) => stored?.Item?.FirstOrDefault(x => x.id == vm.Name)
                        ?? new StartupSection_TypeItem { id = vm.Name, order = (ushort)i, startAction = "powerOn", stopAction = "powerOff" }).ToArray(),
                };
            }
            else
            {
                section = ItemsOf(it.Body).FirstOrDefault(s => s.GetType() == type);
                if (section == null) throw new ApiError(404, "RESOURCE_NOT_FOUND", it.Kind + " " + it.Name + " has no " + name + ".");
            }
            return Stamp(section, href, name);
        }

        static readonly System.Xml.XmlDocument attrDoc = new System.Xml.XmlDocument();

        /// <summary>Gives a section its address: vCloud sections in href/type and an edit link, OVF sections as vcloud:href/vcloud:type attributes.</summary>
        static object Stamp(object section, string href, string name)
        {
            string media = V + name + "+xml";
            var hrefProperty = section.GetType().GetProperty("href");
            if (hrefProperty != null)
            {
                hrefProperty.SetValue(section, href);
                section.GetType().GetProperty("type")?.SetValue(section, media);
                section.GetType().GetProperty("Link")?.SetValue(section, new[] { Link("edit", href, media) });
            }
            else if (section is Section_Type ovf)
            {
                const string ns = "http://www.evteto.com/vcloud/v1.5";
                var h = attrDoc.CreateAttribute("vcloud", "href", ns); h.Value = href;
                var t = attrDoc.CreateAttribute("vcloud", "type", ns); t.Value = media;
                ovf.AnyAttr = (ovf.AnyAttr ?? new System.Xml.XmlAttribute[0]).Where(a => a.NamespaceURI != ns).Append(h).Append(t).ToArray();
            }            return section;
        }

        /// <summary>Stores the access control rules of a vApp or catalog, checking their subjects and levels.</summary>
        static void SetAccess(Item it, ControlAccessParamsType p)
        {
            if (p == null) throw new ApiError(400, "BAD_REQUEST", "The request has no body.");
            string[] levels = { "FullControl", "Change", "ReadOnly" };
            foreach (var a in p.AccessSettings?.AccessSetting ?? new AccessSettingType[0])
            {
                Item subject = FindByHref(a.Subject?.href, "user", "group");
                if (OrgOf(subject) != OrgOf(it)) throw new ApiError(400, "BAD_REQUEST", "The user " + subject.Name + " is not in the organization of " + it.Name + ".");
                if (!levels.Contains(a.AccessLevel)) throw new ApiError(400, "BAD_REQUEST", "Unknown access level " + a.AccessLevel + ".");
                a.Subject = Ref(subject, "admin");
            }
            if (p.IsSharedToEveryone && !levels.Contains(p.EveryoneAccessLevel)) throw new ApiError(400, "BAD_REQUEST", "Unknown access level " + p.EveryoneAccessLevel + ".");
            it.Access = p;
        }

        static object Access(Item it) => it.Access ?? new ControlAccessParamsType { IsSharedToEveryone = false };

        static OwnerType Owner(Item it) => new OwnerType { href = Href(it) + "/owner", type = V + "owner+xml", User = Ref(it.Refs.FirstOrDefault(x => x.Kind == "user"), "admin") };

        public static object Render(Item it, string level, Item user)
        {
            var links = new List<LinkType>();
            if (it.Parent != null && it.Parent.Kind != "org") links.Add(Link("up", Href(it.Parent, "user"), Media(it.Parent, "user")));
            switch (it.Kind)
            {
                case "vapp":
                {
                    var v = new VAppType
                    {
                        Owner = Owner(it), deployed = it.Deployed, deployedSpecified = true, status = StatusOf(it), InMaintenanceMode = false, InMaintenanceModeSpecified = true,
                        Children = new VAppChildrenType { Vm = Vms(it).Select(vm => (VmType)Render(vm, "user", user)).ToArray() },
                        Items = new[] { SectionOf(it, typeof(LeaseSettingsSectionType), true), SectionOf(it, typeof(StartupSection_Type), true),
                            // The OVF list of the vApp's networks by name (what Get-CIVApp -OrgNetwork matches).
                            new NetworkSection_Type { Info = new Msg_Type { Value = "The list of logical networks" }, Network = Children(it, "vappnet").Select(n => new NetworkSection_TypeNetwork { name = n.Name, Description = new Msg_Type { Value = n.Description ?? "" } }).ToArray() },
                            SectionOf(it, typeof(NetworkConfigSectionType), true) },
                    };
                    AddPowerLinks(it, links);
                    links.Add(Link("recompose", Href(it) + "/action/recomposeVApp", V + "recomposeVAppParams+xml"));
                    links.Add(Link("controlAccess", Href(it) + "/action/controlAccess", V + "controlAccess+xml"));
                    links.Add(Link("down", Href(it) + "/controlAccess/", V + "controlAccess+xml"));
                    links.Add(Link("down", Href(it) + "/owner", V + "owner+xml"));
                    return Admin.Decorate(v, it, "user", user, links);
                }
                case "vm":
                case "tvm":
                {
                    var body = (VmType)it.Body;
                    var sections = (body.Items ?? new object[0]).Select(s => SectionOf(it, s.GetType(), true)).ToArray();
                    if (it.Kind == "tvm")
                    {
                        var tv = new VAppTemplateType { Items = sections, VAppScopedLocalId = it.Name, status = 8 };
                        return Admin.Decorate(tv, it, "user", user, links);
                    }
                    var vmv = new VmType
                    {
                        deployed = it.Deployed, deployedSpecified = true, status = it.Status, VAppScopedLocalId = it.Name, needsCustomization = false, needsCustomizationSpecified = true,
                        Items = sections, VAppParent = Ref(it.Parent),
                    };
                    AddPowerLinks(it, links);
                    return Admin.Decorate(vmv, it, "user", user, links);
                }
                case "template":
                {
                    var t = CopyAs<VAppTemplateType>(it.Body);
                    t.Owner = Owner(it); t.status = it.Status;
                    t.Children = new VAppTemplateChildrenType { Vm = Vms(it).Select(vm => (VAppTemplateType)Render(vm, "user", user)).ToArray() };
                    t.Items = new[] { SectionOf(it, typeof(NetworkConfigSectionType), true), SectionOf(it, typeof(LeaseSettingsSectionType), true),
                        Section<CustomizationSectionType>(it.Body) ?? new CustomizationSectionType { Info = new Msg_Type { Value = "VApp template customization section" }, CustomizeOnInstantiate = false } };
                    links.Add(Link("down", Href(it) + "/owner", V + "owner+xml"));
                    return Admin.Decorate(t, it, "user", user, links);
                }
                case "media":
                {
                    var m = CopyAs<MediaType>(it.Body);
                    m.imageType = m.imageType ?? "iso"; m.status = 1; m.Owner = Owner(it);
                    m.Files = null;
                    links.Add(Link("upload:default", BaseUrl.Replace("/api/", "/api/transfer/") + it.Id + "/file"));
                    return Admin.Decorate(m, it, "user", user, links);
                }
                case "vappnet":
                {
                    var c = (VAppNetworkConfigurationType)it.Body;
                    var n = new VAppNetworkType { Configuration = Scoped(Clone(c.Configuration)), deployed = it.Parent.Deployed };
                    return Admin.Decorate(n, it, "user", user, links);
                }
            }
            throw new ApiError(404, "RESOURCE_NOT_FOUND", "No view of " + it.Kind + ".");
        }

        /// <summary>A vApp network's configuration as shown: a network bridged to its parent has the parent's addresses, one with none set an empty scope.</summary>
        public static NetworkConfigurationType Scoped(NetworkConfigurationType c)
        {
            c = c ?? new NetworkConfigurationType { FenceMode = "isolated" };
            if (c.FenceMode == "bridged" && c.ParentNetwork?.href != null && FindOrNull(c.ParentNetwork.href)?.Body is NetworkType parent && parent.Configuration?.IpScope != null)
            {
                var p = parent.Configuration.IpScope;
                c.IpScope = new IpScopeType { IsInherited = true, Gateway = p.Gateway, Netmask = p.Netmask, Dns1 = p.Dns1, Dns2 = p.Dns2, DnsSuffix = p.DnsSuffix, IpRanges = p.IpRanges };
            }
            c.IpScope = c.IpScope ?? new IpScopeType { IsInherited = c.FenceMode == "bridged" };
            return c;
        }

        static void AddPowerLinks(Item it, List<LinkType> links)
        {
            string h = Href(it);
            int status = StatusOf(it);
            if (status == On || status == 10) foreach (string op in new[] { "powerOff", "reboot", "reset", "shutdown", "suspend" }) links.Add(Link("power:" + op, h + "/power/action/" + op));
            else links.Add(Link("power:powerOn", h + "/power/action/powerOn"));
            links.Add(Link(it.Deployed ? "undeploy" : "deploy", h + "/action/" + (it.Deployed ? "undeploy" : "deploy"), V + (it.Deployed ? "undeploy" : "deploy") + "VAppParams+xml"));
            if (status == Suspended || status == 10) links.Add(Link("discardState", h + "/action/discardSuspendedState"));
        }

        public static object Update(Req r, Item it)
        {
            if (!Admin.Visible(r.User, it)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + Urn(it) + "\".");
            var body = (EntityType)r.ReadAs(it.Kind == "vm" ? typeof(VmType) : it.Kind == "vapp" ? typeof(VAppType) : it.Body.GetType());
            if (body == null) throw new ApiError(400, "BAD_REQUEST", "The request has no body.");
            if (!string.IsNullOrEmpty(body.name) && body.name != it.Name && it.Parent?.Kind == "vdc") Unique(it.Parent, it.Kind, body.name);
            if (!string.IsNullOrEmpty(body.name)) it.Name = body.name;
            it.Description = body.Description;
            if (it.Kind == "media") ((MediaType)it.Body).imageType = ((MediaType)body).imageType ?? ((MediaType)it.Body).imageType;
            r.Status = 202;
            return Task(it.Kind == "vm" ? "vappUpdateVm" : "vdcUpdate" + char.ToUpperInvariant(it.Kind[0]) + it.Kind.Substring(1), it, r.User);
        }

        public static object Delete(Req r, Item it)
        {
            if (!Admin.Visible(r.User, it)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + Urn(it) + "\".");
            if ((it.Kind == "vapp" || it.Kind == "vm") && (it.Deployed || it.Status == On))
                throw new ApiError(400, "BAD_REQUEST", "The " + it.Kind + " \"" + it.Name + "\" is deployed; undeploy it before removing it.");
            TaskType task = Task(it.Kind == "template" ? "vdcDeleteTemplate" : it.Kind == "vm" ? "vappDeleteVm" : "vdcDelete" + char.ToUpperInvariant(it.Kind[0]) + it.Kind.Substring(1), it, r.User);
            Items[task.id.Substring(task.id.LastIndexOf(':') + 1)].Parent = null;
            foreach (Item ci in OfKind("catalogitem").Where(ci => ci.Refs.Contains(it)).ToList()) Remove(ci);
            Remove(it);
            r.Status = 202;
            return task;
        }
    }
}
