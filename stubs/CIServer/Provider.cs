// Stand-in of the CI server, written from the client code's calls: the capacity of provider VDCs (computed from their
// datastores, the VDCs made on them and the running VMs) and the datastores of provider VDCs (one at start, more as the
// client adds vCenter datastores to a provider VDC's datastore references).
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Schema;
using static CIServer.State;

namespace CIServer
{
    public static class Provider
    {
        // What the resource pool behind a provider VDC offers (start state of a seeded provider VDC).
        const long CpuTotalMhz = 24000, MemoryTotalMb = 65536, DatastoreMb = 512000;
        static int morefCounter;

        public static void Register()
        {
            Kinds["datastore"] = new KindInfo { Urn = "datastore", ExtPath = "admin/extension/datastore/", ExtMedia = "application/vnd.evteto.admin.datastore+xml" };
            // A datastore-to-provider-VDC relation: one per datastore and provider VDC it backs; it stands for its datastore.
            Kinds["dsrel"] = new KindInfo { Urn = "datastore", ExtPath = "admin/extension/datastore/", ExtMedia = "application/vnd.evteto.admin.datastore+xml" };
        }

        /// <summary>A new provider VDC gets a datastore of its own.</summary>
        public static void Seed(Item pvdc)
        {
            Item ds = Add("datastore", pvdc.Name + "-datastore", null, new DatastoreType
            {
                DatastoreFsType = "VMFS", TotalCapacityMb = DatastoreMb, Enabled = true,
                VimObjectRef = new VimObjectRefType { MoRef = "datastore-" + (++morefCounter + 1000), VimObjectType = "DATASTORE" },
            });
            ((DatastoreType)ds.Body).VcDisplayName = ds.Name;
            Attach(ds, pvdc);
        }

        static void Attach(Item ds, Item pvdc)
        {
            if (Children(ds, "dsrel").Any(r => r.Refs.Contains(pvdc))) return;
            Add("dsrel", ds.Name, ds).Refs.Add(pvdc);
        }

        public static IEnumerable<Item> Datastores(Item pvdc) => OfKind("dsrel").Where(r => r.Refs.Contains(pvdc)).Select(r => r.Parent);

        static IEnumerable<Item> Vdcs(Item pvdc) => OfKind("vdc").Where(v => v.Refs.Contains(pvdc));

        /// <summary>The capacities of a provider VDC: totals from its pool and datastores, allocations from its VDCs, use from running VMs.</summary>
        public static void Fill(Item pvdc, ProviderVdcType p)
        {
            var vdcs = Vdcs(pvdc).Select(v => (AdminVdcType)v.Body).ToList();
            var running = Vdcs(pvdc).SelectMany(v => Children(v, "vapp")).SelectMany(VApps.Vms).Where(vm => vm.Deployed).Select(VApps.VmFacts).ToList();
            long cpuUsed = running.Sum(f => f.TryGetValue("numberOfCpus", out var n) ? (int)n : 0) * 1000L;
            long memUsed = running.Sum(f => f.TryGetValue("memoryMB", out var n) ? (int)n : 0);
            p.ComputeCapacity = new RootComputeCapacityType
            {
                Cpu = Capacity("MHz", CpuTotalMhz, vdcs.Sum(v => v.ComputeCapacity?.Cpu?.Allocated ?? 0), cpuUsed),
                Memory = Capacity("MB", MemoryTotalMb, vdcs.Sum(v => v.ComputeCapacity?.Memory?.Allocated ?? 0), memUsed),
            };
            p.StorageCapacity = Capacity("MB", Datastores(pvdc).Sum(d => (long)((DatastoreType)d.Body).TotalCapacityMb), vdcs.Sum(v => v.StorageCapacity?.Allocated ?? 0), 0);
            if (p is VELLATROProviderVdcType ext)
                ext.DataStoreRefs = Datastores(pvdc).Select(d => DsRef((DatastoreType)d.Body)).ToArray();
        }

        /// <summary>What the running VMs of a VDC use of its CPU (at its vCPU speed) and memory, and of its storage.</summary>
        public static void Usage(Item vdc, VdcType v)
        {
            var body = (AdminVdcType)vdc.Body;
            var running = Children(vdc, "vapp").SelectMany(VApps.Vms).Where(vm => vm.Deployed).Select(VApps.VmFacts).ToList();
            long mhz = body.VCpuInMhzSpecified ? body.VCpuInMhz : 1000;
            CapacityWithUsageType Use(CapacityWithUsageType c, long used)
            {
                c = c ?? new CapacityWithUsageType();
                return new CapacityWithUsageType { Units = c.Units, Allocated = c.Allocated, AllocatedSpecified = true, Limit = c.Limit, Used = used, UsedSpecified = true, Overhead = 0, OverheadSpecified = true };
            }
            v.ComputeCapacity = new ComputeCapacityType
            {
                Cpu = Use(body.ComputeCapacity?.Cpu, running.Sum(f => f.TryGetValue("numberOfCpus", out var n) ? (int)n : 0) * mhz),
                Memory = Use(body.ComputeCapacity?.Memory, running.Sum(f => f.TryGetValue("memoryMB", out var n) ? (int)n : 0)),
            };
            v.StorageCapacity = Use(body.StorageCapacity, 0);
        }

