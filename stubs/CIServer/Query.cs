// Stand-in of the CI server, written from the client code's calls: the query service (/api/query?type=...&format=...&filter=...),
// its records computed from the inventory, FIQL-style filters (==, !=, ';' and, ',' or, parentheses, '*' wildcards), sorting and pages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;
using static CIServer.State;

namespace CIServer
{
    public static class Query
    {
        // query type (lower case) -> record element, kind of item
        static readonly Dictionary<string, (string Record, string Kind)> Types = new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase)
        {
            ["organization"] = ("OrgRecord", "org"), ["orgVdc"] = ("OrgVdcRecord", "vdc"), ["adminOrgVdc"] = ("AdminVdcRecord", "vdc"),
            ["adminVdc"] = ("AdminVdcRecord", "vdc"), ["providerVdc"] = ("VELLATROProviderVdcRecord", "pvdc"),
            ["externalNetwork"] = ("NetworkRecord", "extnet"), ["networkPool"] = ("NetworkPoolRecord", "netpool"),
            ["orgNetwork"] = ("OrgNetworkRecord", "orgnet"), ["adminOrgNetwork"] = ("AdminOrgNetworkRecord", "orgnet"),
            ["vAppNetwork"] = ("VAppNetworkRecord", "vappnet"), ["adminVAppNetwork"] = ("AdminVAppNetworkRecord", "vappnet"),
            ["catalog"] = ("CatalogRecord", "catalog"), ["adminCatalog"] = ("AdminCatalogRecord", "catalog"),
            ["catalogItem"] = ("CatalogItemRecord", "catalogitem"), ["adminCatalogItem"] = ("AdminCatalogItemRecord", "catalogitem"),
            ["vAppTemplate"] = ("VAppTemplateRecord", "template"), ["adminVAppTemplate"] = ("AdminVAppTemplateRecord", "template"),
            ["media"] = ("MediaRecord", "media"), ["adminMedia"] = ("AdminMediaRecord", "media"),
            ["vApp"] = ("VAppRecord", "vapp"), ["adminVApp"] = ("AdminVAppRecord", "vapp"),
            ["vm"] = ("VMRecord", "vm"), ["adminVM"] = ("AdminVMRecord", "vm"),
            ["user"] = ("UserRecord", "user"), ["adminUser"] = ("AdminUserRecord", "user"),
            ["group"] = ("GroupRecord", "group"), ["adminGroup"] = ("AdminGroupRecord", "group"),
            ["role"] = ("RoleRecord", "role"), ["right"] = ("RightRecord", "right"),
            ["task"] = ("TaskRecord", "task"), ["adminTask"] = ("AdminTaskRecord", "task"),
            ["vAppOrgNetworkRelation"] = ("VAppOrgNetworkRelationRecord", "vappnet"),
            ["virtualCenter"] = ("VirtualCenterRecord", "vimserver"), ["datacenter"] = ("VirtualCenterRecord", "vimserver"),
            // Kinds this server keeps none of: the queries answer with no records.
            ["datastore"] = ("DatastoreRecord", "datastore"), ["portgroup"] = ("PortgroupRecord", null), ["host"] = ("HostRecord", null), ["datastoreProviderVdcRelation"] = ("DatastoreProviderVdcRelationRecord", "dsrel"),
            ["cell"] = ("CellRecord", null), ["event"] = ("EventRecord", null), ["dvSwitch"] = ("DvSwitchRecord", null),
            ["resourcePool"] = ("ResourcePoolRecord", null), ["blockingTask"] = ("BlockingTaskRecord", null), ["strandedUser"] = ("StrandedUserRecord", null),
            ["allocatedExternalAddress"] = ("AllocatedExternalAddressRecord", null), ["adminAllocatedExternalAddress"] = ("AdminAllocatedExternalAddressRecord", null),
            ["adminShadowVM"] = ("AdminShadowVMRecord", null), ["orgVdcResourcePoolRelation"] = ("OrgVdcResourcePoolRelationRecord", null),
            ["providerVdcResourcePoolRelation"] = ("ProviderVdcResourcePoolRelationRecord", null),
        };

