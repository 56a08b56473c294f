using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents the PowerCLI version.
   /// </summary>
   public interface PowerCLIVersion
   {
      /// <summary>
      /// Gets the major component of the current PowerCLI version
      /// </summary>
      int Major { get; }

      /// <summary>
      /// Gets the minor component of the current PowerCLI version
      /// </summary>
      int Minor { get; }

      /// <summary>
      /// Gets the build component of the current PowerCLI version
      /// </summary>
      int Build { get; }

      /// <summary>
      /// Gets the revision component of the current PowerCLI version
      /// </summary>
      int Revision { get; }

      /// <summary>
      /// Gets the PowerCLI copyright.
      /// </summary>
      string Copyright { get; }

      /// <summary>
      /// Gets the PowerCLI company.
      /// </summary>
      string Company { get; }

      /// <summary>
      /// Gets the user friendly PowerCLI version.
      /// </summary>
      string UserFriendlyVersion { get; }

      /// <summary>
      /// Gets the versions of all loaded module.
      /// </summary>
      SnapinVersion[] SnapinVersions { get; }
   }
}
