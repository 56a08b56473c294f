// Stand-in of the CI server, written from the client code's calls: the in-memory inventory (items, kinds, hrefs, ids, tasks).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud.Schema;

namespace CIServer
{
    /// <summary>One object the server holds: an org, a VDC, a vApp, a VM, a user, a task ...</summary>
    public class Item
    {
        public string Kind;
        public string Id = Guid.NewGuid().ToString();
        public string Name;
        public string Description;
        public Item Parent;
        public object Body;                    // the schema object as last posted or put
        public bool Enabled = true;
        public int Status = 8;                 // 8 = powered off / resolved, 4 = powered on, 3 = suspended
        public bool Deployed;
        public string Password;
        public DateTime Created = DateTime.UtcNow;
        public ControlAccessParamsType Access;  // access control rules of a vApp or catalog
        public Dictionary<string, string> Metadata = new Dictionary<string, string>();
        public List<Item> Refs = new List<Item>(); // related items (networks of a VDC, rights of a role, pools of a provider VDC ...)
    }

    /// <summary>Per kind: the URL paths of its views and their media types, and its URN type.</summary>
    public class KindInfo
    {
        public string Urn, UserPath, UserMedia, AdminPath, AdminMedia, ExtPath, ExtMedia;
    }

    public static class State
    {
        public static readonly object Lock = new object();
        public static string BaseUrl;          // e.g. http://127.0.0.1:1234/api/
        public static readonly Dictionary<string, Item> Items = new Dictionary<string, Item>();
        public static readonly Dictionary<string, Item> Sessions = new Dictionary<string, Item>(); // token -> user
        public static Item SystemOrg;

        const string V = "application/vnd.evteto.vcloud.", A = "application/vnd.evteto.admin.";
        public static readonly Dictionary<string, KindInfo> Kinds = new Dictionary<string, KindInfo>
        {
            ["org"] = new KindInfo { Urn = "org", UserPath = "org/", UserMedia = V + "org+xml", AdminPath = "admin/org/", AdminMedia = A + "organization+xml" },
            ["vdc"] = new KindInfo { Urn = "vdc", UserPath = "vdc/", UserMedia = V + "vdc+xml", AdminPath = "admin/vdc/", AdminMedia = A + "vdc+xml" },
            ["pvdc"] = new KindInfo { Urn = "providervdc", AdminPath = "admin/providervdc/", AdminMedia = A + "providervdc+xml", ExtPath = "admin/extension/providervdc/", ExtMedia = A + "vmwprovidervdc+xml" },
            ["extnet"] = new KindInfo { Urn = "network", AdminPath = "admin/network/", AdminMedia = A + "network+xml", ExtPath = "admin/extension/externalnet/", ExtMedia = A + "vmwexternalnet+xml" },
            ["vimserver"] = new KindInfo { Urn = "vimserver", ExtPath = "admin/extension/vimServer/", ExtMedia = A + "vmwvirtualcenter+xml" },
            ["netpool"] = new KindInfo { Urn = "networkpool", ExtPath = "admin/extension/networkPool/", ExtMedia = A + "networkPool+xml" },
            ["orgnet"] = new KindInfo { Urn = "network", UserPath = "network/", UserMedia = V + "network+xml", AdminPath = "admin/network/", AdminMedia = A + "network+xml" },
            ["vappnet"] = new KindInfo { Urn = "network", UserPath = "network/", UserMedia = V + "vAppNetwork+xml" },
            ["catalog"] = new KindInfo { Urn = "catalog", UserPath = "catalog/", UserMedia = V + "catalog+xml", AdminPath = "admin/catalog/", AdminMedia = A + "catalog+xml" },
            ["catalogitem"] = new KindInfo { Urn = "catalogitem", UserPath = "catalogItem/", UserMedia = V + "catalogItem+xml" },
            ["template"] = new KindInfo { Urn = "vapptemplate", UserPath = "vAppTemplate/vappTemplate-", UserMedia = V + "vAppTemplate+xml" },
            ["tvm"] = new KindInfo { Urn = "vm", UserPath = "vAppTemplate/vm-", UserMedia = V + "vAppTemplate+xml" },
            ["media"] = new KindInfo { Urn = "media", UserPath = "media/", UserMedia = V + "media+xml" },
            ["vapp"] = new KindInfo { Urn = "vapp", UserPath = "vApp/vapp-", UserMedia = V + "vApp+xml" },
            ["vm"] = new KindInfo { Urn = "vm", UserPath = "vApp/vm-", UserMedia = V + "vm+xml" },
            ["user"] = new KindInfo { Urn = "user", AdminPath = "admin/user/", AdminMedia = A + "user+xml" },
            ["group"] = new KindInfo { Urn = "group", AdminPath = "admin/group/", AdminMedia = A + "group+xml" },
            ["role"] = new KindInfo { Urn = "role", AdminPath = "admin/role/", AdminMedia = A + "role+xml" },
            ["right"] = new KindInfo { Urn = "right", AdminPath = "admin/right/", AdminMedia = A + "right+xml" },
            ["task"] = new KindInfo { Urn = "task", UserPath = "task/", UserMedia = V + "task+xml" },
        };

        public static string Urn(Item it) => "urn:vcloud:" + Kinds[it.Kind].Urn + ":" + it.Id;

        /// <summary>Href of the view of an item at a level: "user", "admin" or "ext"; the lowest the kind has when null.</summary>
        public static string Href(Item it, string level = null)
        {
            KindInfo k = Kinds[it.Kind];
            string path = level == "admin" ? k.AdminPath : level == "ext" ? k.ExtPath : level == "user" ? k.UserPath : null;
            path = path ?? k.UserPath ?? k.AdminPath ?? k.ExtPath;
            return BaseUrl + path + it.Id;
        }

