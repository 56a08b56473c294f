/*
 * Wraps the server's datastore operations behind the DatastoreService contract: browsing and
 * searching folders, looking up single items and disk files, and copying, moving, deleting,
 * creating, uploading and downloading. Every search goes through ExecuteDatastoreSearch, which
 * builds a spec with PrepareDatastoreSearch and ApplyVimFileTypeFilter and then calls the
 * datastore browser. ProcessSearchResult then turns the raw results into item objects, stored in a
 * dictionary keyed by full datastore path. File transfers build an HTTP URL from the session's
 * service URL, the datacenter's inventory path and the datastore name, and run as client-side
 * tasks. Copy, move, delete and directory creation go through the server's file manager and return
 * server tasks, or run synchronously when no task applies. Many operations first check for API
 * version 2.5 and take the other path, or throw, when it is missing.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Web;
    using global::EvteTo.Vim;
    using EvteTo.VimAutomation.Sdk.Interop.V1;
    using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
    using EvteTo.VimAutomation.Sdk.Types.V1;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Util10.Task;
    using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
    using EvteTo.VimAutomation.ViCore.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Util10;
    using Strings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
    using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
    using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
    using DiskType = EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.DiskType;
    using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
    using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
    using VimClient = EvteTo.VimAutomation.ViCore.Impl.V1.VimClient;

    #endregion

    public class DatastoreServiceImpl : DatastoreService
    {
        #region Instance Variables

        /// <summary>
        /// Shared connection context used by every member: the raw server client, the error
        /// converter, task, storage, inventory and managed-object services, and the connection id
        /// that starts every returned distinguished name.
        /// </summary>
        private readonly VimClient _client;
        #endregion

        #region Constructors

        public DatastoreServiceImpl(VimClient client)
        {
            _client = client;
        }

        #endregion

        #region Interface Impl.

        /// <summary>
        /// Reads only the "browser" property of the datastore in one server round trip and wraps
        /// the browser's id in a distinguished name made of the connection id, the
        /// "DatastoreBrowser" type and the raw id. The search methods later strip that name back to
        /// the raw id with GetRdnValue.
        /// </summary>
        public string GetDatastoreBrowserId(string datastoreId)
        {
            global::EvteTo.Vim.Datastore ds = new global::EvteTo.Vim.Datastore(
                _client.ConnectivityService.ViNetClient,
                InteropHelper.ConvertToMoRef(datastoreId));
            try
            {
                ds.UpdateViewData("browser");
            }
            catch (Exception e)
            {
                // Any failure of the property fetch, for example a datastore id that does not
                // exist on the server, is rethrown as a converted server exception.
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_GetDatastoreBrowserId_ViError", e);
            }
            // The property can come back empty even when the fetch succeeds, so that case is
            // reported as a NotFound client-side error carrying the connection and datastore ids.
            if (ds.Browser == null)
            {
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_GetDatastoreBrowserId_NotFound", ErrorCategory.NotFound, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, datastoreId);
            }

            return DistinguishedName.AppendRdn(_client.ConnectionId,
                "DatastoreBrowser", InteropHelper.ConvertToStringId(ds.Browser));
        }

        /// <summary>
        /// Rebuilds the whole datastore-to-datacenter map with one server query on every call and
        /// looks up a single entry. TryGetValue leaves the output null, so a datastore that no
        /// datacenter lists gives null, not an exception.
        /// </summary>
        public VIObjectInterop GetDatacenter(string datastoreId)
        {
            VIObjectInterop datacenter;
            Dictionary<string, VIObjectInterop> datacenters = GetDatacenterDatastoreList();
            datacenters.TryGetValue(datastoreId, out datacenter);
            return datacenter;
        }

        public List<DatastoreItemInterop> GetDatastoreItemList(string datastoreBrowserUid,
                                                               string path, bool recurse)
        {
            // Passes every DatastoreItemType value as the filter. Because that set contains File,
            // the helper overload runs a second, unfiltered search, so this call always makes two
            // server searches.
            return GetDatastoreItemList(datastoreBrowserUid, path,
                (DatastoreItemType[])Enum.GetValues(typeof(DatastoreItemType)), recurse);
        }

        public TaskInterop DeleteDatastoreItem(string datacenterUid, string datastoreBrowserUid, string path)
        {
            TaskInterop task = null;
            
            // With API 2.5 or later the delete runs as a server task and the returned task is
            // non-null. On older servers the browser deletes synchronously and the method returns
            // null, so callers must accept a null task.
            if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
                // Only the raw id part of the datacenter uid is passed on, because the helper
                // converts it straight to a managed object reference.
                task = DeleteDatastoreItem(DistinguishedName.GetRdnValue(datacenterUid), path);
            }
            else
            {
                DatastoreBrowserDeleteItem(datastoreBrowserUid, path);
            }
            return task;
        }

        public TaskInterop UploadDatastoreItem(string sourcePath, string destinationDatacenterUid,
                                               string destinationPath)
        {
            // The version check runs before the task starts, so on an older server the error comes
            // from this call, not from the task.
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            // The delegate runs inside a client-side task. Upload progress events are passed to
            // the task's percent complete, and 100 is set after UploadFile returns so that the
            // task ends at full completion.
            return ClientSideTaskImpl.Run(Strings.Client20_DatastoreServiceImpl_UploadDatastoreItem_TaskName, null,
                (ClientSideTask task, object taskResult) =>
                {
                    // Build URL
                    _client.StorageService.UploadFile(sourcePath,
                                        GetUrlByDatastorePathAndDatacenter(destinationPath, destinationDatacenterUid),
                                        _client.ConnectivityService.GetSessionCookie(),
                                        (sender, e) =>
                                        {
                                            ((ClientSideTaskImpl)task).SetPercentComplete(e.ProgressPercentage);
                                        });
                    ((ClientSideTaskImpl)task).SetPercentComplete(100);
                    // Uploading produces no result object, so the task result stays null.
                    return null;
                });
        }

        public TaskInterop DownloadDatastoreItem(string sourceDatacenterUid, string sourcePath,
                                                 string destinationPath)
        {
            // The same early version check as for uploads.
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            return ClientSideTaskImpl.Run(Strings.Client20_DatastoreServiceImpl_DownloadDatastoreItem_TaskName, null,
                (ClientSideTask task, object taskResult) =>
                {
                    // DownloadFile returns a task of its own, and WaitForTask blocks until it
                    // ends. The outer client-side task therefore completes only when the file has
                    // arrived. Progress is relayed as for uploads, and the completion callback
                    // sets 100 percent.
                    using (ErrorCallbackScope.CreateTerminatingScope()) // Makes exceptions from WaitForTask terminating
                    {
                        _client.TaskService.WaitForTask(
                                            _client.StorageService.DownloadFile(GetUrlByDatastorePathAndDatacenter(sourcePath, sourceDatacenterUid), 
                                                                                destinationPath,
                                                                                _client.ConnectivityService.GetSessionCookie(),
                                                                                (sender, e) =>
                                                                                {
                                                                                    ((ClientSideTaskImpl)task).SetPercentComplete(e.ProgressPercentage);
                                                                                },
                                                                                (a, b) =>
                                                                                {
                                                                                    ((ClientSideTaskImpl)task).SetPercentComplete(100);
                                                                                }
                                                                                ),
                                            EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
                    }
                    // Downloading produces no result object, so the task result stays null.
                    return null;
                });
        }

        #endregion

        #region Internal DatastoreService helpers

        /// <summary>
        /// Collects results into a dictionary keyed by full datastore path, so an item returned by
        /// both searches appears once. The first search uses the caller's type filter. If the
        /// caller asked for File, a second search without any filter follows, because the filter
        /// builder has no query for plain files and such files come back only from an unfiltered
        /// search.
        /// </summary>
        public List<DatastoreItemInterop> GetDatastoreItemList(string datastoreBrowserUid,
                                                               string path,
                                                               DatastoreItemType[] itemType,
                                                               bool recurse)
        {
            Dictionary<string, DatastoreItemInterop> processedFiles = new Dictionary<string, DatastoreItemInterop>();

            List<HostDatastoreBrowserSearchResults> results = null;
            // The browser uid is a distinguished name, and only its raw id part is sent to the
            // server.
            string datastoreBrowserId = DistinguishedName.GetRdnValue(datastoreBrowserUid);

            results = ExecuteDatastoreSearch(datastoreBrowserId, path, recurse, itemType, false);
            ProcessSearchResult(processedFiles, results);

            // A null filter means a single unfiltered search. PrepareDatastoreSearch then requests
            // no file-type details and adds no type queries.
            if (itemType != null)
            {
                // User has specified item Filter - see if it needs special treatment
                if (Array.IndexOf(itemType, DatastoreItemType.File) > -1)
                {
                    // User has requested plain files, which are only returned by a query
                    // without the file type filter - rerun the query
                    results = ExecuteDatastoreSearch(datastoreBrowserId, path, recurse, null, false);
                    // Paths already found by the first pass keep their entry, so types from the
                    // typed search win. The one exception is a VmDiskFile entry: it is replaced by
                    // an item that keeps the VmDiskFile type.
                    ProcessSearchResult(processedFiles, results);
                }
            }

            // The list is built from the dictionary values, so its order comes from the dictionary
            // and not from the server's folders-first sort.
            return new List<DatastoreItemInterop>(processedFiles.Values);
        }

        /// <summary>
        /// Makes one root-folder item for each datastore passed in. A null array gives an empty
        /// list, and a null element is passed to the constructor as it stands.
        /// </summary>
        public List<DatastoreItemInterop> GetDatastoreRootFolder(params DatastoreInterop[] datastore)
        {
            List<DatastoreItemInterop> results = new List<DatastoreItemInterop>();
            if (datastore != null)
            {
                foreach (DatastoreInterop d in datastore)
                {
                    results.Add(new DatastoreRootFolderImpl(d));
                }
            }
            return results;
        }

        /// <summary>
        /// Searches only for disk files with full disk details: capacity, type, extents,
        /// controller, thin flag and hardware version. It then narrows the results either to the
        /// single file whose path matches exactly or to every file under the given folder prefix,
        /// compared case-insensitively.
        /// </summary>
        internal List<DatastoreVMDiskFileImpl> GetDatastoreVMDiskFile(string datastoreId, string datastorePath, bool exactMatch, bool recurse)
        {
            List<DatastoreVMDiskFileImpl> dsVMDiskList = new List<DatastoreVMDiskFileImpl>();

            // Validate the input path
            DatastorePathHelper.ValidateDatastorePath(datastorePath);

            // If exactMatch = true then we need to strip up to the last slash,
            // Because EvteTo API will fails for a search pattern that ends with "[ds] folder/vm.vmdk"
            // Causes the API to search the root and return empty collection, but we need this parent folder,
            // and we will then filter down the results to the one we need
            string dsPath;
            // For an exact match the search runs on the parent folder, for example "[ds1] vm" when
            // the path is "[ds1] vm/disk.vmdk", and the loop below picks out the one file.
            if (exactMatch)
                dsPath = DatastorePathHelper.GetParentDirectoryName(datastorePath);
            else
                dsPath = datastorePath;

            // Any failure to find the datastore's browser propagates as an exception and is not
            // turned into an empty list.
            string datastoreBrowser = GetDatastoreBrowserId(datastoreId);

            Dictionary<string, DatastoreItemInterop> processedFiles = new Dictionary<string, DatastoreItemInterop>();
            List<HostDatastoreBrowserSearchResults> results = ExecuteDatastoreSearch(
                DistinguishedName.GetRdnValue(datastoreBrowser), dsPath, recurse,
                new DatastoreItemType[] { DatastoreItemType.VmDiskFile }, true);
            ProcessSearchResult(processedFiles, results);

            string realDatastorePath = datastorePath;
            // The path is parsed and rebuilt so that it has the same form as the full paths built
            // in ProcessSearchResult, which are joined with a space after the datastore root and
            // with slashes below it. The comparison then does not fail on spacing differences in
            // the caller's input.
            if (exactMatch == true)
            {
                string dsName;
                string dsRelativePath;
                DatastorePathHelper.ParseDatastorePath(datastorePath, out dsName, out dsRelativePath);
                realDatastorePath = DatastorePathHelper.MakeDatastorePath(dsName, dsRelativePath);
            }

            // Every value is cast to DatastoreVMDiskFileImpl, which relies on the search having
            // been limited to VmDiskFile queries.
            foreach (DatastoreVMDiskFileImpl diskFile in processedFiles.Values)
            {
                if (exactMatch == true)
                {
                    if (diskFile.DatastoreFullPath.Equals(realDatastorePath, StringComparison.OrdinalIgnoreCase))
                    {
                        dsVMDiskList.Add(diskFile);
                        // Full paths are unique keys, so at most one exact match exists and the
                        // loop can stop.
                        break;
                    }
                }
                else
                {
                    // A trailing slash is added once, unless the path is a datastore root, so that
                    // the prefix "[ds1] vm" does not also match "[ds1] vm2/disk.vmdk". After the
                    // first pass the path already ends with "/" and is left alone.
                    if (datastorePath.EndsWith("/") == false && DatastorePathHelper.IsDatastoreRootPath(datastorePath) == false)
                    {
                        datastorePath += '/';
                    }
                    if (diskFile.DatastoreFullPath.StartsWith(datastorePath, StringComparison.OrdinalIgnoreCase))
                    {
                        dsVMDiskList.Add(diskFile);
                    }
                }
            }

            return dsVMDiskList;
        }

        /// <summary>
        /// Finds one item by listing its parent folder without recursion and across all types, then
        /// matching the full path case-insensitively. It returns null when the item is absent or
        /// when the listing fails with a VimException. Errors from resolving the browser are not
        /// caught.
        /// </summary>
        internal DatastoreItemInterop GetDatastoreItem(string datastoreId, string datastorePath)
        {
            DatastoreItemInterop item = null;

            // Validate the input path
            DatastorePathHelper.ValidateDatastorePath(datastorePath);

            string datastoreFolderPath = DatastorePathHelper.GetParentDirectoryName(datastorePath);
            string datastoreBrowser = GetDatastoreBrowserId(datastoreId);
            List<DatastoreItemInterop> datastoreItemList;
            try
            {
                // A failed search, such as a parent folder that does not exist, counts as "not
                // found" and is not raised. CreateParentFolder relies on this to decide whether to
                // create a folder.
                datastoreItemList = GetDatastoreItemList(datastoreBrowser, datastoreFolderPath, false);
            }
            catch (VimException)
            {
                datastoreItemList = null;
            }

            if (datastoreItemList != null)
            {
                foreach (DatastoreItemInterop fi in datastoreItemList)
                {
                    // This compares the caller's path as given, without normalizing it, so the
                    // spacing after the datastore bracket must match the composed full path.
                    if (fi.DatastoreFullPath.Equals(datastorePath, StringComparison.OrdinalIgnoreCase))
                    {
                        item = fi;
                        break;
                    }
                }

            }

            return item;
        }

        /// <summary>
        /// Fetches the name and datastore list of every datacenter under the root folder in a
        /// single query. It returns a map from datastore string id to a datacenter object, so
        /// several datastores share the same datacenter instance.
        /// </summary>
        internal Dictionary<string, VIObjectInterop> GetDatacenterDatastoreList()
        {
            global::EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;
            IList<EntityViewBase> results;

            try
            {
                results = client.FindEntityViews(typeof(Datacenter), client.ServiceContent.RootFolder, null, new string[] { "name", "datastore" });
            }
            catch (Exception e)
            {
                // Any query failure is rethrown as a converted server exception, so callers never
                // get a partial map.
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_UploadDatastoreItem_ViError", e);
            }

            Dictionary<string, VIObjectInterop> datacenters = new Dictionary<string, VIObjectInterop>();
            if (results != null)
            {
                foreach (EntityViewBase ebase in results)
                {
                    Datacenter dc = (Datacenter)ebase;
                    // One interop object is created per datacenter and shared by every datastore
                    // in it. The "Datastore" argument is passed as the constructor requires.
                    VIObjectImpl dcImpl = new VIObjectImpl(InteropHelper.ConvertToStringId(dc.MoRef),
                                                          dc.Name, "Datastore",
                                                           _client);
                    if (dc.Datastore != null)
                    {
                        foreach (ManagedObjectReference mor in dc.Datastore)
                        {
                            // The indexer assigns and does not Add, so a datastore that appears in
                            // more than one datacenter's list ends up mapped to the datacenter
                            // seen last instead of throwing a duplicate-key error.
                            datacenters[InteropHelper.ConvertToStringId(mor)] = dcImpl;
                        }
                    }
                }
            }

            return datacenters;
        }

        /// <summary>
        /// Precondition: datacenterId is the raw id, not the full distinguished name, because it
        /// goes straight to ConvertToMoRef. On servers older than 2.5 this throws NotImplemented.
        /// Otherwise it starts the server delete task and returns it wrapped with the delete-item
        /// task name.
        /// </summary>
        internal TaskInterop DeleteDatastoreItem(string datacenterId, string path)
        {
            if (!_client.ConnectivityService.IsApiVersionSupported(2, 5))
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_DeleteItem_OperationNotSupported", ErrorCategory.NotImplemented, null, null, typeof(VimException), ResourceHelper.ResourceService, null);

            global::EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;
            FileManager fileManager = new FileManager(client, client.ServiceContent.FileManager);

            ManagedObjectReference datacenterMoRef =
                InteropHelper.ConvertToMoRef(datacenterId);

            ManagedObjectReference fileMoRef;
            try
            {
                // The call only starts the delete. Success or failure of the deletion itself is
                // reported later through the returned task, while errors raised when starting it
                // are converted here.
                fileMoRef = fileManager.DeleteDatastoreFile_Task(path, datacenterMoRef);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_CopyDatastoreFile_ViError", e);
            }

            // The server task reference is turned into a task uid and fetched through the task
            // service, so callers can wait on it like any other task.
            return _client.TaskService.GetTaskById(
                       _client.MoService.MoRefToUid(fileMoRef, "Task"),
                       new Sdk.Util10.Task.CmdletTaskInfoImpl(CmdletTaskNameListViCore.DELETE_DATASTORE_ITEM, false));
        }


        /// <summary>
        /// Starts a server-side copy and returns its task. It needs API 2.5 or later and needs both
        /// datacenters to belong to the same connection, because one file manager on one session
        /// performs the copy. The force flag is passed to the server unchanged.
        /// </summary>
        public TaskInterop CopyDatastoreItem(string sourceDatacenterUid, string sourcePath,
                                             string destinationDatacenterUid, string destinationPath, bool force)
        {
            if (!_client.ConnectivityService.IsApiVersionSupported(2, 5))
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_CopyDatastoreItem_OperationNotSupported", ErrorCategory.NotImplemented, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);

            // Comparing the connection part of the two uids rejects, with InvalidOperation, a copy
            // between datacenters reached through different connections.
            if (DistinguishedName.GetConnectionDn(sourceDatacenterUid) != DistinguishedName.GetConnectionDn(destinationDatacenterUid))
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_CopyDatastoreItem_InvalidDatacenterClient", ErrorCategory.InvalidOperation, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);

            global::EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;
            FileManager fileManager = new FileManager(client, client.ServiceContent.FileManager);

            ManagedObjectReference sourceDatacenterMoRef =
                InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(sourceDatacenterUid));
            ManagedObjectReference destinationDatacenterMoRef =
                InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(destinationDatacenterUid));

            ManagedObjectReference task;
            try
            {
                task = fileManager.CopyDatastoreFile_Task(sourcePath, sourceDatacenterMoRef,
                                                          destinationPath, destinationDatacenterMoRef,
                                                          force);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_CopyDatastoreFile_ViError", e);
            }

            return _client.TaskService.GetTaskById(
                       _client.MoService.MoRefToUid(task, "Task"),
                       new Sdk.Util10.Task.CmdletTaskInfoImpl(CmdletTaskNameListViCore.COPY_DATASTORE_ITEM, false));
        }

        /// <summary>
        /// Works like the copy, with the same version and same-connection checks, but starts a
        /// server-side move. The source item no longer exists once the returned task succeeds.
        /// </summary>
        public TaskInterop MoveDatastoreItem(string sourceDatacenterUid, string sourcePath,
                                             string destinationDatacenterUid, string destinationPath, bool force)
        {
            if (!_client.ConnectivityService.IsApiVersionSupported(2, 5))
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_MoveDatastoreItem_OperationNotSupported", ErrorCategory.NotImplemented, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);

            if (DistinguishedName.GetConnectionDn(sourceDatacenterUid) != DistinguishedName.GetConnectionDn(destinationDatacenterUid))
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_MoveDatastoreItem_InvalidDatacenterClient", ErrorCategory.InvalidOperation, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);

            global::EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;
            FileManager fileManager = new FileManager(client, client.ServiceContent.FileManager);

            ManagedObjectReference sourceDatacenterMoRef =
                InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(sourceDatacenterUid));
            ManagedObjectReference destinationDatacenterMoRef =
                InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(destinationDatacenterUid));

            // On sessions that are not host-level, a forced move first deletes the destination
            // synchronously. Any error from that delete, for example a destination that does not
            // exist, is ignored, so the move runs in every case.
            if (!_client.ConnectivityService.IsEsxSession())
            {
                if (force)
                {
                    try
                    {
                        fileManager.DeleteDatastoreFile(destinationPath, destinationDatacenterMoRef);
                    }
                    catch
                    {
                    }
                }
            }
            ManagedObjectReference task;
            try
            {
                task = fileManager.MoveDatastoreFile_Task(sourcePath, sourceDatacenterMoRef,
                                                          destinationPath, destinationDatacenterMoRef,
                                                          force);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_CopyDatastoreFile_ViError", e);
            }

            return _client.TaskService.GetTaskById(
                       _client.MoService.MoRefToUid(task, "Task"),
                       new Sdk.Util10.Task.CmdletTaskInfoImpl(CmdletTaskNameListViCore.COPY_DATASTORE_ITEM, false));
        }

        /// <summary>
        /// Strips the datacenter uid to its raw id, converts it to a managed object reference and
        /// creates the directory synchronously. No task is returned.
        /// </summary>
        public void CreateDatastoreDirectory(string datacenterUid, string path)
        {
            CreateDatastoreDirectory(
                InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(datacenterUid)), path);
        }

        internal void CreateDatastoreDirectory(ManagedObjectReference datacenterMoRef, string path)
        {
            // Servers older than API 2.5 have no directory creation through the file manager, so
            // the call is rejected with NotImplemented before any server call.
            if (!_client.ConnectivityService.IsApiVersionSupported(2, 5))
                throw ExceptionHelper.CreateClientSideException("Client20_DatastoreServiceImpl_CreateFolder_OperationNotSupported", ErrorCategory.NotImplemented, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);

            global::EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;
            FileManager fileManager = new FileManager(client, client.ServiceContent.FileManager);

            try
            {
                // This call blocks until the directory exists. Any server failure is rethrown
                // below as a converted exception.
                fileManager.MakeDirectory(path, datacenterMoRef, true);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_MakeDatastoreDirectory_ViError", e);
            }
        }

        /// <summary>
        /// Create the target parent Folder for the Item if it does not exist.
        /// </summary>
        internal void CreateParentFolder(string datacenterId, string datastoreId, string path)
        {
            // Precondition: datacenterId is already a raw id, because it is passed to
            // ConvertToMoRef without GetRdnValue. Nothing is done when the parent is the datastore
            // root, since a root always exists.
            string parentFolder = DatastorePathHelper.GetParentDirectoryName(path);
            if (DatastorePathHelper.IsDatastoreRootPath(parentFolder) == false)
            {
                // datastore path cannot end with "/"
                parentFolder = parentFolder.TrimEnd('/');
                // A lookup that fails with a VimException returns null here and so leads to a
                // creation attempt, not an error.
                DatastoreItem parentFolderItem = GetDatastoreItem(datastoreId, parentFolder);

                if (parentFolderItem == null)
                {
                    // The target folder does not exist, create it.
                    CreateDatastoreDirectory(InteropHelper.ConvertToMoRef(datacenterId),
                                             parentFolder);
                }
            }
        }

        /// <summary>
        /// Builds a folder item for a datastore root without any server call. The datastore name
        /// serves as both the item name and its full path, and no modification time is set.
        /// </summary>
        public DatastoreItemInterop GetDatastoreRootFolder(string datastoreRoot, string dataStoreName, string datastoreId)
        {
            return new DatastoreFolderImpl(_client, datastoreRoot, dataStoreName, dataStoreName,
                            DatastoreItemType.Folder, null, datastoreId);
        }
        #endregion

        #region Private Helpers

        private string GetUrlByDatastorePathAndDatacenter(string datastorePath, string datacenterUid)
        {
            // Service URL is always "http://server/sdk": the one the session talks to, as for the internal API
            string sessionUrl = _client.ConnectivityService.ViNetClient.VimService.Url;
            string serviceUrl = sessionUrl.Substring(0, sessionUrl.LastIndexOf("sdk") - 1);
            string dsName;
            string relativePath;
            DatastorePathHelper.ParseDatastorePath(datastorePath, out dsName, out relativePath);

            // Convert the relative path to be used in the URL (change backslashes and if not null or empty preceed with a slash)
            // the url has the format serviceurl/folder/relativepath?datacenter={0}. Hence we have to add '/' as a path delimiter
            relativePath = string.IsNullOrEmpty(relativePath) ? relativePath : "/" + relativePath;

            // The inventory path is looked up by the datacenter's raw id, so the datacenter must
            // be known to the inventory service of this connection.
            string dataCenterInventoryPath = _client.InventoryService.GetInventoryPath(DistinguishedName.GetRdnValue(datacenterUid));

            // The inventory path is split on backslashes (and the system's separator, which
            // GetInventoryPath uses) and its first segment is dropped, so the
            // remaining segments, joined with "/", form dcPath. Worked example: "\root\dc1"
            // becomes "dc1".
            string trimmedInventoryPath = dataCenterInventoryPath.Trim(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
            string[] inventoryPathParts = trimmedInventoryPath.Split(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });

            // Join with start index 1 skips the first segment. If the path has only one segment,
            // the count is 0 and dcPath becomes an empty string.
            string inventoryPath = string.Join("/", inventoryPathParts, 1, inventoryPathParts.Length - 1);

            // a URL escape is needed here to handle datastore name/path with non ASCII characters.
            string url = string.Format("{0}/folder{1}?dcPath={2}&dsName={3}",
                serviceUrl, Uri.EscapeDataString(relativePath).Replace("%2F", "/"),
                HttpUtility.UrlEncode(inventoryPath),
                HttpUtility.UrlEncode(dsName));

            return url;
        }

        /// <summary>
        /// Datastore browser based delete. A file that is not found is not treated as an error.
        /// </summary>
        private void DatastoreBrowserDeleteItem(string datastoreBrowser, string path)
        {
            HostDatastoreBrowser hostDsBrowser =
                new HostDatastoreBrowser(
                                _client.ConnectivityService.ViNetClient,
                                InteropHelper.ConvertToMoRef(DistinguishedName.GetRdnValue(datastoreBrowser)));

            // Used for deletes on servers older than API 2.5. The delete runs synchronously
            // through the datastore browser, and nothing is returned.
            try
            {
                hostDsBrowser.DeleteFile(path);
            }
            catch (Exception e)
            {
                VimException ve = _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_DatastoreBrowserDeleteItem_ViError", e);
                // Only the converted FileNotFound type is swallowed, so deleting a missing file
                // succeeds silently. Every other converted error is rethrown.
                if (!(ve is EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileNotFound))
                {
                    throw ve;
                }
            }
        }

        /// <summary>
        /// Runs one browser search. A recursive search returns one result per folder in the
        /// subtree, and a flat search returns a single result for the given folder. Server errors
        /// are converted so callers see VimException types.
        /// </summary>
        private List<HostDatastoreBrowserSearchResults>
            ExecuteDatastoreSearch(string datastoreBrowserId,
                                    string datastorePath, bool recurse,
                                    IEnumerable<DatastoreItemType> itemType, bool includeVmdkDetails)
        {
            HostDatastoreBrowser dsBrowser = new HostDatastoreBrowser(
                              _client.ConnectivityService.ViNetClient,
                              InteropHelper.ConvertToMoRef(datastoreBrowserId));
            List<HostDatastoreBrowserSearchResults> results = new List<HostDatastoreBrowserSearchResults>();

            HostDatastoreBrowserSearchSpec searchSpec = PrepareDatastoreSearch(itemType, includeVmdkDetails);

            // Unless user specifies SubFolder expansion this is a rather unexpensive operation
            try
            {
                if (recurse)
                {
                    results.AddRange(dsBrowser.SearchDatastoreSubFolders(datastorePath, searchSpec));
                }
                else
                {
                    results.Add(dsBrowser.SearchDatastore(datastorePath, searchSpec));
                }
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_DatastoreServiceImpl_ExecuteDatastoreSearch_ViError", e);
            }

            return results;
        }

        /// <summary>
        /// File size and modification time are always requested. File-type details are requested
        /// only when a type filter is present, since only then does the server return typed file
        /// info.
        /// </summary>
        private HostDatastoreBrowserSearchSpec PrepareDatastoreSearch(IEnumerable<DatastoreItemType> itemType, bool includeVmdkDetails)
        {
            FileQueryFlags queryDetails = new FileQueryFlags();
            queryDetails.FileSize = true;
            queryDetails.FileType = (itemType != null);
            queryDetails.Modification = true;

            HostDatastoreBrowserSearchSpec result = new HostDatastoreBrowserSearchSpec();
            result.Details = queryDetails;
            // Folders come first within each server result. The order in the final list is decided
            // by the dictionary built from these results.
            result.SortFoldersFirst = true;

            // On servers older than 2.5 the filter is dropped and the search returns every file
            // type. The type detection in ProcessSearchResult still classifies what comes back.
            if (itemType != null && _client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
                ApplyVimFileTypeFilter(itemType, includeVmdkDetails, ref result);
            }

            return result;
        }

        /// <summary>
        /// Turns each requested item type into the matching server query object. Types without a
        /// case, such as File, add no query, so a filter of only File gives an empty query array.
        /// </summary>
        private static void ApplyVimFileTypeFilter(IEnumerable<DatastoreItemType> itemType,
                                                   bool includeVmdkDetails,
                                                   ref HostDatastoreBrowserSearchSpec searchSpec)
        {
            List<FileQuery> filterList = new List<FileQuery>();
            foreach (DatastoreItemType tmpItemType in itemType)
            {
                switch (tmpItemType)
                {
                    case DatastoreItemType.Folder:
                        filterList.Add(new FolderFileQuery());
                        break;
                    case DatastoreItemType.FloppyImageFile:
                        filterList.Add(new FloppyImageFileQuery());
                        break;
                    case DatastoreItemType.IsoImageFile:
                        filterList.Add(new IsoImageFileQuery());
                        break;
                    case DatastoreItemType.VmDiskFile:
                        VmDiskFileQuery vmDiskQuery = new VmDiskFileQuery();
                        // Disk details are requested only for disk-file lookups, to keep ordinary
                        // listings cheaper. Without them, capacity, thin flag and disk type come
                        // back unset.
                        if (includeVmdkDetails)
                        {
                            vmDiskQuery.Details = new VmDiskFileQueryFlags();
                            vmDiskQuery.Details.CapacityKb = true;
                            vmDiskQuery.Details.DiskType = true;
                            vmDiskQuery.Details.DiskExtents = true;
                            vmDiskQuery.Details.ControllerType = true;
                            vmDiskQuery.Details.Thin = true;
                            vmDiskQuery.Details.HardwareVersion = true;
                        }
                        filterList.Add(vmDiskQuery);
                        break;
                    case DatastoreItemType.VmSnapshotFile:
                        filterList.Add(new VmSnapshotFileQuery());
                        break;
                    case DatastoreItemType.VmNvramFile:
                        filterList.Add(new VmNvramFileQuery());
                        break;
                    case DatastoreItemType.VmLogFile:
                        filterList.Add(new VmLogFileQuery());
                        break;
                    case DatastoreItemType.VmConfigFile:
                        filterList.Add(new VmConfigFileQuery());
                        break;
                }
            }
            // Assigned even when the list is empty. The ref parameter is not needed for this,
            // because the spec is a reference type changed in place.
            searchSpec.Query = filterList.ToArray();
        }

        /// <summary>
        /// Merges server results into the caller's dictionary keyed by full datastore path, one
        /// item object per file. It is called once per search, so the same dictionary collects
        /// several passes.
        /// </summary>
        private void ProcessSearchResult(IDictionary<string, DatastoreItemInterop> result,
                                         IEnumerable<HostDatastoreBrowserSearchResults> searchResult)
        {
            foreach (HostDatastoreBrowserSearchResults moResult in searchResult)
            {
                // Trim trailing slashes - they are needed to distinguish Files from Datastore and Datastore_Folder in inventory
                string folderPath = moResult.FolderPath.TrimEnd('/');

                // No need to screen out an empty result - the File property will be null and we'll skip it on the loop
                if (moResult.File != null)
                {
                    foreach (FileInfo info in moResult.File)
                    {
                        DateTime? modified = info.Modification;
                        // Unspecified and UTC times are both converted to local time. ToLocalTime
                        // treats an unspecified kind as UTC.
                        if (modified != null && (modified.Value.Kind != DateTimeKind.Local))
                        {
                            modified = modified.Value.ToLocalTime();
                        }
                        long? size = info.FileSize;

                        // Find type of File based on it's class
                        DatastoreItemType type = DatastoreItemType.File;
                        // The check order matters only if a subclass matched two tests. Plain file
                        // info with no recognized subclass stays File, which is what the
                        // unfiltered pass produces.
                        if (info is FolderFileInfo)
                            type = DatastoreItemType.Folder;
                        else if (info is FloppyImageFileInfo)
                            type = DatastoreItemType.FloppyImageFile;
                        else if (info is IsoImageFileInfo)
                            type = DatastoreItemType.IsoImageFile;
                        else if (info is VmConfigFileInfo)
                            type = DatastoreItemType.VmConfigFile;
                        else if (info is VmDiskFileInfo)
                            type = DatastoreItemType.VmDiskFile;
                        else if (info is VmLogFileInfo)
                            type = DatastoreItemType.VmLogFile;
                        else if (info is VmNvramFileInfo)
                            type = DatastoreItemType.VmNvramFile;
                        else if (info is VmSnapshotFileInfo)
                            type = DatastoreItemType.VmSnapshotFile;

                        //Concat Datastore Path + folder path + "/" + Path to create a full path
                        string fullPath = folderPath.Trim();
                        // A file at a datastore root is joined with a space and one below it with
                        // a slash. For example, folder "[ds1] vm" and file "a.vmx" give "[ds1]
                        // vm/a.vmx".
                        if (DatastorePathHelper.IsDatastoreRootPath(fullPath))
                        {
                            fullPath += " " + info.Path;
                        }
                        else
                        {
                            fullPath += "/" + info.Path;
                        }
                        // Set when an earlier pass already stored this path as a disk file. The
                        // later item then replaces it but keeps the VmDiskFile type, even if it
                        // would otherwise have been typed as File.
                        bool swapItem = false;
                        //Check if there is already an item with that path in the list
                        if (result.ContainsKey(fullPath) &&
                            result[fullPath].ItemType == DatastoreItemType.VmDiskFile)
                        {
                            //since we have a Vm Virtual Disk item, we should keep the type
                            type = result[fullPath].ItemType;
                            swapItem = true;
                        }

                        // Exactly one of three item kinds is built: a folder, a disk file when the
                        // info really carries disk data, or a generic file for everything else,
                        // including a swapped item whose info is not disk info.
                        DatastoreItemInterop fileInfo = null;
                        if (type == DatastoreItemType.Folder)
                        {
                            fileInfo = new DatastoreFolderImpl(
                               _client,
                               info.Path,
                               folderPath,
                               fullPath,
                               type,
                               modified,
                               InteropHelper.ConvertToStringId(moResult.Datastore));
                        }
                        else if (type == DatastoreItemType.VmDiskFile && info is VmDiskFileInfo)
                        {
                            VmDiskFileInfo vmdkInfo = (VmDiskFileInfo)info;
                            bool? thin = vmdkInfo.Thin;
                            long? capacityKb = vmdkInfo.CapacityKb;

                            // On servers older than 4.1, a non-empty disk that is not marked thin
                            // has its capacity taken from its file size. For example, a FileSize
                            // of 10485760 bytes gives 10240 KB. The reported capacity is used
                            // otherwise.
                            if ((vmdkInfo.FileSize != 0 || vmdkInfo.FileSize == null) && ((thin == null || thin == false) && _client.ConnectivityService.IsApiVersionSupported(4, 1) == false))
                            {
                                // For VI3 & VI4 we need to calculate the capacity of non-thin disks from file size
                                capacityKb = vmdkInfo.FileSize / 1024;
                            }
                            string controllerType = vmdkInfo.ControllerType;
                            fileInfo = new DatastoreVMDiskFileImpl(
                               _client,
                               info.Path,
                               folderPath,
                               fullPath,
                               type,
                               size,
                               modified,
                               InteropHelper.ConvertToStringId(moResult.Datastore),
                               capacityKb,
                               controllerType,
                               GetVirtualDiskModeFromApiType(vmdkInfo.DiskType), vmdkInfo.DiskExtents, thin);
                        }
                        else
                        {
                            fileInfo = new DatastoreFileImpl(
                                _client,
                                info.Path,
                                folderPath,
                                fullPath,
                                type,
                                size,
                                modified,
                                InteropHelper.ConvertToStringId(moResult.Datastore));
                        }


                        // The first item seen for a path is kept, so a second pass cannot
                        // overwrite types found by the typed search. The only exception is the
                        // swap case, which replaces a disk-file entry.
                        if (result.ContainsKey(fileInfo.DatastoreFullPath) == false)  //prevent double entry
                        {
                            result.Add(fileInfo.DatastoreFullPath, fileInfo);
                        }
                        else if (swapItem == true)  //prevent item overwrite
                        {
                            result[fileInfo.DatastoreFullPath] = fileInfo;
                        }
                    }
                }
            }
        }
        #endregion

        #region Static private members
        /// <summary>
        /// EvteTo API returns string value for the virtual disk mode
        /// This helper function returns VirtualDiskMode value based on this string
        /// </summary>
        /// <param name="diskMode">Virtual disk mode as returned by EvteTo API</param>
        /// <returns>The matching DiskType value.</returns>
        private static DiskType GetVirtualDiskModeFromApiType(string diskMode)
        {
            // Maps the server's backing-info class name to a disk mode. Both flat backing versions
            // map to Flat, and any other string, including null, gives Unknown.
            DiskType result = DiskType.Unknown;
            if (diskMode == "VirtualDiskRawDiskVer2BackingInfo")
            {
                result = DiskType.RawVirtual;
            }
            else if (diskMode == "VirtualDiskFlatVer1BackingInfo")
            {
                result = DiskType.Flat;
            }
            else if (diskMode == "VirtualDiskFlatVer2BackingInfo")
            {
                result = DiskType.Flat;
            }
            else if (diskMode == "VirtualDiskRawDiskMappingVer1BackingInfo")
            {
                result = DiskType.RawPhysical;
            }

            return result;
        }

        internal static string GetDatastoreNameByPath(string path)
        {
            // Takes the text between the leading "[" and the first "]", so "[ds1] vm/a.vmx" gives
            // "ds1". The path must start with the bracket, and a path without "]" throws.
            return path.Substring(1, path.IndexOf(']') - 1);
        }

        /// <summary>
        /// Returns the key of the datacenter whose datastore list contains the id, compared
        /// case-insensitively, or null when none lists it. Each list in the map must be non-null,
        /// since it is enumerated without a check.
        /// </summary>
        internal static string ApplyDatastoreFilter(Dictionary<string, ManagedObjectReference[]> datacenterList, string datastoreId)
        {
            string datacenter = null;
            foreach (string dcName in datacenterList.Keys)
            {
                foreach (ManagedObjectReference mor in datacenterList[dcName])
                {
                    if (datastoreId.Equals(InteropHelper.ConvertToStringId(mor), StringComparison.OrdinalIgnoreCase))
                    {
                        datacenter = dcName;
                        break;
                    }
                }
            }
            return datacenter;
        }

        #endregion
    }
}
