// Stand-in of the CI server, written from the client code's calls: orgs, VDCs, provider objects, networks, catalogs,
// users, roles, rights, the entity resolver and the views of each item at the user, admin and extension levels.
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Schema;
using static CIServer.State;

namespace CIServer
{
    public static class Admin
    {
        public const string SysAdminRole = "System Administrator", OrgAdminRole = "Organization Administrator";
        const string A = "application/vnd.evteto.admin.", V = "application/vnd.evteto.vcloud.";

        static readonly string[] RightNames =
        {
            "General: Administrator View", "Organization: View", "Organization: Edit Properties", "Organization vDC: View",
            "Catalog: View Private and Shared Catalogs", "Catalog: Add vApp from My Cloud", "Catalog: Edit Properties",
            "vApp Template / Media: View", "vApp Template / Media: Create / Upload", "vApp Template / Media: Edit",
            "vApp: Create / Reconfigure a vApp", "vApp: View vApp", "vApp: Start / Stop / Suspend / Reset",
            "vApp: Delete", "vApp: Edit Properties", "vApp: Use Console", "Organization Network: View", "User: View",
        };

        static readonly (string Role, int Rights)[] Roles =
        {
            (SysAdminRole, 18), (OrgAdminRole, 18), ("Catalog Author", 10), ("vApp Author", 16), ("vApp User", 14), ("Console Access Only", 1),
        };

        /// <summary>The start state: the system org, the rights, the built-in roles and the administrator.</summary>
        public static void Seed(string user, string password)
        {
            SystemOrg = Add("org", "System", null, new AdminOrgType { FullName = "System Organization", Settings = new OrgSettingsType() });
            var rights = RightNames.Select(n => Add("right", n, null, new RightType { Category = n.Split(':')[0] })).ToList();
            foreach (var (role, count) in Roles)
                Add("role", role, null).Refs.AddRange(rights.Where(r => r.Name != "General: Administrator View" || role == SysAdminRole).Take(count));
            Item admin = Add("user", user, SystemOrg, new UserType { FullName = user, IsEnabled = true });
            admin.Password = password;
            admin.Refs.Add(OfKind("role").First(r => r.Name == SysAdminRole));
        }

        /// <summary>A provider VDC, external network, network pool or vCenter (NAME=INSTANCEUUID) named on the command line (no command creates these).</summary>
        public static void SeedProvider(string kind, string name)
        {
            if (kind == "vimserver")
            {
                string[] parts = name.Split('=', 2);
                Add(kind, parts[0], null, new VimServerType { Uuid = parts.Length > 1 ? parts[1].ToUpperInvariant() : Guid.NewGuid().ToString().ToUpperInvariant(), IsEnabled = true, IsConnected = true });
                return;
            }
            object body = kind == "pvdc" ? new VELLATROProviderVdcType { IsEnabled = true, IsEnabledSpecified = true, HighestSupportedHardwareVersion = "vmx-08" }
                : kind == "extnet" ? new VELLATROExternalNetworkType { Configuration = new NetworkConfigurationType { FenceMode = "isolated", IpScope = Subnet(OfKind("extnet").Count() + 1) } }
                : (object)new FencePoolType { FenceIdCount = 1000 }; // a pool of 1000 isolated networks
            Item it = Add(kind, name, null, body);
            if (kind == "pvdc") { it.Refs.AddRange(OfKind("netpool").Concat(OfKind("extnet"))); Provider.Seed(it); }
            else foreach (Item p in OfKind("pvdc")) p.Refs.Add(it);
        }

        /// <summary>The addresses of the n-th seeded external network: a subnet of its own, its gateway also its DNS server, and a static pool.</summary>
        static IpScopeType Subnet(int n) => new IpScopeType { IsInherited = false, Gateway = $"172.16.{n}.1", Netmask = "255.255.255.0", Dns1 = $"172.16.{n}.1",
            IpRanges = new IpRangesType { IpRange = new[] { new IpRangeType { StartAddress = $"172.16.{n}.100", EndAddress = $"172.16.{n}.199" } } } };

        public static Item RoleOf(Item user) => user?.Refs.FirstOrDefault(r => r.Kind == "role");
        public static bool IsSysAdmin(Item user) => OrgOf(user) == SystemOrg && RoleOf(user)?.Name == SysAdminRole;
        static bool IsAdmin(Item user) => IsSysAdmin(user) || RoleOf(user)?.Name == OrgAdminRole;

        /// <summary>Whether the session user may see an item: the system administrator sees all, others their own org and shared objects.</summary>
        public static bool Visible(Item user, Item it)
        {
            if (IsSysAdmin(user)) return true;
            // A published catalog, its items and what they hold are seen by every organization.
            if (it.Kind == "catalog" && ((CatalogType)it.Body).IsPublished || it.Kind == "catalogitem" && ((CatalogType)it.Parent.Body).IsPublished
                || (it.Kind == "template" || it.Kind == "media") && OfKind("catalogitem").Any(ci => ci.Refs.Contains(it) && ((CatalogType)ci.Parent.Body).IsPublished))
                return true;
            Item org = OrgOf(it);
            return org == null ? it.Kind != "pvdc" && it.Kind != "netpool" && it.Kind != "vimserver" : org == OrgOf(user);
        }

        static void Require(bool condition, string what)
        {
            if (!condition) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "Not allowed: " + what + ".");
        }

