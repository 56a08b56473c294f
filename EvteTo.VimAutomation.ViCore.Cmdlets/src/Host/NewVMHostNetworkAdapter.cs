/*
 * Adds a host virtual network adapter connected to a port group or a distributed port key on a
 * standard or distributed virtual switch. When no VMHost is given, GetMoListFromCmdletParameter
 * takes the host that owns the standard switch. The validation overrides reject conflicting or
 * incomplete parameter combinations. DoWork sends one service call on the host's client and writes
 * the adapter it returns. The Mtu and traffic-type setters record "specified" flags, so an omitted
 * value reaches the service as null rather than as 0 or false. Error callbacks and catch blocks
 * decide which failures end the pipeline and which are only written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorHandler=EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling.ErrorHandler;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    /// <summary>
    /// Cmdlet for adding a new network adapter to a VMHost.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "VMHostNetworkAdapter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
    public class NewVMHostNetworkAdapter : Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Private Members

        /// <summary>
        /// Starts at DefaultVmHostValue.Instance rather than null; the rest of the class uses
        /// CommonUtil.IsEmpty(_vmHost) to tell whether a host was supplied.
        /// </summary>
        private VMHost _vmHost = DefaultVmHostValue.Instance;
        private string _portGroup;
        private string _portKey;
        private VirtualSwitchBase _virtualSwitch;
        private string _ip;
        private string _subnetMask;
        private string _mac;
        private int _mtu;
        /// <summary>
        /// Set only by the Mtu setter, so DoWork can tell an omitted Mtu from a bound value.
        /// </summary>
        private bool _mtuSpecified;
        private SwitchParameter _consoleNic;
        private bool _vMotionEnabled;
        /// <summary>
        /// The three traffic "specified" flags work the same way; with them, an explicit $false is
        /// still treated as given.
        /// </summary>
        private bool _vMotionEnabledSpecified;
        private bool _faultToleranceLoggingEnabled;
        private bool _faultToleranceLoggingEnabledSpecified;
        private bool _managementTrafficEnabled;
        private bool _managementTrafficEnabledSpecified;
        private SwitchParameter _ipv6ThroughDhcp;
        private SwitchParameter _automaticIPv6;
        private string[] _ipv6;
        private VIServer[] _server;
        
        #endregion

        #region Public Properties

        /// <summary>
        /// Specifies the target VMHost that will be affected by this operation. 
        /// If not specified, the cmdlet will try to determine the VMHost based on 
        /// the -Virtual Switch parameter.
        /// </summary>
        [ViParameter(Mandatory = false)]
        [ObnArgumentTransformation(typeof(VMHost))]
        [ProviderContext]
        [Parameter(ValueFromPipeline = true, Position = 0)]
        [ValidateNotNull]
        [Alias("Host")]
        [VmHostContextParameter]
        public VMHost VMHost
        {
            [DebuggerStepThrough]
            get { return _vmHost; }
            [DebuggerStepThrough]
            set { _vmHost = value; }
        }

        /// <summary>
        /// Portgroup name that belongs to the virtual switch
        /// </summary>
        [Parameter(Position = 1)]
        [ValidateNotNull]
        public string PortGroup
        {
            [DebuggerStepThrough]
            get { return _portGroup; }
            [DebuggerStepThrough]
            set { _portGroup = value; }
        }

        /// <summary>
        /// Key value of the port. Only available for distributed port. 
        /// </summary>
        [Parameter]
        [ValidateNotNull]
        public string PortKey
        {
            [DebuggerStepThrough]
            get { return _portKey; }
            [DebuggerStepThrough]
            set { _portKey = value; }
        }

        /// <summary>
        /// Service console VirtualSwitch to add the VMkernel port to.
        /// </summary>
        [ViParameter(Mandatory = true)]
        [ObnArgumentTransformation(typeof(VirtualSwitch),
                                   typeof(DistributedSwitch),
                                   ContextPrincipalName = "VMHost")]
        [Parameter(Position = 2)]
        [ValidateNotNull]
        public VirtualSwitchBase VirtualSwitch
        {
            [DebuggerStepThrough]
            get { return _virtualSwitch; }
            [DebuggerStepThrough]
            set { _virtualSwitch = value; }
        }

        /// <summary>
        /// IP Address used by the Service Console VirtualNic.
        /// </summary>
        [Parameter(Position = 3)]
        [ValidateNotNull]
        public string IP
        {
            [DebuggerStepThrough]
            get { return _ip; }
            [DebuggerStepThrough]
            set { _ip = value; }
        }

        /// <summary>
        /// Subnet Mask for the Service Console IP Address.
        /// </summary>
        [Parameter(Position = 4)]
        [ValidateNotNull]
        public string SubnetMask
        {
            [DebuggerStepThrough]
            get { return _subnetMask; }
            [DebuggerStepThrough]
            set { _subnetMask = value; }
        }

        /// <summary>
        /// Optional static MAC address
        /// </summary>
        [ValidateNotNull]
        [Parameter(Position = 5)]
        public string Mac
        {
            [DebuggerStepThrough]
            get { return _mac; }
            [DebuggerStepThrough]
            set { _mac = value; }
        }

        /// <summary>
        /// MTU value to use for the new adapter
        /// </summary>
        [ValidateRange(1, Int32.MaxValue)]
        [Parameter]
        [ValidateNotNull]
        public int Mtu
        {
            [DebuggerStepThrough]
            get { return _mtu; }
            // Binding -Mtu 9000 stores 9000 and sets _mtuSpecified, and DoWork then passes 9000;
            // without -Mtu it passes null.
            set
            {
                _mtu = value;
                _mtuSpecified = true;
            }
        }

        /// <summary>
        /// Indicates that the nic should be configured for ESX console interface use.
        /// </summary>
        [Parameter]
        public SwitchParameter ConsoleNic
        {
            [DebuggerStepThrough]
            get { return _consoleNic; }
            [DebuggerStepThrough]
            set { _consoleNic = value; }
        }

        /// <summary>
        /// Enables vMotion traffic for this virtual nic.
        /// </summary>
        [Parameter]
        [ValidateNotNull]
        public bool VMotionEnabled
        {
            [DebuggerStepThrough]
            get { return _vMotionEnabled; }
            // Sets _vMotionEnabledSpecified even for $false, so a ConsoleNic check sees
            // -VMotionEnabled:$false as a conflict.
            set
            {
                _vMotionEnabled = value;
                _vMotionEnabledSpecified = true;
            }
        }

        /// <summary>
        /// Enables Fault Tolerance logging traffic for this virtual nic.
        /// </summary>
        [Parameter]
        [ValidateNotNull]
        public bool FaultToleranceLoggingEnabled
        {
            [DebuggerStepThrough]
            get { return _faultToleranceLoggingEnabled; }
            set
            {
                _faultToleranceLoggingEnabled = value;
                _faultToleranceLoggingEnabledSpecified = true;
            }
        }

        /// <summary>
        /// If set, the virtual network adapter will use the information from IPv6 DHCP.
        /// </summary>
        [Parameter]
        public SwitchParameter IPv6ThroughDhcp
        {
            [DebuggerStepThrough]
            get { return _ipv6ThroughDhcp; }
            [DebuggerStepThrough]
            set { _ipv6ThroughDhcp = value; }
        }

        /// <summary>
        /// If set, the virtual network adapter will use the information from IPv6 RA.
        /// </summary>
        [Parameter]
        public SwitchParameter AutomaticIPv6
        {
            [DebuggerStepThrough]
            get { return _automaticIPv6; }
            [DebuggerStepThrough]
            set { _automaticIPv6 = value; }
        }

        /// <summary>
        /// IPv6 addresses to use for this network adapter.
        /// </summary>
        [Parameter]
        [ViParameter(Critical = true)]
        public string[] IPv6
        {
            [DebuggerStepThrough]
            get { return _ipv6; }
            [DebuggerStepThrough]
            set { _ipv6 = value; }
        }

        /// <summary>
        /// Enables Management traffic for this virtual nic.
        /// </summary>
        [Parameter]
        [ValidateNotNull]
        public bool ManagementTrafficEnabled
        {
            [DebuggerStepThrough]
            get { return _managementTrafficEnabled; }
            set
            {
                _managementTrafficEnabled = value;
                _managementTrafficEnabledSpecified = true;
            }
        }

        /// <summary>
        /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server
        {
            [DebuggerStepThrough]
            get { return _server; }
            [DebuggerStepThrough]
            set { _server = value; }
        }

        #endregion

        /// <summary>
        /// The skip list holds exactly the four properties whose setters also set a "specified"
        /// flag.
        /// </summary>
        public NewVMHostNetworkAdapter()
        {
            _opName = Strings.Core_NewVMHostNetworkAdapter_OperationName;

            // Property Mtu cannot have double values/
            _parameterBackupHelper.SetPropertySkipList(new[] {"Mtu", "VMotionEnabled", "FaultToleranceLoggingEnabled", "ManagementTrafficEnabled"});
        }


        #region Overridden methods

        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Without a VMHost, take the host that owns the standard virtual switch.
            if (CommonUtil.IsEmpty(_vmHost) && _virtualSwitch is VirtualSwitch)
            {
                // Looks up the client by the connection part of the switch's Uid, so the host
                // query goes to the server that owns the switch.
                VIAutomation switchClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(Sdk.Types.V1.DistinguishedName.GetConnectionDn(_virtualSwitch.Uid));
                // Fetches the host by the switch's VMHostId, takes the first result, and
                // overwrites _vmHost; DoWork later uses this host's Name for its prompt.
                _vmHost = switchClient.InventoryService.GetVMHost(new string[] { ((VirtualSwitch)_virtualSwitch).VMHostId }, null, null, true, null, null, null, null, null)[0];
            }

            // The list always holds a single element, the host, which is why DoWork can cast
            // moList[0] to VMHostInterop.
            moList = new Sdk.Interop.V1.VIObjectCoreInterop[] { MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost) };
            parameterName = "VMHost";
            isServerParameterObnOnly = false;
        }

        protected override Type[] AffectedObjectTypes
        {
            get { return new[] { typeof(VMHost) }; }
        }

        // Validates the parameters before work starts.
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // Each format check runs only for a non-empty value, so omitted address fields are
            // left to the service.
            if (!string.IsNullOrEmpty(_ip))
            {
               SharedParameterHelper.TryValidateIpAddress(_ip);
            }

            if (!string.IsNullOrEmpty(_subnetMask))
            {
               SharedParameterHelper.TryValidateSubnetMask(_subnetMask);
            }

            if (!string.IsNullOrEmpty(_mac))
            {
               SharedParameterHelper.TryValidateStaticMacAddress(_mac);
            }

            // A console NIC may not carry vMotion, MTU, fault tolerance or management traffic
            // settings. The specified flags are tested rather than the values, so -ConsoleNic -Mtu
            // 1500 throws even though 1500 is valid.
            if (_vMotionEnabledSpecified && _consoleNic)
            {
                throw new System.Management.Automation.ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_IncompatibleParameters);
            }

            if (_mtuSpecified && _consoleNic)
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_MtuNotApplicable);
            }

            if (_faultToleranceLoggingEnabledSpecified && _consoleNic)
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_FaultToleranceOnConsoleNic);
            }

            if (_managementTrafficEnabledSpecified && _consoleNic)
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_ManagementTrafficOnConsoleNic);
            }
            
            // Together with the next check, this requires exactly one of PortKey and PortGroup:
            // both empty throws, and both set throws.
            if (string.IsNullOrEmpty(_portKey) && string.IsNullOrEmpty(_portGroup))
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_PortOrPortGroupNotSpecified);
            }

            if (!string.IsNullOrEmpty(_portKey) && !string.IsNullOrEmpty(_portGroup))
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_PortAndPortGroupSpecified);
            }

            // A port key is accepted only with a DistributedSwitch.
            if (!string.IsNullOrEmpty(_portKey) && !(_virtualSwitch is DistributedSwitch))
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_InvalidPortKeySwitchSpecified);
            }

            // Without a host, only a standard VirtualSwitch can supply one through its VMHostId,
            // so a distributed switch then needs -VMHost.
            if (CommonUtil.IsEmpty(_vmHost) && !(_virtualSwitch is VirtualSwitch))
            {
                throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_VMHostNotSpecified);
            }

            // Check that the given VMHost owns the given standard VirtualSwitch.
            if (_virtualSwitch is VirtualSwitch && _vmHost != null && ((VirtualSwitch)_virtualSwitch).VMHostId != _vmHost.Id)
            {
               throw Util10.ExceptionHelper.NewInvalidArgument("Core_NewVMHostNetworkAdapter_TryValidateParameterListEx_OnProcessRecord_InvalidVMHostVirtualSwitchCombination", Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterListEx_OnProcessRecord_InvalidVMHostVirtualSwitchCombination, _virtualSwitch.Name, _vmHost.Name);
            }

            // Reached only when no check threw.
            return true;
        }

        /// <summary>
        /// The IPv6 entries are checked once at begin processing rather than per record; each one
        /// is validated with the parameter name "IPv6" used for error reporting.
        /// </summary>
        protected override void TryValidateParameterList_OnBeginProcessing()
        {
           if (_ipv6 != null)
           {
              foreach (string ip in _ipv6)
              {
                 SharedParameterHelper.TryValidateIPv6Address(ip, true, "IPv6");
              }
           }
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            string action;
            string caption;

            // The outer scope routes VimExceptions through ErrorCallback, which sorts them into
            // non-terminating and terminating errors.
            using (new ErrorCallbackScope(new CustomErrorCallback(new ErrorHandler(ErrorCallback))))
            {
                action = String.Format(Strings.Core_NewVMHostNetworkAdapter_DoWork_ActionMessage, _opName, _vmHost.Name);
                caption = Strings.Core_NewVMHostNetworkAdapter_DoWork_ActionCaption;

                if (ShouldProcess(action, action, caption))
                {
                    try
                    {
                        // Inside this scope, any exception from the service call is given Critical
                        // severity.
                        using (new ErrorCallbackScope(new StandardErrorCallback().SetTransformation(typeof(Exception), VimExceptionSeverity.Critical)))
                        {
                           // Each optional value is sent as null when not given. The IPv6 switches
                           // become true or null, never false, so an absent switch leaves the
                           // host's setting to the service.
                           WriteObject(moList[0].Client.VirtualNetworkService.NewVMHostNetworkAdapter((VMHostInterop)moList[0], _portGroup, _portKey, MoHelper.ConvertToVersion<VirtualSwitchBaseInterop>(_virtualSwitch), _ip, _subnetMask, _mac, _mtuSpecified ? new int?(_mtu) : null, _consoleNic, _vMotionEnabledSpecified ? new bool?(_vMotionEnabled) : null, _faultToleranceLoggingEnabledSpecified ? new bool?(_faultToleranceLoggingEnabled) : null, _ipv6ThroughDhcp ? new bool?(true) : null, _automaticIPv6 ? new bool?(true) : null, _ipv6, _managementTrafficEnabledSpecified ? new bool?(_managementTrafficEnabled) : null));
                        }
                    }
                    catch (Types.V1.ErrorHandling.HostCommunication e)
                    {
                       // In the case of Host Communication errors, the host most likely has changed its networking configuration.
                       _messageHelper.WriteNonTerminatingError(e);
                    }
                    catch (Types.V1.ErrorHandling.ManagedObjectNotFound moNotFound)
                    {
                        // A missing-object error for this host is written as non-terminating; a
                        // missing switch or any other object ends the pipeline as a terminating
                        // error.
                        if (moNotFound.Obj == _vmHost.Id)
                        {
                           _messageHelper.WriteNonTerminatingError(moNotFound);
                        }
                        else
                        {
                           throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(moNotFound);
                        }
                    }
                }
            }

            // The adapter is written directly above, so no tasks are returned to the base cmdlet.
            return new List<TaskInterop>();
        }

        /// <summary>
        /// Connection failures and NotSupported errors are written as non-terminating and return
        /// true. Every other VimException is rethrown as a distributed terminating error, so the
        /// write and the return are not reached for it.
        /// </summary>
        private bool ErrorCallback(VimException error)
        {
           bool throwError = true;

           if (error is ViServerConnectionException)
           {
              throwError = false;
           }

           if (error is Types.V1.ErrorHandling.NotSupported)
           {
              throwError = false;
           }

           if (throwError)
           {
              throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<VimException>(error);
           }

           _messageHelper.WriteNonTerminatingError(error);
            
           return true;
        }

        #endregion


    }
}
