/*
 * Core interop contracts for the ViCore component: empty interfaces that join a public type with
 * the interop base interfaces, and the service interfaces other code calls through.
 * ViCoreServiceInterop is the entry point; its ClientManager opens server connections and keeps
 * each one as a VIAutomation client found by connection id. A VIAutomation hands out one service
 * object per area of the API, and ViCoreServiceInterop can register further services for a client
 * by interop type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using ErrorService = EvteTo.VimAutomation.ViCore.Interop.V1.Service.ErrorService;

namespace EvteTo.VimAutomation.ViCore.Interop.V1
{
   /// <summary>
   /// Adds no members, like the other empty Interop interfaces here; implementing it means
   /// implementing both AdvancedSetting and VIObjectInterop.
   /// </summary>
   public interface AdvancedSettingInterop : AdvancedSetting, VIObjectInterop
   {
   }

   public interface ClientManager
   {
      /// <summary>
      /// Takes a list of servers but a single user, password and session id, and returns a List of
      /// VIServerInterop; unlike the overload below, port is nullable.
      /// </summary>
      List<VIServerInterop> ConnectViServer(IList<string> server, int? port, string protocol, string user, string password, string sessionId, IViServerCertificateValidationManager certificateValidator, CredentialPromptCallback credentialPromptCallback, ServerConnectedCallback callback);
      /// <summary>
      /// Connects one server with a required port and a VIAutomation passed in as clientToUse, and
      /// takes no credentials or callbacks.
      /// </summary>
      VIServerInterop ConnectViServer(string protocol, string server, int port, string sessionId, VIAutomation clientToUse, IViServerCertificateValidationManager certificateValidator);
      string DefaultVIServerVariableName { get; }
      Type GetClientType(float apiVersion);
      Type GetLeastClientType();
      VIServerInterop GetServerByConnectionId(string connectionId);
      VIAutomation GetClientByConnectionId(string connectionId);
      VIAutomation TryGetClientByConnectionId(string connectionId);
      List<VIAutomation> ClientList { get; }
      List<VIServerInterop> ConnectedServerList { get; }
      VIServerInterop LastConnectedServer { get; }
      /// <summary>
      /// Returns a connection id for an address, port and user, the key that the ByConnectionId
      /// lookups take.
      /// </summary>
      string GetClientConnectionId(string serverAddress, int portNum, string userName);
   }

   public interface ConnectionCoreServiceProviderInterop : ConnectionCoreServiceProvider
   {
   }

   public interface DescriptionInterop : Description
   {
   }

   public interface DiagnosticBundleInterop : DiagnosticBundle
   {
   }

   public interface LogDescriptorInterop : LogDescriptor, ExtensionData, VIObjectCoreInterop
   {
   }

   /// <summary>
   /// InventoryWrapper, VimExtension and VimExtensionServerInfo declare nothing, so they can only
   /// mark types.
   /// </summary>
   public interface InventoryWrapper
   {
   }

   public interface IPv6AddressInterop : IPv6Address
   {
   }

   public interface LogInterop : Log
   {
   }

   public interface PowerCLIConfigurationInterop : PowerCLIConfiguration
   {
   }

   public interface PowerCLIVersionInterop : PowerCLIVersion
   {
   }

   public interface UserSession
   {
      /// <summary>
      /// Every member has a setter, so a session's key, locale, user name and SOAP session key can
      /// all change after it is created.
      /// </summary>
      string Key { get; set; }
      string Locale { get; set; }
      string UserName { get; set; }
      string SoapSessionKey { get; set; }
   }

   /// <summary>
   /// One connected client: its connection id, server URI, reference count and one service object
   /// per area of the API.
   /// </summary>
   public interface VIAutomation
   {
      string ConnectionId { get; }
      /// <summary>
      /// RefCount has a setter as well as a getter, so callers change the count directly.
      /// </summary>
      int RefCount { get; set; }
      MoCacheService MoCacheService { get; }
      MoService MoService { get; }
      TaskService TaskService { get; }
      VmService VmService { get; }
      VappService VappService { get; }
      ComputeResourceService ComputeResourceService { get; }
      VmGuestService VmGuestService { get; }
      StorageService StorageService { get; }
      InventoryService InventoryService { get; }
      RuntimeDataService RuntimeDataService { get; }
      ConnectivityService ConnectivityService { get; }
      VirtualDeviceService VirtualDeviceService { get; }
      VirtualNetworkService VirtualNetworkService { get; }
      SystemManagementService SystemManagementService { get; }
      DatastoreService DatastoreService { get; }
      ErrorService ErrorService { get; }
      string ServerUri { get; }
   }

   public interface ViCoreServiceInterop : ComponentServiceInterop
   {
      ClientManager ClientManager { get; }
      PowerCLIConfigurationInterop[] GetDefaultViToolkitConfiguration();
      PowerCLIConfigurationInterop[] GetViToolkitConfiguration(ConfigurationScope scope);
      /// <summary>
      /// Only proxyPolicy has no default, so every call must pass it, even as null; the other
      /// settings default to null and can be given by name.
      /// </summary>
      PowerCLIConfigurationInterop[] SetVIToolkitConfiguration(ProxyPolicy? proxyPolicy, DefaultVIServerMode? defaultServerMode = null, bool? sendUsageInformation = null, bool? displayDeprecationWarnings = null, BadCertificateAction? invalidCertificateAction = null, int? webOperationTimeoutSeconds = null, ConfigurationScope? scope = null);
      PowerCLIVersionInterop GetViToolkitVersion(Assembly snapinAssembly);
      DiagnosticService DiagnosticService { get; }
      IViServerCertificateValidationManager GetServerCertificateValidationManager(InvalidCertificatePromptCallback invalidCertificatePromptCallback, int waitTimeoutMs);
      /// <summary>
      /// Client services are keyed by client and interop Type; registering and unregistering also
      /// take the instance, and the getter returns object, so callers cast it.
      /// </summary>
      object GetClientService(VIAutomation client, Type serviceInteropType);
      void RegisterClientService(VIAutomation client, Type serviceInteropType, object serviceInstance);
      void UnregisterClientService(VIAutomation client, Type serviceInteropType, object serviceInstance);
      OSCustomizationSpecInterop CloneCustomizationSpec(OSCustomizationSpecInterop spec, string name, OSCustomizationSpecType specType, VIAutomation client);
      TaskInterop RemoveCustomizationSpec(OSCustomizationSpecInterop spec);
      OSCustomizationNicMapping[] GetOSCustomizationNicMapping(OSCustomizationSpecInterop spec);
      /// <summary>
      /// ipConfiguration is a plain OSCustomizationIPMode here but nullable in
      /// SetOSCustomizationNicMapping.
      /// </summary>
      OSCustomizationNicMapping NewOSCustomizationNicMapping(OSCustomizationSpecInterop spec, string mac, int? position, OSCustomizationIPMode ipConfiguration, string vcApplicationArgument, string ipAddress, string subnetMask, string defaultGateway, string alternateGateway, string[] dnsServer, string[] wins);
      OSCustomizationNicMapping SetOSCustomizationNicMapping(OSCustomizationNicMapping mapping, string networkAdapterMac, int? position, OSCustomizationIPMode? ipConfiguration, string vcApplicationArgument, string ipAddress, string subnetMask, string defaultGateway, string alternateGateway, string[] dnsServer, string[] wins);
      void RemoveOSCustomizationNicMapping(OSCustomizationNicMapping mapping);
      List<OSCustomizationSpecInterop> GetOSCustomizationSpec(string[] idList, string[] nameList, OSCustomizationSpecType? osCustomizationSpecType, VIAutomation client);
      /// <summary>
      /// changeSid and deleteAccounts are nullable here, while NewCustomizationSpec takes them as
      /// plain bool, so a new spec always gets both values.
      /// </summary>
      OSCustomizationSpecInterop SetCustomizationSpec(string id, string name, OSCustomizationSpecType? type, string adminPassword, int? autoLogonCount, bool? changeSid, bool? deleteAccounts, string description, string[] dnsServer, string[] dnsSuffix, string domain, string domainAdminUsername, string domainAdminPassword, string fullName, string[] guiRunOnce, string namingPrefix, NamingScheme? namingScheme, string orgName, OSType? osType, string productKey, string timeZone, string workgroup, string uid, LicenseMode? licenseMode, int? licenseMaxConnections, VIAutomation client);
      OSCustomizationSpecInterop NewCustomizationSpec(string adminPassword, int? autoLogonCount, bool changeSid, bool deleteAccounts, string description, string[] dnsServer, string[] dnsSuffix, string domain, string domainAdminUsername, string domainAdminPassword, string fullName, string[] guiRunOnce, string name, string namingPrefix, NamingScheme? namingScheme, string orgName, OSType? osType, string productKey, string timeZone, string workgroup, LicenseMode? licenseMode, int? licenseMaxConnections, OSCustomizationSpecType? type, VIAutomation client);
      VIProperty CreateVIProperty(string name, string retrievingType, string declaringType, string value);
   }

   public interface VimExtension
   {
   }

   public interface VimExtensionServerInfo
   {
   }

   public interface VIPropertyInterop : VIProperty
   {
   }

   public interface VIServerInterop : VIServer, VIObjectInterop
   {
   }
}
