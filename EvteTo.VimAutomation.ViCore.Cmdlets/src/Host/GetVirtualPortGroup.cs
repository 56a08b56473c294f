namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using PVC = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Management.Automation;
   using System.Reflection;


   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;
   using EvteTo.VimAutomation.ViCore.Interop;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
   using EvteTo.VimAutomation.Sdk.Interop;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

   /// <summary>
    /// <para>Retrieves VirtualPortGroup objects.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "VirtualPortGroup",
       DefaultParameterSetName = DEFAULT_PARAMETER_SET, ConfirmImpact = ConfirmImpact.None)]
    public class GetVirtualPortGroup : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
    {
        #region Constants

        private const string DEFAULT_PARAMETER_SET = "Default";
        private const string ID_PARAMETER_SET = "ById";
        private const string RELATED_OBJECT_PARAM_SET = "RelatedObjectParamSet";

        #endregion

        #region Parameters

        /// <summary>
        /// <para type="description">
        /// An array of EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitchBase object(s) 
        /// or an array of object(s) that contain one or both of the following NoteProperties:
        /// * VirtualSwitch - References either a DistributedSwitch or VirtualSwitch object.
        /// * PortGroup - References an array of strings that specify the names of the port groups 
        /// on the switch.
        /// </para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAMETER_SET)]        
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new Type[] { typeof(PVC.DistributedSwitch), typeof(PVC.VirtualSwitch) }, Critical = true, ContextPrincipalName = "VMHost", ContextOptional = true)]
        public VirtualSwitchBase[] VirtualSwitch
        {
            get { return _virtualSwithch; }
            set { _virtualSwithch = value; }
        }

        private VirtualSwitchBase[] _virtualSwithch;

        /// <summary>
        /// <para type="description">
        /// An array of string objects or an array of objects that reference string values
        /// naming the port group(s) to be retrieved.
        /// </para>
        /// </summary>
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string[] _name;
        
        /// <summary>
        /// <para type="description">
        /// An array of VirtualMachine objects or objects that contain a VM NoteProperty
        /// that references at least one VirtualMachine object. When VMs are specified, the results are filtered to only
        /// include virtual port groups that are connected to one or more network adapters on the specified VMs.
        /// </para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new Type[] { typeof(VirtualMachine) }, Critical = true)]
        public VirtualMachine[] VM
        {
            get { return _vm; }
            set { _vm = value; }
        }

        private VirtualMachine[] _vm;

        /// <summary>
        /// <para type="description">
        /// An array of VMHost objects or objects that contain a VMHost NoteProperty
        /// that references at least one VMHost object. 
        /// </para>
        /// </summary>
        private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
        [Parameter(ValueFromPipeline = true, Position = 0, ParameterSetName = DEFAULT_PARAMETER_SET)]
        [VmHostContextParameter]
        [ProviderContext]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new Type[] { typeof(VMHost) }, Critical = true)]
        [Alias("Host")]
        public VMHost[] VMHost
        {
            get { return _vmHost; }
            set { _vmHost = value; }
        }
        
        /// <summary>
        /// <para type="description">
        /// An array of DatacenterImpl objects or objects that contain a Datacenter NoteProperty
        /// that references at least one DatacenterImpl object.
        /// </para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new Type[] { typeof(Datacenter) }, Critical = true)]
        public Datacenter[] Datacenter
        {
            get { return _datacenter; }
            set { _datacenter = value; }
        }

        private Datacenter[] _datacenter;

        /// <summary>
        /// <para type="description">
        /// Specifies this switch is not a member of a datacenter. This parameter defaults to false.
        /// </para>
        /// </summary>
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
        public SwitchParameter Standard
        {
            get { return _standard; }
            set { _standard = value; }
        }

        private bool _standard;

        /// <summary>
        /// <para type="description">
        /// Specifies this switch is a member of a datacenter. This parameter defaults to false.
        /// </para>
        /// </summary>
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
        public SwitchParameter Distributed
        {            
            get { return _distributed; }
            set { _distributed = value; }
        }

        private bool _distributed;

        /// <summary>
        /// <para type="description">
        /// An array of string objects or an array of objects that reference string values
        /// identifying the port group(s) to be retrieved.
        /// </para>
        /// </summary>
        [Parameter(ParameterSetName = ID_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [ViParameter(Mandatory = true)]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string[] _id;

        /// <summary>
        /// Target server(s) for the cmdlet. If this parameter is not set, all connected servers will be used.
        /// </summary>
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
        [Parameter(ParameterSetName = ID_PARAMETER_SET)]
        [ObnArgumentTransformation(new Type[] { typeof(ViCore.Types.V1.VIServer) }, Critical = true)]
        public ViCore.Types.V1.VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }
        private ViCore.Types.V1.VIServer[] _server;

        /// <summary>
        /// Related objects from which port groups are retrieved.
        /// </summary>
        [Parameter(ParameterSetName = RELATED_OBJECT_PARAM_SET, Mandatory = true, ValueFromPipeline = true)]
        public VirtualPortGroupRelatedObjectBase[] RelatedObject
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Wires in the binder that can skip binding VMHost from the provider context, and keeps
        /// ids unsimplified so they can match the Id values given by the user.
        /// </summary>
        public GetVirtualPortGroup()
        {
            _parameterBinder = new CustomParameterBinder(_parameterHelper);
            _parameterBinder.Cmdlet = this;
            _uidDispatchHelper.SimplifyIds = false;
        }

        #region Look-up override

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gathers every given container (VMHost, VM, VirtualSwitch, Datacenter) into one parent
        /// list, and names the parameters that supplied them for use in error messages.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(
           out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
           out string parameterName, out bool isServerParameterObnOnly)
        {
            var parents = new List<VIObjectCore>();
            // Names are joined in the order the parameters are checked, for example "VMHost, VM,
            // Datacenter" when those three are set.
            parameterName = "";

            // _vmHost starts as the default VMHost value rather than null, so this branch also
            // runs when no host is given.
            if (_vmHost != null)
            {
                parents.AddRange(_vmHost);
                parameterName = "VMHost";
            }

            if (_vm != null)
            {
                parents.AddRange(_vm);
                parameterName = parameterName == "" ? "VM" : parameterName + ", VM";
            }

            if (_virtualSwithch != null)
            {
                parents.AddRange(_virtualSwithch);
                parameterName = parameterName == "" ? "VirtualSwitch" : parameterName + ", VirtualSwitch";
            }

            if (_datacenter != null)
            {
                parents.AddRange(_datacenter);
                parameterName = parameterName == "" ? "Datacenter" : parameterName + ", Datacenter";
            }

            // An empty parent list becomes null, which the worker passes on as "no parent filter".
            moList = parents.Count == 0 ? null : MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(parents);
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Standard and Distributed exclude each other, because each one narrows the search to one
        /// switch kind only.
        /// </summary>
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            if (_distributed && _standard)
            {
                throw ExceptionHelper.CreateClientSideException(
                   "Core_GetVirtualSwitch_TryValidateParameterList_StandardDistributedSpecified",
                   Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(VimException),
                   ResourceHelper.ResourceService);
            }
            return true;
        }

        /// <summary>
        /// Work is done per connection by GetVirtualPortGroupWorker through CreateWorker, so this
        /// overload should never be reached.
        /// </summary>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {           
            // This should not happen because all other methods are overridden
            throw new NotImplementedException("The cmdlet logic is implemented in GetVirtualPortGroupWorker class");
        }

        /// <summary>
        /// Missing ids are checked with custom logic first; names use the default not-found check
        /// against the output cache.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            ReportErrorIfIdNotFound();
            _outputHelper.ReportErrorIfNotFound(this.Name);
            base.EndProcessingErrorHandled();
        }

        /// <summary>
        /// Reports non-terminating error if one of the items in parameter Id is not found in the OutputCache.
        /// Implements custom logic because ports have proper IDs but produce compound names in VcService
        /// so the default method will always report error for each ID.
        /// </summary>
        private void ReportErrorIfIdNotFound()
        {
            if (this.Id != null)
            {
                PropertyInfo vpgIdPropInfo = typeof(VIObject).GetProperty("Id");
                PropertyInfo vpgUidPropInfo = typeof(VIObjectCore).GetProperty("Uid");

                foreach (string id in this.Id)
                {
                    // Only ids without wildcards are checked, since a wildcard that matches
                    // nothing is not an error.
                    if (!WildcardPattern.ContainsWildcardCharacters(id))
                    {
                        // The literal id is still turned into a WildcardPattern so that the match
                        // ignores case.
                        var valuePattern = new WildcardPattern(id, WildcardOptions.Compiled | WildcardOptions.IgnoreCase);
                        bool idFound = false;
                        foreach (object output in _outputHelper.OutputCache.Values)
                        {
                            // Output of type VirtualPortGroup is compared by Uid; any other output
                            // type is compared by Id.
                            PropertyInfo prop = output is VirtualPortGroup ? vpgUidPropInfo : vpgIdPropInfo;
                            string value = (string)prop.GetValue(output, null);
                            if (valuePattern.IsMatch(value))
                            {
                                idFound = true;
                                break;
                            }
                        }

                        if (!idFound)
                        {
                            _outputHelper.WriteNotFoundError("Id", id);
                        }
                    }
                }
            }
        }

        #endregion

        #region Custom Binder

        private class CustomParameterBinder : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.ParameterBinder
        {
            public CustomParameterBinder(ParameterHelper parameterHelper)
               : base(parameterHelper)
            { }

            /// <summary>
            /// The VMHost context value must not be bound when VM or VirtualSwitch already sets the
            /// scope, or it would narrow the results a second time.
            /// </summary>
            protected override bool ShouldBindHostContextParameter()
            {
               bool shouldBindHost = true;                              

               // Set VMHost parameter only if no VM or VirtualSwitch are specified
               if (((GetVirtualPortGroup)Cmdlet).VM != null || ((GetVirtualPortGroup)Cmdlet).VirtualSwitch != null)
               {
                  shouldBindHost = false;
               }

               return shouldBindHost;
            }
        }
        #endregion

        #region Worker Setup/Execution
        /// <summary>
        /// Builds one worker per connection; it receives the filters as captured when the worker is
        /// created.
        /// </summary>
        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            return new GetVirtualPortGroupWorker(outputSink, connectionId, 
               CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), _name, _distributed, 
               _standard, _id);
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>
        /// Related objects are resolved directly, without the worker path. Items that are not
        /// VirtualPortGroupRelatedObject are skipped without a word.
        /// </summary>
        protected override void ProcessRecordErrorHandled()
        {
            if (ParameterSetName == RELATED_OBJECT_PARAM_SET)
            {
                try
                {
                    foreach (var relatedObject in RelatedObject)
                    {
                        if (relatedObject is VirtualPortGroupRelatedObject)
                        {
                            // A VimException on one related object is reported, and the loop then
                            // moves on to the rest.
                            try
                            {
                                foreach (var result in 
                                    ((VirtualPortGroupRelatedObject)relatedObject).ToVirtualPortGroup())
                                {
                                    WriteObject(result);
                                }
                            }
                            catch (VimException e)
                            {
                                CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                            }
                        }

                    }
                }
                catch (System.Exception e)
                {
                    base.ProcessException(e);
                }
            }
            else
                base.ProcessRecordErrorHandled();
        }
        #endregion

    }

    /// <summary>
    /// Worker implementation that gets port groups.
    /// </summary>
    public class GetVirtualPortGroupWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
    {
        private readonly string[] _name;
        private readonly string[] _id;

        private readonly bool _distributed;
        private readonly bool _standard;

        public GetVirtualPortGroupWorker(ThreadSafeList outputSink, string connectionId,
            List<ViCore.Interop.V1.VIObjectCoreInterop> moList,
            string[] name, bool distributed, bool standard, string[] id) 
            : base(outputSink, connectionId, moList)
        {
            _name = name;
            _id = id;
            _standard = standard;
            _distributed = distributed;
        }

        /// <summary>
        /// Does the actual cmdlet work and produces cmdlet's output.
        /// </summary>
        /// <param name="moList">List of Managed Objects (VMHost or VM object transferred through the pipeline).</param>
        protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            // moList is null when no parent was given, so the search is not narrowed by parent.
            List<VIObjectInterop> parents = moList == null ? null : CommonUtil.DowncastList<ViCore.Interop.V1.VIObjectCoreInterop, VIObjectInterop>(moList);

            // Id lookup ignores name, parent and switch-kind filters, and asks for both kinds.
            // Distributed ones are included only when the API is 4.0 or later.
            if (!CommonUtil.IsEmpty(_id))
            {
                // Not-found errors from the service are collected instead of written at once;
                // missing ids are reported later in EndProcessingErrorHandled.
                using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound))))
                {
                    IEnumerable<VirtualPortGroupBaseInterop> result = Client.VirtualNetworkService.GetVirtualPortGroup(
                       null, _id, null,
                       true, Client.ConnectivityService.IsApiVersionSupported(4, 0));

                    foreach (VirtualPortGroupBaseInterop outputObject in result)
                    {
                        WriteOutput(outputObject);
                    }
                }
            }
            else
            {
                // The two flags say whether to include standard and distributed. With neither
                // switch set, standard is included, and distributed is included if the API is 4.0
                // or later. With -Standard only, the result is (true, false); with -Distributed
                // only, it is (false, true).
                IEnumerable<VirtualPortGroupBaseInterop> vpgs = Client.VirtualNetworkService.GetVirtualPortGroup(_name, null, parents,
                   !_standard && !_distributed || _standard,
                   !_standard && !_distributed ? Client.ConnectivityService.IsApiVersionSupported(4, 0) : _distributed);

                foreach (VirtualPortGroupBaseInterop outputObject in vpgs)
                {
                    WriteOutput(outputObject);
                }
            }
            // No tasks are produced, because all output is written directly.
            return null;
        }
    }
}
