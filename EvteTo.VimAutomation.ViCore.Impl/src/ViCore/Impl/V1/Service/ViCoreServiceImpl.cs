/*
 * Hosts the client manager, the diagnostic service and the configuration service, and routes
 * configuration, version, certificate and guest-customization requests to them or to static
 * helpers. SetVIToolkitConfiguration applies each non-null setting to the session, per-user and
 * all-users stores picked by the scope flags. It then saves the persistent stores and returns the
 * configuration read back through the configuration service. Version data comes from registry
 * values when they can be read, and otherwise from the supplied assembly. A per-instance list
 * pairs each client and interop type with one service instance, and register, look-up and
 * unregister all lock that list. The customization-spec members hand off to VmGuestServiceImpl or
 * to the spec's client, and two of them handle non-persistent specs locally.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Settings.Common;
using EvteTo.VimAutomation.ViCore.Util10.Certificate;
using UsageStatisticsManager = EvteTo.VimAutomation.Sdk.Util10.UsageStatisticsManager;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   #region Type definitions
   /// <summary>
   /// Acts as both the core service and a component service, so one instance serves the client
   /// manager, the settings calls and the per-client service lookups described below.
   /// </summary>
   public class ViCoreServiceImpl : ViCoreServiceInterop, ComponentServiceInterop
   {
      /// <summary>
      /// TryGetPowerCLIVersionFromRegistry reads this key first; the wow6432node variant below is
      /// read only when this key yields no version value.
      /// </summary>
      private const string POWERCLI_REGISTRY_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\EvteTo, Inc.\\EvteTo vSphere PowerCLI";
      private const string POWERCLI_64_REGISTRY_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\wow6432node\\EvteTo, Inc.\\EvteTo vSphere PowerCLI";
      private const string POWERCLI_VERSION_REGISTRY_VALUE = "InstalledVersion";
      private const string POWERCLI_BUILD_REGISTRY_VALUE = "InstalledBuild";

      private readonly ClientManagerImpl _clientManager;
      /// <summary>
      /// Captures the process default proxy the first time a proxy policy is set, so that choosing
      /// UseSystemProxy later can restore it after NoProxy has replaced it.
      /// </summary>
      private static System.Net.IWebProxy s_systemProxy;
      /// <summary>
      /// Static, so each construction replaces the diagnostic service that every instance's
      /// DiagnosticService property returns.
      /// </summary>
      private static DiagnosticServiceImpl _diagnosticService;
      private readonly PowerCLIConfigurationService _configurationService;

      /// <summary>
      /// One registration: a client, the interop type it asked for, and the object registered for
      /// that pair. As a struct it is copied into and out of the list, so entries are never changed
      /// in place; they are only added or removed.
      /// </summary>
      private struct ClientServiceAssociation
      {
         public VIAutomation Client;
         public Type ServiceInteropType;
         public object ServiceInstance;
      }

      /// <summary>
      /// Searched linearly by client and interop type. RegisterClientService keeps at most one
      /// entry per pair, and all access goes through a lock on this list.
      /// </summary>
      private List<ClientServiceAssociation> _clientServiceAssociationList =
         new List<ClientServiceAssociation>();
      /// <summary>
      /// Static, so configuration changes from every instance are serialized against each other;
      /// the client-service list uses its own separate lock.
      /// </summary>
      private static object lockObject = new object();
      #endregion

      #region Constructor
      public ViCoreServiceImpl()
      {
         _clientManager = new ClientManagerImpl();
         _diagnosticService = new DiagnosticServiceImpl();
         _configurationService = new PowerCLIConfigurationServiceImpl();
      }
      #endregion

      #region ViCoreServiceInterop Members

      public ClientManager ClientManager
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _clientManager; }
      }

      public string Name
      {
         get { return "ViCoreService"; }
      }

      /// <summary>
      /// Returns whatever the configuration service reports when no scope is given;
      /// SetVIToolkitConfiguration uses it to report the state after a change.
      /// </summary>
      public PowerCLIConfigurationInterop[] GetDefaultViToolkitConfiguration()
      {
         return _configurationService.GetConfiguration();
      }

      public PowerCLIConfigurationInterop[] GetViToolkitConfiguration(ConfigurationScope scope)
      {
         return _configurationService.GetConfiguration(scope);
      }

      private static ProxyPolicy? GetProxyPolicy()
      {
         return System.Net.WebRequest.DefaultWebProxy is System.Net.WebProxy ? ProxyPolicy.NoProxy : ProxyPolicy.UseSystemProxy;
      }

      /// <summary>
      /// Each nullable argument left null is skipped entirely. Otherwise the value is written to
      /// every store whose flag is set in scope: Session updates live SettingsManager properties,
      /// while User and AllUsers add named settings that are persisted by the Save calls at the
      /// end. For example, scope User|Session with webOperationTimeoutSeconds 300 sets the live
      /// timeout and stores 300 in user settings.
      /// </summary>
      public PowerCLIConfigurationInterop[] SetVIToolkitConfiguration(ProxyPolicy? proxyPolicy, DefaultVIServerMode? defaultServerMode, bool? sendUsageInformation,
         bool? displayDeprecationWarnings, BadCertificateAction? invalidCertificateAction, int? webOperationTimeoutSeconds, ConfigurationScope? scope)
      {

         lock (lockObject)
         {
            if (defaultServerMode != null)
            {
               // Single turns off multiple default-server connections. Any other mode turns them
               // on, and both branches turn off the prompt for allowing multiple connections.
               if (defaultServerMode == DefaultVIServerMode.Single)
               {
                  if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
                  {
                     SettingsManager.AllowMultipleServerConnections = false;
                     SettingsManager.PromptForAllowingMultipleServerConnections = false;
                  }
                  if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
                  {
                     SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.MultipleDefaultVIServer.ToString(), false);
                     SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.PromptIfMultipleDefaultVIServers.ToString(), false);
                  }
                  if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
                  {
                     SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.MultipleDefaultVIServer.ToString(), false);
                     SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.PromptIfMultipleDefaultVIServers.ToString(), false);
                  }
               }
               else
               {
                  if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
                  {
                     SettingsManager.AllowMultipleServerConnections = true;
                     SettingsManager.PromptForAllowingMultipleServerConnections = false;
                  }
                  if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
                  {
                     SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.MultipleDefaultVIServer.ToString(), true);
                     SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.PromptIfMultipleDefaultVIServers.ToString(), false);
                  }
                  if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
                  {
                     SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.MultipleDefaultVIServer.ToString(), true);
                     SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.PromptIfMultipleDefaultVIServers.ToString(), false);
                  }
               }
            }
            // The process-wide WebRequest.DefaultWebProxy is changed whenever a policy is given,
            // whatever the scope; scope decides only where the policy is recorded.
            if (proxyPolicy != null)
            {
               if (s_systemProxy == null)
               {
                  s_systemProxy = System.Net.WebRequest.DefaultWebProxy;
               }
               // NoProxy installs an empty WebProxy. For example, NoProxy followed by
               // UseSystemProxy first replaces the default proxy and then puts back the one
               // captured in s_systemProxy on the first call.
               System.Net.WebRequest.DefaultWebProxy = proxyPolicy == ProxyPolicy.UseSystemProxy ? s_systemProxy : new System.Net.WebProxy();
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
               {
                  SettingsManager.WebRequestDefaultProxyPolicy = proxyPolicy.Value;
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
               {
                  SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.ProxyPolicy.ToString(), proxyPolicy.Value);
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
               {
                  SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.ProxyPolicy.ToString(), proxyPolicy.Value);
               }
            }
            // Usage reporting is switched directly, whatever the scope, and writes nothing to any
            // settings store.
            if (sendUsageInformation != null)
            {
               if (sendUsageInformation.Value)
               {
                  UsageStatisticsManager.EnableUsageReporting();
               }
               else
               {
                  UsageStatisticsManager.DisableUsageReporting();
               }
            }
            if (displayDeprecationWarnings != null)
            {
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
               {
                  SettingsManager.DisplayObsoleteWarnings = displayDeprecationWarnings.Value;
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
               {
                  SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.DisplayDeprecationWarnings.ToString(), displayDeprecationWarnings.Value);
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
               {
                  SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.DisplayDeprecationWarnings.ToString(), displayDeprecationWarnings.Value);
               }
            }
            if (invalidCertificateAction != null)
            {
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
               {
                  SettingsManager.InvalidCertificateAction = invalidCertificateAction.Value;
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
               {
                  SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.InvalidCertificateAction.ToString(), invalidCertificateAction.Value);
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
               {
                  SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.InvalidCertificateAction.ToString(), invalidCertificateAction.Value);
               }
            }
            if (webOperationTimeoutSeconds != null)
            {
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.Session))
               {
                  SettingsManager.WebOperationTimeoutSeconds = webOperationTimeoutSeconds.Value;
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
               {
                  SettingsManager.UserSettings.AddSetting(SettingsManager.SettingName.WebOperationTimeoutSeconds.ToString(), webOperationTimeoutSeconds.Value);
               }
               if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
               {
                  SettingsManager.AllUsersSettings.AddSetting(SettingsManager.SettingName.WebOperationTimeoutSeconds.ToString(), webOperationTimeoutSeconds.Value);
               }
            }
            // The persistent stores are saved once, after every AddSetting above, so several
            // settings changed in one call are written together.
            if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.User))
            {
               SettingsManager.UserSettings.Save();
            }
            if (SettingsScope.IsFlagSpecified(scope, ConfigurationScope.AllUsers))
            {
               SettingsManager.AllUsersSettings.Save();
            }
         }
         // Called outside the lock, so it reads the configuration as it stands after this call's
         // changes and any that follow before the read.
         return GetDefaultViToolkitConfiguration();
      }

      public PowerCLIVersionInterop GetViToolkitVersion(Assembly snapinAssembly)
      {
         string buildNumber = "";
         // Returns null when neither registry key gives a parsable version; buildNumber may also
         // come back null, which the IsNullOrEmpty check below handles.
         System.Version versionInfo = TryGetPowerCLIVersionFromRegistry(out buildNumber);
         if (versionInfo == null)
         {
            versionInfo = snapinAssembly.GetName().Version;
         }

         string copyright = "";
         string company = "";

         // If an attribute appears more than once, the last one read wins; when none is present
         // the fields stay empty strings.
         foreach (Attribute attr in snapinAssembly.GetCustomAttributes(true))
         {
            if (attr is System.Reflection.AssemblyCopyrightAttribute)
            {
               copyright = ((System.Reflection.AssemblyCopyrightAttribute)attr).Copyright;
            }
            else if (attr is System.Reflection.AssemblyCompanyAttribute)
            {
               company = ((System.Reflection.AssemblyCompanyAttribute)attr).Company;
            }
         }

         int iBuild;
         // A build string that does not parse as an integer leaves iBuild at 0, because TryParse's
         // result is ignored.
         if (!string.IsNullOrEmpty(buildNumber))
         {
            int.TryParse(buildNumber, out iBuild);
         }
         else
         {
            // With no build number from the registry, a fixed literal is parsed as the build.
            int.TryParse("793489", out iBuild);
         }

         // The displayed release number is the version's Build component plus one. For example,
         // version 5.1.2 with build 12345 gives "... 5.1 Release 3 build 12345", while the record
         // below stores Build as 2.
         string versionInfoString =
            String.Format("EvteTo vSphere PowerCLI {0}.{1} Release {2} build {3}",
               versionInfo.Major, versionInfo.Minor, versionInfo.Build + 1, iBuild);

         return new PowerCLIVersionImpl(versionInfo.Major, versionInfo.Minor, iBuild,
            versionInfo.Build, copyright, company, versionInfoString,
            CoreServiceFactory.CoreService.GetSnapinVersionList().ToArray());
      }

      /// <summary>
      /// Tries the first key and falls back to the wow6432node key only when no version value was
      /// read. The build number is always read from the same key that was tried last for the
      /// version, so version and build come from one location. Every registry read, cast and parse
      /// failure is caught and turned into null.
      /// </summary>
      private static System.Version TryGetPowerCLIVersionFromRegistry(out String buildNumber)
      {
         System.Version versionInfo = null;
         Object rawRegistryValue = null;
         buildNumber = null;
         try
         {
            rawRegistryValue = Microsoft.Win32.Registry.GetValue(POWERCLI_REGISTRY_KEY, POWERCLI_VERSION_REGISTRY_VALUE, null);
         }
         catch (Exception)
         {
            rawRegistryValue = null;
         }

         if (rawRegistryValue == null)
         {
            try
            {
               rawRegistryValue = Microsoft.Win32.Registry.GetValue(POWERCLI_64_REGISTRY_KEY, POWERCLI_VERSION_REGISTRY_VALUE, null);
            }
            catch (Exception)
            {
               rawRegistryValue = null;
            }
            try
            {
               // The cast throws when the stored value is not a string; that is caught and leaves
               // buildNumber null.
               buildNumber = (String)Microsoft.Win32.Registry.GetValue(POWERCLI_64_REGISTRY_KEY, POWERCLI_BUILD_REGISTRY_VALUE, null);
            }
            catch (Exception)
            {
               buildNumber = null;
            }
         }
         else
         {
            try
            {
               buildNumber = (String)Microsoft.Win32.Registry.GetValue(POWERCLI_REGISTRY_KEY, POWERCLI_BUILD_REGISTRY_VALUE, null);
            }
            catch (Exception)
            {
               buildNumber = null;
            }
         }

         if (rawRegistryValue != null)
         {
            try
            {
               versionInfo = new System.Version(rawRegistryValue.ToString());
            }
            catch (Exception)
            {
               versionInfo = null;
            }
         }
         return versionInfo;
      }

      public DiagnosticService DiagnosticService
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _diagnosticService; }
      }

      /// <summary>
      /// Builds a fresh manager on each call, with its own mediator that uses the given wait
      /// timeout in milliseconds.
      /// </summary>
      public IViServerCertificateValidationManager GetServerCertificateValidationManager(InvalidCertificatePromptCallback invalidCertificatePromptCallback, int waitTimeoutMs)
      {
         return new ServerCertificateValidationManager(invalidCertificatePromptCallback, new InvalidCertificateMediator(waitTimeoutMs));
      }

      #region ViCoreServiceInterop Implementation

      /// <summary>
      /// Returns the instance registered for this exact client and interop type, matched with ==.
      /// If there is no match, or the matched entry's instance is null, it throws
      /// IndexOutOfRangeException rather than returning null.
      /// </summary>
      public object GetClientService(VIAutomation client, Type serviceInteropType)
      {
         object serviceInstance = null;
         lock (_clientServiceAssociationList)
         {
            // The loop keeps scanning after a match; since registration rejects duplicate pairs,
            // at most one entry can match.
            foreach (ClientServiceAssociation tempStruct in _clientServiceAssociationList)
            {
               if (tempStruct.Client == client && tempStruct.ServiceInteropType == serviceInteropType)
               {
                  serviceInstance = tempStruct.ServiceInstance;
               }
            }
            if (serviceInstance == null)
            {
               throw new IndexOutOfRangeException();
            }
         }
         return serviceInstance;
      }

      /// <summary>
      /// Throws ArgumentException if the same client and interop type pair is already registered,
      /// even with an identical instance; a pair must be unregistered before it can be registered
      /// again.
      /// </summary>
      public void RegisterClientService(VIAutomation client, Type serviceInteropType, Object serviceInstance)
      {
         lock (_clientServiceAssociationList)
         {
            foreach (ClientServiceAssociation tempStruct in _clientServiceAssociationList)
            {
               if (tempStruct.Client == client && tempStruct.ServiceInteropType == serviceInteropType)
               {
                  throw new ArgumentException();
               }
            }

            ClientServiceAssociation newStruct = new ClientServiceAssociation();
            newStruct.Client = client;
            newStruct.ServiceInteropType = serviceInteropType;
            newStruct.ServiceInstance = serviceInstance;
            _clientServiceAssociationList.Add(newStruct);
         }
      }

      /// <summary>
      /// Removes the pair only when the caller passes the same instance that was registered,
      /// compared by reference through ==. A pair with a different instance throws
      /// ArgumentException and is left in place, and a missing pair throws
      /// IndexOutOfRangeException.
      /// </summary>
      public void UnregisterClientService(VIAutomation client, Type serviceInteropType, Object serviceInstance)
      {
         lock (_clientServiceAssociationList)
         {
            bool removed = false;
            for (int i = 0; i < _clientServiceAssociationList.Count; i++)
            {
               if (_clientServiceAssociationList[i].Client == client && _clientServiceAssociationList[i].ServiceInteropType == serviceInteropType)
               {
                  if (_clientServiceAssociationList[i].ServiceInstance != serviceInstance)
                  {
                     throw new ArgumentException();
                  }

                  // Removing by index is safe here because the loop breaks immediately afterwards
                  // and does not use the shifted indices.
                  _clientServiceAssociationList.RemoveAt(i);
                  removed = true;
                  break;
               }
            }
            if (!removed)
            {
               throw new IndexOutOfRangeException();
            }
         }
      }

      /// <summary>
      /// Clones a Server or Client Side OS Customization Specification.
      /// </summary>
      /// <param name="spec">
      /// Specifies the Source Server or Client Side Guest Customization Specification</param>    
      /// <param name="name">
      /// Specifies the resulting Server or Client Side Guest Customization Specification name.</param> 
      /// <param name="specType">
      /// Specifies the Client or Server Side Guest Customization Specification type.</param> 
      /// <param name="client">
      /// Specifies the VIAutomation instance pointing to a vCenter Server.</param> 
      public EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop
         CloneCustomizationSpec(EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop spec,
           string name, EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationSpecType specType, EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         return VmGuestServiceImpl.CloneOSCustomizationSpec(spec, name, specType, client);
      }

      /// <summary>
      /// In case of a Server-Side OS Customization Specification, removes it from the server.
      /// In case of a Client-Side OS Customization Specification, removes it from the client side registry.
      /// </summary>
      /// <param name="spec">
      /// Specifies the Source Client or Server Side Guest Customization Specification</param>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveCustomizationSpec(EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop spec)
      {
         EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop task;
         // Non-persistent specs exist only in the in-memory client-side registry keyed by name, so
         // they are removed there with no server task; all other types go to the server helper.
         if (spec.Type == OSCustomizationSpecType.NonPersistent)
         {
            if (ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.ContainsKey(spec.Name))
            {
               ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.Remove(spec.Name);
            }
            else
            {
               // An unknown non-persistent name throws an ObjectNotFound client-side error whose
               // message is formatted with the spec name.
               throw ExceptionHelper.CreateClientSideException(
              "Client20_ViCoreServiceImpl_RemoveCustomizationSpec_ObjectDoesNotExist",
              VimException.ErrorCategory.ObjectNotFound,
              null,
              null,
              typeof(VimException.ViError), ResourceHelper.ResourceService, null, spec.Name);
            }
            // Callers get null for client-side removals because there is no server task to track.
            task = null;
         }
         else
         {
            task = VmGuestServiceImpl.RemoveCustomizationSpec(spec.Name, spec.Type, spec.Client);
         }
         return task;
      }

      /// <summary>
      /// Retrieves OSCustomizationSpec NicSetings.
      /// </summary>
      /// <param name="spec">Specifies the Base or Client Side Guest Customization Specification</param>
      public EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationNicMapping[]
        GetOSCustomizationNicMapping(EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop spec)
      {
         // Non-persistent specs have their NIC mappings read by the static helper, while other
         // specs are queried through the VmGuestService of the client the spec belongs to.
         EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationNicMapping[] mapping =
           spec.Type == OSCustomizationSpecType.NonPersistent ?
           VmGuestServiceImpl.GetOSCustomizationNicMappingFromClienSideSpec(spec) :
           spec.Client.VmGuestService.GetOSCustomizationNicMapping(spec);
         return mapping;
      }

      /// <summary>
      /// Creates a new OSCustomizationNIC.
      /// </summary>
      /// <param name="spec">
      /// Specifies the Client Side OSCustomizationSpec instance to add nic to</param>      
      /// <param name="mac">
      /// Specifies the NetworkAdapter Mac Address</param>
      /// <param name="position">
      /// Specifies the NetworksAdapter position in Network Adapter Settings Collection</param>
      /// <param name="ipConfiguration">
      /// Specifies the IP Addressing mode</param>
      public EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationNicMapping
         NewOSCustomizationNicMapping(EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop spec,
         string mac, int? position, EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationIPMode ipConfiguration, string vcApplicationArgument, string ipAddress,
         string subnetMask, string defaultGateway, string alternateGateway, string[] dnsServer, string[] wins)
      {
         return VmGuestServiceImpl.CreateOSCustomizationNicMapping(spec, mac, position, ipConfiguration, vcApplicationArgument, ipAddress,
            subnetMask, defaultGateway, alternateGateway, dnsServer, wins);
      }

      /// <summary>
      /// Modifies OSCustomizationNIC.
      /// </summary>
      /// <param name="mapping">
      /// Specifies the OSCustomizationNicMapping instance to modify</param>                  
      /// <param name="networkAdapterMac">
      /// Specifies the NetworkAdapter Mac Address</param> 
      /// <param name="position">
      /// Specifies the NetworksAdapter position in Network Adapter Settings Collection</param>
      /// <param name="ipConfiguration">
      /// Specifies the IP Addressing mode</param>
      public EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationNicMapping
         SetOSCustomizationNicMapping(EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationNicMapping mapping,
         string networkAdapterMac, int? position,
         EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationIPMode? ipConfiguration, string vcApplicationArgument, string ipAddress,
         string subnetMask, string defaultGateway, string alternateGateway, string[] dnsServer, string[] wins)
      {
         return VmGuestServiceImpl.ModifyOSCustomizationNicMapping(mapping, networkAdapterMac,
          position, ipConfiguration, vcApplicationArgument, ipAddress, subnetMask,
          defaultGateway, alternateGateway, dnsServer, wins);
      }

      /// <summary>
      /// Removes an OSCustomizationNIC.
      /// </summary>
      /// <param name="mapping">
      /// Specifies the OSCustomizationNicMapping instance to remove</param>   
      public void
         RemoveOSCustomizationNicMapping(EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationNicMapping mapping)
      {
         VmGuestServiceImpl.DeleteOSCustomizationNicMapping(mapping);
      }

      /// <summary>
      /// Retrieves OSCustomizationSpec according to parameter values.
      /// </summary>
      /// <param name="idList">
      /// Specifies the GuestCustomizationSpec IDs to retrieve</param>
      /// <param name="nameList">
      /// Specifies the GuestCustomizationSpec names to retrieve</param>
      /// <param name="osCustomizationSpecType">
      /// Specifies the GuestCustomizationSpec type.</param> 
      /// <param name="client">
      /// Specifies the VIAutomation instance pointing to a vCenter Server.</param>
      public List<EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop>
         GetOSCustomizationSpec(string[] idList, string[] nameList, OSCustomizationSpecType? osCustomizationSpecType, EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         return VmGuestServiceImpl.GetOSCustomizationSpec(idList, nameList, osCustomizationSpecType, client);
      }

      /// <summary>
      /// Modifies OSCustomizationSpec according to parameter values.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop
         SetCustomizationSpec(string id, string name, OSCustomizationSpecType? type, string adminPassword, int? autoLogonCount,
         bool? changeSid, bool? deleteAccounts, string description, string[] dnsServer, string[] dnsSuffix, string domain,
         string domainAdminUsername, string domainAdminPassword, string fullName, string[] guiRunOnce, string namingPrefix, NamingScheme? namingScheme,
         string orgName, OSType? osType, string productKey, string timeZone, string workgroup, string uid, LicenseMode? licenseMode,
         int? licenseMaxConnections, EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         return VmGuestServiceImpl.SetCustomizationSpec(id, name, type,
            adminPassword, autoLogonCount, changeSid, deleteAccounts, description, dnsServer, dnsSuffix, domain,
            domainAdminUsername, domainAdminPassword, fullName, guiRunOnce, namingPrefix, namingScheme, orgName,
            osType, productKey, timeZone, workgroup, uid, licenseMode, licenseMaxConnections, client);
      }

      public EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization.OSCustomizationSpecInterop
         NewCustomizationSpec(string adminPassword, int? autoLogonCount,
         bool changeSid, bool deleteAccounts, string description, string[] dnsServer, string[] dnsSuffix, string domain,
         string domainAdminUsername, string domainAdminPassword, string fullName, string[] guiRunOnce, string name, string namingPrefix,
         NamingScheme? namingScheme, string orgName, OSType? osType, string productKey,
         string timeZone, string workgroup, LicenseMode? licenseMode, int? licenseMaxConnections, OSCustomizationSpecType? type,
         EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         // Unlike SetCustomizationSpec, changeSid and deleteAccounts are required booleans here,
         // and two further helper arguments are fixed at null and false.
         return VmGuestServiceImpl.NewCustomizationSpec(adminPassword, autoLogonCount,
            changeSid, deleteAccounts, description, dnsServer, dnsSuffix, domain, domainAdminUsername,
            domainAdminPassword, fullName, guiRunOnce, name, namingPrefix, namingScheme, orgName,
            osType, productKey, timeZone, workgroup, licenseMode, licenseMaxConnections, type, null, false, client);
      }

      /// <summary>
      /// This overload works from a name, type and client instead of a spec object and always
      /// delegates to the server helper, with no client-side branch.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop
         RemoveCustomizationSpec(string name, OSCustomizationSpecType? type, EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client)
      {
         return VmGuestServiceImpl.RemoveCustomizationSpec(name, type, client);
      }

      /// <summary>
      /// Builds a property record straight from the four given strings and does no lookup or
      /// validation here.
      /// </summary>
      public VIProperty CreateVIProperty(string name, string retrievingType, string declaringType, string value)
      {
         return new VIPropertyImpl(name, retrievingType, declaringType, value);
      }
      #endregion
      #endregion
   }
}
