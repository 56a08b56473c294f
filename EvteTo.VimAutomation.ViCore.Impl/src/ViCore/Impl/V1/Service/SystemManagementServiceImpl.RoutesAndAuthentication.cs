/*
 * Reads and changes host IP routes, host Active Directory membership, and advanced settings on
 * vSphere objects, all through the client held in _client. Route changes are built as
 * HostIpRouteTableConfig operations and pushed to the host's network system; an edit is a remove
 * of the old route followed by an add of the new one, and the host's routes are then read back.
 * Domain join and leave look up the host's Active Directory store, check the current membership,
 * and start a server task. When that task finishes, the managed-object cache is cleared and the
 * authentication object is fetched again. Advanced-setting calls are routed to per-entity helpers
 * according to the runtime type of the entity.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Net;
   using System.Net.Sockets;
   using System.Security;

   using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Util10.Task;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Util10.Task;
   using EvteTo.VimAutomation.ViCore.Util10Ps;
   using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
   using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

   /// <summary>
   /// A service class that provides access to specific system management service APIs. This is provided as a convenience.
   /// This class is also a manifestation of the grouping of related API calls from the vSphere API within a single client class.
   /// </summary>
   public partial class SystemManagementServiceImpl : SystemManagementService
   {
      #region Virtual switch service methods.

      /// <see cref="SystemManagementService.SetVMHostRoute"/>
      public VMHostRouteInterop SetVMHostRoute(VMHostRouteInterop vmhostRoute, IPAddress destination, IPAddress gateway,
         int? prefixLength)
      {
         // Stays null when the route table read back has no entry matching the requested values,
         // so callers can receive null.
         VMHostRouteInterop setVMHostRoute = null;

         // Any argument left null keeps the existing route's value; for example, passing only a
         // new gateway keeps the old destination and prefix length.
         destination = destination ?? vmhostRoute.Destination;
         gateway = gateway ?? vmhostRoute.Gateway;
         var pl = prefixLength ?? vmhostRoute.PrefixLength;

         // Prepare add operation with passed parameters.
         var addOperation = ModifyHostIPRouteTableConfig(
            "add",
            destination,
            gateway,
            pl);

         // Prepare remove operation with existing route table parameters.
         var removeOperation = ModifyHostIPRouteTableConfig(
            "remove",
            vmhostRoute.Destination,
            vmhostRoute.Gateway,
            vmhostRoute.PrefixLength);

         // Two separate updates are sent, each with its own single-operation config: first the
         // removal of the current route, then the addition of the new one.
         UpdateVMHostIpRouteTable(removeOperation, vmhostRoute.VMHostId);
         UpdateVMHostIpRouteTable(addOperation, vmhostRoute.VMHostId);

         // Re-reads the host's routes so that the caller gets the route as the host now reports
         // it, not the locally built values.
         var vmhostRoutes = GetVMHostRoute((VMHostInterop) vmhostRoute.VMHost);
         foreach (var route in vmhostRoutes)
         {
            // Addresses are compared by their string forms, and the prefix is compared against the
            // effective value pl rather than the raw argument.
            if (route.Destination.ToString() == destination.ToString() &&
                route.Gateway.ToString() == gateway.ToString() &&
                route.PrefixLength == pl)
            {
               setVMHostRoute = route;
               break;
            }
         }

         return setVMHostRoute;
      }

      /// <see cref="SystemManagementService.RemoveVMHostRoute"/>
      public void RemoveVMHostRoute(VMHostRouteInterop route)
      {
         // The route's own destination, gateway and prefix identify the entry to delete.
         var removeOperation = ModifyHostIPRouteTableConfig(
            "remove",
            route.Destination,
            route.Gateway,
            route.PrefixLength);

         UpdateVMHostIpRouteTable(removeOperation, route.VMHostId);
      }

      /// <summary>
      /// Appends one route operation to config, or to a new config when none is given, and returns
      /// it. The callers in this class never pass config, so each result they get holds exactly one
      /// operation.
      /// </summary>
      private HostIpRouteTableConfig ModifyHostIPRouteTableConfig(string operation, IPAddress destination,
         IPAddress gateway, int? prefixLength, HostIpRouteTableConfig config = null)
      {
         // Building on an existing config lets several operations go to the host in one update.
         if (config == null)
         {
            config = new HostIpRouteTableConfig();
         }

         // IPv4 and IPv6 routes are kept in separate lists.
         HostIpRouteOp routeOperation;
         // Only InterNetwork (IPv4) goes to IpRoute; every other address family, IPv6 included,
         // goes to Ipv6Route.
         if (destination.AddressFamily == AddressFamily.InterNetwork)
         {
            // The existing array is copied into a list, the new operation is appended, and the
            // array is replaced, so earlier operations stay in order ahead of the new one.
            var ipRoutes = new List<HostIpRouteOp>();
            if (config.IpRoute != null)
            {
               ipRoutes.AddRange(config.IpRoute);
            }

            routeOperation = new HostIpRouteOp();
            ipRoutes.Add(routeOperation);
            config.IpRoute = ipRoutes.ToArray();
         }
         else
         {
            var ipv6Routes = new List<HostIpRouteOp>();
            if (config.Ipv6Route != null)
            {
               ipv6Routes.AddRange(config.Ipv6Route);
            }

            routeOperation = new HostIpRouteOp();
            ipv6Routes.Add(routeOperation);
            config.Ipv6Route = ipv6Routes.ToArray();
         }

         // The operation object is already in the array, so filling it in here also fills the
         // entry stored in config.
         routeOperation.ChangeOperation = operation;
         var routeEntry = new HostIpRouteEntry();
         routeOperation.Route = routeEntry;
         // destination is dereferenced without a check, so it must not be null; gateway and prefix
         // are optional and left unset when absent.
         routeEntry.Network = destination.ToString();
         if (gateway != null)
         {
            routeEntry.Gateway = gateway.ToString();
         }

         if (prefixLength.HasValue)
         {
            routeEntry.PrefixLength = prefixLength.Value;
         }

         return config;
      }

      /// <summary>
      /// Takes the host's moref string, finds that host's network system, and sends the config to
      /// it in a single call.
      /// </summary>
      private void UpdateVMHostIpRouteTable(HostIpRouteTableConfig routeConfig, string vmHostId)
      {
         // Only configManager.NetworkSystem is fetched into the host view, which is the one
         // property needed to reach the network system.
         var hostSystem = new EvteTo.Vim.HostSystem(this._client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(vmHostId));
         hostSystem.UpdateViewData("configManager.NetworkSystem");

         // The network system view reuses the host view's client connection.
         var networkSystem = new EvteTo.Vim.HostNetworkSystem(hostSystem.Client, hostSystem.ConfigManager.NetworkSystem);
         networkSystem.UpdateIpRouteTableConfig(routeConfig);
      }

      #endregion

      #region Host Authentication methods.

      /// <see cref="SystemManagementService.GetVMHostAuthenticationInfo"/>
      public VMHostAuthenticationInterop GetVMHostAuthenticationInfo(string hostUid)
      {
         // The host system authentication manager is supported starting with vSphere 4.1.
         this._client.ConnectivityService.TryValidateApiVersionSupported(4, 1);

         // The host uid is a distinguished name; its RDN value is the host id from which the
         // manager lookup traverses.
         var authenticationManager = GetAuthenticationManagerByHostId(
            DistinguishedName.GetRdnValue(hostUid));

         return this.CreateVMHostAuthenticationFromInfo(authenticationManager, hostUid);
      }

      /// <summary>
      /// Builds the authentication object from a manager whose Info is already loaded; the domain
      /// fields stay null unless an enabled Active Directory store is present.
      /// </summary>
      internal VMHostAuthenticationImpl CreateVMHostAuthenticationFromInfo(
         EvteTo.Vim.HostAuthenticationManager authenticationManager, string hostUid)
      {
         // The manager's moref is kept on the result; JoinDomain and LeaveDomain later use it to
         // rebuild the manager from hostAuthentication.Id.
         var authenticationManagerMoRef = authenticationManager.MoRef;

         // get authentication store where authentication type is HostActiveDirectoryAuthentication and grab properties
         var activeDirectoryStore =
            Array.Find(authenticationManager.Info.AuthConfig, hostAuthenticationStoreInfo =>
               hostAuthenticationStoreInfo.Enabled &&
               hostAuthenticationStoreInfo is HostActiveDirectoryInfo) as HostActiveDirectoryInfo;

         // These stay null when Array.Find finds no enabled HostActiveDirectoryInfo, which marks
         // the host as not joined to any domain.
         string joinedDomain = null;
         string[] trustedDomains = null;
         DomainMembershipStatus? domainMembershipStatus = null;

         if (activeDirectoryStore != null)
         {
            joinedDomain = activeDirectoryStore.JoinedDomain;
            trustedDomains = activeDirectoryStore.TrustedDomain;
            // The server's status string is mapped to DomainMembershipStatus by enum name.
            domainMembershipStatus =
               EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertEnumNameBased<DomainMembershipStatus>(
                  activeDirectoryStore.DomainMembershipStatus);
         }

         return new VMHostAuthenticationImpl(hostUid, joinedDomain, trustedDomains, domainMembershipStatus, null,
            authenticationManagerMoRef, this._client);
      }

      /// <summary>
      /// Makes one RetrieveProperties call that starts at the host and follows
      /// configManager.authenticationManager, then wraps the first returned object as a manager
      /// view carrying all its properties.
      /// </summary>
      private EvteTo.Vim.HostAuthenticationManager GetAuthenticationManagerByHostId(string hostId)
      {
         // This is the connection the manager view is created on, not the one used for the query.
         var client = this._client.ConnectivityService.ViNetClient;

         // Create a filter from host->authentication manager
         var propertyFilterSpec = GetHostToAuthenticationManagerFilterSpec(hostId);

         // use retrieve properties to get manager MoRef
         var objectContents = this._client.QueryService.RetrieveProperties(new[] {propertyFilterSpec});

         // create an instance of the authentication manager
         var authenticationManager = new EvteTo.Vim.HostAuthenticationManager(client, objectContents[0].Obj);

         // set data for the authentication manager
         authenticationManager.SetViewData(objectContents[0]);

         return authenticationManager;
      }

      /// <summary>
      /// With Skip set to true, the host itself is left out of the results and only the object
      /// reached through the traversal is returned. That object is the authentication manager, with
      /// all of its properties because All is true.
      /// </summary>
      private static PropertyFilterSpec GetHostToAuthenticationManagerFilterSpec(string hostId)
      {
         // traversal property spec configuration
         var traversal = new TraversalSpec {Type = VMHostImpl.ClassInfo.TypeName, Path = "configManager.authenticationManager"};

         // Property spec to get the properties of HostAuthenticationManager object.
         var propertySpec = new PropertySpec {Type = VMHostAuthenticationImpl.ClassInfo.TypeName, All = true};

         // Object spec - should contain information about the root object and how to traverse from there.
         var hostSelectionSpec = new ObjectSpec
         {
            Obj = InteropHelper.ConvertToMoRef(hostId),
            SelectSet = new SelectionSpec[] {traversal},
            Skip = true
         };

         // Content spec - there will be only one Host in the request.
         var filterSpec = new PropertyFilterSpec
         {
            PropSet = new[] {propertySpec},
            ObjectSet = new[] {hostSelectionSpec}
         };


         return filterSpec;
      }

      /// <see cref="SystemManagementService.JoinDomain"/>
      public TaskInterop JoinDomain(VMHostAuthenticationInterop hostAuthentication, string domainName, string username,
         SecureString password, bool isRequestedAsync)
      {
         // Task service expects a method delegate that sets the 'SessionMetadata' property of the task.
         CmdletTaskInfoProvider cmdletInfoProvider =
            (task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_VM_HOST_AUTHENTICATION_JOINDOMAIN, isRequestedAsync));

         // Check if the host system is joined.
         bool joined;
         // The returned object is the host's Active Directory store; joined reports whether that
         // store is currently enabled.
         var authenticationManager = this.GetActiveDirectoryManager(hostAuthentication, out joined);
         if (joined)
         {
            // Joining is refused on the client before any task is started when the host already
            // belongs to a domain; the message reports the host name and its current domain.
            throw ExceptionHelper.CreateClientSideException("ViCore_SystemManagementService_JoinDomain_JoinedAlready",
               ErrorCategory.InvalidArgument, hostAuthentication,
               null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId, new object[] {hostAuthentication.VMHost.Name, hostAuthentication.Domain});
         }

         //invoke JoinDomain_Task
         TaskInterop joinTask;
         try
         {
            // The SecureString is converted to a plain string because the server call takes the
            // password as a string.
            var startedTask = authenticationManager.JoinDomain_Task(domainName, username,
               EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertSecureStringToString(password));
            // The server returns a task moref, which is turned into a uid so that the task service
            // can track it with the cmdlet info attached.
            joinTask = this._client.TaskService.GetTaskById(this._client.MoService.MoRefToUid(startedTask, "Task"),
               cmdletInfoProvider);
         }
         catch (Exception e)
         {
            // Any failure while starting or looking up the task is converted into the service's
            // own error, keyed by the JoinDomain resource id.
            throw this._client.ErrorService.ConvertRawServerException("ViCore_SystemManagementServiceImpl_JoinDomain_ViError", e);
         }

         //return the task
         return ClientSideTaskImpl.Run(null, joinTask, null, (clientSideTask, result) =>
         {
            //The cache is cleared so that the updated authentication object is retrieved.
            this._client.MoCacheService.ClearCache();
            // The object is looked up by the same id as the input, so the caller gets the
            // refreshed view of the same authentication manager.
            return this._client.MoService.GetMoById<VMHostAuthenticationInterop>(hostAuthentication.Id);
         });
      }

      /// <summary>
      /// Loads the manager's supportedStore and info.authConfig, sets joined from the Active
      /// Directory store info, and returns a view on the Active Directory store. It throws when the
      /// host offers no store of that type.
      /// </summary>
      private HostActiveDirectoryAuthentication GetActiveDirectoryManager(
         VMHostAuthenticationInterop hostAuthentication, out bool joined)
      {
         //get authentication manager by authentication manager Id
         var authenticationManager =
            new EvteTo.Vim.HostAuthenticationManager(this._client.ConnectivityService.ViNetClient,
               InteropHelper.ConvertToMoRef(hostAuthentication.Id));

         //invoke RetreiveProperties on the authentication manager
         authenticationManager.UpdateViewData("supportedStore", "info.authConfig");

         //Check if HostActiveDirectoryInfo exists
         var activeDirectoryHostAuthenticationStoreInfo =
            Array.Find(authenticationManager.Info.AuthConfig,
               storeInfo => storeInfo is HostActiveDirectoryInfo);
         // Unlike CreateVMHostAuthenticationFromInfo, the lookup ignores Enabled, and Enabled
         // itself becomes the joined flag.
         joined = activeDirectoryHostAuthenticationStoreInfo.Enabled;

         //Get all the supported stores for the authentication manager
         var supportedStores = authenticationManager.SupportedStore;

         //find the Active Directory Authentication manager moRef from supported stores.
         var activeDirectoryAuthenticationStoreMoRef =
            Array.Find(supportedStores,
               store => store.Type == HostActiveDirectoryAuthenticationTypeName);

         // A host can report its auth config yet list no Active Directory store among its
         // supported stores; in that case domain operations cannot proceed.
         if (activeDirectoryAuthenticationStoreMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Vicore_SystemManagementService_JoinDomain_ActiveDirectoryNotSupported",
               ErrorCategory.InvalidOperation,
               hostAuthentication, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId, new object[] {hostAuthentication.VMHost.Name});
         }

         //create a host Active Directory Authentication instance
         return new HostActiveDirectoryAuthentication(this._client.ConnectivityService.ViNetClient,
            activeDirectoryAuthenticationStoreMoRef);
      }

      /// <see cref="SystemManagementService.LeaveDomain"/>
      public TaskInterop LeaveDomain(VMHostAuthenticationInterop hostAuthentication, bool force, bool isRequestedAsync)
      {
         //Task service expects a method delegate that sets the 'SessionMetadata' property of the task
         CmdletTaskInfoProvider cmdletInfoProvider =
            (task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_VM_HOST_AUTHENTICATION_LEAVEDOMAIN, isRequestedAsync));

         //check if the host system is joined, and if so use it to instanciate HostActiveDirectoryAuthentication object.
         bool joined;
         // The same lookup used for joining supplies both the membership flag and the store used
         // to leave.
         var authenticationManager = this.GetActiveDirectoryManager(hostAuthentication, out joined);
         if (!joined)
         {
            // Leaving is refused on the client when the store is not enabled, so no server task is
            // started.
            throw ExceptionHelper.CreateClientSideException("ViCore_SystemManagementService_LeaveDomain_NotJoined",
               ErrorCategory.InvalidArgument, hostAuthentication,
               null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId, new object[] {hostAuthentication.VMHost.Name});
         }

         //invoke LeaveCurrentDomain_Task
         TaskInterop leaveTask;
         try
         {
            // force is passed through unchanged to the server's leave call.
            var startedTask = authenticationManager.LeaveCurrentDomain_Task(force);
            leaveTask = this._client.TaskService.GetTaskById(this._client.MoService.MoRefToUid(startedTask, "Task"),
               cmdletInfoProvider);
         }
         catch (Exception ex)
         {
            // Errors while starting or tracking the task are converted with the LeaveDomain
            // resource id.
            throw this._client.ErrorService.ConvertRawServerException("ViCore_SystemManagementServiceImpl_LeaveDomain_ViError", ex);
         }

         //return the task
         return ClientSideTaskImpl.Run(null, leaveTask, null, (clientSideTask, result) =>
         {
            //The cache is cleared so that the updated authentication object is retrieved.
            this._client.MoCacheService.ClearCache();
            // As in JoinDomain, the cache is cleared first so that the completed task's result
            // reflects the new domain state.
            return this._client.MoService.GetMoById<VMHostAuthenticationInterop>(hostAuthentication.Id);
         });
      }

      /// <summary>
      /// Finds the host whose configManager.authenticationManager matches the given moref, which is
      /// the reverse of GetAuthenticationManagerByHostId.
      /// </summary>
      internal VMHostInterop GetHostByAuthenticationManager(ManagedObjectReference managerMoRef)
      {
         var client = this._client.ConnectivityService.ViNetClient;

         var hasConfigMgrProperties = new System.Collections.Specialized.NameValueCollection();
         // The filter compares against the moref's Value string only, not its type.
         hasConfigMgrProperties.Add("configManager.authenticationManager", managerMoRef.Value);

         // Only the filtered property is requested, since it is needed just to identify the host;
         // the full host object comes from MoService below.
         var hostSystems = client.FindEntityViews(typeof (EvteTo.Vim.HostSystem), null, hasConfigMgrProperties,
            new string[] {"configManager.authenticationManager"});

         // The first matching host is used, on the basis that each authentication manager belongs
         // to one host.
         ManagedObjectReference hostMoRef = hostSystems[0].MoRef;
         return this._client.MoService.GetMoByMoRef<VMHostInterop>(hostMoRef);
      }

      #endregion

      #region ADVANCED SETTINGS METHODS

      /// <see cref="SystemManagementService.GetAdvancedSetting"/>
      public AdvancedSettingInterop[] GetAdvancedSetting(VIObjectInterop entity, string[] name)
      {
         // An entity of any type not listed below leaves this list empty, so the result is an
         // empty array.
         var settings = new List<AdvancedSettingInterop>();
         if (entity is Cluster)
         {
            settings = this.GetClusterAdvancedSettings((ClusterInterop) entity);
         }
         else if (entity is VIServer)
         {
            settings = this.GetVIServerAdvancedSetting(entity);
         }
         else if (entity is DatastoreCluster)
         {
            settings = this.GetDatastoreClusterAdvancedSetting((DatastoreClusterInterop) entity);
         }
         else if (entity is VMHost)
         {
            // Host settings are the only kind fetched with the names passed in; every branch is
            // then filtered by name again below.
            settings = this.GetVmHostAdvancedSetting(entity, name);
         }
         else if (entity is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine)
         {
            settings = this.GetVMAdvancedSetting(entity);
         }

         // The name filter is applied to every entity type, after retrieval.
         settings = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterCollection(settings, name);
         return settings.ToArray();
      }

      /// <see cref="SystemManagementService.RemoveAdvancedSetting"/>
      public void RemoveAdvancedSetting(AdvancedSettingInterop setting)
      {
         // Clusters and datastore clusters are the only types whose settings can be removed; each
         // other listed type throws, and an unlisted type returns without doing anything.
         if (setting.Entity is Cluster || setting.Entity is DatastoreCluster)
         {
            this.UpdateAdvancedSetting(setting, null, ArrayUpdateOperation.remove);
         }
         else if (setting.Entity is VIServer)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_RemoveAdvancedSetting_NotSupported",
               ErrorCategory.InvalidArgument, setting, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId);
         }
         else if (setting.Entity is VMHost)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_RemoveAdvancedSetting_VMHostSettingsNotSupported",
               ErrorCategory.InvalidArgument, setting, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId);
         }
         else if (setting.Entity is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_RemoveAdvancedSetting_VMSettingsNotSupported",
               ErrorCategory.InvalidArgument, setting, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId);
         }
      }

      /// <see cref="SystemManagementService.SetAdvancedSetting"/>
      public AdvancedSettingInterop SetAdvancedSetting(AdvancedSettingInterop setting, object value)
      {
         AdvancedSettingInterop advancedSetting = null;
         // The edit is applied first, then the setting is read back, so the returned object shows
         // the value the server stored.
         this.UpdateAdvancedSetting(setting, value, ArrayUpdateOperation.edit);
         advancedSetting = this.RefreshAdvancedSetting(setting);
         return advancedSetting;
      }

      /// <see cref="SystemManagementService.NewAdvancedSetting"/>
      public AdvancedSettingInterop NewAdvancedSetting(string name, object value, VIObjectInterop entity,
         AdvancedSettingType? type, bool force)
      {
         // A cluster setting must state whether it is a DRS or an HA setting; a missing type, or
         // any other type, is rejected before the server is contacted.
         if (entity is Cluster)
         {
            if (!type.HasValue ||
                (type.Value != AdvancedSettingType.ClusterDRS && type.Value != AdvancedSettingType.ClusterHA))
            {
               throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_NewAdvancedSetting_InvalidSettingType",
                  ErrorCategory.InvalidArgument,
                  entity, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId, new object[] {type, entity.GetType().Name});
            }
         }
         else if (entity is VMHostInterop)
         {
            // New settings cannot be created on hosts at all; the error is raised before any
            // lookup.
            throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_NewAdvancedSetting_NotSupportedOnVMHost",
               ErrorCategory.InvalidArgument,
               entity, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId);

        }

         // A null result means no option with this name exists yet, so a new OptionValue keyed by
         // the name is created.
         OptionValue option = this.GetAdvancedOptionData(entity, name, type);
         if (option == null)
         {
            option = new OptionValue();
            option.Key = name;
         }
         else if(!force)
         {
            // An existing option is only overwritten when force is set; otherwise the error names
            // both the setting and the entity.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_NewDatastoreClusterAdvancedSetting_OptionExists",
               ErrorCategory.InvalidArgument,
               entity, null, typeof(ViError), ResourceHelper.ResourceService, this._client.ConnectionId,
               new object[] //suppressing the auto formatting as this will make the code difficult to read
                  { name, entity.Name });
         }

         // With force, the existing option object is reused with only its value replaced, and it
         // is still sent as an add operation.
         option.Value = value;
         this.UpdateAdvancedOption(entity, option, ArrayUpdateOperation.add, type);
         // The returned setting's type comes from the entity, not only from the requested type.
         AdvancedSettingType supposedSettingType = this.GetSupposedSettingType(entity, type);
         //Do not convert string type to enum
         string settingType = null;
         if (supposedSettingType == AdvancedSettingType.VIServer)
         {
            settingType = string.Empty;
         }

         // The result is built from local values, not re-read from the server as
         // SetAdvancedSetting does.
         return new AdvancedSettingImpl(option.Key, settingType, option.Value, entity.Id, entity.Uid, supposedSettingType,
            this._client);
      }

      /// <summary>
      /// Maps an entity to its setting type: a cluster takes the requested type, a VM gives VM, a
      /// datastore cluster gives DatastoreClusterSDRS, and anything else, hosts included, falls
      /// back to VIServer.
      /// </summary>
      private AdvancedSettingType GetSupposedSettingType(VIObjectInterop entity, AdvancedSettingType? type)
      {
         AdvancedSettingType supposedSettingType = AdvancedSettingType.VIServer;

         if (entity is ClusterInterop)
         {
            // type.Value throws if type has no value, so clusters must arrive here with a type.
            supposedSettingType = type.Value;
         }
         else if (entity is VirtualMachineInterop)
         {
            supposedSettingType = AdvancedSettingType.VM;
         }
         else if (entity is DatastoreClusterInterop)
         {
            supposedSettingType = AdvancedSettingType.DatastoreClusterSDRS;
         }
         else if (entity is VIServerInterop)
         {
            supposedSettingType = AdvancedSettingType.VIServer;
         }
         return supposedSettingType;
      }

      /// <summary>
      /// Unpacks a setting's entity, name and type, then uses the entity-based lookup.
      /// </summary>
      private OptionValue GetAdvancedOptionData(AdvancedSettingInterop setting)
      {
         OptionValue option = null;
         option = GetAdvancedOptionData((VIObjectInterop) setting.Entity, setting.Name, setting.Type);
         return option;
      }

      /// <summary>
      /// Dispatches on the entity's runtime type to the helper for that kind of object; null means
      /// no such option was found or the type is not handled.
      /// </summary>
      private OptionValue GetAdvancedOptionData(VIObjectInterop entity, string settingName,
         AdvancedSettingType? settingType)
      {
         OptionValue option = null;
         // Datastore clusters are checked before ClusterInterop, so they go to their own lookup
         // and no setting type is needed.
         if (entity is DatastoreCluster)
         {
            option = GetDatastoreClusterAdvancedOptionData((DatastoreClusterInterop) entity, settingName);
         }
         else if (entity is ClusterInterop)
         {
            // Cluster lookups need settingType to tell DRS options from HA options, and .Value
            // throws when it is absent.
            option = GetClusterAdvancedOptionData((ClusterInterop) entity, settingName, settingType.Value);
         }
         else if (entity is VirtualMachineInterop)
         {
            option = GetVMAdvancedOptionData((VirtualMachineInterop) entity, settingName);
         }
         else if (entity is VMHostInterop)
         {
            option = GetVMHostAdvancedOptionData((VMHostInterop) entity, settingName);
         }
         else if (entity is VIServerInterop)
         {
            // Server-level options are looked up by name alone, with no entity.
            option = GetVIServerAdvancedOptionData(settingName);
         }
         return option;
      }

      #endregion
   }
}
