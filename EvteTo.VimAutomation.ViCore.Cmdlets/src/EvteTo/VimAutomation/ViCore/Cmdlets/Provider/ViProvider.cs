/*
 * Exposes an inventory as PowerShell drives and paths that can be navigated like a file system.
 * Most callbacks normalize the incoming path, use DriveRegistry.InventoryDrives to find the
 * registered drive that owns it, and let that drive look up items or list children. Removing,
 * renaming and moving items is handed to InventoryViewService instead. NewDrive adds drives to the
 * same registry and RemoveDrive takes them out, so path lookups only find drives that went through
 * this provider. Every overridden callback except MoveItem runs inside an ErrorCallbackScope built
 * on _bottomErrorCallback.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using System.Management.Automation;
   using System.Management.Automation.Provider;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.Exceptions;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

   [CmdletProvider("VimInventory", ProviderCapabilities.Filter)]
   public class ViProvider : VimBaseNavigationProvider
   {
      /// <summary>
      /// Shared by all provider instances: PowerShell binds the -Location dynamic parameter into
      /// the object that NewDriveDynamicParameters returns, and NewDrive reads it and then swaps in
      /// a fresh one.
      /// </summary>
      private static NewPsDriveDynamicParameters _newPsDriveDynamicParameters = new NewPsDriveDynamicParameters();

      #region Public API

      /// <summary>
      /// Creates the default inventory drives.
      /// </summary>
      [SuppressMessage("Microsoft.Design", "CA1062", Justification = "'providerInfo' is validated by the Provider Infrasctucture.")]
      protected override System.Collections.ObjectModel.Collection<PSDriveInfo> InitializeDefaultDrives()
      {
         var drives = new System.Collections.ObjectModel.Collection<PSDriveInfo>();

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // The "vis" drive is rooted at the inventory root and "vi" at a path beneath it. Both
            // get a null credential and a null location, so no server item is resolved when they
            // are created.
            drives.Add(new InventoryDriveInfo("vis", ProviderInfo, "\\", Resources.Strings.Core_InventoryProvider_RootDriveDescription, null, null));
            drives.Add(new InventoryDriveInfo("vi", ProviderInfo, "\\LastConnectedVCenterServer", Resources.Strings.Core_InventoryProvider_LastVIServerDriveDescription, null, null));
         }

         return drives;
      }

      protected override object NewDriveDynamicParameters()
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // Returns the shared static instance rather than a new one, so the values PowerShell
            // binds into it are the ones NewDrive sees.
            return _newPsDriveDynamicParameters;
         }
      }

      protected override PSDriveInfo NewDrive(PSDriveInfo requestedDrive)
      {
         InventoryDriveInfo newDrive;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            try
            {
            // A request that is already an InventoryDriveInfo, such as one of the default drives,
            // is registered as is and does not go through CreateVimProviderDrive.
            if (requestedDrive is InventoryDriveInfo)
            {
               // Dynamic parameters are not applied over existing VimProviderDriveInfo instance. This case user calls the CmdLet from PowerShell.
               newDrive = ((InventoryDriveInfo)requestedDrive);
            }
            else if (_newPsDriveDynamicParameters.Location != null)
            {
               // With a -Location given, the root starts as "\\", and CreateVimProviderDrive may
               // rewrite both the root and the location before building the drive.
               string drivePath = "\\";
               // Location must be a VIObjectInterop for this cast to succeed.
               newDrive = CreateVimProviderDrive(requestedDrive, drivePath, (VIObjectInterop)_newPsDriveDynamicParameters.Location);
            }
            else
            {
               // If the location paramter is not specified the new PSDrive must be rooted on a VIServer. 
               // (The FullName property must point to a VIServer)

               string fullName = requestedDrive.Root;
               // The root is normalized before the registry lookup so it matches the form the
               // drives use for their paths.
               fullName = NormalizePath(fullName);

               var provider = DriveRegistry.InventoryDrives.GetDriveByPath(fullName);

               // The item at the requested root is resolved through the drive that owns it, and
               // CreateVimProviderDrive rejects it unless it is a server or a container.
               VIObjectCoreInterop location = provider.GetItem(fullName);
               newDrive = CreateVimProviderDrive(requestedDrive, fullName, location);
            }

            if (newDrive != null)
            {
               // Once registered, paths under the new drive can be resolved by GetDriveByPath in
               // the other callbacks.
               DriveRegistry.InventoryDrives.RegisterDrive(newDrive);
            }
            }
            finally
            {
            // Reset the dynamic parameters, in case another call to NewDrive takes place in the same cmdlet runtime
            _newPsDriveDynamicParameters = new NewPsDriveDynamicParameters();
            }
         }

         return newDrive;
      }

      /// <summary>
      /// Accepts only a server or container location. Anything else, including null, throws a
      /// client-side exception typed as PathException with category InvalidArgument, so this method
      /// never returns null.
      /// </summary>
      private InventoryDriveInfo CreateVimProviderDrive(PSDriveInfo requestedDrive, string rootPath, VIObjectCoreInterop location)
      {
         InventoryDriveInfo drive = null;

         if (location != null &&
             (location is VIServerInterop || location is VIContainerInterop))
         {
            // Both the location and the root path are passed by ref, so the drive is built from
            // whatever values GetPSDrivePathAndLocation leaves in them.
            GetPSDrivePathAndLocation(ref location, ref rootPath);
            drive = new InventoryDriveInfo(requestedDrive.Name, requestedDrive.Provider, rootPath, requestedDrive.Description,
                                           requestedDrive.Credential, location);
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException("Core_InventoryProvider_NewDrive_InvalidRoot", ErrorCategory.InvalidArgument, null, null, typeof(PathException), ResourceHelper.ResourceService, null);
         }

         return drive;
      }

      protected override PSDriveInfo RemoveDrive(PSDriveInfo drive)
      {
         PSDriveInfo removedDrive;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // Looks the drive up by name only, and the drive the registry returns is what
            // PowerShell receives as the removed drive.
            removedDrive = DriveRegistry.InventoryDrives.UnregisterDrive(drive.Name);
         }

         return removedDrive;
      }

      protected override void GetItem(string path)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            VimProviderDriveInfo drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            VIObjectCoreInterop item = drive.GetItem(path);

            // A null item writes nothing, so the caller gets no output for that path.
            if (item != null)
            {
               // Servers and containers are flagged as containers so that PowerShell can navigate
               // into them.
               bool isContainerItem = (item is VIContainerInterop || item is VIServerInterop);
               WriteItemObject(item, path, isContainerItem);
            }
         }
      }

      protected override void GetChildItems(string path, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            VimProviderDriveInfo drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            List<KeyValuePair<string, VIObjectCoreInterop>> childPair = drive.GetChildItems(path, recurse, false);

            foreach (KeyValuePair<string, VIObjectCoreInterop> kp in childPair)
            {
               bool isContainerItem = (kp.Value is VIContainerInterop || kp.Value is VIServerInterop);
               // Each key is the child's own path, which is written as the item path instead of
               // the parent path.
               WriteItemObject(kp.Value, kp.Key, isContainerItem);
            }
         }
      }

      protected override void GetChildNames(string path, ReturnContainers returnContainers)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            VimProviderDriveInfo drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            var childPair = drive.GetChildItems(path, false, true);

            foreach (KeyValuePair<string, VIObjectCoreInterop> kp in childPair)
            {
               bool isContainerItem = (kp.Value is VIContainerInterop || kp.Value is VIServerInterop);
               // Only the child's Name is written, which is why each value is cast to
               // VIObjectInterop.
               WriteItemObject(((VIObjectInterop)kp.Value).Name, kp.Key, isContainerItem);
            }
         }
      }

      protected override bool ItemExists(string path)
      {
         bool exists = false;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            // An invalid path reports false without consulting any drive.
            if (IsValidPath(path))
            {
               // A drive root always counts as existing and needs no item lookup.
               if (IsDrivePath(path))
               {
                  exists = true;
               }
               else
               {
                  VimProviderDriveInfo drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
                  VIObjectCoreInterop item;

                  try
                  {
                     item = drive.GetItem(path);
                  }
                  catch (Exception)
                  {
                     item = null;
                  }

                  exists = item != null;
               }
            }
         }

         return exists;
      }

      [SuppressMessage("Microsoft.Design", "CA1062", Justification = "'path' is validated from the PowerShell infrastructure.")]
      protected override bool HasChildItems(string path)
      {
         bool hasChild = false;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            // Uses NormalizePath here, while IsItemContainer then applies
            // InventoryViewPath.Normalize to the result.
            path = NormalizePath(path);
            // A non-container path reports false without enumerating anything.
            if (IsItemContainer(path))
            {
               VimProviderDriveInfo drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
               List<KeyValuePair<string, VIObjectCoreInterop>> childInterops = drive.GetChildItems(path, false, true);
               hasChild = childInterops.Count > 0;
            }
         }

         return hasChild;
      }

      protected override void RemoveItem(string path, bool recurse)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            // The recurse flag is passed through unchanged, and InventoryViewService decides how
            // children are handled.
            InventoryViewService.RemoveItem(path, recurse);
         }
      }

      protected override void RenameItem(string path, string newName)
      {
         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            InventoryViewService.RenameItem(path, newName);
         }
      }

      protected override bool IsDrivePath(string path)
      {
         bool result;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            var drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            // Calls the two-argument overload with the drive that owns the path.
            result = IsDrivePath(path, drive);
         }

         return result;
      }

      protected override bool IsValidProviderDrivePath(string path)
      {
         bool result;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            var drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
            result = IsValidProviderDrivePath(path, drive);
         }

         return result;
      }

      protected override bool IsItemContainer(string path)
      {
         bool isContainerItem = false;

         using (new ErrorCallbackScope(_bottomErrorCallback))
         {
            path = InventoryViewPath.Normalize(path);
            if (IsValidPath(path))
            {
               if (IsDrivePath(path))
               {
                  // A drive root is treated as a container without looking up any item.
                  isContainerItem = true;
               }
               else
               {
                  VimProviderDriveInfo drive = DriveRegistry.InventoryDrives.GetDriveByPath(path);
                  // Unlike ItemExists, exceptions thrown by this lookup are not caught here.
                  VIObjectCoreInterop interop = drive.GetItem(path);
                  isContainerItem = interop != null && (interop is VIContainerInterop || interop is VIServerInterop);
               }
            }
         }

         return isContainerItem;
      }

      protected override void MoveItem(string path, string destination)
      {
         // Both the source and the destination are normalized before being passed on. This
         // callback is the only override not wrapped in an ErrorCallbackScope.
         InventoryViewService.MoveItem(InventoryViewPath.Normalize(path), InventoryViewPath.Normalize(destination));
      }

      #endregion
   }
}
