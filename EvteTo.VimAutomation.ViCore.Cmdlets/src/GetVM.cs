using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Retrieves virtual machines based on a set of search criteria.</para>
    /// <para type="description">Gets the virtual machine entities based on a set of search criteria: virtual machine name, VI container, datastore, etc.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "VM", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = "Default")]
    public class GetVM : ContainerCmdletBase, ParallelConnectionExecutor
    {
        /// <summary>
        /// Used for the parameterName text when DistributedSwitch is the first filter given.
        /// </summary>
        private const string DVS_PARAMSET_NAME = "DistributedSwitch";
        /// <summary>
        /// This parameter set skips the base container processing; see ProcessRecordErrorHandled.
        /// </summary>
        private const string RELATED_PARAMSET_NAME = "RelatedObject";
        private StorageResource[] _datastore;

        private DistributedSwitch[] _distributedSwitch;

        /// <summary>
        /// <para type="description">Specify the name of the virtual machine. This parameter accepts wildcard characters. If not set, all virtual machines are returned.</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, ParameterSetName = "Default")]
        [Parameter(Position = 0, ParameterSetName = "DistributedSwitch")]
        public override string[] Name
        {
            // Name belongs only to the Default and DistributedSwitch sets. It is not available
            // with RelatedObject or ById.
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// <para type="description">Specify the server(s) for which you want to view virtual machine information. If you do not specify this parameter, the virtual machine information is returned for all virtual machines from all servers.</para>
        /// </summary>
        [Parameter(ParameterSetName = "DistributedSwitch")]
        [Parameter(ParameterSetName = "Default")]
        [Parameter(ParameterSetName = "ById")]
        [ObnArgumentTransformation(
            new Type[] { typeof(VIServer) },
            Critical = true)]
        public override VIServer[] Server
        {
            get { return base.Server; }
            set { base.Server = value; }
        }

        /// <summary>
        /// <para type="description">Specify the datastore or datastore cluster object from which the virtual machines are to be returned. If you do not specify this parameter , virtual machines from all datastore or datastore cluster objects are returned.</para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = "Default")]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(
            new Type[] { typeof(Datastore), typeof(DatastoreCluster) },
            Critical = true)]
        public StorageResource[] Datastore
        {
            get { return _datastore; }
            set { _datastore = value; }
        }

        /// <summary>
        /// <para type="description">Specify the DVS object from which the virtual machines are to be returned.</para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = "DistributedSwitch")]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(
            new Type[] { typeof(DistributedSwitch) },
            Critical = true)]
        public DistributedSwitch[] DistributedSwitch
        {
            get { return _distributedSwitch; }
            set { _distributedSwitch = value; }
        }

        /// <summary>
        /// <para type="description">Specify the container objects from where the virtual machines are to be returned. If this parameter is not specified, virtual machines from all virtual containers are returned.</para>
        /// </summary>
        [ProviderContext(SearchUp = false)]
        [ViParameter(Mandatory = false)]
        [Parameter(ValueFromPipeline = true, ParameterSetName = "Default", Mandatory = false)]
        [ObnArgumentTransformation(
            new Type[] {
                typeof(Folder), typeof(Cluster), typeof(Datacenter),
                typeof(VMHost), typeof(ResourcePool), typeof(VApp) },
            Critical = true)]
        public VIContainer[] Location
        {
            // Location is stored in the base class container field, which base processing reads.
            get { return _containers; }
            set { _containers = value; }
        }

        /// <summary>
        /// <para type="description">The virtual machines of the related objects are used to get the virtual machine instances.</para>
        /// </summary>
        [Parameter(ParameterSetName = "RelatedObject", Mandatory = true, ValueFromPipeline = true)]
        public VmRelatedObjectBase[] RelatedObject { get; set; }

        protected override IEnumerable<Type> ValidLocationTypes
        {
            get
            {
                // Lists the same six types as the Location argument transformation.
                return new Type[] {
                    typeof(Folder), typeof(Cluster), typeof(Datacenter),
                    typeof(VMHost), typeof(VApp), typeof(ResourcePool) };
            }
        }

        #region BaseCmdlet properties

        protected override Type[] AffectedObjectTypes
        {
            get { return null; }
        }

        #endregion

        public GetVM()
            : base()
        {
            // The operation name is read from resources once, when the command object is created.
            _opName = ResourceHelper.ResourceService.GetString("Core_GetVm_Ctor_OperationName");
        }

        /// <summary>
        /// GetMoListFromCmdletParameter is called when we need to retrieve the object that we are working against.
        /// For example: When we need to retrieve VMHosts with specific name - POST Get-VMHost GetMoList is called
        /// and this functions returns list of VMHostInterop with this name. If we do not care about an instance, then
        /// a wild card will be specified for the instance name. Under the hood PowerCLI will retrieve all instances,
        /// and filter them.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
            out String parameterName,
            out bool isServerParameterObnOnly)
        {
            List<VIObjectCoreInterop> list = new List<VIObjectCoreInterop>();
            // parameterName collects the given filters, for example "Location, Datastore" when
            // both are set.
            parameterName = "";
            // moList stays null, not empty, when none of Location, Datastore or DistributedSwitch
            // is set.
            moList = null;

            if (Location != null)
            {
                list.AddRange(Location.ConvertToVersion<VIObjectCoreInterop>());
                parameterName = "Location";
            }

            if (Datastore != null)
            {
                list.AddRange(Datastore.ConvertToVersion<VIObjectCoreInterop>());
                parameterName +=
                    parameterName == ""
                        ? "Datastore"
                        : ", Datastore";
            }

            if (DistributedSwitch != null)
            {
                list.AddRange(DistributedSwitch.ConvertToVersion<VIObjectCoreInterop>());
                // DVS_PARAMSET_NAME holds "DistributedSwitch", so the text is the same whether or
                // not this filter comes first.
                parameterName +=
                    parameterName == ""
                        ? DVS_PARAMSET_NAME
                        : ", DistributedSwitch";
            }

            if (list.Count != 0)
            {
                moList = list.ToArray();
            }

            isServerParameterObnOnly = false;
        }

        // The cmdlet logic does not use the generic disconnected server processing code
        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            throw new NotImplementedException("The cmdlet logic is implemented in GetVMWorker class");
        }

        #region IParallelResourceInvoker Methods

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            // Name, persistent id, id and recursion settings go to the worker, which runs once per
            // connection.
            return new GetVMWorker(outputSink, connectionId,
                moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(),
                _name,
                ExtractPersistentId(),
                _id,
                _noRecursion);
        }

        public void WriteOutput(object obj)
        {
            base.WriteObject(obj);
        }

        #endregion

        protected override void ProcessRecordErrorHandled()
        {
            // RelatedObject input is resolved directly through each object's ToVirtualMachine,
            // without container processing or workers.
            if (ParameterSetName == RELATED_PARAMSET_NAME)
            {
                try
                {
                    foreach (VmRelatedObjectBase iRelatedObject in RelatedObject)
                    {
                        // Related objects that are not VmRelatedObject yield no output and raise
                        // no error.
                        if (iRelatedObject is VmRelatedObject)
                        {
                            // A VimException from one related object is reported, and the
                            // remaining objects are still processed.
                            try
                            {
                                foreach (VirtualMachine vm in (iRelatedObject as VmRelatedObject).ToVirtualMachine())
                                {
                                    WriteObject(vm);
                                }
                            }
                            catch (VimException e)
                            {
                                Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any other exception stops the remaining related objects and is handed to
                    // ProcessException.
                    ProcessException(e);
                }
            }
            else
            {
                base.ProcessRecordErrorHandled();
            }
        }
    }
}
