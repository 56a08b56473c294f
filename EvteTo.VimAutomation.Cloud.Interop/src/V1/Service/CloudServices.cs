using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using CIViewLevel = EvteTo.VimAutomation.Cloud.Views.CIViewLevel;
using QueryResultRecord = EvteTo.VimAutomation.Cloud.Views.QueryResultRecord;
using QueryType = EvteTo.VimAutomation.Cloud.Views.Util.QueryType;
using SchemaConvertable = EvteTo.VimAutomation.Cloud.Views.SchemaConvertable;

namespace EvteTo.VimAutomation.Cloud.Interop.V1.Service
{
   // The services of one cloud client (CIClient), as the cmdlets call them.

   /// <summary>
   /// Asked between the steps of a long operation; true stops it.
   /// </summary>
   public delegate bool CheckStoppingDelegate();

   /// <summary>
   /// Objects that stand for "no object" where null means "leave unchanged".
   /// </summary>
   public interface NullValues
   {
      /// <summary>
      /// Typed as CIVAppNetworkInterop so it fits any parameter of that type, such as the
      /// vAppNetwork argument of NetworkAdapterService.SetCINetworkAdapter.
      /// </summary>
      CIVAppNetworkInterop CIVAppNetworkNull { get; }

      /// <summary>
      /// Typed as OrgNetworkInterop so it fits parameters such as parentOrgNetwork of
      /// VAppNetworkService.UpdateVAppNetworkUplinkSettings, where a plain null would read as no
      /// change.
      /// </summary>
      OrgNetworkInterop OrgNetworkNull { get; }
   }

   /// <summary>
   /// Login state of the one connection its client stands for. The read-only properties describe
   /// the current session. AssertUserIsSysAdmin returns nothing and takes the name of the
   /// operation, while IsSysAdmin answers the same question as a bool.
   /// </summary>
   public interface ConnectivityService
   {
      bool IsConnected { get; }
      string LoggedInUser { get; }
      string ServerName { get; }
      string ServiceUri { get; }
      int Port { get; }
      string Version { get; }
      string Org { get; }
      string SessionKey { get; }

      /// <summary>
      /// Logs in with organization, user name and password. Protocol and port are given apart from
      /// serverName. The certificate callback decides, on each TLS handshake, whether the server
      /// certificate is accepted.
      /// </summary>
      void ConnectCloudServer(string serverName, string protocol, int port, string organization, string username, string password, RemoteCertificateValidationCallback certificateValidationCallback);
      /// <summary>
      /// Makes the same connection from an existing session id instead of credentials, so no
      /// organization, user name or password is passed.
      /// </summary>
      void ConnectCloudServer(string serverName, string protocol, int port, string sessionId, RemoteCertificateValidationCallback certificateValidationCallback);
      void Disconnect();
      void AssertIsConnected();
      void AssertUserIsSysAdmin(string operationName);
      bool IsSysAdmin();
   }

   /// <summary>
   /// A rule ties an access-controlled entity, an access level and a user together.
   /// NewOrgAccessControlRule takes no user, unlike NewAccessControlRule.
   /// </summary>
   public interface AccessControlService
   {
      /// <summary>
      /// Entities and users are arrays, so one call covers several of each at once.
      /// </summary>
      IEnumerable<CIAccessControlRuleInterop> GetAccessControlRuleStream(AccessControlledEntityInterop[] entity, AccessLevel? accessLevel, CIObjectInterop[] users);
      CIAccessControlRuleInterop NewAccessControlRule(AccessControlledEntityInterop entity, AccessLevel accessLevel, CIObjectInterop user, bool force);
      CIAccessControlRuleInterop NewOrgAccessControlRule(AccessControlledEntityInterop entity, AccessLevel accessLevel, bool force);
      /// <summary>
      /// Takes only a new level for an existing rule and returns the rule object, not a task.
      /// </summary>
      CIAccessControlRuleInterop SetAccessControlRule(CIAccessControlRuleInterop ruleInterop, AccessLevel accessLevel);
      void RemoveAccessControlRule(CIAccessControlRuleInterop ruleInterop);
   }

   /// <summary>
   /// The id lookup is named GetCloudOrganizationById rather than overloaded because both lookups
   /// take a single string[], and C# cannot overload on parameter names alone.
   /// </summary>
   public interface OrganizationService
   {
      IEnumerable<OrgInterop> GetCloudOrganization(string[] nameFilter);
      IEnumerable<OrgInterop> GetCloudOrganizationById(string[] idFilter);
      OrgInterop GetConnectedOrganization();
      OrgInterop NewOrg(string name, string fullName, string descritpion);
      OrgInterop SetOrg(OrgInterop org, string name, string fullName, string description, bool? enabled);
      void RemoveOrg(OrgInterop org, bool force);
   }

