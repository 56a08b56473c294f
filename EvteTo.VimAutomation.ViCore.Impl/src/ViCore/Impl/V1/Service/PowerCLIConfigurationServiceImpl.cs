using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Util10;
using InteropPowerCLIConfiguration = EvteTo.VimAutomation.ViCore.Interop.V1.PowerCLIConfigurationInterop;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Settings.Common;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Provides access to the PowerCLI configuration.
   /// </summary>
   public class PowerCLIConfigurationServiceImpl : Interop.V1.Service.PowerCLIConfigurationService
   {
      /// <summary>
      /// Gets the effective PowerCLI configuration and configuration which is defined at the
      /// "User" and "User per Computer" levels in the configuration file.
      /// </summary>
      /// <returns>The PowerCLI configuration.</returns>
      public InteropPowerCLIConfiguration[] GetConfiguration()
      {
         // Every defined scope flag is requested, so the result holds one entry per scope that
         // GetConfiguration(scope) checks for.
         ConfigurationScope scopesToReturn = GetAllFlags();
         return GetConfiguration(scopesToReturn);
      }

      /// <summary>
      /// Gets the PowerCLI configuration at the specified levels.
      /// </summary>
      /// <param name="scope">PowerCLI configuration levels from which the configuration should be read.</param>
      /// <returns>The PowerCLI configuration at the specified levels.</returns>
      public InteropPowerCLIConfiguration[] GetConfiguration(ConfigurationScope scope)
      {
         // Entries are added in a fixed order, Effective, then User, then UserPerComputer,
         // whatever order the flags were combined in; callers can rely on that order but not on a
         // fixed length, and a scope with none of these flags yields an empty array.
         List<InteropPowerCLIConfiguration> results = new List<InteropPowerCLIConfiguration>();
         if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
         {
            InteropPowerCLIConfiguration effectiveConfig = GetConfigurationForScope(ConfigurationScope.Session);
            results.Add(effectiveConfig);
         }

         if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
         {
            InteropPowerCLIConfiguration userConfig = GetConfigurationForScope(ConfigurationScope.User);
            results.Add(userConfig);
         }

         if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
         {
            InteropPowerCLIConfiguration userPerComputerConfig = GetConfigurationForScope(ConfigurationScope.AllUsers);
            results.Add(userPerComputerConfig);
         }

         return results.ToArray();
      }

      /// <summary>
      /// Gets the configuration with the settings in effect which are not necessarily
      /// the exact same settings stored in the user configuration file. For example,
      /// if a variable which is stored in the configuration file is temporarily overriden
      /// by a PowerCLI environment variable then the effective configuration will have
      /// the value of the environment variable instead of the value in the user configuration
      /// file.
      /// </summary>
      /// <returns>A PowerCLI configuration instance with the values from the environment variables
      /// or the default values.</returns>
      /// <seealso cref="InteropPowerCLIConfiguration"/>
      private InteropPowerCLIConfiguration GetEffectiveSettingsConfiguration()
      {
         ProxyPolicy? proxyPolicy = SettingsManager.WebRequestDefaultProxyPolicy;

         // The effective mode is never null: a false AllowMultipleServerConnections maps to
         // Single, unlike the stored scopes where an unset value stays null.
         DefaultVIServerMode? defaultVIServerMode = SettingsManager.AllowMultipleServerConnections ?
             DefaultVIServerMode.Multiple :
             DefaultVIServerMode.Single;

         InteropPowerCLIConfiguration config = new PowerCLIConfigurationImpl(
             proxyPolicy,
             defaultVIServerMode,
             UsageStatisticsManager.IsUsageReportingEnabled,
             SettingsManager.DisplayObsoleteWarnings,
             SettingsManager.InvalidCertificateAction,
             SettingsManager.WebOperationTimeoutSeconds,
             ConfigurationScope.Session);

         return config;
      }

      /// <summary>
      /// Gets the configuration for a specific configuration level from the configuration file(s).
      /// </summary>
      /// <param name="configurationScope">The scope which will be returned.</param>
      /// <returns>The configuration which is the same or derived according to the inheritance rules.</returns>
      private InteropPowerCLIConfiguration GetConfigurationForScope(EvteTo.VimAutomation.ViCore.Types.V1.ConfigurationScope configurationScope)
      {
         InteropPowerCLIConfiguration config = null;
         if (configurationScope == ConfigurationScope.Session)
         {
            config = GetEffectiveSettingsConfiguration();
         }
         else
         {
            // User is the default store; only UserPerComputer switches to AllUsersSettings, so any
            // other non-Effective scope value reads the user store.
            Util10.Settings.PowerCLISettings store = SettingsManager.UserSettings;
            if (configurationScope == ConfigurationScope.AllUsers)
            {
               store = SettingsManager.AllUsersSettings;
            }

            DefaultVIServerMode? defaultVIServerMode = null;
            // The stored setting is a nullable bool, not the enum: true means Multiple, false
            // means Single, and a missing value leaves the mode null so "not set at this level"
            // stays distinguishable from Single.
            bool? multipleDefaultVIServersMode = store.GetSetting<bool?>(SettingsManager.SettingName.DefaultVIServerMode.ToString());
            if (multipleDefaultVIServersMode.HasValue)
            {
               defaultVIServerMode = multipleDefaultVIServersMode.Value ? DefaultVIServerMode.Multiple : DefaultVIServerMode.Single;
            }

            ProxyPolicy? proxyPolicy = store.GetSetting<ProxyPolicy?>(SettingsManager.SettingName.ProxyPolicy.ToString());
            config = new PowerCLIConfigurationImpl(
                proxyPolicy,
                defaultVIServerMode,
                UsageStatisticsManager.IsUsageReportingEnabled,
                store.GetSetting<bool?>(SettingsManager.SettingName.DisplayObsoleteWarnings.ToString()),
                store.GetSetting<BadCertificateAction?>(SettingsManager.SettingName.InvalidCertificateAction.ToString()),
                store.GetSetting<int?>(SettingsManager.SettingName.WebOperationTimeoutSeconds.ToString()),
                configurationScope);
         }

         return config;
      }

      /// <summary>
      /// Sets a bit flag for all enum members defined in ConfigurationScope.
      /// </summary>
      /// <returns>A flag with all available ConfigurationScope set.</returns>
      private static ConfigurationScope GetAllFlags()
      {
         // Starting from Effective and OR-ing each remaining enum value gives the union of all
         // defined flags; for example Effective, User and UserPerComputer combine into one value
         // with all three bits set.
         ConfigurationScope scopesToReturn = ConfigurationScope.Session;
         foreach (EvteTo.VimAutomation.ViCore.Types.V1.ConfigurationScope configurationScopeVal in Enum.GetValues(typeof(ConfigurationScope)))
         {
            // Skipping the value already equal to the accumulator only avoids a redundant OR; the
            // result is the same either way.
            scopesToReturn = scopesToReturn != configurationScopeVal ? scopesToReturn | configurationScopeVal : scopesToReturn;
         }

         return scopesToReturn;
      }
   }
}
