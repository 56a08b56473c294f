/*
 * Runs the cluster lookup for one connection. It sorts the objects it receives into hosts, VMs and
 * containers, then streams clusters from the client's inventory service and writes each one out. A
 * non-empty id list overrides every other filter; otherwise names, containers, the recursion flag
 * and the host and VM filters are passed together. The name, id and recursion values are fixed
 * when the worker is constructed.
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
    public class GetClusterWorker : CmdletWorker
    {
        /// <summary>
        /// Copied from the cmdlet when the worker is created; being readonly, they keep the
        /// settings the worker was built with.
        /// </summary>
        private readonly string[] _name;
        private readonly string[] _id;
        private readonly bool _noRecursion;

        public GetClusterWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList,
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
            var vmhosts = new List<VMHostInterop>();

            if (moList != null)
            {
                // VMHostInterop and VirtualMachineInterop are tested before VIContainerInterop, so
                // an object that matches a specific type and also the container type goes to the
                // specific list. Objects of none of these types are skipped.
                foreach (var obj in moList)
                {
                    if (obj is VMHostInterop)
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

            // Empty host and VM lists become null, while containers stays a list that may be
            // empty.
            var vmhostsArray = vmhosts.Count == 0 ? null : vmhosts.ToArray();
            var vmsArray = vms.Count == 0 ? null : vms.ToArray();

            // When ids are given, names, containers and filters are ignored and recursion is
            // passed as true. The lookup runs inside a scope whose error callback is set to
            // collect ManagedObjectNotFound.
            if (!CommonUtil.IsEmpty(this._id))
            {
                using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
                {
                    foreach (var item in Client.InventoryService.GetClusterStream(this._id, null, null, true, null, null))
                    {
                        WriteOutput(item);
                    }
                }
            }
            else
            {
                // The recursion argument is the inverse of noRecursion, so recursion is on unless
                // the cmdlet asked for none.
                foreach (var item in Client.InventoryService.GetClusterStream(null, this._name, containers, !this._noRecursion, vmhostsArray, vmsArray))
                {
                    WriteOutput(item);
                }
            }

            // No tasks are returned; results are written out as the stream is read.
            return null;
        }
    }
}
