/*
 * Runs the datacenter lookup for one connection. It sorts the objects it receives into clusters,
 * hosts, VMs and containers, then streams datacenters from the client's inventory service and
 * writes each one out. A non-empty id list replaces every other filter; otherwise names,
 * containers, the recursion flag and the cluster, VM and host filters are passed together. The
 * name, id and recursion values are set at construction and are readonly afterwards.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    public class GetDatacenterWorker : CmdletWorker
    {
        /// <summary>
        /// Copied from the cmdlet when the worker is created; readonly for the life of the worker.
        /// </summary>
        private readonly string[] _name;
        private readonly string[] _id;
        private readonly bool _noRecursion;

        public GetDatacenterWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList,
            string[] name, string[] id, bool noRecursion)
            : base(outputSink, connectionId, moList)
        {
            this._name = name;
            this._id = id;
            this._noRecursion = noRecursion;
        }

        protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
        {
            var containers = new List<VIContainerInterop>();
            var vms = new List<VirtualMachineInterop>();
            var clusters = new List<ClusterInterop>();
            var vmhosts = new List<VMHostInterop>();

            if (moList != null)
            {
                foreach (var obj in moList)
                {
                    // ClusterInterop, VMHostInterop and VirtualMachineInterop are all tested
                    // before VIContainerInterop, so an object that also matches the container type
                    // goes to its specific list. Objects of none of these types are skipped.
                    if (obj is ClusterInterop)
                    {
                        clusters.Add((ClusterInterop)obj);
                    }
                    else if (obj is VMHostInterop)
                    {
                        vmhosts.Add((VMHostInterop)obj);
                    }
                    else if (obj is VirtualMachineInterop)
                    {
                        vms.Add((VirtualMachineInterop)obj);
                    }
                    else if (obj is VIContainerInterop)
                    {
                        containers.Add((VIContainerInterop)obj);
                    }
                }
            }

            // Empty cluster, host and VM lists become null, while containers stays a list that may
            // be empty.
            var clustersArray = clusters.Count == 0 ? null : clusters.ToArray();
            var vmhostsArray = vmhosts.Count == 0 ? null : vmhosts.ToArray();
            var vmsArray = vms.Count == 0 ? null : vms.ToArray();

            // When ids are given, names, containers and filters are passed as null and recursion
            // is passed as true. The lookup runs inside a scope whose error callback is set to
            // collect ManagedObjectNotFound.
            if (!CommonUtil.IsEmpty(this._id))
            {
                using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
                {
                    foreach (var item in Client.InventoryService.GetDatacenterStream(this._id, null, null, true, null, null, null))
                    {
                        WriteOutput(item);
                    }
                }
            }
            else
            {
                // The filter arrays are passed in the order clusters, VMs, hosts. The recursion
                // argument is the inverse of noRecursion.
                foreach (var item in Client.InventoryService.GetDatacenterStream(this._id, this._name, containers, !this._noRecursion, clustersArray, vmsArray, vmhostsArray))
                {
                    WriteOutput(item);
                }
            }

            // No tasks are returned; each datacenter is written out as the stream is read.
            return null;
        }
    }
}