        // record element -> record class, read from the choices of QueryResultRecordsType.Record
        static readonly Dictionary<string, Type> RecordTypes = typeof(QueryResultRecordsType).GetProperty("Record")
            .GetCustomAttributes<XmlElementAttribute>().ToDictionary(a => a.ElementName, a => a.Type);

        static readonly string[] Extra = { "storageKB", "cpuAllocationMhz", "memoryAllocationMB", "numberOfVMs", "numberOfIps", "numberOfUsedIps", "linkType", "isLinked", "linkNetworkName", "isIso" };

        static readonly string[] AdminOnly = { "pvdc", "extnet", "netpool", "right", "vimserver", "datastore", "dsrel" };

        public static void Register()
        {
            Program.Route("GET", "query", r => Run(r));
        }

        static object Run(Req r)
        {
            string type = r.Query.TryGetValue("type", out var t) ? t : null;
            if (type == null)
                return new QueryListType { href = BaseUrl + "query", type = "application/vnd.evteto.vcloud.query.queryList+xml",
                    Link = Types.Keys.Select(k => Link("down", BaseUrl + "query?type=" + k + "&format=records", "application/vnd.evteto.vcloud.query.records+xml", k)).ToArray() };
            if (!Types.TryGetValue(type, out var info)) throw new ApiError(400, "BAD_REQUEST", "Unknown query type " + type + ".");
            bool admin = type.StartsWith("admin", StringComparison.OrdinalIgnoreCase);
            if ((type.StartsWith("admin", StringComparison.OrdinalIgnoreCase) || AdminOnly.Contains(info.Kind)) && !Admin.IsSysAdmin(r.User)
                && !(type.StartsWith("admin", StringComparison.OrdinalIgnoreCase) && Admin.RoleOf(r.User)?.Name == Admin.OrgAdminRole))
                throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "The query type " + type + " needs administrator rights.");
            string format = r.Query.TryGetValue("format", out var f) ? f : "idrecords";
            string raw = RawParam(r.RawQuery, "filter");
            Func<Dictionary<string, string>, bool> filter = string.IsNullOrEmpty(raw) ? (_ => true) : new FilterParser(raw).Parse();

            var rows = new List<(Item Item, Dictionary<string, object> Values, Dictionary<string, string> Text)>();
            if (info.Kind != null)
            {
                bool relation = info.Record == "VAppOrgNetworkRelationRecord";
                foreach (Item it in OfKind(info.Kind).Where(i => Admin.Visible(r.User, i) && (i.Kind != "org" || i == OrgOf(r.User) || Admin.IsSysAdmin(r.User))
                    && (i.Kind != "vappnet" || i.Parent.Kind == "vapp") && (i.Kind != "user" || i == r.User || Admin.IsSysAdmin(r.User) || Admin.RoleOf(r.User)?.Name == Admin.OrgAdminRole)))
                {
                    var values = Values(it, admin);
                    // A vApp-to-org-network relation record stands for the vApp.
                    Item subject = relation || it.Kind == "dsrel" ? it.Parent : it;
                    if (relation) { values["name"] = subject.Name; values["status"] = Status(subject); }
                    values["href"] = Href(subject, admin ? "admin" : "user");
                    values["id"] = Urn(subject);
                    var text = values.Where(kv => kv.Value != null).ToDictionary(kv => kv.Key, kv => Text(kv.Value), StringComparer.OrdinalIgnoreCase);
                    // A vApp joined to one org network by two of its networks is one relation.
                    if (filter(text) && !(relation && rows.Any(x => x.Item.Parent == subject && x.Text.GetValueOrDefault("orgNetwork") == text.GetValueOrDefault("orgNetwork")))) rows.Add((it, values, text));
                }
            }
            string sortAsc = r.Query.TryGetValue("sortAsc", out var sa) ? sa : null, sortDesc = r.Query.TryGetValue("sortDesc", out var sd) ? sd : null;
            if (sortAsc != null) rows = rows.OrderBy(x => x.Text.TryGetValue(sortAsc, out var v) ? v : "", StringComparer.OrdinalIgnoreCase).ToList();
            if (sortDesc != null) rows = rows.OrderByDescending(x => x.Text.TryGetValue(sortDesc, out var v) ? v : "", StringComparer.OrdinalIgnoreCase).ToList();

