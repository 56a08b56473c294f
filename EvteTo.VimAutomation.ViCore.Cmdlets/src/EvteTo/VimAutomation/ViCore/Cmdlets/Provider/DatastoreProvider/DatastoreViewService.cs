/*
 * Wraps datastore lookups and file operations for the vmstores provider behind caches.
 * DatastoreViewService keeps process-wide static caches of datastores, browser ids and datastore
 * items, and calls the client's storage, datastore and managed-object services only on a cache
 * miss. VmStoreProviderCache keeps per-instance caches of provider items by path and of child
 * lists by folder path, and fills them from the drive registered for a path. Its copy, move,
 * upload, download, create and remove operations first split a provider path into a datacenter
 * uid, a datastore and a datastore path with TryGetPathElements, then call the datastore service.
 * Before copy, move, upload and remove it drops the cached entries for one of the paths involved
 * and for that path's parent, and empties the static item cache, so later listings are fetched
 * again.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Util10;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider.DatastoreProvider
{
    public class DatastoreViewService
    {
        /// <summary>
        /// Browser ids keyed by datastore Uid, filled by TryGetDatastoreBrowser so each datastore's
        /// browser is looked up once.
        /// </summary>
        private static CacheDictionary<string, string> _datastoreBrowserCache = new
            CacheDictionary<string, string>(30);

        /// <summary>
        /// Datastores keyed by Uid, shared by both GetDatastore overloads and IsDatastoreExists.
        /// </summary>
        private static CacheDictionary<string, DatastoreInterop> _datastoreCache = new
            CacheDictionary<string, DatastoreInterop>(30);

        /// <summary>
        /// Datastore items keyed by item Uid; only full listings and GetDatastoreItem fill it, and
        /// ClearItemsCache empties it.
        /// </summary>
        private static CacheDictionary<string, DatastoreItemInterop> _datastoreItemCache = new
            CacheDictionary<string, DatastoreItemInterop>(3);

        public static List<DatastoreInterop> GetDatastore(
            DatacenterInterop datacenter, string name)
        {
            // Queries a single datacenter; a null or empty name passes a null name filter, so
            // every datastore in it is returned.
            StorageService storageService = datacenter.Client.StorageService;
            List<VIObjectCoreInterop> datacenters = new List<VIObjectCoreInterop>(
                new[] { datacenter });

            List<DatastoreInterop> datastores = new List<DatastoreInterop>(
                storageService.GetDatastore(datacenters, string.IsNullOrEmpty(name) ?
                                            null : new[] { name }, null, false));
            // Every returned datastore is cached, including ones the name filter below drops.
            foreach (DatastoreInterop d in datastores)
                _datastoreCache[d.Uid] = d;

            // With a name, only datastores whose Name is exactly equal with case-sensitive
            // comparison are kept: if the service returned "ds1" and "DS1" for name "ds1", only
            // "ds1" remains.
            if (!string.IsNullOrEmpty(name))
            {
                // Copies the results first because the list being returned is cleared and refilled
                // in place.
                List<DatastoreInterop> temp = new List<DatastoreInterop>(datastores);
                datastores.Clear();
                foreach (DatastoreInterop d in temp)
                {
                    if (d.Name == name)
                        datastores.Add(d);
                }
            }
            return datastores;
        }

        /// <summary>
        /// Lists what lies under a datastore-relative path, either as full items or as names only.
        /// </summary>
        public static List<VIObjectCoreInterop> GetDatastoreChildItems(
            DatastoreInterop datastore, string relativePath,
            bool recurse, bool namesOnly)
        {
            string datastoreBrowser = TryGetDatastoreBrowser(datastore);
            List<VIObjectCoreInterop> items;
            // Builds the datastore path form "[name] sub/path": datastore "ds1" with relativePath
            // "vm\disk" gives "[ds1] vm/disk", and an empty relativePath gives "[ds1]", the
            // datastore root.
            string searchPath = string.Format("[{0}]", datastore.Name);
            if (!string.IsNullOrEmpty(relativePath))
                searchPath += " " + relativePath.Replace('\\', '/');
            List<DatastoreItemInterop> list;
            // The names-only listing uses the overload with a null item-type filter and leaves the
            // item cache untouched.
            if (namesOnly)
            {
                list = datastore.Client.DatastoreService.GetDatastoreItemList(
                    datastoreBrowser, searchPath, null, recurse);
            }
            else
            {
                list = datastore.Client.DatastoreService.GetDatastoreItemList(
                    datastoreBrowser,
                    searchPath,
                    recurse);
                // Full items are cached by Uid so that GetDatastoreItem can later find them
                // without a server call.
                foreach (DatastoreItemInterop item in list)
                    _datastoreItemCache[item.Uid] = item;
            }

            // Returns the same items typed as the base interop class that the provider works with.
            items = CommonUtil.UpcastList<DatastoreItemInterop, VIObjectCoreInterop>(list);
            return items;
        }

        /// <summary>
        /// Same listing as the overload above, but the search path comes ready-made from the
        /// folder's DatastoreFullPath.
        /// </summary>
        public static List<VIObjectCoreInterop> GetDatastoreChildItems(
            DatastoreFolderInterop datastoreFolder,
            bool recurse, bool namesOnly)
        {
            // Resolves the folder's datastore through the cache, fetching it by id when it is
            // missing.
            DatastoreInterop datastore = GetDatastore(datastoreFolder.Client,
                             datastoreFolder.DatastoreId);
            string datastoreBrowser = TryGetDatastoreBrowser(datastore);
            List<VIObjectCoreInterop> items;
            List<DatastoreItemInterop> list;
            if (namesOnly)
            {
                list = datastore.Client.DatastoreService.GetDatastoreItemList(
                datastoreBrowser,
                datastoreFolder.DatastoreFullPath,
                null,
                recurse);
            }
            else
            {
                list = datastore.Client.DatastoreService.GetDatastoreItemList(
                    datastoreBrowser,
                    datastoreFolder.DatastoreFullPath,
                    recurse);
                foreach (DatastoreItemInterop item in list)
                    _datastoreItemCache[item.Uid] = item;
            }

            items = CommonUtil.UpcastList<DatastoreItemInterop, VIObjectCoreInterop>(list);
            return items;
        }

        public static DatastoreItemInterop GetDatastoreItem(DatastoreInterop datastore,
            string relativePath, DatastoreItemType[] itemType)
        {
            // Stays null when the item is not cached and the parent listing does not hold a
            // matching name.
            DatastoreItemInterop item = null;
            string datastoreBrowser = TryGetDatastoreBrowser(datastore);
            string searchPath = string.Format("[{0}]", datastore.Name);
            // Leading backslashes are trimmed so "\vm\a.vmx" becomes "[ds1] vm/a.vmx";
            // relativePath must not be null or TrimStart throws.
            searchPath += " " + relativePath.TrimStart('\\').Replace('\\', '/');

            // The lookup key is built from the datastore Uid and the search path, so a cache hit
            // needs cached items whose Uids were built the same way.
            string uid = DistinguishedName.AppendRdn(datastore.Uid, "DatastoreItem", searchPath);
            if (!_datastoreItemCache.TryGetValue(uid, out item))
            {
                // First we get the datastore items for the parent folder.
                string parentFolder = DatastorePathHelper.GetParentDirectoryName(searchPath);
                string searchItemName = DatastorePathHelper.GetFilename(searchPath);

                // Lists only the parent folder, non-recursively, filtered by the requested item
                // types.
                List<DatastoreItemInterop> items = datastore.Client.DatastoreService.GetDatastoreItemList(
                    datastoreBrowser, parentFolder, itemType, false);

                if (items != null)
                {
                    foreach (var tmpItem in items)
                    {
                        // Each sibling is cached too, so later lookups in the same folder skip the
                        // server.
                        _datastoreItemCache[tmpItem.Uid] = tmpItem;
                        // Name matching is ordinal and case-sensitive; with several equal names
                        // the last one wins.
                        if (tmpItem.Name.Equals(searchItemName))
                            item = tmpItem;
                    }
                }
            }
            return item;
        }

        public static void ClearItemsCache()
        {
            // Only the item cache is emptied; cached datastores and browser ids remain.
            _datastoreItemCache.Clear();
        }

        public static string TryGetDatastoreBrowser(DatastoreInterop datastore)
        {
            string datastoreBrowser;
            // A missing entry leaves datastoreBrowser null, which is treated as a miss.
            _datastoreBrowserCache.TryGetValue(datastore.Uid, out datastoreBrowser);
            if (datastoreBrowser == null)
            {
                // The browser is fetched by datastore Id but cached under the datastore Uid.
                datastoreBrowser =
                    datastore.Client.DatastoreService.GetDatastoreBrowserId(datastore.Id);
                _datastoreBrowserCache[datastore.Uid] = datastoreBrowser;
            }
            return datastoreBrowser;
        }

        public static DatastoreInterop GetDatastore(VIAutomation client, string datastoreId)
        {
            DatastoreInterop datastore;
            // Builds the expected Uid from the connection id and the datastore id so a cached
            // datastore is found without a server call.
            string uid = DistinguishedName.AppendRdn(client.ConnectionId, "Datastore", datastoreId);
            _datastoreCache.TryGetValue(uid, out datastore);
            if (datastore == null)
            {
                datastore = (DatastoreInterop)client.MoService.GetMoById(datastoreId);
                // Stores under the Uid of the returned object, so later calls hit the cache only
                // when that matches the key built above.
                _datastoreCache[datastore.Uid] = datastore;
            }
            return datastore;
        }

        public static bool IsDatastoreExists(VIAutomation client, string datastoreId)
        {
            DatastoreInterop datastore;
            bool result = false;
            string uid = DistinguishedName.AppendRdn(client.ConnectionId, "Datastore", datastoreId);
            // A cached datastore counts as existing with no server call.
            result = _datastoreCache.TryGetValue(uid, out datastore);
            if (datastore == null)
            {
                Exception e;
                // Otherwise the managed-object service decides; the exception it reports is
                // ignored and the result is not cached.
                result = client.MoService.IsMoExisting(datastoreId, out e);
            }

            return result;
        }
    }

    public class VmStoreProviderCache
    {
        /// <summary>
        /// Provider items keyed by path without a trailing backslash.
        /// </summary>
        private Dictionary<string, VIObjectCoreInterop> _providerItemCache =
            new Dictionary<string, VIObjectCoreInterop>();
        /// <summary>
        /// Child lists keyed by folder path with a trailing backslash, so "a\b" and "a\b\" share
        /// one entry.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, VIObjectCoreInterop>>> _providerChildItemCache =
            new Dictionary<string, List<KeyValuePair<string, VIObjectCoreInterop>>>();


        public VIObjectCoreInterop GetItem(string path)
        {
            VIObjectCoreInterop item;
            // Trailing backslashes are removed so "a\b\" and "a\b" use the same key.
            string key = path.TrimEnd('\\');
            if (!_providerItemCache.TryGetValue(key, out item))
            {
                VimProviderDriveInfo currentDrive = DriveRegistry.DatastoreDrives.GetDriveByPath(path);
                item = currentDrive.GetItem(path);
                // Null results are not cached, so a missing item is looked up again on each call.
                if (item != null)
                    _providerItemCache[key] = item;
            }
            return item;
        }

        public List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(
            string path, bool recurse, bool namesOnly)
        {
            List<KeyValuePair<string, VIObjectCoreInterop>> items;
            // Appends a backslash only when it is missing, matching the key form that
            // ClearCachedItem removes.
            string key = path.EndsWith((@"\").ToString()) ? path : path + @"\";
            if (!_providerChildItemCache.TryGetValue(key, out items))
            {
                VimProviderDriveInfo currentDrive = DriveRegistry.DatastoreDrives.GetDriveByPath(path);
                // Resolves the parent item first, which may itself fill the item cache, and hands
                // it to the drive together with the path.
                VIObjectCoreInterop item = GetItem(path);
                items = currentDrive.GetChildItems(item, path, recurse, namesOnly);

                // We should not cache the result of GetChildItems if we use "ls -names" command
                if (items.Count > 0 && !namesOnly)
                {
                    _providerChildItemCache[key] = items;
                    // Each child is also stored in the item cache under its path key, so GetItem,
                    // IsItemContainer and ItemExists answer from the cache afterwards.
                    foreach (KeyValuePair<string, VIObjectCoreInterop> kvp in items)
                        _providerItemCache[kvp.Key] = kvp.Value;
                }
            }
            return items;
        }

        public bool IsItemContainer(string path)
        {
            VIObjectCoreInterop item;
            bool isContainer = false;
            string key = path.TrimEnd('\\');
            // Without a cached item the drive decides, which may need a server lookup.
            if (!_providerItemCache.TryGetValue(key, out item))
            {
                VimProviderDriveInfo currentDrive = DriveRegistry.DatastoreDrives.GetDriveByPath(path);
                isContainer = currentDrive.IsItemContainer(path);
            }
            else
            {
                // If the item is in the items cache it is a container if it is not a file.
                isContainer = !(item is DatastoreFile);
            }
            return isContainer;
        }

        public bool ItemExists(string path)
        {
            VIObjectCoreInterop item;
            bool exists = false;
            string key = path.TrimEnd('\\');
            // A miss in the cache is not taken as proof that the item is absent; the drive is
            // asked.
            if (!_providerItemCache.TryGetValue(key, out item))
            {
                VimProviderDriveInfo currentDrive = DriveRegistry.DatastoreDrives.GetDriveByPath(path);
                exists = currentDrive.IsItemExists(path);
            }
            else
            {
                // If the item is in the items cache it exists.
                exists = true;
            }
            return exists;
        }

        public TaskInterop CopyDatastoreItem(string path, string destinationPath, bool force)
        {
            string srcDatacenterUid;
            DatastoreInterop srcDatastore;
            string srcDatastorePath;
            // The source must resolve to an item below a datastore root; a failure here throws to
            // the caller.
            TryGetPathElements(path, out srcDatacenterUid, out srcDatastore, out srcDatastorePath, false);

            string destDatacenterUid;
            DatastoreInterop destDatastore;
            string destDatastorePath;

            try
            {
                // The destination may be the datastore root itself; a VimException here is passed
                // to the error service and null is returned instead of a task.
                TryGetPathElements(destinationPath, out destDatacenterUid, out destDatastore,
                                        out destDatastorePath, true);
            }
            catch (VimException ex)
            {
                CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);

                return null;
            }

            // in case we are removing an item, for which the parent is 
            // still not browsed we need to enforce get children operation
            // to ensure, that all the items are retrieved            
            ClearCachedItem(destinationPath);

            // Runs through the source datastore's client, even when the destination lies on
            // another datastore.
            return srcDatastore.Client.DatastoreService.CopyDatastoreItem(
                    srcDatacenterUid, srcDatastorePath, destDatacenterUid, destDatastorePath, force);
        }

        public TaskInterop UploadDatastoreItem(string source, string destination)
        {
            string destDatacenterUid;
            DatastoreInterop destDatastore;
            string destDatastorePath;

            // Unlike copy and move, a failure to resolve the destination is not caught and
            // propagates.
            TryGetPathElements(destination, out destDatacenterUid, out destDatastore,
                                    out destDatastorePath, true);

            // in case we are removing an item, for which the parent is 
            // still not browsed we need to enforce get children operation
            // to ensure, that all the items are retrieved
            ClearCachedItem(destination);
            return destDatastore.Client.DatastoreService.UploadDatastoreItem(
                                                source, destDatacenterUid, destDatastorePath);
        }

        public TaskInterop DownloadDatastoreItem(string source, string destination)
        {
            string srcDatacenterUid;
            DatastoreInterop srcDatastore;
            string srcDatastorePath;

            // The local destination is passed through unchanged; no cached entries are dropped,
            // since the datastore does not change.
            TryGetPathElements(source, out srcDatacenterUid, out srcDatastore, out srcDatastorePath, false);

            return srcDatastore.Client.DatastoreService.DownloadDatastoreItem(
                                                            srcDatacenterUid, srcDatastorePath, destination);
        }

        public void CreateDatastoreFolder(string path)
        {
            string datacenterUid;
            DatastoreInterop datastore;
            string datastorePath;

            // The folder path cannot be the datastore root; the new folder is not added to or
            // removed from any cache.
            TryGetPathElements(path, out datacenterUid, out datastore, out datastorePath, false);

            datastore.Client.DatastoreService.CreateDatastoreDirectory(
                datacenterUid, datastorePath);
        }

        public TaskInterop RemoveDatastoreItem(string path)
        {
            string datacenterUid;
            DatastoreInterop datastore;
            string datastorePath;

            TryGetPathElements(path, out datacenterUid, out datastore, out datastorePath, false);

            // The delete call needs the datastore's browser id, taken from the static cache.
            string datastoreBrowser = DatastoreViewService.TryGetDatastoreBrowser(datastore);

            // in case we are removing an item, for which the parent is 
            // still not browsed we need to enforce get children operation
            // to ensure, that all the items are retrieved            
            ClearCachedItem(path);

            return datastore.Client.DatastoreService.DeleteDatastoreItem(datacenterUid,
                        datastoreBrowser, datastorePath);
        }

        public TaskInterop MoveDatastoreItem(string path, string destinationPath, bool force)
        {
            string srcDatacenterUid;
            DatastoreInterop srcDatastore;
            string srcDatastorePath;

            TryGetPathElements(path, out srcDatacenterUid, out srcDatastore, out srcDatastorePath, false);

            string destDatacenterUid;
            DatastoreInterop destDatastore;
            string destDatastorePath;

            try
            {
                // Errors for the destination are handled as in CopyDatastoreItem: reported, then
                // null returned.
                TryGetPathElements(destinationPath, out destDatacenterUid, out destDatastore,
                                        out destDatastorePath, true);
            }
            catch (VimException ex)
            {
                CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                return null;
            }

            // in case we are removing an item, for which the parent is 
            // still not browsed we need to enforce get children operation
            // to ensure, that all the items are retrieved            
            ClearCachedItem(path);

            return srcDatastore.Client.DatastoreService.MoveDatastoreItem(
                    srcDatacenterUid, srcDatastorePath, destDatacenterUid, destDatastorePath, force);
        }

        public void TryGetPathElements(string path, out string datacenterUid,
            out DatastoreInterop datastore, out string datastorePath,
            bool allowRoot)
        {
            datastore = null;
            datastorePath = null;
            // Only datastore drives can split a path; for any other drive the datastore stays null
            // and the next check throws.
            DatastoreDriveInfo currentDrive =
                DriveRegistry.DatastoreDrives.GetDriveByPath(path) as DatastoreDriveInfo;
            if (currentDrive != null)
                currentDrive.GetDatastorePathFromPSPath(path, out datastore, out datastorePath);

            // Check the specified path elements returned from the provider, for datacenterUid and datastore.
            if (datastore == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_VmStoreProviderCache_TryValidatePathElements_NotDatastoreItem",
                    ErrorCategory.InvalidOperation, null, null, typeof(ViServerConnectionException),
                    ResourceHelper.ResourceService, null, path);
            }

            // The datacenter uid is built from the connection part of the datastore Uid plus a
            // Datacenter element holding the datastore's DatacenterId.
            datacenterUid = DistinguishedName.AppendRdn(DistinguishedName.GetConnectionDn(datastore.Uid), "Datacenter", (datastore.DatacenterId));

            // For datastore "ds1" the root path is "[ds1]"; it is rejected unless allowRoot is
            // true, and an empty datastore path is always rejected.
            string root = string.Format("[{0}]", datastore.Name);
            if (string.IsNullOrEmpty(datastorePath) || (!allowRoot && datastorePath.Equals(root)))
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_VmStoreProviderCache_TryValidatePathElements_NotDatastoreItem",
                    ErrorCategory.InvalidOperation, null, null, typeof(VimException),
                    ResourceHelper.ResourceService, null, path);
            }
        }

        public string GetPSPathFromInternalProviderPath(string path)
        {
            // A null or empty internal path maps to the provider root, "vmstores:\".
            string subPath = string.IsNullOrEmpty(path) ? @"\" : path;
            if (!string.IsNullOrEmpty(subPath) && subPath.StartsWith(@"\LastConnectedVCenterServer"))
            {
                VIServer lastConnectedVCenter;
                try
                {
                    // A VimException from the lookup is treated like no server being found, and
                    // the path is then left unchanged.
                    lastConnectedVCenter = InventoryViewService.TryGetVIServer("LastConnectedVCenterServer");
                }
                catch (Sdk.Types.V1.ErrorHandling.VimException.VimException)
                {
                    lastConnectedVCenter = null;
                }
                if (lastConnectedVCenter != null)
                    subPath = @"\" + lastConnectedVCenter.Name + subPath.Substring("LastConnectedVCenterServer".Length + 1);
            }
            string result = "vmstores:" + subPath;
            return result;
        }

        /// <summary>
        /// The child-list key needs a trailing backslash, so this removal appends one, and the
        /// cached child list of the parent folder is removed as well.
        /// </summary>
        private void ClearCachedItem(string path)
        {
            string key = path.TrimEnd('\\');
            _providerItemCache.Remove(key);
            _providerChildItemCache.Remove(key + @"\");
            // The parent key keeps its trailing backslash: for "a\b\c" the separator is at index
            // 3, so "a\b\" is removed, the parent's child-list key.
            int sep = key.LastIndexOf('\\');
            if (sep >= 0)
                _providerChildItemCache.Remove(key.Substring(0, sep + 1));
            // Empties the static item cache shared by every instance, not only the entries under
            // this path.
            DatastoreViewService.ClearItemsCache();
        }
    }
}
