/*
 * A PowerShell cmdlet that creates a template in one of three ways, chosen by parameter set: from
 * a virtual machine (Default), by cloning an existing template (clone), or by registering a
 * template file through a host (register). The validation override checks the location and the
 * name length. GetMoListFromCmdletParameter supplies the single source object for the active set.
 * DoWork then hands that object to a per-set method, which checks that the other inventory
 * arguments share the caller's client, asks ShouldProcess, and adds at most one task from
 * client.VmService. The RunAsync switch reaches each service call through ShouldRunAsync.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    using System.Collections.Generic;
    using System.Management.Automation;

    using EvteTo.VimAutomation.Sdk.Types.V1;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    using EvteTo.VimAutomation.Sdk.Util10;
    using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
    using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
    using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
    using EvteTo.VimAutomation.ViCore.Util10;
    using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
    using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
    using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

    /// <summary>
    /// The New-Template cmdlet creates a new template from either an existing virtual machine
    /// or from another template in the same vCenter Server.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "Template", SupportsShouldProcess = true, DefaultParameterSetName = DEFAULT_PARAMETER_SET, ConfirmImpact = ConfirmImpact.Medium)]
    public class NewTemplate : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        /// <summary>
        /// Parameter set names; PowerShell picks DEFAULT_PARAMETER_SET when the bound arguments do
        /// not single out clone or register.
        /// </summary>
        private const string DEFAULT_PARAMETER_SET = "Default";
        private const string CLONE_PARAMETER_SET = "clone";
        private const string REGISTER_PARAMETER_SET = "register";
        private string _name;
        private StorageResource _datastore;
        private Template _template;
        private VirtualDiskStorageFormat _diskStorageFormat;
        /// <summary>
        /// An enum value always holds something, so this flag is the only way to tell an explicit
        /// DiskStorageFormat from the enum's default; DoWorkCloneParamSet uses it to pass null when
        /// the user gave none.
        /// </summary>
        private bool _diskStorageFormatSpecified = false;
        private string _templateFilePath;
        /// <summary>
        /// Starts as DefaultContainerValue.Instance rather than null, so the DoWork methods can
        /// convert _location even when Location is not bound.
        /// </summary>
        private VIContainer _location = DefaultContainerValue.Instance;
        /// <summary>
        /// Like _location, the VM and VMHost fields start from their Default*Value instances, while
        /// _datastore, _template and _server start null.
        /// </summary>
        private VirtualMachine _vm = DefaultVmValue.Instance;
        private VIServer[] _server;
        private bool _runAsync;
        private VMHost _host = DefaultVmHostValue.Instance;

        /// <summary>
        /// Mandatory and pipeline-bound only in the Default set; at position 1 after Name, it
        /// allows the positional form Name, VM, Location.
        /// </summary>
        [ViParameter(ParameterSetName = DEFAULT_PARAMETER_SET, Mandatory = true)]
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, Mandatory = true,
                         Position = 1, ValueFromPipeline = true)]
        [ObnArgumentTransformation(typeof(VirtualMachine))]
        [ProviderContext(SearchUp = false)]
        public VirtualMachine VM
        {
            get
            {
                return _vm;
            }
            set
            {
                _vm = value;
            }
        }

        /// <summary>
        /// Name is mandatory only in the Default set. In the clone set DoWorkCloneParamSet falls
        /// back to the source template's name, and in the register set it is passed on as given,
        /// possibly null.
        /// </summary>
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, Mandatory = true, Position = 0)]
        [Parameter(ParameterSetName = CLONE_PARAMETER_SET, Mandatory = false, Position = 0)]
        [Parameter(ParameterSetName = REGISTER_PARAMETER_SET, Position = 0)]
        [ValidateNotNullOrEmpty]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// At position 2 in the Default set; the transformation accepts a Datacenter, Folder or
        /// VMHost as the container.
        /// </summary>
        [ViParameter(ParameterSetName = DEFAULT_PARAMETER_SET, Mandatory = true)]
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, Position = 2,
                         ValueFromPipeline = true)]
        [ObnArgumentTransformation(typeof(Datacenter), typeof(Folder), typeof(VMHost), Critical = true)]
        [Parameter(ParameterSetName = CLONE_PARAMETER_SET)]
        [Parameter(ParameterSetName = REGISTER_PARAMETER_SET)]
        [ProviderContext(SearchUp = true)]
        public VIContainer Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        /// <summary>
        /// In the register set this host becomes the source object in moList; in the clone set it
        /// is the optional target host passed to CloneTemplate.
        /// </summary>
        [ViParameter(ParameterSetName = REGISTER_PARAMETER_SET, Mandatory = true)]
        [Parameter(ParameterSetName = CLONE_PARAMETER_SET)]
        [Parameter(ParameterSetName = REGISTER_PARAMETER_SET, ValueFromPipeline = true)]
        [ObnArgumentTransformation(typeof(VMHost))]
        [VmHostContextParameter]
        [ProviderContext(SearchUp = true)]
        public VMHost VMHost
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
            }
        }

        /// <summary>
        /// A datastore or datastore cluster; when it is not given, _datastore stays null and
        /// AssertParametersClientMatch skips it.
        /// </summary>
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
        [Parameter(ParameterSetName = CLONE_PARAMETER_SET)]
        [ObnArgumentTransformation(typeof(Datastore), typeof(DatastoreCluster), Critical = true)]
        public StorageResource Datastore
        {
            get
            {
                return _datastore;
            }
            set
            {
                _datastore = value;
            }
        }

        [Parameter(ParameterSetName = CLONE_PARAMETER_SET)]
        public VirtualDiskStorageFormat DiskStorageFormat
        {
            get
            {
                return _diskStorageFormat;
            }
            // Setting the value also raises _diskStorageFormatSpecified, so even a value equal to
            // the enum default is treated as explicit.
            set
            {
                _diskStorageFormat = value;
                _diskStorageFormatSpecified = true;
            }
        }

        /// <summary>
        /// The source template is required only in the clone set, and GetMoListFromCmdletParameter
        /// returns it as the single source object.
        /// </summary>
        [ViParameter(Mandatory = true, ParameterSetName = CLONE_PARAMETER_SET)]
        [Parameter(Mandatory = true, ParameterSetName = CLONE_PARAMETER_SET,
                         ValueFromPipeline = true)]
        [ValidateNotNull]
        [ObnArgumentTransformation(typeof(Template))]
        public Template Template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
            }
        }

        /// <summary>
        /// Path of the template file to register; it is required only in the register set and is
        /// also shown in the ShouldProcess message.
        /// </summary>
        [Parameter(ParameterSetName = REGISTER_PARAMETER_SET, Mandatory = true, Position = 1)]
        [ValidateNotNullOrEmpty]
        public string TemplateFilePath
        {
            get
            {
                return _templateFilePath;
            }
            set
            {
                _templateFilePath = value;
            }
        }

        /// <summary>
        /// The server or the list of the servers from which to create create the template from.
        /// By default uses the default servers.
        /// </summary>
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        [Parameter]
        public VIServer[] Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
            }
        }
        /// <summary>
        /// The connections to work on are taken from the Server parameter.
        /// </summary>
        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                return GetConnectionListFromParameter(Server);
            }
        }

        /// <summary>
        /// If set, the cmdlet will not wait for the command to finish and return immediately
        /// after sending the request to the server.
        /// </summary>
        [Parameter]
        public SwitchParameter RunAsync
        {
            get { return _runAsync; }
            set { _runAsync = value; }
        }

        /// <summary>
        /// The RunAsync switch value is passed to each VmService call.
        /// </summary>
        protected override bool ShouldRunAsync
        {
            get
            {
                return _runAsync;
            }
        }

        public NewTemplate()
        {
            // _opName is the first format argument of the ShouldProcess messages in the Default
            // and clone sets.
            _opName = ResourceHelper.ResourceService.GetString("Core_NewTemplate_OperationName");
        }

        /// <summary>
        /// Validate that the value provided in Location parameter respects the opreration's constraints.
        /// </summary>
        /// <returns>Always true because validation issues are thrown as exceptions.</returns>
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            switch (ParameterSetName)
            {
                case CLONE_PARAMETER_SET:
                case REGISTER_PARAMETER_SET:
                    // Only the clone and register branches guard against a null location before
                    // checking it as a template parent container.
                    if (_location != null)
                    {
                        SharedParameterHelper.AssertTemplateParentContainer(_location.ConvertToVersion<VIContainerInterop>());
                    }
                    break;
                default:
                    // The Default set always runs the Try form of the container check on the
                    // converted location.
                    SharedParameterHelper.TryValidateTemplateParentContainer(_location.ConvertToVersion<VIContainerInterop>());
                    break;
            }

            // Name length is checked for every set, including the clone set, where _name may be
            // null.
            SharedParameterHelper.TryValidateInventoryItemNameLength(_name);

            return true;
        }

        protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            switch (ParameterSetName)
            {
                case CLONE_PARAMETER_SET:
                    // Each set yields exactly one source object: the Template for clone, the
                    // VMHost for register, otherwise the VM; parameterName names the parameter it
                    // came from.
                    moList = new EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop[] { Template.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>() };
                    parameterName = "Template";
                    break;
                case REGISTER_PARAMETER_SET:
                    moList = new EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop[] { VMHost.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>() };
                    parameterName = "VMHost";
                    break;
                default:
                    moList = new EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop[] { VM.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>() };
                    parameterName = "VM";
                    break;
            }
            // Set to true for all three sets.
            isServerParameterObnOnly = true;
        }

        protected override System.Type[] AffectedObjectTypes
        {
            get
            {
                // Reports Template as the only affected object type for every parameter set.
                return new[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Template) };
            }
        }

        protected override List<Interop.V1.Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            switch(ParameterSetName)
            {
                case CLONE_PARAMETER_SET:
                    return DoWorkCloneParamSet(client, moList);
                case REGISTER_PARAMETER_SET:
                    return DoWorkRegisterParamSet(client, moList);
            }

            // The Default set has no case of its own and reaches this line after the switch.
            return DoWorkDefaultParamSet(client, moList);
        }

        private List<Interop.V1.Task.TaskInterop> DoWorkRegisterParamSet(
            VIAutomation client,
            List<VIObjectCoreInterop> moList)
        {
            // Only the location is checked against the client, because the host comes from moList.
            var interopLocation = _location.ConvertToVersion<VIContainerInterop>();
            AssertParametersClientMatch(client, interopLocation);
            // The cast relies on GetMoListFromCmdletParameter having put the VMHost at index 0 for
            // this set.
            var interopVmHost = (VMHostInterop)moList[0];

            var shouldProcessCaption = Strings.ViCore_NewTemplate_DoWork_Register_ActionCaption;
            // The same formatted text serves as both the verbose description and the confirmation
            // query.
            var shouldProcessMessage = string.Format(Strings.ViCore_NewTemplate_DoWork_Register_ActionMessage, TemplateFilePath);
            var tasks = new List<Interop.V1.Task.TaskInterop>();
            // When ShouldProcess returns false, for example under -WhatIf, an empty task list is
            // returned and nothing is sent.
            if (ShouldProcess(shouldProcessMessage, shouldProcessMessage, shouldProcessCaption))
            {
                tasks.Add(client.VmService.RegisterTemplate(TemplateFilePath, Name, interopLocation, interopVmHost, ShouldRunAsync));
            }
            return tasks;
        }

        private List<Interop.V1.Task.TaskInterop> DoWorkDefaultParamSet(
            VIAutomation client,
            List<VIObjectCoreInterop> moList)
        {
            var interopLocation = _location.ConvertToVersion<VIContainerInterop>();
            // The datastore may be null when it is not bound; the client check below ignores null
            // entries.
            var interopDatastore = _datastore.ConvertToVersion<StorageResourceInterop>();
            // The location and datastore are checked against the client. The VM came from moList, which was
            // already resolved on this connection.
            AssertParametersClientMatch(client, interopLocation, interopDatastore);

            var actionMessage = ResourceHelper.ResourceService.GetString("Core_NewTemplate_DoWork_ActionMessage");
            var actionCaption = ResourceHelper.ResourceService.GetString("Core_NewTemplate_DoWork_ActionCaption");
            // For example, an operation name "New template" and VM "web01" fill the resource
            // string's two placeholders.
            var shouldProcessMessage = string.Format(actionMessage, _opName, VM.Name);
            var tasks = new List<Interop.V1.Task.TaskInterop>();
            if (ShouldProcess(shouldProcessMessage, shouldProcessMessage, actionCaption))
            {
                tasks.Add(
                    client.VmService.NewTemplate(
                        (VirtualMachineInterop)moList[0],
                        Name,
                        interopLocation,
                        interopDatastore,
                        ShouldRunAsync));
            }
            return tasks;
        }

        private List<Interop.V1.Task.TaskInterop> DoWorkCloneParamSet(
            VIAutomation client,
            List<VIObjectCoreInterop> moList)
        {
            var interopLocation = _location.ConvertToVersion<VIContainerInterop>();
            // moList[0] is the Template chosen in GetMoListFromCmdletParameter, already in interop
            // form.
            var interopInteropTemplate = (TemplateInterop)moList[0];
            var interopDatastore = _datastore.ConvertToVersion<StorageResourceInterop>();
            // When VMHost is not bound, this converts the DefaultVmHostValue instance.
            var interopHost = _host.ConvertToVersion<VMHostInterop>();

            // Null means no format was requested, as opposed to the enum's default value.
            VirtualDiskStorageFormat? diskStorageFormat = null;
            if (_diskStorageFormatSpecified)
            {
                diskStorageFormat = DiskStorageFormat;
            }

            // The location, datastore and host are all checked; any that are null are skipped.
            AssertParametersClientMatch(client, interopLocation, interopDatastore, interopHost);

            var actionMessage = ResourceHelper.ResourceService.GetString("Core_NewTemplate_DoWork_Clone_ActionMessage");
            var actionCaption = ResourceHelper.ResourceService.GetString("Core_NewTemplate_DoWork_Clone_ActionCaption");
            var shouldProcessMessage = string.Format(actionMessage, _opName, Template.Name);
            var tasks = new List<Interop.V1.Task.TaskInterop>();
            if (ShouldProcess(shouldProcessMessage, shouldProcessMessage, actionCaption))
            {
                tasks.Add(
                    client.VmService.CloneTemplate(
                        Name ?? interopInteropTemplate.Name,
                        null, // cluster name
                        interopHost,
                        interopLocation,
                        interopDatastore,
                        diskStorageFormat,
                        ShouldRunAsync, 
                        interopInteropTemplate));
            }
            return tasks;
        }

        /// <summary>
        /// Each non-null object's Client is compared with the connection being worked on. The first
        /// mismatch raises a distributed terminating VimException with the InvalidArgument
        /// category, built from the "Core_NewTemplate_DoWork_Clone_Client_Mismatch" resource and
        /// client.ConnectionId. When the loop finishes without a mismatch, the method returns
        /// quietly.
        /// </summary>
        private void AssertParametersClientMatch(VIAutomation client, params VIObjectCoreInterop[] objects)
        {
            foreach (VIObjectCoreInterop o in objects)
            {
                VIObjectInterop obj = (VIObjectInterop)o;
                // Null entries, such as an unbound datastore, are allowed and skipped.
                if (obj != null && ! ((VIObjectCoreInterop)obj).Client.Equals(client))
                {
                    throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                        ExceptionHelper.CreateClientSideException(
                            "Core_NewTemplate_DoWork_Clone_Client_Mismatch",
                            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                            null,
                            null,
                            typeof(ViError),
                            ResourceHelper.ResourceService,
                            client.ConnectionId));
                }
            }
        }
    }
}