            int pageSize = r.Query.TryGetValue("pageSize", out var ps) && int.TryParse(ps, out int psv) && psv > 0 ? psv : 25;
            int page = r.Query.TryGetValue("page", out var pg) && int.TryParse(pg, out int pv) && pv > 0 ? pv : 1;
            var pageRows = rows.Skip((page - 1) * pageSize).Take(pageSize).ToList();
            string self = BaseUrl + "query?" + r.RawQuery;
            var links = new List<LinkType>();
            string PageLink(int n) => BaseUrl + "query?" + Regex.Replace(r.RawQuery.Contains("page=") ? r.RawQuery : r.RawQuery + "&page=1", @"(^|&)page=\d+", "$1page=" + n);
            if (page * pageSize < rows.Count) links.Add(Link("nextPage", PageLink(page + 1), "application/vnd.evteto.vcloud.query.records+xml"));
            if (page > 1) links.Add(Link("previousPage", PageLink(page - 1), "application/vnd.evteto.vcloud.query.records+xml"));
            // Every answer links its other formats.
            foreach (string other in new[] { "references", "records", "idrecords" }.Where(x => x != format))
                links.Add(Link("alternate", BaseUrl + "query?" + Regex.Replace(r.RawQuery.Contains("format=") ? r.RawQuery : r.RawQuery + "&format=" + format, @"(^|&)format=[^&]*", "$1format=" + other),
                    "application/vnd.evteto.vcloud.query." + other + "+xml"));

