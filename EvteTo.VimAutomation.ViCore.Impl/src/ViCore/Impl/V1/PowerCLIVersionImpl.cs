using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// PowerCLIVersion property implementation.
   /// </summary>
   public class PowerCLIVersionImpl : PowerCLIVersionInterop
   {
      readonly int _build;
      readonly string _company;
      readonly string _copyright;
      readonly int _major;
      readonly int _minor;
      readonly int _revision;
      readonly string _userFriendlyVersion;
      /// <summary>
      /// readonly fixes only the array reference. SnapinVersions returns this same array, so its
      /// elements are not protected by the field modifier.
      /// </summary>
      readonly Sdk.Types.V1.SnapinVersion[] _snapinVersions;

      public int Major
      {
         // DebuggerStepThrough makes the debugger step over these trivial getters instead of into
         // them.
         [DebuggerStepThrough]
         get { return _major; }
      }

      public int Minor
      {
         [DebuggerStepThrough]
         get { return _minor; }
      }

      public int Build
      {
         [DebuggerStepThrough]
         get { return _build; }
      }

      public int Revision
      {
         [DebuggerStepThrough]
         get { return _revision; }
      }

      public string Copyright
      {
         [DebuggerStepThrough]
         get { return _copyright; }
      }

      public string Company
      {
         [DebuggerStepThrough]
         get { return _company; }
      }

      public string UserFriendlyVersion
      {
         [DebuggerStepThrough]
         get { return _userFriendlyVersion; }
      }

      public Sdk.Types.V1.SnapinVersion[] SnapinVersions
      {
         [DebuggerStepThrough]
         get { return _snapinVersions; }
      }

      /// <summary>
      /// Creates new PowerCLIVersionImpl instance.
      /// </summary>
      internal PowerCLIVersionImpl(
         int major, int minor, int build, int revision, 
         string copyright, string company, 
         string userFriendlyVersion,
         Sdk.Types.V1.SnapinVersion[] snapinVersions)
      {
         // No argument is checked here, so null strings or a null array are stored and later
         // returned as they are.
         _major = major;
         _minor = minor;
         _build = build;
         _revision = revision;
         _copyright = copyright;
         _company = company;
         _userFriendlyVersion = userFriendlyVersion;
         _snapinVersions = snapinVersions;
      }

      /// <summary>
      /// Returns UserFriendlyVersion unchanged, so a null display string makes ToString return null
      /// as well.
      /// </summary>
      public override string ToString()
      {
         return UserFriendlyVersion;
      }
   }
}
