namespace EvteTo.VimAutomation.Types
{
   public interface PowerCLIVersion
   {
      // Gets the major part of the Major.Minor.Build.Revision version format.
      int Major { get; }

      // Gets the minor part of the Major.Minor.Build.Revision version format.
      int Minor { get; }

      // Gets the build part of the Major.Minor.Build.Revision version format.
      int Build { get; }

      // Gets the revision part of the Major.Minor.Build.Revision version format.
      int Revision { get; }

      // Gets the version copyright
      string Copyright { get; }

      // Gets the version company
      string Company { get; }

      // Gets the user friendly version number
      string UserFriendlyVersion { get; }
   }
}
