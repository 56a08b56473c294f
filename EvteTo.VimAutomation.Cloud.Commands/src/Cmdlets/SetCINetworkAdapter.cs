using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Net;

using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    ///     <para type="synopsis">
    ///         Sets properties of a <see cref="CINetworkAdapter" />.
    ///     </para>
    /// 
    ///     <para type="description">
    ///         The <c>Set-CINetworkAdapter</c> cmdlet sets properties of a <see cref="CINetworkAdapter" />.
    /// 
    ///         Settable properties of a <see cref="CINetworkAdapter" /> are: MAC address, IP address allocation mode,
    ///         IP address, whether it is connected and whether it is the primary network adapter.
    ///     </para>
    /// </summary>
    /// 
    /// <example>
    ///     <code>PS C:\> Get-CIVM -Name "cloudVM2" | Get-CINetworkAdapter | Set-CINetworkAdapter -Primary</code>
    /// 
    ///     <para>
    ///         Gets all CI VMs named cloudVM2. 
    ///         Gets the network adapters of all of them.
    ///         Sets the primary network adapter on all of them.
    ///     </para>
    /// </example>
    /// 
    /// <example>
    ///     <code>
    ///         PS C:\> $newMacAddress = "00:50:56:20:22:3A"
    ///         PS C:\> Get-CIVM -Name "cloudVM2" | Get-CINetworkAdapter | Set-CINetworkAdapter -MACAddress $newMacAddress
    ///     </code>
    /// 
    ///     <para>
    ///         Gets all CI VMs named cloudVM2.
    ///         Gets the network adapters of all of them.
    ///         Sets on all of them a manually defined MAC address.
    ///     </para>
    /// </example>
    /// 
    /// <example>
    ///     <code>
    ///         PS C:\> Get-CIVM -Name "windows" | Get-CINetworkAdapter | Set-CINetworkAdapter -ResetMACAddress
    ///     </code>
    /// 
    ///     <para>
    ///         Gets all CI VMs named windows. 
    ///         Gets the network adapters of all of them.
    ///         Resets their MAC address.
    ///     </para>
    /// </example>
    /// 
    /// <example>
    ///     <code>PS C:\> $network1 = Get-CIVApp -Name "OS" | Get-CIVAppNetwork -Name "VApp_Network_002"
    ///     PS C:\> Get-CIVM -Name "windows" | Get-CINetworkAdapter | Set-CINetworkAdapter -VAppNetwork $network1</code>
    /// 
    ///     <para>
    ///         Gets all CI VM named windows. 
    ///         Gets the network adapters of all of them.
    ///         Sets to all of them a specified <see cref="CIVAppNetwork">network</see>.
    ///     </para>
    /// </example>
    /// 
    /// <example>
    ///     <code>PS C:\> Get-CIVM -Name "cloudVM5" | Get-CINetworkAdapter | 
    ///             Set-CINetworkAdapter -IPAddressAllocationMode "Manual" -IPAddress "203.0.113.10"</code>
    /// 
    ///     <para>
    ///         Gets a CI VM named cloudVM5.
    ///         Gets its network adapters.
    ///         Sets its IP address allocation mode to manual.
    ///         Sets a manual IP address.
    ///     </para>
    /// </example>
    /// 
    /// <example>
    ///     <code>PS C:\> Get-CIVM -Name "Photon1" | Get-CINetworkAdapter | Set-CINetworkAdapter -Connected</code>
    /// 
    ///     <para>
    ///         Gets a CI VM named Photon1.
    ///         Gets its network adapters.
    ///         Sets the network adapter to be connected to a network.
    ///     </para>
    /// </example>
    [Cmdlet(VerbsCommon.Set, "CINetworkAdapter", SupportsShouldProcess = true, 
       ConfirmImpact = ConfirmImpact.High), OutputType(typeof(CINetworkAdapter))]
    public class SetCINetworkAdapter : CIBaseCmdlet
    {
        /// <summary>
        /// Parameter names used in error messages; they must match the property names below.
        /// </summary>
        private const string IPAddressAllocationModeParameterName = "IPAddressAllocationMode";
        private const string MACAddressParameterName = "MACAddress";
        private const string ResetMACAddressParameterName = "ResetMACAddress";
        /// <summary>
        /// Nullable backing fields mark "not given": null means leave that setting unchanged on the
        /// adapter.
        /// </summary>
        private bool? _isConnected;
        private IPAddressAllocationMode? _ipAddressAllocationMode;
        private bool? _primary;
        private bool _networkSpecified;
        private CIVAppNetwork _vAppNetwork;

        /// <summary>
        ///     <para type="description">
        ///         CI network adapter to modify.
        ///     </para>
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, Mandatory = true), Alias("NIC")]
        public CINetworkAdapter[] NetworkAdapter { get; set; }

        /// <summary>
        ///     <para type="description">
        ///         Connection status of a <see cref="CINetworkAdapter">network adapter</see>.
        ///     </para>
        /// </summary>
        [Parameter]
        public bool Connected
        {
            get
            {
                // The getter reports false when unset, but DoWork passes the nullable field, so an
                // unset value is never sent as false.
                return _isConnected.GetValueOrDefault();
            }
            set
            {
                _isConnected = value;
            }
        }

        /// <summary>
        ///     <para type="description">
        ///         This value is relevant only for networks in a vApp.
        ///         IP address of a <see cref="CINetworkAdapter">network adapter</see>.
        ///         The IP address must be from the range of IP addresses for the network in which the network
        ///         adapter is assigned.
        ///         This parameter should be specified for private networks in a vApp.
        ///     </para>
        /// </summary>
        [Parameter, ValidateNotNull]
        public IPAddress IPAddress { get; set; }

        /// <summary>
        ///     <para type="description">
        ///         This value is relevant only for networks in a vApp.
        ///         IP address allocation mode of a <see cref="CINetworkAdapter">network adapter</see>.
        ///     </para>
        /// </summary>
        [Parameter]
        public IPAddressAllocationMode IPAddressAllocationMode
        {
            get 
            { 
                // POOL is only what the getter shows when nothing was given; the service receives
                // the raw nullable field.
                return _ipAddressAllocationMode.HasValue
                           ? _ipAddressAllocationMode.Value
                           : IPAddressAllocationMode.POOL;
            }
            
            set
            {
                _ipAddressAllocationMode = value;
            }
        }

        /// <summary>
        ///     <para type="description">
        ///         MAC address of a <see cref="CINetworkAdapter">network adapter</see>.
        ///     </para>
        /// </summary>
        [Parameter, ValidateNotNullOrEmpty]
        public string MACAddress { get; set; }

        /// <summary>
        ///     <para type="description">
        ///         This value is relevant only for networks in a vApp.
        ///         <see cref="CIVAppNetwork">vApp network</see> to which the network adapter is connected to.
        ///     </para>
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(CIVAppNetwork), Critical = true)]
        public CIVAppNetwork VAppNetwork
        {
           get { return _vAppNetwork; }
         
           // VAppNetwork may be set to null on purpose; _networkSpecified tells that apart from
           // leaving the parameter out.
           set
            {
               _networkSpecified = true;
               _vAppNetwork = value;
            }         
        }

        /// <summary>
        ///     <para type="description">
        ///         A flag indicating whether a <see cref="CINetworkAdapter">network adapter</see> is the primary one.
        ///     </para>
        /// </summary>
        [Parameter]
        public SwitchParameter Primary
        {
            // Primary is a switch; _primary stays null unless the switch was bound, so it is sent
            // only when given.
            get { return _primary.GetValueOrDefault(); }
            set { _primary = value; }
        }

        /// <summary>
        ///     <para type="description">
        ///         An array of <see cref="CIServer">CIServers</see> in which the operation should be performed.
        ///     </para>
        /// </summary>
        [Parameter(Mandatory = false), ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public CIServer[] Server { get; set; }

        /// <summary>
        ///     <para type="description">
        ///         Reset the MAC address of the specified <see cref="CINetworkAdapter">network adapter</see>.
        ///     </para>
        /// </summary>
        [Parameter]
        public SwitchParameter ResetMACAddress { get; set; }

        /// <summary>
        /// Checks that need more than one parameter run here, before any adapter is processed, so a
        /// bad combination stops the whole call.
        /// </summary>
        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            base.TryValidateParameterList_OnBeginProcessing();

            // Resetting the MAC and setting an explicit MAC at once is rejected, because the two
            // contradict each other.
            if (ResetMACAddress && !String.IsNullOrEmpty(MACAddress))
            {
                throw new CIException(
                "Core_SetCINetworkAdapter_InvalidMacParameterCombination",
                    VimException.ErrorCategory.InvalidArgument,
                    string.Format(Strings.Core_SetCINetworkAdapter_InvalidMacParameterCombination, ResetMACAddressParameterName, MACAddressParameterName),
                    VimException.VimExceptionSeverity.NonRecoverableError,
                    null, null);
            }

            // POOL and MANUAL are refused here; a null mode compares false, so leaving the
            // parameter out passes.
            if (_ipAddressAllocationMode == IPAddressAllocationMode.POOL || _ipAddressAllocationMode == IPAddressAllocationMode.MANUAL)
            {
               throw new InvalidArgument(
                                "Core_SetCINetworkAdapter_InvalidIpAddressAllocationMode",
                                string.Format(Strings.Core_SetCINetworkAdapter_InvalidIpAddressAllocationMode, _ipAddressAllocationMode.Value, IPAddressAllocationModeParameterName),
                                IPAddressAllocationModeParameterName,
                                null);
            }
        }

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, 
            out string parameterName, out bool isServerParameterObnOnly)
        {
            // isServerParameterObnOnly is true: the adapters themselves decide the connection, and
            // Server is accepted only as names.
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(NetworkAdapter);
            parameterName = "NetworkAdapter";
            isServerParameterObnOnly = true;
        }

        protected override List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            string actionText = Strings.Core_SetCINetworkAdapter_Action;
            CIVAppNetworkInterop vAppNetwork = MoHelper.ConvertToVersion<CIVAppNetworkInterop>(VAppNetwork);

            // The target network must be on the same connection as the adapters; otherwise the
            // call fails here before any change.
            if (vAppNetwork != null) AssertSameClient(new[] { "NetworkAdapter", "VAppNetwork" }, client, vAppNetwork);            
            var networkAdapterList = CommonUtil.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, CINetworkAdapterInterop>(moList);

            foreach (var networkAdapter in networkAdapterList)
            {
               // The target text names the adapter index and its VM, so the confirmation prompt
               // shows each adapter separately.
               string target = string.Format(Strings.Core_SetCINetworkAdapter_Target, networkAdapter.Index, networkAdapter.VM.Name);

               // ConfirmImpact is High, so by default every adapter asks for confirmation; a
               // refusal skips only that adapter.
               if (ShouldProcess(target, actionText))
               {                  
                  CINetworkAdapterInterop update;
                  try
                  {
                     update = client.NetworkAdapterService.SetCINetworkAdapter(
                       networkAdapter,
                       _isConnected,
                       IPAddress,
                       _ipAddressAllocationMode,
                       ResetMACAddress,
                       MACAddress,
                       _networkSpecified,
                       vAppNetwork,
                       _primary);
                  }
                  catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException error)
                  {
                     // A failure on one adapter is recorded and the loop goes on, so the other
                     // adapters are still updated.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                     continue;
                  }
               
                  WriteObject(update);
               }
            }

            // An empty list rather than null: changes are applied at once and no tasks are handed
            // back.
            return new List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop>();
        }
    }
}
