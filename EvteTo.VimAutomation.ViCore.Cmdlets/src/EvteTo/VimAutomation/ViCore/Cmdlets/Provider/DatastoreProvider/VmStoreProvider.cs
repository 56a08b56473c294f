using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Provider;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Net;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.Exceptions;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using PsExceptionHelper = EvteTo.VimAutomation.Sdk.Util10Ps.ErrorHandling.ExceptionHelper;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider.DatastoreProvider
{
    /// <summary>
    /// A provider for datastore management with integrated support for multiple VI servers
    /// </summary>
    [CmdletProvider(ProviderName, ProviderCapabilities.ShouldProcess)]
    public class VmStoreProvider : VimBaseNavigationProvider
   {
      #region Constants

      public const string ProviderName = "VimDatastore";
      #endregion

      #region Private Data Members

      private VmStoreProviderCache _providerCache = new VmStoreProviderCache();

      private static DatastoreDynamicParams _newPsDriveDynamicParams = new DatastoreDynamicParams();
      
      #endregion

      #region Public Methods

      /// <summary>
      /// Creates a new datastore drive/provider
      /// </summary>
      /// <param name="requestedDrive">The object containing parameters of the requested drive</param>
      /// <returns>The created datastore drive/provider</returns>
      protected override PSDriveInfo NewDrive(PSDriveInfo requestedDrive)
      {
         InventoryDriveInfo driveInfo = null;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            try
            {
            if (requestedDrive is DatastoreDriveInfo)
            {
               // A drive that is already a DatastoreDriveInfo, such as the defaults from
               // InitializeDefaultDrives, is registered as it is, without resolving any item.
               driveInfo = (DatastoreDriveInfo)requestedDrive;
            }
            else if (_newPsDriveDynamicParams.Datastore != null) // If user has specified a datastore parameter the datastore
            {                                                 // will be the root of the drive
               string drivePath = "\\";
               driveInfo = CreateVimProviderDrive(requestedDrive, drivePath, (VIObjectInterop)_newPsDriveDynamicParams.Datastore);
            }
            else // For all other cases the drive path will be the provider root if no datastore parameter is specified
            {
               // Get the path from the New-PsDrive command, normalize it and 
               // get the drive that manage this path and the VIObject for this path.
               string drivePath = requestedDrive.Root;            
               drivePath = NormalizePath(drivePath);
               // The registry resolves which registered drive owns the normalized root. The item
               // under that root becomes the object the new drive is anchored to.
               VimProviderDriveInfo vimDrive = DriveRegistry.DatastoreDrives.GetDriveByPath(drivePath);
               VIObjectCoreInterop drivePathItem = vimDrive.GetItem(drivePath);
               driveInfo = CreateVimProviderDrive(requestedDrive, drivePath, drivePathItem);
            }

            if (driveInfo != null)
            {
               // Every drive that was created is registered so that GetDriveByPath can map later
               // paths back to it. RemoveDrive unregisters it by name.
               DriveRegistry.DatastoreDrives.RegisterDrive(driveInfo);
            }
            }
            finally
            {
            // The dynamic parameter object is static and shared. NewDriveDynamicParameters hands
            // out this same instance for PowerShell to fill in. It is replaced after every drive
            // creation, failed or not, so that a Datastore value does not carry over into the next
            // New-PSDrive call.
            _newPsDriveDynamicParams = new DatastoreDynamicParams();
            }
         }

         return driveInfo;
      }

      /// <summary>
      /// Accepts a server, a container or a datastore as the root location; any other object, or
      /// null, raises a PathException for an invalid root.
      /// </summary>
      private DatastoreDriveInfo CreateVimProviderDrive(PSDriveInfo requestedDrive, string rootPath, VIObjectCoreInterop location)
      {
         if (location == null ||
             !(location is VIServerInterop || location is Interop.V1.Inventory.VIContainerInterop || location is Interop.V1.DatastoreManagement.DatastoreInterop))
         {
            throw ExceptionHelper.CreateClientSideException("Core_InventoryProvider_NewDrive_InvalidRoot", ErrorCategory.InvalidArgument, null, null, typeof(PathException), ResourceHelper.ResourceService, null);
         }
         // A server rewrites both the location and the root path; a container or a datastore is
         // the root item itself, under its own root path.
         GetPSDrivePathAndLocation(ref location, ref rootPath);
         return new DatastoreDriveInfo(requestedDrive.Name, requestedDrive.Provider, rootPath, requestedDrive.Description,
                                       requestedDrive.Credential, location);
      }

      /// <summary>
      /// Removes a datastore drive/provider.
      /// </summary>
      /// <param name="driveInfo">The drive to remove.</param>
      /// <returns>The removed drive.</returns>
      protected override PSDriveInfo RemoveDrive(PSDriveInfo driveInfo)
      {
         PSDriveInfo driveToRemove = null;
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            driveToRemove = DriveRegistry.DatastoreDrives.UnregisterDrive(driveInfo.Name);
         }
         return driveToRemove;
      }

      /// <summary>
      /// Creates dynamic parameters for the New-Drive cmdlet.
      /// </summary>
      /// <returns>the cmdlet parameters.</returns>
      protected override object NewDriveDynamicParameters()
      {
         object dynamicParameters;
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // The instance returned here is the one NewDrive reads after PowerShell binds the
            // user's values onto it.
            dynamicParameters = _newPsDriveDynamicParams;
         }
         return dynamicParameters;
      }

      /// <summary>
      /// Gets the default drives for the provider.
      /// </summary>
      /// <returns>Default provider drives.</returns>
      protected override Collection<PSDriveInfo> InitializeDefaultDrives()
      {
         Collection<PSDriveInfo> defaultVmStoresDrives = 
            new Collection<PSDriveInfo>();

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            defaultVmStoresDrives.Add(new DatastoreDriveInfo("vmstores",
                                                                ProviderInfo,
                                                                "\\",
                                                                Strings.Core_DatastoreProvider_RootDriveDescription,
                                                                null,
                                                                null));

            // This drive is rooted at a fixed "\\LastConnectedVCenterServer" path instead of the
            // provider root that "vmstores" uses.
            defaultVmStoresDrives.Add(new DatastoreDriveInfo("vmstore",
                                                                  ProviderInfo,
                                                                  "\\LastConnectedVCenterServer",
                                                                  Strings.Core_DatastoreProvider_LastVIServerDriveDescription,
                                                                  null,
                                                                  null));
         }
         return defaultVmStoresDrives;
      }

       /// <summary>
       /// Gets the VmStore provider item for the specified path.
       /// </summary>
       /// <param name="path">The path of the item that should be retrieved.</param>
      protected override void GetItem(string path)
      {

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            if (IsValidPath(path))
            {
               // A bare drive path ("drive:") is answered from PSDriveInfo without touching the
               // cache. This is why ItemExists and IsItemContainer return true for it as well.
               if (IsDrivePath(path))
               {
                  WriteItemObject(PSDriveInfo, path, true);
               }
               else
               {
                  // Normaliza the path
                  path = NormalizePath(path);
                  // Search the path into the provider cache to retrieve the item
                  VIObjectCoreInterop pathContent = _providerCache.GetItem(path);
                  if (pathContent != null)
                  {
                     WriteVIObjectItem(path, pathContent, false);
                  }
                  // The path could not be found. Write non-terminating error message.
                  else
                  {
                     // A missing item produces a non-terminating error, so the remaining paths in
                     // a pipeline are still processed.
                     _messageHelper.WriteNonTerminatingError(
                        ExceptionHelper.CreateClientSideException(
                           "Core_VmStoreProviderCache_GetItem_ObjectNotFound",
                           ErrorCategory.ObjectNotFound,
                           null,
                           null,
                           typeof(PathException),
                           ResourceHelper.ResourceService,
                           null,
                           path));
                  }
               }
            }
         }
      }

      /// <summary>
      /// Determines if a VmStore item exist int the specifed path.
      /// </summary>
      /// <param name="path">The path of the item to check</param>
      /// <returns>True if the item exist, false otherwise</returns>
      protected override bool ItemExists(string path)
      {
         bool itemExists = false;
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            if (IsValidPath(path))
            {
               if (IsDrivePath(path))
               {
                  itemExists = true;
               }
               else
               {
                  // Normaliza the path
                  path = NormalizePath(path);
                  itemExists = _providerCache.ItemExists(path);
               }
            }
         }
         return itemExists;
      }

      /// <summary>
      /// Determines if the specified path is a container item. Container items are drives, folders and servers.
      /// </summary>
      /// <param name="path">The check path</param>
      /// <returns>True if the specified path is container item, false otherwise</returns>
      protected override bool IsItemContainer(string path)
      {
         bool isContainer = false;
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            if (IsValidPath(path))
            {
               if (IsDrivePath(path))
               {
                  isContainer = true;
               }
               else
               {
                  // Normaliza the path
                  isContainer = _providerCache.IsItemContainer(NormalizePath(path));
               }
            }
         }
         return isContainer;
      }

      /// <summary>
      /// Determines if the specified path is drive path. Returns true if the 
      /// specified path is only drive path (drive:). For absolute drive path 
      /// (drive://folder) the function returns false.
      /// </summary>
      /// <param name="path">The checked path</param>
      /// <returns>True if the specified path is drive path, false otherwise.</returns>
      protected override bool IsDrivePath(string path)
      {
         path = InventoryViewPath.Normalize(path);
         VimProviderDriveInfo vimDrive =
            DriveRegistry.DatastoreDrives.GetDriveByPath(path);

         return IsDrivePath(path, vimDrive);
      }

      /// <summary>
      /// Determines if the specified path contains provider drive name. Returns 
      /// true if the specified path is only drive path (drive:) or an absolute 
      /// drive path (drive://folder).
      /// </summary>
      /// <param name="path">The check path</param>
      /// <returns>True if the specified path is a only provider drive root or an absolute drive path, false otherwise</returns>
      protected override bool IsValidProviderDrivePath(string path)
      {
         path = InventoryViewPath.Normalize(path);
         VimProviderDriveInfo vimDrive =
            DriveRegistry.DatastoreDrives.GetDriveByPath(path);

         return IsValidProviderDrivePath(path, vimDrive);
      }

       /// <summary>
       /// Process the Get-ChildItems cmdlet.
       /// </summary>
       /// <param name="path">Parent item path</param>
       /// <param name="recurse">True if recursion should be performed, false otherwise</param>
      protected override void GetChildItems(string path, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            if(IsValidPath(path))
            {
               // Normalize the path and get the child items
               path = NormalizePath(path);

               List<KeyValuePair<string, VIObjectCoreInterop>> childItems = 
                  _providerCache.GetChildItems(path, false, false);

               foreach (KeyValuePair<string, VIObjectCoreInterop> item in childItems)
               {
                  WriteVIObjectItem(item.Key, item.Value, false);

                  // Recursion descends only into non-file items. It checks Stopping so that Ctrl+C
                  // ends a deep walk between children.
                  if (recurse && !(item.Value is DatastoreFile) && !Stopping)
                  {
                     GetChildItems(item.Key, recurse);
                  }
               }
            }
         }
      }

       /// <summary>
       /// Process the Get-ChildItem -Name cmdlet.
       /// </summary>
       /// <param name="path">Item path</param>
       /// <param name="returnContainers">Defines drive/container return methed.</param>
      protected override void GetChildNames(string path, ReturnContainers returnContainers)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            if (IsValidPath(path))
            {
               // Normalize the path and validate it
               path = NormalizePath(path);
               // The result is discarded. The call is made for its side effect of resolving the
               // drive, and it fails early if no registered drive owns the path.
               DriveRegistry.DatastoreDrives.GetDriveByPath(path);

               List<KeyValuePair<string, VIObjectCoreInterop>> childItems;
               
               // If -Include or -Exlude is specified, get all children and let 
               // the system filter them.
               if (Include.Count > 0 || Exclude.Count > 0)
               {
                  childItems = _providerCache.GetChildItems(path, false, false);
               }
                  
               else // Optimize for the simple case
               {
                  childItems = _providerCache.GetChildItems(path, false, true);
               }

               foreach (KeyValuePair<string, VIObjectCoreInterop> item in childItems)
               {
                  WriteVIObjectItem(item.Key, item.Value, true);
               }
            }
         }
      }

       /// <summary>
       /// Determines if a item has a children
       /// </summary>
       /// <param name="path">Item path</param>
       /// <returns>True if the item has children, false otherwise.</returns>
      protected override bool HasChildItems(string path)
      {
         bool hasChildren = false;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            if (IsValidPath(path))
            {
               // Normalize the path and check if this item is container
               path = NormalizePath(path);
               // The same GetChildItems form as the unfiltered GetChildNames is used here, because
               // only the count matters.
               List<KeyValuePair<string, VIObjectCoreInterop>> childItems = 
                  _providerCache.GetChildItems(path, false, true);

               hasChildren = childItems.Count > 0;
            }
         }
         return hasChildren;
      }

       /// <summary>
       /// Performs Item copy.
       /// </summary>
       /// <param name="path">Source item path</param>
       /// <param name="copyPath">Destination item path</param>
       /// <param name="recurse">True if recursion should be performed, false otherwise</param>
      protected override void CopyItem(string path, string copyPath, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = NormalizePath(path);
            copyPath = NormalizePath(copyPath);

            // Check if the source path is equals to destination path => error message.
            if (copyPath.Equals(path))
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                  ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_CopyItem_DublicateDestination",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null)));

               return;
            }
            // A folder copied into itself would copy its own new copy again and again.
            if (copyPath.StartsWith(path.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(ExceptionHelper.CreateClientSideException("Core_DatastoreProvider_CopyItem_InvalidDestination",
                  ErrorCategory.InvalidOperation, null, null, typeof(PathException), ResourceHelper.ResourceService, null)));
               return;
            }

            // Get the path of the new item parent and check it.
            // If the parent path not exist and -force parameter is specified 
            // parent directory should be created.
            string newItemParentPath = GetDirectoryName(copyPath);
            if (!ItemExists(newItemParentPath))
            {
               // With -Force a missing parent is created first. CreateFolder can itself prompt
               // through ShouldProcess, and a declined prompt leaves the parent missing before the
               // copy starts.
               if (Force)
               {
                  CreateFolder(newItemParentPath);
               }
               else
               {
                  // Unlike the duplicate-path case above, a missing destination parent is thrown
                  // as a terminating error.
                  throw ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_DestinationFolderNotExists",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null,
                     newItemParentPath);
               }
            }
            // Check if the parent path of the new item is container item - folder, server 
            // Leaf items cannot be containers of another item
            else if (!IsItemContainer(newItemParentPath))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Core_DatastoreProvider_CopyItem_InvalidDestination",
                  ErrorCategory.InvalidOperation,
                  null,
                  null,
                  typeof(PathException),
                  ResourceHelper.ResourceService,
                  null);
            }

            // The kind of the source decides the copy method. A folder copy creates the
            // destination folder and copies children only when recurse is set.
            if (IsItemContainer(path))
            {
               CopyFolder(path, copyPath, recurse);
            }
            else
            {
               CopyFile(path, copyPath);
            }
         }
      }

       /// <summary>
       /// Performs Item removal.
       /// </summary>
       /// <param name="path">The path of the item to remove</param>
       /// <param name="recurse">True if recursion should be performed, false otherwise</param>
      protected override void RemoveItem(string path, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // Normalize destination path and remove the item.
            path = NormalizePath(path);

            // This is the top-level removal, so confirm is true and a prompt is shown even without
            // -Recurse.
            if (IsItemContainer(path))
            {
               RemoveFolder(path, recurse, true);
            }
            else
            {
               RemoveFile(path);
            }
         }
      }

       /// <summary>
       /// Performs Item rename.
       /// </summary>
       /// <param name="path">Item path</param>
       /// <param name="newName">The ney item name</param>
      protected override void RenameItem(string path, string newName)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = NormalizePath(path);
            // The cast assumes that the path names a datastore file or folder. A server or
            // datastore root would fail the cast.
            DatastoreItem itemToRename = _providerCache.GetItem(path) as DatastoreItem;
            // The new name stays in the same parent folder. For example, "\\srv\\ds\\a\\old.vmx"
            // with newName "new.vmx" becomes "\\srv\\ds\\a\\new.vmx".
            string newItemPath = MakePath(GetDirectoryName(path), newName);
               
            // Show confirmation message
            string confirmationMessage = string.Format(
               Strings.Core_DatastoreProvider_RenameItem_ActionMessage,
               path,
               newItemPath);
            string operationName = Strings.Core_DatastoreProvider_RenameItem_OperationName;

            if(ShouldProcess(confirmationMessage, operationName))
            {
               // Create and perfom rename task.

               try
               {
                  // A rename is carried out as a server-side move. Force is passed on, presumably
                  // so an existing target can be overwritten.
                  TaskInterop renameTask = _providerCache.MoveDatastoreItem(
                     path, 
                     newItemPath, 
                     Force);

                  // A null task means there is nothing to wait for. Otherwise the call blocks
                  // until the server task ends, reporting progress through ProgressCallback.
                  if (renameTask != null)
                  {
                     CoreServiceFactory.CoreService.TaskService.WaitForTask(
                        new TaskInterop[] { renameTask },
                        this.ProgressCallback);
                  }
               }
               catch (VimException.VimException exception)
               {
                  WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
               }
            }
         }
      }

       /// <summary>
       /// Performes new item creation.
       /// </summary>
       /// <param name="path">The path of the new item.</param>
       /// <param name="itemTypeName">The type of the new item</param>
       /// <param name="newItemValue">The value of the new item (usualy not used in this provider)</param>
      protected override void NewItem(string path, string itemTypeName, object newItemValue)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = NormalizePath(path);
            DatastoreItemType? newItemType = GetItemType(itemTypeName);
            // Only folders can be created. A "file" type, an unknown type and a null type all end
            // up in the InvalidArgument error.
            if (newItemType.HasValue && newItemType.Value == DatastoreItemType.Folder)
            {
               CreateFolder(path);
            }
            else
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Core_DatastoreProvider_NewItem_InvalidItemType",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(VimException.VimException),
                  ResourceHelper.ResourceService,
                  null,
                  itemTypeName);
            }
         }
      }
      
      /// <summary>
      /// Peforms item move for the specified paths. This function is invoked
      /// by Move-Item cmdlet.
      /// </summary>
      /// <param name="path">Source item path</param>
      /// <param name="destination">Destination item path</param>
      protected override void MoveItem(string path, string destination)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = NormalizePath(path);
            destination = NormalizePath(destination);
            // Check if the source path is equals to destination path => error message.
            if (destination.Equals(path))
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                  ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_MoveItem_InvalidDestination",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null)));

               return;
            }

            // Get the path of the new item parent and check it.
            // If the parent path not exist and -force parameter is specified 
            // parent directory should be created.
            string parentPath = GetDirectoryName(destination);
            if (!ItemExists(parentPath))
            {
               if (Force)
               {
                  CreateFolder(parentPath);
               }
               else
               {
                  throw ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_DestinationFolderNotExists",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService, 
                     null,
                     parentPath);
               }
            }
            // Check if the parent path of the new item is container item - folder, server 
            // Leaf items cannot be containers of another item
            else if (!IsItemContainer(parentPath))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Core_DatastoreProvider_MoveItem_InvalidDestinationType",
                  ErrorCategory.InvalidOperation,
                  null,
                  null,
                  typeof(PathException),
                  ResourceHelper.ResourceService,
                  null);
            }

            // The source item is read before the destination is examined. Its Name is needed when
            // the destination is an existing container.
            DatastoreItem item = _providerCache.GetItem(path) as DatastoreItem;
            string newItemPath = destination;

            // Check if destination path is container and construct the new item
            // path in special case for new item container.
            if (IsItemContainer(newItemPath))
            {
               newItemPath = MakePath(newItemPath, item != null ? item.Name : GetChildName(path));
            }

            // Get the operation name and message.
            string confirmationMessage =
               string.Format(Strings.Core_DatastoreProvider_MoveItem_ActionMessage,
               path,
               newItemPath);
            string operationName =
               ResourceHelper.ResourceService.GetString("Core_DatastoreProvider_MoveItem_OperationName");

            // Perform rename task and wait the result
            if (ShouldProcess(confirmationMessage, operationName))
            {
               try
               {
                  TaskInterop moveTask =
                     _providerCache.MoveDatastoreItem(path, newItemPath, Force);

                  if (moveTask != null)
                  {
                     CoreServiceFactory.CoreService.TaskService.WaitForTask(
                        new TaskInterop[] { moveTask },
                        this.ProgressCallback);
                  }

                  // The moved item is written back to the pipeline from its new path. When that
                  // path cannot be found in the cache, an ObjectNotFound error is written instead.
                  GetItem(newItemPath);
               }
               catch (VimException.VimException exception)
               {
                  WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
               }
            }
         }
      }

      #region Preview methods

      /// <summary>
      /// Performes item copy.
      /// </summary>
      /// <param name="source">Source item path.</param>
      /// <param name="destination">Destination item path.</param>
      /// <param name="recurse">True if copy should by recursive, false otherwise.</param>
      public void InvokeCopyItem(string source, string destination, bool recurse)
      {
         // This public wrapper lets callers outside the provider pipeline run the protected
         // CopyItem with the same checks and prompts.
         CopyItem(source, destination, recurse);
      }

      /// <summary>
      /// Copies item from outside the vCenter Server environment into it.
      /// </summary>
      /// <param name="path">Source item path.</param>
      /// <param name="destination">Destination item path.</param>
      /// <param name="recurse">True if copy should be recursive, false otherwise.</param>
      public void UploadItem(string path, string destination, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // The source is a local file system path: it keeps the system's separators.
            destination = NormalizePath(destination);

            // Get the path of the destination item parent and check it.
            // If the parent path not exist and -force parameter is specified 
            // parent directory should be created.
            string destinationParentPath = GetDirectoryName(destination);
            // The destination-parent checks match CopyItem and MoveItem, so an upload into a
            // missing folder needs -Force.
            if (!ItemExists(destinationParentPath))
            {
               if (Force)
               {
                  CreateFolder(destinationParentPath);
               }
               else
               {
                  throw ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_DestinationFolderNotExists",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null,
                     destinationParentPath);
               }
            }
               // Check if the parent path of the destination item is container item - folder, server 
               // Leaf items cannot be containers of another item
            else if (!IsItemContainer(destinationParentPath))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Core_DatastoreProvider_UploadItem_InvalidDestination",
                  ErrorCategory.InvalidOperation,
                  null,
                  null,
                  typeof(PathException),
                  ResourceHelper.ResourceService,
                  null);
            }

            FileSystemInfo fileSystemItem = GetFileSystemItem(path);
            // A null result means that GetFileSystemItem already wrote an error for the local
            // path, so nothing is uploaded.
            if (fileSystemItem != null)
            {
               if (fileSystemItem is FileInfo)
               {
                  UploadFile((FileInfo)fileSystemItem, destination);
               }
               else if (fileSystemItem is DirectoryInfo)
               {
                  UploadFolder((DirectoryInfo)fileSystemItem, destination, recurse);
               }
            }
         }
      }

      /// <summary>
      /// Copies item from inside the vCenter Server environment to outside.
      /// </summary>
      /// <param name="path">Source item path.</param>
      /// <param name="destination">Destination item path.</param>
      /// <param name="recurse">True if copy should be recursive, false otherwise.</param>
      public void DownloadItem(string path, string destination, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // Normalize datastore source path
            path = NormalizePath(path);

            // Get the file system item from destination path
            FileSystemInfo destinationInfo = GetFileSystemItem(destination);
            // Here the destination is a local path, so the parent check below uses
            // Directory.Exists instead of the datastore cache.
            if (destinationInfo != null)
            {
               // Get the destination file system item parent item and check it.
               // If the parent path not exist and -force parameter is specified 
               // parent directory should be created.
               string destinationParentName = 
                  Path.GetDirectoryName(destination);
               // GetDirectoryName returns null for a local root such as "C:\", and the parent
               // check is then skipped.
               if (destinationParentName != null)
               {
                  if (!Directory.Exists(destinationParentName))
                  {
                     if (Force)
                     {
                        CreateFileSystemFolder(destinationParentName);
                     }
                     else
                     {
                        throw ExceptionHelper.CreateClientSideException(
                           "Core_DatastoreProvider_DestinationFolderNotExists",
                           ErrorCategory.InvalidOperation,
                           null,
                           null,
                           typeof(PathException),
                           ResourceHelper.ResourceService,
                           null,
                           destinationParentName);
                     }
                  }
               }

               if (IsItemContainer(path))
               {
                  DownloadFolder(path, destinationInfo, recurse);
               }
               else
               {
                  DownloadFile(path, destinationInfo);
               }
            }
         }
      }

      #endregion

      #endregion

      #region Private Methods

      /// <summary>
      /// Writes the VIObject either as a PSObject or a string.
      /// </summary>
      /// <param name="itemPath">The path to the item to write.</param>
      /// <param name="item">The item to write.</param>
      /// <param name="nameOnly">True writes the VIObject as string otherwise a PSObject will be written</param>
      private void WriteVIObjectItem(
         string itemPath, 
         VIObjectCoreInterop item, 
         bool nameOnly)
      {
         string itemName = null;
         bool isContainer = false;

         // Only datastore items receive FullName. Servers and other inventory objects always count
         // as containers.
         if (item is DatastoreItem)
         {
            itemName = ((DatastoreItem)item).Name;
            // Set the "FullName" then type is VmStoreItemImpl initialization.
            // The FullName PowerShell property is populated on write item to vPxd proprties.
            // The FullName represent the Powershell path to the item. It's used by 
            // copy to set the copy destination path.
            SetItemFullName((DatastoreItem)item, itemPath);
            isContainer = item is DatastoreFolder;
         }
         else if (item is VIServerInterop)
         {
            itemName = ((VIServerInterop)item).Name;
            isContainer = true;
         }
         else if (item is VIObjectInterop)
         {
            itemName = ((VIObjectInterop)item).Name;
            isContainer = true;
         }

         // Items without a name are skipped without any output.
         if (!string.IsNullOrEmpty(itemName))
         {
            if (nameOnly)
            {
               WriteItemObject(itemName, itemPath, isContainer);
            }
            else
            {
               WriteItemObject(item, itemPath, isContainer);
            }
         }
      }

        /// <summary>
        /// Removes a folder.
        /// </summary>
        /// <param name="path">Path to the folder to remove.</param>
        /// <param name="recurse">If true recursively removes the folder.</param>
        /// <param name="confirm">If true requires user confirmation.</param>
        private void RemoveFolder(string path, bool recurse, bool confirm)
        {
            bool performRemove = true;
            string shouldMessage = Strings.Core_DatastoreProvider_RemoveFolder_ActionMessage;

            // Nested calls pass confirm=false, so a child folder gets a prompt only when recurse
            // is set. Files are prompted one by one in RemoveFile.
            if (recurse || confirm)
            {
                // Here ShouldProcess receives the path as its target and the message as its
                // action. That is the opposite order to the rename, move and copy calls.
                performRemove = ShouldProcess(path, shouldMessage);
            }
            // Remove the folder only if the user confirms the removal or the recursive parameter is specified.
            if (performRemove)
            {
                // pipe child item names into the recursive loop
                List<KeyValuePair<string, VIObjectCoreInterop>> childItems =
                    _providerCache.GetChildItems(path, false, false);

                if (childItems != null)
                {
                    foreach (KeyValuePair<string, VIObjectCoreInterop> childItem in childItems)
                    {
                        if (!Stopping && childItem.Value is DatastoreItem)
                        {
                            // The cast assumes that every child of a datastore folder is a
                            // DatastoreItem.
                            var currentItem = (DatastoreItem)childItem.Value;
                            string currentPath = MakePath(path, currentItem.Name);
                            // Recursion
                            // The recurse parameter is ignored since folder could be removed only when is empty
                            if (currentItem is DatastoreFolder)
                            {
                                // Children are removed depth-first before the parent, because the
                                // server removes a folder only once it is empty.
                                RemoveFolder(currentPath, recurse, false);
                            }
                            // Remove the file children items
                            else if (currentItem is DatastoreFile)
                            {
                                RemoveFile(currentPath);
                            }
                        }
                    }
                }

                // RemoveDatastoreItem action after all children
                try
                {
                    // A failed child removal does not stop the loop, because each failure is
                    // written as a non-terminating error.
                    TaskInterop removeTask = _providerCache.RemoveDatastoreItem(path);

                    if (removeTask != null)
                    {
                        CoreServiceFactory.CoreService.TaskService.WaitForTask(
                           new TaskInterop[] { removeTask },
                           this.ProgressCallback);
                    }
                }
                catch (VimException.VimException exception)
                {
                    WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
                }
            }
        }

        /// <summary>
        /// Removes a specified file
        /// </summary>
        /// <param name="path">The path to the file to remove</param>
        private void RemoveFile(string path)
        {
            string shouldMessage = Strings.Core_DatastoreProvider_RemoveFile_ActionMessage;
            if (ShouldProcess(path, shouldMessage))
            {
                try
                {
                    TaskInterop removeTask = _providerCache.RemoveDatastoreItem(path);
                    if (removeTask != null)
                    {
                        CoreServiceFactory.CoreService.TaskService.WaitForTask(
                           new TaskInterop[] { removeTask },
                           this.ProgressCallback);
                    }
                }
                catch (VimException.VimException exception)
                {
                    WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
                }
            }
        }

         /// <summary>
         /// Creates a copy of a file at a specified location.
         /// </summary>
         /// <param name="path">The path to the file to copy.</param>
         /// <param name="destinationPath">The path where to copy the file.</param>
         private void CopyFile(string path, string destinationPath)
         {
            DatastoreItem item = (DatastoreItem)_providerCache.GetItem(path);
            // Construct destination file path if destination path is container
            if (IsItemContainer(destinationPath))
            {
               destinationPath = MakePath(destinationPath, item.Name);
            }

            // Check if the source and destination paths are equals.
            if (path.Equals(destinationPath, StringComparison.OrdinalIgnoreCase))
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                  ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_CopyFile_DublicateDestination",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null)));

               return;
            }

            string confirmationMessage = string.Format(
               Strings.Core_DatastoreProvider_CopyItem_ActionMessage,
               path,
               destinationPath);
            string operationName = Strings.Core_DatastoreProvider_CopyItem_OperationName;

            if (ShouldProcess(confirmationMessage, operationName))
            {
               try
               {
                  TaskInterop copyTask = 
                     _providerCache.CopyDatastoreItem(path, destinationPath, true);
                  if (copyTask != null)
                  {
                     CoreServiceFactory.CoreService.TaskService.WaitForTask(
                        new TaskInterop[] { copyTask },
                        this.ProgressCallback);
                  }
                  GetItem(destinationPath);
               }
               catch (VimException.VimException exception)
               {
                  // Do not continue if the task has been cancelled.
                  if (exception.ErrorCategory == ErrorCategory.OperationCanceled)
                  {
                     throw;
                  }

                  WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
               }
            }
         }

      /// <summary>
      /// Copies a specified folder at a specified path. The copy operation can 
      /// be recursive
      /// </summary>
      /// <param name="path">Source folder path</param>
      /// <param name="destinationPath">Destination folder path</param>
      /// <param name="recurse">True if copy should be recursive</param>
      private void CopyFolder(string path, string destinationPath, bool recurse)
      {
         DatastoreItem item = _providerCache.GetItem(path) as DatastoreItem;
         // An existing folder destination receives the source folder inside it. An existing file
         // destination is rejected, because a folder cannot replace a file.
         if (ItemExists(destinationPath))
         {
            if (IsItemContainer(destinationPath))
            {
               destinationPath = MakePath(destinationPath, item != null ? item.Name : GetChildName(path));
            }
            else
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                  ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_CopyItem_InvalidDestination",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null)));

               return;
            }
         }

         CopyFolderCore(path, destinationPath, recurse);
      }

      /// <summary>
      /// Copies a specified folder at a specified path. The copy operation can 
      /// be recursive
      /// </summary>
      /// <param name="path">Source folder path</param>
      /// <param name="destinationPath">Destination folder path</param>
      /// <param name="recurse">True if copy should be recursive</param>
      private void CopyFolderCore(
         string path,
         string destinationPath,
         bool recurse)
      {
         // Get the copy action message and operation name and ask for confirmation.
         string confirmationMessage = string.Format(
            Strings.Core_DatastoreProvider_CopyItem_ActionMessage,
            path,
            destinationPath);
         string operationName = Strings.Core_DatastoreProvider_CopyItem_OperationName;

         if (ShouldProcess(confirmationMessage, operationName))
         {
            // The destination folder is created before any children are copied, and it is created
            // even when recurse is false.
            CreateFolder(destinationPath);

            if (recurse)
            {
               // Get the list of the source folder child items
               List<KeyValuePair<string, VIObjectCoreInterop>> childItems =
                   _providerCache.GetChildItems(path, false, false);

               if (childItems != null)
               {
                  foreach (KeyValuePair<string, VIObjectCoreInterop> childItem in childItems)
                  {
                     if (!Stopping)
                     {
                        var item = childItem.Value as DatastoreItem;
                        // Child paths are rebuilt from item names rather than taken from the
                        // dictionary key, so source and destination stay aligned under the same
                        // name.
                        string currentPath = MakePath(path, item != null ? item.Name : GetChildName(childItem.Key));
                        string currentDestPath = MakePath(destinationPath, item != null ? item.Name : GetChildName(childItem.Key));
                        // Recursion
                        if (item is DatastoreFile)
                        {
                           CopyFile(currentPath, currentDestPath);
                        }
                        else if (item is DatastoreFolder || item == null)
                        {
                           CopyFolderCore(currentPath, currentDestPath, recurse);
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Creates a new folder.
      /// </summary>
      /// <param name="folderPath">The path of the new folder</param>
      private void CreateFolder(string folderPath)
      {
         // Check if the folder alredy exist and -force parameter is not set.
         if (ItemExists(folderPath) && !Force)
         {
            WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
               ExceptionHelper.CreateClientSideException(
                  "Core_DatastoreProvider_CreateFolder_FolderExists",
                  ErrorCategory.ResourceExists,
                  null,
                  null,
                  typeof(DriveException),
                  ResourceHelper.ResourceService,
                  null,
                  folderPath)));

            return;
         }

         // Get the operation name and perform the action
         string operationName =
            Strings.Core_DatastoreProvider_CreateFolder_OperationName;
         if (ShouldProcess(folderPath, operationName))
         {
            try
            {
               _providerCache.CreateDatastoreFolder(folderPath);
               GetItem(folderPath);
            }
            // Do not write messages - cached data can be outdated.
            catch (Types.V1.ErrorHandling.FileAlreadyExists)
            {
            }
            catch (VimException.VimException exception)
            {
               // Do not continue if the task has been cancelled.
               if (exception.ErrorCategory == ErrorCategory.OperationCanceled)
               {
                  throw;
               }

               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
            }
         }
      }
      
      /// <summary>
      /// Copies a specified folder to a specified path. The copy operartion can 
      /// be recursive.
      /// </summary>
      /// <param name="sourceItem">The source folder <see cref="FileInfo"/></param>
      /// <param name="destination">The copy destination path</param>
      /// <param name="recurse">True if copy should be recursive</param>
      private void UploadFolder(DirectoryInfo sourceItem, string destination, bool recurse)
      {
         // Check the destination item.
         // If the destination file system item is folder and copy it to this 
         // folder (construct destination path using the source folder).
         // If the destination is file write error message.
         // New folder could not be created over the existing file.
         if (ItemExists(destination))
         {
            // The same rule applies as in CopyFolder: copying into an existing folder nests the
            // source name, and copying onto an existing file is an error.
            if (IsItemContainer(destination))
            {
               destination = MakePath(destination, sourceItem.Name);
            }
            else
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                  ExceptionHelper.CreateClientSideException(
                     "Core_DatastoreProvider_UploadItem_InvalidDestinationType",
                     ErrorCategory.InvalidOperation,
                     null,
                     null,
                     typeof(PathException),
                     ResourceHelper.ResourceService,
                     null)));

               return;
            }
         }

         UploadFolderCore(sourceItem, destination, recurse);
      }

      /// <summary>
      /// Copies a specified folder to a specified path. The copy operartion can 
      /// be recursive.
      /// </summary>
      /// <param name="sourceItem">The source folder <see cref="FileInfo"/></param>
      /// <param name="destination">The copy destination path</param>
      /// <param name="recurse">True if copy should be recursive</param>
      private void UploadFolderCore(
         DirectoryInfo sourceItem,
         string destination,
         bool recurse)
      {
         // Get the copy action message and operation name and ask for confirmation.
         string confirmationMessage = string.Format(
            Strings.Core_DatastoreProvider_UploadItem_ActionMessage,
            sourceItem.FullName,
            destination);
           
         string operationName = Strings.Core_DatastoreProvider_UploadItem_OperationName;

         if (ShouldProcess(confirmationMessage, operationName))
         {
            CreateFolder(destination);

            if (recurse)
            {
               // Subfolders are uploaded before the files of the current folder. Stopping breaks
               // out of this loop, but the file loop below checks Stopping again and returns.
               foreach (DirectoryInfo folder in sourceItem.GetDirectories())
               {
                  if (Stopping)
                  {
                     break;
                  }
                  string newFolderDestination = MakePath(destination, folder.Name);
                  UploadFolderCore(folder, newFolderDestination, recurse);
               }
               foreach (FileInfo file in sourceItem.GetFiles())
               {
                  if (Stopping)
                  {
                     return;
                  }
                  string newFileDestination = 
                     MakePath(destination, file.Name);
                  UploadFile(file, newFileDestination);
               }
            }
         }
      }

        /// <summary>
        /// Uploads a datastore file from out of the vCenter Server environment.
        /// </summary>
        /// <param name="sourceFileInfo">The <see cref="FileInfo"/> of the file.</param>
        /// <param name="destination">The upload destination.</param>
        private void UploadFile(FileInfo sourceFileInfo, string destination)
        {
            string destinationFilePath = destination;

            // A container destination receives the local file name. For example, uploading
            // "C:\x\disk.vmdk" to "\\ds\\dir" targets "\\ds\\dir\\disk.vmdk".
            if (IsItemContainer(destination))
            {
                destinationFilePath = MakePath(destination, sourceFileInfo.Name);
            }

         string confirmationMessage = string.Format(
                    Strings.Core_DatastoreProvider_UploadItem_ActionMessage,
                    sourceFileInfo.FullName,
                    destinationFilePath);
            string operationName = Strings.Core_DatastoreProvider_UploadItem_OperationName;

            if (ShouldProcess(confirmationMessage, operationName))
            {
                try
                {
                    TaskInterop transferTask =
                       _providerCache.UploadDatastoreItem(sourceFileInfo.FullName, destinationFilePath);

                    if (transferTask != null)
                    {
                        // While the upload is being waited on, any error is raised as terminating,
                        // so transfer failures arrive at the catch below as exceptions.
                        using (new ErrorCallbackScope(
                           new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
                        {
                            CoreServiceFactory.CoreService.TaskService.WaitForTask(
                               new TaskInterop[] { transferTask },
                               this.ProgressCallback);
                        }
                    }

               GetItem(destinationFilePath);
            }
            catch (VimException.VimException exception)
            {
               // Do not continue if the task has been cancelled.
               if (exception.ErrorCategory == ErrorCategory.OperationCanceled)
               {
                  throw;
               }

               // Terminate the process if authentication failure is occur.
               if (exception.InnerException != null)
               {
                  WebException innerException = exception.InnerException as WebException;

                  if (innerException != null)
                  {
                     // The direct cast assumes that an HTTP response; a non-HTTP WebResponse would
                     // throw InvalidCastException here.
                     HttpWebResponse webResponse = (HttpWebResponse)innerException.Response;

                     if(webResponse != null && webResponse.StatusCode == HttpStatusCode.Unauthorized)
                     {
                        throw exception;
                     }

                     if(innerException.Status == WebExceptionStatus.Timeout)
                     {
                        throw exception;
                     }
                  }
               }

               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
            }
         }
        }

        /// <summary>
        /// Downloads a Datastore file to a <see cref="FileSystemProvider"/> 
        /// location.
        /// </summary>
        /// <param name="path">The Datastore file path.</param>
        /// <param name="destinationInfo">The destinations file system information.</param>
        private void DownloadFile(string path, FileSystemInfo destinationInfo)
        {
            var destinationFileName = destinationInfo.FullName;
            DatastoreItem vmStoreItem = 
               (DatastoreItem)_providerCache.GetItem(path);

            // An existing local folder receives the datastore item's name. For example,
            // "\\ds\\a.log" downloaded to "C:\out" becomes "C:\out\a.log".
            if (destinationInfo is DirectoryInfo)
            {
               destinationFileName = MakePath(destinationFileName, vmStoreItem.Name);
            }

            string confirmationMessage = string.Format(
                     Strings.Core_DatastoreProvider_DownloadItem_ActionMessage,
                     path,
                     destinationFileName);
            string operationName = Strings.Core_DatastoreProvider_DownloadItem_OperationName;

            if (ShouldProcess(confirmationMessage, operationName))
            {
                try
                {
                    TaskInterop transferTask = 
                       _providerCache.DownloadDatastoreItem(path, destinationFileName);
                    if (transferTask != null)
                    {
                        CoreServiceFactory.CoreService.TaskService.WaitForTask(
                           new TaskInterop[] { transferTask },
                           this.ProgressCallback);
                    }

               // A FileInfo for the downloaded file is written, whether or not the file exists on
               // disk.
               WriteItemObject(new FileInfo(destinationFileName), destinationFileName, false);
            }
            catch (VimException.VimException exception)
            {
               // Do not continue if the task has been cancelled.
               if (exception.ErrorCategory == ErrorCategory.OperationCanceled)
               {
                  throw;
               }

               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(exception));
            }
         }
        }

        /// <summary>
        /// Downloads a Datastore folder to a <see cref="FileSystemProvider"/> SD 
        /// path.
        /// </summary>
        /// <param name="path">The Datastore folder path.</param>
        /// <param name="destinationInfo">The destinations file system information.</param>
        /// <param name="recurse">True if copy recursively.</param>
        private void DownloadFolder(
           string path,
           FileSystemInfo destinationInfo,
           bool recurse)
        {
            DatastoreItem vmStoreItem = 
               _providerCache.GetItem(path) as DatastoreItem;
            var destinationFilePath = destinationInfo.FullName;

            // A destination that does not exist yet is used as the new folder path itself. An
            // existing folder gets the source folder nested inside it.
            if (destinationInfo.Exists)
            {
                if (destinationInfo is DirectoryInfo)
                {
                    destinationFilePath = 
                       MakePath(destinationFilePath, vmStoreItem != null ? vmStoreItem.Name : GetChildName(path));
                }
                else
                {
                    WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                        ExceptionHelper.CreateClientSideException(
                           "Core_DatastoreProvider_DownloadItem_InvalidDestinationType",
                           ErrorCategory.InvalidOperation,
                           null,
                           null,
                           typeof(PathException),
                           ResourceHelper.ResourceService,
                           null)));

                   return;
                }
            }

            DownloadFolderCore(path, destinationFilePath, recurse);
        }

        /// <summary>
        /// Downloads a Datastore folder to a <see cref="FileSystemProvider"/> SD 
        /// path.
        /// </summary>
        /// <param name="path">The Datastore source folder path.</param>
        /// <param name="destinationPath">The path to the destination file.</param>
        /// <param name="recurse">True if copy recursively.</param>
        private void DownloadFolderCore(
           string path, 
           string destinationPath,
           bool recurse)
        {
            string confirmationMessage = string.Format(
                   Strings.Core_DatastoreProvider_DownloadItem_ActionMessage,
                   path,
                   destinationPath);
            string operationName = Strings.Core_DatastoreProvider_DownloadItem_OperationName;

            if (ShouldProcess(confirmationMessage, operationName))
            {
               // The local folder is created even when recurse is false, so a non-recursive
               // download produces only an empty folder.
               CreateFileSystemFolder(destinationPath);
                if (recurse)
                {
                    // pipe child item names into the recursive loop
                    List<KeyValuePair<string, VIObjectCoreInterop>> childItems =
                        _providerCache.GetChildItems(path, false, false);

                    if (childItems != null)
                    {
                        foreach (KeyValuePair<string, VIObjectCoreInterop> childItem in childItems)
                        {
                            if (!Stopping)
                            {
                                var item = childItem.Value as DatastoreItem;
                                string currentPath = MakePath(path, item != null ? item.Name : GetChildName(childItem.Key));
                                string currPath = MakePath(destinationPath, item != null ? item.Name : GetChildName(childItem.Key));
                                // Recursion
                                if (item is DatastoreFile)
                                {                                  
                                  // The local child path does not exist yet and has no trailing
                                  // backslash, so GetFileSystemItem returns a FileInfo for it and
                                  // the file is written under that exact name.
                                  DownloadFile(currentPath, GetFileSystemItem(currPath));
                                }
                                else if (item is DatastoreFolder || item == null)
                                {
                                    DownloadFolderCore(currentPath, currPath, recurse);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new file system folder.
        /// </summary>
        /// <param name="path">The path of the new folder.</param>
        private void CreateFileSystemFolder(string path)
        {
            var filePath = path;
            // With -Force an existing local folder is allowed. Directory.CreateDirectory returns
            // the existing directory without error.
            if(Directory.Exists(filePath) && !Force)
            {
               WriteError(PsExceptionHelper.VimExceptionToErrorRecord(
                     ExceptionHelper.CreateClientSideException(
                        "Core_DatastoreProvider_CreateFolder_FolderExists",
                        ErrorCategory.ResourceExists,
                        null,
                        null,
                        typeof(DriveException),
                        ResourceHelper.ResourceService,
                        null,
                        path)));

               return;
            }

            string operationName =
                Strings.Core_DatastoreProvider_CreateFolder_OperationName;
            if (ShouldProcess(filePath, operationName))
            {
                try
                {
                    DirectoryInfo newDirectory = Directory.CreateDirectory(filePath);
                    WriteItemObject(newDirectory, filePath, true);
                }
                catch (Exception exception)
                {
                    WriteError(
                        PsExceptionHelper.VimExceptionToErrorRecord(
                        ExceptionHelper.CreateClientSideException(
                           "Core_DatastoreProvider_CreateFileSystemFolder_CreationFailed",
                           ErrorCategory.InvalidOperation,
                           filePath,
                           exception,
                           typeof(PathException),
                           ResourceHelper.ResourceService,
                           null,
                           filePath,
                           exception.Message)));
               }
            }
        }

        /// <summary>
        /// Gets the <see cref="FileSystemInfo"/> of a item in a file system.
        /// </summary>
        /// <param name="path">The path to the item.</param>
        /// <returns>The <see cref="FileSystemInfo"/> of item in a file system.</returns>
        private FileSystemInfo GetFileSystemItem(string path)
        {
            FileSystemInfo destinationInfo = null;
            try
            {
                var fileInfo = new FileInfo(path);
                bool isDirectory;
                // FileInfo.Attributes returns -1 (all bits set) when the path does not exist. A
                // non-negative value therefore means the item is on disk and its Directory flag
                // can be trusted.
                if ((int)fileInfo.Attributes > -1)
                {
                    isDirectory = (fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory;
                }
                else
                {
                    // For a path that does not exist yet, only a trailing backslash marks it as a
                    // folder. For example, "C:\out\" gives a DirectoryInfo and "C:\out" gives a
                    // FileInfo.
                    isDirectory = path.EndsWith('\\'.ToString());
                }

                if (!isDirectory)
                {
                    destinationInfo = fileInfo;
                }
                else
                {
                    var dirInfo = new DirectoryInfo(path);
                    destinationInfo = dirInfo;
                }
            }
            catch (Exception exception)
            {
                // An invalid local path produces a non-terminating error and a null result.
                // Callers skip the transfer on null instead of throwing.
                _messageHelper.WriteNonTerminatingError(
                    ExceptionHelper.CreateClientSideException(
                        "Core_DatastoreDriveInfo_GetItem_InvalidPath",
                        ErrorCategory.ObjectNotFound,
                        path,
                        exception,
                        typeof(PathException),
                        ResourceHelper.ResourceService,
                        null,
                        path));
            }

            return destinationInfo;
        }

        /// <summary>
        /// Sets the item "FullName" property. It is used by copy cmdlet to
        /// set destination path for copies form PowerShell and outside PowerShell items.
        /// </summary>
        /// <param name="item">The Datastore item.</param>
        /// <param name="itemPsPath">The item PowerShell path.</param>
        private void SetItemFullName(
            DatastoreItem item,
            string itemPsPath)
        {
            // The method is looked up by its fully qualified name with NonPublic | Instance, which
            // matches an explicit interface implementation. A lookup by the short name
            // "SetFullName" would return null here.
            MethodInfo setFullNameMethod = item.GetType().GetMethod(
                    "EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreItem.SetFullName",
                    BindingFlags.NonPublic | BindingFlags.Instance);
               // The "SetFullName" could be not initialized in tests because
               // t's initialized by the vPxd.
            if (setFullNameMethod != null)
            {
                    // The value stored is the PowerShell-facing path, not the internal normalized
                    // path that itemPsPath carries.
                    string providerPath = 
                       _providerCache.GetPSPathFromInternalProviderPath(itemPsPath);
                    setFullNameMethod.Invoke(item, new object[] { providerPath });
                }
            }

      /// <summary>
      /// Gets the item type for the specified input text.
      /// </summary>
      /// <param name="inputType">Input type text.</param>
      /// <returns>Item type.</returns>
      private static DatastoreItemType? GetItemType(String inputType)
      {
         DatastoreItemType? newItemType = null;
         // The input gets a trailing "*" and is matched case-insensitively, so any prefix is
         // accepted. "d", "Dir" and "fold" all map to Folder.
         WildcardPattern wildCard =
                new WildcardPattern(inputType + "*", WildcardOptions.Compiled | WildcardOptions.IgnoreCase);

            // The folder names are tested before "file", so an empty type name ("*") resolves to
            // Folder, not File.
            if (wildCard.IsMatch("directory") || wildCard.IsMatch("container") || wildCard.IsMatch("folder"))
            {
               newItemType = DatastoreItemType.Folder;
            }
            else if (wildCard.IsMatch("file"))
            {
               newItemType = DatastoreItemType.File;
            }

         // Null means no keyword matched. NewItem turns this into an InvalidArgument error.
         return newItemType;

      }

      #endregion
   }
}