   /// <summary>
   /// Both lookups are overloads of GetCloudCatalog and differ by parameter count: one string[] of
   /// ids versus names, organizations and myOrgOnly. A call with one array therefore always means
   /// ids.
   /// </summary>
   public interface CatalogService
   {
      IEnumerable<CatalogInterop> GetCloudCatalog(string[] idFilter);
      IEnumerable<CatalogInterop> GetCloudCatalog(string[] name, Org[] organizations, bool myOrgOnly);
   }

   public interface MediaService
   {
      /// <summary>
      /// Catalogs and owners are Lists here, not arrays as in most other lookups. The single
      /// string[] overload is the id lookup.
      /// </summary>
      IEnumerable<MediaInterop> GetCloudMedia(string[] names, List<CatalogInterop> catalogs, List<CIUserInterop> owners);
      IEnumerable<MediaInterop> GetCloudMedia(string[] ids);
   }

   public interface DatastoreService
   {
      CIDatastoreInterop GetCIDatastore(string id);
      IEnumerable<CIDatastoreInterop> GetCIDatastoreStream(string[] name);
      IEnumerable<CIDatastoreInterop> GetCIDatastoreStream(IEnumerable<ProviderVdcInterop> providerVdcList, string[] name);
      /// <summary>
      /// Takes vSphere datastores from the ViCore side and returns cloud datastore objects for the
      /// given provider vDC.
      /// </summary>
      IEnumerable<CIDatastoreInterop> AddCIDatastore(ProviderVdcInterop providerVdc, IList<DatastoreInterop> datastoreList);
   }

   public interface ExternalNetworkService
   {
      IEnumerable<ExternalNetworkInterop> GetCloudExternalNetwork(string[] nameFilter, string[] vlanId, ProviderVdc[] providerVdc);
      IEnumerable<ExternalNetworkInterop> GetCloudExternalNetwork(string[] idFilter);
   }

   /// <summary>
   /// The vCenter servers the cloud uses.
   /// </summary>
   public interface ExtensionService
   {
   }

   public interface NetworkAdapterService
   {
      /// <summary>
      /// Both overloads default their flag, and this one defaults its list too, so
      /// GetNetworkAdapter() binds to the VM form. A bare null first argument fits both list types,
      /// so the call is ambiguous unless the null is cast.
      /// </summary>
      IEnumerable<CINetworkAdapterInterop> GetNetworkAdapter(List<CIVMInterop> vms = null, bool? isPrimaryFilter = null);
      IEnumerable<CINetworkAdapterInterop> GetNetworkAdapter(List<CIVAppNetworkInterop> networks, bool? isPrimary = null);
      /// <summary>
      /// networkSpecified travels beside vAppNetwork, so a caller can mark the network as given
      /// even when vAppNetwork is null. resetMACAddress sits beside macAddress.
      /// </summary>
      CINetworkAdapterInterop SetCINetworkAdapter(CINetworkAdapterInterop networkAdapter, bool? isConnected, IPAddress ipAddress, IPAddressAllocationMode? ipAddressAllocationMode, bool resetMACAddress, string macAddress, bool networkSpecified, CIVAppNetworkInterop vAppNetwork, bool? primary);
   }

   public interface NetworkPoolService
   {
      IEnumerable<NetworkPoolInterop> GetCloudNetworkPool(string[] name);
      IEnumerable<NetworkPoolInterop> GetCloudNetworkPool(string[] name, OrgVdcInterop[] orgVdcs, ProviderVdcInterop[] providerVdcs);
      /// <summary>
      /// Has its own name because GetCloudNetworkPool(string[]) already exists as the name lookup
      /// with the same signature.
      /// </summary>
      IEnumerable<NetworkPoolInterop> GetCloudNetworkPoolById(string[] ids);
   }

