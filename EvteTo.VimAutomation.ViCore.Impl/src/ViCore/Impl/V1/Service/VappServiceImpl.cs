/*
 * Carries out vApp operations for one client connection: export to an OVF folder or an OVA file,
 * import from an OVF descriptor, create, clone, reconfigure, remove, power on and off, and move.
 * Most public methods first call AssertApiVersion. They then turn interop ids into managed object
 * references and call server objects such as ResourcePool, VirtualApp, OvfManager and
 * HttpNfcLease. Results come back as TaskInterop objects: server tasks found through
 * TaskService.GetTaskById, or client-side tasks built with ClientSideTaskImpl.Run. Export and
 * import take a lease before the task is returned, and the task body then moves the file data and
 * builds the OVF descriptor. The only shared state is the readonly client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;

using EvteTo.Vim;

using Datacenter = EvteTo.Vim.Datacenter;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Export;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Import;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using NotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotFound;
using NotSupported = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Holds no state beyond the client, so each call resolves its own inventory objects, datastores
   /// and references from scratch.
   /// </summary>
   public class VappServiceImpl : VappService
   {
      /// <summary>
      /// Supplies every service used below (connectivity, inventory, storage, query, task, error,
      /// cache), and its ConnectionId is attached to every error this class creates.
      /// </summary>
      private readonly VimClient _client;

      public VappServiceImpl(VimClient client)
      {
         _client = client;
      }
      #region VappService Members

      /// <summary>
      /// Wrapper method for the ExportVApp method. Maintained for compatibility.
      /// </summary>
      /// <param name="vApp"></param>
      /// <param name="path"></param>
      /// <param name="name"></param>
      /// <param name="description"></param>
      /// <param name="force"></param>
      /// <param name="appStorageFormat"></param>
      /// <returns>Task interop class representing the export task.</returns>
      [Obsolete("Use the overload that has ObtainExportLease parameter")]
      public TaskInterop ExportVApp(VAppInterop vApp, string path, string name, string description, bool force, VAppStorageFormat appStorageFormat)
      {
         // The explicit cast only succeeds when the runtime vApp object also implements
         // ObtainExportLease; otherwise it throws InvalidCastException before any export work
         // starts.
         return ExportVApp((ObtainExportLease)vApp, path, name, description, force, appStorageFormat);
      }

      /// <summary>
      /// Exports the specified vApp to the specified location.
      /// </summary>
      /// <param name="exportLease"></param>
      /// <param name="path">
      /// Absolute path on the filesystem of Export destination.
      /// </param>
      /// <param name="name"></param>
      /// <param name="description"></param>
      /// <param name="force"></param>
      /// <param name="appStorageFormat"></param>
      /// <returns>Task interop class representing the export task.</returns>
      /// <exception cref="ArgumentException">Occurs if invalid parameter values are specified.</exception>
      public TaskInterop ExportVApp(ObtainExportLease exportLease, string path, string name, string description, bool force,
                                    VAppStorageFormat appStorageFormat)
      {
         // Checked before any filesystem change, so a server below API 4.0 fails without creating
         // directories or files.
         AssertApiVersion();
         // Any character that Path.GetInvalidFileNameChars reports is replaced with '_', whether
         // the name is given or taken from the lease; for example "web/db" becomes "web_db". The
         // result is used for the .ovf, .ova and disk file names.
         name = (name != null) ? GetSafeFileName(name) : GetSafeFileName(exportLease.Name);
         // Stays null for a storage format that is neither Ovf nor Ova, so the default branch
         // returns null without exporting anything.
         TaskInterop exportVAppTask = null;
         switch (appStorageFormat)
         {
            case VAppStorageFormat.Ovf:

               // A null path means the current working directory.
               var destinationDirectory = new System.IO.DirectoryInfo(path ?? ".");
               if (!destinationDirectory.Exists)
               {
                  // With force a missing destination directory is created (DirectoryInfo.Create
                  // also creates missing parent folders); without force the export stops with a
                  // client-side error.
                  if (force)
                  {
                     destinationDirectory.Create();
                  }
                  else
                  {
                     var viError = ExceptionHelper.CreateClientSideException(
                       "ViCore_VappServiceImpl_ExportVApp_DestinationDoesNotExist",
                       ErrorCategory.InvalidArgument, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                       ResourceHelper.ResourceService, _client.ConnectionId);

                     // The error is built first and then wrapped as a distributed terminating
                     // error, so it aborts the whole command rather than one item.
                     throw ExceptionHelper.MakeDistributedTerminatingError(viError);
                  }
               }

               exportVAppTask = ExportVAppToOvf(exportLease, destinationDirectory, name, description, force);

               break;
            case VAppStorageFormat.Ova:

               // A path with no extension is treated as a folder and "<name>.ova" is appended. For
               // example, path "C:\exports" with name "app1" gives "C:\exports\app1.ova", while
               // "C:\exports\x.ova" is kept as given. A null path gives ".\app1.ova", because
               // GetExtension(null) returns null.
               if (String.IsNullOrEmpty(System.IO.Path.GetExtension(path)))
               {
                  path = System.IO.Path.Combine(path ?? ".", name + ".ova");
               }
               var destinationTarFile = new System.IO.FileInfo(path);
               // Without force, an existing target file stops the export here; ExportVAppToOva
               // checks again with its own error id for callers that reach it directly.
               if (destinationTarFile.Exists && !force)
               {
                  var viError = ExceptionHelper.CreateClientSideException(
                       "ViCore_VappServiceImpl_ExportVApp_DestinationExists",
                       ErrorCategory.InvalidArgument, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                       ResourceHelper.ResourceService, _client.ConnectionId);

                  throw ExceptionHelper.MakeDistributedTerminatingError(viError);
               }

               // The parent folder is created whether or not force is set; only overwriting an
               // existing file needs force.
               if (!destinationTarFile.Directory.Exists)
               {
                  destinationTarFile.Directory.Create();
               }

               exportVAppTask = ExportVAppToOva(exportLease, destinationTarFile, name, description, force);

               break;
            default:
               break;
         }

         return exportVAppTask;
      }

      /// <summary>
      /// Exports the specified vApp to the specified location in an OVF format.
      /// </summary>
      /// <param name="exportLease">The exportLease, which will supply the vApp to be exported.</param>
      /// <param name="destination">The destination directory inside which the export data will be.</param>
      /// <param name="exportName"></param>
      /// <param name="description"></param>
      /// <param name="force"></param>
      /// <returns>Task interop class representing the export task.</returns>
      /// <exception cref="ArgumentException">Occurs if invalid parameter values are specified.</exception>
      public TaskInterop ExportVAppToOvf(ObtainExportLease exportLease, System.IO.DirectoryInfo destination, string exportName,
                                         string description, bool force)
      {
         // Only the .ovf descriptor is checked for an existing file; without force it aborts
         // before any container or lease is created.
         var ovfFilePath = destination.FullName + "\\" + exportName + ".ovf";
         if (!force && System.IO.File.Exists(ovfFilePath))
         {
            throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("Client20_VappServiceImpl_ExportVApp_OvfDescriptorFileExists",
                                                     "name", ovfFilePath);
         }

         // The container gets the force flag, so it decides for itself whether existing disk files
         // may be replaced.
         var container = new OvfExportContainer(destination, exportName, force);

         try
         {
            // Any exception thrown while setting up the export, including taking the lease, is
            // turned into a server-style error with this id.
            return ExportVAppToContainer(exportLease, container, exportName, description);
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_ExportVApp_Error", exception);
         }
      }

      /// <summary>
      /// Exports the specified vApp to the specified location in an OVA format.
      /// </summary>
      /// <param name="exportLease">The exportLease, which will supply the vApp to be exported.</param>
      /// <param name="destination">The destination where the Tar file will be.</param>
      /// <param name="exportName"></param>
      /// <param name="description"></param>
      /// <param name="force"></param>
      /// <returns>Task interop class representing the export task.</returns>
      /// <exception cref="ArgumentException">Occurs if invalid parameter values are specified.</exception>
      public TaskInterop ExportVAppToOva(ObtainExportLease exportLease, System.IO.FileInfo destination, string exportName,
                                         string description, bool force)
      {
         // Callers that come straight here skip the check in ExportVApp, so the overwrite rule is
         // applied again with an OVA-specific error that names the full path.
         if (!force && destination.Exists)
         {
            throw ExceptionHelper.CreateClientSideException(
              "ViCore_VappServiceImpl_ExportVApp_OvaFileExists",
              ErrorCategory.WriteError,
              destination, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
              ResourceHelper.ResourceService, _client.ConnectionId,
              destination.FullName);
         }

         var container = new OvaExportContainer(destination, exportName);

         try
         {
            return ExportVAppToContainer(exportLease, container, exportName, description);
         }
         catch (Exception exception)
         {
            // The container is closed before the error is rethrown, so the target file is released
            // when setup fails; after a successful setup the task body owns and disposes it.
            container.Close();
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_ExportVApp_Error", exception);
         }
      }

      /// <summary>
      /// Does the synchronous part of every export: resolve the vApp reference, take the export
      /// lease, and return a client-side task whose body writes all files into the container and
      /// returns them.
      /// </summary>
      private TaskInterop ExportVAppToContainer(ObtainExportLease exportLease, ExportContainer exportContainer, string exportName, string description)
      {
         var vappReference = InteropHelper.ConvertToMoRef(exportLease.Id);
         var vimClient = _client.ConnectivityService.ViNetClient;

         // The lease is taken before the task exists, so a refused lease surfaces to the caller's
         // catch block rather than inside the task.
         var nfcLeaseReference = exportLease.ObtainExportLease();

         return ClientSideTaskImpl.Run(null, null, (task, taskResult) =>
         {

            List<System.IO.FileInfo> exportTaskResultFiles;

            // The using block hands ownership of the container to the task body and disposes it
            // when the body finishes or throws.
            using (exportContainer)
            {
               exportTaskResultFiles = new List<System.IO.FileInfo>();
               // The lease wrapper runs the callback; the callback stores the written file list in
               // the captured variable, so the list is only set if the callback ran.
               var lease = new EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.NfcLease(_client, nfcLeaseReference);
               lease.RunNfcLeaseTask(lease1 =>
               {
                  exportTaskResultFiles =
                     ExportLeaseTaskToContainer(lease1, nfcLeaseReference, exportName, vimClient, description, vappReference,
                                                exportContainer, task);
               });

               // A bit of explanation as to why we need this line - since we're writing the disk data directly onto the filesystem, instead of
               // streaming it back to the client (as it is usually the case when using this data storage access model), the exportTaskResultFiles list
               // might not existing any more by the time we try to access the diks."
               exportTaskResultFiles.ForEach(info => info.Refresh());

               // The task result is the array of files written to disk, refreshed just above so
               // their sizes and existence reflect the finished export.
               return exportTaskResultFiles.ToArray();
            }
         }
         );
      }

      /// <summary>
      /// Builds the exported files in a fixed order. It names each lease device and writes a first
      /// descriptor sized with placeholders. Then it copies the device data and, on API 4.1 or
      /// later, reads the server's manifest. Next it rebuilds the descriptor with real sizes,
      /// completes the container, and compares the checksums.
      /// </summary>
      private List<System.IO.FileInfo> ExportLeaseTaskToContainer(EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.NfcLease lease, ManagedObjectReference nfcLeaseReference, string exportName, EvteTo.Vim.VimClient vimClient, string description,
         ManagedObjectReference vappReference, ExportContainer exportContainer, ClientSideTask task)
      {
         // Only the "info" property is used here; the list is read as if the lease is the first
         // returned object.
         ObjectContent[] leaseProperties = lease.Client.MoService.GetMoPropertyList(lease.NfcLeaseReference, "HttpNfcLease", new[] { "error", "info", "initializeProgress", "state" });
         // The lease info lists one device URL per file the server offers, and it is passed on to
         // the container for writing and copying.
         var leaseInfo = (HttpNfcLeaseInfo)Array.Find(leaseProperties[0].PropSet, prop => prop.Name == "info").Val;
         var httpLease = new HttpNfcLease(_client.ConnectivityService.ViNetClient, nfcLeaseReference);

         // First we need to create a list with all the files that will be exported. HttpNfcLeaseDeviceUrl has the filenames for the disks.
         var fileItemInfos = new Dictionary<string, FileItemInfo>(); // Use the key of the device URL as key, as it will be needed later on.
         // Disks and other files keep separate counters, so numbering restarts per kind. For
         // exportName "app" with URLs disk, disk, non-disk ending in .iso, the names are
         // app_disk0.vmdk, app_disk1.vmdk and app_file0.iso; the extension comes from each URL.
         int diskCount = 0, fileCount = 0;
         if (leaseInfo.DeviceUrl != null)
         {
            foreach (HttpNfcLeaseDeviceUrl url in leaseInfo.DeviceUrl)
            {
               // A device URL with no Disk flag counts as a disk.
               bool isDisk = (bool)((url.Disk == null) ? true : url.Disk);
               string name = String.Format("{0}_{1}{2}{3}",
                                           exportName, isDisk ? "disk" : "file",
                                           isDisk ? diskCount : fileCount, System.IO.Path.GetExtension(url.Url));
               if (isDisk)
                  diskCount++;
               else
                  fileCount++;
               // Keyed by the device URL key, which later matches manifest entries and container
               // items; a repeated key makes Dictionary.Add throw ArgumentException.
               fileItemInfos.Add(url.Key, new FileItemInfo(name, url.Key, isDisk));
            }
         }

         // The first call to CreateDescriptorResult has no objects to get sha1 hashes of. We need to do this once.
         var ovfManager = new OvfManager(vimClient, vimClient.ServiceContent.OvfManager);
         var descriptorParams = new OvfCreateDescriptorParams();
         descriptorParams.Description = description;
         descriptorParams.Name = exportName;
         descriptorParams.IncludeImageFiles = true;
         // The first pass gives every file long.MaxValue as its size, because real sizes are not
         // known until the data has been copied.
         descriptorParams.OvfFiles = GetOvfFiles(fileItemInfos, true); // returns the info with dummy, max long, sizes.
         OvfCreateDescriptorResult result = ovfManager.CreateDescriptor(vappReference, descriptorParams);
         // Server errors in the descriptor result abort the export; warnings are only written out.
         CheckDescriptorErrors(vappReference, result);

         // at 4.1+ we have some additional information like sha1 hashes, capacities and sizes, but at those also do not influence on the result XML itself.
         exportContainer.WriteDescriptor(result.OvfDescriptor, leaseInfo);

         // Because the descriptor has content now, we can request the actual (if possible 4.1+) objects to get their info like checksum, sizes, capacities.
         exportContainer.ExportFileItems(leaseInfo, task, lease, fileItemInfos, result);

         // Only servers at API 4.1 or later are asked for the lease manifest, which supplies
         // SHA-1, populated size and capacity for each device key. Entries whose key is not in the
         // dictionary are ignored, and a null manifest leaves the checksums unset.
         if (_client.ConnectivityService.IsApiVersionSupported(4, 1))
         {
            // This way we'll not need the second recreation since we already have the Shas
            HttpNfcLeaseManifestEntry[] manifest = httpLease.HttpNfcLeaseGetManifest();
            if (manifest != null)
            {
               foreach (HttpNfcLeaseManifestEntry entry in manifest)
               {
                  FileItemInfo fileInfo;
                  if (fileItemInfos.TryGetValue(entry.Key, out fileInfo))
                  {
                     fileInfo.Checksum = entry.Sha1;
                     fileInfo.PopulatedSize = entry.PopulatedSize;
                     fileInfo.Capacity = entry.Capacity;
                  }
               }
            }
         }

         // If we have sha hashes, sizes, capacities and other file information
         // we're able to request a final result and overwrite the one we wrote before.
         descriptorParams.OvfFiles = GetOvfFiles(fileItemInfos, false);
         // The second pass gets the sizes gathered during the copy; items whose Size is still null
         // are left out by GetOvfFiles.
         result = ovfManager.CreateDescriptor(vappReference, descriptorParams);
         CheckDescriptorErrors(vappReference, result);

         // Wrap up the export, which will compare sha hashes if possible.
         exportContainer.CompleteExport(result, out List<System.IO.FileInfo> exportTaskResultFiles, out OvfManifest manifestHashes);

         // Each file's server SHA-1 is compared, ignoring case, with the hash the container
         // recorded, so "AB12" matches "ab12". A file is skipped when either value is null, so
         // servers below 4.1 get no comparison, and the first mismatch stops the export.
         foreach (FileItemInfo info in fileItemInfos.Values)
         {
            var hash = manifestHashes.GetHash(info.Name);
            if (info.Checksum != null && hash != null && !info.Checksum.Equals(hash, StringComparison.OrdinalIgnoreCase))
            {
               var viError = ExceptionHelper.CreateClientSideException(
                  "ViCore_VappServiceImpl_ExportVApp_ChecksumMistmatch",
                  ErrorCategory.InvalidData, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                  ResourceHelper.ResourceService, null, info.Name);
               // Thrown as a plain client-side error without the distributed terminating wrapper,
               // and inside the task body rather than to the original caller.
               throw viError;
            }
         }
         return exportTaskResultFiles;
      }

      /// <summary>
      /// Any error entry aborts with one exception whose message joins the non-empty localized
      /// messages with newlines; for faults "A", "" and "B" the message is "A\nB". Warnings with
      /// text are only written out and never stop the export.
      /// </summary>
      private void CheckDescriptorErrors(ManagedObjectReference vappReference, OvfCreateDescriptorResult descriptorResult)
      {
         if (descriptorResult.Error != null && descriptorResult.Error.Length > 0)
         {
            List<String> errors = new List<String>();
            foreach (LocalizedMethodFault error in descriptorResult.Error)
            {
               if (!String.IsNullOrEmpty(error.LocalizedMessage))
               {
                  errors.Add(error.LocalizedMessage);
               }
            }
            string localizedMessages = String.Join("\n", errors.ToArray());
            var viError = ExceptionHelper.CreateClientSideException(
                  "ViCore_VappServiceImpl_ExportVApp_ExportSpecFailed",
                  ErrorCategory.NotSpecified,
                  vappReference, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                  ResourceHelper.ResourceService, _client.ConnectionId,
                  localizedMessages);
            throw viError;
         }

         if (descriptorResult.Warning != null)
         {
            foreach (LocalizedMethodFault warning in descriptorResult.Warning)
            {
               if (!String.IsNullOrEmpty(warning.LocalizedMessage))
               {
                  ExceptionHelper.WriteWarning("ViCore_VappServiceImpl_ExportVApp_ExportSpecWarning", warning.LocalizedMessage);
               }
            }
         }
      }

      /// <summary>
      /// Turns the file items into OvfFile entries sorted by name, so both descriptor passes list
      /// the files in the same order whatever the dictionary's order. In placeholder mode every
      /// item is included with the largest long size; otherwise an item is included only if its
      /// Size is known.
      /// </summary>
      private static OvfFile[] GetOvfFiles(Dictionary<string, FileItemInfo> fileItemInfos, bool dummySizes)
      {
         List<OvfFile> ovfFiles = new List<OvfFile>();
         List<FileItemInfo> itemInfos = new List<FileItemInfo>(fileItemInfos.Values);

         // We need to sort the result, otherwise the rest of the code
         // in ExportVAppToContainer will sometimes produce incorrect results.
         itemInfos.Sort(FileItemInfo.CompareByName);

         foreach (FileItemInfo info in itemInfos)
         {
            var fileInfo = new OvfFile();
            fileInfo.DeviceId = info.DeviceKey;
            fileInfo.Path = info.Name;
            if (dummySizes)
            {
               // Placeholder size used for the first descriptor pass, before real sizes exist.
               fileInfo.Size = long.MaxValue;
            }
            else
            {
               // We need a valid size for the tar header size field. Do not export this info
               // otherwise and we'll receive its info in the second create descriptor call.
               if (info.Size == null)
                  continue;
               // Safe to cast because items with a null Size were skipped just above.
               fileInfo.Size = (long)info.Size;
            }
            ovfFiles.Add(fileInfo);
         }

         return ovfFiles.ToArray();
      }

      /// <summary>
      /// Imports a vApp OVF.
      /// </summary>
      /// <param name="ovfDescriptor"></param>
      /// <param name="host">The VMHost into which the vApp will be imported.</param>
      /// <param name="datastore">
      /// The datastore on which the vApp will be stored (overwrites the storage specified in the OVF descriptor file).
      /// </param>
      /// <param name="location">Folder inside which created vApp entities will be deployed.</param>
      /// <param name="importName">Name of the new vApp Template.</param>
      /// <returns>Task interop class representing the import task.</returns>
      /// <exception cref="ArgumentNullException">Occurs if some of the mandatory parameters has not been specified</exception>
      /// <exception cref="ArgumentException">Occurs if invalid parameter values are specified.</exception>
      public TaskInterop ImportVApp(System.IO.FileInfo ovfDescriptor,
                                    VMHostInterop host, StorageResourceInterop datastore,
                                    VIContainerInterop location, string importName)
      {
         // Forwards force = false to the six-argument overload, which passes a null disk format,
         // so no disk provisioning is requested.
         return ImportVApp(ovfDescriptor, host, datastore, location, importName, false);
      }

      /// <summary>
      /// Imports a vApp OVF.
      /// </summary>
      /// <param name="ovfDescriptor"></param>
      /// <param name="host">The VMHost into which the vApp will be imported.</param>
      /// <param name="datastore">
      /// The datastore on which the vApp will be stored (overwrites the storage specified in the OVF descriptor file).
      /// </param>
      /// <param name="location">Folder inside which created vApp entities will be deployed.</param>
      /// <param name="importName">Name of the new vApp Template.</param>
      /// <param name="diskStorageFormat"></param>
      /// <param name="force"></param>
      /// <returns>Task interop class representing the import task.</returns>
      /// <exception cref="ArgumentNullException">Occurs if some of the mandatory parameters has not been specified</exception>
      /// <exception cref="ArgumentException">Occurs if invalid parameter values are specified.</exception>
      public TaskInterop ImportVApp(System.IO.FileInfo ovfDescriptor,
                                    VMHostInterop host, StorageResourceInterop datastore,
                                    VIContainerInterop location, string importName,
                                    VirtualDiskStorageFormat? diskStorageFormat, bool force)
      {
         // The version check comes first, then the format rule: a non-Thick disk format needs API
         // 4.1, while Thick or no format works from 4.0. Both checks run before the arguments are
         // validated.
         AssertApiVersion();
         if (diskStorageFormat.HasValue && diskStorageFormat.Value != VirtualDiskStorageFormat.Thick && !_client.ConnectivityService.IsApiVersionSupported(4, 1))
         {
            throw new NotSupported(
              "Client20_VappServiceImpl_ImportVApp_NotSupported", ErrorCategory.InvalidOperation,
              String.Format(ViCore.Impl.Resources.Strings.Client20_VappServiceImpl_ImportVApp_NotSupported, diskStorageFormat),
              VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }

         // Only the descriptor file and the host are required; a null datastore or location is
         // resolved later in GetImportSpecResult.
         if (ovfDescriptor == null)
         {
            throw new ArgumentNullException("ovfDescriptor");
         }
         if (!ovfDescriptor.Exists)
         {
            throw new System.IO.FileNotFoundException("Ovf descriptor not found: ", ovfDescriptor.FullName);
         }
         if (host == null)
         {
            throw new ArgumentNullException("host");
         }

         // Created outside the try, so its own exceptions reach the caller unconverted; it is
         // closed in HandleImportVAppTask once the lease work ends.
         ImportSource importManager = ImportSource.CreateImportSource(ovfDescriptor, force);

         try
         {
            EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            // An empty descriptor text is rejected before any server call is made.
            string ovfDescriptorContent = importManager.GetOvfDescription();
            if (String.IsNullOrEmpty(ovfDescriptorContent))
            {
               var viError = ExceptionHelper.CreateClientSideException(
                                 "ViCore_VappServiceImpl_ImportVApp_MissingDecriptor",
                                 ErrorCategory.InvalidArgument,
                                 null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                 ResourceHelper.ResourceService, _client.ConnectionId);
               throw viError;
            }

            ManagedObjectReference hostRef = InteropHelper.ConvertToMoRef(host.Id);
            // The host is validated against the descriptor before the import spec is built, and
            // the first server error stops the import.
            ValidateHost(vimClient, ovfDescriptorContent, hostRef);
            ManagedObjectReference poolRef;
            ManagedObjectReference folderRef;
            // Besides the spec, fills poolRef and folderRef, which choose where the new entity is
            // created.
            OvfCreateImportSpecResult specResult = GetImportSpecResult(host, vimClient, hostRef,
                                                                       importName,
                                                                       ovfDescriptorContent,
                                                                       location, out poolRef, out folderRef,
                                                                       datastore,
                                                                       diskStorageFormat);

            var pool = new ResourcePool(vimClient, poolRef);
            // Creating the entity and taking its import lease happen now; the returned lease
            // reference is captured by the task that uploads the files.
            ManagedObjectReference nfcLeaseReference = pool.ImportVApp(specResult.ImportSpec, folderRef, hostRef);

            // The task body uploads the data through the lease and returns the newly created
            // object as the task result.
            return ClientSideTaskImpl.Run(null, null, (task, taskResult) =>
               {
                  var nfcLease = new NfcLease(_client, nfcLeaseReference);
                  nfcLease.RunNfcLeaseTask(lease =>
                     HandleImportVAppTask(lease, specResult, importManager, host, (ClientSideTaskInterop)task));

                  // Return new vApp or VM
                  object returnObj = null;
                  // The lease's entity type decides the result: a vApp or a VM fetched fresh from
                  // inventory. Any other type yields a null result.
                  if (nfcLease.EntityReference.Type == VAppImpl.ClassInfo.TypeName)
                  {
                     returnObj =
                        _client.InventoryService.GetVApp(new[] { InteropHelper.ConvertToStringId(nfcLease.EntityReference) },
                                                         null, null, true)[0];
                  }
                  else if (nfcLease.EntityReference.Type == VirtualMachineImpl.ClassInfo.TypeName)
                  {
                     returnObj =
                        _client.InventoryService.GetVM(new[] { InteropHelper.ConvertToStringId(nfcLease.EntityReference) }, null,
                                                       null, null, true, null, null)[0];
                  }
                  return returnObj;
               }
            );
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_ExportVApp_Error", exception);
         }
      }

      /// <summary>
      /// Imports a vApp OVF.
      /// </summary>
      /// <param name="ovfDescriptor"></param>
      /// <param name="host">The VMHost into which the vApp will be imported.</param>
      /// <param name="datastore">
      /// The datastore on which the vApp will be stored (overwrites the storage specified in the OVF descriptor file).
      /// </param>
      /// <param name="location">Folder inside which created vApp entities will be deployed.</param>
      /// <param name="importName">Name of the new vApp Template.</param>
      /// <param name="force"></param>
      /// <returns>Task interop class representing the import task.</returns>
      /// <exception cref="ArgumentNullException">Occurs if some of the mandatory parameters has not been specified</exception>
      /// <exception cref="ArgumentException">Occurs if invalid parameter values are specified.</exception>
      public TaskInterop ImportVApp(System.IO.FileInfo ovfDescriptor,
                                    VMHostInterop host, StorageResourceInterop datastore,
                                    VIContainerInterop location, string importName, bool force)
      {
         // A null disk format leaves DiskProvisioning unset, so the server's default provisioning
         // applies.
         return ImportVApp(ovfDescriptor, host, datastore, location, importName, null, force);
      }

      /// <summary>
      /// Reads the lease info and uploads through the import source only when the spec lists file
      /// items. The import source is closed in every case, including when there is nothing to
      /// upload or the upload throws.
      /// </summary>
      private void HandleImportVAppTask(EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.NfcLease lease, OvfCreateImportSpecResult importSpecResult,
         ImportSource importManager, VMHostInterop host, ClientSideTaskInterop task)
      {
         try
         {
            ObjectContent[] leaseProperties = lease.Client.MoService.GetMoPropertyList(lease.NfcLeaseReference, "HttpNfcLease",
                                                            new[] { "error", "info", "initializeProgress", "state" });
            var leaseInfo = (HttpNfcLeaseInfo)Array.Find(leaseProperties[0].PropSet, prop => prop.Name == "info").Val;

            if (importSpecResult.FileItem != null)
            {
               // Import it - includes disks
               importManager.Import(importSpecResult, host, task, lease, leaseInfo);
            }
         }
         finally
         {
            importManager.Close();
         }
      }

      private OvfCreateImportSpecResult GetImportSpecResult(VMHostInterop host,
                                                  EvteTo.Vim.VimClient vimClient,
                                                  ManagedObjectReference hostRef,
                                                  string importName,
                                                  string ovfDescriptorContent,
                                                  VIContainerInterop location,
                                                  out ManagedObjectReference poolRef,
                                                  out ManagedObjectReference folderRef, StorageResourceInterop storage, VirtualDiskStorageFormat? diskStorageFormat)
      {
         // A null import name becomes an empty entity name, and an empty deployment option is
         // sent; the locale comes from the current session.
         OvfCreateImportSpecParams createImportSpecParams = new OvfCreateImportSpecParams();
         createImportSpecParams.EntityName = importName ?? "";
         createImportSpecParams.DeploymentOption = "";
         createImportSpecParams.Locale = _client.ConnectivityService.CurrentUserSession.Locale;
         createImportSpecParams.HostSystem = hostRef;

         // Each storage format maps to the enum member's name, for example Thin to "sparse" and
         // Thick to "flat". A value outside the five handled cases throws InvalidArgument, and a
         // null format sets nothing.
         if (diskStorageFormat != null)
         {
            switch (diskStorageFormat.Value)
            {
               case VirtualDiskStorageFormat.EagerZeroedThick:
                  createImportSpecParams.DiskProvisioning = OvfCreateImportSpecParamsDiskProvisioningType.eagerZeroedThick.ToString();
                  break;
               case VirtualDiskStorageFormat.Thin:
                  createImportSpecParams.DiskProvisioning = OvfCreateImportSpecParamsDiskProvisioningType.sparse.ToString();
                  break;
               case VirtualDiskStorageFormat.Thick2GB:
                  createImportSpecParams.DiskProvisioning = OvfCreateImportSpecParamsDiskProvisioningType.twoGbMaxExtentFlat.ToString();
                  break;
               case VirtualDiskStorageFormat.Thick:
                  createImportSpecParams.DiskProvisioning = OvfCreateImportSpecParamsDiskProvisioningType.flat.ToString();
                  break;
               case VirtualDiskStorageFormat.Thin2GB:
                  createImportSpecParams.DiskProvisioning =
                     OvfCreateImportSpecParamsDiskProvisioningType.twoGbMaxExtentSparse.ToString();
                  break;
               default:
                  throw new InvalidArgument(
                     "Client20_VappServiceImpl_GetImportSpecResult_IvalidStorageFormat", ErrorCategory.InvalidArgument,
                     ViCore.Impl.Resources.Strings.Client20_VappServiceImpl_GetImportSpecResult_IvalidStorageFormat,
                     VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
            }
         }

         // The host's datacenter is looked up to get its "vm" folder, which is the default folder
         // for the imported entity.
         DatacenterInterop datacenter =
            _client.InventoryService.GetDatacenter(null, null, null, true, null, null, new[] { host })[0];
         FolderInterop dataCenterchildVmFolder =
            _client.InventoryService.GetFolder(null, new[] { "vm" }, new List<VIContainerInterop> { datacenter }, false)[0];
         folderRef = InteropHelper.ConvertToMoRef(dataCenterchildVmFolder.Id);
         // Use rootResourcePool (or the cluster or host in other cases)
         if (location == null || location is VMHostInterop || location is ClusterInterop)
         {
            // With no location, or a host or cluster as location, the pool comes from the host
            // parameter rather than from location. It is the first pool of the host's nearest
            // cluster, or of the host itself. The cast needs the concrete VMHostImpl type.
            var cluster = ((VMHostImpl)host).GetNearestParentOfType<ClusterInterop>(ClusterImpl.ClassInfo.TypeName);
            ResourcePoolInterop resourcePoolInterop;
            if (cluster != null)
            {
               resourcePoolInterop = _client.InventoryService.GetResourcePool(null, null,
                                                            new List<VIContainerInterop>() { cluster }, false, null)[0];
            }
            else
            {
               resourcePoolInterop = _client.InventoryService.GetResourcePool(null, null,
                                                            new List<VIContainerInterop>() { host }, false, null)[0];
            }

            poolRef = InteropHelper.ConvertToMoRef(resourcePoolInterop.Id);
         }
         else
         {
            // Any other location's id is used directly as the pool. A vApp location has its
            // reference type rewritten to ResourcePool and gets no folder, so the entity is
            // created inside the vApp.
            poolRef = InteropHelper.ConvertToMoRef(location.Id);
            if (location is VAppInterop)
            {
               poolRef.Type = ResourcePoolImpl.ClassInfo.TypeName;
               // If the location is a parent VApp, we have no place to assign a FolderRef parameter
               folderRef = null;
            }
         }
         OvfManager ovfManager = new OvfManager(vimClient, vimClient.ServiceContent.OvfManager);
         // Choosing the datastore may also set ResourceMapping on the shared parameters, so it
         // must run before the final spec request, which reads the same parameters object.
         DatastoreInterop datastore = GetImportVAppDatastore(ovfManager, storage, ovfDescriptorContent, host, poolRef,
                                              createImportSpecParams);

         OvfCreateImportSpecResult importSpecResult =
            GetOvfImportSpecResult(ovfManager, ovfDescriptorContent, poolRef, datastore,
                                   createImportSpecParams);

         return importSpecResult;
      }

      /// <summary>
      /// Returns the datastore to import into.
      /// </summary>
      private DatastoreInterop GetImportVAppDatastore(OvfManager ovfManager, StorageResourceInterop storage, string ovfDescriptorContent,
         VMHostInterop host, ManagedObjectReference poolRef, OvfCreateImportSpecParams createImportSpecParams)
      {
         // Picks a datastore in one of three ways: the host's first datastore when none is given;
         // for a datastore cluster, the member with most free space plus a per-VM resource map;
         // otherwise the given datastore.
         DatastoreInterop datastore = null;

         if (storage == null)
         {
            // With no datastores on the host the result stays null, and the import spec is then
            // requested without a datastore.
            DatastoreInterop[] datastores = _client.StorageService.GetDatastore(new[] { host }, null, null, false);
            if (datastores != null && datastores.Length > 0)
            {
               datastore = datastores[0];
            }
         }
         else if (storage is DatastoreClusterInterop)
         {
            // The parsed descriptor is only used to learn whether it describes a vApp.
            var ovfDescriptorResult = ParseOvfDescriptor(ovfManager, ovfDescriptorContent);

            var availableDatastoreList = GetAvailableDatastoreList((DatastoreClusterInterop)storage);

            // Cache the result of GetDatastoreWithMostFreeSpace, because as we add resource mappings, this method may return different datastores each time
            datastore = GetDatastoreWithMostFreeSpace(availableDatastoreList);

            // Only a vApp descriptor gets a resource map. A trial import spec against the chosen
            // datastore lists each child VM with its disk capacity.
            if (ovfDescriptorResult.VirtualApp)
            {
               var importSpecResult = GetOvfImportSpecResult(ovfManager, ovfDescriptorContent, poolRef, datastore,
                  createImportSpecParams);

               // Green light. Go through the entire spec result and built the VM resource map for VApp import.
               var vmInfoList = new List<KeyValuePair<string, long>>();
               CollectVmInfoFromImportSpec((VirtualAppImportSpec)importSpecResult.ImportSpec, "", vmInfoList);
               // Sorted by capacity, largest first, so the largest VMs are placed while the most
               // free space remains.
               vmInfoList.Sort((first, second) => second.Value.CompareTo(first.Value));
               List<OvfResourceMap> resourceMap = CreateVmToDatastoreResourceMap(vmInfoList, availableDatastoreList);

               // Set resource map to the spec params
               createImportSpecParams.ResourceMapping = resourceMap.ToArray();
            }
         }
         else
         {
            // Storage that is neither a datastore cluster nor a datastore makes this cast throw
            // InvalidCastException.
            datastore = (DatastoreInterop)storage;
         }
         return datastore;
      }

      /// <summary>
      /// Places VMs one by one, each on the datastore with the most remaining free KB, then
      /// subtracts that VM's capacity. For example, datastores A (100 GB free) and B (60 GB) with
      /// VMs of 50, 40 and 30 GB give A, then B (A has 50 left), then A (B has 20 left). Free space
      /// may go negative.
      /// </summary>
      private static List<OvfResourceMap> CreateVmToDatastoreResourceMap(List<KeyValuePair<string, long>> vmInfoList, Dictionary<DatastoreInterop, decimal> datastoreList)
      {
         var resourceMap = new List<OvfResourceMap>();

         foreach (var vmInfo in vmInfoList)
         {
            // With no available datastores this returns null, and indexing the dictionary by null
            // throws ArgumentNullException.
            var datastore = GetDatastoreWithMostFreeSpace(datastoreList);
            datastoreList[datastore] -= vmInfo.Value;


            OvfResourceMap rm = new OvfResourceMap
            { Datastore = InteropHelper.ConvertToMoRef(datastore.Id), Source = vmInfo.Key };
            resourceMap.Add(rm);
         }
         return resourceMap;
      }

      /// <summary>
      /// Walks the import spec tree and records one entry per VM. The key is the path of parent
      /// vApp names plus the VM name, such as "web/vm1" for a VM in child vApp "web", and the value
      /// is its disk capacity in KB.
      /// </summary>
      private static void CollectVmInfoFromImportSpec(VirtualAppImportSpec importSpec, string parentName, List<KeyValuePair<string, long>> vmInfoList)
      {
         foreach (ImportSpec importSpecChild in importSpec.Child)
         {
            if (importSpecChild is VirtualMachineImportSpec)
            {
               var vmImportSpec = (importSpecChild as VirtualMachineImportSpec);
               long diskCapacity = 0;

               // Collect all VirtualDisks in the VM.
               foreach (VirtualDeviceConfigSpec deviceConfig in vmImportSpec.ConfigSpec.DeviceChange)
               {
                  // Only virtual disks with flat version 2 backing are counted; other disks add
                  // nothing, so a VM with none records 0.
                  if (deviceConfig.Device is VirtualDisk && deviceConfig.Device.Backing is VirtualDiskFlatVer2BackingInfo)
                  {
                     diskCapacity += ((VirtualDisk)deviceConfig.Device).CapacityInKB;
                  }
               }

               vmInfoList.Add(new KeyValuePair<string, long>(parentName + vmImportSpec.ConfigSpec.Name, diskCapacity));
            }
            else if (importSpecChild is VirtualAppImportSpec)
            {
               var vAppImportSpec = (importSpecChild as VirtualAppImportSpec);
               // Each nested vApp adds its name and "/" to the prefix before its children are
               // visited.
               CollectVmInfoFromImportSpec(vAppImportSpec, parentName + vAppImportSpec.Name + "/", vmInfoList);
            }
         }
      }

      /// <summary>
      /// Asks the server for an import spec; a null datastore is passed on as a null reference.
      /// Call failures are converted, and when the result holds errors only the first one is
      /// reported.
      /// </summary>
      private OvfCreateImportSpecResult GetOvfImportSpecResult(OvfManager ovfManager, string ovfDescriptorContent,
                                                       ManagedObjectReference poolRef, DatastoreInterop datastore,
                                                       OvfCreateImportSpecParams createImportSpecParams)
      {
         OvfCreateImportSpecResult ovfCreateImportSpecResult;
         try
         {
            ovfCreateImportSpecResult = ovfManager.CreateImportSpec(ovfDescriptorContent, poolRef,
                           datastore == null ? null : InteropHelper.ConvertToMoRef(datastore.Id), createImportSpecParams);
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_GetOvfImportSpecResult_ViError", exception);
         }

         if (ovfCreateImportSpecResult.Error != null && ovfCreateImportSpecResult.Error.Length > 0)
         {
            throw _client.ErrorService.CreateException("Client20_VappServiceImpl_ImportVApp_CreateImportSpecError",
                                                      ErrorCategory.InvalidOperation, ovfCreateImportSpecResult.Error[0]);
         }

         return ovfCreateImportSpecResult;
      }

      /// <summary>
      /// Returns an association between all the available standalone datastores in a given datastore cluster.
      /// </summary>
      private Dictionary<DatastoreInterop, decimal> GetAvailableDatastoreList(DatastoreClusterInterop datastoreCluster)
      {
         // Collects the members of one datastore cluster that are Available, each mapped to its
         // free space converted from MB to KB so it matches the disk capacities in KB.
         var availableDatastores = new Dictionary<DatastoreInterop, decimal>();

         var datastorecoresClusters = new Dictionary<string, string>();
         datastorecoresClusters.Add(datastoreCluster.Id, DatastoreClusterImpl.ClassInfo.TypeName);

         PropertyFilterSpec datastorePropertyFilter = null;
         datastorePropertyFilter = _client.StorageService.CreateDatastorePropertyFilterSpec(datastorecoresClusters);

         IEnumerable<ObjectContent> stroageResourceObjectContents = null;
         if (datastorePropertyFilter != null)
         {
            // If no filter can be built, the query is skipped and the result is an empty
            // dictionary.
            stroageResourceObjectContents = _client.QueryService.RetrieveProperties(new[] { datastorePropertyFilter });
         }

         if (stroageResourceObjectContents != null)
         {
            foreach (var objectContent in stroageResourceObjectContents)
            {
               // Only objects of Datastore type are kept; other objects returned by the query are
               // ignored.
               if (objectContent.Obj.Type == DatastoreImpl.ClassInfo.TypeName)
               {
                  // is Datastore
                  Dictionary<String, Object> dataStorePropertyValues =
                     MoGetterHelper.ExtractProperties(objectContent.PropSet);
                  var ds = DatastoreImpl.Create(objectContent.Obj, _client, dataStorePropertyValues, null, null);
                  if (ds.State == DatastoreState.Available)
                     availableDatastores.Add(ds, ds.FreeSpaceMB.ConvertMBToKB());
               }
            }
         }
         return availableDatastores;
      }

      /// <summary>
      /// Returns the datastore with the largest value, or null for an empty map. Starting at -1
      /// lets a datastore with zero free space still be chosen, while one whose tracked space went
      /// below -1 never is. On a tie the first one enumerated wins.
      /// </summary>
      private static DatastoreInterop GetDatastoreWithMostFreeSpace(Dictionary<DatastoreInterop, decimal> datastoreToFreeSpaceMap)
      {
         DatastoreInterop datastore = null;
         decimal maxFreeSpace = -1;
         foreach (var pair in datastoreToFreeSpaceMap)
         {
            if (maxFreeSpace < pair.Value)
            {
               maxFreeSpace = pair.Value;
               datastore = pair.Key;
            }
         }
         return datastore;
      }

      /// <summary>
      /// Asks the server whether the host can run the descriptor. Call failures are converted, and
      /// the first reported error aborts the import.
      /// </summary>
      private void ValidateHost(EvteTo.Vim.VimClient vimClient, string ovfDescriptorContent, ManagedObjectReference hostRef)
      {
         OvfValidateHostParams validateHostParams = new OvfValidateHostParams();
         validateHostParams.DeploymentOption = "";
         validateHostParams.Locale = _client.ConnectivityService.CurrentUserSession.Locale;

         OvfManager ovfManager = new OvfManager(vimClient, vimClient.ServiceContent.OvfManager);

         OvfValidateHostResult validateHostResult;

         try
         {
            validateHostResult = ovfManager.ValidateHost(ovfDescriptorContent, hostRef, validateHostParams);
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_ValidateHost_ViError", exception);
         }
         if (validateHostResult.Error != null && validateHostResult.Error.Length > 0)
         {
            throw _client.ErrorService.CreateException("Client20_VappServiceImpl_ImportVApp_ValidateHostError",
                                                      ErrorCategory.InvalidOperation, validateHostResult.Error[0]);
         }
      }

      /// <summary>
      /// Parses the descriptor on the server with an empty deployment option and the session
      /// locale; the first reported error aborts.
      /// </summary>
      private OvfParseDescriptorResult ParseOvfDescriptor(OvfManager ovfManager, string ovfDescriptorContent)
      {
         OvfParseDescriptorParams parseDescriptorParams = new OvfParseDescriptorParams();
         parseDescriptorParams.DeploymentOption = "";
         parseDescriptorParams.Locale = _client.ConnectivityService.CurrentUserSession.Locale;
         OvfParseDescriptorResult ovfDescriptorResult;
         try
         {
            ovfDescriptorResult = ovfManager.ParseDescriptor(ovfDescriptorContent, parseDescriptorParams);
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_ParseOvfDescriptor_ViError", exception);
         }
         if (ovfDescriptorResult.Error != null && ovfDescriptorResult.Error.Length > 0)
         {
            throw _client.ErrorService.CreateException("Client20_VappServiceImpl_ParseOvfDescriptor_Error",
                                                      ErrorCategory.InvalidOperation, ovfDescriptorResult.Error[0]);
         }

         return ovfDescriptorResult;
      }

      /// <summary>
      /// Creates a new VApp with the given name in the specified VI container.
      /// </summary>
      /// <param name="location"></param>
      /// <param name="name"></param>
      /// <param name="numCpuShares"></param>
      /// <param name="cpuReservationMhz"></param>
      /// <param name="cpuExpandableReservation"></param>
      /// <param name="cpuLimitMhz"></param>
      /// <param name="cpuSharesLevel"></param>
      /// <param name="numMemShares"></param>
      /// <param name="memReservationMB"></param>
      /// <param name="memExpandableReservation"></param>
      /// <param name="memLimitMB"></param>
      /// <param name="memSharesLevel"></param>
      /// <exception cref="ArgumentNullException">Occurs when mandatory parameters are not specified.</exception>
      public TaskInterop NewVApp(VIContainerInterop location, string name, int? numCpuShares,
                                      long? cpuReservationMhz, bool? cpuExpandableReservation, long? cpuLimitMhz,
                                      ViCore.Types.V1.SharesLevel? cpuSharesLevel, int? numMemShares,
                                      long? memReservationMB, bool? memExpandableReservation,
                                      long? memLimitMB, ViCore.Types.V1.SharesLevel? memSharesLevel)
      {
         // Only a location and a non-empty name are required; each resource value left null is
         // passed as null to UpdateResourceConfigSpec40.
         AssertApiVersion();
         if (location == null)
         {
            throw new ArgumentNullException("location");
         }

         if (String.IsNullOrEmpty(name))
         {
            throw new ArgumentException("name");
         }

         try
         {
            // If the container is a VMHost we need to check if it's within a cluster.
            if (location is VMHostInterop)
            {
               // Every cluster is fetched with its host list and scanned for the location's id;
               // the first cluster that contains the host becomes the location.
               var propertyNames = new Dictionary<string, ApiVersion> { { "host", ApiVersion.Unknown } };
               var clusters = _client.QueryService.RetrieveContent("ClusterComputeResource", propertyNames, null);

               var foundTheVMHostCluster = false;
               ManagedObjectReference clusterManagedObjectRef = null;
               if (clusters != null)
               {
                  foreach (ObjectContent c in clusters)
                  {
                     var hostProperty = Array.Find(c.PropSet, obj => obj.Name == "host");
                     var hosts = (ManagedObjectReference[])hostProperty.Val;
                     foreach (ManagedObjectReference host in hosts)
                     {
                        if (InteropHelper.ConvertToStringId(host) == location.Id)
                        {
                           foundTheVMHostCluster = true;
                           clusterManagedObjectRef = c.Obj;
                        }
                     }
                     if (foundTheVMHostCluster)
                     {
                        break;
                     }
                  }
               }

               // If the VMHost is within a cluster use the cluster's root respool
               if (foundTheVMHostCluster)
               {
                  // The scope sets Exception as the terminating type for the lookup made inside
                  // it.
                  using (
                     var ecs = new ErrorCallbackScope(
                        new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
                  {
                     var clusterInterop = _client.InventoryService.GetCluster(
                        new[] { InteropHelper.ConvertToStringId(clusterManagedObjectRef) }, null, null, true, null, null);
                     location = clusterInterop[0];
                  }
               }
            }

            // If it's VMHost or Cluster get its root resource pool.
            if (location is VMHostInterop || location is ClusterInterop)
            {
               // A host or cluster is replaced by its pool named "Resources", because the new vApp
               // is created under a resource pool.
               using (
                  var ecs = new ErrorCallbackScope(
                     new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
               {
                  var resourcePool = _client.InventoryService.GetResourcePool(null, new[] { "Resources" },
                                                                              new List<VIContainerInterop> { location }, false, null);
                  location = resourcePool[0];
               }
            }

            EvteTo.Vim.SharesLevel? currentCpuSharesLevel = null;
            if (cpuSharesLevel.HasValue)
            {
               // Levels are mapped between the two enums by name, ignoring case; a name missing
               // from the target enum makes Enum.Parse throw ArgumentException.
               currentCpuSharesLevel = (EvteTo.Vim.SharesLevel)Enum.Parse(typeof(EvteTo.Vim.SharesLevel), cpuSharesLevel.Value.ToString(), true);
            }
            EvteTo.Vim.SharesLevel? currentMemSharesLevel = null;
            if (memSharesLevel.HasValue)
            {
               currentMemSharesLevel = (EvteTo.Vim.SharesLevel)Enum.Parse(typeof(EvteTo.Vim.SharesLevel), memSharesLevel.Value.ToString(), true);
            }

            // The spec starts from defaults and the supplied values are applied on top of it.
            ResourceConfigSpec resourceConfigSpec = ComputeResourceServiceImpl.GetDefaultResourceConfigSpec();
            ResourceConfigSpec resPoolSpec = ComputeResourceServiceImpl.UpdateResourceConfigSpec40(resourceConfigSpec,
                                                                                numCpuShares, cpuReservationMhz,
                                                                                cpuExpandableReservation,
                                                                                cpuLimitMhz,
                                                                                currentCpuSharesLevel,
                                                                                numMemShares, memReservationMB,
                                                                                memExpandableReservation,
                                                                                memLimitMB,
                                                                                currentMemSharesLevel);
            ManagedObjectReference folderRef = null;
            // A vApp location, or one nested in a vApp, gets no folder; any other location uses
            // its datacenter's "vm" folder.
            var parentVApp = ((InventoryItemImpl)location).GetNearestParentOfType<VAppInterop>(VAppImpl.ClassInfo.TypeName);
            if (!(location is VAppInterop) && parentVApp == null)
            {
               // if we use VApp GetFolder will throw an exception because we can execute
               // GetFolder only on DataCenter location - thus the if condition
               var folder =
                  ((InventoryItemImpl)location).GetNearestParentOfType<DatacenterInterop>(DatacenterImpl.ClassInfo.TypeName);
               folderRef =
                  InteropHelper.ConvertToMoRef(
                     _client.InventoryService.GetFolder(null, new[] { "vm" }, new List<VIContainerInterop> { folder }, false)[0].Id);
            }

            VAppConfigSpec vAppConfigSpec = new VAppConfigSpec();

            // Delay the creation of the new vApp until the Task is created and it actually needs to execute.
            TaskInterop task = ClientSideTaskImpl.Run(null, null, (a, b) =>
               {
                  // The task body uses the location as finally adjusted and returns a VAppImpl
                  // built from the connection id and the new reference.
                  var nonTypedResPool = new ResourcePool(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(location.Id));
                  ManagedObjectReference vmmor = nonTypedResPool.CreateVApp(MoServiceImpl.EncodeViName(name), resPoolSpec, vAppConfigSpec, folderRef);
                  return new VAppImpl(DistinguishedName.AppendRdn(_client.ConnectionId, "VApp", InteropHelper.ConvertToStringId(vmmor)));
               });

            return task;
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_NewVApp_Error", exception);
         }
      }

      /// <summary>
      /// A missing name falls back to the source vApp's name, and location is required. The
      /// datastore and location are filled in step by step below before the clone is started.
      /// </summary>
      public TaskInterop CopyVApp(VAppInterop vAppToCopy, string name, VIContainerInterop location, VMHostInterop destinationHost, DatastoreInterop datastore, bool runAsynch)
      {
         AssertApiVersion();

         if (location == null)
         {
            throw new ArgumentNullException("location");
         }

         if (string.IsNullOrEmpty(name))
         {
            name = vAppToCopy.Name;
         }

         CmdletTaskInfoProvider taskInfoProvider = null; // Extracted for readability purposes

         try
         {
            // The order of these 'if' statements is important because they fill out the missing parameters to create a valid spec.
            // 'location' may be adjusted by the later 'if' statements :
            // - If neither datastore no destinationHost are specified - use the first datastore available in the destination container and continue
            // - If the destination container is VMHost - adjust 'location' if it's part of a cluster and use the cluster as destination
            // - If the destination container is a VMHost or Cluster - adjust 'location' to be the topmost resource pool

            if (datastore == null && destinationHost != null)
            {
               // A host given without a datastore supplies the datastore; GetFirstDatastore throws
               // NotFound when it has none.
               datastore = GetFirstDatastore(destinationHost);
            }

            // If destination container is VMHost
            if (location is VMHostInterop)
            {
               if (datastore == null)
               {
                  datastore = GetFirstDatastore(location);
               }

               // check for Cluster and adjust location
               location = AdjustLocationIfInCluster(location);
            }

            // If destination container is a VMHost or a Cluster
            if (location is VMHostInterop || location is ClusterInterop)
            {
               if (datastore == null)
               {
                  datastore = GetFirstDatastore(location);
               }

               // Use root resource pool
               location = AdjustLocationToRootResourcePool(location);
            }

            // Looked up after location has been adjusted, so the datacenter belongs to the final
            // container.
            var datacenter = ((InventoryItemImpl)location).GetNearestParentOfType<DatacenterInterop>(DatacenterImpl.ClassInfo.TypeName);

            // FindAppropriateDatastore either returns a datastore or throws, so the clone spec
            // always gets one.
            if (datastore == null)
            {
               // only the destination container was specified - pick the first datastore available under it
               datastore = FindAppropriateDatastore(location);
            }

            VAppInterop parent = ((InventoryItemImpl)location).GetNearestParentOfType<VAppInterop>(VAppImpl.ClassInfo.TypeName);

            VAppCloneSpec vmCloneSpec = GetVAppCloneSpec(location, datastore, destinationHost, parent, datacenter);

            // start copying vApp as Task
            VirtualApp vApp = new VirtualApp(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vAppToCopy.Id));
            // The returned reference identifies the server task and becomes the Task distinguished
            // name below.
            ManagedObjectReference nfcLeaseRef = vApp.CloneVApp_Task(MoServiceImpl.EncodeViName(name), InteropHelper.ConvertToMoRef(location.Id), vmCloneSpec);

            // Prep the task creation procedure
            TaskServiceImpl service = _client.TaskService;
            string taskDname = DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(nfcLeaseRef));
            if (taskInfoProvider == null)
            {
               taskInfoProvider = new CmdletTaskInfoProvider(t => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.CLONE_VAPP, runAsynch));
            }

            // The clone runs as a server task; the provider labels it as a vApp clone and records
            // whether the caller asked to run asynchronously.
            return service.GetTaskById(taskDname, taskInfoProvider);
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VappServiceImpl_CopyVApp_Error", exception);
         }
      }

      /// <summary>
      /// The spec's Location holds the target datastore. A folder is set only outside vApps, and a
      /// host only when one is given.
      /// </summary>
      private VAppCloneSpec GetVAppCloneSpec(VIContainerInterop location, DatastoreInterop datastore, VMHostInterop destinationHost, VAppInterop parentVApp, DatacenterInterop datacenter)
      {
         VAppCloneSpec vmCloneSpec = new VAppCloneSpec();
         vmCloneSpec.Location = InteropHelper.ConvertToMoRef(datastore.Id);

         // VMFolder could be specified only when vm is added to the corresponding VMFolder.
         if (parentVApp == null && !(location is VAppInterop))
         {
            var vmFolderRef = _client.InventoryService.GetFolder(null, new[] { "vm" }, new List<VIContainerInterop> { datacenter }, false)[0];
            ManagedObjectReference datacenterVmFolder = InteropHelper.ConvertToMoRef(vmFolderRef.Id);

            vmCloneSpec.VmFolder = datacenterVmFolder;
         }

         if (destinationHost != null)
         {
            // destinationHost is optional.
            // When null then the clone operation will respect the host associated with each individual VM in the vApp.
            vmCloneSpec.Host = InteropHelper.ConvertToMoRef(destinationHost.Id);
         }
         return vmCloneSpec;
      }

      /// <summary>
      /// Uses the first datastore of the location's nearest cluster, or else of the host of its
      /// nearest compute resource.
      /// </summary>
      private DatastoreInterop FindAppropriateDatastore(VIContainerInterop location)
      {
         DatastoreInterop datastore;
         ClusterInterop cluster = ((InventoryItemImpl)location).GetNearestParentOfType<ClusterInterop>(ClusterImpl.ClassInfo.TypeName);
         if (cluster != null)
         {
            datastore = GetFirstDatastore(cluster);
         }
         else
         {
            var computeResource = ((InventoryItemImpl)location).GetNearestParentOfType<ComputeResourceImpl>(ComputeResourceImpl.ClassInfo.TypeName);
            datastore = GetFirstDatastore(computeResource.Host);
         }

         return datastore;
      }

      /// <summary>
      /// Replaces a host or cluster with its pool named "Resources", taking the first match.
      /// </summary>
      private VIContainerInterop AdjustLocationToRootResourcePool(VIContainerInterop location)
      {
         using (var ecs = new ErrorCallbackScope(
            new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
         {
            List<ResourcePoolInterop> resourcePool = _client.InventoryService.GetResourcePool(null, new[] { "Resources" },
                                                                           new List<VIContainerInterop> { location }, false, null);
            location = resourcePool[0];
         }

         return location;
      }

      /// <summary>
      /// Scans every cluster's host list for the location's id. A host inside a cluster is replaced
      /// by that cluster, and any other location is returned unchanged.
      /// </summary>
      private VIContainerInterop AdjustLocationIfInCluster(VIContainerInterop location)
      {
         var propertyNames = new Dictionary<string, ApiVersion> { { "host", ApiVersion.Unknown } };
         var clusters = _client.QueryService.RetrieveContent("ClusterComputeResource", propertyNames, null);

         var foundTheVMHostCluster = false;
         ManagedObjectReference clusterManagedObjectRef = null;
         if (clusters != null)
         {
            foreach (ObjectContent c in clusters)
            {
               var hosts = (ManagedObjectReference[])Array.Find(c.PropSet, obj => obj.Name == "host").Val;

               foreach (ManagedObjectReference host in hosts)
               {
                  if (InteropHelper.ConvertToStringId(host) == location.Id)
                  {
                     foundTheVMHostCluster = true;
                     clusterManagedObjectRef = c.Obj;
                  }
               }
               if (foundTheVMHostCluster)
               {
                  break;
               }
            }
         }

         if (foundTheVMHostCluster)
         {
            using (var ecs = new ErrorCallbackScope(
                     new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
            {
               var clusterInterop = _client.InventoryService.GetCluster(new[] { InteropHelper.ConvertToStringId(clusterManagedObjectRef) }, null, null, true, null, null);
               location = clusterInterop[0];
            }
         }

         return location;
      }

      /// <summary>
      /// Returns the first datastore the storage service lists for the object; with none it throws
      /// NotFound naming the object.
      /// </summary>
      private DatastoreInterop GetFirstDatastore(VIObjectInterop location)
      {
         IList<VIObjectCoreInterop> param = new[] { location };
         DatastoreInterop[] datastores = _client.StorageService.GetDatastore(param, null, null, false);
         if (datastores != null && datastores.Length > 0)
         {
            return datastores[0];
         }

         throw new NotFound("Client20_VappServiceImpl_GetFirstDatastore_NoDatastores", ErrorCategory.ObjectNotFound,
                            String.Format(ViCore.Impl.Resources.Strings.Client20_VappServiceImpl_GetFirstDatastore_NoDatastores, location.Name),
                            VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
      }

      /// <summary>
      /// Every public vApp operation that calls this needs API 4.0 or later.
      /// </summary>
      internal void AssertApiVersion()
      {
         if (!_client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            throw new NotSupported("Client20_VappServiceImpl_AssertApiVersion_NotSupported",
                                   ErrorCategory.InvalidOperation,
                                   ViCore.Impl.Resources.Strings.Client20_VappServiceImpl_NewVApp_NotSupported,
                                   VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }
      }

      /// <summary>
      /// Changes resource configuration and/or vApp name of a specified VApp instance.
      /// </summary>
      /// <param name="target"></param>
      /// <param name="name"></param>
      /// <param name="numCpuShares"></param>
      /// <param name="cpuReservationMhz"></param>
      /// <param name="cpuExpandableReservation"></param>
      /// <param name="cpuLimitMhz"></param>
      /// <param name="cpuSharesLevel"></param>
      /// <param name="numMemShares"></param>
      /// <param name="memReservationMB"></param>
      /// <param name="memExpandableReservation"></param>
      /// <param name="memLimitMB"></param>
      /// <param name="memSharesLevel"></param>
      public VAppInterop SetVApp(VAppInterop target, string name, int? numCpuShares,
                      long? cpuReservationMhz, bool? cpuExpandableReservation, long? cpuLimitMhz,
                      ViCore.Types.V1.SharesLevel? cpuSharesLevel, int? numMemShares,
                      long? memReservationMB, bool? memExpandableReservation,
                      long? memLimitMB, ViCore.Types.V1.SharesLevel? memSharesLevel)
      {
         // A null name passes through to UpdateConfig; only an empty string is rejected.
         _client.ConnectivityService.TryVerifyIsConnected();

         if (target == null)
         {
            throw new ViError("Client20_VAppServiceImpl_SetVApp_VAppNotSpecified", ErrorCategory.InvalidArgument,
                          ViCore.Impl.Resources.Strings.Client20_VAppServiceImpl_SetVApp_VAppNotSpecified, VimExceptionSeverity.Error,
                          null, null, null, _client.ConnectionId);
         }

         if (name == "")
         {
            throw new ViError("Client20_VAppServiceImpl_SetVApp_NameNotSpecified", ErrorCategory.InvalidArgument,
                          ViCore.Impl.Resources.Strings.Client20_VAppServiceImpl_SetVApp_NameNotSpecified, VimExceptionSeverity.Error,
                          null, null, null, _client.ConnectionId);
         }

         EvteTo.Vim.SharesLevel? currentCpuShareLevel = null;

         if (cpuSharesLevel.HasValue)
         {
            currentCpuShareLevel = (EvteTo.Vim.SharesLevel)Enum.Parse(typeof(EvteTo.Vim.SharesLevel), cpuSharesLevel.Value.ToString(), true);
         }

         EvteTo.Vim.SharesLevel? currentMemSharesLevel = null;

         if (memSharesLevel.HasValue)
         {
            currentMemSharesLevel = (EvteTo.Vim.SharesLevel)Enum.Parse(typeof(EvteTo.Vim.SharesLevel), memSharesLevel.Value.ToString(), true);
         }

         // The config of every VirtualApp is fetched and searched by reference value; the first
         // property is the config because it is the only one requested.
         var propertyNames = new Dictionary<string, ApiVersion> { { "config", ApiVersion.v40 } };

         var vApps = _client.QueryService.RetrieveContent("VirtualApp", propertyNames, null);

         ResourceConfigSpec currentResourceConfigSpec = null;
         string targetVmRef = InteropHelper.ConvertToMoRef(target.Id).Value;
         foreach (ObjectContent c in vApps)
         {
            if (c.Obj.Value == targetVmRef)
            {
               currentResourceConfigSpec = (ResourceConfigSpec)c.PropSet[0].Val;
               // Both allocations drop their overhead limit, so the spec sent back does not carry
               // that value.
               currentResourceConfigSpec.CpuAllocation.OverheadLimit = null;
               currentResourceConfigSpec.MemoryAllocation.OverheadLimit = null;
               break;
            }
         }

         if (currentResourceConfigSpec == null)
         {
            throw new ViError("Client20_VAppServiceImpl_SetVApp_RetrieveConfigurationFailed", ErrorCategory.InvalidArgument,
                          ViCore.Impl.Resources.Strings.Client20_VAppServiceImpl_SetVApp_RetrieveConfigurationFailed, VimExceptionSeverity.Error,
                          null, null, null, _client.ConnectionId);
         }

         // The supplied values are applied onto the vApp's current settings, so settings that are
         // not given keep their present values.
         ResourceConfigSpec resourceConfigSpec = ComputeResourceServiceImpl.UpdateResourceConfigSpec40(
            currentResourceConfigSpec, numCpuShares, cpuReservationMhz, cpuExpandableReservation, cpuLimitMhz, currentCpuShareLevel, numMemShares,
            memReservationMB, memExpandableReservation, memLimitMB, currentMemSharesLevel);

         VirtualApp updateTargetVApp;
         try
         {
            updateTargetVApp = new VirtualApp(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(target.Id));
            updateTargetVApp.UpdateConfig(name, resourceConfigSpec);
         }
         catch (SoapException soapException)
         {
            // A SOAP fault whose detail text is exactly "Invalid fault" gets its own error; other
            // SOAP faults are converted, and exceptions of other types propagate unchanged.
            if (soapException.Detail.InnerText == "Invalid fault")
            {
               // this looks like a mandatory parameter was not provided
               throw new ViError("Client20_VAppServiceImpl_SetVApp_UpdateConfigurationFailed", ErrorCategory.InvalidOperation,
                             ViCore.Impl.Resources.Strings.Client20_VAppServiceImpl_SetVApp_UpdateConfigurationFailed,
                             VimExceptionSeverity.Error, null, soapException, null, _client.ConnectionId);
            }
            throw _client.ErrorService.ConvertRawServerException("Client20_VAppServiceImpl_SetVApp_UpdateConfigurationFailed", soapException);
         }
         // The vApp is read afresh, with its new name and settings.
         _client.MoCacheService.InvalidateCacheByType(typeof(VAppInterop));
         // Every cached vApp is invalidated first, so this new object reads the updated name and
         // settings.
         return new VAppImpl(target.Uid);
      }

      /// <param name="vApp"></param>
      /// <param name="deleteFromDisk"></param>
      /// <param name="shouldRunAsync"></param>
      /// <exception cref="VimException">General exception for all faults</exception>
      public TaskInterop RemoveVApp(VAppInterop vApp, bool deleteFromDisk, bool shouldRunAsync)
      {
         // deleteFromDisk chooses between destroying the vApp and only unregistering it; either
         // way the server task is returned through the task service.
         CmdletTaskInfoProvider taskInfoCreator = null; // Extracted for readability purposes

         _client.ConnectivityService.TryVerifyIsConnected();
         AssertApiVersion();

         try
         {
            if (taskInfoCreator == null)
            {
               taskInfoCreator = new CmdletTaskInfoProvider(t => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_VAPP, shouldRunAsync));
            }
            VirtualApp targetVApp = new VirtualApp(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vApp.Id));

            ManagedObjectReference removeTaskMoRef;
            if (deleteFromDisk)
            {
               removeTaskMoRef = targetVApp.Destroy_Task();
            }
            else
            {
               removeTaskMoRef = targetVApp.unregisterVApp_Task();
            }

            TaskInterop removeTask = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId,
                                                                                             "Task", InteropHelper.ConvertToStringId(removeTaskMoRef)), taskInfoCreator);

            return removeTask;
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VAppServiceImpl_RemoveVApp_Error", exception);
         }
      }

      /// <summary>
      /// Start a vApp
      /// </summary>
      /// <param name="vApp"></param>
      /// <param name="runAsync"></param>
      /// <exception cref="VimException">General exception for all faults</exception>
      public TaskInterop StartVApp(VAppInterop vApp, bool runAsync)
      {
         // Powers the vApp on as a server task; the provider records whether the caller asked to
         // run asynchronously.
         CmdletTaskInfoProvider taskInfoCreator = null; // Extracted for readability purposes

         _client.ConnectivityService.TryVerifyIsConnected();
         AssertApiVersion();

         try
         {
            if (taskInfoCreator == null)
            {
               taskInfoCreator = new CmdletTaskInfoProvider(t => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.START_VAPP, runAsync));
            }
            VirtualApp targetVApp = new VirtualApp(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vApp.Id));

            ManagedObjectReference taskMoRef = targetVApp.PowerOnVApp_Task();

            TaskInterop task = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId,
                                                                                             "Task", InteropHelper.ConvertToStringId(taskMoRef)), taskInfoCreator);

            return task;
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VAppServiceImpl_StartVApp_Error", exception);
         }
      }

      /// <summary>
      /// Stop a vApp 
      /// </summary>
      /// <param name="vApp"></param>
      /// <param name="force"></param>
      /// <param name="runAsynch"></param>
      /// <exception cref="VimException">General exception for all faults</exception>
      public TaskInterop StopVApp(VAppInterop vApp, bool force, bool runAsynch)
      {
         // force is passed straight to the power-off call; the result is the server task wrapped
         // by the task service.
         CmdletTaskInfoProvider taskInfoCreator = null; // Extracted for readability purposes

         _client.ConnectivityService.TryVerifyIsConnected();
         AssertApiVersion();

         try
         {
            if (taskInfoCreator == null)
            {
               taskInfoCreator = new CmdletTaskInfoProvider(t => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.STOP_VAPP, runAsynch));
            }
            VirtualApp targetVApp = new VirtualApp(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vApp.Id));

            ManagedObjectReference taskMoRef = targetVApp.PowerOffVApp_Task(force);

            TaskInterop task = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId,
                                                                                             "Task", InteropHelper.ConvertToStringId(taskMoRef)), taskInfoCreator);

            return task;
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VAppServiceImpl_StartVApp_Error", exception);
         }
      }

      /// <summary>
      /// Replaces invalid characters with underscores.
      /// </summary>
      /// <param name="name"></param>
      /// <returns>The saitized file name.</returns>
      private static string GetSafeFileName(string name)
      {
         // The set of invalid characters depends on the platform, and each occurrence is replaced,
         // so the result is always the same length as the input.
         string sanitizedName = name;
         foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
         {
            sanitizedName = sanitizedName.Replace(invalidChar, '_');
         }
         return sanitizedName;
      }

      public TaskInterop MoveVApp(VAppInterop vApp, VIContainerInterop destination, bool runAsynch)
      {
         TaskInterop moveTask;

         // A vApp, resource pool, host or cluster destination moves the vApp as a resource pool. A
         // VM-type folder or a datacenter moves it into a folder. Any other destination throws an
         // error naming its type.
         var isTargetAResourcePool = (destination is VAppInterop || destination is ResourcePoolInterop ||
                                      destination is VMHostInterop || destination is ClusterInterop);

         var isTargeAFolder = (destination is FolderInterop && (destination as FolderInterop).Type == ViCore.Types.V1.Inventory.FolderType.VM
                               || destination is DatacenterInterop);

         if (isTargetAResourcePool)
         {
            moveTask = MoveVAppIntoResourcePool(vApp, destination, runAsynch);
         }
         else if (isTargeAFolder)
         {
            moveTask = MoveVAppIntoFolder(vApp, destination, runAsynch);
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VappServiceImpl_MoveVApp_InvalidDestinationContainer", ErrorCategory.InvalidArgument,
               vApp, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
               ResourceHelper.ResourceService, _client.ConnectionId,
               destination.GetType().Name);
         }
         return moveTask;
      }

      private TaskInterop MoveVAppIntoFolder(VAppInterop vApp, VIContainerInterop destination, bool isRequestedAsync)
      {
         // Both sides must be in the same datacenter. The destination is adjusted as for a VM, and
         // the move task is wrapped so its result is the vApp fetched again after the move.
         _client.ConnectivityService.TryVerifyIsConnected();
         AssertMoveVAppIntoFolderParameters(vApp, destination);
         var taskInfoProvider = new CmdletTaskInfoProvider(t =>
            new MoveTaskInfoImpl(CmdletTaskNameListViCore.MOVE_VAPP, isRequestedAsync, new VIObjectInterop[] { vApp }, destination));
         VIContainerInterop adjustedDestination =
            _client.InventoryService.GetAdjustedMoveDestination(typeof (VirtualMachineImpl), vApp, destination);
         TaskInterop moveTask = _client.ComputeResourceService.MoveIntoFolder(vApp, adjustedDestination, taskInfoProvider);

         return
            ClientSideTaskImpl.Run(null, moveTask, null, (a, b) => _client.MoService.GetMoById<VAppInterop>(vApp.Id));
      }

      private TaskInterop MoveVAppIntoResourcePool(VAppInterop vApp, VIContainerInterop destination, bool isRequestedAsync)
      {
         // The move runs as a resource pool move, and that task is returned unchanged.
         TaskInterop moveTask = _client.ComputeResourceService.MoveResourcePool(vApp, destination, isRequestedAsync);
         return moveTask;
      }

      private void AssertMoveVAppIntoFolderParameters(VAppInterop vAppToMove, VIContainerInterop destination)
      {
         // Datacenters are compared by Id; a datacenter destination is used directly, while any
         // other destination is resolved to its parent datacenter.
         DatacenterInterop vmDC = ContainerGetter<DatacenterInterop>.GetMoParentByType(vAppToMove);
         DatacenterInterop destinationDC = destination as DatacenterInterop ?? ContainerGetter<DatacenterInterop>.GetMoParentByType(destination);
         if (vmDC.Id != destinationDC.Id)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VappServiceImpl_MoveVApp_MoveBetweenDatacenters", ErrorCategory.InvalidArgument, null, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }
      }

      #endregion
   }
}
