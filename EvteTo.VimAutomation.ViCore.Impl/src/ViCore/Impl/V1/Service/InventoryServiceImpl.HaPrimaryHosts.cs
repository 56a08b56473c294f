/*
 * Filters datastore users down to those that use any of the given datastores or any datastore
 * inside the given datastore clusters. It also streams the HA primary hosts of clusters, either
 * every HA-enabled cluster found on the server or a given list, reporting and skipping clusters
 * without HA. For each cluster the helper picks primary hosts by FDM host state when the API is
 * 5.0 or later. On older APIs it instead matches each host's network host name against the
 * cluster's AAM primary host list. All methods are iterators, so no server call runs until the
 * caller starts enumerating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class InventoryServiceImpl : InventoryService
   {

      #region InventoryService interface methods

      /// <summary>
      /// Gets the datastore users of one or more datastores.
      /// </summary>
      /// <param name="objectList">objects for which datastore users need to be retrieved</param>
      /// <param name="storageResourcesList">datastores and datastore clusters to match against</param>
      /// <returns>the datastore users that use at least one of the given datastores</returns>
      IEnumerable<DatastoreUser> InventoryService.GetDatastoreUsersInternal(IEnumerable<DatastoreUser> objectList, IList<StorageResourceInterop> storageResourcesList)
      {
         // Datastore clusters and plain datastores both feed this one id list, so a user matches
         // through either kind of resource.
         List<string> resourceIdList = new List<string>();

         foreach(var resource in storageResourcesList)
         {
            // A datastore cluster is expanded to the ids of its child datastores. If reading
            // childEntity fails, the error is reported and that cluster adds no ids, but the loop
            // goes on; resources of any other type add nothing.
            if (resource is DatastoreClusterInterop)
            {
               ManagedObjectReference[] childDatastoreRefs = null;
               try
               {
                  childDatastoreRefs = _client.MoService.GetMoSingleProperty(resource.Id, "childEntity") as ManagedObjectReference[];
               }
               catch (VimException vimException)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }

               // Still null when the lookup threw or the property was not an array of references.
               if (childDatastoreRefs != null)
               {
                  foreach (var childDatastoreRef in childDatastoreRefs)
                  {
                     resourceIdList.Add(InteropHelper.ConvertToStringId(childDatastoreRef));
                  }
               }
            }
            else if(resource is DatastoreInterop)
            {
               resourceIdList.Add(resource.Id);
            }
         }

         foreach (var datastoreUser in objectList)
         {
            // For example, a user on datastores [a, b] checked against ids [b] is yielded once,
            // when b is reached. The break stops a user on several matching datastores from being
            // yielded more than once.
            foreach (var dataStore in datastoreUser.DatastoreIdList)
            {
               if (resourceIdList.Contains(dataStore))
               {
                  yield return datastoreUser;
                  break;
               }
            }
         }         
      }

      /// <summary>
      /// Gets the hosts that serve as primary hosts to HA enabled clusters.
      /// </summary>
      /// <param name="clusters">the clusters of the hosts.</param>
      /// <returns>the primary hosts.</returns>
      IEnumerable<VMHost> InventoryService.GetHAPrimaryVMHostInternal(ClusterInterop[] clusters)
      {
         // Null means search the whole server; an empty array yields nothing.
         if (clusters == null)
         {
            // No clusters passed in. Retrieve all clusters from the container and iterate
            // them.
            NameValueCollection filterProps = new NameValueCollection();
            // The server-side filter keeps only clusters with HA (dasConfig) enabled. Only "name"
            // is fetched because just the MoRef is used afterwards.
            filterProps.Add("configuration.dasConfig.enabled", "true");

            // Get ClusterComputeResources.
            IList<Vim.EntityViewBase> entities =
               _client.MoService.GetViNetEntityView(typeof(ClusterComputeResource).Name,
                                                    null, filterProps,
                                                    new string[] { "name" });
            // No matching clusters gives an empty sequence.
            if (entities == null)
            {
               yield break;
            }

            foreach (EntityViewBase entity in entities)
            {
               string clusterUid = _client.MoService.GetUid(entity.MoRef);
               // The cluster object is built from its uid alone; the helper reads only its Id.
               ClusterImpl cluster = new ClusterImpl(clusterUid);

               // Hosts are forwarded one by one, so results for one cluster reach the caller
               // before the next cluster is queried.
               IEnumerator<VMHost> enumerator = GetHAPrimaryVMHostStream(cluster).GetEnumerator();
               while (enumerator.MoveNext())
               {
                  yield return enumerator.Current;
               }
            }
         }
         else
         {
            foreach (ClusterInterop _cluster in clusters)
            {
               // Re-read by id so HAEnabled reflects the server's current state rather than the
               // object passed in.
               ClusterInterop cluster = _client.MoService.GetMoById<ClusterInterop>(_cluster.Id);
               // A cluster without HA is reported as an InvalidArgument error naming the cluster,
               // then skipped; the remaining clusters are still processed.
               if(!cluster.HAEnabled)
               {
                  // Process the error and continue.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException(
                      "Client20_InventoryServiceImpl_GetHAPrimaryVMHost_HAClusterRequired",
                      EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                      null, null, typeof(VimException), ResourceHelper.ResourceService, null,
                      cluster.Name)); 

                  continue;
               }

               IEnumerator<VMHost> enumerator = GetHAPrimaryVMHostStream(cluster).GetEnumerator();
               while (enumerator.MoveNext())
               {
                  yield return enumerator.Current;
               }
            }
         }

         yield break;
      }

      #endregion

      #region Private helper methods

      /// <summary>
      /// Yields the primary hosts of one cluster, choosing the lookup method by the connected
      /// server's API version.
      /// </summary>
      private IEnumerable<VMHost> GetHAPrimaryVMHostStream(ClusterInterop cluster)
      {
         EvteTo.Vim.VimClient viClient = _client.ConnectivityService.ViNetClient;
         ClusterComputeResource clusterView = new ClusterComputeResource(viClient, InteropHelper.ConvertToMoRef(cluster.Id));

         if(_client.ConnectivityService.IsApiVersionSupported(5, 0))
         {
            // Query all hosts for their runtime.dasHostState.state.
            // All hosts with a primary state are primary hosts.

            // Filter.
            NameValueCollection filterProps = new NameValueCollection();
            // The primary state name is wrapped in ^ and $, so the whole state value must match
            // rather than just contain it.
            filterProps.Add("runtime.dasHostState.state",
              "^" + ClusterDasFdmAvailabilityState.primary + "$");

            // The search is rooted at the cluster's MoRef, so only hosts in this cluster are
            // considered.
            IList<Vim.EntityViewBase> entities =
               viClient.FindEntityViews(typeof(HostSystem), clusterView.MoRef,
                                        filterProps,
                                        new string[] { "runtime.dasHostState.state" });
            if (entities == null)
            {
               yield break;
            }

            foreach (EntityViewBase entity in entities)
            {
               string hostUid = _client.MoService.GetUid(entity.MoRef);
               VMHostInterop vmHost = new VMHostImpl(hostUid);

               yield return vmHost;
            }
         }
         else
         {
            // Before 5.0 the cluster's advanced runtime info carries AAM host info whose
            // PrimaryHosts lists host names, not references.
            ClusterDasAamHostInfo dasAamInfo =
               (ClusterDasAamHostInfo)clusterView.RetrieveDasAdvancedRuntimeInfo()
                                                 .DasHostInfo;

            // Missing info or a missing list yields no hosts.
            if (dasAamInfo == null || dasAamInfo.PrimaryHosts == null)
            {
               yield break;
            }

            List<string> primaryHostList = new List<string>(dasAamInfo.PrimaryHosts);

            // All hosts of the cluster are fetched and then matched by name, which costs one
            // network lookup per host.
            IEnumerable<VMHostInterop> hosts = GetVMHostStream(null, null,
               new VIContainerInterop[] { cluster }, true, (IList<StorageResourceInterop>)null, null, null, null);

            foreach (VMHostInterop objVmHost in hosts)
            {
               VMHostNetworkInfoInterop viVmHostNetwork =
                  _client.VirtualNetworkService.GetVmHostNetwork(objVmHost);

               // Matching is an exact, case-sensitive string comparison against the host name from
               // the host's network info.
               if (primaryHostList.Contains(viVmHostNetwork.HostName))
               {
                  yield return objVmHost;
               }
            }
         }

         yield break;
      }

      /// <summary>
      /// Keeps hosts whose State equals any entry in hostStateList. A null list or null source
      /// yields nothing, and so does an empty list; the break keeps a host from being yielded
      /// twice.
      /// </summary>
      private static IEnumerable<VMHostInterop> FilterVMHostsByState(IEnumerable<VMHostInterop> source, IList<VMHostState> hostStateList)
      {
         if (hostStateList == null || source == null)
         {
            yield break;
         }

         foreach (VMHostInterop vmHost in source)
         {
            foreach (VMHostState hostState in hostStateList)
            {
               if (vmHost.State == hostState)
               {
                  yield return vmHost;
                  break;
               }
            }
         }
      }
      #endregion
   }
}
