using System;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Customization settings applied to a guest OS. Many members are nullable so that an unset
   /// value stays apart from false or zero.
   /// </summary>
   public interface OSCustomizationSpec : VIObjectCore,
                                          NamedObject
   {
      /// <summary>
      /// The ID of the customization specification.
      /// </summary>
      string Id { get; }

      /// <summary>
      /// The ID of the parent virtual infrastructure management server.
      /// </summary>
      string ServerId { get; }

      /// <summary>
      /// The number of autologons after a post customization reboot.
      /// </summary>
      int? AutoLogonCount { get; }

      /// <summary>
      /// Whether to change the Security Identifier (SID) of the Windows system.
      /// </summary>
      bool? ChangeSid { get; }

      /// <summary>
      /// Whether to delete cloned accounts.
      /// </summary>
      bool? DeleteAccounts { get; }

      /// <summary>
      /// The description of the customization specification.
      /// </summary>
      string Description { get; }

      /// <summary>
      /// The list of DNS servers.
      /// </summary>
      string[] DnsServer { get; }

      /// <summary>
      /// The DNS suffixes.
      /// </summary>
      string[] DnsSuffix { get; }

      /// <summary>
      /// The domain name of the customization specification.
      /// </summary>
      string Domain { get; }

      /// <summary>
      /// The username used to log in the system.
      /// </summary>
      string DomainAdminUsername { get; }

      /// <summary>
      /// The username used to log into the domain.
      /// </summary>
      string DomainUsername { get; }

      /// <summary>
      /// The full name of the owner.
      /// </summary>
      string FullName { get; }

      /// <summary>
      /// The GUI run once command list. 
      /// </summary>
      string[] GuiRunOnce { get; }

      /// <summary>
      /// The last update date of the customization specification.
      /// </summary>
      DateTime? LastUpdate { get; }

      /// <summary>
      /// The name of the customization specification.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// The prefix used to build resource names.
      /// </summary>
      string NamingPrefix { get; }

      /// <summary>
      /// The name scheme to be used to generate unique resource names.
      /// </summary>
      NamingScheme? NamingScheme { get; }

      /// <summary>
      /// The name of the organization.
      /// </summary>
      string OrgName { get; }

      /// <summary>
      /// The guest operating-system type.
      /// </summary>
      OSType? OSType { get; }

      /// <summary>
      /// The product key of the guest operating-system.
      /// </summary>
      string ProductKey { get; }

      /// <summary>
      /// The time zone of the virtual machine.
      /// </summary>
      string TimeZone { get; }

      /// <summary>
      /// The domain or workgroup name that will be used for this customization spec.
      /// </summary>
      string Workgroup { get; }

      /// <summary>
      /// The license settings used by Windows guest operating systems.
      /// </summary>
      LicenseMode? LicenseMode { get; }

      /// <summary>
      /// Specifies the maximum allowed connections that can be made to the server. 
      /// </summary>
      int? LicenseMaxConnections { get; }

      /// <summary>
      /// Specifies the type of the OSCustomizationSpec - persistent or non-persistent
      /// </summary>
      OSCustomizationSpecType Type { get; }
   }
}