   public interface OrganizationNetworkService
   {
      /// <summary>
      /// The single string[] overload is the id lookup. The five-argument one filters by name and
      /// by related organizations, external networks, VMs and network pools.
      /// </summary>
      IEnumerable<OrgNetworkInterop> GetCloudOrganizationNetwork(string[] id);
      IEnumerable<OrgNetworkInterop> GetCloudOrganizationNetwork(string[] name, OrgInterop[] orgs, ExternalNetworkInterop[] externalNetworks, CIVMInterop[] vms, NetworkPoolInterop[] networkPool);
      /// <summary>
      /// The three creation methods differ by their inputs. The direct network takes an external
      /// network and no addressing. The internal one takes addressing and a network pool. The
      /// routed one takes addressing, a pool and an external network.
      /// </summary>
      TaskInterop NewDirectOrgNetwork(string name, string description, OrgInterop org, ExternalNetworkInterop externalNetwork);
      TaskInterop NewInternalOrgNetwork(string name, string description, string dnsSuffix, IPAddress gateway, IPAddress netmask, IPAddress dns1, IPAddress dns2, IPRangeList staticIPPool, NetworkPoolInterop networkPool, OrgInterop org);
      TaskInterop NewRoutedOrgNetwork(string name, string description, string dnsSuffix, IPAddress gateway, IPAddress netmask, IPAddress dns1, IPAddress dns2, IPRangeList staticIPPool, NetworkPoolInterop networkPool, ExternalNetworkInterop externalNetwork, OrgInterop org);
      /// <summary>
      /// Changes name, description, DNS and the static pool. Gateway and netmask are not
      /// parameters, so they cannot be changed through this method.
      /// </summary>
      TaskInterop UpdateOrgNetwork(OrgNetworkInterop orgNetwork, string name, string description, string dnsSuffix, IPAddress dns1, IPAddress dns2, IPRangeList staticIPPool);
      TaskInterop DeleteOrgNetwork(OrgNetworkInterop orgNetwork);
   }

   public interface OrganizationVdcService
   {
      IEnumerable<OrgVdcInterop> GetOrganizationVdc(string[] nameFilter, IList<OrgInterop> organizationFilter, IList<ProviderVdcInterop> providerVdcFilter);
      IEnumerable<OrgVdcInterop> GetOrganizationVdc(string[] idFilter);
      /// <summary>
      /// The three creation methods match three allocation models, with units given by the
      /// parameter names: GHz for CPU, GB for memory and storage, MHz per vCPU core. Pay-as-you-go
      /// takes no CPU or memory allocation, and its storage is nullable.
      /// </summary>
      TaskInterop NewAllocationPoolVdc(string name, double cpuAllocationGHz, string description, decimal memoryAllocationGB, NetworkPoolInterop networkPool, OrgInterop org, ProviderVdcInterop providerVdc, decimal storageAllocationGB);
      TaskInterop NewPayAsYouGoVdc(string name, string description, NetworkPoolInterop networkPool, OrgInterop org, ProviderVdcInterop providerVdc, decimal? storageAllocationGB, long vmCpuCoreMHz);
      TaskInterop NewReservationPoolVdc(string name, double cpuAllocationGHz, string description, decimal memoryAllocationGB, NetworkPoolInterop networkPool, OrgInterop org, ProviderVdcInterop providerVdc, decimal storageAllocationGB);
      /// <summary>
      /// Six settings pass a bool ...Specified beside their value: description, network and NIC
      /// maximum counts, network pool, storage allocation and VM maximum count. This lets a caller
      /// mark a null value as given. The other settings carry only a nullable value.
      /// </summary>
      TaskInterop SetOrgVdc(OrgVdcInterop orgVdc, double? cpuAllocationGhz, int? cpuGuaranteedPercent, string description, bool descriptionSpecified, bool? isEnabled, decimal? memoryAllocationGB, int? memoryGuaranteedPercent, string name, int? networkMaxCount, bool networkMaxCountSpecified, NetworkPoolInterop networkPool, bool networkPoolSpecified, int? nicMaxCount, bool nicMaxCountSpecified, bool storageAllocationSpecified, decimal? storageAllocationGB, bool? thinProvisioned, bool? useFastProvisioning, long? vmCpuCoreMHz, int? vmMaxCount, bool vmMaxCountSpecified);
      TaskInterop RemoveOrgVdc(OrgVdcInterop orgVdc);
   }

   public interface ProviderVdcService
   {
      IEnumerable<ProviderVdcInterop> GetProviderVdc(string[] nameFilter, ExternalNetworkInterop[] externalNetwork, OrgVdc[] organizationVdc);
      IEnumerable<ProviderVdcInterop> GetProviderVdc(string[] idFilter);
   }

   /// <summary>
   /// Returns view-level QueryResultRecord objects rather than interop objects, so the records
   /// carry no client.
   /// </summary>
   public interface QueryService
   {
      /// <summary>Records of the query type that match the filter, with the given properties.</summary>
      IEnumerable<QueryResultRecord> GetRecords(QueryType type, string filter, string[] properties);
   }

