using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using Cluster = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster;
   public partial class ComputeResourceServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.ComputeResourceService
   {
      private const int DRSRULE_MIN_VM_COUNT = 2;

      /// <summary>
      /// Internal reference to VimClient.
      /// </summary>
      private readonly VimClient _client;

      /// <summary>
      /// Creates an instance of ComputeResourceServiceImpl.
      /// </summary>
      /// <param name="client">The VimClient object.</param>
      public ComputeResourceServiceImpl(VimClient client)
      {
         _client = client;
      }

      /// <summary>
      /// Retrieves the version of the VMHost with the specified id.
      /// </summary>
      /// <param name="hostId">The id of a VMHost oibject</param>
      /// <returns>The VMHost version.</returns>
      public string GetVMHostVersion(string hostId)
      {
         EvteTo.Vim.VimClient viNetClient = _client.ConnectivityService.ViNetClient;
         var vmHost = new HostSystem(viNetClient, InteropHelper.ConvertToMoRef(hostId));
         try
         {
            // Only config.product is fetched, keeping the round trip small; the version is read
            // from that property afterwards.
            vmHost.UpdateViewData("config.product");
         }
         catch (Exception e)
         {
            // Any server or transport failure is turned into a client error carrying this message
            // key, so callers see one exception type.
            throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_GetVMHostVersion_VIError", e);
         }

         return vmHost.Config.Product.Version;
      }

      /// <summary>
      /// Returns true if the version of the specified vm host is same as the latest version of a vm host.
      /// </summary>
      /// <param name="hostId">The id of the VMHost object.</param>
      /// <param name="major">The major number.</param>
      /// <param name="minor">The minor number.</param>
      /// <returns>A bool indicating wether or not the VMHost version is supported.</returns>
      public bool IsVMHostVersionSupported(string hostId, int major, int? minor)
      {
         string hostVersion = GetVMHostVersion(hostId);
         // The host version string is compared against major and optional minor; a null minor
         // leaves the minor part unchecked, as decided by IsApiVersionSupported.
         return ConnectivityServiceImpl.IsApiVersionSupported(major, minor, null, hostVersion);
      }

      /// <summary>
      /// Throws an exception if the version of the specified host is not the latest version of a host.
      /// </summary>
      /// <param name="hostId">The id of the host object.</param>
      /// <param name="major">The major number.</param>
      /// <param name="minor">The minor number.</param>
      /// <exception cref="System.ArgumentException">If the host version is not supported.</exception>
      public void TryValidateVMHostVersionSupported(string hostId, int major, int? minor)
      {
         if (!IsVMHostVersionSupported(hostId, major, minor))
         {
            // A missing minor is reported as 0 in the error message.
            throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryValidateVMHostVersionSupported_OldVersion",
               ErrorCategory.InvalidOperation, hostId, null, typeof(VimException),
               ResourceHelper.ResourceService, _client != null ? _client.ConnectionId : "", major, minor ?? 0);
         }
      }

      /// <summary>
      /// AddVMHost
      /// </summary>
      public TaskInterop AddVmHost(VIContainerInterop location, string hostName, int? port, string userName, string password, bool force, bool isRequestedAsync)
      {
         if (location == null)
         {
            throw new VimException("Client20_VmHostServiceImpl_AddVmHost_LocationRequired",
                ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_MoveVmHost_LocationRequired,
                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         // Only these four container kinds can receive a host; other containers, such as VM
         // folders or vApps, are rejected here.
         if (!(location is DatacenterInterop || location is FolderInterop || location is ClusterInterop || location is ResourcePoolInterop))
         {
            throw new VimException("Client20_VmHostServiceImpl_AddVmHost_InvalidDestination",
                ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_MoveVmHost_InvalidDestination,
                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         // A host can be added to a resource pool only through its owning cluster, so a pool
         // outside any cluster is rejected before any server call.
         if (location is ResourcePoolInterop)
         {
            //Check that ParentResource is a Cluster
            var cluster = ((InventoryItemImpl)location).GetNearestParentOfType<ClusterInterop>(ClusterImpl.ClassInfo.TypeName);

            if (cluster == null)
            {
               throw new InvalidArgument("Client20_VmHostServiceImpl_MoveVmHost_RPNotPartOfCluster",
                   ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_MoveVmHost_RPNotPartOfCluster,
                   VimExceptionSeverity.Error, null, null, null, _client.ConnectionId, null);
            }
         }

         // Host name and user name are required, but password may be null and is passed through
         // unchanged to validation and the spec.
         if (hostName == null)
         {
            throw new VimException("Client20_VmHostServiceImpl_AddVmHost_HostnameRequired",
                ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_AddVmHost_HostnameRequired,
                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         if (userName == null)
         {
            throw new VimException("Client20_VmHostServiceImpl_AddVmHost_UsernameRequired",
                ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_AddVmHost_UsernameRequired,
                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter datacenter;
         if (location is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter)
         {
            datacenter = (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter)location;
         }
         else
         {
            // Every accepted location type lies under a datacenter, whose id is needed for the
            // managed object passed to validation.
            datacenter = ((InventoryItemImpl)location).GetNearestParentOfType<DatacenterInterop>(DatacenterImpl.ClassInfo.TypeName);
         }
         var viNetClient = _client.ConnectivityService.ViNetClient;
         var datacenterMo = new EvteTo.Vim.Datacenter(viNetClient, InteropHelper.ConvertToMoRef(((VIObject)datacenter).Id));

         // The API defaults to 902 if this param is not specified as per UI.
         int connectionPort;
         if (port.HasValue)
         {
            connectionPort = port.Value;
         }
         else
         {
            // With no port given, 902 is used only on API 2.0 connections and -1 otherwise; this
            // value is only passed to connection validation, while the spec below leaves Port
            // unset so the server picks its default.
            connectionPort = _client.ConnectivityService.IsApiVersion(2, 0) ? 902 : -1;
         }

         // Validation runs before the spec is built because it yields the SSL thumbprint the
         // connect spec needs; with force set it may accept a host that would otherwise be
         // rejected.
         var sslThumbprint = TryValidateVMHostConnectionInfo(hostName, userName, password, force, datacenterMo, connectionPort);

         var connectSpec = new HostConnectSpec();
         // Force is always true in the spec regardless of the force argument; the argument only
         // affects the validation step above.
         connectSpec.Force = true;
         connectSpec.HostName = hostName;
         connectSpec.SslThumbprint = sslThumbprint;
         // Port is set only when the caller gave one, so a null port leaves the server default in
         // effect instead of the -1 computed above.
         if (port != null)
         {
            connectSpec.Port = port;
         }
         connectSpec.UserName = userName;
         connectSpec.Password = password;

         // If a resource pool was specified by the user, save a reference to it.
         ResourcePoolInterop resourcePool = null;
         if (location is ResourcePoolInterop)
         {
            resourcePool = (ResourcePoolInterop)location;

            // Cast the location to it's parent type to avoid any further conditional logic
            // this is simpler since we don't have to perform null checks if the type isn't cast properly.
            location = ((InventoryItemImpl)location).GetNearestParentOfType<ClusterInterop>(ClusterImpl.ClassInfo.TypeName);
         }

         // If the location is the cluster, initiate an add to cluster task
         // else initiate the add to folder/datacenter task
         if (location is ClusterInterop)
         {
            var taskInfoProvider = new CmdletTaskInfoProvider(a =>
                new CmdletTaskInfoImpl(CmdletTaskNameListViCore.ADD_VM_HOST_TO_CLUSTER, isRequestedAsync));
            var moRefCluster = new ClusterComputeResource(viNetClient, InteropHelper.ConvertToMoRef(((VIObject)location).Id));
            ManagedObjectReference moref;
            try
            {
               // The true argument asks the server to add the host as connected; the resource
               // pool, when given, receives the host's existing resources.
               moref = moRefCluster.AddHost_Task(connectSpec, true, resourcePool == null ? null : InteropHelper.ConvertToMoRef(((VIObject)resourcePool).Id), null);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_AddHost_Task_ViError", ex);
            }
            // The server task reference is turned into a connection-qualified id so the task
            // service can track it on this connection.
            var newTask = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(moref)), taskInfoProvider);
            return newTask;
         }
         else
         {
            if (location is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter)
            {
               // Create specification to filter only folder managed object
               var objMgdProps = new Dictionary<Type, ManagedClassInfo>();
               objMgdProps.Add(FolderImpl.ClassInfo.Type, FolderImpl.ClassInfo);

               // Create an instance of type ContainerGetter so that we can create 
               // an instance of correct Inventory item for Folder, namely FolderImpl
               var loc = new ContainerGetter<FolderInterop>();
               // Same substitution as for moves: a datacenter location is replaced by its "host"
               // folder, because AddStandaloneHost is a Folder operation.
               location = CommonUtil.CollectStreamToList<FolderInterop>(loc.Get(_client, new List<VIObjectInterop>(new VIObjectInterop[] { location }), false, null, new string[] { "host" }, objMgdProps))[0];
            }
            var folderMo = new EvteTo.Vim.Folder(viNetClient, InteropHelper.ConvertToMoRef(((VIObject)location).Id));

            ManagedObjectReference moref;

            try
            {
               moref = folderMo.AddStandaloneHost_Task(connectSpec, null, true, null);
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_AddStandaloneHost_Task_ViError", e);
            }

            var taskInfoProvider = new CmdletTaskInfoProvider(a =>
                new CmdletTaskInfoImpl(CmdletTaskNameListViCore.ADD_VM_HOST_STANDALONE, isRequestedAsync));
            var newTask = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(moref)), taskInfoProvider);

            return newTask;
         }
      }

      /// <summary>
      /// MoveVMHost
      /// </summary>
      public TaskInterop MoveVMHost(VIContainerInterop destination, VMHostInterop hostToMove, bool isRequestedAsync)
      {
         if (destination == null)
         {
            throw new VimException("Client20_VmHostServiceImpl_MoveVmHost_DestinationRequired",
                ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_MoveVmHost_DestinationRequired,
                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         // Both objects must come from the same server connection, because the move is issued as a
         // single server call on one connection.
         if (!((VIObjectCoreInterop)destination).Client.Equals(((VIObjectCoreInterop)hostToMove).Client))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_MoveVmHost_SameServerRequired", ErrorCategory.InvalidArgument,
               null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         if (!(destination is DatacenterInterop || destination is FolderInterop || destination is ClusterInterop || destination is ResourcePoolInterop))
         {
            throw new VimException("Client20_VmHostServiceImpl_MoveVmHost_InvalidDestination",
                ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_MoveVmHost_InvalidDestination,
                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         if (destination is ResourcePoolInterop)
         {
            //Check that ParentResource is a Cluster
            var cluster = ((InventoryItemImpl)destination).GetNearestParentOfType<ClusterInterop>(ClusterImpl.ClassInfo.TypeName);

            if (cluster == null)
            {
               throw new InvalidArgument("Client20_VmHostServiceImpl_MoveVmHost_RPNotPartOfCluster",
                   ErrorCategory.InvalidArgument, Strings.Client20_VmHostServiceImpl_MoveVmHost_RPNotPartOfCluster,
                   VimExceptionSeverity.Error, null, null, null, _client.ConnectionId, null);
            }
         }

         // If a resource pool was specified by the user, save a reference to it.
         ResourcePoolInterop resourcePool = null;
         if (destination is ResourcePoolInterop)
         {
            resourcePool = (ResourcePoolInterop)destination;

            // Cast the destination to it's parent type to avoid any further conditional logic
            // this is simpler since we don't have to perform null checks if the type isn't cast properly.
            destination = ((InventoryItemImpl)destination).GetNearestParentOfType<ClusterInterop>(ClusterImpl.ClassInfo.TypeName);
         }

         // After a resource-pool destination is replaced by its parent cluster above, this branch
         // also covers resource pools, and the pool is passed on to MoveHostInto so the host's
         // resources land in it.
         if (destination is Cluster)
         {
            var destinationCluster =
                ((InventoryItemImpl)hostToMove).GetNearestParentOfType<ClusterInterop>("ClusterComputeResource");
            // Returning null signals that nothing was moved; callers must handle a null task when
            // the host already belongs to the destination cluster.
            if (destinationCluster != null && ((VIObject)destination).Id == ((VIObject)destinationCluster).Id)
            {
               //Host is already present in destination Cluster.
               return null;
            }

            var taskInfoProvider =
               new CmdletTaskInfoProvider(a =>
                  new CmdletTaskInfoImpl(CmdletTaskNameListViCore.MOVE_VM_HOST_TO_CLUSTER, isRequestedAsync));

            var clusterMo = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((VIObject)destination).Id));
            ManagedObjectReference moref;
            TaskInterop addTask;
            try
            {
               moref = clusterMo.MoveHostInto_Task(InteropHelper.ConvertToMoRef(((VIObject)hostToMove).Id),
                  resourcePool == null ? null : InteropHelper.ConvertToMoRef(((VIObject)resourcePool).Id));
               addTask = _client.TaskService.GetTaskById(
                   _client.MoService.MoRefToUid(moref, "Task"), taskInfoProvider);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_MoveVMHost_ViError", ex);
            }
            // The client-side task wraps the server move task and, once it completes, yields the
            // moved host looked up by its unchanged id, so callers get the host rather than the
            // raw task result.
            return ClientSideTaskImpl.Run(null, addTask, null,
               (newTask, vc) =>
               {
                  _client.MoCacheService.InvalidateCacheByType(new Type[] { typeof(VMHostInterop) });
                  return _client.MoService.GetMoById<VMHostInterop>(((VIObject)hostToMove).Id);
               });
         }
         else if (destination is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter)
         {
            // Create specification to filter only folder managed object
            var objMgdProps = new Dictionary<Type, ManagedClassInfo>();
            objMgdProps.Add(FolderImpl.ClassInfo.Type, FolderImpl.ClassInfo);

            // Create an instance of type ContainerGetter so that we can create 
            // an instance of correct Inventory item for Folder, namely FolderImpl
            var loc = new ContainerGetter<FolderInterop>();
            // A datacenter cannot hold hosts directly; its "host" child folder is fetched instead,
            // and the first result is taken, so this assumes the datacenter always exposes that
            // folder.
            destination = CommonUtil.CollectStreamToList<FolderInterop>(loc.Get(_client, new List<VIObjectInterop>(new VIObjectInterop[] { destination }), false, null, new string[] { "host" }, objMgdProps))[0];
         }

         // The vSphere MoveIntoFolder API moves the host's compute resource rather than the host
         // itself when the host sits under one, so the reference is swapped to that parent below;
         // a host directly in a cluster is not expected to reach here because cluster destinations
         // return earlier.
         var moHostToMove = InteropHelper.ConvertToMoRef(((VIObject)hostToMove).Id);
         //If the host is part of a ComputeResource, it is removed from the ComputeResource first
         var computeResource = ((InventoryItemImpl)hostToMove).GetNearestParentOfType<ComputeResourceImpl>("ComputeResource");
         if (computeResource != null)
         {
            moHostToMove = InteropHelper.ConvertToMoRef(computeResource.Id);
         }

         var taskInfoProvider2 = new CmdletTaskInfoProvider(a =>
            new CmdletTaskInfoImpl(CmdletTaskNameListViCore.MOVE_VM_HOST_STANDALONE, isRequestedAsync));
         var folderMo = new EvteTo.Vim.Folder(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((VIObject)destination).Id));
         ManagedObjectReference moveTaskRef;
         TaskInterop moveTask;
         try
         {
            moveTaskRef = folderMo.MoveIntoFolder_Task(new[] { moHostToMove });
            moveTask = _client.TaskService.GetTaskById(
                _client.MoService.MoRefToUid(moveTaskRef, "Task"), taskInfoProvider2);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_MoveVMHost_ViError", ex);
         }
         return ClientSideTaskImpl.Run(null, moveTask, null,
            (newTask, vc) =>
            {
               // VMHost objects are evicted from the cache before the host is re-read, so the
               // returned host reflects its new parent instead of a cached copy that still points
               // at the old location.
               _client.MoCacheService.InvalidateCacheByType(new Type[] { typeof(VMHostInterop) });
               return _client.MoService.GetMoById<VMHostInterop>(((VIObject)hostToMove).Id);
            });
      }
   }
}
