/*
 * Implements the Get-Cluster cmdlet, which turns its VM, VMHost and Location arguments into an
 * object list and hands the lookup to GetClusterWorker. GetMoListFromCmdletParameter builds that
 * list. When Location is given, the base class builds it; otherwise the VM and VMHost objects are
 * merged, with duplicates dropped. During record validation, VMHost objects are first removed from
 * the Location containers. CreateWorker builds a worker for each connection and passes it the
 * name, id and recursion settings held in base-class fields. WriteOutput forwards objects to the
 * pipeline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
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
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Retrieves a cluster object.</para>
    /// <para type="description">The Get-Cluster cmdlet retrieves a cluster object.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Cluster", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = "Default")]
    public class GetCluster : ContainerCmdletBase, ParallelConnectionExecutor
    {
        /// <summary>
        /// Backing fields for the VM and VMHost parameters; GetMoListFromCmdletParameter reads
        /// these fields directly to build the filter list.
        /// </summary>
        private VMHost[] _vmHost;
        private VirtualMachine[] _vm;

        /// <summary>
        /// Accepts VMs from the pipeline; with no Location they become filter objects for the
        /// worker.
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = "Default")]
        [ObnArgumentTransformation(new[] { typeof(VirtualMachine) }, Critical = true)]
        [ValidateNotNullOrEmpty]
        public VirtualMachine[] VM
        {
            get { return this._vm; }
            set { this._vm = value; }
        }

        /// <summary>
        /// Accepts hosts from the pipeline or as named objects, also under the alias Host. When no
        /// Location is given, they join the VM objects in the filter list.
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = "Default")]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new[] { typeof(VMHost) }, Critical = true)]
        [Alias("Host")]
        public VMHost[] VMHost
        {
            get { return this._vmHost; }
            set { this._vmHost = value; }
        }

        /// <summary>
        /// Names are transformed into Folder or Datacenter objects, the same two types
        /// ValidLocationTypes lists. The values are kept in the base-class field _containers, which
        /// TryValidateParameterListEx_OnProcessRecord later filters.
        /// </summary>
        [ObnArgumentTransformation(new[] { typeof(Folder), typeof(Datacenter) }, Critical = true)]
        [ViParameter(Mandatory=false)]
        [Parameter(Mandatory = false, ValueFromPipeline = true, ParameterSetName = "Default")]
        [ProviderContext(SearchUp = false)]
        public VIContainer[] Location
        { 
            get { return this._containers; }
            set { this._containers = value; }
        }

        protected override IEnumerable<Type> ValidLocationTypes
        {
            get { return new Type[] { typeof(Folder), typeof(Datacenter) }; }
        }

        protected override Type[] AffectedObjectTypes { get { return null; } }

        public GetCluster()
            : base()
        {
            
            // The operation name is read from the resource service by key and stored in the
            // base-class field _opName.
            this._opName = ResourceHelper.ResourceService.GetString("Core_GetCluster_Ctor_OperationName");
        }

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
                // With no Location, and with no Server or with VM or VMHost given, the VM and VMHost
                // arguments become the object list that picks which connections the worker runs on
                // and what it filters by.
                if (this.Server == null || this.Server.Length == 0 ||
                    (this._vm != null && this._vm.Length > 0) || (this._vmHost != null && this._vmHost.Length > 0))
                {
                    // The name grows as each parameter is found. VM and VMHost together give
                    // "VM,VMHost", and VMHost alone gives ",VMHost".
                    parameterName = "";

                    var cmdletParameters = new List<VIObjectCore>();

                    if (this._vm != null && this._vm.Length > 0)
                    {
                        parameterName = parameterName + "VM";
                        foreach (var vmValue in this._vm)
                        {
                            // Contains keeps only the first copy of an object listed more than
                            // once. VMs are added before hosts, which fixes the order of the list.
                            if (!cmdletParameters.Contains(vmValue))
                            {
                                cmdletParameters.Add(vmValue);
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

                    // An empty merge yields null rather than an empty list; otherwise the SDK
                    // objects are converted to their interop form.
                    moList = cmdletParameters.Count == 0 ? null : MoHelper.ConvertToVersion<VIObjectCoreInterop>(cmdletParameters);
                    isServerParameterObnOnly = false;
                }
                else
                {
                    // When Server is given without Location, VM or VMHost, no object list is
                    // returned.
                    parameterName = "";
                    isServerParameterObnOnly = false;
                    moList = null;
                }
            }
        }

        /// <summary>
        /// Before the base validation runs, every VMHost is removed from _containers, so only the
        /// remaining containers reach the base check.
        /// </summary>
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            if (_containers != null)
            {
                var l = new List<VIContainer>(_containers);
                // Walking from the end stops RemoveAt from shifting items not yet checked. For
                // example, [folder, host, host] loses index 2 and then index 1, which leaves
                // [folder].
                for (int i=l.Count-1; i>=0; i--)
                {
                    if (l[i] is VMHost)
                    {
                        l.RemoveAt(i);
                    }
                }
                // The filtered copy replaces the array. When _containers is null, it is left
                // untouched.
                _containers = l.ToArray();
            }
            return base.TryValidateParameterListEx_OnProcessRecord();
        }

        /// <summary>
        /// Any call to this per-client DoWork throws; the cluster lookup runs in
        /// GetClusterWorker.DoWork instead.
        /// </summary>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> refs)
        {
            throw new NotImplementedException("The cmdlet logic is implemented in GetClusterWorker class");
        }

        /// <summary>
        /// Builds the worker for one connection. The list is downcast to the ViCore interop element
        /// type, and the name, id and noRecursion values come from base-class fields.
        /// </summary>
        public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
        {
            return new GetClusterWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), 
                this._name, this._id, this._noRecursion);
        }

        /// <summary>
        /// Writes an object to the cmdlet's output through the base WriteObject.
        /// </summary>
        public void WriteOutput(object obj)
        {
            base.WriteObject(obj);
        }
    }
}
