/*
 * Holds the IP settings of a network adapter mapping as shared cmdlet parameters, and checks them
 * before derived cmdlets use them. Setters store values in protected fields that derived classes
 * read directly. The IpMode setter also records that a mode was given, because the enum field
 * alone cannot tell an explicit value from its default. ValidateParameters checks the combination
 * against the guest OS type and the mode already in effect, and it ends by checking that each
 * address parses.
 */
using System;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System.Net;
using System.Net.NetworkInformation;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public abstract class NicMappingCmdletBase : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      protected string _alternateGateway;

      protected string _defaultGateway;

      protected string[] _dns;

      protected string _ipAddress;

      protected OSCustomizationIPMode _ipMode;

      /// <summary>
      /// Only the IpMode setter sets this, and nothing here clears it, so it stays true once IpMode
      /// is bound; ValidateParameters uses it to choose between IpMode and the oldMode it is given.
      /// </summary>
      protected bool _ipModeSpecified;

      protected string[] _wins;

      protected string _subnetMask;

      protected string _vcApplicationArgument;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public OSCustomizationIPMode IpMode
      {
         get { return _ipMode; }
         set
         {
            _ipMode = value;
            _ipModeSpecified = true;
         }
      }

      [Parameter] 
      public string VCApplicationArgument 
      {
         get { return _vcApplicationArgument; }
         set { _vcApplicationArgument = value; }
      }

      [Parameter(Position = 0)]
      public string IpAddress
      {
         get { return _ipAddress; }
         set { _ipAddress = value; }
      }

      [Parameter(Position = 1)]
      public string SubnetMask
      {
         get { return _subnetMask; }
         set { _subnetMask = value; }
      }

      [Parameter(Position = 2)]
      public string DefaultGateway
      {
         get { return _defaultGateway; }
         set { _defaultGateway = value; }
      }

      [Parameter]
      public string AlternateGateway
      {
         get { return _alternateGateway; }
         set { _alternateGateway = value; }
      }

      [Parameter(Position = 3)]
      public string[] Dns
      {
         get { return _dns; }
         // A null binding is stored as an empty array, so _dns is null only when Dns was never
         // bound; the Linux and Windows checks in ValidateParameters depend on that difference.
         set { _dns = value ?? new string[0]; }
      }

      [Parameter]
      public string[] Wins
      {
         get { return _wins; }
         // Wins follows the same null-to-empty rule as Dns, so a null _wins means Wins was not
         // bound.
         set { _wins = value ?? new string[0]; }
      }

      public NicMappingCmdletBase()
      {
         // The three properties whose setters do more than copy the value are passed to
         // _parameterBackupHelper as its skip list.
         _parameterBackupHelper.SetPropertySkipList("Dns", "Wins", "IpMode");
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// osType is the guest OS, and oldMode is the mode already configured, or null if there is
      /// none. The method returns false only after the Linux error below; every other conflict
      /// throws.
      /// </summary>
      protected bool ValidateParameters(OSType? osType, OSCustomizationIPMode? oldMode)
      {
         if (!string.IsNullOrEmpty(VCApplicationArgument))
         {
            // The argument is accepted only when this call set the mode to UseVCApplication
            // explicitly; a mode inherited through oldMode does not count.
            if (IpMode != OSCustomizationIPMode.UseVCApplication || !_ipModeSpecified)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_AmbiguousVCApplicationArgument", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
            }
         }
         bool noErrors = true;
         if (osType == OSType.Linux)
         {
            // Binding Dns or Wins at all, even to an empty array, is an error for Linux. The error
            // is non-terminating, so the remaining checks still run and the method returns false.
            if (_wins != null || _dns != null)
            {
               _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_LinuxAndWins", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
               noErrors = false;
            }
         }
         // && binds tighter than ||, so the mode counts as DHCP when IpMode is UseDhcp and either
         // was given or has no oldMode to defer to, or when no mode was given and oldMode is
         // UseDhcp. For example, IpMode unset, oldMode UseDhcp and IpAddress set throws below.
         if ((_ipModeSpecified || oldMode == null) && IpMode == OSCustomizationIPMode.UseDhcp || (!_ipModeSpecified && oldMode == OSCustomizationIPMode.UseDhcp))
         {
            if (!string.IsNullOrEmpty(_defaultGateway) ||
                !string.IsNullOrEmpty(_ipAddress) ||
                !string.IsNullOrEmpty(_alternateGateway) ||
                !string.IsNullOrEmpty(_vcApplicationArgument) ||
                !string.IsNullOrEmpty(_subnetMask))
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_DhcpConflictingParameters", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
            }
         }
         if (!string.IsNullOrEmpty(_ipAddress))
         {
            // An address is redundant under PromptUser or UseVCApplication. The IpMode field is
            // tested whether or not it was given, and oldMode is tested only when it was not.
            if (IpMode == OSCustomizationIPMode.PromptUser ||
               IpMode == OSCustomizationIPMode.UseVCApplication ||
               (!_ipModeSpecified &&
                  (oldMode == OSCustomizationIPMode.PromptUser ||
                  oldMode == OSCustomizationIPMode.UseVCApplication)))
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_RedundantIpAdressParameter", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
            }
         }
         if (string.IsNullOrEmpty(_vcApplicationArgument))
         {
            if (IpMode == OSCustomizationIPMode.UseVCApplication)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_VCAppArgument", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
            }
         }
         // Static IP needs IpAddress, SubnetMask, DefaultGateway and, for Windows, a bound Dns.
         // Because a null Dns binding becomes an empty array, binding Dns to null passes this
         // check, while leaving Dns unbound with osType Windows throws.
         if (string.IsNullOrEmpty(_defaultGateway) ||
            _dns == null && osType == OSType.Windows || 
            string.IsNullOrEmpty(_subnetMask) || 
            string.IsNullOrEmpty(_ipAddress))
         {
            if (IpMode == OSCustomizationIPMode.UseStaticIP)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_RequiredParametersSaticIp", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
            }
         }
         // PromptUser and UseVCApplication need the same values except IpAddress, which the check
         // above forbids in those modes.
         if (string.IsNullOrEmpty(_defaultGateway) ||
            _dns == null && osType == OSType.Windows ||
            string.IsNullOrEmpty(_subnetMask))
         {
            if (IpMode == OSCustomizationIPMode.PromptUser ||
               IpMode == OSCustomizationIPMode.UseVCApplication)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateParameters_RequiredParameters", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[0]));
            }
         }
         ValidateIpAddress(AlternateGateway, "AlternateGateway");
         ValidateIpAddress(DefaultGateway, "DefaultGateway");
         ValidateIpAddress(Dns, "Dns");
         ValidateIpAddress(IpAddress, "IpAddress");
         // Errors for Wins values are reported under the name PrimaryWins.
         ValidateIpAddress(Wins, "PrimaryWins");
         ValidateIpAddress(SubnetMask, "SubnetMask");
         return noErrors;
      }

      /// <summary>
      /// This overload takes the string[] parameters Dns and Wins. A null array is skipped, and
      /// items are checked in order, stopping at the first failure.
      /// </summary>
      private void ValidateIpAddress(System.Collections.Generic.IEnumerable<string> ipList, string parameterName)
      {
         if (ipList != null)
         {
            foreach (string ip in ipList)
            {
               ValidateIpAddress(ip, parameterName);
            }         
         }
      }

      private void ValidateIpAddress(string ip, string parameterName)
      {
         if (!string.IsNullOrEmpty(ip))
         {
            try
            {
               IPAddress.Parse(ip);
            }
            catch
            {
               // Any exception from IPAddress.Parse becomes one terminating error that carries the
               // parameter name; IPv6 text such as fe80::1 parses and passes.
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  ExceptionHelper.CreateClientSideException("Core_NicMappingCmdletBase_ValidateIpAddress_InvalidIP", ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null, new object[] { parameterName }));
            }
         }
      }
   }
}
