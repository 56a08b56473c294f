/*
 * Resolves each configuration value through four layers: a session field set by the property
 * setters, then the user settings file, then the all-users settings file, then a fixed default
 * written in the getter. Both settings files are opened lazily on first read. Every getter goes
 * through Effective. A new setting therefore needs an enum member, a nullable session field and a
 * property pair that calls Effective.
 */
using System.IO;
using System.Threading;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10.Settings;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// The settings of Get/Set-PowerCLIConfiguration. A value set for the session wins; else the
   /// user's settings file, else the all-users file, else the default.
   /// </summary>
   public static class SettingsManager
   {
      /// <summary>
      /// The names the settings are stored under. Callers use several names for one setting; those
      /// share a value, so they are stored under one name.
      /// </summary>
      public enum SettingName
      {
         /// <summary>
         /// Aliases share the number of their first member, so a comparison or switch on the value
         /// cannot tell them apart. Only the explicit numbers 0 to 5 are distinct settings.
         /// </summary>
         AllowMultipleServerConnections = 0,
         MultipleDefaultVIServer = AllowMultipleServerConnections,
         DefaultVIServerMode = AllowMultipleServerConnections,
         PromptForAllowingMultipleServerConnections = 1,
         PromptIfMultipleDefaultVIServers = PromptForAllowingMultipleServerConnections,
         ProxyPolicy = 2,
         DisplayObsoleteWarnings = 3,
         DisplayDeprecationWarnings = DisplayObsoleteWarnings,
         InvalidCertificateAction = 4,
         WebOperationTimeoutSeconds = 5
      }

      private const string SettingsFileName = "settings.xml";
      private const int DefaultWebOperationTimeoutSeconds = 30;

      /// <summary>
      /// Each is built on the first read of UserSettings or AllUsersSettings and then kept for the
      /// life of the process. Nothing in this class reloads them.
      /// </summary>
      private static PowerCLISettings _userSettings;
      private static PowerCLISettings _allUsersSettings;

      /// <summary>
      /// Session values: null means not set in this session, so the lookup falls through to the
      /// files. A setter only fills its field and never writes a file.
      /// </summary>
      private static bool? _allowMultipleServerConnections;
      private static bool? _promptForAllowingMultipleServerConnections;
      private static ProxyPolicy? _webRequestDefaultProxyPolicy;
      private static bool? _displayObsoleteWarnings;
      private static BadCertificateAction? _invalidCertificateAction;
      private static int? _webOperationTimeoutSeconds;

      public static PowerCLISettings UserSettings
      {
         get
         {
            // EnsureInitialized publishes a single instance. If two threads read this at the same
            // time, both may run the factory, but every caller gets the same stored object.
            return LazyInitializer.EnsureInitialized(ref _userSettings,
               () => new PowerCLISettings(Path.Combine(ConfigFolder.User, SettingsFileName)));
         }
      }

      public static PowerCLISettings AllUsersSettings
      {
         get
         {
            return LazyInitializer.EnsureInitialized(ref _allUsersSettings,
               () => new PowerCLISettings(Path.Combine(ConfigFolder.AllUsers, SettingsFileName)));
         }
      }

      public static bool AllowMultipleServerConnections
      {
         get { return Effective(_allowMultipleServerConnections, SettingName.AllowMultipleServerConnections, false); }
         set { _allowMultipleServerConnections = value; }
      }

      public static bool PromptForAllowingMultipleServerConnections
      {
         get { return Effective(_promptForAllowingMultipleServerConnections, SettingName.PromptForAllowingMultipleServerConnections, true); }
         set { _promptForAllowingMultipleServerConnections = value; }
      }

      public static ProxyPolicy WebRequestDefaultProxyPolicy
      {
         get { return Effective(_webRequestDefaultProxyPolicy, SettingName.ProxyPolicy, ProxyPolicy.UseSystemProxy); }
         set { _webRequestDefaultProxyPolicy = value; }
      }

      public static bool DisplayObsoleteWarnings
      {
         get { return Effective(_displayObsoleteWarnings, SettingName.DisplayObsoleteWarnings, true); }
         set { _displayObsoleteWarnings = value; }
      }

      public static BadCertificateAction InvalidCertificateAction
      {
         // Unset is returned when neither the session nor either file gives a value.
         get { return Effective(_invalidCertificateAction, SettingName.InvalidCertificateAction, BadCertificateAction.Unset); }
         set { _invalidCertificateAction = value; }
      }

      public static int WebOperationTimeoutSeconds
      {
         get { return Effective(_webOperationTimeoutSeconds, SettingName.WebOperationTimeoutSeconds, DefaultWebOperationTimeoutSeconds); }
         set { _webOperationTimeoutSeconds = value; }
      }

      /// <summary>
      /// The timeout in milliseconds; a negative number of seconds means no timeout.
      /// </summary>
      public static int WebOperationTimeoutMs
      {
         get
         {
            int seconds = WebOperationTimeoutSeconds;
            // Examples: 30 seconds gives 30000 ms, 0 gives 0, and -5 gives Timeout.Infinite.
            return seconds < 0 ? Timeout.Infinite : seconds * 1000;
         }
      }

      /// <summary>
      /// T must be a value type so that each layer can answer with a nullable value, where null
      /// means absent.
      /// </summary>
      private static T Effective<T>(T? sessionValue, SettingName name, T defaultValue) where T : struct
      {
         if (sessionValue.HasValue)
         {
            return sessionValue.Value;
         }
         // The all-users file is read only when the user file returns null for the name, and the
         // default is used only when both return null. Example: no session value, a user file
         // without the key, and an all-users file holding true gives true.
         return UserSettings.GetSetting<T?>(name.ToString())
            ?? AllUsersSettings.GetSetting<T?>(name.ToString())
            ?? defaultValue;
      }
   }
}
