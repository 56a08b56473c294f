namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using VMObject = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;
   using EvteTo.VimAutomation.ViCore.Interop;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Management.Automation;
   using System.Reflection;
   using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;

   /// <summary>
    /// <para>Gets virtual switches and port groups running on the host.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "VirtualSwitch",
       DefaultParameterSetName = DEFAULT_PARAMETER_SET, ConfirmImpact = ConfirmImpact.None)]
    public class GetVirtualSwitch : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
    {
        #region Constants

        private const string DEFAULT_PARAMETER_SET = "Default";
        private const string ID_PARAMETER_SET = "ById";
        private const string RELATED_OBJECT_PARAM_SET = "RelatedObjectParamSet";

        #endregion

        #region Parameters

        /// <summary>
        /// <para type="description">
        /// An array of string objects or an array of objects that reference string values
        /// identifying the virtual switch(es) to be retrieved.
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
        /// An array of VirtualMachine objects or objects that contain a VM NoteProperty
        /// that references at least one VirtualMachine object. When VMs are specified, the results are filtered to only
        /// include virtual switches that are connected to one or more network adapters on the specified VMs.
        /// </para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, Position = 1, ParameterSetName = DEFAULT_PARAMETER_SET)]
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
        /// An array of string objects or an array of objects that reference string values
        /// naming the virtual switch(es) to be retrieved.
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
        /// Specifies this switch is a non-member of a datacenter.
        /// This parameter defaults to false.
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
        ///     Specifies this switch is a member of a datacenter. This parameter defaults to false.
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
        /// Related objects from which virtual switches are retrieved.
        /// </summary>
        [Parameter(ParameterSetName = RELATED_OBJECT_PARAM_SET, Mandatory = true, ValueFromPipeline = true)]
        public VirtualSwitchRelatedObjectBase[] RelatedObject
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Target server(s) for the cmdlet. If this parameters is not set, all connected servers will be used.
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
        /// Takes connections from Server; when Server is not set, the helper is expected to use all
        /// connected servers.
        /// </summary>
        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                return GetConnectionListFromParameter(Server);
            }
        }

        /// <summary>
        /// Wires in the binder that can skip binding VMHost from the provider context, and keeps
        /// ids unsimplified so Id matching works on the full values.
        /// </summary>
        public GetVirtualSwitch()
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
        /// Gathers VMHost, VM and Datacenter into one parent list and builds a parameter label for
        /// error messages. Unlike port groups, the host part is labelled "Host" here.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(
           out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
           out string parameterName, out bool isServerParameterObnOnly)
        {
            var parents = new List<VIObjectCore>();
            parameterName = "";

            // _vmHost starts as the default VMHost value rather than null, so a host entry is
            // usually present.
            if (_vmHost != null)
            {
                parents.AddRange(_vmHost);
                parameterName = "Host";
            }

            if (_vm != null)
            {
                parents.AddRange(_vm);
                parameterName = parameterName == "" ? "VM" : parameterName + ", VM";
            }

            if (_datacenter != null)
            {
                parents.AddRange(_datacenter);
                parameterName = parameterName == "" ? "Datacenter" : parameterName + ", Datacenter";
            }

            // An empty parent list becomes null, so the worker does not narrow its search by
            // parent.
            moList = parents.Count == 0 ? null : MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(parents);
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Standard and Distributed exclude each other; this uses the same resource message as the
        /// port group cmdlet.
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
        /// Work is done per connection by GetVirtualSwitchWorker through CreateWorker, so this
        /// overload should never be reached.
        /// </summary>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {            
            // This should not happen because all other methods are overridden
            throw new NotImplementedException("The cmdlet logic is implemented in GetVirtualSwitchWorker class");
        }

        #endregion

        protected override void EndProcessingErrorHandled()
        {
            // Switch ids match the Id property directly, so the default not-found check can be
            // used here, unlike for port groups.
            _outputHelper.ReportErrorIfNotFound(this.Id, typeof(VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(this.Name);
            base.EndProcessingErrorHandled();
        }

        #region Custom Binder

        private class CustomParameterBinder : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.ParameterBinder
        {
            public CustomParameterBinder(ParameterHelper parameterHelper)
               : base(parameterHelper)
            { }

            /// <summary>
            /// The VMHost context value must not be bound when VM is given, because VM already sets
            /// which switches are relevant.
            /// </summary>
            protected override bool ShouldBindHostContextParameter()
            {
               bool shouldBindHost = true;
               if (((GetVirtualSwitch)Cmdlet).VM != null)
               {
                  shouldBindHost = false;
               }

               return shouldBindHost;
            }
        }
        #endregion

        #region Worker Setup/Execution

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            return new GetVirtualSwitchWorker(outputSink, connectionId, 
               CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), _name, _distributed, _standard, _id);
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>
        /// Related objects are resolved directly, without the worker path. Items that are not
        /// VirtualSwitchRelatedObject are skipped.
        /// </summary>
        protected override void ProcessRecordErrorHandled()
        {
            if (ParameterSetName == RELATED_OBJECT_PARAM_SET)
            {
                try
                {
                    foreach (var relatedObject in RelatedObject)
                    {
                        if (relatedObject is VirtualSwitchRelatedObject)
                        {
                            // A VimException on one related object is reported, and the loop then
                            // moves on to the rest.
                            try
                            {
                                foreach (var result in
                                    ((VirtualSwitchRelatedObject)relatedObject).ToVirtualSwitch())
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

}