   public interface RoleService
   {
      IEnumerable<CIRoleInterop> GetRole(string[] nameFilter, CIUser[] cloudUser);
      IEnumerable<CIRoleInterop> GetRole(string[] idFilter);
   }

   public interface UserService
   {
      IEnumerable<CIUserInterop> GetUser(string[] nameFilter, Org[] organizationList, CIRole[] roleList);
      IEnumerable<CIUserInterop> GetUser(string[] idFilter);
   }

   public interface RuntimeDataService
   {
      CISearchResult CreateCloudSearchResult();
   }

   /// <summary>
   /// The raw server views of cloud objects.
   /// </summary>
   public interface ViewService
   {
      /// <summary>
      /// Works from objects already read. The overload below starts from ids or hrefs and adds an
      /// optional view level.
      /// </summary>
      IEnumerable<SchemaConvertable> GetCiView(IEnumerable<CIObjectInterop> objectList);

      /// <summary>The views of the objects with the given ids or hrefs.</summary>
      IEnumerable<SchemaConvertable> GetCiView(string[] idList, CIViewLevel? viewLevel = null);
   }

   public interface TaskService
   {
   }

   /// <summary>
   /// Covers vApp lookups, imports from vSphere VMs, copies, edits, start policy and power
   /// operations. All of them return a TaskInterop except the lookups, GetStartPolicy and
   /// ModifyLease, which returns the vApp.
   /// </summary>
   public interface VAppService
   {
      IEnumerable<CIVAppInterop> GetCloudVApp(string[] name, OrgInterop[] organization, OrgNetworkInterop[] orgNetwork, OrgVdcInterop[] orgVdc, CIUserInterop[] owner, CIVAppStatus[] status);
      IEnumerable<CIVAppInterop> GetCloudVApp(string[] idFilter);
      /// <summary>
      /// ImportVmAsVApp names a new vApp and places it in an org vDC. ImportVmIntoVApp adds the VM
      /// to an existing vApp instead.
      /// </summary>
      TaskInterop ImportVmAsVApp(VirtualMachineInterop vm, string computerName, string description, string name, bool noCopy, OrgVdcInterop organizationVdc, bool runAsync);
      TaskInterop ImportVmIntoVApp(VirtualMachineInterop vm, CIVAppInterop vApp, string computerName, bool noCopy, bool runAsync);
      /// <summary>
      /// Both leases are TimeSpan?, so either can be passed as null.
      /// </summary>
      TaskInterop CloneVApp(CIVAppInterop vApp, OrgVdc orgVdc, string name, string description, TimeSpan? runtimeLease, TimeSpan? storageLease);
      TaskInterop ModifyVApp(CIVAppInterop vApp, string name, string description, CIUserInterop owner);
      TaskInterop DiscardSuspendedState(CIVAppInterop vApp);
      CIVAppInterop ModifyLease(CIVAppInterop vApp, TimeSpan? runtimeLease, TimeSpan? storageLease);
      TaskInterop RemoveVApp(CIVApp vApp);
      TaskInterop NewVAppFromTemplate(string name, OrgVdc orgVdc, CIVAppTemplate vAppTemplate, string description, TimeSpan? runtimeLease, TimeSpan? storageLease);
      IEnumerable<CIVAppStartRuleInterop> GetStartPolicy(CIVAppInterop[] vAppList, CIVMInterop[] vmList);
      /// <summary>
      /// Group and both delays are ushort?, so each lies in 0 through 65535 or is null; the delays
      /// are in seconds by their names.
      /// </summary>
      TaskInterop SetStartPolicy(CIVAppStartRuleInterop vAppStartPolicy, ushort? group, CIVMStartAction? startAction, ushort? startDelaySecs, CIVMStopAction? stopAction, ushort? stopDelaySecs);
      TaskInterop StartVapp(CIVAppInterop vapp);
      TaskInterop StopVapp(CIVAppInterop vapp);
      TaskInterop RestartVapp(CIVAppInterop vapp);
      TaskInterop RestartVappGuest(CIVAppInterop vapp);
      TaskInterop StopVappGuest(CIVAppInterop vapp);
      TaskInterop SuspendVapp(CIVAppInterop vapp);
   }