        public static string Media(Item it, string level = null)
        {
            KindInfo k = Kinds[it.Kind];
            if (level == "admin" && k.AdminMedia != null) return k.AdminMedia;
            if (level == "ext" && k.ExtMedia != null) return k.ExtMedia;
            return k.UserMedia ?? k.AdminMedia ?? k.ExtMedia;
        }

        public static T Ref<T>(Item it, string level = null) where T : ReferenceType, new()
            => it == null ? null : new T { href = Href(it, level), id = Urn(it), name = it.Name, type = Media(it, level) };

        public static ReferenceType Ref(Item it, string level = null) => Ref<ReferenceType>(it, level);

        public static LinkType Link(string rel, string href, string type = null, string name = null)
            => new LinkType { rel = rel, href = href, type = type, name = name };

        public static Item Add(string kind, string name, Item parent, object body = null)
        {
            var it = new Item { Kind = kind, Name = name, Parent = parent, Body = body };
            Items[it.Id] = it;
            return it;
        }

        public static IEnumerable<Item> OfKind(string kind) => Items.Values.Where(i => i.Kind == kind).OrderBy(i => i.Created);
        public static IEnumerable<Item> Children(Item parent, string kind) => OfKind(kind).Where(i => i.Parent == parent);

        /// <summary>Removes an item with everything below it and every reference to it.</summary>
        public static void Remove(Item it)
        {
            foreach (Item child in Items.Values.Where(i => i.Parent == it && i.Kind != "task").ToList()) Remove(child);
            Items.Remove(it.Id);
            foreach (Item other in Items.Values) other.Refs.Remove(it);
        }

        /// <summary>Finds an item by the id at the end of an href path segment ("vapp-GUID", "GUID" or a URN).</summary>
        public static Item Find(string idOrSegment, params string[] kinds)
        {
            string id = idOrSegment.Substring(idOrSegment.LastIndexOf(':') + 1);
            if (!Guid.TryParse(id, out _) && id.Contains('-')) id = id.Substring(id.IndexOf('-') + 1);
            Item it;
            if (!Items.TryGetValue(id, out it) || (kinds.Length > 0 && !kinds.Contains(it.Kind)))
                throw new ApiError(403, "ACCESS_TO_RESOURCE_IS_FORBIDDEN", "No access to entity \"" + idOrSegment + "\".");
            return it;
        }

        public static Item FindByHref(string href, params string[] kinds)
        {
            if (string.IsNullOrEmpty(href)) throw new ApiError(400, "BAD_REQUEST", "A reference has no href.");
            return Find(href.TrimEnd('/').Substring(href.TrimEnd('/').LastIndexOf('/') + 1), kinds);
        }

        public static Item OrgOf(Item it)
        {
            while (it != null && it.Kind != "org") it = it.Parent;
            return it;
        }

        /// <summary>A task that has run to its end: it completed at once with status success.</summary>
        public static TaskType Task(string operation, Item target, Item user, string status = "success")
        {
            Item t = Add("task", operation, target);
            var now = DateTime.UtcNow;
            var task = new TaskType
            {
                status = status, operationName = operation, operation = operation + " " + (target?.Name ?? ""),
                startTime = now, startTimeSpecified = true, endTime = now, endTimeSpecified = true,
                expiryTime = now.AddDays(30), expiryTimeSpecified = true, Progress = 100, ProgressSpecified = true,
                Owner = target == null ? null : Ref(target), User = Ref(user), Organization = Ref(OrgOf(target) ?? OrgOf(user)),
            };
            t.Body = task;
            return RenderTask(t);
        }

        public static TaskType RenderTask(Item t)
        {
            var task = (TaskType)t.Body;
            task.name = t.Name; task.id = Urn(t); task.href = Href(t); task.type = Media(t);
            // A task links its owner; a running one also its cancel action.
            var links = new List<LinkType>();
            if (task.Owner != null) links.Add(Link("up", task.Owner.href, task.Owner.type));
            if (task.status == "running") links.Add(Link("task:cancel", Href(t) + "/action/cancel"));
            task.Link = links.ToArray();
            return task;
        }

        public static TasksInProgressType InProgress(TaskType task) => new TasksInProgressType { Task = new[] { task } };

        /// <summary>Copies the properties a base schema type shares with a derived object, e.g. an OrgType out of an AdminOrgType.</summary>
        public static T CopyAs<T>(object source) where T : new()
        {
            var result = new T();
            if (source == null) return result;
            foreach (PropertyInfo p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite) continue;
                PropertyInfo s = source.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                if (s != null && p.PropertyType.IsAssignableFrom(s.PropertyType)) p.SetValue(result, s.GetValue(source));
            }
            return result;
        }

        /// <summary>Sets the properties of a record (or any schema object) from name/value pairs, marking the xxxSpecified flags.</summary>
        public static object Fill(Type type, IDictionary<string, object> values)
        {
            object result = Activator.CreateInstance(type);
            foreach (var kv in values)
            {
                if (kv.Value == null) continue;
                PropertyInfo p = type.GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null || !p.CanWrite) continue;
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                object v = kv.Value;
                try
                {
                    v = t.IsEnum ? Enum.Parse(t, v.ToString(), true) : t == typeof(string) ? v.ToString() : Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception) { continue; }
                p.SetValue(result, v);
                PropertyInfo spec = type.GetProperty(p.Name + "Specified");
                if (spec != null && spec.CanWrite) spec.SetValue(result, true);
            }
            return result;
        }
    }

    /// <summary>An error the server answers with its status and an Error body.</summary>
    public class ApiError : Exception
    {
        public int Status; public string Minor;
        public ApiError(int status, string minor, string message) : base(message) { Status = status; Minor = minor; }
    }
}
