/*
 * Resolves cloud-side references to vSphere objects into live objects fetched from the servers
 * those references name. Each public method keeps only the references of one type, groups them by
 * server href with GetServerToRefMap, then hands the groups and a per-type retrieval delegate to
 * GetViObjects. GetViObjects gets a client for each server, turns that server's references into id
 * strings and yields whatever the delegate returns. Objects are yielded as they are produced, so
 * no retrieval from any server happens until the caller enumerates the result.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Interop
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   using EvteTo.VimAutomation.Cloud.Views;
   using EvteTo.VimAutomation.Cloud.Views.Util;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using DatastoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreInterop;
   using ResourcePoolInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.ResourcePoolInterop;
   using VirtualMachineInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop;
   using VIAutomation = EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation;

   internal class VIObjectInteropServiceImpl : BaseServiceImpl
   {
      /// <summary>
      /// Signature shared by every retrieval routine: given a client for one server and the ids of
      /// objects on that server, returns those objects.
      /// </summary>
      private delegate IEnumerable<T> ViObjectRetrival<T>(VIAutomation viClient, List<string> ids);

      /// <summary>
      /// Only the id array comes from the input; every other argument is fixed, and the same holds
      /// for the two delegates below.
      /// </summary>
      private static ViObjectRetrival<DatastoreInterop> GetDatastoreByIds = (client, ids) =>
            client.StorageService.GetDatastoreStream(null, null, ids.ToArray(), false);

      private static ViObjectRetrival<ResourcePoolInterop> GetResourcePoolByIds = (client, ids) => 
            client.InventoryService.GetResourcePoolStream(ids.ToArray(), null, null, false, null);

      private static ViObjectRetrival<VirtualMachineInterop> GetVirtualMachineByIds = (client, ids) => 
            client.InventoryService.GetVM(ids.ToArray(), null, null, null, false, null, null);

      /// <summary>
      /// A network id can map to several port groups or to none, so each id may yield zero or more
      /// results.
      /// </summary>
      private static IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase> GetVirtualPortGroupByIds(VIAutomation viClient, List<string> ids)
      {
         foreach (var id in ids)
         {
            var portGroups = viClient.VirtualNetworkService.GetVirtualPortgroupBaseByNetworkId(id);
            foreach (var portGroup in portGroups)
            {
               yield return portGroup;
            }
         }
      }

      /// <summary>
      /// Makes one service call per id and yields exactly one result per id, in the order of the id
      /// list.
      /// </summary>
      private static IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase> GetDvPortGroupByIds(VIAutomation viClient, List<string> ids)
      {
         foreach (var id in ids)
         {
            yield return (viClient.VirtualNetworkService.GetDistributedPortgroupById(id));
         }
      }

      private static IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitchBase> GetVirtualSwitchByIds(VIAutomation viClient, List<string> ids)
      {
         foreach (var id in ids)
         {
            yield return (viClient.VirtualNetworkService.GetDistributedSwitchById(id));
         }
      }

      public VIObjectInteropServiceImpl(CIClientImpl client) : base(client)
      {
      }

      #region Private Methods

      /// <summary>
      /// Works through one server group at a time. If getting a client for a server throws, the
      /// error is converted, passed to the error service, and that server's objects are skipped
      /// while the other servers are still processed.
      /// </summary>
      private IEnumerable<T> GetViObjects<T>(Dictionary<string, KeyValuePair<VimServer, List<VimObjectRef>>> mapServerObjects, ViObjectRetrival<T> retrieveObjects)
      {
         foreach (var kvPair in mapServerObjects)
         {
            var vimServer = kvPair.Value.Key;
            var ids = GetIds(kvPair.Value.Value);
            VIAutomation viClient;
            try
            {
               viClient = InteropUtil.GetViClient(vimServer);
            }
            catch (Exception e)
            {
               var error = ExceptionUtil.ConvertException(e, "CloudImpl_VIObjectInteropServiceImpl_GetDatastore_Error", Client.ConnectionId);
               CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
               continue;
            }
            // Retrieval is wrapped in ErrorHandledStream rather than placed in the try block
            // above, because C# does not allow a yield return inside a try that has a catch
            // clause.
            foreach (var viObject in new ErrorHandledStream<T>(retrieveObjects(viClient, ids)))
            {
               yield return viObject;
            }
         }
      }

      /// <summary>
      /// Keeps only the references whose type matches vimObjectType, ignoring case, and groups them
      /// by server href. GetView runs once for each distinct href. For example, two DATASTORE
      /// references on server A and one on server B give two entries, and A's list holds two
      /// references.
      /// </summary>
      private Dictionary<string, KeyValuePair<VimServer, List<VimObjectRef>>> GetServerToRefMap(IEnumerable<VimObjectRef> references, string vimObjectType)
      {
         var mapServerObjects = new Dictionary<string, KeyValuePair<VimServer, List<VimObjectRef>>>();
         foreach (var vimObjectRef in references.Where(vimObjectRef => vimObjectType.Equals(vimObjectRef.VimObjectType, StringComparison.OrdinalIgnoreCase)))
         {
            KeyValuePair<VimServer, List<VimObjectRef>> kvPair;
            if (!mapServerObjects.TryGetValue(vimObjectRef.VimServerRef.Href, out kvPair))
            {
               var vimServer = Client.ConnectivityService.ViewClient.GetView<VimServer>(vimObjectRef.VimServerRef.Href);
               kvPair = new KeyValuePair<VimServer, List<VimObjectRef>>(vimServer, new List<VimObjectRef>());
               mapServerObjects.Add(vimObjectRef.VimServerRef.Href, kvPair);
            }
            // KeyValuePair is a struct, but its Value is a reference to the list, so this Add
            // updates the list already stored in the dictionary.
            kvPair.Value.Add(vimObjectRef);
         }
         return mapServerObjects;
      }

      #endregion

      #region Services

      #region Storage

      /// <summary>
      /// The server map, including the view lookups, is built as soon as this method is called.
      /// Fetching the datastores waits until the result is enumerated.
      /// </summary>
      public IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore> GetDatastore(VimObjectRef[] references)
      {
         var mapServerObjects = GetServerToRefMap(references, "DATASTORE");

         return CommonUtil.UpcastStream<DatastoreInterop, EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore>(
            GetViObjects(mapServerObjects, GetDatastoreByIds));
      }

      #endregion

      #region inventory

      public IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool> GetResourcePool(VimObjectRef[] references)
      {
         var mapServerObjects = GetServerToRefMap(references, "RESOURCE_POOL");

         return CommonUtil.UpcastStream<ResourcePoolInterop, EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool>(
            GetViObjects(mapServerObjects, GetResourcePoolByIds));
      }

      public IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine> GetVirtualMachine(VimObjectRef[] references)
      {
         var mapServerObjects = GetServerToRefMap(references, "VIRTUAL_MACHINE");

         return CommonUtil.UpcastStream<VirtualMachineInterop, EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine>(
            GetViObjects(mapServerObjects, GetVirtualMachineByIds));
      }

      #endregion

      #region Network

      /// <summary>
      /// Because this is an iterator, both maps are built only during enumeration. The references
      /// are scanned twice: NETWORK port groups are yielded first, then DV_PORTGROUP ones.
      /// </summary>
      public IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase> GetVirtualPortGroup(IList<VimObjectRef> references)
      {
         var serverToRefMap = GetServerToRefMap(references, "NETWORK");
         
         foreach (var virtualPortGroupBase in GetVirtualPortGroupByNetwork(serverToRefMap))
         {
            yield return virtualPortGroupBase;
         }

         serverToRefMap = GetServerToRefMap(references, "DV_PORTGROUP");

         foreach (var virtualPortGroupBase in GetDistributedPortgroup(serverToRefMap))
         {
            yield return virtualPortGroupBase;
         }
      }

      private IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase> GetVirtualPortGroupByNetwork(Dictionary<string, KeyValuePair<VimServer, List<VimObjectRef>>> serverToRefMap)
      {
            return GetViObjects<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase>(
                serverToRefMap, GetVirtualPortGroupByIds);
      }

      private IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase> GetDistributedPortgroup(Dictionary<string, KeyValuePair<VimServer, List<VimObjectRef>>> serverToRefMap)
      {
            return GetViObjects<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualPortGroupBase>(
                serverToRefMap, GetDvPortGroupByIds);
      }

      /// <summary>
      /// Unlike the other public methods, no upcast is needed here, because the retrieval delegate
      /// already yields VirtualSwitchBase.
      /// </summary>
      public IEnumerable<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitchBase> GetVirtualSwitch(VimObjectRef[] references)
      {
         var mapServerObjects = GetServerToRefMap(references, "DV_SWITCH");

         return GetViObjects<EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitchBase>(mapServerObjects, GetVirtualSwitchByIds);
      }

      #endregion

      #region Helpers

      private static string GetId(VimObjectRef vimObjectRef)
      {
         // The id is the mapped type name, a hyphen, then the MoRef: a mapped type X with MoRef Y
         // gives "X-Y". The dictionary indexer throws if the reference's type has no entry.
         return string.Format("{0}-{1}", InteropUtil.CloudRefTypeToVimType[vimObjectRef.VimObjectType], vimObjectRef.MoRef);
      }

      /// <summary>
      /// Preserves the order of the input references, so each id sits at the same position as its
      /// reference.
      /// </summary>
      private static List<string> GetIds(IEnumerable<VimObjectRef> vimObjectRefs)
      {
         var ids = new List<string>();
         foreach (var vimObjectRef in vimObjectRefs)
         {
            ids.Add(GetId(vimObjectRef));
         }
         return ids;
      }

      #endregion

      #endregion
   }
}
