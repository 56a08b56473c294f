using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Util10.Settings.Common
{
   /// <summary>
   /// Tests the flags of a configuration scope.
   /// </summary>
   public static class SettingsScope
   {
      /// <summary>
      /// Whether the scope holds the flag; no scope holds none.
      /// </summary>
      public static bool IsFlagSpecified(ConfigurationScope? scope, ConfigurationScope flag)
      {
         return scope.HasValue && (scope.Value & flag) == flag;
      }
   }
}
