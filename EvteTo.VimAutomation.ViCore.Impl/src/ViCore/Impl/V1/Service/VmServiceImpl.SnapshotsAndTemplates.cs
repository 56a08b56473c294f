/*
 * Renames VM snapshots and polls until the server shows the new values, flattens the server's
 * snapshot tree into a list with parent and child links, and works out how much disk space a
 * snapshot uses. It also creates, removes, converts, renames and moves templates. Snapshot size is
 * found in one of two ways: by matching snapshot file names against a datastore directory listing,
 * or by comparing the file keys in the VM's layoutEx property. Server calls are wrapped so that
 * raw server exceptions are rethrown through the client's error service under a per-method
 * resource key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Management.Automation;
using System.Threading;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service.Vm;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using FileInfo = EvteTo.Vim.FileInfo;
using VirtualMachine = EvteTo.Vim.VirtualMachine;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmServiceImpl : VmService
   {
      /// <summary>
      /// Looks the snapshot up again on the server, fills a null name or description from its
      /// current values, and returns it without a server call when nothing would change. Otherwise
      /// it renames and polls up to five times, stopping once a poll sees both new values. It can
      /// return null if no poll ever matches.
      /// </summary>
      public SnapshotInterop RenameSnapshot(SnapshotInterop snapshot, String name,
                                            String description)
      {
         // The owning VM is resolved only for its Id, which is used to list every snapshot of that
         // VM.
         var hostVm = _client.MoService
                             .GetMoById(snapshot.VMId) as VirtualMachineInterop;

         // Check if the Snapshot exists
         var snapshots = GetSnapshot(hostVm.Id, null, null, null);
         // Snapshots are matched by Id, so the rest of the method works from fresh server data
         // rather than from the caller's copy.
         var correspondingSnapshot = snapshots.Find(obj => obj.Id == snapshot.Id);
         if (correspondingSnapshot == null)
         {
            const string errorMsg = "Client20_VMServiceImpl_RenameSnapshot_MissingSnapshot";
            throw ExceptionHelper.CreateClientSideException(errorMsg,
                                                            ErrorCategory.InvalidArgument,
                                                            snapshot,
                                                            null,
                                                            typeof(ManagedObjectNotFound),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId,
                                                            snapshot.Name);
         }

         if (name == null)
         {
            name = correspondingSnapshot.Name;
         }
         if (description == null)
         {
            description = correspondingSnapshot.Description;
         }
         SnapshotInterop updatedSnapshot = null;

         // Plain string equality, so a rename to the exact current name and description costs no
         // server round trip.
         if (name == correspondingSnapshot.Name && 
            description == correspondingSnapshot.Description)
         {
            updatedSnapshot = correspondingSnapshot;
         }
         else
         {
            Trace.WriteLine("Begin: " + snapshot.Name + " / " + snapshot.VMId);
            var snapRef = InteropHelper.ConvertToMoRef(snapshot.Id);
            // Wraps the snapshot's managed object reference in a server-side proxy so the rename
            // can be sent to it directly.
            var vimSnap = new VirtualMachineSnapshot(_client.ConnectivityService.ViNetClient, snapRef);

            /* Retry up to 5 times to call rename snapshot API, as sometimes, it fails with generic
             * system error */
            const int retriesCount = 5;
            // Each attempt can sleep for up to 12 seconds inside WaitForSnapshotUpdate, so five
            // attempts can add up to about 60 seconds of waiting.
            for (var i = 0; i < retriesCount && updatedSnapshot == null; i++)
            {
               try
               {
                  vimSnap.RenameSnapshot(name, description);
               }
               catch (Exception e)
               {
                  // An exception from the rename itself is converted and thrown at once; only a
                  // poll that returns null leads to another attempt.
                  throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_RenameSnapshot_ViError", e);
               }

               // Null here means the snapshot vanished or never showed both new values, and the
               // loop condition then sends the rename again.
               updatedSnapshot = WaitForSnapshotUpdate(snapshot, name, description);
            }
         }
         return updatedSnapshot;
      }

      // This method creates the SnapshotInterop entries from the TreeList, and also populates the
      // ParentId property while building the child list
      private List<SnapshotInterop> GenerateSnapshotList(ManagedObjectReference currentSnapshot,
                                                         VirtualMachineSnapshotTree[] snapshotTreeList,
                                                         SnapshotImpl parent, String vmId)
      {
         // Walks the tree depth first and adds each node before its descendants. For siblings A
         // and D, where A has children B and C, the result is A, B, C, D. A null or empty level
         // yields an empty list and leaves the parent's Children as they were.
         var resultList = new List<SnapshotInterop>();
         if ((snapshotTreeList != null) && (snapshotTreeList.Length > 0))
         {
            var listLength = snapshotTreeList.Length;

            // Reallocate the parent children list
            if (parent != null)
            {
               // Sized to the sibling count so that child i lands at index i, in the same order as
               // the server's tree list.
               parent.Children = new SnapshotInterop[listLength];
            }

            // Create snapshot objects
            for (var i = 0; i < listLength; i++)
            {
               // The creation time is turned into local time, a null ReplaySupported counts as
               // false, and a snapshot is flagged current only when its reference value equals
               // currentSnapshot's.
               var snap = new SnapshotImpl(_client,
                                           vmId,
                                           parent,
                                           snapshotTreeList[i].Snapshot,
                                           snapshotTreeList[i].Name,
                                           snapshotTreeList[i].Description,
                                           snapshotTreeList[i].CreateTime.ToLocalTime(),
                                           snapshotTreeList[i].Quiesced,
                                           CommonUtil.ConvertEnumNameBased<PowerState>(snapshotTreeList[i].State),
                                           (currentSnapshot != null &&
                                            snapshotTreeList[i].Snapshot.Value == currentSnapshot.Value),
                                           // This will happen only when current snapshot is already removed
                                           snapshotTreeList[i].ReplaySupported ?? false,
                                           snapshotTreeList[i]);

               // This recursive call fills snap.Children before snap and its descendants are
               // appended, which keeps the preorder.
               var childList = GenerateSnapshotList(currentSnapshot,
                                                    snapshotTreeList[i].ChildSnapshotList,
                                                    snap,
                                                    vmId);

               resultList.Add(snap);
               resultList.AddRange(childList);

               // Add the generated snapshot entry to the parent snapshot
               if (parent != null)
               {
                  parent.Children[i] = snap;
               }
            }
         }
         return resultList;
      }

      /// <summary>
      /// Takes the text between the leading '[' and the first ']' as the datastore name. For
      /// example, "[ds1] vm/a.vmsn" gives Substring(1, 3) = "ds1". A path with no ']' makes
      /// Substring throw, and a name missing from the dictionary throws KeyNotFoundException.
      /// </summary>
      internal static ManagedObjectReference GetDatastoreBrowserBySnapshotFile(string snapshotFilePath, 
                                                                              IDictionary<string, ManagedObjectReference> datastoreList)
      {
         var datastoreMoRefInFile = snapshotFilePath.Substring(1, snapshotFilePath.IndexOf("]") - 1);
         return datastoreList[datastoreMoRefInFile];
      }

      internal static VirtualMachineFileLayoutSnapshotLayout GetSnapshotFileLayoutFromCollection(string snapshotId, 
         VirtualMachineFileLayoutSnapshotLayout[] collection)
      {
         // Array.Find returns null when no layout entry has this key.
         return Array.Find(collection, obj => obj.Key.Value == snapshotId);
      }

      /// <summary>
      /// Maps each datastore's name to its browser reference, taken from property collector
      /// results. Objects that are not datastores are skipped.
      /// </summary>
      internal static Dictionary<string, ManagedObjectReference> GetDatastoreBrowserList(IEnumerable<ObjectContent> contentList)
      {
         var datastoreBrowserList = new Dictionary<string, ManagedObjectReference>();
         foreach (var snapshotProp in contentList)
         {
            if (snapshotProp.Obj.Type == DatastoreImpl.ClassInfo.TypeName)
            {
               string name = null;
               ManagedObjectReference datastoreBrowser = null;
               foreach (var prop in snapshotProp.PropSet)
               {
                  switch (prop.Name)
                  {
                     // Property names other than these two are ignored; if summary.name is absent,
                     // the null key makes the Add below throw.
                     case "summary.name":
                        name = (string)prop.Val;
                        break;
                     case "browser":
                        datastoreBrowser = (ManagedObjectReference)prop.Val;
                        break;
                  }
               }
               // Dictionary.Add throws on a duplicate name, so two datastores with the same name
               // in the results would stop the build.
               datastoreBrowserList.Add(name, datastoreBrowser);
            }
         }

         return datastoreBrowserList;
      }

      // This method calculates the size of a snapshot from the given snapshot layout
      internal Decimal GetSnapshotSize(string snapshotId, string parentSnapshotId, 
                                       bool isCurrent,VirtualMachineFileLayoutSnapshotLayout[] snapshotLayout, 
                                       Dictionary<String, ManagedObjectReference> datastoreBrowserList)
      {
         // Both Ids are reduced to the bare reference value so they can be compared with the
         // layout's Key.Value.
         snapshotId = InteropHelper.ConvertToMoRef(snapshotId).Value;
         parentSnapshotId = parentSnapshotId != null ? InteropHelper.ConvertToMoRef(parentSnapshotId).Value : null;

         long size = 0;
         var fileNameOfSnapshot = new List<string>();
         var fileNameOfParent = new List<string>();
         string path = null;

         // Collects this snapshot's .vmsn files, plus its .vmdk files only when it has a parent,
         // and the .vmdk names of every other snapshot. A root snapshot is therefore not charged
         // for base disks.
         foreach (var currentSnapshot in snapshotLayout)
         {
            if (currentSnapshot.Key.Value == snapshotId)
            {
               foreach (var value in currentSnapshot.SnapshotFile)
               {
                  if ((Path.GetExtension(value) == ".vmsn")
                      || ((parentSnapshotId != null) && (Path.GetExtension(value) == ".vmdk")))
                  {
                     fileNameOfSnapshot.Add(Path.GetFileName(value));
                     // Only the directory of the last matching file is kept, so sizes are read
                     // from that single directory.
                     path = Path.GetDirectoryName(value);
                  }
               }
            }
            else
            {
               foreach (var value in currentSnapshot.SnapshotFile)
               {
                  if (Path.GetExtension(value) == ".vmdk")
                  {
                     fileNameOfParent.Add(Path.GetFileName(value));
                  }
               }
            }
         }

         // This cache is created fresh on every call, so directory listings are never shared
         // between calls.
         var vmFileList = new Dictionary<string, IList<FileInfo>>();

         // With no matching snapshot files, no datastore query is made and the size is zero.
         if (fileNameOfSnapshot.Count > 0)
         {
            // Pass in the server-side ManagedObjectReference
            var datastoreBrowserMoRef = GetDatastoreBrowserBySnapshotFile(path, datastoreBrowserList);

            var fileInfoList = GetVMFileInfoList(datastoreBrowserMoRef, path, vmFileList);
            foreach (var fileInfo in fileInfoList)
            {
               // Results are compared against the bare file names collected above; a null FileSize
               // counts as zero.
               if (fileNameOfSnapshot.Contains(fileInfo.Path))
               {
                  size += fileInfo.FileSize ?? 0;
               }
               else if (isCurrent && (Path.GetExtension(fileInfo.Path) == ".vmdk") &&
                        !fileNameOfParent.Contains(fileInfo.Path))
               {
                  // When it is the current snapshot, the parent must have been already removed 
                  // and there could be vmdk without the parent suffix
                  size += fileInfo.FileSize ?? 0;
               }
            }
         }

         // The byte total is converted to megabytes before returning.
         return UnitConverter.ConvertByteToMB(size);
      }

      // This method calculates the size of a snapshot for a 4.X ESX host. 
      // It queries the VC for the layoutEx property
      internal Decimal GetSnapshotSize40(ManagedObjectReference snapshotMoRef, string parentSnapshotId, 
                                         bool isCurrent, string vmId)
      {
         // Refreshes only the layoutEx property of the VM before reading its disk and snapshot
         // file keys.
         var conn = _client.ConnectivityService.ViNetClient;
         var vm = new VirtualMachine(conn, InteropHelper.ConvertToMoRef(vmId));
         try
         {
            vm.UpdateViewData(new[] { "layoutEx" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_GetSnapshotSize40_ViError", e);
         }

         var parentSnapshotMoRef = (parentSnapshotId != null)
                                   ? InteropHelper.ConvertToMoRef(parentSnapshotId)
                                   : null;
         var currentAddDiskIds = new List<int>();
         var parentAddDiskIds = new List<int>();
         var allAddDiskIds = new List<int>();
         // Starts from every file key in the VM's current disk chains; keys that any snapshot
         // references are removed further down.
         var addDiskIds = new List<int>(ExtractDiskLayoutFiles(vm.LayoutEx.Disk));

         foreach (var snapshot in vm.LayoutEx.Snapshot)
         {
            if (snapshot.Key.Value == snapshotMoRef.Value)
            {
               // DataKey is this snapshot's own data file, added next to its disk chain keys.
               currentAddDiskIds.Add(snapshot.DataKey);
               currentAddDiskIds.AddRange(ExtractDiskLayoutFiles(snapshot.Disk));
               allAddDiskIds.AddRange(ExtractDiskLayoutFiles(snapshot.Disk));
            }
            else if ((parentSnapshotId != null) && (snapshot.Key.Value == parentSnapshotMoRef.Value))
            {
               parentAddDiskIds.AddRange(ExtractDiskLayoutFiles(snapshot.Disk));
               allAddDiskIds.AddRange(ExtractDiskLayoutFiles(snapshot.Disk));
            }
            else
            {
               allAddDiskIds.AddRange(ExtractDiskLayoutFiles(snapshot.Disk));
            }
         }

         // List.Remove drops one occurrence per call. If the snapshot's chain is [1, 2, 3] and the
         // parent's is [1, 2], only DataKey and key 3 stay charged to this snapshot.
         foreach (var fileKey in parentAddDiskIds)
         {
            currentAddDiskIds.Remove(fileKey);
         }

         // What remains are files the VM's running state uses that no snapshot references. These
         // count only for the current snapshot.
         foreach (var fileKey in allAddDiskIds)
         {
            addDiskIds.Remove(fileKey);
         }

         var fileDictionary = new Dictionary<int, VirtualMachineFileLayoutExFileInfo>();
         foreach (var fileInfo in vm.LayoutEx.File)
         {
            // Indexed by file key so the sums below can look up sizes; a later entry with the same
            // key replaces an earlier one.
            fileDictionary[fileInfo.Key] = fileInfo;
         }

         long size = 0;
         foreach (var fileId in currentAddDiskIds)
         {
            var fileInfo = fileDictionary[fileId];
            // A root snapshot has no parent to subtract, so its disk descriptor and extent files
            // are base disks and are skipped. Files of other types, such as the data file, still
            // count.
            if ((parentSnapshotId != null) ||
                ((fileInfo.Type != VirtualMachineFileLayoutExFileType.diskDescriptor.ToString()) &&
                 (fileInfo.Type != VirtualMachineFileLayoutExFileType.diskExtent.ToString())))
            {
               size += fileInfo.Size;
            }
         }

         if (isCurrent)
         {
            foreach (var fileKey in addDiskIds)
            {
               // The indexer throws KeyNotFoundException if a disk chain names a key that
               // layoutEx.File lacks.
               var fileInfo = fileDictionary[fileKey];
               size += fileInfo.Size;
            }
         }

         return UnitConverter.ConvertByteToMB(size);
      }

      /// <summary>
      /// Flattens every file key of every chain of every disk, in order and with duplicates kept,
      /// as the list arithmetic above expects.
      /// </summary>
      private List<int> ExtractDiskLayoutFiles(VirtualMachineFileLayoutExDiskLayout[] diskLayoutList)
      {
         var diskFileKeys = new List<int>();
            foreach (var diskLayout in diskLayoutList)
            {
                foreach (var diskChain in diskLayout.Chain)
                {
                    diskFileKeys.AddRange(diskChain.FileKey);
                }
            }

         return diskFileKeys;
      }

      // Returns the file info from the dictionary. On failure to find the file info in the
      // file info dictionary, it retrieves the VM file info list from the server.
      private IList<FileInfo> GetVMFileInfoList(ManagedObjectReference datastoreBrowserMoRef, String snapshotDirectory,
                                               Dictionary<String, IList<FileInfo>> vmFileList)
      {
         // Queries the server only once per directory for a given dictionary and reuses the stored
         // list after that.
         if (!vmFileList.ContainsKey(snapshotDirectory))
         {
            vmFileList[snapshotDirectory] = GetVMFileInfoListFromServer(datastoreBrowserMoRef, snapshotDirectory);
         }
         return vmFileList[snapshotDirectory];
      }

      // Returns the list of FileInfo using SearchDatastore API
      private IList<FileInfo> GetVMFileInfoListFromServer(ManagedObjectReference datastoreBrowserMoRef,
                                                         String snapshotDirectory)
      {
         var vimConn = _client.ConnectivityService.ViNetClient;
         var datastoreBrowser = new HostDatastoreBrowser(vimConn, datastoreBrowserMoRef);
         // The search asks for size and type details, and the query list limits results to
         // snapshot and disk files.
         var fileQueryFlags = new FileQueryFlags {FileSize = true, FileType = true};
         var searchSpec = new HostDatastoreBrowserSearchSpec
                          {
                             Details = fileQueryFlags,
                             SortFoldersFirst = true,
                             Query = new FileQuery[] {new VmSnapshotFileQuery(), new VmDiskFileQuery()}
                          };

         HostDatastoreBrowserSearchResults searchResults;
         try
         {
            // Searches only the named directory path, rooted at the datastore that this browser
            // belongs to.
            searchResults = datastoreBrowser.SearchDatastore(snapshotDirectory, searchSpec);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_GetVMFileInfoListFromServer_VIError", e);
         }
         return searchResults.File;
      }

      // This method waits until the actual snapshot is updated by the VC. Without this method,
      // subsequent operations on snapshots may fail, if the snapshot is not updated by the VC.
      private SnapshotInterop WaitForSnapshotUpdate(SnapshotInterop snapshot, String newName,
                                                    String newDescription)
      {
         // The cast gives access to ConnectionId, which is needed to build the distinguished name
         // used to filter the snapshot list.
         var client = (VimClient) snapshot.Client;

         SnapshotInterop updatedSnapshot = null;

         /* The number of times to poll for the rename operation to complete. We should wait
          * awhile before the first poll because we know the snapshot inventory won't be
          * up to date for a while. Hence, we must add delay to each polling interval.
          * The wait before each poll goes from 3 to 5 seconds. */
         const int nTries = 5;
         // With i running from 3 to 5, the sleeps are 3, 4 and 5 seconds, which is at most 12
         // seconds per call.
         for (var i = 3; i <= nTries; i++)
         {
            Thread.Sleep(i * 1000);

            var snapshotList = GetSnapshot(snapshot.VMId, new[] 
            {
               DistinguishedName.AppendRdn(client.ConnectionId, "Snapshot", snapshot.Id)
            }, null, null);
            
            // The snapshot must have been deleted
            if (snapshotList.Count <= 0)
            {
               // An empty result means the snapshot is gone, so the wait ends and null is
               // returned.
               break;
            }

            if (snapshotList[0].Name != newName || snapshotList[0].Description != newDescription)
            {
               // The server may still report old values, so the loop waits longer and polls again.
               continue;
            }

            updatedSnapshot = snapshotList[0];
            break;
         }
         return updatedSnapshot;
      }

      #region Actions

      /// <summary>
      /// Copy the machine, and mark it as a template atomically. 
      /// </summary>
      public TaskInterop NewTemplate(VirtualMachineInterop vm, String name, 
                                      VIContainerInterop location, StorageResourceInterop datastore, Boolean isRequestedAsync)
      {
         ManagedObjectReference folderMoRef = null;
         var cloneSpec = new VirtualMachineCloneSpec();

         // With Template set, the clone is created directly as a template in one server operation.
         cloneSpec.Template = true;   
         cloneSpec.Location = new VirtualMachineRelocateSpec();

         // A folder is used as it is, a datacenter gives its VM folder, and a host gives its
         // nearest datacenter's VM folder and pins the clone to that host. Any other container
         // leaves the folder null.
         if (location is FolderInterop)
         {
            folderMoRef = InteropHelper.ConvertToMoRef(location.Id);
         }
         else if (location is DatacenterInterop)
         {
            folderMoRef = ((FolderImpl)((DatacenterInterop)location).GetVmFolder()).MoRef;
         }
         else if (location is VMHostInterop)
         {
            var dc = ((VMHostImpl) location).GetNearestParentOfType<DatacenterInterop>(DatacenterImpl.ClassInfo.TypeName);
            folderMoRef = ((FolderImpl) dc.GetVmFolder()).MoRef;
            cloneSpec.Location.Host = ((VMHostImpl) location).MoRef;
         }

         // The provider ignores its argument and always labels the task as a new-template
         // operation.
         var ctip = new CmdletTaskInfoProvider(a =>
                                                new CmdletTaskInfoImpl(CmdletTaskNameListViCore.NEW_TEMPLATE, isRequestedAsync));

         var curVm = new VirtualMachine(_client.ConnectivityService.ViNetClient, 
                                                 InteropHelper.ConvertToMoRef(vm.Id));

         // A datastore cluster whose storage DRS automation is disabled is rejected as a
         // terminating error before any server call.
         if (datastore is DatastoreCluster && ((DatastoreCluster)datastore).SdrsAutomationLevel == DrsAutomationLevel.Disabled)
         {
            var ex = ExceptionHelper.CreateClientSideException("Client20_VMServiceImpl_NewTemplate_ClusterDRSDisabled",
                                                               ErrorCategory.NotSpecified,
                                                               datastore.Id,
                                                               null,
                                                               typeof(VimException),
                                                               ResourceHelper.ResourceService,
                                                               _client.ConnectionId);
            throw ExceptionHelper.MakeDistributedTerminatingError(ex);
         }

         TaskInterop task;
         try
         {
            ManagedObjectReference moRef;
            if (datastore is DatastoreCluster)
            {
               // For a datastore cluster, the clone is placed through a storage DRS
               // recommendation, which also yields the task reference.
               moRef = GenerateAndApplySdrsCloneRecommendation(vm.Id, datastore, MoServiceImpl.EncodeViName(name), cloneSpec,
                  InteropHelper.ConvertToStringId(folderMoRef), _client.ConnectivityService.ViNetClient);
            }
            else
            {
               //leave the datastore empty if it is not used
               if (datastore != null)
               {
                  cloneSpec.Location.Datastore = InteropHelper.ConvertToMoRef(datastore.Id);
               }
            
               // The name is encoded before it is sent to the server.
               moRef = curVm.CloneVM_Task(folderMoRef, MoServiceImpl.EncodeViName(name), cloneSpec);
            }
            
            // The server task reference is turned into a client task that carries the cmdlet task
            // info.
            task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(moRef, "Task"), ctip);
         }
         catch (Exception e)
         {
            // Errors from either clone path and from the task lookup are all converted under the
            // same resource key.
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_NewTemplate_ViError", e);
         }

         return task;
      }

      /// <summary>
      /// Removes a template.
      /// </summary>
      public TaskInterop RemoveTemplate(TemplateInterop template, 
                                        Boolean deleteFromDisk, Boolean isRequestedAsync)
      {
         // Both branches work on a server-side proxy for the template's reference.
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient,
                                     InteropHelper.ConvertToMoRef(template.Id));

         TaskInterop task;
         if (deleteFromDisk)
         {
            // The request destroys files and detaches disk before deleting the template
            var ctip = new CmdletTaskInfoProvider(a => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_TEMPLATE, isRequestedAsync));
            try
            {
               // Destroy_Task is asynchronous on the server, so its task is wrapped and returned.
               var taskMoRef = vm.Destroy_Task();
               task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), ctip);
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_RemoveTemplate_ViError", e);
            }
         }
         else
         {
            // Remove template from inventory
            try
            {
               // Unregistering runs synchronously and leaves the template's files on disk.
               vm.UnregisterVM();
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_RemoveTemplate_ViError", e);
            }
            // A client-side task that does nothing gives this branch the same return type as the
            // delete branch.
            task = ClientSideTaskImpl.Run(null, null, (a, b) => null);
         }

         return task;
      }

      /// <summary>
      /// Sets a template.
      /// </summary>
      public TaskInterop SetTemplate(TemplateInterop template, string name, bool toVm, bool isRequestedAsync)
      {
         TaskInterop task;
         // The name is passed to either path, whether converting to a VM or just renaming.
         if (toVm)
         {
            task = ConvertTemplateToVm(template, name, isRequestedAsync);
         }
         else
         {
            task = RenameTemplate(template, name, isRequestedAsync);
         }

         return task;
      }

      /// <summary>
      /// Move the specified virtual machine to a different location in the inventory.
      /// </summary>
      public TaskInterop MoveTemplate(TemplateInterop template, VIContainerInterop uiDestination, Boolean isRequestedAsync)
      {
         // Connectivity is checked and the destination is validated before any relocation is
         // attempted.
         _client.ConnectivityService.TryVerifyIsConnected();
         var uiVmRelocation = new VmRelocationHelper(_client);
         uiVmRelocation.CheckMoveVmParameters(uiDestination, (StorageResourceInterop) null, template);

         TaskInterop task = null;

         if (uiDestination == null)
         {
            // A null destination is relocated with every target left null.
            task = uiVmRelocation.RelocateVm(
               template, null, null, null, null, CmdletTaskNameListViCore.MOVE_TEMPLATE, isRequestedAsync, null);
         }
         else if (uiDestination is DatacenterInterop || uiDestination is FolderInterop)
         {
            // A datacenter or folder destination is a move within the inventory. Any other
            // destination type leaves the task null.
            task = uiVmRelocation.MoveVmInDatacenterOrFolder(
               template, uiDestination, null, null, CmdletTaskNameListViCore.MOVE_TEMPLATE, isRequestedAsync, null);
         }

         return task;
      }

      #endregion
   }
}