        static ProviderVdcCapacityType Capacity(string units, long total, long allocated, long used)
            => new ProviderVdcCapacityType { Units = units, Total = total, Allocation = allocated, AllocationSpecified = true, Used = used, UsedSpecified = true, Overhead = 0, OverheadSpecified = true };

        static VimObjectRefType DsRef(DatastoreType d) => new VimObjectRefType { MoRef = d.VimObjectRef.MoRef, VimObjectType = "DATASTORE", VimServerRef = d.VimObjectRef.VimServerRef };

        /// <summary>A provider VDC put back with more datastore references: each new vCenter datastore comes in under the name its vCenter gives it.</summary>
        public static void UpdateDatastores(Item pvdc, VELLATROProviderVdcType body)
        {
            foreach (VimObjectRefType r in body.DataStoreRefs ?? new VimObjectRefType[0])
            {
                Item vc = r.VimServerRef?.href == null ? null : FindByHref(r.VimServerRef.href, "vimserver");
                Item ds = OfKind("datastore").FirstOrDefault(d => ((DatastoreType)d.Body).VimObjectRef.MoRef == r.MoRef
                    && ((DatastoreType)d.Body).VimObjectRef.VimServerRef?.href is var h && (h == null ? vc == null : vc != null && FindByHref(h) == vc));
                if (ds == null)
                {
                    string name = VimNames.TryGetValue(r.MoRef, out string n) ? n : r.MoRef;
                    ds = Add("datastore", name, null, new DatastoreType
                    {
                        DatastoreFsType = "VMFS", TotalCapacityMb = DatastoreMb, Enabled = true, VcDisplayName = name,
                        VimObjectRef = new VimObjectRefType { MoRef = r.MoRef, VimObjectType = "DATASTORE", VimServerRef = vc == null ? null : Ref(vc, "ext") },
                    });
                }
                Attach(ds, pvdc);
            }
            body.DataStoreRefs = null;
        }

        /// <summary>The number of addresses of an IPv4 range.</summary>
        public static long Count(IpRangeType r)
        {
            static long N(string a) => System.Net.IPAddress.TryParse(a, out var ip) ? ip.GetAddressBytes().Aggregate(0L, (n, b) => n * 256 + b) : 0;
            return Math.Max(0, N(r.EndAddress) - N(r.StartAddress) + 1);
        }

        /// <summary>Names of vCenter objects by their reference (--vim-object): the stand-in does not reach the vCenter.</summary>
        public static readonly Dictionary<string, string> VimNames = new Dictionary<string, string>();

        public static object Render(Item it, string level, Item user)
        {
            var d = State.CopyAs<DatastoreType>(it.Body);
            var pvdcs = Children(it, "dsrel").SelectMany(r => r.Refs).ToList();
            long requested = pvdcs.SelectMany(Vdcs).Sum(v => ((AdminVdcType)v.Body).StorageCapacity?.Allocated ?? 0);
            d.Enabled = it.Enabled; d.EnabledSpecified = true; d.TotalCapacityMbSpecified = true;
            d.TotalCapacityGb = d.TotalCapacityMb / 1024; d.TotalCapacityGbSpecified = true;
            d.UsedCapacityMb = 0; d.UsedCapacityMbSpecified = true; d.UsedCapacityGbSpecified = true; d.UsedCapacityPercentSpecified = true;
            d.RequestedStorageMb = requested; d.RequestedStorageMbSpecified = true; d.RequestedStorageGb = requested / 1024.0; d.RequestedStorageGbSpecified = true;
            d.ProvisionedSpaceMb = requested; d.ProvisionedSpaceMbSpecified = true; d.ProvisionedSpaceGb = requested / 1024.0; d.ProvisionedSpaceGbSpecified = true;
            return Admin.Decorate(d, it, "ext", user, new List<LinkType>());
        }

        /// <summary>The record fields of a datastore or of one of its provider VDC relations.</summary>
        public static void Values(Item it, Dictionary<string, object> v)
        {
            Item ds = it.Kind == "dsrel" ? it.Parent : it;
            var body = (DatastoreType)ds.Body;
            var pvdcs = Children(ds, "dsrel").SelectMany(r => r.Refs).ToList();
            long requested = pvdcs.SelectMany(Vdcs).Sum(x => ((AdminVdcType)x.Body).StorageCapacity?.Allocated ?? 0);
            v["name"] = ds.Name; v["datastoreType"] = body.DatastoreFsType; v["moref"] = body.VimObjectRef.MoRef; v["isDeleted"] = false; v["isEnabled"] = ds.Enabled;
            v["storageMB"] = (long)body.TotalCapacityMb; v["storageUsedMB"] = 0L; v["provisionedStorageMB"] = requested; v["requestedStorageMB"] = requested;
            v["numberOfProviderVdcs"] = pvdcs.Count;
            if (body.VimObjectRef.VimServerRef != null) { v["vc"] = body.VimObjectRef.VimServerRef.href; v["vcName"] = body.VimObjectRef.VimServerRef.name; }
            if (it.Kind == "dsrel") { v["datastore"] = Href(ds, "ext"); v["providerVdc"] = Href(it.Refs[0], "admin"); }
        }
    }
}