   public interface VAppNetworkService
   {
      // The callers pass these arguments by name.
      TaskInterop CreateDirectCiVAppNetwork(CIVAppInterop vApp, OrgNetworkInterop parentOrgNetwork);
      TaskInterop CreateRoutedCiVAppNetwork(string description, bool fenceMode, string dnsSuffix, IPAddress gateway, string name, IPAddress netmask, OrgNetworkInterop parentOrgNetwork, IPAddress primaryDns, IPAddress secondaryDns, IPRangeList staticIPPool, CIVAppInterop vApp);
      /// <summary>
      /// Both update methods take a list of vApp networks and return a stream of tasks, so one call
      /// can change several networks.
      /// </summary>
      IEnumerable<TaskInterop> UpdateVAppNetworkBasicSettings(IList<CIVAppNetworkInterop> vAppNetworks, string description, string dnsSuffix, string newName, IPAddress primaryDns, IPAddress secondaryDns, IPRangeList staticIPPool);
      /// <summary>
      /// The three switches are bool?, so each can be passed as null independently of the others.
      /// </summary>
      IEnumerable<TaskInterop> UpdateVAppNetworkUplinkSettings(IList<CIVAppNetworkInterop> vAppNetworks, bool? fenced, bool? firewallEnabled, bool? natEnabled, OrgNetworkInterop parentOrgNetwork);
      IEnumerable<CIVAppNetworkInterop> GetVAppNetwork(CIVAppInterop[] vappList, string[] nameFilter, CIVAppNetworkConnectionType[] connectionType);
      IEnumerable<CIVAppNetworkInterop> GetVAppNetwork(OrgNetworkInterop[] orgNetworkList, string[] nameFilter, CIVAppNetworkConnectionType[] connectionType);
      /// <summary>
      /// params lets ids be passed as separate arguments or as one array.
      /// </summary>
      IEnumerable<CIVAppNetworkInterop> GetVAppNetwork(params string[] idList);
      IEnumerable<CITaskInterop> DeleteVAppNetwork(ICollection<CIVAppNetworkInterop> networkList);
   }

   public interface VAppTemplateService
   {
      IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplate(string[] name, List<CatalogInterop> catalogs, List<CIUserInterop> owners);
      IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplate(string[] id);
      TaskInterop ImportVmAsVAppTemplate(string name, VirtualMachineInterop vm, OrgVdcInterop organizationVdc, CatalogInterop catalog, string description, string computerName, bool noCopy, bool goldMaster, bool runAsync);
      /// <summary>
      /// checkStopping is the delegate asked between steps of the OVF import.
      /// ResumeVAppTemplateImport takes an existing template together with an OVF path and the same
      /// kind of callback.
      /// </summary>
      TaskInterop ImportVAppTemplate(string name, string ovfPath, OrgVdcInterop organizationVdc, CatalogInterop catalog, bool runAsync, CheckStoppingDelegate checkStopping);
      TaskInterop ResumeVAppTemplateImport(CIVAppTemplateInterop template, string ovfPath, bool runAsync, CheckStoppingDelegate checkStopping);
      TaskInterop NewTemplateFromVApp(string name, CIVAppInterop vApp, OrgVdcInterop orgVdc, CatalogInterop catalog, bool customizeOnInstantiate, string description, TimeSpan? storageLease);
      CIVAppTemplate ModifyVAppTemplate(CIVAppTemplate vAppTemplate, string name, string description);
      /// <summary>
      /// isStorageLeaseSpecified lets the call carry a null lease that is marked as given.
      /// </summary>
      CIVAppTemplate UpdateVAppTemplateStorageLease(CIVAppTemplate vAppTemplate, TimeSpan? storageLease, bool isStorageLeaseSpecified);
      TaskInterop RemoveVAppTemplate(CIVAppTemplate vAppTemplate);
   }

   public interface VMService
   {
      /// <summary>
      /// Every filter is optional, so callers name only the ones they need. Ids and names share
      /// this one method instead of separate overloads.
      /// </summary>
      IEnumerable<CIVMInterop> GetCloudVM(string[] ids = null, string[] names = null, CIVAppStatus[] status = null, List<OrgInterop> organizations = null, List<OrgNetworkInterop> organizationNetworks = null, List<OrgVdcInterop> organizationVdc = null, List<CIVAppInterop> vapps = null);
      TaskInterop StartVM(CIVMInterop vm);
      TaskInterop StopVM(CIVMInterop vm);
      TaskInterop SuspendVM(CIVMInterop vm);
      TaskInterop RestartVM(CIVMInterop vm);
      TaskInterop RestartVMGuest(CIVMInterop vm);
      TaskInterop StopVMGuest(CIVMInterop vm);
   }
}
