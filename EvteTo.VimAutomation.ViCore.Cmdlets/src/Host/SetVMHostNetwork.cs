/*
 * A PowerShell cmdlet that applies gateway, DNS, host name, domain name and IPv6 settings to one
 * or more host network configuration objects. Parameter values sit in backing fields, and the two
 * bool parameters also set a "specified" flag so that an omitted switch can be told apart from an
 * explicit false. Checks that need only the parameters run in
 * TryValidateParameterList_OnBeginProcessing. Checks that depend on each network object run in
 * TryValidateParameterListEx_OnProcessRecord, which also unwraps DnsDhcpDevice. DoWork then
 * resolves the DHCP device to a name for each confirmed object, passes every setting to the
 * virtual network service, and writes each result to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

   [Cmdlet(VerbsCommon.Set, "VMHostNetwork", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVMHostNetwork : BaseCmdlet
   {
// Regular expression derived from RFC 952
      private const string HOST_NAME_REGEX = @"^([a-zA-Z0-9]([a-zA-Z0-9]|-|_)*)(\.[a-zA-Z0-9]([a-zA-Z0-9]|-|_)*)*$";
// Regular expression derived from RFC 1123
      private const string DOMAIN_NAME_REGEX = @"^([a-zA-Z0-9]([-a-zA-Z0-9]*)\.)+(((\w)*)\w$)";

      private string _consoleGatewayDevice;
      private string _vmKernelGateway;
      private string _consoleGateway;
      private bool _dnsFromDhcp;
      /// <summary>
      /// Set only by the DnsFromDhcp setter. It separates "not given" from an explicit false,
      /// because the plain bool field reads false in both cases.
      /// </summary>
      private bool _dnsFromDhcpSpecified;
      private string _domainName;
      private string _hostName;
      private object _dnsDhcpDevice;
      private string[] _dnsAddress;
      private string[] _searchDomain;
      private VMHostNetworkInfo[] _network;

      private bool _ipv6Enabled;
      /// <summary>
      /// Set only by the IPv6Enabled setter, so DoWork can pass null when IPv6Enabled was not
      /// bound.
      /// </summary>
      private bool _ipv6EnabledSpecified;
      private string _consoleV6Gateway;

      private string _consoleV6GatewayDevice;
      private string _vmKernelV6Gateway;
      private string _vmKernelGatewayDevice;
      private string _vmKernelV6GatewayDevice;

      /// <summary>
      /// Each pipeline item binds here, and the per-record validation and DoWork loop over every
      /// element of the array.
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNull]
      public VMHostNetworkInfo[] Network
      {
         get { return _network; }
         set { _network = value; }
      }

      [ValidateNotNull]
      [Parameter]
      public string ConsoleGateway
      {
         get { return _consoleGateway; }
         set { _consoleGateway = value; }
      }

      [ValidateNotNull]
      [Parameter]
      public string VMKernelGateway
      {
         get { return _vmKernelGateway; }
         set { _vmKernelGateway = value; }
      }

      [ValidateNotNull]
      [Parameter]
      [Obsolete("VMKernelGatewayDevice parameter of Set-VMHostNetwork cmdlet is deprecated and will be removed in a future release.")]
      public string VMKernelGatewayDevice
      {
         get { return _vmKernelGatewayDevice; }
         set
         {
            // The warning is registered whenever a value is bound, before the field is stored.
            RegisterObsoleteWarning(Strings.Core_SetVMHostNetwor_VMKernelGatewayDevice_Obsolete, true);
            _vmKernelGatewayDevice = value;
         }
      }

      [ValidateNotNull]
      [Parameter]
      public string ConsoleGatewayDevice
      {
         get { return _consoleGatewayDevice; }
         set { _consoleGatewayDevice = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public string DomainName
      {
         get { return _domainName; }
         set { _domainName = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public string HostName
      {
         get { return _hostName; }
         set { _hostName = value; }
      }

      // this parameter can be ommitted - nothing will happen, which means the DNS configuraiton for
      // hosts related to specified virtual nics will remain unchanged.
      [ValidateNotNullOrEmpty]
      [Parameter]
      public bool DnsFromDhcp
      {
         get { return _dnsFromDhcp; }
         set
         {
            _dnsFromDhcp = value;
            _dnsFromDhcpSpecified = true;
         }
      }

      [Parameter]
      public Object DnsDhcpDevice
      {
         get { return _dnsDhcpDevice; }
         set { _dnsDhcpDevice = value; }
      }

      [Parameter]
      public string[] DnsAddress
      {
         get { return _dnsAddress; }
         set { _dnsAddress = value; }
      }

      [Parameter]
      public string[] SearchDomain
      {
         get { return _searchDomain; }
         set { _searchDomain = value; }
      }

      [ValidateNotNull]
      [Parameter]
      public bool IPv6Enabled
      {
         get { return _ipv6Enabled; }
         set
         {
            _ipv6Enabled = value;
            _ipv6EnabledSpecified = true;
         }
      }

      [ValidateNotNull]
      [Parameter]
      public string ConsoleV6Gateway
      {
         get { return _consoleV6Gateway; }
         set { _consoleV6Gateway = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public string ConsoleV6GatewayDevice
      {
         get { return _consoleV6GatewayDevice; }
         set { _consoleV6GatewayDevice = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public string VMKernelV6Gateway
      {
         get { return _vmKernelV6Gateway; }
         set { _vmKernelV6Gateway = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public string VMKernelV6GatewayDevice
      {
         get { return _vmKernelV6GatewayDevice; }
         set { _vmKernelV6GatewayDevice = value; }
      }


      #region Constructors
      public SetVMHostNetwork()
      {
         _opName = Strings.Core_SetVmHostNetwork_OperationName;
         // Names the two bool parameters whose setters also record a "specified" flag, so the
         // backup helper leaves them out.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "DnsFromDhcp", "IPv6Enabled" });
      }

      #endregion

      #region BaseCmdlet

      // Validation for the parameter list that doesn't require RemoteObject references
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         base.TryValidateParameterList_OnBeginProcessing();

         // An omitted DnsFromDhcp reads as false, so giving DnsDhcpDevice alone also hits this
         // error, not just DnsFromDhcp:$false.
         if (!DnsFromDhcp && DnsDhcpDevice != null)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                     ViCore.Util10.ExceptionHelper.CreateClientSideException(
                     "Core_SetVmHostNetwork_TryValidateParameterList_OnBeginProcessing_ConflictingDnsDhcpDevice",
                     ErrorCategory.InvalidArgument));
         }

         // This applies only when IPv6 is explicitly disabled. Passing IPv6Enabled:$false together
         // with the console v6 gateway, console v6 gateway device or VMkernel v6 gateway is
         // rejected before any server work.
         if (_ipv6EnabledSpecified && !_ipv6Enabled)
         {
            if (_consoleV6Gateway != null || _consoleV6GatewayDevice != null || _vmKernelV6Gateway != null)
            {
               throw ViCore.Util10.ExceptionHelper.CreateClientSideException(
                  "Core_SetVMHostNetwork_TryValidateParameterList_OnProcessRecord_IPv6Disabled",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(VimException));
            }
         }

         // Checks the format of each IPv6 gateway without contacting the server, and only when
         // that gateway was given.
         if (_vmKernelV6Gateway != null)
         {
            ViCore.Util10.SharedParameterHelper.TryValidateIPv6Address(_vmKernelV6Gateway, false, "VMKernelV6Gateway");
         }

         if (_consoleV6Gateway != null)
         {
            ViCore.Util10.SharedParameterHelper.TryValidateIPv6Address(_consoleV6Gateway, false, "ConsoleV6Gateway");
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(VMHost) }; }
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Converts the bound network infos to interop objects so the base class can resolve them.
         // The parameter name is reported back so errors can point at Network.
         moList = Network.ConvertToVersion<VIObjectCoreInterop>().ToArray();
         parameterName = "Network";
         isServerParameterObnOnly = false;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         foreach (var info in Network)
         {
            var networkInfoInterop = (VMHostNetworkInfoInterop)info;
            // Reads as DnsFromDhcp || (!specified && current DHCP). DHCP counts as in effect if it
            // was explicitly requested, or if the switch was omitted and this network already
            // takes DNS from DHCP. In either case static DnsAddress or SearchDomain values
            // conflict. For example, if the switch is omitted and the host already uses DHCP,
            // adding -DnsAddress throws.
            if (DnsFromDhcp || !_dnsFromDhcpSpecified && networkInfoInterop.DnsFromDhcp)
            {
               if (DnsAddress != null ||
                   SearchDomain != null)
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                     ViCore.Util10.ExceptionHelper.CreateClientSideException(
                     "Core_SetVmHostNetwork_TryValidateParameterList_OnBeginProcessing_ConflictingDhcpParameters",
                     ErrorCategory.InvalidArgument));
               }
            }

            // Writes the unwrapped base object back to the property, so the type check below and
            // DoWork both see the real HostVirtualNic or string. Repeating this for later networks
            // has no further effect.
            if (DnsDhcpDevice is PSObject)
            {
               DnsDhcpDevice = ((PSObject)DnsDhcpDevice).BaseObject;
            }

            // Only a HostVirtualNic or a string is accepted. Any other type ends the pipeline with
            // an invalid-argument error.
            if (DnsDhcpDevice != null &&
                !(DnsDhcpDevice is HostVirtualNic) &&
                !(DnsDhcpDevice is string))
            {
               throw ExceptionHelper.MakeDistributedTerminatingError(
                  ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_ConsoleAdapter", "DnsDhcpDevice"));
            }

            if (_vmKernelGateway != null)
            {
               try
               {
                  // IPAddress.Parse accepts IPv4 or IPv6 text. Any exception it throws is turned
                  // into an invalid-argument error for this parameter.
                  IPAddress.Parse(_vmKernelGateway);
               }
               catch
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError(
                     ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_VMKernelGateway", "VMKernelGateway"));
               }
            }
            if (_consoleGateway != null)
            {
               try
               {
                  // This is the same parse-and-rethrow check as for VMKernelGateway, applied to
                  // the console gateway.
                  IPAddress.Parse(_consoleGateway);
               }
               catch
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError(
                     ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_ConsoleGateway", "ConsoleGateway"));
               }
            }
            if (_hostName != null)
            {
               IPAddress hostNameIP;
               // TryParse leaves hostNameIP null on failure. A host name is therefore accepted if
               // it is either an IP address literal or matches HOST_NAME_REGEX.
               IPAddress.TryParse(_hostName, out hostNameIP);

               if (hostNameIP == null && !Regex.IsMatch(_hostName, HOST_NAME_REGEX))
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError(
                     ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_InvalidHostName", "HostName"));
               }
            }
            // The domain name must match DOMAIN_NAME_REGEX, so a single-label value such as "lab"
            // is refused.
            if (_domainName != null && !Regex.IsMatch(_domainName, DOMAIN_NAME_REGEX))
            {
               throw ExceptionHelper.MakeDistributedTerminatingError(
                  ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_InvalidDomainName", "DomainName"));
            }

            if (_searchDomain != null)
            {
               // Every search domain is checked against the same pattern as DomainName. The first
               // bad entry is named in the error.
               foreach (var domain in _searchDomain)
               {
                  if (_searchDomain != null && !Regex.IsMatch(domain, DOMAIN_NAME_REGEX))
                  {
                     throw ExceptionHelper.MakeDistributedTerminatingError(
                        ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_InvalidSearchDomainName", "SearchDomain", domain));
                  }
               }
            }
            if (_dnsAddress != null)
            {
               foreach (var dnsAddress in _dnsAddress)
               {
                  if (Uri.CheckHostName(dnsAddress) != UriHostNameType.IPv4 &&
                  Uri.CheckHostName(dnsAddress) != UriHostNameType.IPv6)
                  {
                     throw ExceptionHelper.MakeDistributedTerminatingError(
                        ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_TryValidateParameterList_InvalidDNSName", "DnsAddress", dnsAddress));
                  }
               }
            }
         }
         // The result is always true. Any failure has already ended the pipeline by throwing.
         return true;
      }

      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Turning DNS from DHCP on requires naming the device to use. This is checked here rather
         // than in the earlier validation, and it applies only when DnsFromDhcp was explicitly set
         // to true.
         if (_dnsFromDhcpSpecified && _dnsFromDhcp && (_dnsDhcpDevice == null))
         {
            throw ExceptionHelper.MakeDistributedTerminatingError(
               ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetVmHostNetwork_DoWork_RequiredHostVirtualNicParameter", "DnsDhcpDevice"));
         }

         foreach (VMHostNetworkInfoInterop vmHostNetworkInfo in moList)
         {
            var confirmationMessage = string.Format(
                              Strings.Core_SetVmHostNetwork_DoWork_ActionMessage,
                              _opName,
                              vmHostNetworkInfo.HostName);

            var confirmationCaption = Strings.Core_SetVmHostNetwork_DoWork_ActionCaption;

            // The same message serves as both the verbose description and the confirmation query,
            // so -WhatIf and -Confirm can skip an individual host.
            if (ShouldProcess(confirmationMessage, confirmationMessage, confirmationCaption))
            {
               string dnsDhcpDeviceName = null;

               // A HostVirtualNic contributes its DeviceName, and a string is used as the name
               // directly. When no device was given, null is passed on.
               if (_dnsDhcpDevice != null)
               {
                  if (_dnsDhcpDevice is HostVirtualNic)
                  {
                     dnsDhcpDeviceName = ((HostVirtualNic)_dnsDhcpDevice).DeviceName;
                  }
                  else if (_dnsDhcpDevice is string)
                  {
                     dnsDhcpDeviceName = (string)_dnsDhcpDevice;
                  }
               }

               // The omitted bool switches become null rather than false, keeping "not given"
               // distinct from "disabled" in the call. String settings that were not given are
               // passed as null.
               var returnVal = client.VirtualNetworkService.SetVmHostNetwork(
                  vmHostNetworkInfo,
                  _consoleGatewayDevice,
                  _consoleGateway,
                  _vmKernelGateway,
                  _vmKernelGatewayDevice,
                  _domainName,
                  _hostName,
                  _dnsFromDhcpSpecified ? _dnsFromDhcp : (bool?)null,
                  dnsDhcpDeviceName,
                  _dnsAddress,
                  _searchDomain,
                  _ipv6EnabledSpecified ? _ipv6Enabled : (bool?)null,
                  _consoleV6Gateway,
                  _consoleV6GatewayDevice,
                  _vmKernelV6Gateway,
                  _vmKernelV6GatewayDevice);

               // Each host's result goes to the pipeline as soon as it is produced, rather than
               // being collected for the end.
               WriteObject(returnVal);
            }
         }

         // The list is empty because results were already written directly, so no task objects are
         // handed back to the base class.
         return new List<TaskInterop>();
      }
      #endregion

   }
}