        static void Unique(string kind, Item parent, string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ApiError(400, "BAD_REQUEST", "A name is required.");
            if (OfKind(kind).Any(i => (parent == null || i.Parent == parent) && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)))
                throw new ApiError(400, "DUPLICATE_NAME", "The " + kind + " name " + name + " is already in use.");
        }

        public static void Register()
        {
            Program.Route("GET", "org", r => new OrgListType
            {
                href = BaseUrl + "org/", type = V + "orgList+xml",
                Org = OfKind("org").Where(o => Visible(r.User, o)).Select(o => Ref(o, "user")).ToArray(),
            });
            Program.Route("GET", "entity/{id}", r => Resolve(r));
            Program.Route("GET", "admin", r => VCloud(r));
            Program.Route("GET", "admin/extension", r => Extension(r));
            Program.Route("GET", "admin/extension/providerVdcReferences", r => { Ext(r); return new VELLATROProviderVdcReferencesType { href = BaseUrl + "admin/extension/providerVdcReferences", type = A + "vellatroProviderVdcReferences+xml", ProviderVdcReference = OfKind("pvdc").Select(p => Ref(p, "ext")).ToArray() }; });
            Program.Route("GET", "admin/extension/externalNetworkReferences", r => { Ext(r); return new VELLATROExternalNetworkReferencesType { href = BaseUrl + "admin/extension/externalNetworkReferences", type = A + "vellatroExternalNetworkReferences+xml", ExternalNetworkReference = OfKind("extnet").Select(p => Ref(p, "ext")).ToArray() }; });
            Program.Route("GET", "admin/extension/networkPoolReferences", r => { Ext(r); return new VELLATRONetworkPoolReferencesType { href = BaseUrl + "admin/extension/networkPoolReferences", type = A + "vellatroNetworkPoolReferences+xml", NetworkPoolReference = OfKind("netpool").Select(p => Ref(p, "ext")).ToArray() }; });
            Program.Route("GET", "admin/extension/vimServerReferences", r => { Ext(r); return new VELLATROVimServerReferencesType { href = BaseUrl + "admin/extension/vimServerReferences", type = A + "vellatroVimServerReferences+xml", VimServerReference = OfKind("vimserver").Select(p => Ref(p, "ext")).ToArray() }; });
            Program.Route("POST", "admin/extension/action/registervimserver", r =>
            {
                Ext(r);
                var p = r.Read<RegisterVimServerParamsType>();
                Unique("vimserver", null, p?.VimServer?.name);
                Item vc = Add("vimserver", p.VimServer.name, null, p.VimServer);
                p.VimServer.Uuid = (p.VimServer.Uuid ?? Guid.NewGuid().ToString()).ToUpperInvariant();
                p.VimServer.Password = null; p.VimServer.IsConnected = true; p.VimServer.IsEnabled = true;
                var result = (EntityType)Render(vc, "ext", r.User);
                result.Tasks = InProgress(Task("register", vc, r.User));
                return new RegisterVimServerParamsType { VimServer = (VimServerType)result };
            });
            Program.Route("POST", "admin/extension/providervdcs", r => CreateProvider(r, "pvdc", r.Read<VELLATROProviderVdcType>()));
            Program.Route("POST", "admin/extension/externalnets", r => CreateProvider(r, "extnet", r.Read<VELLATROExternalNetworkType>()));
            Program.Route("POST", "admin/extension/networkPools", r => CreateProvider(r, "netpool", r.Read<VELLATRONetworkPoolType>()));

            Program.Route("POST", "admin/orgs", r =>
            {
                Require(IsSysAdmin(r.User), "create an organization");
                var body = r.Read<AdminOrgType>();
                Unique("org", null, body?.name);
                Item org = Add("org", body.name, null, body);
                org.Description = body.Description;
                org.Enabled = body.IsEnabledSpecified && body.IsEnabled;
                body.Settings = body.Settings ?? new OrgSettingsType();
                r.Status = 201;
                var result = (AdminOrgType)Render(org, "admin", r.User);
                result.Tasks = InProgress(Task("orgCreate", org, r.User));
                return result;
            });
            foreach (string action in new[] { "enable", "disable" })
            {
                bool enable = action == "enable";
                Program.Route("POST", "admin/org/{id}/action/" + action, r => { Require(IsSysAdmin(r.User), action + " an organization"); r.Item("org").Enabled = enable; return null; });
                Program.Route("POST", "admin/vdc/{id}/action/" + action, r => { Item v = r.Item("vdc"); Require(IsAdmin(r.User) && Visible(r.User, v), action + " a VDC"); v.Enabled = enable; return null; });
                Program.Route("POST", "admin/extension/providervdc/{id}/action/" + action, r => { Ext(r); r.Item("pvdc").Enabled = enable; return null; });
            }
            Program.Route("POST", "admin/org/{id}/vdcs", r => CreateInOrg(r, "vdc", r.Read<AdminVdcType>(), (it, b) =>
            {
                var vdc = (AdminVdcType)b;
                Item pvdc = FindByHref(vdc.ProviderVdcReference?.href, "pvdc");
                it.Refs.Add(pvdc);
                if (vdc.NetworkPoolReference != null) it.Refs.Add(FindByHref(vdc.NetworkPoolReference.href, "netpool"));
                it.Enabled = !vdc.IsEnabledSpecified || vdc.IsEnabled;
            }));
            Program.Route("POST", "admin/org/{id}/networks", r => CreateInOrg(r, "orgnet", r.Read<OrgNetworkType>(), (it, b) =>
            {
                var net = (OrgNetworkType)b;
                if (net.Configuration?.ParentNetwork?.href != null) it.Refs.Add(FindByHref(net.Configuration.ParentNetwork.href, "extnet"));
                if (net.NetworkPool?.href != null) it.Refs.Add(FindByHref(net.NetworkPool.href, "netpool"));
                PoolInSubnet(net);
            }));
            Program.Route("POST", "admin/org/{id}/catalogs", r => CreateInOrg(r, "catalog", r.Read<AdminCatalogType>(), (it, b) => it.Refs.Add(r.User)));
            Program.Route("POST", "admin/org/{id}/users", r => CreateInOrg(r, "user", r.Read<UserType>(), (it, b) =>
            {
                var u = (UserType)b;
                it.Password = u.Password; u.Password = null;
                it.Enabled = !u.IsEnabledSpecified || u.IsEnabled;
                it.Refs.Add(u.Role?.href != null ? FindByHref(u.Role.href, "role") : OfKind("role").First(x => x.Name == "vApp User"));
            }));
            Program.Route("POST", "admin/org/{id}/groups", r => CreateInOrg(r, "group", r.Read<GroupType>(), (it, b) =>
            {
                var g = (GroupType)b;
                if (g.Role?.href != null) it.Refs.Add(FindByHref(g.Role.href, "role"));
            }));
            Program.Route("POST", "admin/roles", r =>
            {
                Require(IsSysAdmin(r.User), "create a role");
                var body = r.Read<RoleType>();
                Unique("role", null, body?.name);
                Item role = Add("role", body.name, null, body);
                role.Description = body.Description;
                role.Refs.AddRange((body.RightReferences?.RightReference ?? new ReferenceType[0]).Select(x => FindByHref(x.href, "right")));
                r.Status = 201;
                return Render(role, "admin", r.User);
            });
            Program.Route("POST", "task/{id}/action/cancel", r =>
            {
                var task = (TaskType)r.Item("task").Body;
                if (task.status != "running" && task.status != "queued") throw new ApiError(400, "BAD_REQUEST", "The task has already ended (" + task.status + ").");
                task.status = "aborted";
                return null;
            });
            Program.Route("GET", "admin/org/{id}/settings", r => Settings(r, r.Item("org")));
            Program.Route("PUT", "admin/org/{id}/settings", r =>
            {
                Item org = r.Item("org");
                Require(IsAdmin(r.User) && Visible(r.User, org), "edit the settings of " + org.Name);
                ((AdminOrgType)org.Body).Settings = r.Read<OrgSettingsType>() ?? new OrgSettingsType();
                return Settings(r, org);
            });
            // The parts of the org settings, each read and replaced whole.
            foreach (var (part, property, media) in new[] { ("general", "OrgGeneralSettings", "organizationGeneralSettings"), ("vAppLeaseSettings", "VAppLeaseSettings", "vAppLeaseSettings"),
                ("vAppTemplateLeaseSettings", "VAppTemplateLeaseSettings", "vAppTemplateLeaseSettings"), ("ldap", "OrgLdapSettings", "organizationLdapSettings"),
                ("email", "OrgEmailSettings", "organizationEmailSettings"), ("passwordPolicy", "OrgPasswordPolicySettings", "organizationPasswordPolicySettings") })
            {
                var prop = typeof(OrgSettingsType).GetProperty(property);
                ResourceType Part(Req r, Item org)
                {
                    var settings = Settings(r, org);
                    var value = (ResourceType)(prop.GetValue(settings) ?? Activator.CreateInstance(prop.PropertyType));
                    prop.SetValue(settings, value);
                    value.href = settings.href + "/" + part; value.type = A + media + "+xml";
                    value.Link = new[] { Link("edit", value.href, value.type), Link("up", settings.href, settings.type) };
                    return value;
                }
                Program.Route("GET", "admin/org/{id}/settings/" + part, r => Part(r, r.Item("org")));
                Program.Route("PUT", "admin/org/{id}/settings/" + part, r =>
                {
                    Item org = r.Item("org");
                    Part(r, org);
                    prop.SetValue(((AdminOrgType)org.Body).Settings, r.ReadAs(prop.PropertyType) ?? throw new ApiError(400, "BAD_REQUEST", "The request has no body."));
                    return Part(r, org);
                });
            }
            Program.Route("POST", "admin/catalog/{id}/action/publish", r =>
            {
                Item c = r.Item("catalog");
                Require(IsAdmin(r.User) && Visible(r.User, c), "publish a catalog");
                ((CatalogType)c.Body).IsPublished = r.Read<PublishCatalogParamsType>()?.IsPublished ?? false;
                ((CatalogType)c.Body).IsPublishedSpecified = true;
                return null;
            });

            // The views of every kind at each of its levels, their edits and their removal.
            foreach (var kv in Kinds)
            {
                foreach (var (level, path) in new[] { ("user", kv.Value.UserPath), ("admin", kv.Value.AdminPath), ("ext", kv.Value.ExtPath) })
                {
                    if (path == null) continue;
                    string pattern = path.Contains('-') ? path.Substring(0, path.LastIndexOf('/') + 1) + "{id}" : path + "{id}";
                    if (routesSeen.Add("GET " + pattern)) Program.Route("GET", pattern, r => Render(Get(r), r.Level, r.User));
                    if (routesSeen.Add("PUT " + pattern)) Program.Route("PUT", pattern, r => Update(r, Get(r)));
                    if (routesSeen.Add("DELETE " + pattern)) Program.Route("DELETE", pattern, r => Delete(r, Get(r)));
                    if (routesSeen.Add("GET " + pattern + "/metadata")) Program.Route("GET", pattern + "/metadata", r => Metadata(Get(r), r.Http.Request.Path));
                    if (routesSeen.Add("POST " + pattern + "/metadata")) Program.Route("POST", pattern + "/metadata", r =>
                    {
                        Item it = Get(r);
                        foreach (var e in r.Read<MetadataType>()?.MetadataEntry ?? new MetadataEntryType[0]) it.Metadata[e.Key] = e.Value;
                        r.Status = 202;
                        return Task("metadataUpdate", it, r.User);
                    });
                }
            }
        }

        static readonly HashSet<string> routesSeen = new HashSet<string>();

        /// <summary>The item an entity URL names, when the session user may see it at that level.</summary>
        static Item Get(Req r)
        {
            Item it = Find(r.Id);
            string prefix = string.Join("/", r.Segs.Take(r.Segs.Length - 1)) + "/";
            KindInfo k = Kinds[it.Kind];
            bool pathFits = new[] { k.UserPath, k.AdminPath, k.ExtPath }.Any(p => p != null && (p == prefix || p.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && p.Substring(prefix.Length).EndsWith("-")));
            if (!pathFits && r.Segs[r.Segs.Length - 1] != "metadata") throw new ApiError(404, "RESOURCE_NOT_FOUND", "No " + it.Kind + " at this address.");
            if (!Visible(r.User, it) || r.Level == "admin" && !IsAdmin(r.User) && !((it == r.User || it.Kind == "role" || it.Kind == "right") && r.Method == "GET") || r.Level == "ext" && !IsSysAdmin(r.User))
                throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + Urn(it) + "\".");
            return it;
        }

        static OrgSettingsType Settings(Req r, Item org)
        {
            Require(IsAdmin(r.User) && Visible(r.User, org), "read the settings of " + org.Name);
            var body = (AdminOrgType)org.Body;
            var settings = body.Settings = body.Settings ?? new OrgSettingsType();
            settings.href = Href(org, "admin") + "/settings"; settings.type = A + "orgSettings+xml";
            settings.Link = new[] { Link("edit", settings.href, settings.type), Link("up", Href(org, "admin"), Media(org, "admin")) };
            return settings;
        }

        static void Ext(Req r) => Require(IsSysAdmin(r.User), "the extension API");

        static object CreateProvider(Req r, string kind, EntityType body)
        {
            Ext(r);
            Unique(kind, null, body?.name);
            Item it = Add(kind, body.name, null, body);
            it.Description = body.Description;
            if (kind == "pvdc") it.Refs.AddRange(OfKind("netpool").Concat(OfKind("extnet")));
            else foreach (Item p in OfKind("pvdc")) p.Refs.Add(it);
            r.Status = 201;
            var result = (EntityType)Render(it, "ext", r.User);
            result.Tasks = InProgress(Task("create", it, r.User));
            return result;
        }

        static object CreateInOrg(Req r, string kind, EntityType body, Action<Item, object> setup)
        {
            Item org = r.Item("org");
            Require(IsAdmin(r.User) && Visible(r.User, org), "create in organization " + org.Name);
            Unique(kind, org, body?.name);
            Item it = Add(kind, body.name, org, body);
            it.Description = body.Description;
            try { setup(it, body); }
            catch { Remove(it); throw; }
            r.Status = 201;
            var result = (EntityType)Render(it, "admin", r.User);
            if (kind != "user" && kind != "group" && kind != "catalog") result.Tasks = InProgress(Task(kind == "vdc" ? "vdcCreateVdc" : kind == "orgnet" ? "networkCreateOrgNetwork" : kind + "Create", it, r.User));
            return result;
        }

        static EntityType Resolve(Req r)
        {
            Item it;
            try { it = Find(r.Id); }
            catch (ApiError)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(r.Id, "^urn:vcloud:[a-z]+:[0-9a-fA-F-]{36}$"))
                    throw new ApiError(400, "INVALID_REFERENCE", "\"" + r.Id + "\" is not a valid entity id.");
                throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + r.Id + "\".");
            }
            if (!Visible(r.User, it)) throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + r.Id + "\".");
            return new EntityType
            {
                id = Urn(it), name = it.Name, href = BaseUrl + "entity/" + Urn(it), type = V + "entity+xml",
                Link = Levels(it, r.User).Select(l => Link("alternate", Href(it, l), Media(it, l))).ToArray(),
            };
        }

        /// <summary>The levels at which the session user may read an item.</summary>
        static IEnumerable<string> Levels(Item it, Item user)
        {
            KindInfo k = Kinds[it.Kind];
            if (k.UserPath != null) yield return "user";
            if (k.AdminPath != null && (IsAdmin(user) || it.Kind == "role" || it.Kind == "right")) yield return "admin";
            if (k.ExtPath != null && IsSysAdmin(user)) yield return "ext";
        }

        static VCloudType VCloud(Req r)
        {
            Require(IsAdmin(r.User), "the admin API");
            var orgs = OfKind("org").Where(o => Visible(r.User, o));
            return new VCloudType
            {
                name = "vCloud", href = BaseUrl + "admin/", type = A + "vcloud+xml", Description = "1.5.0 CIServer stand-in",
                OrganizationReferences = new OrganizationReferencesType { OrganizationReference = orgs.Select(o => Ref<OrganizationReferenceType>(o, "admin")).ToArray() },
                ProviderVdcReferences = new ProviderVdcReferencesType { ProviderVdcReference = OfKind("pvdc").Where(p => Visible(r.User, p)).Select(p => Ref(p, "admin")).ToArray() },
                RightReferences = new RightReferencesType { RightReference = OfKind("right").Select(x => Ref(x, "admin")).ToArray() },
                RoleReferences = new RoleReferencesType { RoleReference = OfKind("role").Select(x => Ref(x, "admin")).ToArray() },
                Networks = new NetworksType { Network = OfKind("extnet").Select(x => Ref(x, "admin")).ToArray() },
                Link = new[]
                {
                    Link("add", BaseUrl + "admin/orgs", A + "organization+xml"), Link("add", BaseUrl + "admin/roles", A + "role+xml"),
                    Link("down", BaseUrl + "admin/extension", A + "vellatroExtension+xml"),
                },
            };
        }

        static VELLATROExtensionType Extension(Req r)
        {
            Ext(r);
            return new VELLATROExtensionType
            {
                href = BaseUrl + "admin/extension", type = A + "vellatroExtension+xml",
                Link = new[]
                {
                    Link("down", BaseUrl + "admin/extension/providerVdcReferences", A + "vellatroProviderVdcReferences+xml"),
                    Link("down", BaseUrl + "admin/extension/externalNetworkReferences", A + "vellatroExternalNetworkReferences+xml"),
                    Link("down", BaseUrl + "admin/extension/networkPoolReferences", A + "vellatroNetworkPoolReferences+xml"),
                    Link("down", BaseUrl + "admin/extension/vimServerReferences", A + "vellatroVimServerReferences+xml"),
                    Link("add", BaseUrl + "admin/extension/action/registervimserver", A + "registerVimServerParams+xml"),
                    Link("add", BaseUrl + "admin/extension/providervdcs", A + "vmwprovidervdc+xml"),
                    Link("add", BaseUrl + "admin/extension/externalnets", A + "vmwexternalnet+xml"),
                    Link("add", BaseUrl + "admin/extension/networkPools", A + "networkPool+xml"),
                },
            };
        }

        static MetadataType Metadata(Item it, string path) => new MetadataType
        {
            href = BaseUrl.TrimEnd('/') + path.Substring(4), type = V + "metadata+xml",
            MetadataEntry = it.Metadata.Select(kv => new MetadataEntryType { Key = kv.Key, Value = kv.Value }).ToArray(),
        };

        /// <summary>The view of an item at a level, computed from its state.</summary>
        public static object Render(Item it, string level, Item user)
        {
            if (Kinds[it.Kind].UserPath == null && level == "user") level = Kinds[it.Kind].AdminPath != null ? "admin" : "ext";
            EntityType e;
            switch (it.Kind)
            {
                case "task": return RenderTask(it);
                case "org":
                {
                    var body = (AdminOrgType)it.Body;
                    if (level == "admin")
                    {
                        var a = CopyAs<AdminOrgType>(body);
                        a.Users = new UsersListType { UserReference = Children(it, "user").Select(u => Ref(u, "admin")).ToArray() };
                        a.Groups = new GroupsListType { GroupReference = Children(it, "group").Select(u => Ref(u, "admin")).ToArray() };
                        a.Catalogs = new CatalogsListType { CatalogReference = Children(it, "catalog").Select(u => Ref(u, "admin")).ToArray() };
                        a.Vdcs = new VdcsType { Vdc = Children(it, "vdc").Select(u => Ref(u, "admin")).ToArray() };
                        a.Networks = new NetworksType { Network = Children(it, "orgnet").Select(u => Ref(u, "admin")).ToArray() };
                        a.Settings = body.Settings ?? new OrgSettingsType();
                        a.Settings.href = Href(it, "admin") + "/settings"; a.Settings.type = A + "orgSettings+xml";
                        e = a;
                    }
                    else e = CopyAs<OrgType>(body);
                    var o = (OrgType)e;
                    o.IsEnabled = it.Enabled; o.IsEnabledSpecified = true;
                    var links = new List<LinkType>();
                    if (level == "user")
                    {
                        links.AddRange(Children(it, "vdc").Select(v => Link("down", Href(v, "user"), Media(v, "user"), v.Name)));
                        links.AddRange(Children(it, "catalog").Select(v => Link("down", Href(v, "user"), Media(v, "user"), v.Name)));
                        links.AddRange(Children(it, "orgnet").Select(v => Link("down", Href(v, "user"), Media(v, "user"), v.Name)));
                    }
                    else
                    {
                        links.Add(Link("add", Href(it, "admin") + "/vdcs", A + "vdc+xml"));
                        links.Add(Link("add", Href(it, "admin") + "/catalogs", A + "catalog+xml"));
                        links.Add(Link("add", Href(it, "admin") + "/users", A + "user+xml"));
                        links.Add(Link("add", Href(it, "admin") + "/networks", A + "orgNetwork+xml"));
                        links.Add(Link(it.Enabled ? "disable" : "enable", Href(it, "admin") + "/action/" + (it.Enabled ? "disable" : "enable")));
                    }
                    return Decorate(e, it, level, user, links);
                }
                case "vdc":
                {
                    var body = (AdminVdcType)it.Body;
                    e = level == "admin" ? CopyAs<AdminVdcType>(body) : CopyAs<VdcType>(body);
                    var v = (VdcType)e;
                    v.IsEnabled = it.Enabled; v.IsEnabledSpecified = true; v.status = 1; v.statusSpecified = true;
                    v.ResourceEntities = new ResourceEntitiesType
                    {
                        ResourceEntity = Items.Values.Where(x => x.Parent == it && (x.Kind == "vapp" || x.Kind == "template" || x.Kind == "media"))
                            .OrderBy(x => x.Created).Select(x => Ref<ResourceReferenceType>(x)).ToArray(),
                    };
                    v.AvailableNetworks = new AvailableNetworksType { Network = Children(it.Parent, "orgnet").Select(n => Ref(n, "user")).ToArray() };
                    Provider.Usage(it, v);
                    if (e is AdminVdcType av)
                    {
                        av.ProviderVdcReference = Ref(it.Refs.FirstOrDefault(x => x.Kind == "pvdc"), "admin");
                        av.NetworkPoolReference = Ref(it.Refs.FirstOrDefault(x => x.Kind == "netpool"), "ext");
                    }
                    var links = new List<LinkType> { Link("up", Href(it.Parent, level), Media(it.Parent, level)) };
                    foreach (string op in new[] { "instantiateVAppTemplate", "composeVApp", "uploadVAppTemplate", "cloneVAppTemplate", "cloneVApp", "cloneMedia", "captureVApp" })
                        links.Add(Link("add", Href(it, "user") + "/action/" + op, V + op + "Params+xml"));
                    links.Add(Link("add", Href(it, "user") + "/media", V + "media+xml"));
                    return Decorate(e, it, level, user, links);
                }
                case "pvdc":
                {
                    var body = (VELLATROProviderVdcType)it.Body;
                    e = level == "ext" ? CopyAs<VELLATROProviderVdcType>(body) : CopyAs<ProviderVdcType>(body);
                    var p = (ProviderVdcType)e;
                    p.IsEnabled = it.Enabled; p.IsEnabledSpecified = true; p.status = 1; p.statusSpecified = true;
                    p.Vdcs = new VdcsType { Vdc = OfKind("vdc").Where(v => v.Refs.Contains(it)).Select(v => Ref(v, "admin")).ToArray() };
                    p.AvailableNetworks = new AvailableNetworksType { Network = it.Refs.Where(x => x.Kind == "extnet").Select(x => Ref(x, "admin")).ToArray() };
                    p.NetworkPoolReferences = new NetworkPoolReferencesType { NetworkPoolReference = it.Refs.Where(x => x.Kind == "netpool").Select(x => Ref(x, "ext")).ToArray() };
                    Provider.Fill(it, p);
                    return Decorate(e, it, level, user, new List<LinkType>());
                }
                case "extnet":
                    e = level == "ext" ? CopyAs<VELLATROExternalNetworkType>(it.Body) : CopyAs<ExternalNetworkType>(it.Body);
                    return Decorate(e, it, level, user, new List<LinkType>());
                case "vimserver":
                    var vs = CopyAs<VimServerType>(it.Body);
                    vs.IsEnabled = it.Enabled; vs.IsConnected = true;
                    return Decorate(vs, it, level, user, new List<LinkType>
                    {
                        Link("add", Href(it, "ext") + "/importVmAsVApp", A + "importVmAsVAppParams+xml"), Link("add", Href(it, "ext") + "/importVmAsVAppTemplate", A + "importVmAsVAppTemplateParams+xml"),
                        Link("add", Href(it, "ext") + "/importMedia", A + "importMediaParams+xml"), Link("add", Href(it, "ext") + "/importVmIntoExistingVApp", A + "importVmIntoExistingVAppParams+xml"),
                    });
                case "netpool":
                    e = (EntityType)it.Body;
                    // The networks made on a pool count as its used networks.
                    e.GetType().GetProperty("UsedNetworksCount")?.SetValue(e, Items.Values.Count(x => (x.Kind == "orgnet" || x.Kind == "vappnet") && x.Refs.Contains(it)));
                    e.GetType().GetProperty("UsedNetworksCountSpecified")?.SetValue(e, true);
                    return Decorate(e, it, level, user, new List<LinkType>());
                case "orgnet":
                {
                    var n = CopyAs<OrgNetworkType>(it.Body);
                    n.NetworkPool = Ref(it.Refs.FirstOrDefault(x => x.Kind == "netpool"), "ext");
                    if (n.Configuration != null && it.Refs.FirstOrDefault(x => x.Kind == "extnet") is Item parent)
                    {
                        n.Configuration.ParentNetwork = Ref(parent, "admin");
                        // A network bridged to its parent has the parent's addresses.
                        if (n.Configuration.FenceMode == "bridged")
                        {
                            var inherited = ((NetworkType)parent.Body).Configuration?.IpScope;
                            n.Configuration.IpScope = new IpScopeType { IsInherited = true, Gateway = inherited?.Gateway, Netmask = inherited?.Netmask, Dns1 = inherited?.Dns1, Dns2 = inherited?.Dns2, DnsSuffix = inherited?.DnsSuffix, IpRanges = inherited?.IpRanges };
                        }
                    }
                    return Decorate(n, it, level, user, new List<LinkType> { Link("up", Href(it.Parent, level), Media(it.Parent, level)) });
                }
                case "catalog":
                {
                    var c = level == "admin" ? CopyAs<AdminCatalogType>(it.Body) : CopyAs<CatalogType>(it.Body);
                    c.CatalogItems = new CatalogItemsType { CatalogItem = Children(it, "catalogitem").Select(x => Ref(x)).ToArray() };
                    c.Owner = new OwnerType { href = Href(it, "user") + "/owner", type = V + "owner+xml", User = Ref(it.Refs.FirstOrDefault(x => x.Kind == "user"), "admin") };
                    c.IsPublishedSpecified = true;
                    var links = new List<LinkType> { Link("up", Href(it.Parent, level), Media(it.Parent, level)), Link("add", Href(it, "user") + "/catalogItems", V + "catalogItem+xml") };
                    if (level == "admin") links.Add(Link("publish", Href(it, "admin") + "/action/publish", A + "publishCatalogParams+xml"));
                    return Decorate(c, it, level, user, links);
                }
                case "catalogitem":
                {
                    var ci = CopyAs<CatalogItemType>(it.Body);
                    Item entity = it.Refs.FirstOrDefault();
                    ci.Entity = Ref(entity);
                    return Decorate(ci, it, level, user, new List<LinkType> { Link("up", Href(it.Parent, "user"), Media(it.Parent, "user")) });
                }
                case "user":
                {
                    var u = CopyAs<UserType>(it.Body);
                    u.IsEnabled = it.Enabled; u.IsEnabledSpecified = true; u.Password = null;
                    u.StoredVmQuotaSpecified = u.DeployedVmQuotaSpecified = true; // a user always has its quotas (0: unlimited)
                    u.Role = Ref(RoleOf(it), "admin"); u.IsGroupRole = RoleOf(it) == null; u.IsGroupRoleSpecified = true;
                    u.GroupReferences = new GroupsListType { GroupReference = OfKind("group").Where(g => g.Refs.Contains(it)).Select(g => Ref(g, "admin")).ToArray() };
                    return Decorate(u, it, level, user, new List<LinkType> { Link("up", Href(it.Parent, "admin"), Media(it.Parent, "admin")) });
                }
                case "group":
                {
                    var g = CopyAs<GroupType>(it.Body);
                    g.Role = Ref(it.Refs.FirstOrDefault(x => x.Kind == "role"), "admin");
                    g.UsersList = new UsersListType { UserReference = it.Refs.Where(x => x.Kind == "user").Select(x => Ref(x, "admin")).ToArray() };
                    return Decorate(g, it, level, user, new List<LinkType>());
                }
                case "role":
                {
                    var ro = new RoleType { RightReferences = new RightReferencesType { RightReference = it.Refs.Select(x => Ref(x, "admin")).ToArray() } };
                    return Decorate(ro, it, level, user, new List<LinkType>());
                }
                case "right":
                    return Decorate(CopyAs<RightType>(it.Body), it, level, user, new List<LinkType>());
                case "datastore":
                    return Provider.Render(it, level, user);
                default:
                    return VApps.Render(it, level, user);
            }
        }

        /// <summary>Sets what every entity view carries: href, id, name, type, description, its links (alternate views, edit, remove).</summary>
        public static EntityType Decorate(EntityType e, Item it, string level, Item user, List<LinkType> links)
        {
            e.href = Href(it, level); e.id = Urn(it); e.name = it.Name; e.type = Media(it, level); e.Description = it.Description;
            e.Tasks = null;
            if (e is ResourceEntityType re) re.statusSpecified = true;
            foreach (string l in Levels(it, user).Where(l => l != level)) links.Add(Link("alternate", Href(it, l), Media(it, l)));
            links.Add(Link("edit", e.href, e.type));
            links.Add(Link("remove", e.href));
            links.Add(Link("down", e.href + "/metadata", V + "metadata+xml"));
            e.Link = links.ToArray();
            return e;
        }

        static object Update(Req r, Item it)
        {
            if (it.Kind == "vapp" || it.Kind == "vm" || it.Kind == "template" || it.Kind == "media") return VApps.Update(r, it);
            Require(IsAdmin(r.User) || it.Kind == "user" && it == r.User || it.Kind == "catalogitem", "edit " + it.Name);
            var body = (EntityType)r.ReadAs(it.Body.GetType());
            if (body == null) throw new ApiError(400, "BAD_REQUEST", "The request has no body.");
            if (!string.IsNullOrEmpty(body.name) && !string.Equals(body.name, it.Name, StringComparison.OrdinalIgnoreCase))
            {
                Unique(it.Kind, it.Parent, body.name);
            }
            it.Name = string.IsNullOrEmpty(body.name) ? it.Name : body.name;
            it.Description = body.Description;
            switch (it.Kind)
            {
                case "org":
                    var org = (AdminOrgType)body;
                    var old = (AdminOrgType)it.Body;
                    org.Settings = org.Settings ?? old.Settings;
                    if (org.IsEnabledSpecified) it.Enabled = org.IsEnabled;
                    it.Body = org;
                    return Render(it, "admin", r.User);
                case "vdc":
                    var vdc = (AdminVdcType)body;
                    if (vdc.IsEnabledSpecified) it.Enabled = vdc.IsEnabled;
                    // The body is the whole VDC: one without a network pool reference has its pool detached.
                    it.Refs.RemoveAll(x => x.Kind == "netpool");
                    if (vdc.NetworkPoolReference?.href != null) it.Refs.Add(FindByHref(vdc.NetworkPoolReference.href, "netpool"));
                    vdc.ProviderVdcReference = null; vdc.NetworkPoolReference = null;
                    it.Body = vdc;
                    r.Status = 202;
                    return Task("vdcUpdateVdc", it, r.User);
                case "orgnet":
                    PoolInSubnet((NetworkType)body);
                    it.Body = body;
                    r.Status = 202;
                    return Task("networkUpdateNetwork", it, r.User);
                case "user":
                    var u = (UserType)body;
                    if (!string.IsNullOrEmpty(u.Password)) it.Password = u.Password;
                    u.Password = null;
                    if (u.IsEnabledSpecified) it.Enabled = u.IsEnabled;
                    if (u.Role?.href != null) { it.Refs.RemoveAll(x => x.Kind == "role"); it.Refs.Add(FindByHref(u.Role.href, "role")); }
                    it.Body = u;
                    return Render(it, "admin", r.User);
                case "role":
                    it.Refs = (((RoleType)body).RightReferences?.RightReference ?? new ReferenceType[0]).Select(x => FindByHref(x.href, "right")).ToList();
                    return Render(it, "admin", r.User);
                case "group":
                    var g = (GroupType)body;
                    if (g.Role?.href != null) { it.Refs.RemoveAll(x => x.Kind == "role"); it.Refs.Add(FindByHref(g.Role.href, "role")); }
                    it.Body = g;
                    return Render(it, "admin", r.User);
                case "pvdc":
                case "extnet":
                case "netpool":
                    Ext(r);
                    if (body is ProviderVdcType pv && pv.IsEnabledSpecified) it.Enabled = pv.IsEnabled;
                    if (body is VELLATROProviderVdcType withDatastores) Provider.UpdateDatastores(it, withDatastores);
                    it.Body = body;
                    return Render(it, "ext", r.User);
                default:
                    it.Body = body;
                    return Render(it, r.Level, r.User);
            }
        }

        /// <summary>Refuses a network whose static IP pool lies outside the subnet of its gateway and netmask.</summary>
        static void PoolInSubnet(NetworkType net)
        {
            IpScopeType s = net.Configuration?.IpScope;
            static long N(string a) => System.Net.IPAddress.TryParse(a, out var ip) ? ip.GetAddressBytes().Aggregate(0L, (n, b) => n * 256 + b) : -1;
            long mask = N(s?.Netmask), subnet = N(s?.Gateway) & mask;
            if (mask >= 0 && (s.IpRanges?.IpRange ?? new IpRangeType[0]).Any(x => (N(x.StartAddress) & mask) != subnet || (N(x.EndAddress) & mask) != subnet))
                throw new ApiError(400, "BAD_REQUEST", "The static IP pool of network " + net.name + " is not in the subnet of gateway " + s.Gateway + " and netmask " + s.Netmask + ".");
        }

        static object Delete(Req r, Item it)
        {
            if (it.Kind == "vapp" || it.Kind == "vm" || it.Kind == "template" || it.Kind == "media") return VApps.Delete(r, it);
            Require(it.Kind != "task" && (IsAdmin(r.User) || it.Kind == "catalogitem"), "delete " + it.Name);
            if (it == SystemOrg || it == r.User) throw new ApiError(400, "BAD_REQUEST", "The " + it.Kind + " " + it.Name + " cannot be deleted.");
            if ((it.Kind == "org" || it.Kind == "vdc" || it.Kind == "pvdc") && it.Enabled)
                throw new ApiError(400, "BAD_REQUEST", "The " + it.Kind + " " + it.Name + " must be disabled before it can be deleted.");
            if (it.Kind == "org" && Children(it, "vdc").Any())
                throw new ApiError(400, "BAD_REQUEST", "The organization " + it.Name + " still has VDCs; delete them first.");
            if (it.Kind == "vdc" && Items.Values.Any(x => x.Parent == it && (x.Kind == "vapp" || x.Kind == "template" || x.Kind == "media")))
                throw new ApiError(400, "BAD_REQUEST", "The VDC " + it.Name + " still holds vApps, templates or media.");
            if (it.Kind == "orgnet" && OfKind("vapp").Any(v => VApps.UsesNetwork(v, it)))
                throw new ApiError(400, "BAD_REQUEST", "The network " + it.Name + " is in use by a vApp.");
            if ((it.Kind == "pvdc" || it.Kind == "extnet" || it.Kind == "netpool") && Items.Values.FirstOrDefault(x => x.Kind != "pvdc" && x.Refs.Contains(it)) is Item user)
                throw new ApiError(400, "BAD_REQUEST", "The " + it.Kind + " " + it.Name + " is in use by " + user.Kind + " " + user.Name + ".");
            if (it.Kind == "role" && OfKind("user").Any(u => u.Refs.Contains(it)))
                throw new ApiError(400, "BAD_REQUEST", "The role " + it.Name + " is assigned to users.");
            TaskType task = Task(it.Kind == "vdc" ? "vdcDeleteVdc" : it.Kind + "Delete", it, r.User);
            Items[task.id.Substring(task.id.LastIndexOf(':') + 1)].Parent = null;
            Remove(it);
            r.Status = 202;
            return task;
        }
    }
}
