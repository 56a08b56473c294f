/*
 * Defines the service contracts through which callers manage alarms, clusters, hosts, connections,
 * datastores, esxcli, errors, inventory and permissions, caches, managed objects, configuration,
 * logs and statistics, storage, host system settings, vApps, virtual devices, networking, guests
 * and VMs. Callers pass and receive the interop interfaces declared alongside, so an object one
 * service returns can be handed straight to another. Long-running operations return a TaskInterop
 * and usually take a flag asking for asynchronous running. Quick edits return the updated interop
 * object itself. The using aliases fix which FileInfo, SharesLevel and VMSwapfilePolicy bind,
 * because an alias wins over same-named types from imported namespaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Security;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using FileInfo = System.IO.FileInfo;
using SharesLevel = EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel;
using VMSwapfilePolicy = EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Service
{
   /// <summary>
   /// Works down a three-level chain: definitions are fetched first, GetAlarmAction takes
   /// definitions, and GetAlarmActionTrigger takes actions. Every create method therefore needs an
   /// object from the level above.
   /// </summary>
   public interface AlarmService
   {
      /// <summary>
      /// The name, id and entity filters are arrays, while enabled is a nullable bool. A call can
      /// thus pass true, false or no state at all.
      /// </summary>
      List<AlarmDefinitionInterop> GetAlarmDefinition(string[] name, string[] id, VIObjectInterop[] entity, bool? enabled);
      /// <summary>
      /// Takes arrays of definitions and action types, so actions for several definitions come back
      /// in one flat list.
      /// </summary>
      List<AlarmActionInterop> GetAlarmAction(AlarmDefinitionInterop[] alarmDefinitionInterops, ActionType[] actionTypes);
      List<AlarmActionTriggerInterop> GetAlarmActionTrigger(AlarmActionInterop[] alarmActions);
      /// <summary>
      /// Email, script and SNMP actions are each created against a single definition, and all three
      /// come back typed only as AlarmActionInterop. The SNMP variant needs nothing but the
      /// definition.
      /// </summary>
      AlarmActionInterop NewAlarmEmailAction(AlarmDefinitionInterop alarmDefinition, string subject, string[] to, string[] cc, string body);
      AlarmActionInterop NewAlarmScriptAction(AlarmDefinitionInterop alarmDefinition, string scriptPath);
      AlarmActionInterop NewAlarmSnmpAction(AlarmDefinitionInterop alarmDefinition);
      /// <summary>
      /// Only the repeat interval and the enabled flag are nullable value types. The description
      /// and name are strings, which can already be null by reference.
      /// </summary>
      AlarmDefinitionInterop SetAlarmDefinition(AlarmDefinitionInterop definition, int? actionRepeatMinutes, string description, bool? enabled, string name);
      void RemoveAlarmAction(AlarmActionInterop alarmAction);
      /// <summary>
      /// A trigger needs both a start and an end InventoryItemStatus plus a required repeat flag.
      /// The trigger it returns is the type RemoveAlarmActionTrigger later takes.
      /// </summary>
      AlarmActionTriggerInterop NewAlarmActionTrigger(AlarmActionInterop alarmAction, InventoryItemStatus startStatus, InventoryItemStatus endStatus, bool repeat);
      void RemoveAlarmActionTrigger(AlarmActionTriggerInterop trigger);
   }

   /// <summary>
   /// Covers DRS rules and recommendations, resource pools, clusters, and host power and placement.
   /// NewResourcePool, UpdateResourcePool, GetDrsRule, ClusterContainsVmHosts, NewCluster and
   /// GetDrsRecommendation return their results directly. Every other member returns a TaskInterop.
   /// </summary>
   public interface ComputeResourceService
   {
      /// <summary>
      /// TaskInterop is spelled in full so that it binds to the ViCore Interop.V1.Task namespace,
      /// which no using directive imports. The other task-returning members below do the same.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetDrsRule(DrsRuleInterop rule, string name, bool? enabled, IEnumerable<VirtualMachineInterop> vmList, bool isRequestedAsync);
      /// <summary>
      /// Here enabled and keepTogether are required bools, unlike the nullable enabled on
      /// SetDrsRule. The VM list is an IEnumerable, so any sequence of VMs can be passed.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewDrsRule(ClusterInterop cluster, string name, bool enabled, bool keepTogether, IEnumerable<VirtualMachineInterop> vmList, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveDrsRule(DrsRuleInterop rule, bool isRequestedAsync);
      /// <summary>
      /// CPU and memory settings come in matching sets of five, all nullable: shares count,
      /// reservation, expandable flag, limit and shares level. Reservations and limits are long
      /// values, named in MHz for CPU and MB for memory. The same ten settings, in the same order,
      /// recur in UpdateResourcePool and in VappService.NewVApp and SetVApp.
      /// </summary>
      ResourcePoolInterop NewResourcePool(VIContainerInterop destination, string name, int? numCpuShares, long? cpuReservationMhz, bool? cpuExpandableReservation, long? cpuLimitMhz, SharesLevel? cpuSharesLevel, int? numMemShares, long? memReservationMB, bool? memExpandableReservation, long? memLimitMB, SharesLevel? memSharesLevel);
      ResourcePoolInterop UpdateResourcePool(ResourcePoolInterop target, string name, int? numCpuShares, long? cpuReservationMhz, bool? cpuExpandableReservation, long? cpuLimitMhz, SharesLevel? cpuSharesLevel, int? numMemShares, long? memReservationMB, bool? memExpandableReservation, long? memLimitMB, SharesLevel? memSharesLevel);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ApplyDrsRecommendation(DrsRecommendationInterop recommendation, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveCluster(ClusterInterop toMove, VIContainerInterop destination, bool isRequestedAsync);
      /// <summary>
      /// The host filter is typed VMHost, the Types-layer interface, rather than VMHostInterop. Its
      /// arrays and enumerable are all filters over the rules of one cluster.
      /// </summary>
      List<DrsRuleInterop> GetDrsRule(ClusterInterop cluster, string[] nameList, IEnumerable<VirtualMachineInterop> vmList, VMHost[] hostList, ResourceSchedulingRuleType[] typeList);
      /// <summary>
      /// Restart, shutdown, suspend and start each act on one host, and none takes an async flag.
      /// Only suspend and start take a timeout in seconds, and only restart and suspend take
      /// evacuate.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RestartVmHost(VMHostInterop host, bool force, bool evacuate);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ShutdownVmHost(VMHostInterop host, bool force);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SuspendVmHost(VMHostInterop host, int timeoutSeconds, bool evacuate);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop StartVmHost(VMHostInterop host, int timeoutSeconds);
      /// <summary>
      /// Answers with a bool rather than a task, so it can be used as a check before calling
      /// RemoveCluster.
      /// </summary>
      bool ClusterContainsVmHosts(ClusterInterop cluster);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveCluster(ClusterInterop clusterToRemove, bool isRequestedAsync);
      /// <summary>
      /// NewCluster returns the cluster directly, while SetCluster returns a task and takes an
      /// async flag. The two order their parameters differently: NewCluster puts the DRS settings
      /// before the HA restart priority, and SetCluster puts them last. Positional calls must
      /// follow each signature.
      /// </summary>
      ClusterInterop NewCluster(string name, VIContainerInterop location, bool? haEnabled, bool? haAdmissionControlEnabled, int? haFailoverLevel, bool? drsEnabled, DrsAutomationLevel? drsAutomationLevel, HARestartPriority? haRestartPriority, HAIsolationResponse? haIsolationResponse, VMSwapfilePolicy? vmSwapfilePolicy);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetCluster(ClusterInterop clusterToUpdate, string name, bool? haEnabled, bool? haAdmissionControlEnabled, int? haFailoverLevel, HARestartPriority? haRestartPriority, HAIsolationResponse? haIsolationResponse, VMSwapfilePolicy? vmSwapfilePolicy, bool? drsEnabled, DrsAutomationLevel? drsAutomationLevel, bool isRequestedAsync);
      /// <summary>
      /// The profile travels with a separate profileSpecified bool, so a null profile and an
      /// omitted one are distinct inputs. The state and swapfile policy are nullable, while
      /// evacuate is required.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop UpdateVmHost(VMHostInterop host, VMHostState? state, bool isRequestedAsync, VMSwapfilePolicy? vmSwapfilePolicy, string vmSwapfileDatastoreId, VMHostProfileInterop profile, bool profileSpecified, bool evacuate, VMHostTimeZoneInterop timeZone);
      /// <summary>
      /// Only the port is nullable. The host name, user name and password are strings, and force
      /// and isRequestedAsync are required.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop AddVmHost(VIContainerInterop location, string hostName, int? port, string userName, string password, bool force, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveVMHost(VIContainerInterop destination, VMHostInterop hostToMove, bool isRequestedAsync);
      /// <summary>
      /// Priorities are passed as an IList of int, and refresh is a required bool.
      /// </summary>
      List<DrsRecommendationInterop> GetDrsRecommendation(ClusterInterop cluster, IList<int> priorityList, bool refresh);
   }

   /// <summary>
   /// Holds one server connection. Login, LoginBySspi and LoadSession each open it, and each takes
   /// the certificate validation manager. The read-only properties then describe the server and the
   /// session. IsConnected and IsApiVersionSupported answer with a bool, while the Try methods
   /// return nothing.
   /// </summary>
   public interface ConnectivityService
   {
      VimClient ViNetClient { get; }
      UserSession CurrentUserSession { get; }
      string ServerAddress { get; }
      string ApiVersion { get; }
      string BuildVersion { get; }
      string ProductLine { get; }
      string InstanceUuid { get; }
      void Disconnect();
      bool IsConnected { get; }
      /// <summary>
      /// The manager passed here is an IViServerCertificateValidationManager. Its
      /// CertificateValidationCallback has an event-handler shape, so it can be hooked to
      /// certificate errors raised during the handshake.
      /// </summary>
      void Login(string protocol, string server, int port, string username, string password, IViServerCertificateValidationManager certificateValidationCallback);
      /// <summary>
      /// Takes no user name or password, only the protocol, server, port and certificate manager.
      /// </summary>
      void LoginBySspi(string protocol, string server, int port, IViServerCertificateValidationManager certificateValidationCallback);
      string LoggedInUser { get; }
      /// <summary>
      /// Takes a soapSessionId string in place of the credentials that Login takes.
      /// </summary>
      void LoadSession(string protocol, string server, int port, string soapSessionId, IViServerCertificateValidationManager certificateValidationCallback);
      /// <summary>
      /// GetImplementedApi and GetApiInfo both return an ApiInfo.
      /// </summary>
      ApiInfo GetImplementedApi();
      ApiInfo GetApiInfo();
      void TryVerifyIsConnected();
      /// <summary>
      /// Takes the major and minor numbers as separate ints, for example 5 and 1, rather than
      /// parsing a string such as ApiVersion.
      /// </summary>
      bool IsApiVersionSupported(int majorVersion, int minorVersion);
      void TryValidateEsxConnection();
      void TryValidateVCConnection();
      /// <summary>
      /// Returns a jagged array, so each inner string array can have its own length.
      /// </summary>
      string[][] GetLinkedServers();
   }

   /// <summary>
   /// Works through string ids and paths rather than interop objects, except for the root folder
   /// lookup. Copy, delete, download, move and upload return tasks, while directory creation
   /// returns nothing.
   /// </summary>
   public interface DatastoreService
   {
      /// <summary>
      /// Because the parameter is params, callers can pass one datastore, several, or an array. A
      /// call with no arguments yields an empty array, not null.
      /// </summary>
      List<DatastoreItemInterop> GetDatastoreRootFolder(params DatastoreInterop[] datastore);
      /// <summary>
      /// Copy and move take a datacenter id for each side plus a force flag.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CopyDatastoreItem(string sourceDatacenterUid, string sourcePath, string destinationDatacenterUid, string destinationPath, bool force);
      void CreateDatastoreDirectory(string datacenterUid, string path);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop DeleteDatastoreItem(string datacenterUid, string datastoreBrowserUid, string path);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop DownloadDatastoreItem(string sourceDatacenterUid, string sourcePath, string destinationPath);
      /// <summary>
      /// Turns a datastore id into a browser id. GetDatastoreItemList and DeleteDatastoreItem take
      /// the browser id, not the datastore id.
      /// </summary>
      string GetDatastoreBrowserId(string datastoreId);
      List<DatastoreItemInterop> GetDatastoreItemList(string datastoreBrowserUid, string path, DatastoreItemType[] itemType, bool recurse);
      /// <summary>
      /// This overload has no itemType filter. Both overloads return a single flat List even when
      /// recurse is true.
      /// </summary>
      List<DatastoreItemInterop> GetDatastoreItemList(string datastoreBrowserUid, string path, bool recurse);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveDatastoreItem(string sourceDatacenterUid, string sourcePath, string destinationDatacenterUid, string destinationPath, bool force);
      /// <summary>
      /// Upload has no source datacenter id, and download has no destination one.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop UploadDatastoreItem(string sourcePath, string destinationDatacenterUid, string destinationPath);
   }

   /// <summary>
   /// Both members take and return nothing, so whatever capture state they change is held entirely
   /// inside the implementation.
   /// </summary>
   public interface DiagnosticService
   {
      void RegisterSoapCaptureForErrorReport();
      void UnregisterSoapCaptureForErrorReport();
   }

   /// <summary>
   /// GetEsxCli gives the EsxCli object for a host. GetEsxCliElements lists the child elements of a
   /// parent passed as a plain object. GetEsxCliElementMethodInfo lists the methods of one element.
   /// </summary>
   public interface DynamicTypeManagerService
   {
      /// <summary>
      /// Written in full because, inside this namespace tree, EsxCli resolves to the
      /// Interop.V1.EsxCli namespace.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli GetEsxCli(VMHostInterop host);
      /// <summary>
      /// The result is keyed by string, so each name appears at most once among a parent's
      /// elements.
      /// </summary>
      Dictionary<string, EsxCliElement> GetEsxCliElements(object parentElement);
      List<MethodInfo> GetEsxCliElementMethodInfo(EsxCliElement esxCliElement);
   }

   public interface ErrorService
   {
      /// <summary>
      /// Turns a raw exception from the server, together with a caller-chosen error id, into a
      /// ViError that callers can report.
      /// </summary>
      ViError ConvertRawServerException(string errorId, Exception ex);
   }

   /// <summary>
   /// Acts as the main query and edit surface for inventory items, events, roles, privileges,
   /// permissions, custom fields and annotations. Many queries come in two forms. A Get returns a
   /// List that is complete when the call returns. A Stream returns an IEnumerable whose contents
   /// are known only by enumerating it. Filters are arrays or lists of ids, names and containers,
   /// plus a recurse flag.
   /// </summary>
   public interface InventoryService
   {
      DatacenterInterop NewDatacenter(VIContainerInterop parentContainer, string name);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetDatacenter(DatacenterInterop datacenter, string newName, bool isRequestedAsync);
      /// <summary>
      /// The list and stream forms take the same filters, with host and VM arrays narrowing the
      /// clusters returned.
      /// </summary>
      List<ClusterInterop> GetCluster(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse, VMHostInterop[] host, VirtualMachineInterop[] vm);
      IEnumerable<ClusterInterop> GetClusterStream(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse, VMHostInterop[] host, VirtualMachineInterop[] vm);
      IEnumerable<TemplateInterop> GetTemplateStream(string[] id, string[] name, List<VIContainerInterop> containers, List<StorageResourceInterop> datastores, bool recurse);
      /// <summary>
      /// The start and finish times and the sample cap are nullable, and categories come as an
      /// IEnumerable. Events come back as a List of object, so each entry needs a cast. A callback
      /// is also passed in alongside the returned list.
      /// </summary>
      List<object> GetEvent(VIObjectInterop entity, DateTime? startTime, DateTime? finishTime, string username, int? maxSamples, IEnumerable<EventCategory> categoryList, EventDataAvailableCallback dataCallback);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveInventory(InventoryItemInterop item, VIContainerInterop destination, bool isRequestedAsync);
      /// <summary>
      /// Roles and privileges come back as arrays rather than lists.
      /// </summary>
      RoleInterop[] GetRole(string[] name, string[] idFilter);
      /// <summary>
      /// Two independent bools choose whether privilege groups, privilege items or both are
      /// collected.
      /// </summary>
      PrivilegeInterop[] GetPrivilege(bool collectGroups, bool collectItems, string[] name, string[] id);
      RoleInterop NewRole(string name, IList<PrivilegeInterop> privilegeList);
      /// <summary>
      /// SetRole takes the privileges to add and the privileges to remove as separate lists.
      /// </summary>
      RoleInterop SetRole(RoleInterop role, string name, IList<PrivilegeInterop> addPrivilege, IList<PrivilegeInterop> removePrivilege);
      /// <summary>
      /// RemoveRole takes a required force flag and returns nothing.
      /// </summary>
      void RemoveRole(RoleInterop role, bool force);
      /// <summary>
      /// NewPermission needs a required propagate bool, while SetPermission takes a nullable one.
      /// </summary>
      PermissionInterop NewPermission(VIObjectInterop entity, VIAccountInterop principal, RoleInterop role, bool propagate);
      PermissionInterop SetPermission(PermissionInterop permission, RoleInterop role, bool? propagate);
      void RemovePermission(PermissionInterop permission);
      List<VIObjectInterop> GetInventory(string[] idList, string[] nameList, List<VIContainerInterop> containerList, bool recurse);
      IEnumerable<VIObjectInterop> GetInventoryStream(string[] idList, string[] nameList, List<VIContainerInterop> containerList, bool recurse);
      /// <summary>
      /// Fetches objects by type in partial form. The resulting IEnumerable must be copied into a
      /// collection, or cast, before it can be passed to RetrieveFullDataForPartialObjects, which
      /// takes an ICollection.
      /// </summary>
      IEnumerable<PartialObject> RetrievePartialObjectsOfType(IEnumerable<Type> typeList);
      IEnumerable<VIObjectInterop> RetrieveFullDataForPartialObjects(ICollection<PartialObject> partialObjectList);
      /// <summary>
      /// This overload and the next differ only in the element type of the fifth list. Because
      /// IList is invariant, a list of datastores matches only this one. A literal null in that
      /// position matches both, so a call passing null must cast it.
      /// </summary>
      IEnumerable<VMHostInterop> GetVMHostStream(IList<string> id, IList<string> name, IList<VIObjectInterop> containers, bool recurse, IList<DatastoreInterop> datastoreList, IList<VMHostState> hostStateList, IList<ResourcePoolInterop> poolList, IList<VirtualMachineInterop> vmList);
      IEnumerable<VMHostInterop> GetVMHostStream(IList<string> id, IList<string> name, IList<VIObjectInterop> containers, bool recurse, IList<StorageResourceInterop> storageResourcesList, IList<VMHostState> hostStateList, IList<ResourcePoolInterop> poolList, IList<VirtualMachineInterop> vmList);
      /// <summary>
      /// All parameters have defaults, so GetVMHost() compiles and sets recurse to true. Containers
      /// here are IList of VIContainerInterop, whereas the stream forms take IList of
      /// VIObjectInterop. IList is invariant, so one list type cannot be passed as the other.
      /// </summary>
      List<VMHostInterop> GetVMHost(IList<string> id = null, IList<string> name = null, IList<VIContainerInterop> containers = null, bool recurse = true, IList<DatastoreInterop> datastoreList = null, IList<VMHostState> hostStateList = null, IList<ResourcePoolInterop> poolList = null, IList<VirtualMachineInterop> vmList = null);
      /// <summary>
      /// Adds a distributed switch filter and has no defaults, so it is chosen only when nine
      /// arguments are supplied.
      /// </summary>
      List<VMHostInterop> GetVMHost(IList<string> id, IList<string> name, IList<VIContainerInterop> containers, bool recurse, IList<DatastoreInterop> datastoreList, IList<VMHostState> hostStateList, IList<ResourcePoolInterop> poolList, IList<VirtualMachineInterop> vmList, List<DistributedSwitchInterop> distributedSwitchList);
      /// <summary>
      /// The folders can also be narrowed by an array of FolderType values.
      /// </summary>
      IEnumerable<FolderInterop> GetFolderStream(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse, FolderType[] folderTypeFilter);
      FolderInterop NewFolder(VIContainerInterop parentContainer, string name);
      /// <summary>
      /// Removal takes a deleteFromDisk flag, and both removal and renaming return tasks.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveFolder(FolderInterop folder, bool deleteFromDisk, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetFolder(FolderInterop folder, string newName, bool isRequestedAsync);
      /// <summary>
      /// Besides the usual filters, takes a VM array in the parameter named _vmList.
      /// </summary>
      IEnumerable<ResourcePoolInterop> GetResourcePoolStream(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse, VirtualMachineInterop[] _vmList);
      IEnumerable<VAppInterop> GetVAppStream(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse);
      /// <summary>
      /// The persistent id list is a separate filter from the id list. The second overload adds a
      /// distributed switch filter.
      /// </summary>
      List<VirtualMachineInterop> GetVM(string[] id, string[] persistentIdList, string[] name, List<VIContainerInterop> containers, bool recurse, DatastoreInterop[] datastoreList);
      List<VirtualMachineInterop> GetVM(string[] id, string[] persistentIdList, string[] name, List<VIContainerInterop> containers, bool recurse, DatastoreInterop[] datastoreList, List<DistributedSwitchInterop> distributedSwitchList);
      /// <summary>
      /// The stream form takes containers as a List of VIObjectInterop and has no datastore filter.
      /// </summary>
      IEnumerable<VirtualMachineInterop> GetVMStream(string[] id, string[] persistentIdList, string[] name, List<VIObjectInterop> containers, bool recurse);
      /// <summary>
      /// Datacenters can be narrowed by the clusters, VMs and hosts they hold, each passed as an
      /// array.
      /// </summary>
      IEnumerable<DatacenterInterop> GetDatacenterStream(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse, ClusterInterop[] clusterList, VirtualMachineInterop[] vmList, VMHostInterop[] hostList);
      /// <summary>
      /// Takes a sequence of DatastoreUser and returns a sequence of the same type, narrowed by the
      /// given storage resources.
      /// </summary>
      IEnumerable<DatastoreUser> GetDatastoreUsersInternal(IEnumerable<DatastoreUser> objectList, IList<StorageResourceInterop> storageResourcesList);
      /// <summary>
      /// This and GetHAPrimaryVMHostStream both take a cluster array and yield Types-layer VMHost
      /// values rather than VMHostInterop.
      /// </summary>
      IEnumerable<VMHost> GetHAPrimaryVMHostInternal(ClusterInterop[] clusters);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveInventory(InventoryItemInterop item, bool isRequestedAsync);
      /// <summary>
      /// Custom fields are addressed by name on a single inventory item. Only creation takes a
      /// global flag.
      /// </summary>
      void CreateCustomField(InventoryItemInterop entity, string name, string value, bool global);
      void SetCustomField(InventoryItemInterop entity, string name, string value);
      void RemoveCustomField(InventoryItemInterop entity, string name);
      void RemoveAnnotation(CustomAttributeInterop customAttribute);
      /// <summary>
      /// One name combined with several target types can yield several attributes, so an array is
      /// returned.
      /// </summary>
      CustomAttributeInterop[] NewAnnotation(string name, CustomAttributeTargetType[] targetType);
      IEnumerable<CustomAttributeInterop> GetAnnotation(string[] name, string[] idFilter, CustomAttributeTargetType[] targetType, bool global);
      CustomAttributeInterop SetAnnotation(CustomAttributeInterop customAttribute, string name);
      /// <summary>
      /// Takes a flag that decides whether a name with no value is reported as an error.
      /// </summary>
      IEnumerable<AnnotationInterop> GetAnnotationValue(string[] name, InventoryItemInterop entity, bool reportErrorIfNotFound);
      /// <summary>
      /// Returns the annotations as a sequence even though only one name is set.
      /// </summary>
      IEnumerable<AnnotationInterop> SetAnnotationValue(InventoryItemInterop entity, string name, string value);
      IEnumerable<VMHost> GetHAPrimaryVMHostStream(ClusterInterop[] clusters);
      List<VAppInterop> GetVApp(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse);
      VIObjectInterop Wrap(VIObjectInterop sourceObject);
      /// <summary>
      /// The collection form returns a List, so callers can index the wrapped objects.
      /// </summary>
      List<VIObjectInterop> Wrap(ICollection<VIObjectInterop> sourceObjects);
   }

   public interface MoCacheService
   {
      /// <summary>
      /// Takes params, so one type, several types or an array can be passed.
      /// </summary>
      void InvalidateCacheByType(params Type[] types);
   }

   /// <summary>
   /// Looks up managed objects by id or path. The generic forms need T to be a reference type
   /// implementing VIObjectInterop, or deriving from ViewBase for views.
   /// </summary>
   public interface MoService
   {
      VIObjectInterop GetMoById(string id);
      T GetMoById<T>(string id) where T : class, VIObjectInterop;
      /// <summary>
      /// Returns a bool and also sets the out exception, which the language requires an
      /// implementation to assign before returning.
      /// </summary>
      bool IsMoExisting(string id, out Exception exception);
      /// <summary>
      /// The property list limits which properties the returned view is filled with.
      /// </summary>
      T GetViNetView<T>(string id, string[] propertyList) where T : ViewBase;
      IList<ViewBase> GetViNetView(IEnumerable<string> idList, string[] propertyList);
      /// <summary>
      /// The filter is a NameValueCollection, which can hold several values under one key.
      /// </summary>
      IList<EntityViewBase> GetViNetEntityView(string viewType, string beginEntity, NameValueCollection filter, string[] properties);
      T GetMoByPath<T>(string path) where T : class, VIObjectInterop;
   }

   /// <summary>
   /// Both overloads return arrays, and the second narrows the result to a single
   /// ConfigurationScope.
   /// </summary>
   public interface PowerCLIConfigurationService
   {
      PowerCLIConfigurationInterop[] GetConfiguration();
      PowerCLIConfigurationInterop[] GetConfiguration(ConfigurationScope scope);
   }

   /// <summary>
   /// Serves host logs and log bundles, performance statistics and statistics intervals, and esxtop
   /// data.
   /// </summary>
   public interface RuntimeDataService
   {
      LogDescriptorInterop[] GetAvailableLogList(VMHostInterop[] hostList);
      /// <summary>
      /// The start line and line count are plain ints, which cannot be null, so each travels with
      /// its own Specified bool.
      /// </summary>
      LogInterop[] GetLog(string[] logKey, VMHostInterop host, int startLineNum, bool startLineNumSpecified, int numLines, bool numLinesSpecified, VIServerInterop server);
      /// <summary>
      /// Takes a completion callback as well as the async flag.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop GetLogBundle(VMHostInterop[] hostList, bool includeDefaultLogs, TaskCompletedCallback callback, bool isRequestedAsync);
      /// <summary>
      /// The task result is typed object, so it is passed without a cast.
      /// </summary>
      List<DiagnosticBundleInterop> CreateDiagnosticBundle(object taskResult, VMHostInterop[] hostList, string destinationPath);
      /// <summary>
      /// Five bools choose groups of statistics, alongside explicit stat names and instances. The
      /// times, sample cap and interval are nullable. The entity is the Sdk Types-layer VIObject,
      /// written out in full.
      /// </summary>
      SampleInterop[] GetStat(EvteTo.VimAutomation.Sdk.Types.V1.VIObject entity, bool common, bool memory, bool network, bool disk, bool cpu, string[] stat, DateTime? start, DateTime? finish, int? maxSamples, int? intervalMins, string[] instance);
      List<StatIntervalInterop> GetStatsInterval(string[] name, int[] samplingPeriodSecs);
      /// <summary>
      /// The sampling period and storage time are given in whole seconds.
      /// </summary>
      StatIntervalInterop NewStatsInterval(string name, int samplingPeriodSecs, int storageTimeSecs);
      /// <summary>
      /// Both settings are nullable here, unlike in NewStatsInterval.
      /// </summary>
      StatIntervalInterop SetStatsInterval(StatIntervalInterop interval, int? samplingPeriodSecs, int? storageTimeSecs);
      void RemoveStatsInterval(StatIntervalInterop interval);
      /// <summary>
      /// Interval ids come as an int array, next to a required realtime bool.
      /// </summary>
      List<string> GetStatType(InventoryItemInterop entity, string[] name, DateTime? start, DateTime? finish, int[] intervalIds, bool realtime);
      Counter[] GetEsxTopCounter(string[] counterList);
      /// <summary>
      /// GetEsxTopTopologyInfo and GetEsxTopCounterValue return each key mapped to a list of
      /// string-to-object dictionaries, so values need casting.
      /// </summary>
      Dictionary<string, List<Dictionary<string, object>>> GetEsxTopTopologyInfo(string[] topologyList);
      Dictionary<string, List<Dictionary<string, object>>> GetEsxTopCounterValue(string[] counterList);
      /// <summary>
      /// CreateTopologyInfo, CreateDynamicDataObject and CreateCounterValue build esxtop objects:
      /// by topology name, with no input, and by counter name respectively.
      /// </summary>
      TopologyInfo CreateTopologyInfo(string topologyName);
      EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop.DynamicDataInterop CreateDynamicDataObject();
      CounterValue CreateCounterValue(string counterName);
   }

   /// <summary>
   /// Handles diagnostic partitions, HBAs and iSCSI settings and targets, disks and partitions,
   /// datastores and datastore clusters, SCSI LUNs and their paths, and host storage. The create,
   /// update and query members return objects or arrays directly. Only maintenance mode, datastore
   /// removal and datastore moves return tasks.
   /// </summary>
   public interface StorageService
   {
      VMHostDiagnosticPartitionInterop[] GetVmHostDiagnosticPartition(VMHostInterop host, bool all);
      VMHostDiagnosticPartitionInterop SetVmHostDiagnosticPartition(VMHostDiagnosticPartitionInterop partition, bool active);
      /// <summary>
      /// One overload scopes the query to a host, and the other takes only device and type filters.
      /// </summary>
      HbaInterop[] GetVMHostHba(VMHostInterop host, string[] device, HbaType[] type);
      HbaInterop[] GetVMHostHba(string[] device, HbaType[] type);
      IScsiHbaInterop[] GetVMHostIScsiHba(string[] name);
      /// <summary>
      /// Each CHAP name comes with its own bool that marks use of the default name. The CHAP type
      /// and mutual CHAP enable are nullable.
      /// </summary>
      IScsiHbaInterop SetVMHostIScsiHba(IScsiHbaInterop iScsiHba, string iScsiName, ChapType? chapType, string chapName, bool isChapNameDefault, string chapPassword, bool? mutualChapEnabled, string mutualChapName, bool isMutualChapNameDefault, string mutualChapPassword);
      /// <summary>
      /// One overload scopes the query to an adapter, and the other takes only type and endpoint
      /// filters.
      /// </summary>
      IScsiHbaTargetInterop[] GetIScsiHbaTarget(IScsiHbaInterop iScsiHba, IScsiHbaTargetType[] targetTypeList, string[] ipEndPointList);
      IScsiHbaTargetInterop[] GetIScsiHbaTarget(IScsiHbaTargetType[] targetTypeList, string[] ipEndPointList);
      void RemoveIScsiHbaTarget(IScsiHbaTargetInterop target);
      /// <summary>
      /// The address, port and target type are required. The CHAP settings and the two inherit
      /// flags may be null.
      /// </summary>
      IScsiHbaTargetInterop NewIScsiHbaTarget(IScsiHbaInterop iScsiHba, string address, int port, IScsiHbaTargetType type, string iScsiName, ChapType? chapType, string chapName, string chapPassword, bool? mutualChapEnabled, string mutualChapName, string mutualChapPassword, bool? inheritChap, bool? inheritMutualChap);
      /// <summary>
      /// Forms a chain with the next two members: a LUN yields disks, a disk yields partitions, and
      /// formatting a partition returns a Types-layer VMHostDiskPartition rather than an interop
      /// one.
      /// </summary>
      VMHostDiskInterop[] GetVMHostDisk(ScsiLunInterop scsiLun);
      VMHostDiskPartitionInterop[] GetVMHostDiskPartition(VMHostDiskInterop vmHostDisk);
      /// <summary>
      /// The object list accepts any VIObjectCoreInterop. The list and stream forms share the same
      /// filters and refresh flag.
      /// </summary>
      DatastoreInterop[] GetDatastore(IList<VIObjectCoreInterop> objectList, IList<string> nameList, string[] idList, bool refresh);
      IEnumerable<DatastoreInterop> GetDatastoreStream(IList<VIObjectCoreInterop> objectList, IList<string> nameList, string[] idList, bool refresh);
      /// <summary>
      /// The name is a string, while Storage I/O Control enablement and the congestion threshold
      /// are nullable.
      /// </summary>
      DatastoreInterop SetDatastore(DatastoreInterop datastore, string name, bool? storageIOControlEnabled, int? congestionThresholdMillisecond);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetDatastoreMaintenanceMode(DatastoreInterop datastore, bool? maintenanceMode, bool? evacuateAutomatically, bool isRequestedAsync);
      /// <summary>
      /// Mirrors SetVMHostIScsiHba's CHAP parameters, with each name paired with a default flag,
      /// and adds the two inherit flags.
      /// </summary>
      IScsiHbaTargetInterop SetIScsiHbaTarget(IScsiHbaTargetInterop target, ChapType? chapType, string chapName, bool isChapNameDefault, string chapPassword, bool? mutualChapEnabled, string mutualChapName, bool isMutualChapNameDefault, string mutualChapPassword, bool? inheritChap, bool? inheritMutualChap);
      /// <summary>
      /// This overload and the next both take an array first. A literal null there matches both
      /// overloads, so a call passing null must cast it.
      /// </summary>
      IEnumerable<DatastoreClusterInterop> GetDatastoreClusterStream(string[] idList, string[] nameFilter);
      IEnumerable<DatastoreClusterInterop> GetDatastoreClusterStream(VIObjectInterop[] containerList, string[] nameFilter);
      VMHostDiskPartition FormatVMHostDiskPartition(string volumeName, VMHostDiskPartitionInterop partition);
      /// <summary>
      /// Maps a storage system id, such as the HostStorageSystemId an iSCSI target exposes, to a
      /// host id.
      /// </summary>
      string GetHostIdByStorageSystemId(string storageSystemId);
      /// <summary>
      /// Only the host overload has defaults, so GetScsiLun(host) compiles on its own. The HBA and
      /// datastore forms need all four arguments.
      /// </summary>
      ScsiLunInterop[] GetScsiLun(VMHostInterop host, string[] key = null, string[] canonicalName = null, string[] lunType = null);
      ScsiLunInterop[] GetScsiLun(HbaInterop hba, string[] key, string[] canonicalName, string[] lunType);
      ScsiLunInterop[] GetScsiLun(DatastoreInterop datastore, string[] key, string[] canonicalName, string[] lunType);
      /// <summary>
      /// The multipath policy and the two switch thresholds are nullable, and the preferred path is
      /// a string.
      /// </summary>
      ScsiLunInterop SetScsiLun(ScsiLunInterop scsiLun, ScsiLunMultipathPolicy? multipathPolicy, string preferredPath, int? commandsToSwitchPath, int? blocksToSwitchParh);
      ScsiLunPathInterop[] GetScsiLunPath(ScsiLunInterop scsiLun, string[] name);
      /// <summary>
      /// Active is nullable, while preferred is a required bool.
      /// </summary>
      ScsiLunPathInterop SetScsiLunPath(ScsiLunPathInterop lunPath, bool? active, bool preferred);
      /// <summary>
      /// Removal names the host alongside the datastore and returns a task.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveDatastore(DatastoreInterop datastore, VMHostInterop host);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveDatastore(DatastoreInterop datastore, VIObjectInterop destination);
      DatastoreInterop NewNfsDatastore(VMHostInterop host, string name, string nfsHost, string path, bool readOnly);
      /// <summary>
      /// The block size is a whole number named in MB, and the VMFS version is a System.Version.
      /// </summary>
      DatastoreInterop NewVmfsDatastore(VMHostInterop host, string name, string path, int blockSizeMb, Version vmfsVersion);
      /// <summary>
      /// The location is typed VIContainer, the Types-layer interface, not VIContainerInterop.
      /// </summary>
      DatastoreClusterInterop NewDatastoreCluster(string name, VIContainer location);
      /// <summary>
      /// Every setting except the name is nullable, including the SDRS automation level.
      /// </summary>
      DatastoreClusterInterop SetDatastoreCluster(DatastoreClusterInterop datastoreCluster, string name, int? ioLatencyThresholdMillisecond, bool? ioLoadBalanceEnabled, DrsAutomationLevel? sdrsAutomationLevel, int? spaceUtilizationThresholdPercent);
      void RemoveDatastoreCluster(DatastoreClusterInterop datastoreCluster);
      /// <summary>
      /// Three required bools choose whether to refresh, rescan all HBAs and rescan VMFS.
      /// </summary>
      VMHostStorageInfoInterop GetHostStorage(VMHostInterop vmHost, bool refresh, bool rescanAllHba, bool rescanVmfs);
      VMHostStorageInfoInterop SetVMHostStorage(VMHostStorageInfoInterop vmHostStorage, bool softwareIScsiEnabled);
   }

   /// <summary>
   /// Covers host services, firmware, kernel modules, host profiles, time zones, patches, accounts,
   /// SNMP, routes, domain membership, advanced settings, syslog, NTP and firewall. Most members
   /// act on one host or one setting and return the updated object. Profile application, async
   /// profile association, patch installation and domain changes return tasks.
   /// </summary>
   public interface SystemManagementService
   {
      /// <summary>
      /// Start, stop and restart each return the updated service object.
      /// </summary>
      HostServiceInterop[] GetVMHostService(VMHostInterop host, bool refresh);
      HostServiceInterop SetVMHostService(HostServiceInterop hostService, HostServicePolicy policy);
      HostServiceInterop StartVMHostService(HostServiceInterop hostService);
      HostServiceInterop StopVMHostService(HostServiceInterop hostService);
      HostServiceInterop RestartVMHostService(HostServiceInterop hostService);
      HostFirmwareInterop GetVmHostFirmware(VMHostInterop host);
      /// <summary>
      /// Backup takes a destination path and returns a bundle. Restore takes a source path, a force
      /// flag and host credentials, with the password as a SecureString.
      /// </summary>
      HostFirmwareBundleInterop BackupVmHostFirmware(VMHostInterop host, string destinationPath);
      HostFirmwareInterop ResetVmHostFirmware(VMHostInterop host);
      HostFirmwareInterop RestoreVmHostFirmware(VMHostInterop host, bool force, string sourcePath, string hostUser, SecureString hostPassword);
      IEnumerable<VmHostModuleInterop> GetVmHostModule(VMHostInterop host, string[] nameList);
      VmHostModuleInterop SetVmHostModule(VmHostModuleInterop hostModule, string options);
      /// <summary>
      /// The variables are passed in an untyped Hashtable.
      /// </summary>
      VMHostProfileInputInterop[] GetVMHostProfileInput(VMHostInterop vmHost, VMHostProfileInterop hostProfile, Hashtable variableList, bool inapplicable);
      VMHostProfileIncomplianceInterop[] TestVMHostProfileCompliance(VMHostInterop vmHost, VMHostProfileInterop hostProfile, bool useCache);
      /// <summary>
      /// The same association is offered twice: once returning nothing and once returning a task.
      /// </summary>
      void AssociateVMHostProfile(VIObjectInterop entity, VMHostProfileInterop hostProfile);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop AssociateVMHostProfileAsync(VIObjectInterop entity, VMHostProfileInterop hostProfile);
      /// <summary>
      /// Returns a System.IO.FileInfo through the alias declared above.
      /// </summary>
      FileInfo ExportVMHostProfile(string filePath, VMHostProfileInterop hostProfile, bool force);
      VMHostProfileInterop ImportVMHostProfile(string filePath, string name, string description, VMHostInterop referenceHost);
      VMHostTimeZoneInterop[] GetVMHostAvailableTimeZone(VMHostInterop host, string[] nameList);
      /// <summary>
      /// Patch locations come as an ICollection of strings. The user-system variant adds a user
      /// name and a SecureString password.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatch(VMHostInterop host, ICollection<string> patchLocation);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatchFromUserSystem(VMHostInterop host, ICollection<string> patchLocation, string username, SecureString password);
      /// <summary>
      /// The two overloads differ in parameter count, taking either full account names alone or a
      /// domain plus ids.
      /// </summary>
      VIAccountInterop[] GetVIAccount(string[] accountFullNameList, bool users, bool groups);
      VIAccountInterop[] GetVIAccount(string domain, string[] idList, bool users, bool groups);
      HostUserAccountInterop[] GetVmHostUserAccount(string[] idList);
      HostGroupAccountInterop[] GetVmHostGroupAccount(string[] idList);
      HostUserAccountInterop NewVmHostUserAccount(string id, string password, string description, string[] groupList, bool grantShellAccess);
      HostGroupAccountInterop NewVmHostGroupAccount(string id, string password, string description, string[] userList);
      HostUserAccountInterop SetVmHostUserAccount(HostUserAccountInterop userAccount, string password, string description, string[] assignGroupList, string[] unassignGroupList, bool? grantShellAccess);
      HostGroupAccountInterop SetVmHostGroupAccount(HostGroupAccountInterop groupAccount, string[] assignUserList, string[] unassignUserList);
      /// <summary>
      /// Accepts both user and group accounts, since both derive from HostAccountInterop.
      /// </summary>
      void RemoveHostAccount(HostAccountInterop hostAccount);
      /// <summary>
      /// The read-only communities come with a Specified bool. A trap target can be removed through
      /// the trapTargetToRemove parameter and the remove flag.
      /// </summary>
      VmHostSnmpInterop SetVmHostSnmp(VmHostSnmpInterop hostSnmp, bool? enabled, int? port, string[] readOnlyCommunity, bool readOnlyCommunitySpecified, string targetCommunity, int? targetPort, string targetHost, TrapTargetInterop trapTargetToRemove, bool remove);
      VmHostSnmpInterop GetVmHostSnmp(VMHostInterop host);
      VmHostSnmpInterop TestVmHostSnmp(VmHostSnmpInterop hostSnmp);
      VMHostRouteInterop SetVMHostRoute(VMHostRouteInterop vmhostRoute, IPAddress destination, IPAddress gateway, int? prefixLength);
      void RemoveVMHostRoute(VMHostRouteInterop route);
      VMHostAuthenticationInterop GetVMHostAuthenticationInfo(string hostUid);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop JoinDomain(VMHostAuthenticationInterop hostAuthentication, string domainName, string username, SecureString password, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop LeaveDomain(VMHostAuthenticationInterop hostAuthentication, bool force, bool isRequestedAsync);
      /// <summary>
      /// Setting values are typed object, so any value type is boxed. Creation also takes a
      /// nullable setting type and a force flag.
      /// </summary>
      AdvancedSettingInterop[] GetAdvancedSetting(VIObjectInterop entity, string[] name);
      void RemoveAdvancedSetting(AdvancedSettingInterop setting);
      AdvancedSettingInterop SetAdvancedSetting(AdvancedSettingInterop setting, object value);
      AdvancedSettingInterop NewAdvancedSetting(string name, object value, VIObjectInterop entity, AdvancedSettingType? type, bool force);
      /// <summary>
      /// The syslog server is read and written as a NamedIPEndPoint.
      /// </summary>
      NamedIPEndPoint GetVmHostSysLogServer(VMHostInterop host);
      NamedIPEndPoint SetVmHostSysLogServer(VMHostInterop host, NamedIPEndPoint sysLogServer);
      /// <summary>
      /// The filters mix IList and ICollection, and the result is an IEnumerable.
      /// </summary>
      IEnumerable<VMHostProfileInterop> GetVMHostProfile(IList<string> name, ICollection<string> id, IList<string> description, IList<VIObjectInterop> entityList, IList<VMHostInterop> referenceHostList);
      VMHostProfileInterop NewVMHostProfile(string name, string description, VMHostInterop referenceHost, bool compatibilityMode);
      VMHostProfileInterop SetVMHostProfile(VMHostProfileInterop profile, string name, string description, VMHostInterop referenceHost);
      void RemoveVMHostProfile(VMHostProfileInterop profile);
      /// <summary>
      /// Variables come as a Hashtable, next to an applyOnly flag.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ApplyVMHostProfile(VMHostInterop vmHost, VMHostProfileInterop hostProfile, Hashtable variableList, bool applyOnly, bool isRequestedAsync);
      VMHostRouteInterop[] GetVMHostRoute(VMHostInterop vmHostInterop);
      VMHostRouteInterop NewVMHostRoute(VMHostInterop vmHostInterop, IPAddress destination, IPAddress gateway, int? prefixLength);
      string[] GetVmHostNtpServer(VMHostInterop vmHost);
      /// <summary>
      /// Adding returns a string array, while removal returns nothing.
      /// </summary>
      string[] AddVmHostNtpServer(string[] nameList, VMHostInterop vmHost);
      void RemoveVmHostNtpServer(string[] nameList, VMHostInterop vmHost);
      /// <summary>
      /// Works by host id string and returns a Hashtable of the settings read.
      /// </summary>
      Hashtable GetVmHostAdvancedConfiguration(string vmHostId, string[] name);
      void SetVmHostAdvancedConfiguration(string vmHostId, string name, object value);
      void TryValidateVmHostState(string hostId);
      List<VMHostPatchInterop> GetVmHostPatch(VMHostInterop host);
      /// <summary>
      /// Both directions are nullable.
      /// </summary>
      VMHostFirewallDefaultPolicyInterop SetVMHostFirewallDefaultPolicy(string hostID, bool? incomingEnabled, bool? outgoingEnabled);
      VMHostFirewallDefaultPolicyInterop GetVMHostFirewallDefaultPolicy(string hostId);
      /// <summary>
      /// Returns the Types-layer VMHostFirewallException, not an interop type. The enabled filter
      /// is nullable here, while the setter takes a required bool.
      /// </summary>
      List<VMHostFirewallException> GetVMHostFirewallExceptions(VMHostInterop host, string[] name, int[] port, bool? enabled);
      VMHostFirewallException SetVMHostFirewallException(VMHostFirewallException firewallException, bool enabled);
   }

   /// <summary>
   /// Exports, imports, creates, copies, edits, removes, starts and stops vApps. Every member
   /// except SetVApp returns a task. The async flag goes by different names and sits in different
   /// positions, so positional calls must follow each signature.
   /// </summary>
   public interface VappService
   {
      /// <summary>
      /// Works from an ObtainExportLease, with a required VAppStorageFormat.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ExportVApp(ObtainExportLease exportLease, string path, string name, string description, bool force, VAppStorageFormat appStorageFormat);
      /// <summary>
      /// The OVF descriptor comes as a FileInfo, and the disk storage format is nullable.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ImportVApp(FileInfo ovfDescriptor, VMHostInterop host, StorageResourceInterop datastore, VIContainerInterop location, string importName, VirtualDiskStorageFormat? diskStorageFormat, bool force);
      /// <summary>
      /// Takes the same ten resource settings as NewResourcePool, but returns a task rather than
      /// the new object.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVApp(VIContainerInterop location, string name, int? numCpuShares, long? cpuReservationMhz, bool? cpuExpandableReservation, long? cpuLimitMhz, SharesLevel? cpuSharesLevel, int? numMemShares, long? memReservationMB, bool? memExpandableReservation, long? memLimitMB, SharesLevel? memSharesLevel);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CopyVApp(VAppInterop vAppToCopy, string name, VIContainerInterop location, VMHostInterop destinationHost, DatastoreInterop datastore, bool runAsynch);
      VAppInterop SetVApp(VAppInterop target, string name, int? numCpuShares, long? cpuReservationMhz, bool? cpuExpandableReservation, long? cpuLimitMhz, SharesLevel? cpuSharesLevel, int? numMemShares, long? memReservationMB, bool? memExpandableReservation, long? memLimitMB, SharesLevel? memSharesLevel);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveVApp(VAppInterop vApp, bool deleteFromDisk, bool shouldRunAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop StartVApp(VAppInterop vApp, bool runAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop StopVApp(VAppInterop vApp, bool force, bool runAsynch);
   }

   /// <summary>
   /// Lists, creates, edits and removes virtual devices. Getters filter by parent uid,
   /// distinguished name, name and id, but each takes these in its own order. Because nameFilter
   /// and idFilterList are both string arrays, swapping them still compiles.
   /// </summary>
   public interface VirtualDeviceService
   {
      /// <summary>
      /// Orders its filters as parent uids, ids, hard disks, distinguished names and names.
      /// </summary>
      IEnumerable<ScsiControllerInterop> GetScsiController(IEnumerable<string> parentUidList, string[] idFilterList, IEnumerable<HardDiskInterop> hardDiskList, IEnumerable<string> dnFilterList, string[] nameFilter);
      /// <summary>
      /// Also takes the Sdk MessageHelper, written out in full.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewScsiController(VirtualMachineInterop vm, List<HardDiskInterop> hardDiskList, ScsiControllerType type, ScsiBusSharingMode busSharingMode, bool isRequestedAsync, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper messageHelper);
      PassThroughDeviceInterop[] GetPassthroughDevice(VIObjectInterop location, string[] name, string[] id, PassthroughDeviceType? type);
      PassThroughDeviceInterop AddPassthroughDevice(VirtualMachineInterop vm, PassThroughDeviceInterop device);
      void RemovePassthroughDevice(PassThroughDeviceInterop device);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetScsiController(ScsiControllerInterop scsiController, ScsiControllerType? type, ScsiBusSharingMode? busSharingMode, bool isRequestedAsync);
      /// <summary>
      /// Takes a list of devices and returns a list of tasks. The second overload adds a
      /// destroyDevice flag.
      /// </summary>
      List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> RemoveVirtualDevice(IList<VirtualDeviceInterop> deviceList, bool isRequestedAsync);
      List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> RemoveVirtualDevice(IList<VirtualDeviceInterop> deviceList, bool destroyDevice, bool isRequestedAsync);
      /// <summary>
      /// Orders its filters as parent uids, distinguished names, names and ids.
      /// </summary>
      IEnumerable<UsbDeviceInterop> GetVirtualUsbDevice(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList, string[] nameFilter, string[] idFilterList);
      IEnumerable<CDDriveInterop> GetVirtualCDDrive(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList, string[] nameFilter, string[] idFilterList);
      /// <summary>
      /// On creation startConnected is required, while on update it is nullable, alongside
      /// connected and noMedia.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVirtualCDDrive(VirtualMachineInterop vm, string isoPath, string hostDevice, bool startConnected, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetVirtualCDDrive(CDDriveInterop cd, string isoPath, string hostDevice, bool? startConnected, bool? connected, bool? noMedia, bool isRequestedAsync);
      /// <summary>
      /// Takes a VM id and a list of disks, and returns an array of disks.
      /// </summary>
      HardDiskInterop[] VerifyHardDiskOwner(string vmId, IList<HardDiskInterop> diskList);
      /// <summary>
      /// Only the parent uids are required, so the other filters can be named or left off.
      /// </summary>
      IEnumerable<HardDiskInterop> GetVirtualHardDisk(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList = null, string[] idFilterList = null, IList<DatastoreInterop> datastore = null, IList<string> datastorePath = null, IList<DatastoreItemInterop> datastoreItem = null, IList<DiskType> diskTypeFilterList = null, string[] nameFilter = null);
      /// <summary>
      /// This overload takes storage, a size in KB and a disk type, and returns a task.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVirtualHardDisk(VirtualMachineInterop vm, StorageResourceInterop storage, long sizeKB, PersistencePolicy persistence, DiskType diskType, VirtualDiskStorageFormat? storageFormat, string deviceName, ScsiControllerInterop scsiController, bool isRequestedAsync, AdvancedOption[] options);
      /// <summary>
      /// Takes a diskPath instead of storage and size, and returns the disk directly even though it
      /// also takes isRequestedAsync.
      /// </summary>
      HardDiskInterop NewVirtualHardDisk(VirtualMachineInterop vm, string diskPath, PersistencePolicy persistence, ScsiControllerInterop scsiController, bool isRequestedAsync);
      /// <summary>
      /// Takes host and guest credentials as SecureString, a helper VM, a tools wait in seconds,
      /// and flags for inflate, zero-out and guest partition resize. Size, persistence and storage
      /// format are nullable.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetVirtualHardDisk(HardDiskInterop hardDisk, long? sizeKB, PersistencePolicy? persistence, VirtualMachineInterop helperVM, string partition, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds, bool inflate, DatastoreInterop datastore, VirtualDiskStorageFormat? storageFormat, ScsiControllerInterop scsiController, bool zeroOut, bool resizeGuestPartition, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveHardDisk(HardDiskInterop hardDisk, DatastoreInterop datastore, VirtualDiskStorageFormat? storageFormat, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CopyVirtualHardDisk(HardDiskInterop hardDisk, string destinationPath, VirtualDiskStorageFormat? destinationDiskFormat, bool force, bool isRequestedAsync);
      IEnumerable<FloppyDriveInterop> GetVirtualFloppyDrive(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList, string[] nameFilter, string[] idFilterList);
      /// <summary>
      /// Takes both an existing floppy image path and a new one as strings.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVirtualFloppyDrive(VirtualMachineInterop vm, string floppyImagePath, string newFloppyImagePath, string hostDevice, bool startConnected, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetVirtualFloppyDrive(FloppyDriveInterop floppy, string floppyImagePath, string hostDevice, bool? startConnected, bool? connected, bool? noMedia, bool isRequestedAsync);
      IEnumerable<NetworkAdapterInterop> GetVirtualNetworkAdapter(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList, string[] nameFilter, string[] idFilterList);
      /// <summary>
      /// Takes the switch as a DistributedSwitchInterop, plus a network name and port key as
      /// strings. On update the flags and adapter type become nullable.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVirtualNetworkAdapter(VirtualMachineInterop vm, string macAddress, DistributedSwitchInterop virtualSwitch, string networkName, string portKey, bool startConnected, bool wakeOnLan, VirtualNetworkAdapterType type, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetVirtualNetworkAdapter(NetworkAdapterInterop nic, string macAddress, DistributedSwitchInterop virtualSwitch, string networkName, string portKey, bool? startConnected, bool? connected, bool? wakeOnLan, VirtualNetworkAdapterType? type, bool isRequestedAsync);
   }

   /// <summary>
   /// Reads and edits standard and distributed switches, port groups, host network adapters, NIC
   /// teaming and host network settings. All members return objects or nothing, never tasks.
   /// </summary>
   public interface VirtualNetworkService
   {
      /// <summary>
      /// The host and VM overloads return VirtualSwitchInterop. The filter overload returns the
      /// broader VirtualSwitchBaseInterop, with two bools choosing standard switches, distributed
      /// ones or both.
      /// </summary>
      IEnumerable<VirtualSwitchInterop> GetVirtualSwitch(VMHostInterop host);
      IEnumerable<VirtualSwitchInterop> GetVirtualSwitch(VirtualMachineInterop vm);
      IEnumerable<VirtualSwitchBaseInterop> GetVirtualSwitch(string[] nameList, string[] idList, List<VIObjectInterop> containerList, bool standard, bool distributed);
      DistributedSwitchInterop GetDistributedSwitchById(string id);
      /// <summary>
      /// The IP settings are strings, and IPv6 addresses come as a string array. Most switches are
      /// nullable, but isConsoleNic is required.
      /// </summary>
      HostVirtualNicInterop NewVMHostNetworkAdapter(VMHostInterop host, string portGroupName, string portKey, VirtualSwitchBaseInterop virtualSwitch, string ipAddress, string subnetMask, string macAddress, int? mtu, bool isConsoleNic, bool? useForVMotion, bool? faultToleranceLoggingEnabled, bool? ipv6ThroughDhcp, bool? automaticIPv6, string[] ipv6, bool? managementTrafficEnabled);
      void RemoveVmHostNetworkAdapter(HostVirtualNicInterop hostVirtualNic);
      /// <summary>
      /// One overload edits a physical NIC's duplex and speed. The next edits a virtual NIC's
      /// addressing, where useDhcp is a required bool.
      /// </summary>
      PhysicalNicInterop SetVMHostNetworkAdapter(PhysicalNicInterop nic, bool? isDuplex, int? bitRatePerSecMb);
      HostVirtualNicInterop SetVMHostNetworkAdapter(HostVirtualNicInterop nic, string ipAddress, string subnetMask, string macAddress, int? mtu, bool useDhcp, bool? useForVMotion, bool? faultToleranceLoggingEnabled, bool? ipv6ThroughDhcp, bool? automaticIPv6, string[] ipv6, bool? ipv6Enabled, bool? managementTrafficEnabled);
      /// <summary>
      /// The port count is required on creation and nullable in SetVirtualSwitch.
      /// </summary>
      VirtualSwitchInterop NewVirtualSwitch(VMHostInterop host, string name, int numPorts, string[] nicList, int? mtu);
      void RemoveVirtualSwitch(VirtualSwitchInterop vswitch);
      /// <summary>
      /// Three bools choose physical, console and VMkernel adapters. The other overload scopes the
      /// query to a distributed switch instead of a host.
      /// </summary>
      HostNicInterop[] GetVMHostNetworkAdapter(VMHostInterop host, bool retrievePhysical, bool retrieveConsole, bool retrieveVmKernel, string[] name, string[] id);
      HostNicInterop[] GetVMHostNetworkAdapter(DistributedSwitchInterop distributedSwitch, bool retrievePhysical, bool retrieveConsole, bool retrieveVmKernel, string[] name, string[] id);
      IEnumerable<VirtualPortGroupBaseInterop> GetVirtualPortGroup(string[] nameList, string[] idList, List<VIObjectInterop> containerList, bool standard, bool distributed);
      /// <summary>
      /// The VLAN id is nullable on both creation and update.
      /// </summary>
      VirtualPortGroupInterop NewVirtualPortGroup(VirtualSwitchInterop virtualSwitch, string name, int? vLanId);
      void RemoveVirtualPortGroup(VirtualPortGroupInterop virtualPortGroup);
      VirtualPortGroupInterop SetVirtualPortGroup(VirtualPortGroupInterop virtualPortGroup, string name, int? vLanId);
      DistributedPortGroupInterop GetDistributedPortgroupById(string id);
      IEnumerable<VirtualPortGroupBaseInterop> GetVirtualPortgroupBaseByNetworkId(string id);
      /// <summary>
      /// The switch policy form takes a beacon interval. The port group form instead adds five
      /// nullable inherit flags. Both take lists of physical NICs to make active, standby or
      /// unused.
      /// </summary>
      NicTeamingPolicyInterop SetNicTeamingVirtualSwitchPolicy(NicTeamingVirtualSwitchPolicyInterop policy, LoadBalancingPolicy? balancingPolicy, NetworkFailoverDetectionPolicy? failoverDetectionPolicy, int? beaconInterval, bool? notifySwitches, bool? failbackEnabled, IList<PhysicalNicInterop> makeNicActive, IList<PhysicalNicInterop> makeNicStandby, IList<PhysicalNicInterop> makeNicUnused);
      NicTeamingPolicyInterop SetNicTeamingVirtualPortGroupPolicy(NicTeamingVirtualPortGroupPolicyInterop policy, LoadBalancingPolicy? balancingPolicy, NetworkFailoverDetectionPolicy? failoverDetectionPolicy, bool? notifySwitches, bool? failbackEnabled, IList<PhysicalNicInterop> makeNicActive, IList<PhysicalNicInterop> makeNicStandby, IList<PhysicalNicInterop> makeNicUnused, bool? inheritFailback, bool? inheritFailoverOrder, bool? inheritLoadBalancingPolicy, bool? inheritNetworkFailoverDetectionPolicy, bool? inheritNotifySwitches);
      VMHostNetworkInfoInterop GetVmHostNetwork(VMHostInterop host);
      /// <summary>
      /// Nearly every setting is a string. Only the DHCP-sourced DNS flag and the IPv6 flag are
      /// nullable bools.
      /// </summary>
      VMHostNetworkInfoInterop SetVmHostNetwork(VMHostNetworkInfoInterop network, string consoleGatewayDevice, string consoleGateway, string vmKernelGateway, string vmKernelGatewayDevice, string domainName, string hostName, bool? dnsFromDhcp, string dnsDhcpAdapter, string[] dnsAddress, string[] searchDomain, bool? ipv6Enabled, string consoleV6Gateway, string consoleV6GatewayDevice, string vmKernelV6Gateway, string vmKernelV6GatewayDevice);
      /// <summary>
      /// Returns a switch policy or a port group policy, depending on the argument's type.
      /// </summary>
      NicTeamingVirtualSwitchPolicyInterop GetNicTeamingPolicy(VirtualSwitchInterop virtualSwitch);
      NicTeamingVirtualPortGroupPolicyInterop GetNicTeamingPolicy(VirtualPortGroupInterop virtualPortGroup);
      VirtualSwitchInterop SetVirtualSwitch(VirtualSwitchInterop virtualSwitch, int? numPorts, string[] nicList, int? mtu);
   }

   /// <summary>
   /// Handles guest file copy, guest networking and routes, customization specs, script runs, guest
   /// power, and tools handling. Guest network members take a VixLoginInfoInterop. Power and tools
   /// members work by VM uid string.
   /// </summary>
   public interface VmGuestService
   {
      /// <summary>
      /// A single copyFromGuest flag sets the copy direction. Host and guest passwords are
      /// SecureString.
      /// </summary>
      void CopyGuestFile(VirtualMachineInterop vm, string source, string destination, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds, bool force, bool copyFromGuest);
      VMGuestNetworkInterfaceInterop[] GetVmGuestNetworkInterface(VirtualMachineInterop vm, VixLoginInfoInterop vixLoginInfo, string[] nameFilter);
      VMGuestNetworkInterfaceInterop SetVmGuestNetworkInterface(VMGuestNetworkInterfaceInterop nic, string ip, string subnetMask, string gateway, DhcpPolicy? ipPolicy, DhcpPolicy? dnsPolicy, string[] dns, DhcpPolicy? winsPolicy, string[] wins, VixLoginInfoInterop vixLoginInfo);
      VMGuestRouteInterop[] GetVmGuestRoute(VirtualMachineInterop vm, VixLoginInfoInterop vixLoginInfo);
      /// <summary>
      /// Also takes a VIAutomation client, along with the new name and spec type.
      /// </summary>
      OSCustomizationSpecInterop CloneCustomizationSpec(OSCustomizationSpecInterop spec, string name, OSCustomizationSpecType specType, VIAutomation client);
      List<OSCustomizationSpecInterop> GetCustomizationSpecList(string[] idList, string[] nameList);
      /// <summary>
      /// The interface is passed as the parameter named interfac.
      /// </summary>
      VMGuestRouteInterop NewVmGuestRoute(VirtualMachineInterop vm, string destination, string netmask, string gateway, string interfac, VixLoginInfoInterop vixLoginInfo);
      void RemoveVmGuestRoute(VMGuestRouteInterop route, VixLoginInfoInterop vixLoginInfo);
      /// <summary>
      /// The script type is nullable, and the tools wait is given in seconds.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RunScriptInGuest(VirtualMachineInterop vm, string scriptText, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds, ScriptType? scriptType);
      VMGuestInterop GetVmGuest(string vmUid);
      VMGuestInterop RestartVmGuest(string vmUid);
      VMGuestInterop ShutdownVmGuest(string vmUid);
      VMGuestInterop SuspendVmGuest(string vmUid);
      /// <summary>
      /// One overload takes a VM and the other a guest, with the same timeout and host credentials.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop WaitTools(VirtualMachineInterop vm, int timeoutSeconds, string hostUsername, SecureString hostPassword);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop WaitTools(VMGuestInterop vmGuest, int timeoutSeconds, string hostUsername, SecureString hostPassword);
      void MountVmTools(string vmUid);
      void DismountVmTools(string vmUid);
      /// <summary>
      /// Returns a task and takes a noReboot flag.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop UpdateVmTools(string vmUid, bool noReboot);
      /// <summary>
      /// Returns a Types-layer array, not interop objects.
      /// </summary>
      OSCustomizationNicMapping[] GetOSCustomizationNicMapping(OSCustomizationSpecInterop spec);
   }

   /// <summary>
   /// Covers VM power, start policies, snapshots, moves, resource settings, templates, cloning,
   /// creation, registration and questions. Most members return a task and take an async flag.
   /// Start policies, resource settings, snapshot listing and renaming, and questions return their
   /// results directly.
   /// </summary>
   public interface VmService
   {
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop StartVM(VirtualMachineInterop vm, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop StopVM(VirtualMachineInterop vm, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop KillVM(VirtualMachineInterop vm, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RestartVM(VirtualMachineInterop vm, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SuspendVM(VirtualMachineInterop vm, bool isRequestedAsync);
      /// <summary>
      /// Start and stop values are nullable. Separate required bools ask to inherit each value from
      /// the host, and one of them is named ihheritWaitForHeartbeatFromHost.
      /// </summary>
      VMStartPolicyInterop SetVmStartPolicy(VMStartPolicyInterop vmStartPolicy, VmStartAction? startAction, int? startOrder, bool unspecifiedOrder, int? startDelay, VmStopAction? stopAction, int? stopDelay, bool? waitForHeartBeat, bool inheritStopActionFromHost, bool inheritStopDelayFromHost, bool ihheritWaitForHeartbeatFromHost, bool inheritStartDelayFromHost);
      /// <summary>
      /// The memory and quiesce flags are required.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CreateSnapshot(VirtualMachineInterop vm, string name, string description, bool memory, bool quiesce, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveSnapshot(SnapshotInterop snapshot, bool removeChildren, bool isRequestedAsync);
      List<SnapshotInterop> GetSnapshot(VirtualMachineInterop vm, string[] dnFilterList, string[] nameFilterList, string[] idFilterList);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveVM(VirtualMachineInterop vm, bool deleteFromDisk, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveVM(VirtualMachineInterop vmToMove, VIContainerInterop uiDestination, StorageResourceInterop destinationDatastore, VirtualDiskStorageFormat? diskStorageFormat, AdvancedOption[] advancedOption, bool isRequestedAsync);
      VMResourceConfigurationInterop GetVMResourceConfiguration(VirtualMachineInterop vm);
      /// <summary>
      /// The CPU and memory limits each travel with a Specified bool beside their nullable value.
      /// Disk shares and IOPS limits go with the given disk list.
      /// </summary>
      VMResourceConfigurationInterop SetVMResourceConfiguration(VMResourceConfigurationInterop configuration, int[] cpuAffinity, long? cpuReservationMhz, long? cpuLimitMhz, bool cpuLimitMhzSpecified, SharesLevel? cpuSharesLevel, int? numCpuShares, long? memReservationMB, long? memLimitMB, bool memLimitMBSpecified, SharesLevel? memSharesLevel, int? numMemShares, HTCoreSharing? htCoreSharing, IList<HardDiskInterop> disk, int? numDiskShares, SharesLevel? diskSharesLevel, long? diskLimitIOPerSecond);
      /// <summary>
      /// This overload takes a host object; another overload below takes a host id string.
      /// </summary>
      VMHostStartPolicyInterop GetVmHostStartPolicy(VMHostInterop vmHost);
      VMStartPolicyInterop[] GetVmStartPolicyByHost(VMHostInterop vmHost);
      VMStartPolicyInterop GetVmStartPolicyByVm(VirtualMachineInterop vm);
      VMHostStartPolicyInterop SetVmHostStartPolicy(VMHostStartPolicyInterop hostStartPolicy, bool? enabled, int? startDelay, VmStopAction? stopAction, int? stopDelay, bool? waitForHeartBeat);
      /// <summary>
      /// The full form takes nullable memory, CPU, HA, DRS, swapfile and version settings, plus a
      /// toTemplate flag. The other overload takes only a snapshot.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop UpdateVM(VirtualMachineInterop vm, string name, string description, long? memorySize, int? cpuCount, string guestId, string alternateGuestName, OSCustomizationSpecInterop customization, bool allowNested, bool isRequestedAsync, HARestartPriority? haRestartPriority, HAIsolationResponse? haIsolationResponse, DrsAutomationLevel? drsAutomationLevel, bool toTemplate, VMSwapfilePolicy? vmSwapfilePolicy, VMVersion? version);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop UpdateVM(SnapshotInterop snapshot, bool isRequestedAsync);
      /// <summary>
      /// The template is the last parameter, after the async flag.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CloneTemplate(string name, string description, VMHostInterop host, VIContainerInterop location, StorageResourceInterop datastore, VirtualDiskStorageFormat? diskStorageFormat, bool runAsync, TemplateInterop template);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RegisterTemplate(string templateFilePath, string name, VIContainerInterop location, VMHostInterop host, bool isRequestedAsync);
      /// <summary>
      /// The two overloads take a VM object or a VM uid string. A literal null first argument
      /// matches both, so a call passing null must cast it.
      /// </summary>
      VMQuestionInterop[] GetVMQuestion(VirtualMachineInterop machine, string questionText, string questionId);
      VMQuestionInterop[] GetVMQuestion(string vmUid, string questionText, string questionId);
      /// <summary>
      /// linkedClone goes with a referenceSnapshot typed as the Types-layer Snapshot.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CloneVm(string name, string description, VMHostInterop vmHost, VIContainerInterop resourceContainer, FolderInterop location, StorageResourceInterop storage, VirtualDiskStorageFormat? diskStorageFormat, OSCustomizationSpecInterop spec, bool runAsync, VirtualMachineInterop vm, AdvancedOption[] options, bool linkedClone, Snapshot referenceSnapshot);
      /// <summary>
      /// Disk sizes and disk paths come as parallel arrays, and networks come as names. The memory
      /// size and CPU count are required.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVM(VMHostInterop vmHost, string name, VIContainerInterop resourceContainer, FolderInterop location, StorageResourceInterop datastore, long[] diskSizes, string[] diskPaths, VirtualDiskStorageFormat? diskStorageFormat, long memorySize, int cpuCount, bool hasFloppy, bool hasCD, string guestId, string alternateGuestName, string[] networks, OSCustomizationSpecInterop customization, bool allowNested, bool isRequestedAsync, string description, HARestartPriority? haRestartPriority, HAIsolationResponse? haIsolationResponse, DrsAutomationLevel? drsAutomationLevel, VMSwapfilePolicy? vmSwapfilePolicy, VMVersion? vmVersion, AdvancedOption[] options);
      SnapshotInterop RenameSnapshot(SnapshotInterop snapshot, string name, string description);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewTemplate(VirtualMachineInterop vm, string name, VIContainerInterop location, StorageResourceInterop datastore, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveTemplate(TemplateInterop template, bool deleteFromDisk, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop SetTemplate(TemplateInterop template, string name, bool toVm, bool isRequestedAsync);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveTemplate(TemplateInterop template, VIContainerInterop uiDestination, bool isRequestedAsync);
      /// <summary>
      /// Builds from a template, so it has no disk, memory or CPU parameters.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop NewVM(TemplateInterop template, VMHostInterop vmHost, string name, VIContainerInterop resourceContainer, FolderInterop location, StorageResourceInterop datastore, VirtualDiskStorageFormat? diskStorageFormat, OSCustomizationSpecInterop customization, bool allowNested, bool isRequestedAsync, string description, HARestartPriority? haRestartPriority, HAIsolationResponse? haIsolationResponse, DrsAutomationLevel? drsAutomationLevel, AdvancedOption[] options);
      EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RegisterVM(string vmFilePath, string name, string description, FolderInterop location, VIContainerInterop resourceContainer, VMHostInterop vmHost, HARestartPriority? haRestartPriority, HAIsolationResponse? haIsolationResponse, DrsAutomationLevel? drsAutomationLevel, bool isRequestedAsync);
      /// <summary>
      /// Same lookup as the overload above, but by host id string.
      /// </summary>
      VMHostStartPolicyInterop GetVmHostStartPolicy(string vmHostId);
      /// <summary>
      /// Answers a question by passing one of its option objects.
      /// </summary>
      void SetVMQuestion(VMQuestionInterop question, VMQuestionOptionInterop option);
   }
}
