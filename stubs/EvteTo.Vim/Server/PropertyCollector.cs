// Stand-in for the Vim server (in-process): the property collector (object specs, traversal specs, property specs, paging, update filters), written from the callers in this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      private readonly Dictionary<string, Queue<ObjectContent>> _pages = new Dictionary<string, Queue<ObjectContent>>();
      private readonly Dictionary<ManagedObjectReference, FilterState> _filters = new Dictionary<ManagedObjectReference, FilterState>();
      private int _version;

      /// <summary>A property filter: its spec and what was last reported for each object.</summary>
      private sealed class FilterState
      {
         public string Session;
         public PropertyFilterSpec Spec;
         public Dictionary<ManagedObjectReference, Dictionary<string, object>> Reported = new Dictionary<ManagedObjectReference, Dictionary<string, object>>();
      }

      /// <summary>Reads the given paths (all properties when null) of one object.</summary>
      internal ObjectContent RetrieveOne(string sessionKey, ManagedObjectReference moRef, string[] paths)
      {
         lock (_lock)
         {
            var obj = Get(moRef);
            CheckRead(sessionKey, obj);
            PrepareRead(obj, sessionKey);
            return Content(obj, paths == null ? null : new HashSet<string>(paths, StringComparer.OrdinalIgnoreCase), true);
         }
      }

      private ObjectContent Content(ViewBase obj, HashSet<string> paths, bool clone)
      {
         var props = new List<DynamicProperty>();
         IEnumerable<string> names = paths ?? PropertyPath.ViewProperties(obj.GetType()).Select(p => p.Name.Substring(0, 1).ToLowerInvariant() + p.Name.Substring(1));
         foreach (var path in names)
         {
            var value = PropertyPath.GetValue(obj, path);
            if (value != null) props.Add(new DynamicProperty { Name = path, Val = clone ? PropertyPath.Clone(value) : value });
         }
         return new ObjectContent { Obj = obj.MoRef, PropSet = props.ToArray() };
      }

      /// <summary>The objects a filter spec selects: object specs and what their traversal specs reach.</summary>
      private List<ViewBase> SelectObjects(PropertyFilterSpec spec)
      {
         var named = new Dictionary<string, TraversalSpec>(StringComparer.OrdinalIgnoreCase);
         foreach (var os in spec.ObjectSet ?? new ObjectSpec[0]) CollectNamed(os.SelectSet, named);
         var result = new List<ViewBase>();
         var seen = new HashSet<ManagedObjectReference>();
         var walked = new HashSet<string>();
         foreach (var os in spec.ObjectSet ?? new ObjectSpec[0])
         {
            var obj = Get(os.Obj);
            if (!(os.Skip == true) && seen.Add(obj.MoRef)) result.Add(obj);
            Traverse(obj, os.SelectSet, named, result, seen, walked);
         }
         return result;
      }

      private static void CollectNamed(SelectionSpec[] set, Dictionary<string, TraversalSpec> named)
      {
         if (set == null) return;
         foreach (var sel in set)
         {
            var ts = sel as TraversalSpec;
            if (ts == null || (ts.Name != null && named.ContainsKey(ts.Name))) continue;
            if (ts.Name != null) named[ts.Name] = ts;
            CollectNamed(ts.SelectSet, named);
         }
      }

      private void Traverse(ViewBase obj, SelectionSpec[] set, Dictionary<string, TraversalSpec> named, List<ViewBase> result, HashSet<ManagedObjectReference> seen, HashSet<string> walked)
      {
         if (set == null) return;
         foreach (var sel in set)
         {
            var ts = sel as TraversalSpec;
            if (ts == null && (sel == null || sel.Name == null || !named.TryGetValue(sel.Name, out ts))) continue;
            if (!IsA(obj, ts.Type)) continue;
            if (!walked.Add(obj.MoRef + "|" + (ts.Name ?? ts.Type + "." + ts.Path))) continue;
            foreach (var target in Refs(PropertyPath.GetValue(obj, ts.Path)))
            {
               ViewBase next;
               if (!_objects.TryGetValue(target, out next)) continue;
               if (!(ts.Skip == true) && seen.Add(next.MoRef)) result.Add(next);
               Traverse(next, ts.SelectSet, named, result, seen, walked);
            }
         }
      }

      private static IEnumerable<ManagedObjectReference> Refs(object value)
      {
         if (value is ManagedObjectReference) { yield return (ManagedObjectReference)value; yield break; }
         var list = value as IEnumerable;
         if (list == null || value is string) yield break;
         foreach (var item in list)
         {
            if (item is ManagedObjectReference) yield return (ManagedObjectReference)item;
         }
      }

      /// <summary>The contents a filter spec gives: each selected object with the paths its type's property specs ask for.</summary>
      private List<ObjectContent> Evaluate(PropertyFilterSpec spec, string sessionKey, bool clone)
      {
         var result = new List<ObjectContent>();
         foreach (var obj in SelectObjects(spec))
         {
            HashSet<string> paths = null;
            bool all = false, matched = false;
            foreach (var ps in spec.PropSet ?? new PropertySpec[0])
            {
               if (!IsA(obj, ps.Type)) continue;
               matched = true;
               if (ps.All == true) all = true;
               if (paths == null) paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
               foreach (var p in ps.PathSet ?? new string[0]) paths.Add(p);
            }
            if (!matched) continue;
            PrepareRead(obj, sessionKey);
            result.Add(Content(obj, all ? null : paths, clone));
         }
         return result;
      }

      internal ObjectContent[] PropertyCollector_RetrieveProperties(PropertyCollector pc, PropertyFilterSpec[] specSet)
      {
         var result = new List<ObjectContent>();
         foreach (var spec in specSet ?? new PropertyFilterSpec[0]) result.AddRange(Evaluate(spec, _callerKey, false));
         return result.ToArray();
      }

      internal RetrieveResult PropertyCollector_RetrievePropertiesEx(PropertyCollector pc, PropertyFilterSpec[] specSet, RetrieveOptions options)
      {
         var all = new Queue<ObjectContent>(PropertyCollector_RetrieveProperties(pc, specSet));
         if (all.Count == 0) return null;
         int? max = options == null ? null : (int?)options.MaxObjects;
         return NextPage(all, max);
      }

      private RetrieveResult NextPage(Queue<ObjectContent> all, int? max)
      {
         var page = new List<ObjectContent>();
         while (all.Count > 0 && (max == null || max <= 0 || page.Count < max)) page.Add(all.Dequeue());
         var result = new RetrieveResult { Objects = page.ToArray() };
         if (all.Count > 0)
         {
            var token = Guid.NewGuid().ToString();
            _pages[token] = all;
            _pageSizes[token] = max;
            result.Token = token;
         }
         return result;
      }

      private readonly Dictionary<string, int?> _pageSizes = new Dictionary<string, int?>();

      internal RetrieveResult PropertyCollector_ContinueRetrievePropertiesEx(PropertyCollector pc, string token)
      {
         Queue<ObjectContent> rest;
         if (token == null || !_pages.TryGetValue(token, out rest))
         {
            throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "token"), "Invalid token: " + token);
         }
         _pages.Remove(token);
         var max = _pageSizes[token];
         _pageSizes.Remove(token);
         return NextPage(rest, max);
      }


      internal ManagedObjectReference PropertyCollector_CreateFilter(PropertyCollector pc, PropertyFilterSpec spec, bool partialUpdates)
      {
         var filter = Add(new PropertyFilter { Spec = spec, PartialUpdates = partialUpdates }, "session[" + _callerKey + "]");
         _filters[filter.MoRef] = new FilterState { Session = _callerKey, Spec = spec };
         pc.Filter = _filters.Keys.ToArray();
         return filter.MoRef;
      }

      internal void PropertyFilter_DestroyPropertyFilter(PropertyFilter filter)
      {
         _filters.Remove(filter.MoRef);
         Remove(filter.MoRef);
      }


      /// <summary>Changes since the last call on the caller's filters; waits a short while when there are none.</summary>
      internal UpdateSet PropertyCollector_WaitForUpdates(PropertyCollector pc, string version)
      {
         // vSphere's WaitForUpdates blocks until a filter of the session has a change, but this
         // stub stops waiting after about one second. It then returns an UpdateSet with a null
         // FilterSet and the current version, so callers can get an empty result.
         var deadline = DateTime.UtcNow.AddSeconds(1);
         while (true)
         {
            var set = CollectUpdates(version);
            if (set.FilterSet != null || DateTime.UtcNow >= deadline || !_filters.Values.Any(f => f.Session == _callerKey)) return set;
            Monitor.Wait(_lock, 100);
         }
      }

      private UpdateSet CollectUpdates(string version)
      {
         var filterUpdates = new List<PropertyFilterUpdate>();
         foreach (var pair in _filters.Where(f => f.Value.Session == _callerKey).ToList())
         {
            var state = pair.Value;
            if (string.IsNullOrEmpty(version)) state.Reported.Clear();
            var objectUpdates = new List<ObjectUpdate>();
            var missing = new List<MissingObject>();
            List<ObjectContent> current;
            try { current = Evaluate(state.Spec, _callerKey, false); }
            catch (VimException)
            {
               // Objects of the filter are gone: report them missing once.
               current = new List<ObjectContent>();
               foreach (var os in state.Spec.ObjectSet ?? new ObjectSpec[0])
               {
                  if (!Exists(os.Obj) && state.Reported.Remove(os.Obj)) missing.Add(new MissingObject { Obj = os.Obj });
               }
            }
            foreach (var oc in current)
            {
               Dictionary<string, object> last;
               var isNew = !state.Reported.TryGetValue(oc.Obj, out last);
               if (isNew) last = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
               var changes = new List<PropertyChange>();
               foreach (var dp in oc.PropSet)
               {
                  object old;
                  if (!isNew && last.TryGetValue(dp.Name, out old) && Same(old, dp.Val)) continue;
                  changes.Add(new PropertyChange { Name = dp.Name, Val = PropertyPath.Clone(dp.Val) });
                  last[dp.Name] = PropertyPath.Clone(dp.Val);
               }
               state.Reported[oc.Obj] = last;
               if (isNew || changes.Count > 0) objectUpdates.Add(new ObjectUpdate { Obj = oc.Obj, ChangeSet = changes.ToArray() });
            }
            if (objectUpdates.Count > 0 || missing.Count > 0)
            {
               var fu = new PropertyFilterUpdate { ObjectSet = objectUpdates.Count > 0 ? objectUpdates.ToArray() : null, MissingSet = missing.Count > 0 ? missing.ToArray() : null };
               PropertyPath.SetValue(fu, "filter", pair.Key);
               filterUpdates.Add(fu);
            }
         }
         if (filterUpdates.Count > 0) _version++;
         return new UpdateSet { Version = _version.ToString(), FilterSet = filterUpdates.Count > 0 ? filterUpdates.ToArray() : null };
      }

      /// <summary>Structural equality of two data values.</summary>
      private static bool Same(object a, object b)
      {
         if (a == null || b == null) return a == null && b == null;
         if (a.GetType() != b.GetType()) return false;
         if (a is string || a.GetType().IsPrimitive || a.GetType().IsEnum || a is DateTime || a is decimal) return a.Equals(b);
         if (a is ManagedObjectReference) return a.Equals(b);
         if (a is Array)
         {
            var x = (Array)a; var y = (Array)b;
            if (x.Length != y.Length) return false;
            for (int i = 0; i < x.Length; i++) if (!Same(x.GetValue(i), y.GetValue(i))) return false;
            return true;
         }
         foreach (var p in a.GetType().GetProperties())
         {
            if (p.GetIndexParameters().Length == 0 && !Same(p.GetValue(a), p.GetValue(b))) return false;
         }
         return true;
      }

      // ---- entity search and container views ----

      /// <summary>The entities below an object in the inventory tree (the object itself excluded).</summary>
      internal List<ViewBase> Descendants(ViewBase root)
      {
         var result = new List<ViewBase>();
         var seen = new HashSet<ManagedObjectReference> { root.MoRef };
         var queue = new Queue<ViewBase>();
         queue.Enqueue(root);
         while (queue.Count > 0)
         {
            foreach (var child in Children(queue.Dequeue()))
            {
               ViewBase obj;
               if (child == null || !seen.Add(child) || !_objects.TryGetValue(child, out obj)) continue;
               result.Add(obj);
               queue.Enqueue(obj);
            }
         }
         return result;
      }

      /// <summary>The direct children of an entity in the inventory tree.</summary>
      internal IEnumerable<ManagedObjectReference> Children(ViewBase obj)
      {
         var folder = obj as Folder;
         if (folder != null) return folder.ChildEntity ?? new ManagedObjectReference[0];
         var dc = obj as Datacenter;
         if (dc != null) return new[] { dc.VmFolder, dc.HostFolder, dc.DatastoreFolder, dc.NetworkFolder };
         var cr = obj as ComputeResource;
         if (cr != null) return (cr.Host ?? new ManagedObjectReference[0]).Concat(new[] { cr.ResourcePool });
         var rp = obj as ResourcePool;
         if (rp != null) return (rp.ChildResourcePool ?? new ManagedObjectReference[0]).Concat(rp.Vm ?? new ManagedObjectReference[0]);
         var host = obj as HostSystem;
         if (host != null) return host.Vm ?? new ManagedObjectReference[0];
         return new ManagedObjectReference[0];
      }

      internal List<ManagedObjectReference> FindEntities(string sessionKey, Type viewType, ManagedObjectReference begin, NameValueCollection filter)
      {
         lock (_lock)
         {
            CheckSession(sessionKey);
            var result = new List<ManagedObjectReference>();
            foreach (var obj in Descendants(Get(begin)))
            {
               if (!viewType.IsInstanceOfType(obj)) continue;
               bool match = true;
               if (filter != null)
               {
                  foreach (string key in filter.Keys)
                  {
                     // A reference matches by its value; an array property matches when one of its items does.
                     var value = PropertyPath.GetValue(obj, key);
                     var items = value is System.Collections.IEnumerable && !(value is string) ? ((System.Collections.IEnumerable)value).Cast<object>() : new[] { value };
                     if (value == null || !items.Any(v => v != null && Regex.IsMatch(v is ManagedObjectReference ? ((ManagedObjectReference)v).Value : v.ToString(), filter[key], RegexOptions.IgnoreCase))) { match = false; break; }
                  }
               }
               if (match) result.Add(obj.MoRef);
            }
            return result;
         }
      }

      internal ManagedObjectReference CreateContainerView(ManagedObjectReference container, string[] types, bool recursive)
      {
         var root = Get(container);
         // The member list is fixed here. vSphere keeps a container view's View property current
         // as objects enter or leave the container; this stub never updates View after creation,
         // so VMs created or removed later do not show up in it.
         var items = recursive ? Descendants(root) : Children(root).Where(Exists).Select(Get).ToList();
         var view = Add(new ContainerView
         {
            Container = container, Type = types, Recursive = recursive,
            View = items.Where(o => types == null || types.Length == 0 || types.Any(t => IsA(o, t))).Select(o => o.MoRef).ToArray()
         }, "session[" + _callerKey + "]");
         return view.MoRef;
      }


      internal void ContainerView_DestroyView(ContainerView view)
      {
         Remove(view.MoRef);
      }

      /// <summary>Runs an action with the server lock held and the caller's session checked.</summary>
      internal T Call<T>(string sessionKey, Func<VimServer, T> action)
      {
         lock (_lock)
         {
            _caller = CheckSession(sessionKey);
            _callerKey = sessionKey;
            var result = action(this);
            Monitor.PulseAll(_lock);
            return result;
         }
      }
   }
}
