/*
 * Reconfigures host network adapters: physical adapters get a duplex and speed or autonegotiation,
 * and virtual adapters get IP, subnet, MAC, MTU, traffic flags and IPv6 settings. Parameters bind
 * into fields, and the boolean and MTU setters also raise a matching "specified" flag, so DoWork
 * can pass null for settings the caller left alone. Validation runs in three stages: IPv6
 * combinations once at begin-processing, parameter-set combinations per pipeline record, and
 * adapter-specific rules per adapter inside DoWork. DoWork takes the adapters that
 * GetMoListFromCmdletParameter handed to the base class, asks ShouldProcess for each, calls
 * VirtualNetworkService, writes the results and reports VimException as non-terminating errors.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// The SetVMHostNetworkAdapter cmdlet configures the specified virtual or physical network adapter.
   /// </summary>
   [Cmdlet(VerbsCommon.Set,
      "VMHostNetworkAdapter",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public class SetVMHostNetworkAdapter : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// Physical-set state; a bit rate of 0 means the parameter was not bound, and validation
      /// relies on that to detect a missing speed.
      /// </summary>
      private PhysicalNic[] _physicalNic = null;
      private string _duplex = null;
      private int _bitRatePerSecMb = 0;
      private SwitchParameter _autoNegotiate = false;

      /// <summary>
      /// Virtual-set state. Each *Specified flag is set only by its property setter, which
      /// separates an explicit false or 0 from an unbound parameter.
      /// </summary>
      private HostVirtualNic[] _virtualNic = null;
      private string _ip = null;
      private string _subnetMask = null;
      private string _mac = null;
      private bool _vMotionEnabled = false;
      private bool _vMotionEnabledSpecified = false;
      private SwitchParameter _dhcp = false;
      private bool _faultToleranceLoggingEnabled = false;
      private bool _ftSpecified = false;
      private bool _managementTrafficEnabled = false;
      private bool _mtSpecified = false;
      private bool _ipv6ThroughDhcp = false;
      private bool _ipv6ThroughDhcpSpecified = false;
      private bool _automaticIPv6 = false;
      private bool _automaticIPv6Specified = false;
      private string[] _ipv6 = null;
      private bool _ipv6Enabled = false;
      private bool _ipv6EnabledSpecified = false;
      private int _mtu = 0;
      private bool _mtuSpecified = false;

      #region Parameters

      [ValidateNotNull]
      [Parameter(Mandatory = true,
         ValueFromPipeline = true, 
         ParameterSetName = "PhysicalSet")]
      public PhysicalNic[] PhysicalNic
      {
         get { return _physicalNic;  }
         set { _physicalNic = value; }
      }

      [Parameter(ParameterSetName = "PhysicalSet")]
      [ValidateNotNullOrEmpty]
      [ValidateSet("full", "half", IgnoreCase = true)]
      public string Duplex
      {
         get { return _duplex;      }
         // Stored lowercased so the comparison with "full" in DoWork matches whatever case
         // ValidateSet accepted, e.g. "FULL" is stored as "full".
         set { _duplex = null != value ? value.ToLower() : null; }
      }

      /// <summary>
      /// Speed in megabits per second, limited to 10, 100, 1000 or 10000; left at 0 when not bound.
      /// </summary>
      [ValidateSet("10", "100", "1000", "10000")]
      [Parameter(ParameterSetName = "PhysicalSet")]
      public int BitRatePerSecMb
      {
         get { return _bitRatePerSecMb;  }
         set { _bitRatePerSecMb = value; }
      }

      [Parameter(ParameterSetName = "PhysicalSet")]
      public SwitchParameter AutoNegotiate
      {
         get { return _autoNegotiate;  }
         set { _autoNegotiate = value; }
      }

      [ValidateNotNull]
      [Parameter(Mandatory = true, 
         ValueFromPipeline = true, 
         ParameterSetName = "VirtualSet")]
      public HostVirtualNic[] VirtualNic
      {
         get { return _virtualNic;  }
         set { _virtualNic = value; }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      public SwitchParameter Dhcp
      {
         get { return _dhcp;  }
         set { _dhcp = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = "VirtualSet")]
      public string IP
      {
         get { return _ip;  }
         set { _ip = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = "VirtualSet")]
      public string SubnetMask
      {
         get { return _subnetMask;  }
         set { _subnetMask = value; }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public string Mac
      {
         get { return _mac; }
         set { _mac = value; }
      }

      /// <summary>
      /// MTU of at least 68; the setter marks it specified so DoWork sends null, not 0, when it is
      /// omitted.
      /// </summary>
      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      [ValidateRange(68, Int32.MaxValue)]
      public int Mtu
      {
         get
         {
            return _mtu;
         }
         set
         {
            _mtu = value;
            _mtuSpecified = true;
         }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public bool VMotionEnabled
      {
         get
         {
            return _vMotionEnabled;
         }
         set
         {
            _vMotionEnabled = value;
            _vMotionEnabledSpecified = true;
         }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public bool FaultToleranceLoggingEnabled
      {
         get
         {
            return _faultToleranceLoggingEnabled;
         }
         set
         {
            _faultToleranceLoggingEnabled = value;
            _ftSpecified = true;
         }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = "VirtualSet")]
      public bool ManagementTrafficEnabled
      {
         get
         {
            return _managementTrafficEnabled;
         }
         set
         {
            _managementTrafficEnabled = value;
            _mtSpecified = true;
         }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public bool IPv6ThroughDhcp
      {
         get
         {
            return _ipv6ThroughDhcp;
         }
         set
         {
            _ipv6ThroughDhcp = value;
            _ipv6ThroughDhcpSpecified = true;
         }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public bool AutomaticIPv6
      {
         get
         {
            return _automaticIPv6;
         }
         set
         {
            _automaticIPv6 = value;
            _automaticIPv6Specified = true;
         }
      }

      /// <summary>
      /// A single empty string is turned into an empty array during begin-processing.
      /// </summary>
      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public string[] IPv6
      {
         get
         {
            return _ipv6;
         }
         set
         {
            _ipv6 = value;
         }
      }

      [Parameter(ParameterSetName = "VirtualSet")]
      [ValidateNotNull]
      public bool IPv6Enabled
      {
         get
         {
            return _ipv6Enabled;
         }
         set
         {
            _ipv6Enabled = value;
            _ipv6EnabledSpecified = true;
         }
      }

      #endregion

      #region Constructor

      /// <summary>
      /// The skip list names exactly the parameters whose setters also raise a Specified flag.
      /// </summary>
      public SetVMHostNetworkAdapter()
      {
         _opName = Strings.Core_SetVMHostNetworkAdapter_OperationName;
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Mtu", "VMotionEnabled", "FaultToleranceLoggingEnabled",
            "ManagementTrafficEnabled", "IPv6ThroughDhcp", "AutomaticIPv6", "IPv6Enabled" });
      }

      #endregion

      /// <summary>
      /// The adapters are reported against their VMHost.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(VMHost) }; }
      }

      /// <summary>
      /// Returns the adapters from whichever parameter set was bound, together with the parameter
      /// name used for them; the server-parameter flag is always false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out string parameterName, out bool isServerParameterObnOnly)
      {
         if (PhysicalNic != null)
         {
            moList = PhysicalNic.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>();
            parameterName = "PhysicalNic";
         }
         else if (VirtualNic != null)
         {
            moList = VirtualNic.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>();
            parameterName = "VirtualNIC";
         }
         else
         {
            // Neither adapter parameter is bound, so there is nothing to work on.
            moList = null;
            parameterName = null;
         }

         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Per-record checks that depend on the bound parameter set; every failure throws, so
      /// reaching the end means the record passed.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if (PhysicalNic != null)
         {
            // AutoNegotiate excludes an explicit duplex or speed, e.g. -AutoNegotiate -Duplex full
            // is rejected.
            if (_autoNegotiate == true)
            {
               if (!string.IsNullOrEmpty(_duplex) || _bitRatePerSecMb != 0)
               {
                  throw new ParameterBindingException(ResourceHelper.ResourceService.GetString(
                      "Core_SetVMHostNetworkAdapter_TryValidateParameterList_IncompatibleParameters"));
               }
            }
            else
            {
               // Without AutoNegotiate both Duplex and BitRatePerSecMb are required: Duplex "full"
               // with speed 0 fails, a missing Duplex fails at any speed, and "half" with 100
               // passes.
               if ((!string.IsNullOrEmpty(_duplex) && _bitRatePerSecMb == 0) ||
                   string.IsNullOrEmpty(_duplex))
               {
                  throw new ParameterBindingException(ResourceHelper.ResourceService.GetString(
                      "Core_SetVMHostNetworkAdapter_TryValidateParameterList_InsufficientParameters"));
               }
            }
         }
         else if (VirtualNic != null)
         {
            // Format checks run only for values that were actually supplied.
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

            // A console adapter anywhere in the array makes Mtu invalid for the whole record, even
            // when the other adapters could take it.
            bool containsConsoleNic = Array.Exists(VirtualNic, (nic => nic is HostConsoleVirtualNic));

            if (containsConsoleNic && _mtuSpecified)
            {
               throw new ParameterBindingException(Strings.Core_NewVMHostNetworkAdapter_TryValidateParameterList_MtuNotApplicable);                  
            }

            // A static IP and Dhcp contradict each other.
            if (!string.IsNullOrEmpty(_ip) && _dhcp)
            {
               throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateParameterList_OnProcessRecord_BothIPandDhcpSpecified", "Dhcp");
            }
         }
         return true;
      }

      /// <summary>
      /// These IPv6 rules depend only on parameters and not on the piped adapter, so they run once
      /// per invocation.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Explicitly disabling IPv6 forbids supplying any IPv6 address or IPv6 address mode in
         // the same call.
         if (_ipv6EnabledSpecified && !_ipv6Enabled)
         {
            if (_ipv6 != null || _ipv6ThroughDhcpSpecified || _automaticIPv6Specified)
            {
               throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateParameterList_OnProcessRecord_IPv6Disabled", "IPv6Enabled");
            }
         }

         // Enabling IPv6 without addresses needs IPv6ThroughDhcp or AutomaticIPv6 explicitly set
         // to true; e.g. -IPv6Enabled $true -AutomaticIPv6 $false fails.
         if (_ipv6EnabledSpecified && _ipv6Enabled && _ipv6 == null)
         {
            if ((!_ipv6ThroughDhcpSpecified || !_ipv6ThroughDhcp) && (!_automaticIPv6Specified || !_automaticIPv6))
            {
               throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateParameterList_OnProcessRecord_IPv6EnabledWithoutParameters", "IPv6Enabled");
            }
         }

         if (_ipv6 != null)
         {
            // The single empty-string form becomes an empty array, so the loop below validates
            // nothing and the service receives an empty address list.
            if (_ipv6.Length == 1 && _ipv6[0] == "")
            {
               _ipv6 = new string[0];
            }

            foreach (string _ipv6item in _ipv6)
            {
               SharedParameterHelper.TryValidateIPv6Address(_ipv6item, true, "IPv6");
            }
         }
      }

      /// <summary>
      /// Computes the physical settings once, then validates, confirms and updates each adapter in
      /// turn; all work happens here, with no tasks handed back.
      /// </summary>
      protected override List<TaskInterop> DoWork(
         VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<HostNicInterop> hosts = moList.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, HostNicInterop>();
         string activity = Strings.Core_SetVMHostNetworkAdapter_DoWork_ActionCaption;
         // Null duplex and bandwidth stand for autonegotiation when passed to the service.
         bool? duplexIsFull = null;
         int? bandwidth = null;

         if (PhysicalNic != null)
         {
            if (_autoNegotiate == true)
            {
               duplexIsFull = null;
               bandwidth = null;
            }
            else
            {
               // Per-record validation guarantees _duplex is set on this path; "full" maps to true
               // and "half" to false.
               duplexIsFull = _duplex.ToLower() == "full" ? true : false;
               bandwidth = BitRatePerSecMb;
            }
         }

         foreach (HostNicInterop hostNic in hosts)
         {
            // The confirmation text names the operation, the adapter's IP and its device name.
            string actionMessage =
                  String.Format(Strings.Core_SetVMHostNetworkAdapter_DoWork_ActionMessage, _opName,
                     hostNic.IP, hostNic.DeviceName);

            // ConfirmImpact is High, so this prompts by default unless confirmation is suppressed.
            if (ShouldProcess(actionMessage, actionMessage, activity))
            {
               HostNicInterop result = null;
               try
               {
                  // Check if we're dealing with PhysicalNicInterop or HostVirtualNicInterop
                  if (hostNic is PhysicalNicInterop)
                  {
                     // Physical adapters take only the duplex and bandwidth values computed above.
                     result = client.VirtualNetworkService.SetVMHostNetworkAdapter(
                        (PhysicalNicInterop)hostNic, duplexIsFull, bandwidth);
                  }
                  else if (hostNic is HostVirtualNicInterop)
                  {
                     // Validate nic-specific parameters
                     TryValidateVirtualNicParameters(hostNic);

                     // For the duration of the service call, errors are handled with Exception
                     // mapped to Recoverable severity.
                     using (new ErrorCallbackScope(new StandardErrorCallback().SetTransformation(typeof(Exception),VimExceptionSeverity.Recoverable)))
                     {                  
                        VirtualNetworkService vnetService = client.VirtualNetworkService;
                        // Unspecified boolean and MTU settings go as null; IP, SubnetMask and Mac
                        // go as bound, or null when absent.
                        result = vnetService.SetVMHostNetworkAdapter(
                           (HostVirtualNicInterop)hostNic,
                           IP,
                           SubnetMask,
                           Mac,
                           _mtuSpecified ? (int?)Mtu : null,
                           Dhcp,
                           _vMotionEnabledSpecified ? (bool?)_vMotionEnabled : null,
                           _ftSpecified ? (bool?)_faultToleranceLoggingEnabled : null,
                           _ipv6ThroughDhcpSpecified ? (bool?)_ipv6ThroughDhcp : null,
                           _automaticIPv6Specified ? (bool?)_automaticIPv6 : null,
                           _ipv6,
                           _ipv6EnabledSpecified ? (bool?)_ipv6Enabled : null,
                           _mtSpecified ? (bool?)_managementTrafficEnabled : null);      
                     }
                  }
               }
               catch (VimException ex)
               {
                  // A VimException for one adapter is written as a non-terminating error, and the
                  // loop continues with the next adapter.
                  _messageHelper.WriteNonTerminatingError(ex);
               }

               // The result stays null after a caught error or for an adapter of neither type, and
               // then nothing is written.
               if (result != null)
               {
                  WriteObject(result);
               }
            }
         }

         // An empty list tells the base class there are no tasks to wait for.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Adapter-specific rules, checked inside DoWork because they depend on each adapter's
      /// runtime type and connection. VMotion is refused on console adapters, and fault-tolerance
      /// logging and management traffic are allowed only on VMkernel adapters. Dhcp on a VMkernel
      /// adapter needs API version 4.0 or later. A VMkernel adapter must receive at least one
      /// setting that this method counts.
      /// </summary>
      private void TryValidateVirtualNicParameters(HostNicInterop nic)
      {
         if (_vMotionEnabledSpecified && nic is HostConsoleVirtualNic)
         {
            throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateVMotionParameter_ConsoleNic", "VMotionEnabled");
         }
         if (_ftSpecified && !(nic is HostVMKernelVirtualNic))
         {
            throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateFaultToleranceParameter_ConsoleNic", "FaultToleranceLoggingEnabled");
         }
         if (_mtSpecified && !(nic is HostVMKernelVirtualNic))
         {
            throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateManagementTrafficParameter_ConsoleNic", "ManagementTrafficEnabled");
         }

         if (nic is HostVMKernelVirtualNicInterop && _dhcp && !nic.Client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            throw ExceptionHelper.NewInvalidArgument("Core_SetVMHostNetworkAdapter_TryValidateIPParameter_NoIP", "Dhcp");
         }

         // Mac and SubnetMask are not in this list, so a VMkernel adapter given only -SubnetMask
         // still fails with "no parameter specified".
         if (nic is HostVMKernelVirtualNicInterop &&
             !_vMotionEnabledSpecified && !_ftSpecified && string.IsNullOrEmpty(_ip) && !_dhcp &&
             !_ipv6EnabledSpecified && !_ipv6ThroughDhcpSpecified && !_automaticIPv6Specified && _ipv6 == null && !_mtuSpecified && !_mtSpecified)
         {
            // The error is tagged InvalidData and carries the adapter's connection id.
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                "Core_SetVMHostNetworkAdapter_TryValidateVirtualNicParameters_NoParameterSpecified",
                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidData,
                null,
                null,
                typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                ResourceHelper.ResourceService,
                nic.Client.ConnectionId);
         }
      }
   }
}
