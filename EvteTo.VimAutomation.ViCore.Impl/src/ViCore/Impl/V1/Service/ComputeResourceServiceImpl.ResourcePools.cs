/*
 * Creates, updates and removes resource pools on a connected server, and builds the CPU and memory
 * allocation specs that creation and update send. NewResourcePool resolves its destination before
 * creating anything: a host that belongs to a cluster is swapped for that cluster, and a host or
 * cluster is then swapped for its root pool named "Resources". UpdateResourcePool reads the
 * current "config" of every resource pool, picks the target's, overlays the caller's values and
 * sends it with UpdateConfig. RemoveResourcePool hands removal to the managed-object service and
 * waits for the resulting task. The two spec helpers apply the same checks and the same
 * assignments, and differ only in how they build their errors.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;

   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10.Task;
   using EvteTo.VimAutomation.ViCore.Util10.Task;

   using Inventory      = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using Sdk            = EvteTo.VimAutomation.Sdk.Types.V1;
   using ViInventory    = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using ViTypes        = EvteTo.VimAutomation.ViCore.Types.V1;
   using Util10         = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

   using EvteTo.Vim;
   using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
   using SystemError = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SystemError;

   ///  All methods expect after connections are verified
   public partial class ComputeResourceServiceImpl : ComputeResourceService
   {
      /// <summary>
      /// Checks run in a fixed order: connection, then destination, then name. Only then is the
      /// destination resolved, the spec built and the server called. The returned pool is not
      /// fetched from the server; it only carries a Uid built from the connection id and the new
      /// object's id.
      /// </summary>
      public ResourcePoolInterop NewResourcePool(VIContainerInterop destination, string name,
                                                 int? numCpuShares, long? cpuReservationMhz,
                                                 bool? cpuExpandableReservation, long? cpuLimitMhz,
                                                 ViTypes.SharesLevel? cpuSharesLevel, int? numMemShares,
                                                 long? memReservationMB, bool? memExpandableReservation, long? memLimitMB,
                                                 ViTypes.SharesLevel? memSharesLevel)
      {
         // Because this runs first, a disconnected client fails here even when the arguments are
         // also invalid.
         _client.ConnectivityService.TryVerifyIsConnected();

         if (destination == null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_NewResourcePool_InvalidDestination", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // Only null and "" are rejected. A name made only of whitespace passes this check and
         // goes to the server.
         if (string.IsNullOrEmpty(name))
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_NewResourcePool_InvalidName", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // A host may sit inside a cluster. All cluster objects are queried with only their "host"
         // property, and the first cluster that lists this host becomes the new destination. If no
         // cluster lists it, the destination stays the host and the next block uses the host's own
         // root pool.
         if (destination is VMHostInterop)
         {
            // The dictionary maps each property name to retrieve to an API version. Only "host" is
            // requested, so each cluster's PropSet is searched for that one entry.
            var fakePropertyName = new Dictionary<string, ApiVersion>();
            fakePropertyName.Add("host", ApiVersion.All);

            var content = _client.QueryService.RetrieveContent("ClusterComputeResource", fakePropertyName, null);
            bool isDestinationFound = false;
            ManagedObjectReference newDestination = null;

            if (null != content)
            {
               foreach (var cluster in content)
               {
                  // The "host" value is cast to an array of object references. Each one is turned
                  // into a string id so that it can be compared with destination.Id.
                  var hosts = (ManagedObjectReference[])(Array.Find(cluster.PropSet, obj => (obj.Name == "host")).Val);

                  foreach (var host in hosts)
                  {
                     if (InteropHelper.ConvertToStringId(host) == destination.Id)
                     {
                        isDestinationFound = true;
                        newDestination = cluster.Obj;
                     }
                  }

                  // The outer loop stops at the first cluster that contains the host. The inner
                  // loop still finishes that cluster's host list before this check is reached.
                  if (isDestinationFound)
                  {
                     break;
                  }
               }
            }

            // As the items in the content may be huge we finish before going into this if.
            if (isDestinationFound)
            {
               using (ErrorCallbackScope.CreateTerminatingScope())
               {
                  // GetCluster is asked for exactly the one cluster id found above. Its first
                  // result replaces the host as the destination.
                  var cluster = _client.InventoryService.GetCluster(new[] { InteropHelper.ConvertToStringId(newDestination) }, null, null, true, null, null);
                  destination = cluster[0];
               }
            }
         }

         // Pools are not created directly on a host or cluster but under its root pool named
         // "Resources". Any other container, such as an existing pool or a vApp, is used as the
         // parent unchanged.
         if (destination is VMHostInterop || destination is ViInventory.Cluster)
         {
            using (ErrorCallbackScope.CreateTerminatingScope())
            {
               var containerList = new List<VIContainerInterop> { destination };
               // The lookup is by the name "Resources", restricted to the one container. Element 0
               // is taken as that container's root pool.
               var root = _client.InventoryService.GetResourcePool(null, (new[] { "Resources" }), containerList, false, null);

               destination = root[0];
            }
         }

         // Map Sdk20 shareslevel to vim shareslevel
         SharesLevel? cs = null;
         if (cpuSharesLevel != null)
         {
            // The library's shares level is mapped to the server's enum by name, ignoring case. A
            // value whose ToString is "High" becomes the server member spelled "high". A name with
            // no matching member makes Enum.Parse throw an ArgumentException.
            cs = (SharesLevel)Enum.Parse(typeof(SharesLevel), cpuSharesLevel.ToString(), true);
         }

         SharesLevel? ms = null;
         if (memSharesLevel != null)
         {
            ms = (SharesLevel)Enum.Parse(typeof(SharesLevel), memSharesLevel.ToString(), true);
         }

         // The spec starts from defaults and only non-null arguments are overlaid onto it. Any
         // argument rule broken in UpdateResourceConfigSpec throws here, before the server is
         // contacted.
         var _spec = GetDefaultResourceConfigSpec();
         var spec = UpdateResourceConfigSpec(_spec, numCpuShares, cpuReservationMhz,
                                   cpuExpandableReservation, cpuLimitMhz, cs,
                                   numMemShares, memReservationMB, memExpandableReservation, memLimitMB, ms);

         var mor = InteropHelper.ConvertToMoRef(destination.Id);

         // When the parent is a vApp, the reference's type is set to the resource pool type name.
         // This lets the ResourcePool proxy below address it.
         if (destination is ViInventory.VApp)
         {
            mor.Type = ResourcePoolImpl.ClassInfo.TypeName;
         }

         var client = new EvteTo.Vim.ResourcePool(_client.ConnectivityService.ViNetClient, mor);

         ManagedObjectReference result;
         try
         {
            // The name is passed through EncodeViName before it is sent. Any failure of the call
            // is converted by the error service into the library's error type and thrown in its
            // place.
            result = client.CreateResourcePool(MoServiceImpl.EncodeViName(name), spec);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_NewResourcePool_ViError", e);
         }

         // The created object's reference is turned into a string id and appended to the
         // connection id as a "ResourcePool" component, giving the new pool's Uid.
         ResourcePoolInterop resourcePool = new ResourcePoolImpl(
            Sdk.DistinguishedName.AppendRdn(_client.ConnectionId, "ResourcePool", InteropHelper.ConvertToStringId(result)));

         return resourcePool;
      }

      /// <summary>
      /// Removal is always waited for before this returns. isRequestedAsync is used only in the
      /// task info. The caller gets back a client-side task whose result is null.
      /// </summary>
      public TaskInterop RemoveResourcePool(ResourcePoolInterop resourcePool, bool isRequestedAsync)
      {
         // The provider labels the removal task with the REMOVE_RESOURCE_POOL name and the async
         // flag. Its lambda parameter is not used.
         CmdletTaskInfoProvider cmdletTaskInfoProvider = Sdk => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_RESOURCE_POOL, isRequestedAsync);
         var moService = _client.MoService;
         var taskInterop = moService.Remove(resourcePool, cmdletTaskInfoProvider);

         using (ErrorCallbackScope.CreateTerminatingScope())
         {
            // A failure of the removal task surfaces here while waiting, so this method throws
            // instead of returning a task.
            _client.TaskService.WaitForTask(taskInterop, Util10.ErrorReportingProgressCallback);
         }

         // This task is built from a delegate that returns null. It stands for the already
         // finished removal.
         return ClientSideTaskImpl.Run(null, null, (task, context) => null);
      }

      /// <summary>
      /// Arguments left null keep the pool's current server values, because the spec is read from
      /// the server first. A null or empty name leaves the name unchanged. The result is a new
      /// ResourcePoolImpl carrying the target's Uid.
      /// </summary>
      public ResourcePoolInterop UpdateResourcePool(ResourcePoolInterop target, string name,
              int? numCpuShares, long? cpuReservationMhz,
              bool? cpuExpandableReservation, long? cpuLimitMhz,
              ViTypes.SharesLevel? cpuSharesLevel, int? numMemShares,
              long? memReservationMB, bool? memExpandableReservation, long? memLimitMB,
              ViTypes.SharesLevel? memSharesLevel)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         if (target == null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourcePool_ResourcePoolNotSpecified", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         SharesLevel? cs = null;
         // The same case-insensitive mapping by name as in NewResourcePool is used here.
         if (cpuSharesLevel != null)
         {
            cs = (SharesLevel)Enum.Parse(typeof(SharesLevel), cpuSharesLevel.ToString(), true);
         }

         SharesLevel? ms = null;
         if (memSharesLevel != null)
         {
            ms = (SharesLevel)Enum.Parse(typeof(SharesLevel), memSharesLevel.ToString(), true);
         }

         var fakePropertyName = new Dictionary<string, ApiVersion>();
         fakePropertyName.Add("config", ApiVersion.All);

         // The "config" property is fetched for every resource pool in the inventory, and the
         // target is then picked out on the client. The work therefore grows with the number of
         // pools.
         var content = _client.QueryService.RetrieveContent("ResourcePool", fakePropertyName, null);

         ResourceConfigSpec spec = null;
         // Only the reference's Value is compared, not its type.
         var targetMoRef = InteropHelper.ConvertToMoRef(target.Id).Value;
         foreach (var poolContent in content)
         {
            if (poolContent.Obj.Value == targetMoRef)
            {
               // Index 0 is the "config" property, since it is the only property requested.
               spec = (ResourceConfigSpec)poolContent.PropSet[0].Val;
               break;
            }
         }

         // A target whose config was not found among the retrieved pools is reported as a
         // client-side invalid-argument error, and the server is never asked to update it.
         if (spec == null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourcePool_RetrieveConfigurationFailed", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // The overlay changes the spec object read from the server. Its checks run before
         // UpdateConfig, so breaking a rule leaves the server untouched.
         spec = UpdateResourceConfigSpec(spec, numCpuShares, cpuReservationMhz,
                                   cpuExpandableReservation, cpuLimitMhz, cs,
                                   numMemShares, memReservationMB, memExpandableReservation, memLimitMB, ms);

         var client = new EvteTo.Vim.ResourcePool(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(target.Id));

         Sdk.ErrorHandling.VimException.ViError viError;

         try
         {
            // Passing null as the name leaves the pool's current name in place.
            client.UpdateConfig(String.IsNullOrEmpty(name) ? null : name, spec);
         }
         catch (Exception e)
         {
            viError = _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_UpdateResourcePool_UpdateConfigurationFailed", e);
            // A converted SystemError is wrapped in a server wrapper exception that carries the
            // target's name. Every other converted error is thrown as it is.
            if (viError is SystemError)
            {
               throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateServerWrapperException(
                  "Client20_VmHostServiceImpl_UpdateResourcePool_UpdateConfigurationFailed", ErrorCategory.InvalidOperation, null, viError, typeof(ViError),
                  ResourceHelper.ResourceService, _client.ConnectionId, target.Name);
            }
            throw viError;
         }

         // UpdateConfig returns nothing, so the result reuses the target's Uid; the cached pools
         // are dropped so that it is read afresh.
         _client.MoCacheService.InvalidateCacheByType(typeof(ResourcePoolInterop));
         ResourcePoolInterop resourcePool = new ResourcePoolImpl(target.Uid);
         return resourcePool;
      }

      /// <summary>
      /// The spec passed in is changed in place and returned. Every check runs before any
      /// assignment, so a rejected call leaves the spec unchanged. Comparisons on nullable values
      /// are lifted: if either side is null the comparison is false, so an omitted value never
      /// trips a check. The spec must already have CpuAllocation, MemoryAllocation and their Shares
      /// set, since the assignments dereference them.
      /// </summary>
      internal static ResourceConfigSpec UpdateResourceConfigSpec(ResourceConfigSpec spec,
         int? numCpuShares, long? cpuReservationMhz,
         bool? cpuExpandableReservation, long? cpuLimitMhz,
         SharesLevel? cpuSharesLevel, int? numMemShares,
         long? memReservationMB, bool? memExpandableReservation,
         long? memLimitMB, SharesLevel? memSharesLevel)
      {
         // A reservation above a non-negative limit is rejected. With limit 1000 and reservation
         // 1500 this throws. With limit -1, or no limit given, a reservation of 1500 passes,
         // because only a limit of 0 or more is checked.
         if (cpuLimitMhz >= 0 && cpuLimitMhz != null && cpuReservationMhz > cpuLimitMhz && cpuReservationMhz != null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_CpuReservationMhzExceedLimit", "cpuReservationMhz");
         }
         // Same rule for memory. With limit 2048 and reservation 4096 this throws.
         if (memLimitMB >= 0 && memLimitMB != null && memReservationMB > memLimitMB && memReservationMB != null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_MemReservationMbExceedLimit", "memReservationMB");
         }
         // Negative reservations are rejected, while 0 is allowed.
         if (cpuReservationMhz < 0 && cpuReservationMhz != null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_CpuReservationMhzInvalidRange", "cpuReservationMhz");
         }
         if (memReservationMB < 0 && memReservationMB != null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_MemReservationMbInvalidRange", "memReservationMB");
         }

         // An explicit share count is only valid with the custom level. Level "high" with
         // numCpuShares 2000 throws.
         if (cpuSharesLevel != null && cpuSharesLevel != SharesLevel.custom
             && numCpuShares != null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_NumCpuSharesRequiresCustomSharesLevel", "cpuSharesLevel");
         }

         // The reverse also holds: level custom with no count throws, because the server would
         // have no count to use.
         if (cpuSharesLevel != null && cpuSharesLevel == SharesLevel.custom
             && numCpuShares == null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_CustomSharesLevelRequiresNumCpuShares", "cpuSharesLevel");
         }

         // The memory shares level and count follow the same pairing rule as CPU.
         if (memSharesLevel != null && memSharesLevel != SharesLevel.custom
             && numMemShares != null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_NumMemSharesRequiresCustomSharesLevel", "memSharesLevel");
         }

         if (memSharesLevel != null && memSharesLevel == SharesLevel.custom
             && numMemShares == null)
         {
            throw Util10.NewInvalidArgument("Client20_VmHostServiceImpl_UpdateResourceConfigSpec_CustomSharesLevelRequiresNumMemShares", "memSharesLevel");
         }

         // Set CPU Share level and Shares
         if (cpuSharesLevel != null)
         {
            // The level is always written when given. The count is written only for custom, and
            // the checks above guarantee a count is present in that case.
            spec.CpuAllocation.Shares.Level = cpuSharesLevel.GetValueOrDefault();
            if (cpuSharesLevel==SharesLevel.custom && numCpuShares != null)
            {
               spec.CpuAllocation.Shares.Shares = numCpuShares.GetValueOrDefault();
            }
         }
         else
         {
            // A count given without a level switches the level to custom. numCpuShares 4000 with
            // no level gives Shares 4000 and Level custom.
            if (numCpuShares != null)
            {
               spec.CpuAllocation.Shares.Shares = numCpuShares.GetValueOrDefault();
               spec.CpuAllocation.Shares.Level = SharesLevel.custom;
            }
         }

         // Set CPU Reservation
         if (cpuReservationMhz != null)
         {
            // A null value leaves the spec's existing reservation as it is. This is what keeps
            // server values on update.
            spec.CpuAllocation.Reservation = cpuReservationMhz;
         }

         // Set CPU Expandable Reservation
         if (cpuExpandableReservation != null)
         {
            spec.CpuAllocation.ExpandableReservation = cpuExpandableReservation;
         }

         // Set CPU Limit
         if (cpuLimitMhz != null)
         {
            spec.CpuAllocation.Limit = cpuLimitMhz;
         }

         // Set Memory Share level and Shares
         if (memSharesLevel != null)
         {
            // Memory shares follow the same level-then-count logic as CPU.
            spec.MemoryAllocation.Shares.Level = memSharesLevel.GetValueOrDefault();
            if (memSharesLevel == SharesLevel.custom && numMemShares != null)
            {
               spec.MemoryAllocation.Shares.Shares = numMemShares.GetValueOrDefault();
            }
         }
         else
         {
            // A memory count given without a level also forces the level to custom.
            if (numMemShares != null)
            {
               spec.MemoryAllocation.Shares.Shares = numMemShares.GetValueOrDefault();
               spec.MemoryAllocation.Shares.Level = SharesLevel.custom;
            }
         }

         // Set Memory Reservation
         if (memReservationMB != null)
         {
            // Memory reservation, expandable flag and limit below are each written only when
            // supplied.
            spec.MemoryAllocation.Reservation = memReservationMB;
         }

         // Set Memory Expandable Reservation
         if (memExpandableReservation != null)
         {
            spec.MemoryAllocation.ExpandableReservation = memExpandableReservation;
         }

         // Set Memory Limit
         if (memLimitMB != null)
         {
            spec.MemoryAllocation.Limit = memLimitMB;
         }

         // The same instance that was passed in is returned, now changed.
         return spec;
      }

      /// <summary>
      /// The checks, their order and every assignment are the same as in UpdateResourceConfigSpec.
      /// The only difference is the errors: they are built with CreateClientSideException under
      /// "40" resource keys and with no connection id.
      /// </summary>
      internal static ResourceConfigSpec UpdateResourceConfigSpec40(ResourceConfigSpec spec,
        int? numCpuShares, long? cpuReservationMhz,
        bool? cpuExpandableReservation, long? cpuLimitMhz,
        SharesLevel? cpuSharesLevel, int? numMemShares,
        long? memReservationMB, bool? memExpandableReservation,
        long? memLimitMB, SharesLevel? memSharesLevel)
      {
         // A reservation above a non-negative limit is rejected, exactly as in
         // UpdateResourceConfigSpec.
         if (cpuLimitMhz >= 0 && cpuLimitMhz != null && cpuReservationMhz > cpuLimitMhz && cpuReservationMhz != null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_CpuReservationMhzExceedLimit", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }
         if (memLimitMB >= 0 && memLimitMB != null && memReservationMB > memLimitMB && memReservationMB != null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_MemReservationMbExceedLimit", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }
         if (cpuReservationMhz < 0 && cpuReservationMhz != null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_CpuReservationMhzInvalidRange", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }
         if (memReservationMB < 0 && memReservationMB != null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_MemReservationMbInvalidRange", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }

         // The custom-level pairing rules for share counts match those in
         // UpdateResourceConfigSpec.
         if (cpuSharesLevel != null && cpuSharesLevel != SharesLevel.custom
             && numCpuShares != null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_NumCpuSharesRequiresCustomSharesLevel", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }

         if (cpuSharesLevel != null && cpuSharesLevel == SharesLevel.custom
             && numCpuShares == null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_CustomSharesLevelRequiresNumCpuShares", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }

         if (memSharesLevel != null && memSharesLevel != SharesLevel.custom
             && numMemShares != null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_NumMemSharesRequiresCustomSharesLevel", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }

         if (memSharesLevel != null && memSharesLevel == SharesLevel.custom
             && numMemShares == null)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_UpdateResourceConfigSpec40_CustomSharesLevelRequiresNumMemShares", ErrorCategory.InvalidArgument, null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }

         // Set CPU Share level and Shares
         if (cpuSharesLevel != null)
         {
            spec.CpuAllocation.Shares.Level = cpuSharesLevel.GetValueOrDefault();
            if (cpuSharesLevel == SharesLevel.custom && numCpuShares != null)
            {
               spec.CpuAllocation.Shares.Shares = numCpuShares.GetValueOrDefault();
            }
         }
         else
         {
            if (numCpuShares != null)
            {
               spec.CpuAllocation.Shares.Shares = numCpuShares.GetValueOrDefault();
               spec.CpuAllocation.Shares.Level = SharesLevel.custom;
            }
         }

         // Set CPU Reservation
         if (cpuReservationMhz != null)
         {
            spec.CpuAllocation.Reservation = cpuReservationMhz;
         }

         // Set CPU Expandable Reservation
         if (cpuExpandableReservation != null)
         {
            spec.CpuAllocation.ExpandableReservation = cpuExpandableReservation;
         }

         // Set CPU Limit
         if (cpuLimitMhz != null)
         {
            spec.CpuAllocation.Limit = cpuLimitMhz;
         }

         // Set Memory Share level and Shares
         if (memSharesLevel != null)
         {
            spec.MemoryAllocation.Shares.Level = memSharesLevel.GetValueOrDefault();
            if (memSharesLevel == SharesLevel.custom && numMemShares != null)
            {
               spec.MemoryAllocation.Shares.Shares = numMemShares.GetValueOrDefault();
            }
         }
         else
         {
            if (numMemShares != null)
            {
               spec.MemoryAllocation.Shares.Shares = numMemShares.GetValueOrDefault();
               spec.MemoryAllocation.Shares.Level = SharesLevel.custom;
            }
         }

         // Set Memory Reservation
         if (memReservationMB != null)
         {
            spec.MemoryAllocation.Reservation = memReservationMB;
         }

         // Set Memory Expandable Reservation
         if (memExpandableReservation != null)
         {
            spec.MemoryAllocation.ExpandableReservation = memExpandableReservation;
         }

         // Set Memory Limit
         if (memLimitMB != null)
         {
            spec.MemoryAllocation.Limit = memLimitMB;
         }

         // Returns the changed input spec.
         return spec;
      }
   }
}
