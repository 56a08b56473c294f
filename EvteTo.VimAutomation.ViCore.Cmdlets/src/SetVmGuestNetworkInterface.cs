/*
 * Configures the IP address, netmask, gateway and the DHCP policies for IP, DNS and WINS on each
 * given network interface, via client.VmGuestService.SetVmGuestNetworkInterface. Policy parameters
 * carry Specified flags, and the gateway keeps an extra _isGatewayEmpty flag, so "not given",
 * "clear it" and "set it" stay distinct. TryValidateParameterList_OnBeginProcessing first rejects
 * a call with nothing to change and validates DNS and WINS addresses, forcing their policies to
 * Static. DoWork then replaces empty values with "[empty]" markers, forces the IP policy to Static
 * when static addressing is given, and sends one update per interface.
 */
using System.Net;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {

   using System;
   using System.Management.Automation;
   using System.Collections.Generic;
   using Sdk.Util10;
   using Sdk.Util10Ps;
   using Sdk.Types.V1;
   using Sdk.Types.V1.ErrorHandling.VimException;
   using Types.V1;
   using Types.V1.ErrorHandling;
   using Types.V1.VM.Guest;
   using Resources;
   using ViCore.Interop.V1;
   using ViCore.Interop.V1.Task;
   using ViCore.Interop.V1.VM.Guest;
   using ViCore.Util10;
   using ViCore.Cmdlets.Commands.Framework;
   using ErrorCategory = Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

   [Cmdlet(VerbsCommon.Set, "VMGuestNetworkInterface", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVmGuestNetworkInterface : VmGuestNetworkBaseCmdlet {

      #region Parameters

      private VMGuestNetworkInterface[] _vmguestNetworkInterface;

      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      public VMGuestNetworkInterface[] VmGuestNetworkInterface {
         get {
            return _vmguestNetworkInterface;
         }
         set {
            _vmguestNetworkInterface = value;
         }
      }

      private DhcpPolicy _winsPolicy;
      /// <summary>
      /// Set by the WinsPolicy setter so DoWork sends a policy only when one was supplied,
      /// including when it was set internally.
      /// </summary>
      private bool _winsPolicySpecified;
      [Parameter]
      [ValidateNotNull]
      public DhcpPolicy WinsPolicy {
         get {
            return _winsPolicy;
         }
         set {
            _winsPolicy = value;
            _winsPolicySpecified = true;
         }
      }

      /// <summary>
      /// Has no flag: null means not given, and every entry is checked as an IP address before
      /// processing starts.
      /// </summary>
      private string[] _wins;

      [Parameter]
      public string[] Wins {
         get {
            return _wins;
         }
         set {
            _wins = value;
         }
      }

      private DhcpPolicy _dnsPolicy;
      private bool _dnsPolicySpecified;
      [Parameter]
      [ValidateNotNull]
      public DhcpPolicy DnsPolicy {
         get {
            return _dnsPolicy;
         }
         set {
            _dnsPolicy = value;
            _dnsPolicySpecified = true;
         }
      }


      private string[] _dns;

      [Parameter]
      public string[] Dns {
         get {
            return _dns;
         }
         set {
            _dns = value;
         }
      }

      private DhcpPolicy _ipPolicy;
      private bool _ipPolicySpecified;
      [Parameter]
      [ValidateNotNull]
      public DhcpPolicy IPPolicy {
         get {
            return _ipPolicy;
         }
         set {
            _ipPolicy = value;
            _ipPolicySpecified = true;
         }
      }

      private IPAddress _gateway;
      /// <summary>
      /// Kept apart from _gateway being null, so a request to clear the gateway differs from a
      /// gateway that was never given.
      /// </summary>
      private bool _isGatewayEmpty;
      [Parameter(Position = 2)]
      [ValidateNotNull]
      public object Gateway {
         get {
            return _gateway;
         }
         set {
            SetGateway(value);
         }
      }

      private string _netmask;

      /// <summary>
      /// Passed to the service as text with no parsing here; an empty string counts as given in the
      /// begin-processing check.
      /// </summary>
      [Parameter(Position = 1)]
      public string Netmask {
         get {
            return _netmask;
         }
         set {
            _netmask = value;
         }
      }

      private IPAddress _ip;

      /// <summary>
      /// Typed IPAddress, so PowerShell parses the address during binding and DoWork only needs
      /// ToString.
      /// </summary>
      [Parameter(Position = 0)]
      public IPAddress Ip {
         get {
            return _ip;
         }
         set {
            _ip = value;
         }
      }

      #endregion

      public SetVmGuestNetworkInterface()
         : base() {
         // The skip list names exactly the three policy properties with Specified flags.
         _parameterBackupHelper.SetPropertySkipList("WinsPolicy", "DnsPolicy", "IPPolicy");
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmguestNetworkInterface);
         parameterName = "VMGuestNetworkInterface";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList) {

         // Runs once per DoWork call, before any interface is confirmed or changed.
         TryValidateParameterListForClient(client);

         string actionMessage = Strings.Core_SetVmGuestNetworkInterface_DoWork_ActionMessage;
         string actionCaption = Strings.Core_SetVmGuestNetworkInterface_DoWork_ActionCaption;

         foreach (VMGuestNetworkInterfaceInterop vmguestNetworkInterface in moList) {
            try {
               string currentActionMessage = string.Format(actionMessage, vmguestNetworkInterface.Name);
               if (ShouldProcess(currentActionMessage, currentActionMessage, actionCaption)) {
                  // Ends as "[empty]" when the gateway is being cleared, the gateway text when one
                  // is set, and null when none was given.
                  string currentGateway = null;
                  if (_isGatewayEmpty) {
                     currentGateway = "[empty]";
                  } else if (Gateway != null) {
                     currentGateway = Gateway.ToString();
                  }
                  // An empty first entry is replaced in place by the "[empty]" marker. For
                  // example, Dns "" becomes ["[empty]"]. Because the field itself changes, later
                  // interfaces see the marker already there and send the same value.
                  if (_dns != null && _dns.Length > 0 && _dns[0] == string.Empty) {
                     _dns[0] = "[empty]";
                  }
                  if (_wins != null && _wins.Length > 0 && _wins[0] == string.Empty) {
                     _wins[0] = "[empty]";
                  }
                  // A static IP, mask or gateway forces IPPolicy to Static. Going through the
                  // setter also marks the policy as specified, so the value is really sent.
                  if (Ip != null || !string.IsNullOrEmpty(Netmask) || currentGateway != null) {
                     IPPolicy = DhcpPolicy.Static;
                  }

                  // Unset policies go as null and Ip goes as its text; Dns and Wins go as given,
                  // null included.
                  VMGuestNetworkInterfaceInterop updatedVmguestNetworkInterface = client.VmGuestService.SetVmGuestNetworkInterface(
                     vmguestNetworkInterface,
                     Ip != null ? Ip.ToString() : null,
                     Netmask,
                     currentGateway,
                     _ipPolicySpecified ? IPPolicy : (DhcpPolicy?) null,
                     _dnsPolicySpecified ? DnsPolicy : (DhcpPolicy?) null,
                     Dns,
                     _winsPolicySpecified ? WinsPolicy : (DhcpPolicy?) null,
                     Wins,
                     _vixLoginInfo
                     );
                  if (updatedVmguestNetworkInterface != null) {
                     // Passing true writes each element of a returned collection as a separate
                     // object.
                     WriteObject(updatedVmguestNetworkInterface, true);
                  }
               }
            } catch (VimException vimException) {
               _messageHelper.WriteNonTerminatingError(vimException);
            }
         }
         return new List<TaskInterop>();
      }

      protected override void TryValidateParameterList_OnBeginProcessing() {
         // The base class's checks run before this class's own rules.
         base.TryValidateParameterList_OnBeginProcessing();
         // Every parameter is tested, including the gateway-clear flag, so clearing the gateway
         // alone is a valid request.
         if (!_ipPolicySpecified && !_dnsPolicySpecified && _dns == null && _gateway == null && !_isGatewayEmpty && _ip == null && _netmask == null && !_winsPolicySpecified && _wins == null) {
            throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
               ExceptionHelper.CreateClientSideException(
                  "Core_SetVmGuestNetworkInterface_NoParameters",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof (ViError),
                  ResourceHelper.ResourceService,
                  null)
               );
         }
         // Explicit DNS or WINS servers imply a static configuration, so the matching policy
         // becomes Static. Each entry must then parse as an IP address; null and empty entries
         // are skipped.
         if (_dns != null) {
            DnsPolicy = DhcpPolicy.Static;
            ValidateIpAddress(_dns, "Dns");
         }

         if (_wins != null) {
            WinsPolicy = DhcpPolicy.Static;
            ValidateIpAddress(_wins, "Wins");
         }
      }

      #region Private methods
      private void SetGateway(object value) { 
         if(value != null) { 
            // Unwraps a PSObject so a wrapped IPAddress or string is still recognized.
            object badObject = value is PSObject ? ((PSObject)value).BaseObject : value;
            if (badObject is IPAddress) { 
               _gateway = (IPAddress) badObject;
            } else {
               _isGatewayEmpty = (badObject is string) ? string.IsNullOrEmpty((string)badObject) : string.IsNullOrEmpty(badObject.ToString());
               if (!_isGatewayEmpty) {
                  _gateway = IPAddress.Parse(badObject.ToString());
               }
            }
         }
         else {
            // A null value is treated as a request to clear the gateway.
            _isGatewayEmpty = true;
         }
      }

      /// <summary>
      /// A null list does nothing; otherwise entries are checked in order, and the first invalid
      /// one stops processing with its error.
      /// </summary>
      private void ValidateIpAddress(IEnumerable<string> ipList, string parameterName) {
         if (ipList != null) {
            foreach (var ip in ipList) {
               ValidateIpAddress(ip, parameterName);
            }
         }
      }

      /// <summary>
      /// A null or empty entry passes (an empty one clears the list). Any parse failure becomes a
      /// terminating error that names the parameter, wrapping the original exception.
      /// </summary>
      private void ValidateIpAddress(string ip, string parameterName) {
         if (!string.IsNullOrEmpty(ip)) {
            try {
               IPAddress.Parse(ip);
            }
            catch (Exception ex) {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                   ExceptionHelper.CreateClientSideException(
                      "Core_SetVmGuestNetworkInterface_ValidateIpAddress_InvalidIP",
                      ErrorCategory.InvalidArgument,
                      null,
                      ex,
                      typeof(ViError),
                      ResourceHelper.ResourceService,
                      null,
                      parameterName)
                  );
            }
         } 
      }
      #endregion
   }
}
