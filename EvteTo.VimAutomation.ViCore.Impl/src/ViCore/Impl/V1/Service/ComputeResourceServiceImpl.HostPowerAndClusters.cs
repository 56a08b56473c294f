/*
 * Wraps host power operations and cluster management for a connected server session, with every
 * call going through the shared _client services. The host methods validate arguments and, for
 * restart and shutdown, refresh the host and check its connection state. They then call the host's
 * managed-object API and return a task object looked up from the server task reference, or a
 * client-side task when a restart needs evacuation. Cluster creation and update choose between a
 * basic and an extended overload depending on whether HA restart priority, isolation response or
 * swap-file policy were given. Every raw server failure is converted through ErrorService into the
 * client error type keyed by a resource string.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using Datacenter = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter;
using VMHostState = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState;
using VMSwapfilePolicy = EvteTo.VimAutomation.ViCore.Types.V1.VMSwapfilePolicy;
using DrsAutomationLevel = EvteTo.VimAutomation.ViCore.Types.V1.Cluster.DrsAutomationLevel;
using HARestartPriority = EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HARestartPriority;
using HAIsolationResponse = EvteTo.VimAutomation.ViCore.Types.V1.Cluster.HAIsolationResponse;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class ComputeResourceServiceImpl : ComputeResourceService
   {
      /// <summary>
      /// Returns the compute resource's "parent" property and, when the connected API version
      /// supports it, "configurationEx.vmSwapPlacement", keyed by property name exactly as the
      /// server returned them.
      /// </summary>
      public Dictionary<string, object> GetComputeResourceVMHostProperties(ManagedObjectReference computeResourceMoRef)
      {
         var computeResourceVmhostProps = new Dictionary<string, object>();
         var propertyNameList = new List<string>();
         propertyNameList.Add("parent");
         // Asking for a property the connected server's API does not know would make the whole
         // property request fail, so the swap placement path is added only after this version
         // check.
         if (ClusterImpl.ClassInfo.IsPropertySupportedInApiVersion("configurationEx.vmSwapPlacement",
                                                                   _client.ConnectivityService.ApiVersionSupported))
         {
            propertyNameList.Add("configurationEx.vmSwapPlacement");
         }

         // One managed object is requested, so only the first ObjectContent is read; each returned
         // DynamicProperty becomes one dictionary entry.
         ObjectContent[] objContentArray = _client.MoService.GetMoPropertyList(computeResourceMoRef,
                                                                               computeResourceMoRef.Type, propertyNameList.ToArray());
         //Because we have asked for a single managed entity, the result can have only one VMHost object
         foreach (DynamicProperty dynAttrib in objContentArray[0].PropSet)
         {
            // Property names in the request are distinct, so Add does not meet a duplicate key
            // here.
            computeResourceVmhostProps.Add(dynAttrib.Name, dynAttrib.Val);
         }
         return computeResourceVmhostProps;
      }

      /// <summary>
      /// Reads the "host" property of the compute resource and returns the first host reference in
      /// it; the caller gets a single host even when the resource holds several, and the code
      /// indexes element 0 without first checking the array's length.
      /// </summary>
      internal ManagedObjectReference GetResourcePoolHostId(ManagedObjectReference computeResourceMoRef)
      {
         var objContentArray = _client.MoService.GetMoPropertyList(computeResourceMoRef, computeResourceMoRef.Type,
                                                                   new[] { "host" });
         // Because we have asked for a single managed entity, the result can have only one VMHost object
         ManagedObjectReference[] hostMoRefs = (ManagedObjectReference[])objContentArray[0].PropSet[0].Val;
         // For now we only consider the first host.
         return hostMoRefs[0];
      }

      #region Public methods

      /// <summary>
      /// Reboots a host. A Connected host takes the client-side evacuation path when evacuate is
      /// set, and the direct server reboot task otherwise. A host in maintenance always gets the
      /// server task. The host is re-read from the server first so the state check sees its current
      /// state rather than a stale copy.
      /// </summary>
      public TaskInterop RestartVmHost(VMHostInterop host, bool force, bool evacuate)
      {
         //Validate input
         if (host == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_RestartVmHost_VMHostNotSpecified",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         //Attempt to sync the host object with the backend server
         SyncVmHostWithServer(ref host);
         // A Connected host may be restarted only when force is set. A host in maintenance passes
         // without force, and every other state is rejected along with its current state.
         if (host.ConnectionState == VMHostState.Connected)
         {
            if (!force)
            {
               throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_RestartVmHost_ForceNotSpecified",
                  ErrorCategory.InvalidArgument, null, null,
                  typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
            }
         }
         //Maintenance
         else if (host.ConnectionState != VMHostState.Maintenance)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_RestartVmHost_InvalidState",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId, host.ConnectionState);
         }


         // The HostSystem wrapper is bound to the live client and the host's managed object
         // reference, converted from the interop id; both reboot paths call through it.
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         var hostMo = new HostSystem(vimClient, InteropHelper.ConvertToMoRef(((VIObject)host).Id));
         TaskInterop rebootTask;

         // Evacuation goes through maintenance mode only when the host is Connected. A host in
         // maintenance goes straight to a server-side reboot task, with the evacuate flag ignored.
         if (evacuate && host.ConnectionState == VMHostState.Connected)
         {
            // Validate that the VMHost will properly enter maintenance mode.
            // If the evacuate flag is false, then the validation will be skipped.
            TryValidateVmHostEvacuateState(host, evacuate);

            #region Anonymous_Method

            // Runs inside the client-side task. It enters maintenance mode with evacuation, exits
            // maintenance mode, and then calls the blocking RebootHost rather than the _Task
            // variant, so the task finishes only after the reboot call returns.
            TaskCompletedCallback rebootTaskAction = delegate(ClientSideTask task, object arg)
            {
               VmHostEnterMaintenaceMode(host, evacuate);
               VmHostExitMaintenanceMode(host);

               // Only the reboot call is converted to the restart error; failures from the
               // maintenance-mode helpers propagate as those helpers raise them.
               try
               {
                  hostMo.RebootHost(force);
               }
               catch (Exception fault)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_RestartVmHost_ViError", fault);
               }

               // The cached VMHost objects are dropped so the lookup that follows reads the host's
               // state after the reboot rather than a cached earlier copy.
               _client.MoCacheService.InvalidateCacheByType(new Type[] { typeof(VMHostInterop) });
               // The refreshed host becomes the result of the client-side task.
               return _client.MoService.GetMoById<VMHostInterop>(((VIObject)host).Id);
            };

            #endregion

            // Callers get a TaskInterop either way, so they need not know whether the work runs on
            // the client or the server.
            return ClientSideTaskImpl.Run(null, null, rebootTaskAction);
         }
         
         // Direct path: RebootHost_Task returns a server task reference immediately. It is turned
         // into a "Task" uid and looked up through TaskService so the caller gets the task object,
         // not the raw reference.
         ManagedObjectReference rebootTask_MoRef;
         try
         {
            rebootTask_MoRef = hostMo.RebootHost_Task(force);
         }
         catch (Exception fault)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_RestartVmHost_ViError", fault);
         }

         rebootTask = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(rebootTask_MoRef, "Task"), null);

         return rebootTask;
      }

      /// <summary>
      /// Powers off a host through the server's ShutdownHost_Task and returns the matching task
      /// object. Unlike the restart rejections, these errors carry the host as their target object.
      /// </summary>
      public TaskInterop ShutdownVmHost(VMHostInterop host, bool force)
      {
         //Validate input
         if (host == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_ShutdownVmHost_VMHostNotSpecified",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         //Attempt to sync the host object with the backend server
         SyncVmHostWithServer(ref host);
         // The same state rule applies as for restart: a Connected host needs force, a host in
         // maintenance is accepted as it is, and any other state throws.
         if (host.ConnectionState == VMHostState.Connected)
         {
            if (!force)
            {
               throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_ShutdownVmHost_ForceNotSpecified",
                  ErrorCategory.InvalidArgument, host, null,
                  typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
            }
         }
         //Maintenance
         else if (host.ConnectionState != VMHostState.Maintenance)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_ShutdownVmHost_InvalidState",
               ErrorCategory.InvalidArgument, host, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId, host.ConnectionState);
         }

         // The conversion of the host id to a managed object reference happens outside the try, so
         // only failures from the shutdown call and the task lookup are converted to the shutdown
         // error.
         var hostMo = new HostSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((VIObject)host).Id));
         try
         {
            ManagedObjectReference shutdownTask_MoRef = hostMo.ShutdownHost_Task(force);
            return _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(shutdownTask_MoRef, "Task"), null);
         }
         catch (Exception fault)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_ShutdownVmHost_ViError", fault);
         }
      }
      

      /// <summary>
      /// Puts a host into standby through PowerDownHostToStandBy_Task, passing both the timeout and
      /// the evacuate flag to the server. The host's connection state is not checked here; only the
      /// evacuation validation runs after the sync.
      /// </summary>
      public TaskInterop SuspendVmHost(VMHostInterop host, int timeoutSeconds, bool evacuate)
      {
         //Validate input
         if (host == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_ShutdownVmHost_VMHostNotSpecified",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // The timeout must be at least one second: 0 or -5 is rejected before any server contact,
         // while 1 passes.
         if (timeoutSeconds < 1)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_ShutdownVmHost_InvalidTimeoutValue",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         //Attempt to sync the host object with the backend server
         SyncVmHostWithServer(ref host);

         // Validate that the VMHost will properly enter maintenance mode.
         // If the evacuate flag is false, then the validation will be skipped.
         TryValidateVmHostEvacuateState(host, evacuate);


         // Building the HostSystem sits inside the try here, so a failure while resolving the
         // client or reference is also converted to the server error.
         try
         {
            EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            var hostMo = new HostSystem(vimClient, InteropHelper.ConvertToMoRef(((VIObject)host).Id));
            // The server task reference is resolved into a task object the same way as in restart
            // and shutdown.
            ManagedObjectReference powerDownHostToStandByTask_MoRef = hostMo.PowerDownHostToStandBy_Task(timeoutSeconds, evacuate);
            return _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(powerDownHostToStandByTask_MoRef, "Task"), null);
         }
         catch (Exception fault)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_ShutdownVmHost_ViError", fault);
         }
      }

      /// <summary>
      /// Wakes a host from standby through PowerUpHostFromStandBy_Task. The API version given by
      /// (2, 5) is checked before the arguments, so an unsupported connection fails even when the
      /// host is null.
      /// </summary>
      public TaskInterop StartVmHost(VMHostInterop host, int timeoutSeconds)
      {
         // Validate API version
         _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

         // Validate input
         if (host == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_StartVmHost_VMHostNotSpecified",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // Same timeout rule as suspend: values below 1 are rejected. Unlike the other power
         // methods, the host is neither synced nor state-checked before the server call.
         if (timeoutSeconds < 1)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_StartVmHost_InvalidTimeoutValue",
               ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // Create the host reference
         try
         {
            EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            // Any exception from the standby wake-up call or from the task lookup is converted to
            // the start error.
            var hostMo = new HostSystem(vimClient, InteropHelper.ConvertToMoRef(((VIObject) (host)).Id));
            ManagedObjectReference startUpFromStandByHostTask_Moref =
               hostMo.PowerUpHostFromStandBy_Task(timeoutSeconds);
            return
               _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(startUpFromStandByHostTask_Moref,
                                                                            "Task"), null);
         }
         catch (Exception fault)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_StartVmHost_ViError", fault);
         }
      }
      

      /// <summary>
      /// Reports whether a cluster has hosts by reading its "host" property. The as-cast gives null
      /// when the value is not a reference array, and the result is the negation of
      /// CommonUtil.IsEmpty on that array.
      /// </summary>
      public bool ClusterContainsVmHosts(ClusterInterop cluster)
      {
         // Get the Cluster's host reference.
         ManagedObjectReference[] hosts =
            _client.MoService.GetMoSingleProperty(((VIObject) cluster).Id, "host")
            as ManagedObjectReference[];

         return !CommonUtil.IsEmpty(hosts);
      }

      /// <summary>
      /// Removes a cluster through the generic MoService.Remove. The provider builds the task info
      /// lazily, labelled as the remove-cluster operation and carrying the caller's async flag.
      /// </summary>
      public TaskInterop RemoveCluster(ClusterInterop clusterToRemove, bool isRequestedAsync)
      {
         SharedParameterHelper.AssertNotNull(clusterToRemove, "clusterToRemove");
         CmdletTaskInfoProvider cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
            task => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_CLUSTER, isRequestedAsync));

         return _client.MoService.Remove(clusterToRemove, cmdletTaskInfoProvider);
      }

      /// <summary>
      /// Creates a cluster. Any of HA restart priority, isolation response or swap-file policy
      /// selects the extended overload after a version check. For example, giving only
      /// haRestartPriority sends vmSwapfilePolicy as Inherit through the extended path, while
      /// giving none of the three uses the basic overload and leaves the swap policy unset.
      /// </summary>
      public ClusterInterop NewCluster(string name,
                                       VIContainerInterop location,
                                       bool? haEnabled,
                                       bool? haAdmissionControlEnabled,
                                       int? haFailoverLevel,
                                       bool? drsEnabled,
                                       DrsAutomationLevel? drsAutomationLevel,
                                       HARestartPriority? haRestartPriority,
                                       HAIsolationResponse? haIsolationResponse,
                                       VMSwapfilePolicy? vmSwapfilePolicy)
      {
         ClusterInterop newCluster;
         if (haRestartPriority != null || haIsolationResponse != null || vmSwapfilePolicy != null)
         {
            // Validate API version
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5, "HARestartPriority, HAIsolationResponse, VMSwapfilePolicy");

            if (vmSwapfilePolicy == null)
            {
               // Need to set a non-null value of vmSwapfilePolicy for 4.x servers/clients.
                    // Otherwise both a new property (hostLocal) and an old property (inherit) have to be
                    // provided at the same time, which will not be supported by both 4.x and 2010+ servers
               vmSwapfilePolicy = VMSwapfilePolicy.Inherit;
            }

            // The extended overload builds a ClusterConfigSpecEx and calls CreateClusterEx.
            newCluster = CreateCluster(name, location, haEnabled, haAdmissionControlEnabled, haFailoverLevel, drsEnabled,
                        drsAutomationLevel, haRestartPriority, haIsolationResponse, vmSwapfilePolicy);
         }
         else
         {
            // The basic overload builds a plain ClusterConfigSpec and calls CreateCluster, so no
            // swap-placement field is sent.
            newCluster = CreateCluster(name, location, haEnabled, haAdmissionControlEnabled, haFailoverLevel, drsEnabled,
                        drsAutomationLevel);
         }

         return newCluster;
      }

      /// <summary>
      /// Basic creation path. It validates the name and location, normalises the HA and DRS flags,
      /// and resolves a datacenter to its host folder. It then builds the HA and DRS specs, creates
      /// the cluster under the folder, and returns a new ClusterImpl whose id is the connection id
      /// with a Cluster relative name appended.
      /// </summary>
      private ClusterInterop CreateCluster(string name,
                                       VIContainerInterop location,
                                       bool? haEnabled,
                                       bool? haAdmissionControlEnabled,
                                       int? haFailoverLevel,
                                       bool? drsEnabled,
                                       DrsAutomationLevel? drsAutomationLevel)
      {
         SharedParameterHelper.AssertNotNullOrEmpty(name, "name");
         SharedParameterHelper.AssertNotNull(location, "location");
         SharedParameterHelper.AssertValidClusterContainer(location);

         // haEnabled and drsEnabled are passed by ref, so CheckClusterFeatures may change them
         // before the spec is built; the two parameters this overload lacks are passed as null.
         CheckClusterFeatures(ref haEnabled, haAdmissionControlEnabled, haFailoverLevel, null, null, ref drsEnabled, drsAutomationLevel, _client);
         // Must run after the location assertions, which check the caller's original object, and
         // before the Folder wrapper is built, which needs a folder id.
         location = AdjustLocation(location);

         // Build the data services related specification
         ClusterDasConfigInfo dasConfigInfo = GetDasConfigInfo(haEnabled, haAdmissionControlEnabled.GetValueOrDefault(), haFailoverLevel);

        // On connections that support API version 4, an unset failover level in the built HA
        // config is filled with 1. For example, haFailoverLevel null gives FailoverLevel 1, while
        // 3 is left as 3.
        if (_client.ConnectivityService.IsApiVersionSupported(4))
        {
            if (dasConfigInfo.FailoverLevel == null)
            {
                dasConfigInfo.FailoverLevel = 1;
            }
        }

        // DRS settings go into their own config section of the spec.
        ClusterDrsConfigInfo drsConfigInfo = GetDrsConfigInfo(drsEnabled, drsAutomationLevel);

         var spec = new ClusterConfigSpec();
         spec.DasConfig = dasConfigInfo;
         spec.DrsConfig = drsConfigInfo;

         // The cluster is created as a child of this folder, which after AdjustLocation is never a
         // datacenter.
         var container = new Folder(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((VIObject) location).Id));

         ManagedObjectReference clusterCreatedRef;
         try
         {
            // The name is encoded with EncodeViName before it is sent; any exception from the call
            // is converted to the create-cluster error.
            clusterCreatedRef = container.CreateCluster(MoServiceImpl.EncodeViName(name), spec);
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_ComputeResourceServiceImpl_CreateCluster_ViError", exception);
         }

         // The new cluster object is built locally from the returned reference rather than fetched
         // from the server.
         ClusterInterop clusterCreated = new ClusterImpl(DistinguishedName.AppendRdn(_client.ConnectionId,
                                                            "Cluster",
                                                            InteropHelper.ConvertToStringId(clusterCreatedRef)));

         return clusterCreated;
      }

      /// <summary>
      /// Returns the location unchanged unless it is a Datacenter. In that case it returns the
      /// datacenter's folder read through the "host" property, since clusters are created inside a
      /// folder.
      /// </summary>
      private VIContainerInterop AdjustLocation(VIContainerInterop location)
      {
         // PowerCLI accepts a Datacenter object as a location to create a cluster
         if (location is Datacenter)
         {
            // The class map limits the container lookup to folder objects.
            var classMap = new Dictionary<Type, ManagedClassInfo>();
            classMap.Add(FolderImpl.ClassInfo.Type, FolderImpl.ClassInfo);

            // The lookup is non-recursive and reads only the "host" child of the given datacenter.
            var dcFolders = CommonUtil.CollectStreamToList(new ContainerGetter<FolderInterop>().Get(
               _client, new List<VIObjectInterop>() { location }, false, null, new[] { "host" }, classMap));

            // Only the first folder found is used; the code indexes it without checking that the
            // list is non-empty.
            location = dcFolders[0];
         }
         return location;
      }

      /// <summary>
      /// Extended creation path, used when HA restart priority, isolation response or swap-file
      /// policy is involved. The steps follow the basic overload, but all five HA values are passed
      /// into the checks and the HA config.
      /// </summary>
      private ClusterInterop CreateCluster(string name,
                                           VIContainerInterop location,
                                           bool? haEnabled,
                                           bool? haAdmissionControlEnabled,
                                           int? haFailoverLevel,
                                           bool? drsEnabled,
                                           DrsAutomationLevel? drsAutomationLevel,
                                           HARestartPriority? haRestartPriority,
                                           HAIsolationResponse? haIsolationResponse,
                                           VMSwapfilePolicy? vmSwapfilePolicy)
      {
         SharedParameterHelper.AssertNotNullOrEmpty(name, "name");
         SharedParameterHelper.AssertNotNull(location, "location");
         SharedParameterHelper.AssertValidClusterContainer(location);

         // The restart priority and isolation response are included in the feature check here,
         // which the basic overload skips.
         CheckClusterFeatures(ref haEnabled, haAdmissionControlEnabled, haFailoverLevel, haRestartPriority,
            haIsolationResponse, ref drsEnabled, drsAutomationLevel, _client);
         location = AdjustLocation(location);

         // Build the data services related specification
         ClusterDasConfigInfo dasConfigInfo = GetDasConfigInfo(haEnabled, haAdmissionControlEnabled.GetValueOrDefault(),
                                                               haFailoverLevel, haRestartPriority, haIsolationResponse);

         // Here the default of 1 is chosen from the caller's haFailoverLevel rather than from the
         // built HA config.
         if (_client.ConnectivityService.IsApiVersionSupported(4))
         {
             if (!haFailoverLevel.HasValue)
             {
                 dasConfigInfo.FailoverLevel = 1;
             }
         }
         ClusterDrsConfigInfo drsConfigInfo = GetDrsConfigInfo(drsEnabled, drsAutomationLevel);

         // The Ex spec is the one that has a VmSwapPlacement field; it is set only when a policy
         // is given, after conversion to the API's own value.
         var spec = new ClusterConfigSpecEx();
         spec.DasConfig = dasConfigInfo;
         spec.DrsConfig = drsConfigInfo;
         if (vmSwapfilePolicy != null)
         {
            spec.VmSwapPlacement = VMSwapfilePolicyToApiType(vmSwapfilePolicy.Value);
         }

         var container = new Folder(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((VIObject) location).Id));
         ManagedObjectReference clusterCreatedRef;
         try
         {
            // Only SoapException is converted here; any other exception from CreateClusterEx
            // propagates unchanged.
            clusterCreatedRef = container.CreateClusterEx(MoServiceImpl.EncodeViName(name), spec);
         }
         catch (SoapException exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl", exception);
         }

         // As in the basic path, the cluster object is assembled from the connection id and the
         // returned reference.
         ClusterInterop clusterCreated = new ClusterImpl(DistinguishedName.AppendRdn(_client.ConnectionId,
                                                             "Cluster",
                                                             InteropHelper.ConvertToStringId(clusterCreatedRef)));

         return clusterCreated;
      }

      /// <summary>
      /// Updates a cluster and returns the update task. A given failover level is validated before
      /// any other work. As in NewCluster, any of the three extended settings forces a version
      /// check and the extended UpdateCluster overload, but a missing vmSwapfilePolicy is passed on
      /// as null rather than defaulted.
      /// </summary>
      public TaskInterop SetCluster(ClusterInterop clusterToUpdate,
                                    string name,
                                    bool? haEnabled,
                                    bool? haAdmissionControlEnabled,
                                    int? haFailoverLevel,
                                    HARestartPriority? haRestartPriority,
                                    HAIsolationResponse? haIsolationResponse,
                                    VMSwapfilePolicy? vmSwapfilePolicy,
                                    bool? drsEnabled,
                                    DrsAutomationLevel? drsAutomationLevel,
                                    bool isRequestedAsync)
      {
         // The cast is safe because the value was just checked for null.
         if (haFailoverLevel != null)
         {
            TryValidateHaFailoverLevel((int)haFailoverLevel);
         }
         TaskInterop updateTask;
         if (haRestartPriority != null || haIsolationResponse != null || vmSwapfilePolicy != null)
         {
            // Validate API version
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5, "HARestartPriority, HAIsolationResponse, VMSwapfilePolicy");

            updateTask = UpdateCluster(clusterToUpdate, name, haEnabled, haAdmissionControlEnabled, haFailoverLevel, haRestartPriority,
                                haIsolationResponse, vmSwapfilePolicy, drsEnabled, drsAutomationLevel, isRequestedAsync);
         }
         else
         {
            // With none of the extended settings, the basic overload receives only the name, HA,
            // DRS and async arguments.
            updateTask = UpdateCluster(clusterToUpdate, name, haEnabled, haAdmissionControlEnabled, haFailoverLevel, drsEnabled,
                                drsAutomationLevel, isRequestedAsync);
         }
         return updateTask;
      }
      #endregion
   }
}
