// Stand-in for the Vim server (in-process): the service-level managers (roles and permissions, custom fields, settings, events, alarms, statistics intervals, customization specs, search, profiles, storage DRS), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private readonly List<Permission> _permissions = new List<Permission>();
      private readonly List<Event> _events = new List<Event>();
      private readonly Dictionary<string, CustomizationSpecItem> _specs = new Dictionary<string, CustomizationSpecItem>(StringComparer.OrdinalIgnoreCase);
      private int _nextKey = 100;
      private RSA _specKey;

      partial void InitManagers()
      {
         var auth = Mgr<AuthorizationManager>();
         // The privilege list is a fixed grid: System gets three privileges, and every other group
         // gets Create, Delete, Edit, Rename and Move. The real Vim server defines far more
         // privileges, many with deeper IDs. Any privilege outside this grid fails CheckPrivileges
         // here with an unknown-privilege fault.
         var groups = new[] { "System", "Global", "Folder", "Datacenter", "Datastore", "Network", "Host", "VirtualMachine", "Resource", "Alarm", "Task", "Sessions", "Authorization", "Profile", "ScheduledTask", "VApp" };
         var privileges = new List<AuthorizationPrivilege>();
         foreach (var g in groups)
         {
            foreach (var action in g == "System" ? new[] { "Anonymous", "View", "Read" } : new[] { "Create", "Delete", "Edit", "Rename", "Move" })
            {
               privileges.Add(new AuthorizationPrivilege { PrivId = g + "." + action, PrivGroupName = g, OnParent = false });
            }
         }
         auth.PrivilegeList = privileges.ToArray();
         auth.Description = Make<AuthorizationDescription>(
            "privilege", privileges.Select(p => Make<ElementDescription>("key", p.PrivId, "label", p.PrivId.Replace(".", " "), "summary", p.PrivId)).ToArray(),
            "privilegeGroup", groups.Select(g => Make<ElementDescription>("key", g, "label", g, "summary", g)).ToArray());
         var all = privileges.Select(p => p.PrivId).ToArray();
         auth.RoleList = new[]
         {
            NewRole(-5, "NoAccess", new string[0]), NewRole(-4, "Anonymous", new[] { "System.Anonymous" }),
            NewRole(-3, "View", new[] { "System.Anonymous", "System.View" }), NewRole(-2, "ReadOnly", new[] { "System.Anonymous", "System.View", "System.Read" }),
            NewRole(-1, "Admin", all)
         };
         _permissions.Add(new Permission { Entity = _rootFolder.MoRef, Principal = "Administrators", Group = true, RoleId = -1, Propagate = true });

         var tm = Mgr<TaskManager>();
         var taskMethods = typeof(ViewBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(ViewBase)))
            .SelectMany(t => t.GetMethods().Where(m => m.DeclaringType == t && m.Name.EndsWith("_Task")).Select(m => TaskDescriptionId(t.Name, m.Name.Substring(0, m.Name.Length - 5))))
            .Distinct().OrderBy(n => n).ToArray();
         tm.Description = Make<TaskDescription>("methodInfo", taskMethods.Select(n => Make<ElementDescription>("key", n, "label", n.Substring(n.LastIndexOf('.') + 1), "summary", n)).ToArray());

         var settings = Mgr<OptionManager>();
         settings.Setting = new[]
         {
            new OptionValue { Key = "VirtualCenter.InstanceName", Value = Name }, new OptionValue { Key = "VirtualCenter.FQDN", Value = Name },
            new OptionValue { Key = "event.maxAge", Value = 30 }, new OptionValue { Key = "task.maxAge", Value = 30 }, new OptionValue { Key = "mail.smtp.server", Value = "" }
         };
         settings.SupportedOption = settings.Setting.Select(o => new OptionDef { Key = o.Key, Label = o.Key, OptionType = o.Value is int ? (OptionType)new IntOption() : new StringOption() }).ToArray();

         var perf = Mgr<PerformanceManager>();
         perf.HistoricalInterval = new[]
         {
            Make<PerfInterval>("key", 1, "samplingPeriod", 300, "name", "Past day", "length", 86400, "level", 1, "enabled", true),
            Make<PerfInterval>("key", 2, "samplingPeriod", 1800, "name", "Past week", "length", 604800, "level", 1, "enabled", true),
            Make<PerfInterval>("key", 3, "samplingPeriod", 7200, "name", "Past month", "length", 2592000, "level", 1, "enabled", true),
            Make<PerfInterval>("key", 4, "samplingPeriod", 86400, "name", "Past year", "length", 31536000, "level", 1, "enabled", true)
         };
         var counters = new List<PerfCounterInfo>();
         int id = 1;
         // Only these fourteen counters exist, and each one gets level 1 and statsType rate. The
         // real performance manager offers many more counters across levels 1 to 4. It marks many
         // of them, such as mem.usage, absolute rather than rate.
         foreach (var c in new[] { "cpu.usage.average:percent", "cpu.usagemhz.average:megaHertz", "mem.usage.average:percent", "mem.consumed.average:kiloBytes", "disk.usage.average:kiloBytesPerSecond", "net.usage.average:kiloBytesPerSecond", "sys.uptime.latest:second", "mem.active.average:kiloBytes", "mem.granted.average:kiloBytes", "mem.vmmemctl.average:kiloBytes", "net.transmitted.average:kiloBytesPerSecond", "net.received.average:kiloBytesPerSecond", "disk.read.average:kiloBytesPerSecond", "disk.write.average:kiloBytesPerSecond" })
         {
            var p = c.Split(':', '.');
            counters.Add(Make<PerfCounterInfo>("key", id++, "groupInfo", Make<ElementDescription>("key", p[0], "label", p[0], "summary", p[0]), "nameInfo", Make<ElementDescription>("key", p[1], "label", p[1], "summary", p[1]),
               "unitInfo", Make<ElementDescription>("key", p[3], "label", p[3], "summary", p[3]), "rollupType", p[2], "statsType", "rate", "level", 1));
         }
         perf.PerfCounter = counters.ToArray();

         // The alarm definitions a new server has on its root folder (nothing the callers do creates alarms).
         foreach (var def in new[] { "Host connection and power state:Default alarm to monitor host connection and power state", "Virtual machine CPU usage:Default alarm to monitor virtual machine CPU usage",
            "Virtual machine memory usage:Default alarm to monitor virtual machine memory usage", "Datastore usage on disk:Default alarm to monitor datastore disk usage" })
         {
            var p = def.Split(':');
            // Each of these alarms carries only a name, a description and an entity, with no
            // trigger expression or action. The real server ships a larger default set, and each
            // of its alarms has trigger expressions.
            var alarm = Add(new Alarm(), "alarm");
            alarm.Info = Make<AlarmInfo>("name", p[0], "description", p[1], "enabled", true, "entity", _rootFolder.MoRef, "key", alarm.MoRef.Value, "alarm", alarm.MoRef,
               "creationTime", DateTime.UtcNow, "lastModifiedTime", DateTime.UtcNow, "actionFrequency", 0);
         }

         var cfm = Mgr<CustomFieldsManager>();
         cfm.Field = new CustomFieldDef[0];
         Mgr<HostProfileManager>().Profile = Mgr<HostProfileManager>().Profile ?? new ManagedObjectReference[0];
         var csm = Mgr<CustomizationSpecManager>();
         csm.Info = new CustomizationSpecInfo[0];
         // The encryption key is the DER bytes of a certificate whose RSA private key the server keeps.
         _specKey = RSA.Create(1024);
         using (var cert = new System.Security.Cryptography.X509Certificates.CertificateRequest("CN=Vim server stand-in", _specKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
         {
            csm.EncryptionKey = cert.RawData.Select(b => (sbyte)b).ToArray();
         }
      }

      private static AuthorizationRole NewRole(int id, string name, string[] privileges)
      {
         return new AuthorizationRole { RoleId = id, Name = name, System = id < 0, Privilege = privileges, Info = new Description { Label = name, Summary = name } };
      }

      // ---- roles and permissions ----

      internal int AuthorizationManager_AddAuthorizationRole(AuthorizationManager am, string name, string[] privIds)
      {
         if (am.RoleList.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase))) throw Faults.Raise(Make<AlreadyExists>("name", name), "The role " + name + " already exists.");
         CheckPrivileges(am, privIds);
         var role = NewRole(am.RoleList.Max(r => r.RoleId) + 1, name, (privIds ?? new string[0]).Union(new[] { "System.Anonymous", "System.View", "System.Read" }).ToArray());
         role.System = false;
         am.RoleList = am.RoleList.Concat(new[] { role }).ToArray();
         return role.RoleId;
      }

      private static void CheckPrivileges(AuthorizationManager am, string[] privIds)
      {
         var bad = (privIds ?? new string[0]).FirstOrDefault(p => !am.PrivilegeList.Any(x => x.PrivId == p));
         if (bad != null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "privIds"), "Unknown privilege " + bad + ".");
      }

      private AuthorizationRole Role(AuthorizationManager am, int roleId)
      {
         var role = am.RoleList.FirstOrDefault(r => r.RoleId == roleId);
         if (role == null) throw Faults.Raise(new NotFound(), "The role " + roleId + " does not exist.");
         return role;
      }

      internal void AuthorizationManager_RemoveAuthorizationRole(AuthorizationManager am, int roleId, bool failIfUsed)
      {
         var role = Role(am, roleId);
         if (role.System) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "roleId"), "A system role cannot be removed.");
         if (failIfUsed && _permissions.Any(p => p.RoleId == roleId)) throw Faults.Raise(Make<ResourceInUse>("name", role.Name), "The role is in use.");
         _permissions.RemoveAll(p => p.RoleId == roleId);
         am.RoleList = am.RoleList.Where(r => r != role).ToArray();
      }

      internal void AuthorizationManager_UpdateAuthorizationRole(AuthorizationManager am, int roleId, string newName, string[] privIds)
      {
         var role = Role(am, roleId);
         if (role.System) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "roleId"), "A system role cannot be changed.");
         CheckPrivileges(am, privIds);
         if (newName != null) role.Name = newName;
         if (privIds != null) role.Privilege = privIds.Union(new[] { "System.Anonymous", "System.View", "System.Read" }).ToArray();
         if (role.Info != null) role.Info.Label = role.Name;
      }

      internal void AuthorizationManager_SetEntityPermissions(AuthorizationManager am, ManagedObjectReference entity, Permission[] permission)
      {
         Get(entity);
         foreach (var p in permission ?? new Permission[0])
         {
            Role(am, p.RoleId);
            _permissions.RemoveAll(x => x.Entity.Equals(entity) && string.Equals(x.Principal, p.Principal, StringComparison.OrdinalIgnoreCase) && x.Group == p.Group);
            p.Entity = entity;
            _permissions.Add(p);
         }
      }

      internal void AuthorizationManager_RemoveEntityPermission(AuthorizationManager am, ManagedObjectReference entity, string user, bool isGroup)
      {
         if (_permissions.RemoveAll(x => x.Entity.Equals(entity) && string.Equals(x.Principal, user, StringComparison.OrdinalIgnoreCase) && x.Group == isGroup) == 0)
         {
            throw Faults.Raise(new NotFound(), "No permission for " + user + " on " + entity + ".");
         }
      }

      internal Permission[] AuthorizationManager_RetrieveAllPermissions(AuthorizationManager am)
      {
         return _permissions.Where(p => Exists(p.Entity)).ToArray();
      }

      internal Permission[] AuthorizationManager_RetrieveEntityPermissions(AuthorizationManager am, ManagedObjectReference entity, bool inherited)
      {
         var result = _permissions.Where(p => p.Entity.Equals(entity)).ToList();
         if (inherited)
         {
            var obj = Get(entity) as ManagedEntity;
            while (obj != null && obj.Parent != null && Exists(obj.Parent))
            {
               obj = Get(obj.Parent) as ManagedEntity;
               if (obj == null) break;
               result.AddRange(_permissions.Where(p => p.Entity.Equals(obj.MoRef) && p.Propagate && !result.Any(r => r.Principal == p.Principal && r.Group == p.Group)));
            }
         }
         return result.ToArray();
      }

      // ---- custom fields ----

      internal CustomFieldDef CustomFieldsManager_AddCustomFieldDef(CustomFieldsManager cfm, string name, string moType, PrivilegePolicyDef fieldDefPolicy, PrivilegePolicyDef fieldPolicy)
      {
         if (cfm.Field.Any(f => f.Name == name && (f.ManagedObjectType == null || moType == null || f.ManagedObjectType == moType)))
         {
            throw Faults.Raise(Make<DuplicateName>("name", name), "The name '" + name + "' already exists.");
         }
         var field = new CustomFieldDef { Key = _nextKey++, Name = name, ManagedObjectType = moType };
         Set(field, "type", "string");
         cfm.Field = cfm.Field.Concat(new[] { field }).ToArray();
         RefreshFields(cfm);
         return field;
      }

      private CustomFieldDef Field(CustomFieldsManager cfm, int key)
      {
         var field = cfm.Field.FirstOrDefault(f => f.Key == key);
         if (field == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "key"), "No custom field with key " + key + ".");
         return field;
      }

      internal void CustomFieldsManager_RemoveCustomFieldDef(CustomFieldsManager cfm, int key)
      {
         Field(cfm, key);
         cfm.Field = cfm.Field.Where(f => f.Key != key).ToArray();
         foreach (var e in All<ManagedEntity>())
         {
            e.CustomValue = e.CustomValue == null ? null : e.CustomValue.Where(v => !Equals(Val(v, "key"), key)).ToArray();
            e.Value = e.CustomValue;
         }
         RefreshFields(cfm);
      }

      internal void CustomFieldsManager_RenameCustomFieldDef(CustomFieldsManager cfm, int key, string name)
      {
         var field = Field(cfm, key);
         if (cfm.Field.Any(f => f.Key != key && f.Name == name && (f.ManagedObjectType == null || field.ManagedObjectType == null || f.ManagedObjectType == field.ManagedObjectType))) throw Faults.Raise(Make<DuplicateName>("name", name), "The name '" + name + "' already exists.");
         field.Name = name;
         RefreshFields(cfm);
      }

      internal void CustomFieldsManager_SetField(CustomFieldsManager cfm, ManagedObjectReference entity, int key, string value)
      {
         var field = Field(cfm, key);
         var e = Get<ManagedEntity>(entity);
         if (field.ManagedObjectType != null && !IsA(e, field.ManagedObjectType)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "entity"), "The field does not apply to " + entity.Type + ".");
         var values = (e.CustomValue ?? new CustomFieldValue[0]).Where(v => !Equals(Val(v, "key"), key)).ToList();
         values.Add(new CustomFieldStringValue { Key = key, Value = value });
         e.CustomValue = values.ToArray();
         e.Value = e.CustomValue;
      }

      /// <summary>Each entity lists the fields that apply to its type.</summary>
      private void RefreshFields(CustomFieldsManager cfm)
      {
         foreach (var e in All<ManagedEntity>()) e.AvailableField = cfm.Field.Where(f => f.ManagedObjectType == null || IsA(e, f.ManagedObjectType)).ToArray();
      }

      // ---- settings ----

      internal OptionValue[] OptionManager_QueryOptions(OptionManager om, string name)
      {
         var result = (om.Setting ?? new OptionValue[0]).Where(o => name == null || o.Key == name || (name.EndsWith(".") && o.Key.StartsWith(name))).ToArray();
         if (result.Length == 0) throw Faults.Raise(Make<InvalidName>("name", name), "No option named " + name + ".");
         return result;
      }

      internal void OptionManager_UpdateOptions(OptionManager om, OptionValue[] changedValue)
      {
         var list = (om.Setting ?? new OptionValue[0]).ToList();
         foreach (var o in changedValue ?? new OptionValue[0])
         {
            var i = list.FindIndex(x => x.Key == o.Key);
            if (i >= 0) list[i] = o; else if (om.MoRef.Value.StartsWith("advancedOption-")) throw Faults.Raise(Make<InvalidName>("name", o.Key), "No option named " + o.Key + "."); else list.Add(o);
         }
         om.Setting = list.ToArray();
         if (om.MoRef.Value.StartsWith("advancedOption-")) SyncHostManagers(HostOf(om));
      }

      // ---- events ----

      internal void AddEvent(string message, ManagedObjectReference entity, string category = "info")
      {
         // Every event here is a plain Event that carries only the message text, with key and
         // chainId both set to the next count. The real server posts typed event subclasses such
         // as VM or host events, and callers can filter those by type.
         var e = Make<Event>("key", _events.Count + 1, "chainId", _events.Count + 1, "createdTime", DateTime.UtcNow, "userName", _caller == null ? null : _caller.UserName, "fullFormattedMessage", message);
         _events.Add(e);
         _eventEntity[e] = entity;
         _eventText[e] = (_caller == null ? "" : _caller.UserName + ": ") + message;
         _eventCategory[e] = category;
      }

      private readonly Dictionary<Event, string> _eventCategory = new Dictionary<Event, string>();

      private readonly Dictionary<Event, ManagedObjectReference> _eventEntity = new Dictionary<Event, ManagedObjectReference>();
      private readonly Dictionary<Event, string> _eventText = new Dictionary<Event, string>();
      private readonly Dictionary<ManagedObjectReference, int> _collectorPage = new Dictionary<ManagedObjectReference, int>();
      private readonly Dictionary<ManagedObjectReference, int> _collectorPos = new Dictionary<ManagedObjectReference, int>();

      internal ManagedObjectReference EventManager_CreateCollectorForEvents(EventManager em, EventFilterSpec filter)
      {
         var collector = Add(new EventHistoryCollector { Filter = filter }, "session[" + _callerKey + "]");
         _collectorPage[collector.MoRef] = 10;
         EventHistoryCollector_ResetCollector(collector);
         return collector.MoRef;
      }

      private List<Event> Matching(EventFilterSpec filter)
      {
         IEnumerable<Event> events = _events;
         var entity = filter == null || filter.Entity == null ? null : filter.Entity.Entity;
         if (entity != null)
         {
            var scope = new HashSet<ManagedObjectReference> { entity };
            var rec = Convert.ToString(Val(filter.Entity, "recursion"));
            if (Exists(entity) && rec != "self") foreach (var d in Descendants(Get(entity))) scope.Add(d.MoRef);
            events = events.Where(e => _eventEntity[e] != null && scope.Contains(_eventEntity[e]));
         }
         var begin = filter == null ? null : Val(filter, "time.beginTime") as DateTime?;
         var end = filter == null ? null : Val(filter, "time.endTime") as DateTime?;
         if (begin != null) events = events.Where(e => e.CreatedTime >= begin);
         // An unset end time (DateTime.MinValue) bounds nothing.
         if (end != null && end > DateTime.MinValue) events = events.Where(e => e.CreatedTime <= end);
         var users = filter == null ? null : Val(filter, "userName.userList") as string[];
         if (users != null && users.Length > 0) events = events.Where(e => users.Contains(Val(e, "userName") as string));
         var categories = filter == null ? null : filter.Category;
         if (categories != null && categories.Length > 0) events = events.Where(e => categories.Contains(_eventCategory[e]));
         return events.ToList();
      }

      internal void EventHistoryCollector_SetCollectorPageSize(EventHistoryCollector c, int maxCount)
      {
         _collectorPage[c.MoRef] = maxCount;
         EventHistoryCollector_ResetCollector(c);
      }

      internal void EventHistoryCollector_ResetCollector(EventHistoryCollector c)
      {
         var events = Matching(c.Filter);
         c.LatestPage = events.Skip(Math.Max(0, events.Count - _collectorPage[c.MoRef])).Reverse().ToArray();
         _collectorPos[c.MoRef] = Math.Max(0, events.Count - _collectorPage[c.MoRef]);
      }

      internal Event[] EventHistoryCollector_ReadPreviousEvents(EventHistoryCollector c, int maxCount)
      {
         var events = Matching(c.Filter);
         var pos = _collectorPos[c.MoRef];
         var start = Math.Max(0, pos - maxCount);
         _collectorPos[c.MoRef] = start;
         var page = events.Skip(start).Take(pos - start).Reverse().ToArray();
         return page.Length == 0 ? null : page;
      }


      internal void EventHistoryCollector_DestroyCollector(EventHistoryCollector c)
      {
         Remove(c.MoRef);
      }

      // ---- alarms ----

      internal ManagedObjectReference[] AlarmManager_GetAlarm(AlarmManager am, ManagedObjectReference entity)
      {
         return All<Alarm>().Where(a => entity == null || entity.Equals(a.Info.Entity)).Select(a => a.MoRef).ToArray();
      }


      internal void Alarm_ReconfigureAlarm(Alarm alarm, AlarmSpec spec)
      {
         if (All<Alarm>().Any(a => a != alarm && a.Info.Name == spec.Name)) throw Faults.Raise(Make<DuplicateName>("name", spec.Name), "The alarm " + spec.Name + " already exists.");
         var entity = alarm.Info.Entity;
         alarm.Info = CopyByName(spec, new AlarmInfo());
         alarm.Info.Entity = entity;
         Set(alarm.Info, "key", alarm.MoRef.Value);
         Set(alarm.Info, "alarm", alarm.MoRef);
         Set(alarm.Info, "lastModifiedTime", DateTime.UtcNow);
      }


      // ---- statistics ----

      internal void PerformanceManager_CreatePerfInterval(PerformanceManager pm, PerfInterval interval)
      {
         if (pm.HistoricalInterval.Any(i => i.SamplingPeriod == interval.SamplingPeriod || i.Name == interval.Name)) throw Faults.Raise(Make<AlreadyExists>("name", interval.Name), "The interval already exists.");
         pm.HistoricalInterval = pm.HistoricalInterval.Concat(new[] { interval }).OrderBy(i => i.SamplingPeriod).ToArray();
      }

      internal void PerformanceManager_UpdatePerfInterval(PerformanceManager pm, PerfInterval interval)
      {
         // An interval is found by its key; one without key (API 2.0) by its name, so its sampling period can change.
         var i = Array.FindIndex(pm.HistoricalInterval, x => interval.Key != 0 ? x.Key == interval.Key : x.Name == interval.Name);
         if (i < 0) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "interval"), interval.Key != 0 ? "No interval with key " + interval.Key + "." : "No interval named " + interval.Name + ".");
         if (pm.HistoricalInterval.Where((x, j) => j != i).Any(x => x.SamplingPeriod == interval.SamplingPeriod)) throw Faults.Raise(Make<AlreadyExists>("name", interval.Name), "An interval with sampling period " + interval.SamplingPeriod + " already exists.");
         pm.HistoricalInterval[i] = interval;
      }

      internal void PerformanceManager_RemovePerfInterval(PerformanceManager pm, int samplePeriod)
      {
         if (!pm.HistoricalInterval.Any(i => i.SamplingPeriod == samplePeriod)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "samplePeriod"), "No interval with sampling period " + samplePeriod + ".");
         pm.HistoricalInterval = pm.HistoricalInterval.Where(i => i.SamplingPeriod != samplePeriod).ToArray();
      }

      internal PerfCounterInfo[] PerformanceManager_QueryPerfCounter(PerformanceManager pm, int[] counterId)
      {
         return pm.PerfCounter.Where(c => counterId == null || counterId.Contains(Num(c, "key"))).ToArray();
      }

      internal PerfMetricId[] PerformanceManager_QueryAvailablePerfMetric(PerformanceManager pm, ManagedObjectReference entity, DateTime? beginTime, DateTime? endTime, int? intervalId)
      {
         Get(entity);
         // beginTime, endTime and intervalId are ignored, and every counter is listed with an
         // empty instance for any entity that exists. The real call returns only the metrics that
         // entity actually has, per instance, within the given time range and interval.
         return pm.PerfCounter.Select(c => Make<PerfMetricId>("counterId", Num(c, "key"), "instance", "")).ToArray();
      }

      internal PerfProviderSummary PerformanceManager_QueryPerfProviderSummary(PerformanceManager pm, ManagedObjectReference entity)
      {
         var e = Get(entity);
         var live = e is HostSystem || e is VirtualMachine;
         return Make<PerfProviderSummary>("entity", entity, "currentSupported", live, "summarySupported", true, "refreshRate", live ? 20 : -1);
      }

      // ---- customization specs ----

      private CustomizationSpecItem Spec(string name)
      {
         CustomizationSpecItem item;
         if (name == null || !_specs.TryGetValue(name, out item)) throw Faults.Raise(new NotFound(), "The customization spec " + name + " does not exist.");
         return item;
      }

      private void RefreshSpecs()
      {
         Mgr<CustomizationSpecManager>().Info = _specs.Values.Select(s => s.Info).ToArray();
      }

      internal void CustomizationSpecManager_CreateCustomizationSpec(CustomizationSpecManager m, CustomizationSpecItem item)
      {
         if (_specs.ContainsKey(item.Info.Name)) throw Faults.Raise(Make<AlreadyExists>("name", item.Info.Name), "The customization spec " + item.Info.Name + " already exists.");
         item.Info.LastUpdateTime = DateTime.UtcNow;
         _specs[item.Info.Name] = item;
         RefreshSpecs();
      }

      internal void CustomizationSpecManager_OverwriteCustomizationSpec(CustomizationSpecManager m, CustomizationSpecItem item)
      {
         Spec(item.Info.Name);
         item.Info.LastUpdateTime = DateTime.UtcNow;
         _specs[item.Info.Name] = item;
         RefreshSpecs();
      }

      internal CustomizationSpecItem CustomizationSpecManager_GetCustomizationSpec(CustomizationSpecManager m, string name)
      {
         return Spec(name);
      }

      internal void CustomizationSpecManager_DeleteCustomizationSpec(CustomizationSpecManager m, string name)
      {
         Spec(name);
         _specs.Remove(name);
         RefreshSpecs();
      }

      internal void CustomizationSpecManager_DuplicateCustomizationSpec(CustomizationSpecManager m, string name, string newName)
      {
         var item = (CustomizationSpecItem)PropertyPath.Clone(Spec(name));
         item.Info.Name = newName;
         CustomizationSpecManager_CreateCustomizationSpec(m, item);
      }

      internal void CustomizationSpecManager_RenameCustomizationSpec(CustomizationSpecManager m, string name, string newName)
      {
         var item = Spec(name);
         if (_specs.ContainsKey(newName)) throw Faults.Raise(Make<AlreadyExists>("name", newName), "The customization spec " + newName + " already exists.");
         _specs.Remove(name);
         item.Info.Name = newName;
         _specs[newName] = item;
         RefreshSpecs();
      }

      // ---- search, extensions, users ----

      /// <summary>Follows names from the root folder; a datacenter's children are its folders ("vm", "host", ...).</summary>
      internal ManagedObjectReference SearchIndex_FindByInventoryPath(SearchIndex si, string inventoryPath)
      {
         ViewBase current = _rootFolder;
         foreach (var name in (inventoryPath ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
         {
            var next = Children(current).Where(Exists).Select(Get).OfType<ManagedEntity>().FirstOrDefault(e => e.Name == name);
            if (next == null) return null;
            current = next;
         }
         return current.MoRef;
      }

      internal Extension ExtensionManager_FindExtension(ExtensionManager em, string extensionKey)
      {
         return (em.ExtensionList ?? new Extension[0]).FirstOrDefault(e => Equals(Val(e, "key"), extensionKey));
      }

      internal UserSearchResult[] UserDirectory_RetrieveUserGroups(UserDirectory ud, string domain, string searchStr, string belongsToGroup, string belongsToUser, bool exactMatch, bool findUsers, bool findGroups)
      {
         if (HostAgent) return HostAccountsFound(searchStr, belongsToGroup, belongsToUser, exactMatch, findUsers, findGroups);
         var result = new List<UserSearchResult>();
         if (findUsers)
         {
            // domain, belongsToGroup and belongsToUser are ignored on this branch, and
            // Administrators is the only group there is. The real user directory searches the
            // accounts of the named domain and narrows the results by group membership.
            foreach (var user in _users.Keys.Where(u => string.IsNullOrEmpty(searchStr) || (exactMatch ? u.Equals(searchStr, StringComparison.OrdinalIgnoreCase) : u.IndexOf(searchStr, StringComparison.OrdinalIgnoreCase) >= 0)))
            {
               result.Add(new UserSearchResult { Principal = user, FullName = user, Group = false });
            }
         }
         if (findGroups && (string.IsNullOrEmpty(searchStr) || "Administrators".IndexOf(searchStr, StringComparison.OrdinalIgnoreCase) >= 0))
         {
            result.Add(new UserSearchResult { Principal = "Administrators", FullName = "Administrators", Group = true });
         }
         return result.ToArray();
      }

      /// <summary>A running, cancelable task ends at once in error (RequestCanceled); its method is not run.</summary>
      internal void Task_CancelTask(Task task)
      {
         if (task.Info.State != TaskInfoState.running) throw Faults.Raise(new InvalidState(), "The task has already completed and cannot be cancelled.");
         if (!task.Info.Cancelable) throw Faults.Raise(new NotSupported(), "The task cannot be cancelled.");
         task.Info.State = TaskInfoState.error;
         task.Info.Error = new LocalizedMethodFault { Fault = new RequestCanceled(), LocalizedMessage = "The task was canceled by a user." };
         task.Info.Cancelled = true;
         task.Info.CompleteTime = DateTime.UtcNow;
         AddEvent("Task " + task.Info.Name.Replace("_Task", "") + " on " + task.Info.EntityName + " failed: " + task.Info.Error.LocalizedMessage, task.Info.Entity, "error");
      }

      // ---- storage DRS ----

      internal StoragePlacementResult StorageResourceManager_RecommendDatastores(StorageResourceManager srm, StoragePlacementSpec spec)
      {
         var pod = Val(spec, "podSelectionSpec.storagePod") as ManagedObjectReference ?? ((Val(spec, "podSelectionSpec.initialVmConfig") as VmPodConfigForPlacement[]) ?? new VmPodConfigForPlacement[0]).Select(c => c.StoragePod).FirstOrDefault(r => r != null);
         var stores = pod != null ? (Get<StoragePod>(pod).ChildEntity ?? new ManagedObjectReference[0]).Select(r => Get<Datastore>(r)) : All<Datastore>();
         // The choice rests only on free space: the datastore with the most free space wins, and
         // exactly one recommendation comes back. Real Storage DRS also weighs space thresholds,
         // I/O load and affinity rules, and it can return several recommendations.
         var best = stores.OrderByDescending(d => Convert.ToInt64(Val(d.Summary, "freeSpace") ?? 0L)).FirstOrDefault();
         if (best == null) throw Faults.Raise(new NotFound(), "No datastore can take the placement.");
         var key = (_nextKey++).ToString();
         var rec = Make<ClusterRecommendation>("key", key, "type", "V1", "time", DateTime.UtcNow, "rating", 5, "reason", "storagePlacement", "target", pod,
            "action", new[] { Make<StorageMigrationAction>("target", best.MoRef, "destination", best.MoRef, "type", "StoragePlacementV1") });
         _recommendations[key] = Tuple.Create(spec, best);
         return Make<StoragePlacementResult>("recommendations", new[] { rec });
      }

      private readonly Dictionary<string, Tuple<StoragePlacementSpec, Datastore>> _recommendations = new Dictionary<string, Tuple<StoragePlacementSpec, Datastore>>();

      internal ApplyStorageRecommendationResult StorageResourceManager_ApplyStorageDrsRecommendation(StorageResourceManager srm, string[] key)
      {
         var result = new ApplyStorageRecommendationResult();
         foreach (var k in key ?? new string[0])
         {
            Tuple<StoragePlacementSpec, Datastore> rec;
            if (!_recommendations.TryGetValue(k, out rec)) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "key"), "No recommendation " + k + ".");
            _recommendations.Remove(k);
            var spec = rec.Item1;
            var type = Convert.ToString(Val(spec, "type"));
            var ds = rec.Item2;
            if (type == "create")
            {
               var config = (VirtualMachineConfigSpec)Val(spec, "configSpec");
               Set(config, "files.vmPathName", "[" + ds.Name + "]");
               foreach (var change in (VirtualDeviceConfigSpec[])Val(config, "deviceChange") ?? new VirtualDeviceConfigSpec[0])
               {
                  if (Val(change, "device") is VirtualDisk) Set(change, "device.backing.fileName", "[" + ds.Name + "]");
               }
               var folder = (ManagedObjectReference)Val(spec, "folder");
               var pool = (ManagedObjectReference)Val(spec, "resourcePool");
               var vm = NewVm(folder == null ? null : Get<Folder>(folder), config, Get<ResourcePool>(pool), (ManagedObjectReference)Val(spec, "host"));
               Set(result, "vm", vm.MoRef);
            }
            else if (type == "relocate" || type == "clone")
            {
               var vm = Get<VirtualMachine>((ManagedObjectReference)Val(spec, "vm"));
               var relocate = (VirtualMachineRelocateSpec)Val(spec, "relocateSpec") ?? new VirtualMachineRelocateSpec();
               Set(relocate, "datastore", ds.MoRef);
               // A clone goes on the datastore picked too.
               if (type == "clone") Set(spec, "cloneSpec.location.datastore", ds.MoRef);
               if (type == "clone") Set(result, "vm", VirtualMachine_CloneVM(vm, (ManagedObjectReference)Val(spec, "folder"), (string)Val(spec, "cloneName"), (VirtualMachineCloneSpec)Val(spec, "cloneSpec")));
               else VirtualMachine_RelocateVM(vm, relocate, null);
               Set(result, "vm", Val(result, "vm") ?? vm.MoRef);
            }
            else if (type == "reconfigure")
            {
               // The new disks of an existing VM go on the datastore picked.
               var config = (VirtualMachineConfigSpec)Val(spec, "configSpec");
               foreach (var change in (VirtualDeviceConfigSpec[])Val(config, "deviceChange") ?? new VirtualDeviceConfigSpec[0])
               {
                  if (Val(change, "device") is VirtualDisk && Convert.ToString(Val(change, "fileOperation")) == "create") Set(change, "device.backing.fileName", "[" + ds.Name + "]");
               }
               var vm = Get<VirtualMachine>((ManagedObjectReference)Val(spec, "vm"));
               VirtualMachine_ReconfigVM(vm, config);
               Set(result, "vm", vm.MoRef);
            }
         }
         return result;
      }

      internal void StorageResourceManager_ConfigureDatastoreIORM(StorageResourceManager srm, ManagedObjectReference datastore, StorageIORMConfigSpec spec)
      {
         var ds = Get<Datastore>(datastore);
         if (ds.IormConfiguration == null) ds.IormConfiguration = new StorageIORMInfo();
         CopyByName(spec, ds.IormConfiguration);
      }

      internal void StorageResourceManager_ConfigureStorageDrsForPod(StorageResourceManager srm, ManagedObjectReference pod, StorageDrsConfigSpec spec, bool modify)
      {
         var p = Get<StoragePod>(pod);
         var podConfig = (StorageDrsPodConfigSpec)Val(spec, "podConfigSpec");
         if (podConfig == null) return;
         var target = (StorageDrsPodConfigInfo)Val(p, "podStorageDrsEntry.storageDrsConfig.podConfig");
         if (target == null) { Set(p, "podStorageDrsEntry.storageDrsConfig.podConfig.enabled", false); target = (StorageDrsPodConfigInfo)Val(p, "podStorageDrsEntry.storageDrsConfig.podConfig"); }
         CopyByName(podConfig, target);
         // Options: add and edit set the option of that key, remove drops it.
         var options = (target.Option ?? new OptionValue[0]).ToList();
         foreach (var o in podConfig.Option ?? new StorageDrsOptionSpec[0])
         {
            var key = o.Option != null ? o.Option.Key : Convert.ToString(o.RemoveKey);
            var at = options.FindIndex(x => x.Key == key);
            if (o.Operation == ArrayUpdateOperation.remove)
            {
               if (at < 0) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "removeKey"), "No option " + key + ".");
               options.RemoveAt(at);
            }
            else if (o.Option != null)
            {
               if (at >= 0) options[at] = o.Option; else options.Add(o.Option);
            }
         }
         target.Option = options.ToArray();
      }

      // ---- host profiles and compliance ----

      internal ManagedObjectReference HostProfileManager_CreateProfile(HostProfileManager hpm, ProfileCreateSpec createSpec)
      {
         var name = (string)Val(createSpec, "name");
         if (All<HostProfile>().Any(p => p.Name == name)) throw Faults.Raise(Make<DuplicateName>("name", name), "The profile " + name + " already exists.");
         if (Val(createSpec, "validatorHost") is ManagedObjectReference validator) Get<HostSystem>(validator);
         var profile = Add(new HostProfile { Name = name, Entity = new ManagedObjectReference[0], Config = Make<ProfileConfigInfo>("name", name, "annotation", Val(createSpec, "annotation"), "enabled", true) }, "hostprofile");
         profile.ReferenceHost = Val(createSpec, "host") as ManagedObjectReference;
         KeepProfileSettings(profile, profile.ReferenceHost, Val(createSpec, "profileConfigString") as string);
         hpm.Profile = With(hpm.Profile, profile.MoRef);
         return profile.MoRef;
      }

      internal void HostProfile_UpdateReferenceHost(HostProfile profile, ManagedObjectReference host)
      {
         if (host != null) Get<HostSystem>(host);
         profile.ReferenceHost = host;
      }

      internal void HostProfile_UpdateHostProfile(HostProfile profile, HostProfileConfigSpec config)
      {
         var name = Val(config, "name") as string;
         if (name != null && name != profile.Name && All<HostProfile>().Any(p => p.Name == name)) throw Faults.Raise(Make<DuplicateName>("name", name), "The profile " + name + " already exists.");
         if (name != null) { profile.Name = name; Set(profile.Config, "name", name); }
         var annotation = Val(config, "annotation") as string;
         if (annotation != null) Set(profile.Config, "annotation", annotation);
      }

      internal void HostProfile_AssociateProfile(HostProfile profile, ManagedObjectReference[] entity)
      {
         foreach (var e in entity ?? new ManagedObjectReference[0]) { Get(e); profile.Entity = With(profile.Entity, e); }
      }

      internal void HostProfile_DissociateProfile(HostProfile profile, ManagedObjectReference[] entity)
      {
         foreach (var e in entity ?? profile.Entity ?? new ManagedObjectReference[0]) profile.Entity = Without(profile.Entity, e);
      }

      internal void HostProfile_DestroyProfile(HostProfile profile)
      {
         var hpm = Mgr<HostProfileManager>();
         hpm.Profile = Without(hpm.Profile, profile.MoRef);
         Remove(profile.MoRef);
      }

      internal ComplianceResult[] ProfileComplianceManager_QueryComplianceStatus(ProfileComplianceManager pcm, ManagedObjectReference[] profile, ManagedObjectReference[] entity)
      {
         // Each call runs a fresh compliance check. The real query returns the status recorded by
         // the last check and does not check again.
         return ProfileComplianceManager_CheckCompliance(pcm, profile, entity);
      }
   }
}
