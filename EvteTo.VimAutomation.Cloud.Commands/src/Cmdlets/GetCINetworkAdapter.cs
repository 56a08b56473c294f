/*
 * Get-CINetworkAdapter looks up the network adapters of VMs or of vApp networks.
 * GetMoListFromCmdletParameter gathers the VM or VAppNetwork inputs that belong to the active
 * parameter set. CreateWorker then builds a GetCINetworkAdapterWorker for a given connection id
 * and output sink, passing it the parameter set name and the optional primary filter. The worker's
 * DoWork picks the matching NetworkAdapterService overload and writes each adapter it gets back.
 * The cmdlet's own DoWork only throws, since the lookup is done by the worker.
 */
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System.Collections.Generic;
using System;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using System.Collections;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-CINetworkAdapter cmdlet gets information about virtual network adapters.
    /// </summary>
    /// <example>
    ///    <code>
    ///    PS:1> Get-CINetworkAdapter -VM (Search-Cloud -QueryType VM -Name connectedVMservername)
    ///    </code>
    ///    <para>
    ///    By using the Get-CINetworkAdapter cmdlet we can get the vm network adapters for VM connected to VApp Organization network
    ///    </para>
    /// </example>
    /// <example>
    ///    <code>
    ///    -------------------------- EXAMPLE 2 --------------------------
    ///    PS:1> Get-CINetworkAdapter -Server $ciSession -VAppNetwork (Get-CIVAppNetwork -Name Default) -Primary:$false
    ///    </code>
    ///    <para>
    ///    By using the Get-CINetworkAdapter cmdlet we can get not primary vm network adapters for VAppNetwork named default.
    ///    </para>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "CINetworkAdapter", DefaultParameterSetName = GetByVmParamSet)]
    [OutputType(typeof(CINetworkAdapter))]
    public class GetCINetworkAdapter : CIBaseCmdlet, ParallelConnectionExecutor
    {
        private const string GetByVmParamSet = "GetByVM";
        private const string GetByNetworkParamSet = "GetByNetwork";

        /// <summary>
        /// Nullable so that leaving out -Primary keeps the filter unset (null), while
        /// -Primary:$false sets it to an explicit false; the worker receives this raw value rather
        /// than the property.
        /// </summary>
        private Boolean? _isPrimary;

        /// <summary>
        /// True if we need to get only primary network adapters.
        /// </summary>
        [Parameter]
        public Boolean Primary
        {
            // Reads as false when the switch was never given, although the stored filter stays
            // null.
            get { return _isPrimary.GetValueOrDefault(); }
            set { _isPrimary = value; }
        }

        /// <summary>
        /// Servers used for processing the request.
        /// </summary>
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        [Parameter]
        public CIServer[] Server { get; set; }

        /// <summary>
        /// Array of VMs whose network adapters are going to be searched.
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = GetByVmParamSet)]
        [ObnArgumentTransformation(typeof(CIVM), Critical = true)]
        public CIVM[] VM { get; set; }

        /// <summary>
        /// Array of Vapp Networks used for search.
        /// </summary>
        [ViParameter(Mandatory = true, ParameterSetName = GetByNetworkParamSet)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ParameterSetName = GetByNetworkParamSet)]
        [ObnArgumentTransformation(typeof(CIVAppNetwork), Critical = true)]
        public CIVAppNetwork[] VAppNetwork { get; set; }

        /// <summary>
        /// Only the input array of the current parameter set is read, so a VAppNetwork value can
        /// never be mixed into a GetByVM call. With no items, moList stays null and parameterName
        /// is an empty string.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            var moListOut = new List<VIObjectCoreInterop>();
            moList = null;

            List<string> parameterNameCollection = new List<string>();
            switch (ParameterSetName)
            {
                // VM is optional in this default set, so it may be empty; in that case nothing is
                // added to the list.
                case GetByVmParamSet:
                    if (!VM.IsEmpty())
                    {
                        parameterNameCollection.Add("VM");
                        moListOut.AddRange(VM.ConvertToVersion<VIObjectCoreInterop>());
                    }
                    break;
                case GetByNetworkParamSet:
                    if (!VAppNetwork.IsEmpty())
                    {
                        parameterNameCollection.Add("VAppNetwork");
                        moListOut.AddRange(VAppNetwork.ConvertToVersion<VIObjectCoreInterop>());
                    }
                    break;
            }
            if (moListOut.Count > 0)
            {
                // Assigned only when there are items, so empty input gives null rather than an
                // empty list; ToArray gives a fixed-size array for the IList out parameter.
                moList = moListOut.ToArray();
            }
            // For example, the GetByVM set with two VMs yields "VM", while the same set with no
            // VMs yields "".
            parameterName = String.Join(",", parameterNameCollection.ToArray());
            // Reported as true here, whereas the other cmdlets in this namespace report false.
            isServerParameterObnOnly = true;
        }

        protected override System.Collections.Generic.List<TaskInterop> DoWork(CIClient client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
        {
            throw new NotImplementedException("The cmdlet logic is implemented in GetCINetworkAdapterWorker class");
        }

        public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                          string connectionId,
                                          List<VIObjectCoreInterop> moList)
        {
            // The parameter set name is passed so the worker can pick the service overload, and
            // the nullable _isPrimary is passed as is so that "not specified" reaches the service
            // as null.
            return new GetCINetworkAdapterWorker(
                ParameterSetName,
                outputSink,
                connectionId,
                moList.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(),
                _isPrimary);
        }

        public class GetCINetworkAdapterWorker : CICmdletWorker
        {
            /// <summary>
            /// Captured at creation so the worker needs no link back to the cmdlet.
            /// </summary>
            readonly string _parameterSetName;
            readonly Boolean? _isPrimary;

            public GetCINetworkAdapterWorker(string parameterSetName,
                                                ThreadSafeList outputSink,
                                                string connectionId,
                                                List<CIObjectCoreInterop> moList,
                                                Boolean? isPrimary  )
                : base(  outputSink, connectionId, moList )
            {
                _parameterSetName = parameterSetName;
                _isPrimary = isPrimary;
            }

            protected override System.Collections.Generic.List<TaskInterop> DoWork(System.Collections.Generic.List<CIObjectCoreInterop> moList)
            {
                IEnumerable<CINetworkAdapterInterop> output = null;
                switch (_parameterSetName)
                {
                    case GetCINetworkAdapter.GetByVmParamSet:
                        // The downcast relies on the list holding only VMs, which
                        // GetMoListFromCmdletParameter ensures for this set.
                        List<CIVMInterop> vM = moList.DowncastList<CIObjectCoreInterop, CIVMInterop>();
                        // _isPrimary is passed through; true, false or null selects primary
                        // adapters only, non-primary only, or no filter, as the service applies
                        // it.
                        output = Client.NetworkAdapterService.GetNetworkAdapter(vM, _isPrimary);
                        break;
                    case GetCINetworkAdapter.GetByNetworkParamSet:
                        List<CIVAppNetworkInterop> vAppNetwork = moList.DowncastList<CIObjectCoreInterop, CIVAppNetworkInterop>();
                        output = Client.NetworkAdapterService.GetNetworkAdapter(vAppNetwork, _isPrimary);
                        break;

                }

                // The service result is enumerated here, and each adapter is written separately
                // rather than as one collection.
                foreach (var networkAdapter in output)
                {
                    WriteOutput(networkAdapter);
                }
                return null;
            }
        }

        /// <summary>
        /// Lets the parallel executor send collected results into the cmdlet's PowerShell pipeline.
        /// </summary>
        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }
    }
}
