using System;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Contains all relevant properties required to construct the guest operating system identity. 
   /// </summary>
   public interface OSCustomizationSpecImpl
      : Types.OSCustomizationSpec
   {
      /// <summary>
      /// Members below are labelled with the spec types they apply to; for any other type they are
      /// expected to be null.
      /// </summary>
      string Id { get; } //General

      /// <summary>
      /// Gets the Specification type. Defines which derived object to cast to: OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec, or OSCustomizationLinuxSpec.
      /// </summary>
      OSCustomizationSpecType Type { get; }

      string ServerId { get; }

      /// <summary>
      /// Null when the server has no update time for the spec.
      /// </summary>
      Nullable<System.DateTime> LastUpdate { get; }

      /// <summary>
      /// Domain account names used when joining a domain.
      /// </summary>
      string DomainAdminUsername { get; }

      string DomainUsername { get; }

      string Name { get; }

      string Description { get; }

      /// <summary>
      /// Nullable because it only applies to the GUI unattended type.
      /// </summary>
      Nullable<int> AutoLogonCount { get; } //OSCustomizationGuiUnattendedSpec

      Nullable<bool> ChangeSid { get; } //OSCustomizationSysprepTextSpec

      Nullable<bool> DeleteAccounts { get; } //OSCustomizationSysprepTextSpec

      /// <summary>
      /// This one has no type label, so it is used by every spec type.
      /// </summary>
      string[] DnsServer { get; }

      string[] DnsSuffix { get; } //OSCustomizationLinuxSpec

      string Domain { get; } //OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec

      string FullName { get; } //OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec

      string[] GuiRunOnce { get; } //OSCustomizationGuiUnattendedSpec

      string NamingPrefix { get; } //OSCustomizationSysprepTextSpec

      /// <summary>
      /// The naming scheme and prefix together set how computer names are generated.
      /// </summary>
      Nullable<NamingScheme> NamingScheme { get; } //OSCustomizationSysprepTextSpec

      string OrgName { get; } //OSCustomizationLinuxSpec, OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec

      Nullable<OSType> OSType { get; } //OSCustomizationGuiUnattendedSpec

      string ProductKey { get; } //OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec

      string TimeZone { get; }  //OSCustomizationLinuxSpec, OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec

      string Workgroup { get; } //OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec

      Nullable<LicenseMode> LicenseMode { get; }  //OSCustomizationGuiUnattendedSpec

      /// <summary>
      /// Used only with the matching LicenseMode.
      /// </summary>
      Nullable<int> LicenseMaxConnections { get; }  //OSCustomizationGuiUnattendedSpec
   }
}
