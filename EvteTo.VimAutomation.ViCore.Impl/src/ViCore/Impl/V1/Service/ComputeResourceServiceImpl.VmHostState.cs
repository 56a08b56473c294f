/*
 * Changes an ESX-style host's connection or maintenance state and applies its swapfile, host
 * profile and time-zone settings as one client-side task, plus lookups for host state, ownership
 * and standalone status. UpdateVmHost refreshes the host, picks an order of steps and wraps them
 * in a task; ChangeHostState then maps the current and requested state to reconnect, disconnect,
 * enter-maintenance or exit-maintenance calls, each through a HostSystem view on the shared
 * ViNetClient connection. SyncVmHostWithServer is called before each state decision and after each
 * reconnect, because it drops every cached VMHostInterop and reloads the host, so later checks see
 * the server's state. Server errors are converted through ErrorService with a per-operation
 * resource key, and task waits run inside a terminating error scope.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using System;
    using System.Collections.Generic;
    using System.Web.Services.Protocols;
    using EvteTo.Vim;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    using EvteTo.VimAutomation.Sdk.Util10;
    using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Util10.Task;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
    using Util10 = EvteTo.VimAutomation.ViCore.Util10;
    using EvteTo.VimAutomation.ViCore.Impl.Resources;
    using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
    using EvteTo.VimAutomation.ViCore.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VMHost = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost;
    using VMHostState = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState;
    using VMHostTimeZoneInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMHostTimeZoneInterop;
    using Datacenter = EvteTo.Vim.Datacenter;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

    public partial class ComputeResourceServiceImpl : ComputeResourceService
    {
        /// <summary>
        /// Change vmmhost state- connected, disconnected, maintainance
        /// </summary>
        /// <param name="host">Target Host for state change</param>
        /// <param name="state">new state</param>
        /// <param name="isRequestedAsync">state change in sync or async way</param>
        /// <returns>task to monitor progress</returns>
        public TaskInterop UpdateVmHost(VMHostInterop host, VMHostState? state,
                                              bool isRequestedAsync, VMSwapfilePolicy? vmSwapfilePolicy,
                                              string vmSwapfileDatastoreId, VMHostProfileInterop profile, bool profileSpecified,
                                              bool evacuate, VMHostTimeZoneInterop timeZone)
        {
            // Stays null only until one of the two client-side tasks below is created; both paths
            // return a task.
            TaskInterop task = null;

            // Reloads the host before its ConnectionState is read, replacing the caller's
            // reference; if the host is gone this throws before any task is created.
            SyncVmHostWithServer(ref host);

            // A Disconnected or NotResponding host being asked to become Connected gets its own
            // step order; any other combination, including no state at all, goes to the general
            // path below.
            if (host.ConnectionState == VMHostState.Disconnected || host.ConnectionState == VMHostState.NotResponding)
            {
                if (state.HasValue && (state.Value == VMHostState.Connected))
                {
                    // Here the state change runs first, so the swapfile, profile and time-zone
                    // steps are applied after the host has been reconnected and waited on.
                    task = Util10.Task.ClientSideTaskImpl.Run(null, null, (a, b) =>
                    {
                        ChangeHostState(host, state, isRequestedAsync, evacuate);
                        // Runs even with no swapfile arguments; in that case the method returns
                        // without contacting the server.
                        UpdateVmHostSwapfileConfiguration(host, vmSwapfilePolicy, vmSwapfileDatastoreId);
                        if (profileSpecified)
                        {
                            _client.SystemManagementService.AssociateVMHostProfile(host, profile);
                        }

                        if (timeZone != null)
                        {
                            _client.SystemManagementService.SetVMHostTimeZone(host, timeZone.Key);
                        }

                        // Drops cached host objects so readers of the returned host see the new
                        // state and settings.
                        _client.MoCacheService.InvalidateCacheByType(typeof(VMHostInterop));
                        // The task's result is a new host object built only from the Uid, not the
                        // object loaded above.
                        return new VMHostImpl(host.Uid);
                    });
                    return task;
                }
            }

            // Evacuation is checked only when entering maintenance; the check runs outside the
            // task, so a failure throws straight out of UpdateVmHost and no task is started.
            if (evacuate && state == VMHostState.Maintenance)
            {
                // Passing evacuate, which is true here, makes the standalone and HA checks throw
                // instead of returning quietly.
                TryValidateVmHostEvacuateState(host, evacuate);
            }

            // General path: settings are applied first and the state change last, so a host being
            // disconnected or put into maintenance still receives them while in its current state.
            task = Util10.Task.ClientSideTaskImpl.Run(null, null, (a, b) =>
            {
                UpdateVmHostSwapfileConfiguration(host, vmSwapfilePolicy, vmSwapfileDatastoreId);

                if (profileSpecified)
                {
                    _client.SystemManagementService.AssociateVMHostProfile(host, profile);
                }

                if (timeZone != null)
                {
                    _client.SystemManagementService.SetVMHostTimeZone(host, timeZone.Key);
                }

                // With a null state ChangeHostState does nothing, so the task only applies the
                // settings above.
                ChangeHostState(host, state, isRequestedAsync, evacuate);
                _client.MoCacheService.InvalidateCacheByType(typeof(VMHostInterop));
                return new VMHostImpl(host.Uid);
            });

            return task;
        }

        #region VMHost state change operations - Connected, Disconnected, Maintenance

        /// <summary>
        /// Change vmmhost state- connected, disconnected, maintainance
        /// </summary>
        /// <param name="host">Target Host for state change</param>
        /// <param name="state">new state</param>
        /// <param name="isRequestedAsync">state change in sync or async way</param>
        private void ChangeHostState(VMHostInterop host, VMHostState? state,
                                           bool isRequestedAsync, bool evacuate)
        {
            // The host parameter is a copy of the caller's reference, so this reload replaces only
            // the local variable used for the decisions below.
            SyncVmHostWithServer(ref host);
            var currentState = host.ConnectionState;
            if (state != null)
            {
                // Requests that match the current state fall through the inner switches with no
                // server call, for example Connected to Connected or Maintenance to Maintenance.
                switch (state)
                {
                    case VMHostState.Connected:
                        switch (currentState)
                        {
                            case VMHostState.Maintenance:
                                // Leaving maintenance is how a maintenance-mode host is made
                                // Connected; no reconnect is done.
                                VmHostExitMaintenanceMode(host);
                                break;
                            case VMHostState.Disconnected:
                            case VMHostState.NotResponding:
                                TaskInterop task;
                                // isRequestedAsync only goes into the reconnect task's info; the
                                // task is still waited on here before continuing.
                                task = VmHostReconnect(host, isRequestedAsync);
                                // Set Exceptions and Warnings Action Preference to Stop in order to Wait for BackGround Tasks
                                using (ErrorCallbackScope.CreateTerminatingScope())
                                {
                                    _client.TaskService.WaitForTask(task, Util10.ExceptionHelper.ErrorReportingProgressCallback);
                                }

                                // After reconnecting the host may report Maintenance; reloading
                                // lets that case be seen and exited so the final state is
                                // Connected.
                                SyncVmHostWithServer(ref host); 
                                if (host.ConnectionState == VMHostState.Maintenance)
                                    VmHostExitMaintenanceMode(host);
                                break;
                        }
                        break;
                    case VMHostState.Disconnected:
                        // Disconnected to Disconnected matches no case and does nothing.
                        switch (currentState)
                        {
                            case VMHostState.Maintenance:
                            case VMHostState.Connected:
                            case VMHostState.NotResponding:
                                VmHostDisconnect(host);
                                break;
                        }
                        break;
                    // NotResponding is a reported state, not one the server can be asked for, so
                    // it is rejected as an invalid argument.
                    case VMHostState.NotResponding:
                        // Can't set host into this state, so we only display error string to user
                        throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_UpdateVmHost_InvalidHostState",
                            ErrorCategory.InvalidArgument,
                            host,
                            null,
                            typeof(VimException),
                            ResourceHelper.ResourceService,
                            _client != null ? _client.ConnectionId : string.Empty);
                    case VMHostState.Maintenance:
                        // From Connected the host enters maintenance directly; from NotResponding
                        // or Disconnected it is reconnected first, since the enter call is only
                        // made on a reachable host.
                        if (currentState == VMHostState.Connected)
                        {
                            VmHostEnterMaintenaceMode(host, evacuate);
                        }
                        else if (currentState == VMHostState.NotResponding ||
                            currentState == VMHostState.Disconnected)
                        {
                            TaskInterop task;
                            // Same reconnect-and-wait sequence as the Connected branch, after
                            // which the host is reloaded.
                            task = VmHostReconnect(host, isRequestedAsync);
                            // Set Exceptions and Warnings Action Preference to Stop in order to Wait for BackGround Tasks
                            using (ErrorCallbackScope.CreateTerminatingScope())
                            {
                                _client.TaskService.WaitForTask(task, Util10.ExceptionHelper.ErrorReportingProgressCallback);
                            }

                            SyncVmHostWithServer(ref host); 
                            // A host that came back from reconnecting already in maintenance is
                            // left as is; otherwise it enters maintenance with the requested
                            // evacuate flag.
                            if (host.ConnectionState != VMHostState.Maintenance)
                                VmHostEnterMaintenaceMode(host, evacuate);
                        }
                        break;
                    // Any other enum value, not one of the four handled, is reported as an unknown
                    // state.
                    default:
                        throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_UpdateVmHost_UnknownHostState",
                            ErrorCategory.InvalidArgument,
                            host,
                            null,
                            typeof(VimException),
                            null,
                            _client != null ? _client.ConnectionId : string.Empty);
                }
            }
        }

        /// <summary>
        /// Perform the hosts' disconnect to maintenance mode operation.
        /// This operation should not be performed on a host in maintenance mode.
        /// </summary>
        /// <param name="host">The host on which performing the operation</param>
        /// <param name="evacuate">evacuation flag</param>
        private void VmHostEnterMaintenaceMode(VMHostInterop host, bool evacuate)
        {
            // Builds a HostSystem view on the shared connection, addressed by the host's Id
            // converted to a managed object reference.
            var viConnection = _client.ConnectivityService.ViNetClient;
            var hostSystem = new HostSystem(viConnection, InteropHelper.ConvertToMoRef(host.Id));

            try
            {
                // Unlike disconnect and exit, this is a direct call with no task object, so there
                // is nothing to wait on afterwards.
                hostSystem.EnterMaintenanceMode(0, evacuate);
            }
            catch (Exception e)
            {
                // Any exception from the call is rewrapped through ErrorService with this method's
                // resource key.
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_ComputeResourceServiceImpl_VmHostEnterMaintenaceMode_ViError", e);
            }
        }


        /// <summary>
        /// Perform the host disconnect operation.
        /// </summary>
        private void VmHostDisconnect(VMHostInterop host)
        {
            // Supplies the task's display info; false marks the task as not requested
            // asynchronously.
            CmdletTaskInfoProvider infoProvider = (task) =>
                                                  new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_VM_HOST_DISCONNECT, false);

            var hostSystem = new HostSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(host.Id));
            TaskInterop task;
            try
            {
                // Starts the server-side disconnect and gets back a reference to its task.
                ManagedObjectReference taskMoRef = hostSystem.DisconnectHost_Task();
                // The task reference is turned into a Uid of type "Task" so TaskService can track
                // it with the info above.
                task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), infoProvider);
            }
            catch (Exception e)
            {
                // Only failures in starting or resolving the task are converted here; a failure of
                // the task itself comes out of the wait below.
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_ComputeResourceServiceImpl_VmHostDisconnect_ViError", e);
            }

            // Set Exceptions and Warnings Action Preference to Stop in order to Wait for BackGround Tasks
            using (ErrorCallbackScope.CreateTerminatingScope())
            {
                // Blocks until the disconnect finishes, so ChangeHostState returns only after the
                // host is disconnected.
                _client.TaskService.WaitForTask(task, Util10.ExceptionHelper.ErrorReportingProgressCallback);
            }
        }

        /// <summary>
        /// Perform the host exit maintainance mode operation.
        /// This operation should not be performed on a host which is not in maintenance mode.
        /// </summary>
        private void VmHostExitMaintenanceMode(VMHostInterop host)
        {
            // Same start, resolve and wait sequence as VmHostDisconnect, with its own task name.
            CmdletTaskInfoProvider infoProvider = (task) =>
                                                  new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_VM_HOST_EXIT_MAINTENANCE_MODE, false);

            var hostSystem = new HostSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(host.Id));
            TaskInterop task;
            try
            {
                // The server call that starts leaving maintenance mode and returns a task
                // reference.
                ManagedObjectReference taskMoRef = hostSystem.ExitMaintenanceMode_Task(0);
                task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), infoProvider);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_ComputeResourceServiceImpl_VmHostExitMaintenanceMode_ViError", e);
            }

            // Set Exceptions and Warnings Action Preference to Stop in order to Wait for BackGround Tasks
            using (ErrorCallbackScope.CreateTerminatingScope())
            {
                // The wait keeps the caller from reloading the host before it has left maintenance
                // mode.
                _client.TaskService.WaitForTask(task, Util10.ExceptionHelper.ErrorReportingProgressCallback);
            }
        }

        /// <summary>
        /// Reconnect host operation
        /// </summary>
        private TaskInterop VmHostReconnect(VMHostInterop host, bool isRequestedAsync)
        {
            // Unlike disconnect and exit, the caller's isRequestedAsync flag is carried into the
            // task info.
            CmdletTaskInfoProvider infoProvider = (task) =>
                                                  new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_VM_HOST_RECONNECT, isRequestedAsync);

            var hostSystem = new HostSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(host.Id));
            TaskInterop task;
            try
            {
                // Both arguments are null, so no reconnect spec or extra options are sent with the
                // request.
                ManagedObjectReference taskMoRef = hostSystem.ReconnectHost_Task(null, null);
                task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), infoProvider);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_ComputeResourceServiceImpl_VmHostReconnect_ViError", e);
            }

            // The task is returned without waiting; both callers wait on it themselves inside a
            // terminating scope.
            return task;
        }

        #endregion


        #region Private Helper Methods

        /// <summary>
        /// Sync vmHost with the server
        /// This is required to obtain the latest information for host entity.
        /// </summary>
        /// <param name="vmHost">Vmhost which needs to be synced.</param>
        private void SyncVmHostWithServer(ref VMHostInterop vmHost)
        {
            // Invalidating the whole VMHostInterop type makes the next lookup read from the server
            // instead of returning the stale cached object.
            _client.MoCacheService.InvalidateCacheByType(typeof(VMHostInterop));
            // The ref parameter lets the reloaded object replace the caller's variable; the Id is
            // read before the assignment.
            vmHost = _client.MoService.GetMoById<VMHostInterop>(vmHost.Id);

            // Throw exception if host have been removed.
            if (vmHost == null)
            {
                // A null lookup means the host no longer exists; the error carries no target
                // object.
                throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_SyncVmHostWithServer_HostDoesNotExist",
                    ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException), 
                    ResourceHelper.ResourceService, 
                    _client.ConnectionId);
            }
        }

        /// <summary>
        /// Checks whether VMs can be evacuated from a host entering maintenance; API version and
        /// connection checks throw regardless of throwError, while the standalone and HA checks
        /// throw only when throwError is true.
        /// </summary>
        private void TryValidateVmHostEvacuateState(VMHostInterop host, bool throwError)
        {
            // API version 2.5 or later is required before any other check.
            if (!_client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
                throw ExceptionHelper.CreateClientSideException(
                "Client20_ComputeResourceServiceImpl_TryValidateEvacuateVMs_NotSupported",
                ErrorCategory.InvalidArgument,
                null,
                null,
                typeof(VimException), 
                ResourceHelper.ResourceService, 
                _client.ConnectionId);
            }
          
            // Requires the connection to be of the kind this check accepts; its failure behavior
            // is decided by the connectivity service.
            _client.ConnectivityService.TryValidateVCenterConnection();
            
            bool clusterIsHAEnabled = false;
            bool clusterIsDRSEnabled = false;
            // A standalone host has no cluster to query, so the HA and DRS flags stay false for
            // it.
            bool hostIsStandalone = host.IsStandalone;
             
            if (hostIsStandalone)
            {
                if (throwError)
                {
                    throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryValidateEvacuateVMs_NotInCluster",
                        ErrorCategory.InvalidArgument,
                        host,
                        null,
                        typeof(VimException), 
                        ResourceHelper.ResourceService, 
                        _client.ConnectionId);
                }             
            }
            else
            {
                // Reads the parent's HA and DRS settings into the two flags; only the HA flag is
                // tested afterwards.
                GetClusterHAandDRSInfo(InteropHelper.ConvertToMoRef(host.ParentId), out clusterIsDRSEnabled, out clusterIsHAEnabled);

                // A clustered host whose cluster has HA disabled is rejected with the same
                // not-in-cluster error as a standalone host, but with a null target object.
                if (!clusterIsHAEnabled)
                {
                    if (throwError)
                    {
                        throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryValidateEvacuateVMs_NotInCluster",
                            ErrorCategory.InvalidArgument,
                            null,
                            null,
                            typeof(VimException), 
                            ResourceHelper.ResourceService, 
                            _client.ConnectionId);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the host connection information (password, username) and returns the host certificate thumbprint.
        /// </summary>
        /// <param name="hostName">The host name or ip address</param>
        /// <param name="userName">The host user name</param>
        /// <param name="force">Forces to return the host certificate thumbprint if SSLVerifyFault is encountered. </param>
        /// <returns>The host certificate thumbprint</returns>
        private string TryValidateVMHostConnectionInfo(string hostName, string userName, string password, 
            bool force, Datacenter datacenter, int hostPort)
        {
            // The loop runs at least once and repeats only after an SSL fault when force is set.
            bool repeat = true;
            // Starts empty, so the first query is sent with no thumbprint; it becomes the return
            // value.
            string thumbprint = string.Empty;
            VimException ex;

            // Validate credentials (hostName, userName, password) using raw api
            while (repeat)
            {
                repeat = false;

                try
                {
                    // Validates host name, port and credentials against the server through the
                    // given datacenter, presenting the current thumbprint.
                    datacenter.QueryConnectionInfo(hostName, hostPort, userName, password, thumbprint);
                }
                catch (Exception e)
                {
                    // Every exception is converted first so its type can be tested for an SSL
                    // verification fault.
                    ex = _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_TryValidateVMHostConnectionInfo_ViError", e);

                    if (ex is EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SSLVerifyFault)
                    {
                        // With force, the thumbprint reported in the fault is taken and the query
                        // is retried with it. Example: first call with "" fails with thumbprint T,
                        // second call with T succeeds, and T is returned; each further SSL fault
                        // loops again with the newly reported thumbprint.
                        if (force)
                        {
                            repeat = true;
                            thumbprint = ((EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SSLVerifyFault) ex).Thumbprint;
                        }
                        else
                        {
                            // Without force, an SSL fault becomes an invalid-argument error that
                            // carries the reported thumbprint for the caller.
                            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_TryValidateVMHostConnectionInfo_SSLVerifyError",
                                ErrorCategory.InvalidArgument, 
                                null,
                                null,
                                typeof(VimException), 
                                ResourceHelper.ResourceService, 
                                _client.ConnectionId, 
                                ((EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SSLVerifyFault) ex).Thumbprint);
                        }
                    }
                    else
                    {
                        // Any other converted error, such as bad credentials, is thrown as is.
                        throw ex;
                    }
                }
            }

            // Check if hostName already exists
            List<VMHostInterop> vmHosts;
            // The duplicate check runs inside a scope set up with VimException as its collected
            // type, so lookup errors are handled by that scope rather than by this method.
            using (ErrorCallbackScope validationErrorScope = new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(VimException))))
            {
                vmHosts = _client.InventoryService.GetVMHost(null, new[] { hostName }, null, true, null, null, null, null, null);

                // Any existing host with this name, even one, makes the add fail as already
                // managed.
                if (vmHosts != null && vmHosts.Count > 0)
                {
                    throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_TryValidateVMHostConnectionInfo_AlreadyManaged",
                        ErrorCategory.InvalidOperation,
                        null,
                        null,
                        typeof(VimException),
                        ResourceHelper.ResourceService, 
                        _client.ConnectionId,
                        hostName);
                }
            }

            // Empty when the first query succeeded without an SSL fault.
            return thumbprint;
        }

        /// <summary>
        /// Applies the swapfile datastore and swapfile placement policy for a host; does nothing
        /// when the policy is null and the datastore Id is null or empty.
        /// </summary>
        private void UpdateVmHostSwapfileConfiguration(VMHostInterop host, VMSwapfilePolicy? vmSwapfilePolicy,
            string vmSwapfileDatastoreId)
        {
            // A placement policy is accepted only for a standalone host; a clustered host is
            // rejected before anything is changed or version-checked.
            if (vmSwapfilePolicy != null && !host.IsStandalone)
            {
                throw new EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument("Client20_VmHostServiceImpl_UpdateVmHostSwapfileConfiguration_HostIsPartOfCluster", ErrorCategory.InvalidArgument, string.Format(Strings.Client20_VmHostServiceImpl_UpdateVmHostSwapfileConfiguration_HostIsPartOfCluster, host.Name), VimExceptionSeverity.Critical, null, null, null, _client.ConnectionId, "VMSwapfilePolicy");
            }

            // Only when at least one setting is given is API version 2.5 required, so calls with
            // neither setting work on any version.
            if (vmSwapfilePolicy != null || !string.IsNullOrEmpty(vmSwapfileDatastoreId))
            {
                _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);
                if (!string.IsNullOrEmpty(vmSwapfileDatastoreId))
                {
                    var datastoreId = InteropHelper.ConvertToMoRef(vmSwapfileDatastoreId);
                    // The host's own datastore system receives the update; this cast requires the
                    // host to be a VMHostImpl.
                    var datastoreSystemId = InteropHelper.ConvertToMoRef(((VMHostImpl)host).DatastoreSystemId);
                    var viConnection = _client.ConnectivityService.ViNetClient;
                    var hostDatastoreSystem = new HostDatastoreSystem(viConnection, datastoreSystemId);
                    try
                    {
                        // Sets the local swap datastore to the given datastore reference.
                        hostDatastoreSystem.UpdateLocalSwapDatastore(datastoreId);
                    }
                    catch (SoapException e)
                    {
                        // Only SoapException is converted here; other exceptions leave the method
                        // unchanged.
                        throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceImpl_UpdateVmHostSwapfileConfiguration_UpdateLocalSwapDatastore_ViError", e);
                    }
                }

                if (vmSwapfilePolicy != null)
                {
                    // The placement policy is set on the host's parent compute resource, not on
                    // the host.
                    var computeResourceId = InteropHelper.ConvertToMoRef(((VMHostImpl)host).ParentComputeResourceId);
                    // The reconfigure below runs only when the parent's reference type equals
                    // ComputeResourceImpl's type name; otherwise the policy is skipped with no
                    // error.
                    bool isCluster = computeResourceId.Type == ComputeResourceImpl.ClassInfo.TypeName;
                    if (isCluster) //we support WorkloadDriven only for standaloneHosts
                    {
                        var configSpec = new ClusterConfigSpecEx();

                        // Converts the cmdlet-level policy into the server's swap placement value;
                        // only this field of the spec is filled.
                        configSpec.VmSwapPlacement = VMSwapfilePolicyToApiType(vmSwapfilePolicy.Value);
                        using (var scope = ErrorCallbackScope.CreateTerminatingScope())
                        {
                            try
                            {
                                var viConnection = _client.ConnectivityService.ViNetClient;
                                var computeResource = new ComputeResource(viConnection, computeResourceId);
                                // The true argument is passed with a spec holding only
                                // VmSwapPlacement.
                                computeResource.ReconfigureComputeResource(configSpec, true);
                            }
                            catch (SoapException e)
                            {
                                throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceImpl_UpdateVmHostSwapfileConfiguration_UpdateLocalSwapfilePolicy_ViError", e);
                            }
                        }
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Removes vmhost object
        /// </summary>
        public TaskInterop RemoveVmHost(VMHostInterop vmHost, bool isRequestedAsync)
        {
            // Task info carries the remove task name and the caller's async flag.
            CmdletTaskInfoProvider infoProvider = (task) =>
                                                  new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_VM_HOST, isRequestedAsync);

            // Removal goes through the generic managed object service, which returns the task to
            // monitor.
            return _client.MoService.Remove(vmHost, infoProvider);
        }
        
        public VMHostState GetHostConnectionState(VMHostInterop host)
        {
            // Reads only the runtime.connectionState property straight from the server, not the
            // cached host object.
            ObjectContent[] oc =
                _client.MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(host.Id),
                    VMHostImpl.ClassInfo.TypeName, new[]
                                              {
                                                   "runtime.connectionState"
                                              });
            // With one object and one property requested, the first entry of each array holds the
            // value, which is mapped to VMHostState by its enum name.
            var connectionState = oc[0].PropSet[0].Val.ConvertEnumNameBased<VMHostState>();
            return connectionState;
        }

        public static VMHostInterop GetVmHostByVm(VirtualMachineInterop vm)
        {
            // A VM with no host Id yields null instead of a lookup.
            if (string.IsNullOrEmpty(vm.VMHostId)){ return null; }
            // Static, so it uses the VM's own Client rather than this service's _client.
            return vm.Client.MoService.GetMoById<VMHostInterop>(vm.VMHostId);
        }

        public static VMHostInterop GetVmHostByTemplate(TemplateInterop template)
        {
            // Same pattern as GetVmHostByVm, keyed by the template's HostId and using the
            // template's Client.
            if (string.IsNullOrEmpty(template.HostId)) { return null; }
            return template.Client.MoService.GetMoById<VMHostInterop>(template.HostId);
        }
       
        public bool IsHostStandalone
            (VMHostInterop host)
        {
            // Builds a fresh HostSystem view rather than using the host's stored IsStandalone
            // value.
            var viHost = new HostSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(host.Id));
            // Loads only the parent property from the server.
            viHost.UpdateViewData("parent");
            // Standalone means the parent's reference type equals ComputeResourceImpl's type name;
            // any other parent type returns false.
            return viHost.Parent.Type == ComputeResourceImpl.ClassInfo.TypeName;            
        }
    }
}
