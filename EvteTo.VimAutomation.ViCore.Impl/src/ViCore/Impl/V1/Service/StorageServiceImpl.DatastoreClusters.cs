/*
 * Lists datastores and datastore clusters (storage pods), and creates, changes and removes
 * clusters. For datastores, a map of root ids to type names goes to
 * CreateDatastorePropertyFilterSpec, the property collector runs that filter, and the returned
 * contents are turned into interops. Contents that are not datastores, or whose ids are already in
 * the caller's uniqueDatastoreList, are skipped, and that dictionary is shared across calls.
 * Cluster lookups all end in GetDatastoreClusterStream(ids, names), which reads each id and
 * applies wildcard name matching. The listing methods are iterators, so no query runs until the
 * caller enumerates them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using Vim25Api = EvteTo.Vim;
using VI = EvteTo.VimAutomation.ViCore.Types.V1;
using SdkTypes = EvteTo.VimAutomation.Sdk.Types.V1;
using Sdk = EvteTo.VimAutomation.Sdk;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class StorageServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.StorageService
    {
        #region Other public members
        #region ListProvider
        #region Datastore

        /// <summary>
        /// Streams datastores reached from the roots, adding each one it yields to
        /// uniqueDatastoreList. When a hint path exists for the datastore type, datastores are held
        /// back and built together with their extension data after the stream ends; otherwise each
        /// is built and yielded at once with no extension data.
        /// </summary>
        public IEnumerable<DatastoreInterop> GetDatastore(
    System.Collections.Generic.Dictionary<string, string> rootIdTypeList,
    System.Collections.Generic.Dictionary<string, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop> datacenterList,
    System.Collections.Generic.Dictionary<string, DatastoreInterop> uniqueDatastoreList
    )
        {
            // Stays null when rootIdTypeList is null or empty, so nothing is queried and the
            // iterator yields nothing.
            EvteTo.Vim.PropertyFilterSpec filter = null;

            // Create the filter
            if (rootIdTypeList != null && rootIdTypeList.Count > 0)
            {
                filter = CreateDatastorePropertyFilterSpec(rootIdTypeList);
            }

            IEnumerable<EvteTo.Vim.ObjectContent> objectContents = null;

            if (filter != null)
            {
                // Get the object contents
                objectContents = _client.QueryService.RetrievePropertiesStream(new EvteTo.Vim.PropertyFilterSpec[] { filter });
            }


            if (objectContents != null)
            {
                Dictionary<string, EvteTo.Vim.ManagedObjectReference> addedPaths = new Dictionary<string, EvteTo.Vim.ManagedObjectReference>();

                // Computed once, so every datastore in one call takes the same route: deferred
                // with extension data, or built immediately.
                bool canComputeDatastorePaths = CustomizationMetadataHelper.GetHintPathForType(DatastoreImpl.ClassInfo.Type) != null;

                // Convert them to DatastoreInterops
                List<EvteTo.Vim.ObjectContent> realDatastoreMoRefs = new List<EvteTo.Vim.ObjectContent>();
                foreach (EvteTo.Vim.ObjectContent objectContent in objectContents)
                {
                    // The string id is the key used for uniqueDatastoreList and for the
                    // extension-data lookup below.
                    String idTemp = InteropHelper.ConvertToStringId(objectContent.Obj);

                    // ignore hosts, vms and templates
                    if (objectContent.Obj.Type != DatastoreImpl.ClassInfo.TypeName || uniqueDatastoreList.ContainsKey(idTemp))
                    {
                        // Skips contents of other types and ids already in the dictionary, so a
                        // datastore added by an earlier call that shares the dictionary is not
                        // yielded again.
                        continue;
                    }

                    // Create these paths - if that provider could support it.
                    if (canComputeDatastorePaths) {
                        // Deferred until the stream is read to the end, so the extension data for
                        // all of them can be fetched in one request.
                        realDatastoreMoRefs.Add(objectContent);
                        continue;
                    }

                    // No need for data store paths
                    DatastoreInterop datastore = CreateDatastoreFromContent(
                        objectContent,
                        datacenterList,
                        null);

                    // Recording the id here means later calls that share the dictionary skip this
                    // datastore. Dictionary.Add throws on a key that is already present.
                    uniqueDatastoreList.Add(datastore.Id, datastore);

                    // The caller gets this datastore before the rest of the stream is read.
                    yield return datastore;

                    // Process the collected data stores once a chunk is full
                    if (realDatastoreMoRefs.Count > _client.QueryService.ObjectOutputChunkSize) {
                        Dictionary<string, object> chunkPaths =
                               ExtensionDataHelper.GetExtensionDataByObjectContent(_client, realDatastoreMoRefs.ToArray());

                        foreach (EvteTo.Vim.ObjectContent chunkContent in realDatastoreMoRefs)
                        {
                            EvteTo.Vim.Datastore chunkPath = (EvteTo.Vim.Datastore) chunkPaths[InteropHelper.ConvertToStringId(chunkContent.Obj)];

                            DatastoreInterop chunkDatastore = CreateDatastoreFromContent(
                                chunkContent,
                                datacenterList,
                                chunkPath);

                            uniqueDatastoreList.Add(chunkDatastore.Id, chunkDatastore);

                            yield return chunkDatastore;
                        }

                        realDatastoreMoRefs.Clear();
                    }
                }

                // Get the data store paths
                if (realDatastoreMoRefs.Count > 0) {
                    // One request fetches extension data for every deferred content, keyed by
                    // string id. Each entry is cast to a Datastore and handed to
                    // CreateDatastoreFromContent.
                    Dictionary<string, object> datastorePaths = 
                           ExtensionDataHelper.GetExtensionDataByObjectContent(_client, realDatastoreMoRefs.ToArray());

                    foreach (EvteTo.Vim.ObjectContent objectContent in realDatastoreMoRefs)
                    {
                        // Get the computed path
                        EvteTo.Vim.Datastore computedPath = (EvteTo.Vim.Datastore) datastorePaths[InteropHelper.ConvertToStringId(objectContent.Obj)];

                        DatastoreInterop datastore = CreateDatastoreFromContent(
                            objectContent,
                            datacenterList,
                            computedPath);

                        uniqueDatastoreList.Add(datastore.Id, datastore);

                        yield return datastore;
                    }
                }
            }
        }

        /// <summary>
        /// Same selection as GetDatastore, but the query returns every content in one array.
        /// Extension data for all of them is fetched in a single call before any datastore is
        /// built, so every datastore gets its extension data.
        /// </summary>
        public IEnumerable<DatastoreInterop> GetDatastoreBatch(
    System.Collections.Generic.Dictionary<string, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop> datacenterList,
    System.Collections.Generic.Dictionary<string, string> rootIdTypeList,
    System.Collections.Generic.Dictionary<string, DatastoreInterop> uniqueDatastoreList
    )
        {
            EvteTo.Vim.PropertyFilterSpec filter = null;

            // Create the filter
            if (rootIdTypeList != null && rootIdTypeList.Count > 0)
            {
                filter = CreateDatastorePropertyFilterSpec(rootIdTypeList);
            }

            EvteTo.Vim.ObjectContent[] objectContents = null;

            if (filter != null)
            {
                // Get the object contents
                objectContents = _client.QueryService.RetrieveProperties(new EvteTo.Vim.PropertyFilterSpec[] { filter });
            }

            if (objectContents != null)
            {
                // Covers every returned content, including those the loop skips.
                Dictionary<string, object> dataStorePaths =
                            ExtensionDataHelper.GetExtensionDataByObjectContent(_client, objectContents);

                foreach (EvteTo.Vim.ObjectContent objectContent in objectContents)
                {
                    String idTemp = InteropHelper.ConvertToStringId(objectContent.Obj);
                    if (objectContent.Obj.Type != DatastoreImpl.ClassInfo.TypeName || uniqueDatastoreList.ContainsKey(idTemp))
                    {
                        continue;
                    }
                    VIObjectInterop dc;
                    // Here datacenterList is keyed by the datastore's id. The entry found supplies
                    // the datacenter id passed to CreateDatastore.
                    datacenterList.TryGetValue(idTemp, out dc);
                    DatastoreInterop datastore = StorageServiceImpl.CreateDatastore(
                        objectContent.Obj,
                        dc.Id,
                        objectContent.PropSet,
                        _client,
                        (EvteTo.Vim.Datastore)dataStorePaths[InteropHelper.ConvertToStringId(objectContent.Obj)]);
                    // Keyed by the managed object id string, the same key the skip check tests.
                    uniqueDatastoreList.Add(idTemp, datastore);

                    yield return datastore;
                }
            }
        }

        /// <summary>
        /// Yields first the clusters named by idFilter, then the clusters tied to the given
        /// containers, VMs and templates, both filtered by name. Nothing removes duplicates between
        /// the two parts, so a cluster found by both can be yielded twice.
        /// </summary>
        public IEnumerable<EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreClusterInterop> GetDatastoreClusterStream(
    string[] idFilter,
    string[] nameFilter,
    VI.Inventory.VIContainer[] containerFilter,
    VI.Inventory.VirtualMachine[] vmFilter,
    VI.Inventory.Template[] templateFilter)
        {
            // An empty or null idFilter skips this part.
            if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(idFilter))
            {
                foreach (EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreClusterInterop dsClusterId in
                    GetDatastoreClusterStream(idFilter, nameFilter))
                {
                    yield return dsClusterId;
                }
            }

            // When only ids were given, going on would send an empty object list to
            // GetDatastoreClusterIds. The early exit keeps that lookup from returning more than
            // the ids asked for.
            if (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(containerFilter) &&
                EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(vmFilter) &&
                EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(templateFilter) &&
                !EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(idFilter))
            {
                // Only the id filter was given and it has already been processed
                yield break;
            }

            // Containers, VMs and templates all go into one list of objects that
            // GetDatastoreClusterIds resolves to cluster ids. Each item must be castable to
            // VIObjectInterop, or the cast throws.
            List<VIObjectInterop> idList = new List<VIObjectInterop>();
            // Add the containers in the list
            if (containerFilter != null)
            {
                foreach (VI.Inventory.VIContainer vic in containerFilter)
                {
                    idList.Add((VIObjectInterop)vic);
                }
            }

            // VM and template filters are added whether or not containers are given.
            if (vmFilter != null)
            {
                foreach (VI.Inventory.VirtualMachine vm in vmFilter)
                {
                    idList.Add((VIObjectInterop)vm);
                }
            }

            if (templateFilter != null)
            {
                foreach (VI.Inventory.Template t in templateFilter)
                {
                    idList.Add((VIObjectInterop)t);
                }
            }

            // The clusters related to the filter objects are looked up by their ids.
            foreach (EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreClusterInterop dsClusterId in
                GetDatastoreClusterStream(new List<string>(GetDatastoreClusterIds(nameFilter, idList.ToArray())).ToArray(), nameFilter))
            {
                yield return dsClusterId;
            }
        }
        #endregion
        #endregion

        #region QueryServiceProvider

        /// <summary>
        /// The clusters related to the given objects (all clusters when there are none), filtered by name.
        /// </summary>
        public IEnumerable<EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreClusterInterop> GetDatastoreClusterStream(
            VIObjectInterop[] containerList,
            string[] nameFilter)
        {
            // Copies the ids into an array before any cluster is read. This returns the inner
            // iterator directly, so no work is done until it is enumerated.
            return GetDatastoreClusterStream(new List<string>(GetDatastoreClusterIds(nameFilter, containerList)).ToArray(), nameFilter);
        }

        public IEnumerable<EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreClusterInterop> GetDatastoreClusterStream(
            string[] idList,
            string[] nameFilter)
        {
            // Because this method is an iterator, the API version check runs on the first
            // MoveNext, not when the method is called.
            _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);

            // A null idList yields nothing. An empty one also yields nothing, because the loop has
            // no ids to read.
            if (idList != null)
            {
                // When nameFilter is null or empty, the matcher list is empty, and the check below
                // then lets every cluster through.
                List<System.Management.Automation.WildcardPattern> matchers = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(nameFilter);

                foreach (String id in idList)
                {
                    DatastoreClusterInterop dc = null;
                    try
                    {
                        // Reads each id on its own, so one bad id does not stop the ids after it.
                        dc = _client.MoService.GetMoById<DatastoreClusterInterop>(id);
                    }
                    catch (VI.ErrorHandling.ManagedObjectNotFound moNotFound)
                    {
                        // Unknown ids and badly formed ids go to the error service. If that call
                        // returns, dc stays null and the id is skipped.
                        Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(moNotFound);
                    }
                    catch (VI.ErrorHandling.InvalidIdFormatException idFormatException)
                    {
                        Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(idFormatException);
                    }
                    // Example: with nameFilter {"Gold*"}, a cluster named "Gold01" is yielded and
                    // one named "Silver" is not.
                    if (dc != null &&
                        (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(matchers) || EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(matchers, dc.Name)))
                    {
                        yield return dc;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a filter that reaches the datastores of each root (id to type name): a folder
        /// through its children, a datastore cluster through its members, any other root through
        /// its "datastore" property.
        /// </summary>
        internal Vim25Api.PropertyFilterSpec CreateDatastorePropertyFilterSpec(Dictionary<string, string> rootIdTypeList)
        {
            // Each root gets its own ObjectSpec, so roots of different types can be mixed in one
            // filter.
            var objectSet = new List<Vim25Api.ObjectSpec>();
            foreach (var root in rootIdTypeList)
            {
                // Finds nested folders by listing itself in its own SelectSet by name. This lets
                // the traversal go down any depth of folders, and through datacenters, to their
                // datastores.
                var folderToChild = new Vim25Api.TraversalSpec { Name = "folderToChild", Type = "Folder", Path = "childEntity" };
                var datacenterToDatastore = new Vim25Api.TraversalSpec { Name = "datacenterToDatastore", Type = "Datacenter", Path = "datastore" };
                folderToChild.SelectSet = new Vim25Api.SelectionSpec[]
                {
                    new Vim25Api.SelectionSpec { Name = "folderToChild" }, new Vim25Api.SelectionSpec { Name = "datacenterToDatastore" }
                };
                // Used for roots that are not folders. Example: a root typed "StoragePod" follows
                // childEntity to its member datastores, while "Datacenter" or "HostSystem" follows
                // its datastore property. The Type must be the real managed type of that root, or
                // the traversal does not apply.
                var rootToDatastore = new Vim25Api.TraversalSpec
                {
                    Name = "rootToDatastore", Type = root.Value, Path = root.Value == "StoragePod" ? "childEntity" : "datastore"
                };

                // Skip is false, so the root itself is reported too. Because the PropSet names
                // only the datastore type, a root that is a datastore appears in the results and
                // other roots return no properties.
                objectSet.Add(new Vim25Api.ObjectSpec
                {
                    Obj = InteropHelper.ConvertToMoRef(root.Key),
                    Skip = false,
                    SelectSet = root.Value == "Folder"
                        ? new Vim25Api.SelectionSpec[] { folderToChild, datacenterToDatastore }
                        : new Vim25Api.SelectionSpec[] { rootToDatastore }
                });
            }

            // Requests only the property paths the connected API version supports, not all
            // properties.
            return new Vim25Api.PropertyFilterSpec
            {
                ObjectSet = objectSet.ToArray(),
                // The property paths DatastoreImpl.Create reads.
                PropSet = new[] { new Vim25Api.PropertySpec { Type = DatastoreImpl.ClassInfo.TypeName, All = false,
                    PathSet = DatastoreImpl.ClassInfo.GetPropertiesByApiVersion(_client.ConnectivityService.ApiVersionSupported) } }
            };
        }

        /// <summary>
        /// Creates a datastore cluster in the folder given, or in the datastore folder of the
        /// datacenter given.
        /// </summary>
        public DatastoreClusterInterop NewDatastoreCluster(string name, VI.Inventory.VIContainer location)
        {
            // Storage pods need API 5.0 or later, so the version is checked before anything is
            // sent to the server.
            _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);

            string locationId = ((VIObjectInterop)location).Id;
            // A datacenter is swapped for its datastoreFolder, which costs one extra property
            // read. Any other container's id is used directly as the folder, so it must refer to a
            // folder.
            Vim25Api.ManagedObjectReference folderRef = location is EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.DatacenterInterop
                ? (Vim25Api.ManagedObjectReference)_client.MoService.GetMoSingleProperty(locationId, "datastoreFolder")
                : InteropHelper.ConvertToMoRef(locationId);

            Vim25Api.ManagedObjectReference podRef;
            try
            {
                // The name is encoded before it is sent, in the same way Rename does it in
                // SetDatastoreCluster.
                podRef = new Vim25Api.Folder(_client.ConnectivityService.ViNetClient, folderRef).CreateStoragePod(MoServiceImpl.EncodeViName(name));
            }
            catch (Exception e)
            {
                // Any server failure is rethrown as the converted error tied to this operation's
                // resource key.
                throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_NewDatastoreCluster_ViError", e);
            }

            // Reads the new pod back through the object service, so the caller gets the full
            // interop and not just a reference.
            return _client.MoService.GetMoByMoRef<DatastoreClusterInterop>(podRef);
        }

        /// <summary>
        /// Renames the cluster and changes its storage DRS settings; a null argument keeps its
        /// setting. The cluster is returned read anew.
        /// </summary>
        public DatastoreClusterInterop SetDatastoreCluster(DatastoreClusterInterop datastoreCluster, string name,
            int? ioLatencyThresholdMillisecond, bool? ioLoadBalanceEnabled, VI.Cluster.DrsAutomationLevel? sdrsAutomationLevel,
            int? spaceUtilizationThresholdPercent)
        {
            // Only the cluster's id is used, so a stale interop still reaches the right pod.
            Vim25Api.ManagedObjectReference podRef = InteropHelper.ConvertToMoRef(datastoreCluster.Id);
            try
            {
                // The rename happens first, and inside the same try. If the storage DRS change
                // below fails, the new name has already been applied.
                if (name != null)
                {
                    new Vim25Api.StoragePod(_client.ConnectivityService.ViNetClient, podRef).Rename(MoServiceImpl.EncodeViName(name));
                }

                // When every setting is null, no storage DRS call is made. With a null name too,
                // the method only re-reads the cluster.
                if (ioLatencyThresholdMillisecond.HasValue || ioLoadBalanceEnabled.HasValue || sdrsAutomationLevel.HasValue ||
                    spaceUtilizationThresholdPercent.HasValue)
                {
                    // A null IoLoadBalanceEnabled is copied as is, which leaves that field unset
                    // in the spec.
                    var podConfigSpec = new Vim25Api.StorageDrsPodConfigSpec { IoLoadBalanceEnabled = ioLoadBalanceEnabled };
                    if (sdrsAutomationLevel.HasValue)
                    {
                        // Disabled turns storage DRS off; the other levels turn it on with their behavior.
                        podConfigSpec.Enabled = sdrsAutomationLevel.Value != VI.Cluster.DrsAutomationLevel.Disabled;
                        // Disabled leaves DefaultVmBehavior unset. Example: FullyAutomated gives
                        // Enabled true and "automated", Manual gives Enabled true and "manual".
                        if (podConfigSpec.Enabled.Value)
                        {
                            podConfigSpec.DefaultVmBehavior = sdrsAutomationLevel.Value == VI.Cluster.DrsAutomationLevel.FullyAutomated
                                ? "automated"
                                : "manual";
                        }
                    }
                    if (ioLatencyThresholdMillisecond.HasValue)
                    {
                        // Each threshold sub-config is created only when its value is given, so
                        // the other threshold is left out of the spec.
                        podConfigSpec.IoLoadBalanceConfig = new Vim25Api.StorageDrsIoLoadBalanceConfig { IoLatencyThreshold = ioLatencyThresholdMillisecond };
                    }
                    if (spaceUtilizationThresholdPercent.HasValue)
                    {
                        podConfigSpec.SpaceLoadBalanceConfig = new Vim25Api.StorageDrsSpaceLoadBalanceConfig { SpaceUtilizationThreshold = spaceUtilizationThresholdPercent };
                    }

                    // Only the pod part of the storage DRS spec is filled in.
                    TryGetStorageResourceManager().ConfigureStorageDrsForPod(podRef, new Vim25Api.StorageDrsConfigSpec { PodConfigSpec = podConfigSpec }, true);
                }
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetDatastoreCluster_ViError", e);
            }

            // The cached cluster holds the old values.
            _client.MoCacheService.InvalidateCacheByType(typeof(DatastoreClusterInterop));
            // Re-read only after the cache is cleared, so the returned object shows the new name
            // and settings.
            return _client.MoService.GetMoById<DatastoreClusterInterop>(datastoreCluster.Id);
        }

        /// <summary>
        /// Removes the datastore cluster and waits for the server task; a failed task throws.
        /// </summary>
        public void RemoveDatastoreCluster(DatastoreClusterInterop datastoreCluster)
        {
            // Starts server-side removal and returns a task without waiting for it.
            var task = _client.MoService.RemoveViObject(datastoreCluster, false);
            // The terminating scope covers only the wait, so errors reported by the progress
            // callback end the operation here.
            using (Sdk.Util10.ErrorHandling.ErrorCallbackScope.CreateTerminatingScope())
            {
                _client.TaskService.WaitForTask(task, ExceptionHelper.ErrorReportingProgressCallback);
            }
        }

        /// <summary>
        /// The storage DRS automation level of a pod configuration: Disabled when storage DRS is off,
        /// otherwise FullyAutomated for the "automated" behavior and Manual for any other.
        /// </summary>
        internal static VI.Cluster.DrsAutomationLevel GetSdrsAutomationLevel(Vim25Api.StorageDrsPodConfigInfo config)
        {
            // The reverse of the mapping in SetDatastoreCluster. Any level other than
            // FullyAutomated and Disabled is written as "manual" and so reads back as Manual.
            if (!config.Enabled)
            {
                return VI.Cluster.DrsAutomationLevel.Disabled;
            }
            // Compares exactly, so a behavior string that differs in case still maps to Manual.
            return config.DefaultVmBehavior == "automated"
                ? VI.Cluster.DrsAutomationLevel.FullyAutomated
                : VI.Cluster.DrsAutomationLevel.Manual;
        }

        /// <summary>
        /// The datastore's path on the vmstores: drive: server name and port, the datacenter's inventory path
        /// without the root folder, then the datastore name.
        /// </summary>
        internal string GetDatastoreProviderPath(string datacenterId, string datastoreName)
        {
            // Used only to trim and split the inventory path. The result is always built with
            // backslashes.
            string separator = System.IO.Path.DirectorySeparatorChar.ToString();
            // Example: inventory path "\Datacenters\F1\DC1" is trimmed to "Datacenters\F1\DC1" and
            // split into three parts. Joining from index 1 gives "F1\DC1", so server esx1, port
            // 443 and datastore ds1 give "vmstores:\esx1@443\F1\DC1\ds1".
            string[] inventoryPathParts = _client.InventoryService.GetInventoryPath(datacenterId)
                .Trim(System.IO.Path.DirectorySeparatorChar)
                .Split(System.IO.Path.DirectorySeparatorChar);

            // The server is named as the provider lists it (VIServerWrapper): "name@port".
            return string.Format(@"vmstores:\{0}@{3}\{1}\{2}",
                _client.Config.Server,
                string.Join(@"\", inventoryPathParts, 1, inventoryPathParts.Length - 1),
                datastoreName, _client.Config.Port);
        }

        /// <summary>
        /// Whether the virtual machine (or template) has a datastore that is a member of the pod.
        /// </summary>
        internal static bool MatchVM(Vim25Api.StoragePod pod, string vmId)
        {
            // The VM view uses the pod's client and reads only its datastore property. The pod's
            // ChildEntity is not refreshed here, so the caller must already have loaded it.
            var vm = new Vim25Api.VirtualMachine(pod.Client, InteropHelper.ConvertToMoRef(vmId));
            vm.UpdateViewData("datastore");
            // A VM with no datastores, or a pod with no members, never matches.
            if (vm.Datastore == null || pod.ChildEntity == null)
            {
                return false;
            }
            // Compares only the reference values, not their types. One shared datastore is enough
            // for a match.
            return Array.Exists(vm.Datastore, datastore => Array.Exists(pod.ChildEntity, member => member.Value == datastore.Value));
        }

        /// <summary>
        /// A LUN is local to the host when it has paths and none of them goes over Fibre Channel
        /// or iSCSI.
        /// </summary>
        internal bool IsScsiLunLocalToHost(Vim25Api.ScsiLun scsiLun, Vim25Api.HostStorageDeviceInfo storageDeviceInfo)
        {
            // Missing multipath information means the LUN cannot be shown to be local, so the
            // answer is false.
            if (storageDeviceInfo == null || storageDeviceInfo.MultipathInfo == null || storageDeviceInfo.MultipathInfo.Lun == null)
            {
                return false;
            }
            foreach (var lun in storageDeviceInfo.MultipathInfo.Lun)
            {
                // The first multipath entry whose key equals the LUN's key decides the result.
                if (lun.Lun == scsiLun.Key)
                {
                    // Example: a LUN with two paths over a block adapter is local. If one of them
                    // goes over Fibre Channel, it is not. Any transport other than these two
                    // counts as local.
                    return lun.Path != null && lun.Path.Length > 0 && Array.TrueForAll(lun.Path, path =>
                        !(path.Transport is Vim25Api.HostFibreChannelTargetTransport) &&
                        !(path.Transport is Vim25Api.HostInternetScsiTargetTransport));
                }
            }
            // A LUN with no multipath entry is treated as not local.
            return false;
        }

        /// <summary>
        /// The datastores with the given name that the object holds (its id names its managed type).
        /// </summary>
        internal List<DatastoreInterop> GetDatastoreOfViObject(string objectId, string typeName, string datacenterId, string datastoreName)
        {
            // Reads the object by id and casts it to VIObjectCoreInterop. An object that is not of
            // that type makes the cast throw.
            var viObject = (VIObjectCoreInterop)_client.MoService.GetMoById(objectId);
            // Copies everything the four-argument GetDatastore overload yields for this one object
            // and one name into a list.
            return new List<DatastoreInterop>(GetDatastore(new[] { viObject }, new[] { datastoreName }, null, false));
        }
        #endregion
        #endregion
    }
}
