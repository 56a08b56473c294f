/*
 * Implements the Get-Datacenter cmdlet, which gathers VM, Cluster, VMHost and Location arguments
 * and hands the lookup to GetDatacenterWorker. GetMoListFromCmdletParameter builds the object
 * list. When Location is given, the base class builds it; otherwise the VM, Cluster and VMHost
 * objects are merged in that order, with duplicates dropped. CreateWorker builds a worker for each
 * connection and passes it the name, id and recursion settings held in base-class fields.
 * WriteOutput sends the worker's results to the pipeline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Retrieves datacenter objects.</para>
    /// <para type="description">The Get-Datacenter cmdlet retrieves datacenter objects.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Datacenter", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = "Default")]
    public class GetDatacenter : ContainerCmdletBase, ParallelConnectionExecutor
    {
        #region Parameters

        /// <summary>
        /// <para type="description">Retrieves the datacenter(s) that have the specified virtual machine(s) and parent host(s).</para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = "Default")]
        [ObnArgumentTransformation(new[] { typeof(VirtualMachine) }, Critical = true)]
        [ValidateNotNullOrEmpty]
        public VirtualMachine[] VM
        {
            // The VM value given here is one of the filter objects that select datacenters when no
            // Location is given.
            get { return this._vm; }
            set { this._vm = value; }
        }

        /// <summary>
        /// Backing field for VM, read directly when the filter list is built.
        /// </summary>
        private VirtualMachine[] _vm;

        /// <summary>
        /// <para type="description">Retrieves the datacenter(s) that have the specified cluster(s).</para>
        /// </summary>
        [Parameter(ValueFromPipeline = false, ParameterSetName = "Default")]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new[] { typeof(Cluster) }, Critical = true)]
        public Cluster[] Cluster
        {
            // Unlike VM, clusters are bound only as arguments, not from the pipeline. When no
            // Location is given, they join the filter list after the VMs.
            get { return this._cluster; }
            set { this._cluster = value; }
        }

        private Cluster[] _cluster;


        /// <summary>
        /// <para type="description">Retrieves the datacenter(s) that have the specified host(s).</para>
        /// </summary>
        [Parameter(ValueFromPipeline = false, ParameterSetName = "Default")]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new[] { typeof(VMHost) }, Critical = true)]
        public VMHost[] VMHost
        {
            // Hosts are also bound only as arguments. They are added to the filter list last,
            // after VMs and clusters.
            get { return this._vmHost; }
            set { this._vmHost = value; }
        }

        private VMHost[] _vmHost;
        
        /// <summary>
        /// <para type="description">Retrieves the datacenters that are in the specified folder.</para>
        /// </summary>
        [ObnArgumentTransformation(new[] { typeof(Folder) }, Critical = true)]
        [ViParameter(Mandatory=false)]
        [Parameter(Mandatory = false, ValueFromPipeline = true, ParameterSetName = "Default")]
        [ProviderContext(SearchUp = false)]
        public VIContainer[] Location
        { 
            // Only Folder objects are accepted as locations, the one type ValidLocationTypes
            // lists. The value is stored in the base-class field _containers.
            get { return this._containers; }
            set { this._containers = value; }
        }

        #endregion Parameters

        /// <summary>
        /// Sets all three outputs on every path. When Location holds at least one container, the
        /// base class decides them. The branches written here always set isServerParameterObnOnly
        /// to false.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, 
            out string parameterName, out bool isServerParameterObnOnly)
        {
            if (this.Location != null && this.Location.Length > 0)
            {
                base.GetMoListFromCmdletParameter(out moList, out parameterName, out isServerParameterObnOnly);
            }
            else
            {
                // With no Location, and with no Server or with VM, Cluster or VMHost given, VM,
                // Cluster and VMHost are merged into one object list, with any object given more
                // than once kept only once.
                if (this.Server == null || this.Server.Length == 0 ||
                    (this._vm != null && this._vm.Length > 0) || (this._cluster != null && this._cluster.Length > 0) || (this._vmHost != null && this._vmHost.Length > 0))
                {
                    // The name grows in the order VM, Cluster, VMHost. All three give
                    // "VM,Cluster,VMHost", and Cluster alone gives ",Cluster".
                    parameterName = "";

                    var cmdletParameters = new List<VIObjectCore>();

                    if (this._vm != null && this._vm.Length > 0)
                    {
                        parameterName = parameterName + "VM";
                        foreach (var vmValue in this._vm)
                        {
                            // Contains keeps only the first copy of an object listed more than
                            // once, so each object appears once across all three parameters.
                            if (!cmdletParameters.Contains(vmValue))
                            {
                                cmdletParameters.Add(vmValue);
                            }
                        }
                    }
                    if (this._cluster != null && this._cluster.Length > 0)
                    {
                        parameterName = parameterName + ",Cluster";
                        foreach (var clusterValue in this._cluster)
                        {
                            if (!cmdletParameters.Contains(clusterValue))
                            {
                                cmdletParameters.Add(clusterValue);
                            }
                        }
                    }
                    if (this._vmHost != null && this._vmHost.Length > 0)
                    {
                        parameterName = parameterName + ",VMHost";
                        foreach (var vmHostValue in this._vmHost)
                        {
                            if (!cmdletParameters.Contains(vmHostValue))
                            {
                                cmdletParameters.Add(vmHostValue);
                            }
                        }
                    }

                    // When nothing was collected the list is null, not empty; otherwise the SDK
                    // objects are converted to their interop form.
                    moList = cmdletParameters.Count == 0 ? null : MoHelper.ConvertToVersion<VIObjectCoreInterop>(cmdletParameters);
                    isServerParameterObnOnly = false;
                }
                else
                {
                    // When Server is given without Location, VM, Cluster or VMHost, no object list
                    // is returned.
                    isServerParameterObnOnly = false;
                    parameterName = "";
                    moList = null;
                }
            }
        }

        #region Worker

        protected override IEnumerable<Type> ValidLocationTypes
        {
            // Only Folder is a valid location type here, in line with the Location transformation.
            get { return new Type[] { typeof(Folder) }; }
        }

        protected override Type[] AffectedObjectTypes { get { return null; } }

        public GetDatacenter()
            : base()
        {
            // The operation name is read from the resource service by key and stored in the
            // base-class field _opName.
            this._opName = ResourceHelper.ResourceService.GetString("Core_GetDatacenter_Ctor_OperationName");
        }

        /// <summary>
        /// Any call to this per-client DoWork throws; the datacenter lookup runs in
        /// GetDatacenterWorker.DoWork instead.
        /// </summary>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> refs)
        {
            throw new NotImplementedException("The cmdlet logic is implemented in GetDatacenterWorker class");
        }

        /// <summary>
        /// Builds the worker for one connection. The list is downcast to the ViCore interop element
        /// type, and the name, id and noRecursion values come from base-class fields.
        /// </summary>
        public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
        {
            return new GetDatacenterWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), 
                this._name, this._id, this._noRecursion);
        }

        public void WriteOutput(Object obj)
        {
            // Writes an object to the cmdlet's output stream.
            this.WriteObject(obj);
        }

        #endregion
    }
}
