/*
 * Resolves paths inside vSphere provider drives to inventory objects and carries out move, rename
 * and remove on them. GetMo and GetDatastoreViewMo both take their starting object from
 * GetFirstLevelMoListApplyCache. That method reuses the object last resolved (_currentInternalPath
 * and _currentPathMo) when the new path lies below it on the same connection; otherwise it starts
 * from the root object named by rootUid. Each path token is then looked up as a case-sensitive
 * child of the previous object. MoveItem, RenameItem and RemoveItem find their drive through
 * DriveRegistry.InventoryDrives and clear _currentInternalPath afterwards, so a later lookup
 * cannot reuse an object whose path has changed. The remaining helpers cache root folders per
 * connection, list connected servers and join path parts.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.Exceptions;
using EvteTo.VimAutomation.ViCore.Cmdlets;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    public class InventoryViewService
    {
        /// <summary>
        /// A single backslash. It is the token delimiter, and as a whole relative path it means
        /// nothing is left to resolve below the start object.
        /// </summary>
        private const string PathSeparator = "\\";
        /// <summary>
        /// TryGetVIServer compares names to this alias with a case-sensitive ==. A match selects
        /// the last connected server instead of searching by name.
        /// </summary>
        private const string LastConnectedAlias = "LastConnectedVCenterServer";

        /// <summary>
        /// Returns null when any token is not found or when a token follows a non-container. Both
        /// result and path are stored in the one-entry cache even when the result is null.
        /// </summary>
        public static VIObjectInterop GetMo(string rootUid, string inDrivePath, string driveRoot)
        {
            string path = InventoryViewPath.Create(null, new string[] { driveRoot, inDrivePath });
            string pathRelativeToRoot;
            VIObjectInterop pathMo = GetFirstLevelMoListApplyCache(inDrivePath, path, out pathRelativeToRoot, rootUid);

            // A relative path of just the separator means the start object is itself the answer,
            // so no child lookups run.
            if (pathRelativeToRoot != InventoryViewService.PathSeparator)
            {
                string[] tokens = InventoryViewPath.Tokenize(pathRelativeToRoot);
                for (int i = 0; i < tokens.Length; i++)
                {
                    VIObjectInterop foundItem = null;
                    // A non-container cannot have children, so foundItem stays null. From then on
                    // pathMo is null, which fails this type test, and it stays null for the
                    // remaining tokens without any exception.
                    if (pathMo is VIContainerInterop)
                    {
                        foundItem = GetMatchingChild(pathMo, tokens[i]);
                    }
                    pathMo = foundItem;
                }
            }

            // A null _currentPathMo disables the cache in GetFirstLevelMoListApplyCache, so a
            // failed lookup is never used as a start object.
            _currentInternalPath = path;
            _currentPathMo = pathMo;

            return pathMo;
        }

        /// <summary>
        /// Unlike GetMo, this stops descending at the first non-container or at a datacenter and
        /// returns the deepest object reached. Example: for tokens DC, ds, folder under a container
        /// root, step one finds DC and sets the remainder to \ds\folder. Step two sees a
        /// DatacenterInterop and breaks, returning DC with \ds\folder.
        /// </summary>
        public static VIObjectInterop GetDatastoreViewMo(string rootUid, string inDrivePath, string driveRoot, out string pathRelativeToObject)
        {
            /*
             * returns with the requested mo, or matching container, if the requested mo 
             * any, or none of its ancestors doesn't exist
             * sets out parameter to represent the not found, matched part of path
             */
            string path = InventoryViewPath.Create(null, new string[] { driveRoot, inDrivePath });
            VIObjectInterop pathMo = GetFirstLevelMoListApplyCache(inDrivePath, path, out pathRelativeToObject, rootUid);

            if (pathRelativeToObject != InventoryViewService.PathSeparator)
            {
                string[] tokens = InventoryViewPath.Tokenize(pathRelativeToObject);
                for (int i = 0; i < tokens.Length; i++)
                {
                    // After a child is not found, pathMo is null, which is not a container, so the
                    // next step breaks. By then the out value has already moved past the missing
                    // token.
                    if (!(pathMo is VIContainerInterop) || pathMo is DatacenterInterop)
                    {
                        break;
                    }

                    VIObjectInterop foundItem = GetMatchingChild(pathMo, tokens[i]);

                    pathMo = foundItem;
                    // The out value is rebuilt from the tokens after the one just consumed.
                    // String.Join with a count of zero gives an empty string, so after the last
                    // token the value is just the separator.
                    pathRelativeToObject = PathSeparator + String.Join(PathSeparator, tokens, i + 1, tokens.Length - i - 1);
                }
            }

            _currentPathMo = pathMo;
            // GetBasePath is given the unresolved remainder, so the cached path names the object
            // that was actually reached rather than the requested path. A null object also clears
            // the cached path.
            _currentInternalPath = (_currentPathMo == null) ? null : InventoryViewPath.GetBasePath(path, pathRelativeToObject);

            return pathMo;
        }

        /// <summary>
        /// Returns the mo that should be the root of the path search and sets pathRelativeToRoot to the
        /// path that needs to be searched. If possible the root returned will be the _currentPathMo
        /// </summary>
        /// <param name="inDrivePath">
        /// the path inside the drive that is accessed
        /// </param>
        /// <param name="internalPath">
        /// the full path to the requested mo
        /// </param>
        /// <param name="pathRelativeToRoot">
        /// out parameter in which the path that needs to be searched is returned
        /// </param>
        /// <param name="rootUid">
        /// the uid to the root mo
        /// </param>
        /// <returns>
        /// the mo that should be the root of the path search
        /// </returns>
        private static VIObjectInterop GetFirstLevelMoListApplyCache(string inDrivePath
            , string internalPath, out string pathRelativeToRoot, string rootUid)
        {
            VIObjectInterop root;

            // The cache is used only when both cached values are set, IsParentChild accepts the
            // cached path against the new one, and the cached object's connection matches the
            // connection part of rootUid. The connection check stops an object from one server
            // from being reused for a similar path on another.
            if (_currentInternalPath != null && _currentPathMo != null && InventoryViewPath.IsParentChild(
                _currentInternalPath, internalPath, true) && _currentPathMo.Client.ConnectionId ==
                DistinguishedName.GetConnectionDn(rootUid))
            {
                // Only the part of the path below the cached object is left to resolve, which
                // saves one server lookup per shared leading token.
                pathRelativeToRoot = InventoryViewPath.GetRelativePath(internalPath, _currentInternalPath);
                root = _currentPathMo;
            }
            else
            {
                // Without a usable cache entry, the whole in-drive path is walked from the root
                // container.
                pathRelativeToRoot = inDrivePath;
                root = GetRootAsContainer(rootUid);
            }

            return root;
        }

        /// <summary>
        /// The query runs on the first root's client for every root in the list. An empty list
        /// fails at rootList[0] with ArgumentOutOfRangeException.
        /// </summary>
        public static List<VIObjectInterop> GetMoChildList(List<VIContainerInterop> rootList, bool recurse)
        {
            var client = rootList[0].Client;
            List<VIObjectInterop> listChildren = client.InventoryService.GetInventory(null, null, rootList, recurse);
            return listChildren;
        }

        private static VIObjectInterop GetMatchingChild(VIObjectInterop parent, string itemName)
        {
            VIObjectInterop foundItem;
            List<VIContainerInterop> parentList = new List<VIContainerInterop>();
            parentList.Add((VIContainerInterop)parent);
            // This is a non-recursive, name-filtered query under a single parent. The server's
            // name match is not case-sensitive, so the results are filtered again below.
            List<VIObjectInterop> itemList = parent.Client.InventoryService.GetInventory(null, new string[] { itemName }, parentList, false);
            //This is NOT a performance killer at all - listChildren is normally really small...
            foundItem = ApplyCaseSensitiveNameFilter(itemList, itemName);

            return foundItem;
        }

        /// <summary>
        /// Returns the first item whose name is an exact ordinal match, or null if none matches.
        /// Example: a query for "web" that returns "Web" and "web" keeps only "web".
        /// </summary>
        private static VIObjectInterop ApplyCaseSensitiveNameFilter(List<VIObjectInterop> itemList, string itemName)
        {
            /*
             * In VI Api search is case insensitive, in PowerCLI we want case sensitive search
             */
            VIObjectInterop matchingItem = null;
            if (itemList.Count > 0)
            {
                foreach (VIObjectInterop item in itemList)
                {
                    // A leaf (a VM, a host) matches too; the path walk ends below it.
                    if (item.Name.Equals(itemName))
                    {
                        matchingItem = item;
                        break;
                    }
                }
            }

            return matchingItem;
        }

        /// <summary>
        /// rootUid supplies two parts: its connection part selects the client and its RDN value is
        /// the object id. Only the first returned item is considered. It must be a container, or an
        /// InvalidArgument error naming the object id is thrown; an empty result gives the same
        /// error.
        /// </summary>
        private static VIContainerInterop GetRootAsContainer(string rootUid)
        {
            VIAutomation client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(rootUid));
            string objectId = DistinguishedName.GetRdnValue(rootUid);
            List<VIObjectInterop> itemList = client.InventoryService.GetInventory(new string[] { objectId }, null, null, true);
            VIContainerInterop item = null;
            if (itemList.Count > 0)
            {
                item = itemList[0] as VIContainerInterop;
            }
            if (item == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_InventoryViewService_GetRootAsContainer_InvalidObjectId",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    client.ConnectionId,
                    objectId);
            }

            return item;
        }

        /// <summary>
        /// Each path is matched to its drive separately, so source and destination may lie in
        /// different drives. The destination is validated before the source is looked up, so a bad
        /// destination is reported first.
        /// </summary>
        public static void MoveItem(string path, string destination)
        {
            VimProviderDriveInfo pathMoDriveInfo = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            VimProviderDriveInfo destinationMoDriveInfo = DriveRegistry.InventoryDrives.GetDriveByPath(destination);

            VIContainerInterop destinationMo = GetMoveDestination(destination, destinationMoDriveInfo);
            var item = pathMoDriveInfo.GetItem(path);
            if (item == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_Provider_InventoryViewService_MoveItem_EmptySourceList",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    path,
                    null,
                    typeof(PathException),
                    ResourceHelper.ResourceService,
                    null);
            }
            // MoveInventory accepts only InventoryItemInterop, so other object kinds are refused
            // before any server call.
            if (!(item is InventoryItemInterop))
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_InventoryViewService_MoveItem_OperationNotSupported",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    null);
            }

            // The source and destination must share the same client object, so moves between
            // different connections are refused.
            if (!item.Client.Equals(destinationMo.Client))
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_InventoryViewService_MoveItem_DifferentClient",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    null);
            }

            VIAutomation client = destinationMo.Client;
            TaskInterop task = client.InventoryService.MoveInventory((InventoryItemInterop)item, destinationMo, false);
            // MoveInventory may return no task. In that case nothing is waited on.
            if(task != null)
            {
                // The wait runs inside a terminating error-callback scope, and the using block
                // disposes it whether the wait ends normally or throws.
                using (ErrorCallbackScope.CreateTerminatingScope())
                {
                    client.TaskService.WaitForTask(task, Util10.ExceptionHelper.ErrorReportingProgressCallback);
                }
            }
            // Clearing the cached path makes the next lookup start from the root, because the
            // cached object now sits at a different path.
            _currentInternalPath = null;
        }

        /// <summary>
        /// The first matching type branch wins. A null item matches no branch, so a missing path is
        /// reported as an unsupported operation rather than as not found.
        /// </summary>
        public static void RenameItem(string path, string newName)
        {
            VimProviderDriveInfo pathMoDriveInfo = DriveRegistry.InventoryDrives.GetDriveByPath(path);

            VIObjectCoreInterop item = pathMoDriveInfo.GetItem(path);
            if (item is FolderInterop)
            {
                item.Client.InventoryService.SetFolder((FolderInterop)item, newName, false);
            }
            else if (item is DatacenterInterop)
            {
                item.Client.InventoryService.SetDatacenter((DatacenterInterop)item, newName, false);
            }
            else if (item is ClusterInterop)
            {
                item.Client.ComputeResourceService.SetCluster((ClusterInterop)item, newName, null, null, null, null, null, null, null, null, false);
            }
            else if (item is TemplateInterop)
            {
                item.Client.VmService.SetTemplate((TemplateInterop)item, newName, false, false);
            }
            else if (item is VirtualMachineInterop)
            {
                item.Client.VmService.UpdateVM((VirtualMachineInterop)item, newName, null, null, null, null, null, null, false, false, null, null, null, false, null, null);
            }
            else if (item is ResourcePoolInterop)
            {
                item.Client.ComputeResourceService.UpdateResourcePool((ResourcePoolInterop)item, newName, null, null, null, null, null, null, null, null, null, null);
            }
            else
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_InventoryViewService_RenameItem_OperationNotSupported",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    null);
            }
            // A rename changes the object's path, so the cache is cleared as in MoveItem.
            _currentInternalPath = null;
        }

        /// <summary>
        /// The item must exist and be an InventoryItemInterop. The returned task is waited on under
        /// a terminating error-callback scope before the cache is cleared.
        /// </summary>
        public static void RemoveItem(string path, bool recurse)
        {
            VimProviderDriveInfo pathMoDriveInfo = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            var item = pathMoDriveInfo.GetItem(path);
            if (item == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_MoBasedDriveInfo_RemoveItem_NonExistingPath",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    null);
            }
            
            if (!(item is InventoryItemInterop))
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_InventoryDriveInfo_RemoveItem_InvalidItemType",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    null);
            }

            var task = item.Client.InventoryService.RemoveInventory((InventoryItemInterop)item, false);
            using (ErrorCallbackScope.CreateTerminatingScope())
            {
                item.Client.TaskService.WaitForTask(task, Util10.ExceptionHelper.ErrorReportingProgressCallback);
            }
            _currentInternalPath = null;
        }

        /// <summary>
        /// The as cast turns both a missing item and a non-container into null, so both cases are
        /// reported as ObjectNotFound with the destination path.
        /// </summary>
        private static VIContainerInterop GetMoveDestination(string destination, VimProviderDriveInfo driveInfo)
        {
            VIContainerInterop destinationMo = driveInfo.GetItem(destination) as VIContainerInterop;

            if (destinationMo == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_Provider_InventoryViewService_GetMoveDestinationList_EmptyDestination",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    destination,
                    null,
                    typeof(PathException),
                    ResourceHelper.ResourceService,
                    null);
            }

            return destinationMo;
        }

        /// <summary>
        /// One-entry cache of the last resolved path and object. Both fields are static, so every
        /// caller in the AppDomain shares them; the path is set to null to invalidate the entry.
        /// </summary>
        private static string _currentInternalPath = null;
        private static VIObjectInterop _currentPathMo = null;

        /// <summary>
        /// Keyed by connection id. The code here adds entries but never removes them.
        /// </summary>
        private static Dictionary<string, FolderInterop> rootFolderCache = new Dictionary<string, FolderInterop>();

        public static FolderInterop GetServerRootFolder(VIServerInterop server)
        {
            FolderInterop folder;
            // A missing key leaves folder null, and a stored null value does too. Either way the
            // folder is fetched again by the root path and stored.
            rootFolderCache.TryGetValue(server.Client.ConnectionId, out folder);
            if (folder == null)
            {
                folder = server.Client.MoService.GetMoByPath<FolderInterop>(PathSeparator);
                rootFolderCache[server.Client.ConnectionId] = folder;
            }
            return folder;
        }

        /// <summary>
        /// Trims at most one separator from the end of parent and from the start of child, then
        /// joins them. Example: "\VC1\" and "\DC" become "\VC1" and "DC", giving "\VC1\DC". A
        /// parent of "\" becomes "", giving "\" + child, and an empty child returns parent
        /// unchanged.
        /// </summary>
        public static string MakePath(string parent, string child)
        {
            if (parent.EndsWith(PathSeparator))
                parent = parent.Substring(0, parent.Length - PathSeparator.Length);

            if (child.StartsWith(PathSeparator))
                child = child.Substring(PathSeparator.Length);

            string path;
            if (parent == "")
                path = PathSeparator + child;
            else if (child == "")
                path = parent;
            else
                path = parent + PathSeparator + child;

            return path;
        }
        
        /// <summary>
        /// Returns an empty list when no server is connected. Otherwise every server is wrapped
        /// through the first server's client and downcast to VIServerInterop.
        /// </summary>
        public static List<VIServerInterop> GetVIServerList()
        {
            List<VIServerInterop> vcList = ViCoreServiceFactory.ViCoreService.ClientManager.ConnectedServerList;
            List<VIServerInterop> resultServerList = new List<VIServerInterop>();

            // Converts the ConnectedServerList to list of VIServer wrapped with the associated 
            // Client object
            if (vcList != null && vcList.Count > 0)
            {
                var vcListToArray = vcList.ToArray();
                resultServerList = CommonUtil.DowncastList<VIObjectInterop, VIServerInterop>(vcList[0].Client.InventoryService.Wrap(vcListToArray));
            }

            return resultServerList;
        }

        /// <summary>
        /// For the alias, it throws if there is no last connected server or that server is
        /// disconnected. For any other name, it returns the first connected server whose name
        /// matches ignoring case, or null without throwing.
        /// </summary>
        public static VIServerInterop TryGetVIServer(string serverName)
        {
            VIServerInterop matchingVIServer = null;

            if (serverName == LastConnectedAlias)
            {
                VIServerInterop lastConnectedServer = ViCoreServiceFactory.ViCoreService.ClientManager.LastConnectedServer;
                if (lastConnectedServer != null && lastConnectedServer.IsConnected)
                {
                    matchingVIServer = (VIServerInterop)lastConnectedServer.Client.InventoryService.Wrap(lastConnectedServer);
                }
                if (matchingVIServer == null)
                {
                    throw ExceptionHelper.CreateClientSideException(
                        "Core_VmStoreProviderCache_TryGetVIServer_NotConnected",
                        Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                        null,
                        null,
                        typeof(ViServerConnectionException),
                        ResourceHelper.ResourceService,
                        null);
                }
            }
            else
            {
                List<VIServerInterop> vcList = GetVIServerList();
                foreach (VIServerInterop server in vcList)
                {
                    if (server.Name.Equals(serverName, StringComparison.OrdinalIgnoreCase))
                    {
                        matchingVIServer = server;
                        break;
                    }
                }
            }

            return matchingVIServer;
        }
    }
}
