// Stand-in for the Vim server (in-process): folders, datacenters, clusters, resource pools, renames, moves and destroys, written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      internal static object Val(object obj, string path) { return PropertyPath.GetValue(obj, path); }

      internal static void Set(object obj, string path, object value) { PropertyPath.SetValue(obj, path, value); }

      internal static ManagedObjectReference[] With(ManagedObjectReference[] list, ManagedObjectReference item)
      {
         list = list ?? new ManagedObjectReference[0];
         return list.Contains(item) ? list : list.Concat(new[] { item }).ToArray();
      }

      internal static ManagedObjectReference[] Without(ManagedObjectReference[] list, ManagedObjectReference item)
      {
         return list == null ? null : list.Where(r => !r.Equals(item)).ToArray();
      }

      private IEnumerable<ManagedEntity> ChildEntities(Folder folder)
      {
         return (folder.ChildEntity ?? new ManagedObjectReference[0]).Where(Exists).Select(r => (ManagedEntity)Get(r));
      }

      private void CheckNewName(Folder folder, string name, ManagedObjectReference self = null)
      {
         if (string.IsNullOrEmpty(name)) throw Faults.Raise(Faults.With(new InvalidName(), "name", name), "The name is empty.");
         var twin = ChildEntities(folder).FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase) && !e.MoRef.Equals(self));
         if (twin != null) throw Faults.Raise(Make<DuplicateName>("name", name, "object", twin.MoRef), "The name '" + name + "' already exists.");
      }

      private static VimException DirectHostFault() { return Faults.Raise(new NotSupported(), "A host reached directly has one datacenter and no folders or clusters of its own."); }

      private void CheckChildType(Folder folder, string type)
      {
         if (folder.ChildType == null || !folder.ChildType.Contains(type))
         {
            throw Faults.Raise(new NotSupported(), "The folder " + folder.Name + " cannot contain a " + type + ".");
         }
      }

      /// <summary>A datacenter's own folders (vm, host, datastore, network) are neither moved nor removed.</summary>
      private void CheckNotDatacenterFolder(ManagedEntity entity)
      {
         if (entity is Folder && entity.Parent != null && Exists(entity.Parent) && Get(entity.Parent) is Datacenter) throw Faults.Raise(new NotSupported(), "The folder " + entity.Name + " of a datacenter cannot be moved or removed.");
      }

      /// <summary>Puts an entity into a folder (or other parent), taking it out of its old parent.</summary>
      internal void Attach(ManagedEntity entity, ViewBase parent)
      {
         Detach(entity);
         entity.Parent = parent.MoRef;
         var folder = parent as Folder;
         if (folder != null) folder.ChildEntity = With(folder.ChildEntity, entity.MoRef);
      }

      internal void Detach(ManagedEntity entity)
      {
         if (entity.Parent == null || !Exists(entity.Parent)) return;
         var folder = Get(entity.Parent) as Folder;
         if (folder != null) folder.ChildEntity = Without(folder.ChildEntity, entity.MoRef);
      }

      /// <summary>The datacenter an entity sits in, or null.</summary>
      internal Datacenter DatacenterOf(ViewBase obj)
      {
         while (obj != null)
         {
            if (obj is Datacenter) return (Datacenter)obj;
            var parent = obj is ManagedEntity ? ((ManagedEntity)obj).Parent : null;
            if (obj is VirtualMachine && parent == null) parent = ((VirtualMachine)obj).ResourcePool;
            obj = parent != null && Exists(parent) ? Get(parent) : null;
         }
         return null;
      }

      private Folder NewFolder(string name, ViewBase parent, string prefix, params string[] childType)
      {
         var folder = Add(new Folder { Name = name, ChildType = childType, ChildEntity = new ManagedObjectReference[0], OverallStatus = ManagedEntityStatus.green }, prefix);
         if (parent is Folder) Attach(folder, parent); else folder.Parent = parent.MoRef;
         return folder;
      }

      internal ManagedObjectReference Folder_CreateFolder(Folder folder, string name)
      {
         if (HostAgent) throw DirectHostFault();
         CheckNewName(folder, name);
         return NewFolder(name, folder, "group-" + folder.MoRef.Value.Split('-')[1].Substring(0, 1), folder.ChildType).MoRef;
      }

      internal ManagedObjectReference Folder_CreateDatacenter(Folder folder, string name)
      {
         if (HostAgent && All<Datacenter>().Any()) throw DirectHostFault();
         CheckChildType(folder, "Datacenter");
         CheckNewName(folder, name);
         var dc = Add(new Datacenter { Name = name, Datastore = new ManagedObjectReference[0], Network = new ManagedObjectReference[0], OverallStatus = ManagedEntityStatus.green }, "datacenter");
         Attach(dc, folder);
         dc.VmFolder = NewFolder("vm", dc, "group-v", "Folder", "VirtualMachine", "VirtualApp").MoRef;
         dc.HostFolder = NewFolder("host", dc, "group-h", "Folder", "ComputeResource").MoRef;
         dc.DatastoreFolder = NewFolder("datastore", dc, "group-s", "Folder", "Datastore", "StoragePod").MoRef;
         dc.NetworkFolder = NewFolder("network", dc, "group-n", "Folder", "Network", "DistributedVirtualSwitch").MoRef;
         return dc.MoRef;
      }


      /// <summary>A datastore cluster with storage DRS off (manual behavior) and the default balance thresholds.</summary>
      internal ManagedObjectReference Folder_CreateStoragePod(Folder folder, string name)
      {
         if (HostAgent) throw DirectHostFault();
         CheckChildType(folder, "StoragePod");
         CheckNewName(folder, name);
         var pod = Add(new StoragePod { Name = name, ChildType = new[] { "Datastore" }, ChildEntity = new ManagedObjectReference[0], OverallStatus = ManagedEntityStatus.green }, "group-p");
         Attach(pod, folder);
         pod.Summary = Make<StoragePodSummary>("name", name, "capacity", 0L, "freeSpace", 0L);
         pod.PodStorageDrsEntry = Make<PodStorageDrsEntry>("storageDrsConfig.podConfig", Make<StorageDrsPodConfigInfo>("enabled", false, "defaultVmBehavior", "manual", "defaultIntraVmAffinity", true,
            "ioLoadBalanceEnabled", true, "ioLoadBalanceConfig", Make<StorageDrsIoLoadBalanceConfig>("ioLatencyThreshold", 15), "spaceLoadBalanceConfig", Make<StorageDrsSpaceLoadBalanceConfig>("spaceUtilizationThreshold", 80), "option", new OptionValue[0]));
         return pod.MoRef;
      }

      /// <summary>A compute resource (cluster or standalone) with its root resource pool and environment browser.</summary>
      private T NewComputeResource<T>(T cr, Folder folder, string name, string prefix) where T : ComputeResource
      {
         cr.Name = name;
         cr.OverallStatus = ManagedEntityStatus.green;
         cr.Host = new ManagedObjectReference[0];
         cr.Datastore = new ManagedObjectReference[0];
         cr.Network = new ManagedObjectReference[0];
         cr.ConfigurationEx = new ComputeResourceConfigInfo { VmSwapPlacement = "vmDirectory" };
         Add(cr, prefix);
         Attach(cr, folder);
         var pool = Add(new ResourcePool { Name = "Resources", Owner = cr.MoRef, Parent = cr.MoRef, ChildResourcePool = new ManagedObjectReference[0], Vm = new ManagedObjectReference[0], Config = DefaultResourceConfig() }, "resgroup");
         cr.ResourcePool = pool.MoRef;
         // Its datastore browser looks into the compute resource's datastores.
         var browser = Add(new HostDatastoreBrowser { Datastore = cr.Datastore }, "datastoreBrowser");
         cr.EnvironmentBrowser = Add(new EnvironmentBrowser { DatastoreBrowser = browser.MoRef }, "envbrowser").MoRef;
         cr.Summary = Make<ComputeResourceSummary>("overallStatus", ManagedEntityStatus.green);
         return cr;
      }

      internal ResourceConfigSpec DefaultResourceConfig()
      {
         var config = new ResourceConfigSpec();
         foreach (var kind in new[] { "cpuAllocation", "memoryAllocation" })
         {
            Set(config, kind + ".reservation", 0L);
            Set(config, kind + ".expandableReservation", true);
            Set(config, kind + ".limit", -1L);
            Set(config, kind + ".shares.level", SharesLevel.normal);
            Set(config, kind + ".shares.shares", kind == "cpuAllocation" ? 4000 : 163840);
         }
         return config;
      }

      internal ManagedObjectReference Folder_CreateCluster(Folder folder, string name, ClusterConfigSpec spec)
      {
         if (HostAgent) throw DirectHostFault();
         CheckChildType(folder, "ComputeResource");
         CheckNewName(folder, name);
         var cluster = NewComputeResource(Make<ClusterComputeResource>("configuration", new ClusterConfigInfo(), "recommendation", new ClusterRecommendation[0]), folder, name, "domain-c");
         cluster.ConfigurationEx = new ClusterConfigInfoEx();
         DefaultClusterConfig(cluster);
         ApplyClusterSpec(cluster, spec);
         return cluster.MoRef;
      }

      internal ManagedObjectReference Folder_CreateClusterEx(Folder folder, string name, ClusterConfigSpecEx spec)
      {
         if (HostAgent) throw DirectHostFault();
         CheckChildType(folder, "ComputeResource");
         CheckNewName(folder, name);
         var cluster = NewComputeResource(Make<ClusterComputeResource>("configuration", new ClusterConfigInfo(), "recommendation", new ClusterRecommendation[0]), folder, name, "domain-c");
         cluster.ConfigurationEx = new ClusterConfigInfoEx();
         DefaultClusterConfig(cluster);
         ApplyClusterSpec(cluster, spec);
         return cluster.MoRef;
      }

      /// <summary>A new cluster's configuration: HA and DRS off, swap files with the VMs.</summary>
      private static void DefaultClusterConfig(ClusterComputeResource cluster)
      {
         foreach (var config in new object[] { cluster.Configuration, cluster.ConfigurationEx })
         {
            Set(config, "dasConfig.enabled", false);
            Set(config, "dasConfig.admissionControlEnabled", true);
            Set(config, "dasConfig.failoverLevel", 1);
            Set(config, "dasConfig.defaultVmSettings.restartPriority", "medium");
            Set(config, "dasConfig.defaultVmSettings.isolationResponse", "none");
            Set(config, "drsConfig.enabled", false);
            Set(config, "drsConfig.defaultVmBehavior", DrsBehavior.fullyAutomated);
            Set(config, "drsConfig.vmotionRate", 3);
            Set(config, "rule", new ClusterRuleInfo[0]);
         }
         Set(cluster.ConfigurationEx, "vmSwapPlacement", "vmDirectory");
         Set(cluster.ConfigurationEx, "group", new ClusterGroupInfo[0]);
      }

      /// <summary>Copies the parts of a cluster spec that it sets into the cluster's configuration.</summary>
      private void ApplyClusterSpec(ClusterComputeResource cluster, object spec)
      {
         if (spec == null) return;
         foreach (var part in new[] { "dasConfig", "drsConfig", "dpmConfig", "vmSwapPlacement" })
         {
            var value = Val(spec, part);
            if (value == null) continue;
            var current = Val(cluster.ConfigurationEx, part);
            MergeOptions(current, value);
            Set(cluster.ConfigurationEx, part, current == null ? value : Merge(current, value));
            if (part != "dpmConfig" && part != "vmSwapPlacement") Set(cluster.Configuration, part, Val(cluster.ConfigurationEx, part));
         }
         foreach (var part in new[] { "rulesSpec:rule", "groupSpec:group", "dasVmConfigSpec:dasVmConfig", "drsVmConfigSpec:drsVmConfig" })
         {
            var names = part.Split(':');
            var changes = Val(spec, names[0]) as Array;
            if (changes == null) continue;
            // A list the extended configuration does not hold is kept in the configuration.
            var holder = PropertyPath.Find(cluster.ConfigurationEx.GetType(), names[1]) != null ? (object)cluster.ConfigurationEx : cluster.Configuration;
            var list = ((Val(holder, names[1]) as Array) ?? Array.CreateInstance(typeof(object), 0)).Cast<object>().ToList();
            foreach (var change in changes)
            {
               var op = Convert.ToString(Val(change, "operation"));
               var info = Val(change, "info");
               var key = Val(change, "removeKey") ?? Val(info, "key");
               if (names[1] == "rule" && info != null && (op == "add") && (int)(Val(info, "key") ?? 0) == 0) Set(info, "key", list.Select(x => (int)(Val(x, "key") ?? 0)).DefaultIfEmpty(0).Max() + 1);
               // An edit changes only what it sets, in place.
               var index = op == "add" ? -1 : list.FindIndex(x => Equals(Val(x, "key") ?? Val(x, "name"), key ?? Val(info, "name")));
               if (op == "edit" && index >= 0 && info != null) info = Merge(list[index], info);
               if (op != "add") list.RemoveAll(x => Equals(Val(x, "key") ?? Val(x, "name"), key ?? Val(info, "name")));
               if (op != "remove" && info != null) list.Insert(index >= 0 ? Math.Min(index, list.Count) : list.Count, info);
            }
            var prop = PropertyPath.Find(holder.GetType(), names[1]);
            if (prop == null) continue;
            var arr = Array.CreateInstance(prop.PropertyType.GetElementType(), list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
            prop.SetValue(holder, arr);
            if (names[1] != "group") Set(cluster.Configuration, names[1], arr);
         }
         RefreshDasHostStates(cluster);
         RefreshDrsRecommendations(cluster);
      }

      /// <summary>Sets every property the change sets on the current object; returns the current object.</summary>
      internal static object Merge(object current, object change)
      {
         if (current == null || change == null || change is string || change.GetType().IsValueType || current.GetType() != change.GetType() && !current.GetType().IsInstanceOfType(change)) return change ?? current;
         foreach (var p in change.GetType().GetProperties())
         {
            if (!p.CanWrite || p.GetIndexParameters().Length > 0) continue;
            var value = p.GetValue(change);
            if (value == null) continue;
            var type = p.PropertyType;
            if (type.IsClass && type != typeof(string) && !type.IsArray && !(value is ManagedObjectReference)) value = Merge(p.GetValue(current), value);
            p.SetValue(current, value);
         }
         return current;
      }

      /// <summary>
      /// The modify flag is ignored here, so the spec is always merged into the current
      /// configuration; vSphere applies the spec incrementally only when modify is true, and when
      /// it is false it replaces the whole cluster configuration with the spec.
      /// </summary>
      internal void ClusterComputeResource_ReconfigureCluster(ClusterComputeResource cluster, ClusterConfigSpec spec, bool modify)
      {
         ApplyClusterSpec(cluster, spec);
      }

      /// <summary>
      /// The modify flag is ignored in this stub as well: clusters always get a merge through
      /// ApplyClusterSpec, and other compute resources get a copy of the spec's values by name.
      /// vSphere, given modify false, replaces the whole configuration with the spec instead of
      /// updating it incrementally.
      /// </summary>
      internal void ComputeResource_ReconfigureComputeResource(ComputeResource cr, ComputeResourceConfigSpec spec, bool modify)
      {
         if (cr is ClusterComputeResource) ApplyClusterSpec((ClusterComputeResource)cr, spec);
         else
         {
            if (cr.ConfigurationEx == null) cr.ConfigurationEx = new ComputeResourceConfigInfo();
            CopyByName(spec, cr.ConfigurationEx);
         }
      }

      internal void ClusterComputeResource_RefreshRecommendation(ClusterComputeResource cluster)
      {
         RefreshDrsRecommendations(cluster);
      }

      internal void ClusterComputeResource_ApplyRecommendation(ClusterComputeResource cluster, string key)
      {
         var rec = (cluster.Recommendation ?? new ClusterRecommendation[0]).FirstOrDefault(r => Equals(Val(r, "key"), key));
         if (rec == null) throw Faults.Raise(Faults.With(new InvalidArgument(), "invalidProperty", "key"), "No recommendation " + key + ".");
         cluster.Recommendation = cluster.Recommendation.Where(r => r != rec).ToArray();
         ApplyClusterActions(rec);
         RefreshDrsRecommendations(cluster);
      }

      internal ClusterDasAdvancedRuntimeInfo ClusterComputeResource_RetrieveDasAdvancedRuntimeInfo(ClusterComputeResource cluster)
      {
         var das = Val(cluster.ConfigurationEx, "dasConfig");
         if (das == null || !Equals(Val(das, "enabled"), true)) return null;
         return DasSlotInfo(cluster);
      }

      // ---- resource pools ----

      private void CheckNewPoolName(ResourcePool parent, string name)
      {
         if ((parent.ChildResourcePool ?? new ManagedObjectReference[0]).Select(r => (ManagedEntity)Get(r)).Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
         {
            throw Faults.Raise(Make<DuplicateName>("name", name), "The name '" + name + "' already exists.");
         }
      }

      internal ManagedObjectReference ResourcePool_CreateResourcePool(ResourcePool parent, string name, ResourceConfigSpec spec)
      {
         CheckNewPoolName(parent, name);
         var pool = Add(new ResourcePool { Name = name, Parent = parent.MoRef, Owner = parent.Owner, ChildResourcePool = new ManagedObjectReference[0], Vm = new ManagedObjectReference[0], Config = WithLevelShares(spec) ?? DefaultResourceConfig() }, "resgroup");
         parent.ChildResourcePool = With(parent.ChildResourcePool, pool.MoRef);
         return pool.MoRef;
      }

      internal ManagedObjectReference ResourcePool_CreateVApp(ResourcePool parent, string name, ResourceConfigSpec resSpec, VAppConfigSpec configSpec, ManagedObjectReference vmFolder)
      {
         // Its name is unique beside it: among the pools of its parent and the entities of its folder.
         if (vmFolder != null) CheckNewName(Get<Folder>(vmFolder), name);
         CheckNewPoolName(parent, name);
         var app = Add(new VirtualApp { Name = name, Parent = parent.MoRef, Owner = parent.Owner, ChildResourcePool = new ManagedObjectReference[0], Vm = new ManagedObjectReference[0], Config = resSpec ?? DefaultResourceConfig(), ParentFolder = vmFolder, Summary = new VirtualAppSummary() }, "resgroup-v");
         Set(app.Summary, "name", name);
         Set(app.Summary, "vAppState", "stopped");
         parent.ChildResourcePool = With(parent.ChildResourcePool, app.MoRef);
         if (vmFolder != null) ((Folder)Get(vmFolder)).ChildEntity = With(((Folder)Get(vmFolder)).ChildEntity, app.MoRef);
         return app.MoRef;
      }

      internal void ResourcePool_UpdateConfig(ResourcePool pool, string name, ResourceConfigSpec config)
      {
         if (!string.IsNullOrEmpty(name) && !string.Equals(name, pool.Name, StringComparison.OrdinalIgnoreCase))
         {
            // A new name is unique beside it, as at creation.
            if (Get(pool.Parent) is ResourcePool parent) CheckNewPoolName(parent, name);
            if (pool is VirtualApp app && app.ParentFolder != null) CheckNewName(Get<Folder>(app.ParentFolder), name);
         }
         if (!string.IsNullOrEmpty(name)) pool.Name = name;
         if (config != null) pool.Config = WithLevelShares((ResourceConfigSpec)Merge(pool.Config ?? new ResourceConfigSpec(), config));
      }

      /// <summary>
      /// Only moving a pool into itself is refused in this stub; a pool moved into one of its own
      /// descendant pools is re-parented without a check, which would leave a cycle. vSphere
      /// refuses such a move.
      /// </summary>
      internal void ResourcePool_MoveIntoResourcePool(ResourcePool pool, ManagedObjectReference[] list)
      {
         foreach (var moRef in list ?? new ManagedObjectReference[0])
         {
            var item = Get(moRef);
            var vm = item as VirtualMachine;
            if (vm != null)
            {
               if (vm.ResourcePool != null && Exists(vm.ResourcePool)) { var old = (ResourcePool)Get(vm.ResourcePool); old.Vm = Without(old.Vm, vm.MoRef); }
               vm.ResourcePool = pool.MoRef;
               pool.Vm = With(pool.Vm, vm.MoRef);
               continue;
            }
            var child = item as ResourcePool;
            if (child == null || child.MoRef.Equals(pool.MoRef)) throw Faults.Raise(new NotSupported(), "Cannot move " + moRef + " into a resource pool.");
            if (child.Parent != null && Get(child.Parent) is ResourcePool) { var old = (ResourcePool)Get(child.Parent); old.ChildResourcePool = Without(old.ChildResourcePool, child.MoRef); }
            child.Parent = pool.MoRef;
            pool.ChildResourcePool = With(pool.ChildResourcePool, child.MoRef);
         }
      }

      /// <summary>A removed pool hands its VMs and child pools to its parent pool.</summary>
      internal void ResourcePool_Destroy(ResourcePool pool)
      {
         var parent = pool.Parent != null && Exists(pool.Parent) ? Get(pool.Parent) as ResourcePool : null;
         if (parent == null) throw Faults.Raise(new NotSupported(), "The root resource pool cannot be removed.");
         ResourcePool_MoveIntoResourcePool(parent, (pool.Vm ?? new ManagedObjectReference[0]).Concat(pool.ChildResourcePool ?? new ManagedObjectReference[0]).ToArray());
         parent.ChildResourcePool = Without(parent.ChildResourcePool, pool.MoRef);
         Remove(pool.MoRef);
      }

      // ---- any entity ----

      internal void ManagedEntity_Rename(ManagedEntity entity, string newName)
      {
         if (entity.Parent != null && Exists(entity.Parent) && Get(entity.Parent) is Folder) CheckNewName((Folder)Get(entity.Parent), newName, entity.MoRef);
         entity.Name = newName;
         if (entity is VirtualMachine) { Set(entity, "config.name", newName); RefreshVm((VirtualMachine)entity); }
         if (entity is Datastore) Set(entity, "summary.name", newName);
      }

      internal void Folder_MoveIntoFolder(Folder folder, ManagedObjectReference[] list)
      {
         foreach (var moRef in list ?? new ManagedObjectReference[0])
         {
            var entity = (ManagedEntity)Get(moRef);
            CheckChildType(folder, entity is ComputeResource || entity is HostSystem ? "ComputeResource" : entity is VirtualApp ? "VirtualApp" : entity is Network ? "Network" : entity.MoRef.Type);
            if (entity is Folder && (entity.MoRef.Equals(folder.MoRef) || Descendants(entity).Any(d => d.MoRef.Equals(folder.MoRef))))
            {
               throw Faults.Raise(new NotSupported(), "A folder cannot be moved into itself.");
            }
            if (entity.MoRef.Type == "Folder" && !((Folder)entity).ChildType.SequenceEqual(folder.ChildType)) throw Faults.Raise(new NotSupported(), "The folder " + folder.Name + " cannot contain the folder " + entity.Name + " of another kind.");
            CheckNotDatacenterFolder(entity);
            CheckNewName(folder, entity.Name, entity.MoRef);
            if (entity is HostSystem && Get(entity.Parent) is ClusterComputeResource)
            {
               // A host leaving a cluster becomes a standalone host in the folder.
               var host = (HostSystem)entity;
               if (host.Runtime.InMaintenanceMode != true) throw Faults.Raise(new InvalidState(), "The host must be in maintenance mode to leave its cluster.");
               RemoveHostFrom((ComputeResource)Get(host.Parent), host);
               var cr = NewComputeResource(new ComputeResource(), folder, host.Name, "domain-s");
               AddHostTo(cr, host);
               ResourcePool_MoveIntoResourcePool((ResourcePool)Get(cr.ResourcePool), (host.Vm ?? new ManagedObjectReference[0]).Where(v => Exists(v) && ((VirtualMachine)Get(v)).ResourcePool != null).ToArray());
               continue;
            }
            // A vApp changes its folder only (its VMs kept in that folder go with it); its parent stays the resource pool that runs it.
            if (entity is VirtualApp app) { foreach (var v in (app.Vm ?? new ManagedObjectReference[0]).Where(Exists).Select(Get).OfType<VirtualMachine>().Where(v => v.Parent != null && v.Parent.Equals(app.ParentFolder)).ToList()) Attach(v, folder); if (app.ParentFolder != null && Exists(app.ParentFolder)) { var old = (Folder)Get(app.ParentFolder); old.ChildEntity = Without(old.ChildEntity, app.MoRef); } app.ParentFolder = folder.MoRef; folder.ChildEntity = With(folder.ChildEntity, app.MoRef); continue; }
            Attach(entity, folder);
         }
      }

      internal void ManagedEntity_Destroy(ManagedEntity entity)
      {
         if (entity.MoRef.Equals(_rootFolder.MoRef)) throw Faults.Raise(new NotSupported(), "The root folder cannot be removed.");
         if (HostAgent && (entity is HostSystem || entity is ComputeResource || entity is Datacenter)) throw Faults.Raise(new NotSupported(), "A host reached directly cannot remove itself.");
         CheckNotDatacenterFolder(entity);
         var vm = entity as VirtualMachine;
         if (vm != null && vm.Runtime != null && vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff)
         {
            throw Faults.Raise(Make<InvalidPowerState>("existingState", vm.Runtime.PowerState, "requestedState", VirtualMachinePowerState.poweredOff), "The attempted operation cannot be performed in the current state (" + vm.Runtime.PowerState + ").");
         }
         foreach (var child in Descendants(entity).OfType<VirtualMachine>())
         {
            if (child.Runtime != null && child.Runtime.PowerState != VirtualMachinePowerState.poweredOff)
            {
               throw Faults.Raise(Make<InvalidPowerState>("existingState", child.Runtime.PowerState, "requestedState", VirtualMachinePowerState.poweredOff), "The virtual machine " + child.Name + " is powered on.");
            }
         }
         // A VM folder destroyed destroys its VMs with their files (UnregisterAndDestroy only unregisters them).
         if (entity is Folder && ((Folder)entity).ChildType.Contains("VirtualMachine")) foreach (var child in Descendants(entity).OfType<VirtualMachine>().ToList()) VirtualMachine_Destroy(child);
         // A datastore cluster's datastores go back to the cluster's folder.
         if (entity is StoragePod) foreach (var ds in ChildEntities((Folder)entity).ToList()) Attach(ds, Get(entity.Parent));
         DestroyTree(entity);
      }

      internal void Folder_UnregisterAndDestroy(Folder folder)
      {
         CheckNotDatacenterFolder(folder);
         foreach (var vm in Descendants(folder).OfType<VirtualMachine>()) if (vm.Runtime.PowerState != VirtualMachinePowerState.poweredOff) throw PowerFault(vm, VirtualMachinePowerState.poweredOff);
         foreach (var vm in Descendants(folder).OfType<VirtualMachine>()) UnregisterVm(vm);
         DestroyTree(folder);
      }

      /// <summary>Removes an entity and everything below it, and every reference to them.</summary>
      private void DestroyTree(ManagedEntity entity)
      {
         var gone = Descendants(entity).OfType<ManagedEntity>().Concat(new[] { entity }).ToList();
         foreach (var e in gone)
         {
            if (e is VirtualMachine) UnregisterVm((VirtualMachine)e);
            else if (e is HostSystem) RemoveHostFrom(e.Parent != null && Exists(e.Parent) ? Get(e.Parent) as ComputeResource : null, (HostSystem)e);
         }
         // A host that goes unmounts its datastores; one no other host mounts goes with it.
         foreach (var h in gone.OfType<HostSystem>()) foreach (var ds in (h.Datastore ?? new ManagedObjectReference[0]).ToList()) HostDatastoreSystem_RemoveDatastore((HostDatastoreSystem)Get(h.ConfigManager.DatastoreSystem), ds);
         // Host profiles lose what goes: their associations with it and it as their reference host.
         foreach (var p in All<HostProfile>())
         {
            p.Entity = (p.Entity ?? new ManagedObjectReference[0]).Where(r => !gone.Any(g => g.MoRef.Equals(r))).ToArray();
            if (gone.Any(g => g.MoRef.Equals(p.ReferenceHost))) p.ReferenceHost = null;
         }
         Detach(entity);
         if (entity.Parent != null && Exists(entity.Parent))
         {
            var parentPool = Get(entity.Parent) as ResourcePool;
            if (parentPool != null)
            {
               // Child pools hand their VMs back to the parent pool.
               parentPool.ChildResourcePool = Without(parentPool.ChildResourcePool, entity.MoRef);
            }
            var cr = Get(entity.Parent) as ComputeResource;
            if (cr != null && entity is HostSystem && (cr.Host ?? new ManagedObjectReference[0]).Length == 0 && !(cr is ClusterComputeResource)) DestroyTree(cr);
         }
         foreach (var e in gone)
         {
            var cr = e as ComputeResource;
            if (cr != null && cr.EnvironmentBrowser != null) { Remove(((EnvironmentBrowser)Get(cr.EnvironmentBrowser)).DatastoreBrowser); Remove(cr.EnvironmentBrowser); }
            var dc = e as Datacenter;
            if (dc != null) foreach (var ds in (dc.Datastore ?? new ManagedObjectReference[0]).Concat(dc.Network ?? new ManagedObjectReference[0])) Remove(ds);
            Remove(e.MoRef);
         }
      }
   }
}