            if (format == "references")
            {
                return new ReferencesType
                {
                    href = self, type = "application/vnd.evteto.vcloud.query.references+xml", name = type, page = page, pageSpecified = true,
                    pageSize = pageSize, pageSizeSpecified = true, total = rows.Count, totalSpecified = true, Link = links.ToArray(),
                    Reference = pageRows.Select(x => Ref(x.Item, admin ? "admin" : "user")).ToArray(),
                };
            }
            Type recordType = RecordTypes[info.Record];
            return new QueryResultRecordsType
            {
                href = self, type = "application/vnd.evteto.vcloud.query.records+xml", name = type, page = page, pageSpecified = true,
                pageSize = pageSize, pageSizeSpecified = true, total = rows.Count, totalSpecified = true, Link = links.ToArray(),
                Record = pageRows.Select(x =>
                {
                    if (format != "idrecords") x.Values.Remove("id");
                    // In id records the references to other entities are their ids.
                    else foreach (var kv in x.Values.Where(kv => kv.Key != "href" && kv.Value is string h && h.StartsWith(BaseUrl)).ToList())
                        x.Values[kv.Key] = IdOf((string)kv.Value);
                    var rec = (QueryResultRecordType)Fill(recordType, x.Values);
                    // Fields a record class does not declare travel as extra attributes.
                    var doc = new System.Xml.XmlDocument();
                    rec.AnyAttr = Extra.Where(k => x.Values.TryGetValue(k, out var ev) && ev != null && recordType.GetProperty(k) == null)
                        .Select(k => { var a = doc.CreateAttribute(k); a.Value = Text(x.Values[k]); return a; }).ToArray();
                    rec.type = Media(x.Item, admin ? "admin" : "user");
                    return rec;
                }).ToArray(),
            };
        }

        static string IdOf(string href)
        {
            try { return Urn(FindByHref(href)); }
            catch (ApiError) { return href; }
        }

        static string RawParam(string raw, string name)
        {
            foreach (string part in raw.Split('&'))
                if (part.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)) return part.Substring(name.Length + 1);
            return null;
        }

        static string Text(object v) => v is bool b ? (b ? "true" : "false") : v is DateTime d ? d.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture)
            : Convert.ToString(v, CultureInfo.InvariantCulture);

        static string Status(Item it)
        {
            switch (VApps.StatusOf(it))
            {
                case 1: return "RESOLVED";
                case 3: return "SUSPENDED";
                case 4: return "POWERED_ON";
                case 10: return "MIXED";
                default: return "POWERED_OFF";
            }
        }

        /// <summary>The record fields of an item, computed from its state; each record class takes the ones it has.</summary>
        static Dictionary<string, object> Values(Item it, bool admin)
        {
            Item org = OrgOf(it);
            var v = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                ["name"] = it.Name, ["description"] = it.Description, ["isBusy"] = false, ["isEnabled"] = it.Enabled,
                ["org"] = org == null ? null : Href(org, admin ? "admin" : "user"), ["orgName"] = org?.Name, ["creationDate"] = it.Created, ["isReadOnly"] = false,
            };
            Item vdc = it.Parent?.Kind == "vdc" ? it.Parent : it.Parent?.Parent?.Kind == "vdc" ? it.Parent.Parent : null;
            if (vdc != null) { v["vdc"] = Href(vdc, "user"); v["vdcName"] = vdc.Name; v["isVdcEnabled"] = vdc.Enabled; }
            Item owner = it.Refs.FirstOrDefault(x => x.Kind == "user");
            if (owner != null) { v["owner"] = Href(owner, "admin"); v["ownerName"] = owner.Name; }
            Item catalogItem = OfKind("catalogitem").FirstOrDefault(ci => ci.Refs.Contains(it));
            if (catalogItem != null)
            {
                v["catalog"] = Href(catalogItem.Parent, "user"); v["catalogName"] = catalogItem.Parent.Name; v["catalogItem"] = Href(catalogItem);
                v["isPublished"] = ((CatalogType)catalogItem.Parent.Body).IsPublished;
            }
            switch (it.Kind)
            {
                case "org":
                    var o = (AdminOrgType)it.Body;
                    v["displayName"] = o.FullName; v["numberOfVdcs"] = Children(it, "vdc").Count(); v["numberOfCatalogs"] = Children(it, "catalog").Count();
                    v["numberOfGroups"] = Children(it, "group").Count(); v["isReadOnly"] = it == SystemOrg;
                    var general = o.Settings?.OrgGeneralSettings;
                    v["canPublishCatalogs"] = general?.CanPublishCatalogs ?? false; v["deployedVMQuota"] = general?.DeployedVMQuota ?? 0; v["storedVMQuota"] = general?.StoredVmQuota ?? 0;
                    v["numberOfVApps"] = OfKind("vapp").Count(x => OrgOf(x) == it);
                    break;
                case "vdc":
                    Item pvdc = it.Refs.FirstOrDefault(x => x.Kind == "pvdc");
                    // A VDC's status is fixed at READY here, whatever its state. A real server
                    // reports the VDC's actual status, so records here never show a VDC that is
                    // failed or still being created.
                    v["providerVdc"] = pvdc == null ? null : Href(pvdc, "admin"); v["providerVdcName"] = pvdc?.Name; v["status"] = "READY";
                    v["networkPool"] = it.Refs.FirstOrDefault(x => x.Kind == "netpool") is Item np ? Href(np, "ext") : null;
                    v["allocationModel"] = ((VdcType)it.Body).AllocationModel; v["isSystemVdc"] = false;
                    var vdcBody = (AdminVdcType)it.Body;
                    var running = Children(it, "vapp").SelectMany(VApps.Vms).Where(x => x.Deployed).Select(VApps.VmFacts).ToList();
                    long vcpu = vdcBody.VCpuInMhzSpecified ? vdcBody.VCpuInMhz : 1000;
                    v["cpuAllocationMhz"] = vdcBody.ComputeCapacity?.Cpu?.Allocated; v["cpuLimitMhz"] = vdcBody.ComputeCapacity?.Cpu?.Limit;
                    v["memoryAllocationMB"] = vdcBody.ComputeCapacity?.Memory?.Allocated; v["memoryLimitMB"] = vdcBody.ComputeCapacity?.Memory?.Limit;
                    // storageUsedMB is fixed at 0 here instead of being summed from the VMs and
                    // templates the VDC holds, unlike a real server, which reports the storage in
                    // use.
                    v["storageAllocationMB"] = vdcBody.StorageCapacity?.Allocated; v["storageLimitMB"] = vdcBody.StorageCapacity?.Limit; v["storageUsedMB"] = 0;
                    v["cpuUsedMhz"] = running.Sum(f => f.TryGetValue("numberOfCpus", out var n) ? (int)n : 0) * vcpu;
                    v["memoryUsedMB"] = running.Sum(f => f.TryGetValue("memoryMB", out var n) ? (int)n : 0);
                    v["numberOfVApps"] = Children(it, "vapp").Count(); v["numberOfMedia"] = Children(it, "media").Count(); v["numberOfVAppTemplates"] = Children(it, "template").Count();
                    break;
                case "pvdc":
                    // A provider VDC is always READY and never deleted here. A real server reports
                    // its actual state.
                    v["status"] = "READY"; v["isDeleted"] = false; v["numberOfVdcs"] = OfKind("vdc").Count(x => x.Refs.Contains(it));
                    var cap = new ProviderVdcType(); Provider.Fill(it, cap); v["numberOfDatastores"] = Provider.Datastores(it).Count();
                    v["cpuAllocationMhz"] = cap.ComputeCapacity.Cpu.Allocation; v["cpuLimitMhz"] = cap.ComputeCapacity.Cpu.Total; v["cpuUsedMhz"] = cap.ComputeCapacity.Cpu.Used;
                    v["memoryAllocationMB"] = cap.ComputeCapacity.Memory.Allocation; v["memoryLimitMB"] = cap.ComputeCapacity.Memory.Total; v["memoryUsedMB"] = cap.ComputeCapacity.Memory.Used;
                    v["storageAllocationMB"] = cap.StorageCapacity.Allocation; v["storageLimitMB"] = cap.StorageCapacity.Total; v["storageUsedMB"] = cap.StorageCapacity.Used;
                    break;
                case "vimserver":
                    var vc = (VimServerType)it.Body;
                    // Every vCenter here counts as connected and ready and reports the fixed
                    // version 5.1.0. A real server reports each registered vCenter's own version
                    // and connection state.
                    v["uuid"] = vc.Uuid; v["url"] = vc.Url; v["isConnected"] = true; v["status"] = "READY"; v["vcVersion"] = "5.1.0"; v["isEnabled"] = it.Enabled;
                    break;
                case "datastore": case "dsrel":
                    Provider.Values(it, v);
                    break;
                case "netpool":
                    v["networkPoolType"] = it.Body is VlanPoolType ? 0 : it.Body is PortGroupPoolType ? 2 : 1;
                    break;
                case "extnet": case "orgnet": case "vappnet":
                    IpScopeType scope = (it.Body as NetworkType)?.Configuration?.IpScope;
                    if (scope != null) { v["gateway"] = scope.Gateway; v["netmask"] = scope.Netmask; v["dns1"] = scope.Dns1; v["dns2"] = scope.Dns2; v["dnsSuffix"] = scope.DnsSuffix; v["isIpScopeInherited"] = scope.IsInherited; }
                    // How a network connects: an org network routed (0) or bridged (1) to its parent network, or isolated (2); an external network is the end of a link (1, not linked).
                    string fence = (it.Body as NetworkType)?.Configuration?.FenceMode;
                    v["linkType"] = it.Kind == "extnet" || fence == "bridged" ? 1 : fence == "natRouted" ? 0 : 2;
                    v["isLinked"] = it.Kind != "extnet" && (fence == "bridged" || fence == "natRouted");
                    if (it.Kind == "orgnet" && it.Refs.FirstOrDefault(x => x.Kind == "extnet") is Item linked) v["linkNetworkName"] = linked.Name;
                    // Addresses of the static pool, and those handed out of it.
                    v["numberOfIps"] = (scope?.IpRanges?.IpRange ?? new IpRangeType[0]).Sum(r => Provider.Count(r));
                    v["numberOfUsedIps"] = VApps.UsedAddresses(it);
                    Item pool = it.Refs.FirstOrDefault(x => x.Kind == "netpool");
                    if (pool != null) { v["networkPool"] = Href(pool, "ext"); v["networkPoolName"] = pool.Name; }
                    if (it.Kind == "vappnet")
                    {
                        var config = VApps.Scoped(VApps.Clone(((VAppNetworkConfigurationType)it.Body).Configuration));
                        v["vApp"] = Href(it.Parent); v["vAppName"] = it.Parent.Name; v["configurationType"] = config?.FenceMode;
                        if (config?.ParentNetwork?.href is string parentHref) { v["orgNetwork"] = parentHref; v["orgNetworkName"] = config.ParentNetwork.name; }
                        if (config?.IpScope is IpScopeType s2) { v["gateway"] = s2.Gateway; v["netmask"] = s2.Netmask; v["dns1"] = s2.Dns1; v["dns2"] = s2.Dns2; v["dnsSuffix"] = s2.DnsSuffix; v["isIpScopeInherited"] = s2.IsInherited; }
                    }
                    break;
                case "catalog":
                    var c = (CatalogType)it.Body;
                    v["isPublished"] = c.IsPublished;
                    // Shared (as the client counts a vApp shared): with everyone in the org or with some users or groups.
                    v["isShared"] = it.Access != null && (it.Access.IsSharedToEveryone || it.Access.AccessSettings?.AccessSetting?.Length > 0);
                    v["numberOfTemplates"] = v["numberOfVAppTemplates"] = Children(it, "catalogitem").Count(ci => ci.Refs.FirstOrDefault()?.Kind == "template");
                    v["numberOfMedia"] = Children(it, "catalogitem").Count(ci => ci.Refs.FirstOrDefault()?.Kind == "media");
                    break;
                case "catalogitem":
                    Item entity = it.Refs.FirstOrDefault();
                    v["catalog"] = Href(it.Parent); v["catalogName"] = it.Parent.Name; v["isPublished"] = ((CatalogType)it.Parent.Body).IsPublished;
                    if (entity != null)
                    {
                        // A catalog item is always RESOLVED and never expired here. A real server
                        // reports its entity's actual state and lease.
                        v["entity"] = Href(entity); v["entityName"] = entity.Name; v["entityType"] = entity.Kind == "template" ? "vapptemplate" : "media"; v["status"] = "RESOLVED"; v["isExpired"] = false;
                        if (entity.Parent?.Kind == "vdc") { v["vdc"] = Href(entity.Parent, "user"); v["vdcName"] = entity.Parent.Name; v["isVdcEnabled"] = entity.Parent.Enabled; }
                    }
                    break;
                case "template":
                    // A template whose upload has not finished is unresolved (status 0).
                    v["status"] = it.Status == 0 ? "UNRESOLVED" : "RESOLVED"; v["isDeployed"] = false; v["isGoldMaster"] = ((VAppTemplateType)it.Body).goldMaster; v["storageKB"] = 0;
                    if (!v.ContainsKey("isPublished")) v["isPublished"] = false;
                    break;
                case "media":
                    v["status"] = "RESOLVED"; v["storageB"] = ((MediaType)it.Body).size; v["isIso"] = ((MediaType)it.Body).imageType != "floppy";
                    if (!v.ContainsKey("isPublished")) v["isPublished"] = false;
                    break;
                case "vapp":
                    // A vApp here is never in maintenance mode or public. Its storageKB below is
                    // fixed at 0, unlike a real server, which reports the vApp's storage.
                    v["status"] = Status(it); v["isDeployed"] = it.Deployed; v["isInMaintenanceMode"] = false; v["isPublic"] = false;
                    v["numberOfVMs"] = VApps.Vms(it).Count();
                    var facts = VApps.Vms(it).Select(VApps.VmFacts).ToList();
                    // A vApp record counts its VMs' virtual CPUs under this name (the client shows it as the CPU count).
                    v["cpuAllocationMhz"] = facts.Sum(f => f.TryGetValue("numberOfCpus", out var n) ? (int)n : 0);
                    v["memoryAllocationMB"] = facts.Sum(f => f.TryGetValue("memoryMB", out var n) ? (int)n : 0);
                    v["storageKB"] = 0;
                    break;
                case "vm":
                    v["status"] = Status(it); v["isDeployed"] = it.Deployed; v["isVAppTemplate"] = false; v["isDeleted"] = false; v["isInMaintenanceMode"] = false;
                    v["container"] = Href(it.Parent); v["containerName"] = it.Parent.Name; v["isPublished"] = false;
                    foreach (var kv in VApps.VmFacts(it)) v[kv.Key] = kv.Value;
                    break;
                case "user":
                    var u = (UserType)it.Body;
                    // isLdapUser is always false here because users exist only in this server's
                    // inventory, whereas a real server marks users imported from a directory.
                    v["fullName"] = u.FullName; v["isLdapUser"] = false; v["numberOfDeployedVMs"] = OfKind("vm").Count(x => x.Deployed && x.Parent.Refs.Contains(it));
                    v["numberOfStoredVMs"] = OfKind("vm").Count(x => x.Parent.Refs.Contains(it)); v["storedVMQuota"] = u.StoredVmQuota; v["deployedVMQuota"] = u.DeployedVmQuota;
                    v["roleName"] = Admin.RoleOf(it)?.Name;
                    break;
                case "group":
                    v["roleName"] = it.Refs.FirstOrDefault(x => x.Kind == "role")?.Name;
                    break;
                case "role":
                    v["isReadOnly"] = it.Name == Admin.SysAdminRole;
                    break;
                case "right":
                    v["category"] = ((RightType)it.Body).Category;
                    break;
                case "task":
                    var t = (TaskType)it.Body;
                    v["status"] = t.status; v["startDate"] = t.startTime; v["endDate"] = t.endTime; v["name"] = t.operationName;
                    v["object"] = t.Owner?.href; v["objectName"] = t.Owner?.name; v["objectType"] = t.Owner?.type;
                    v["org"] = t.Organization?.href; v["orgName"] = t.Organization?.name; v["owner"] = t.User?.href; v["ownerName"] = t.User?.name;
                    break;
            }
            return v;
        }

        /// <summary>Parses a filter into a test of a record's field texts.</summary>
        class FilterParser
        {
            readonly string s; int pos;
            public FilterParser(string text) { s = text; }

            public Func<Dictionary<string, string>, bool> Parse()
            {
                var result = Or();
                if (pos < s.Length) throw new ApiError(400, "BAD_REQUEST", "Bad filter near position " + pos + ": " + s);
                return result;
            }

            Func<Dictionary<string, string>, bool> Or()
            {
                var parts = new List<Func<Dictionary<string, string>, bool>> { And() };
                while (pos < s.Length && s[pos] == ',') { pos++; parts.Add(And()); }
                return d => parts.Any(p => p(d));
            }

            Func<Dictionary<string, string>, bool> And()
            {
                var parts = new List<Func<Dictionary<string, string>, bool>> { Atom() };
                while (pos < s.Length && s[pos] == ';') { pos++; parts.Add(Atom()); }
                return d => parts.All(p => p(d));
            }

            Func<Dictionary<string, string>, bool> Atom()
            {
                if (pos < s.Length && s[pos] == '(')
                {
                    pos++;
                    var inner = Or();
                    if (pos >= s.Length || s[pos] != ')') throw new ApiError(400, "BAD_REQUEST", "Unbalanced parentheses in filter: " + s);
                    pos++;
                    return inner;
                }
                var m = Regex.Match(s.Substring(pos), @"^([A-Za-z0-9_.]+)(==|!=|=gt=|=lt=|=ge=|=le=)([^;,()]*)");
                if (!m.Success) throw new ApiError(400, "BAD_REQUEST", "Bad filter near position " + pos + ": " + s);
                pos += m.Length;
                string key = m.Groups[1].Value, op = m.Groups[2].Value, value = Uri.UnescapeDataString(m.Groups[3].Value);
                var pattern = new Regex("^" + Regex.Escape(value).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                bool byId = value.StartsWith("urn:vcloud:", StringComparison.OrdinalIgnoreCase);
                if (byId) pattern = new Regex("^" + Regex.Escape(value.Substring(value.LastIndexOf(':') + 1)) + "$", RegexOptions.IgnoreCase);
                return d =>
                {
                    string actual = d.TryGetValue(key, out var a) ? a : null;
                    if (byId && actual != null && actual.Length >= 36) actual = actual.Substring(actual.Length - 36);
                    switch (op)
                    {
                        case "==": return actual != null && pattern.IsMatch(actual);
                        case "!=": return actual == null || !pattern.IsMatch(actual);
                        default:
                            if (actual == null) return false;
                            int cmp = double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out double x) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double y)
                                ? x.CompareTo(y) : string.Compare(actual, value, StringComparison.OrdinalIgnoreCase);
                            return op == "=gt=" ? cmp > 0 : op == "=lt=" ? cmp < 0 : op == "=ge=" ? cmp >= 0 : cmp <= 0;
                    }
                };
            }
        }
    }
}
