using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.Exceptions;
using EvteTo.VimAutomation.ViCore.Cmdlets;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    /// <summary>
    /// Name-keyed registry of provider drives. One shared instance serves the inventory provider
    /// and one the datastore provider, so drive names only need to be unique within each.
    /// </summary>
    public class DriveRegistry
    {
        /// <summary>
        /// Gets the static instance for the inventory providers drive
        /// registry.
        /// </summary>
        public static DriveRegistry InventoryDrives
        {
            get { return _inventoryDrives.GetValue(RunspaceKey, key => new DriveRegistry()); }
        }

        /// <summary>
        /// Gets the static instance for the datastore provider's drive
        /// registry.
        /// </summary>
        public static DriveRegistry DatastoreDrives
        {
            get { return _datastoreDrives.GetValue(RunspaceKey, key => new DriveRegistry()); }
        }

        /// <summary>
        /// PowerShell gives every runspace its own drives (each one makes the default drives), so each
        /// runspace has its own registries; calls made outside a runspace share one.
        /// </summary>
        private static object RunspaceKey
        {
            get { return (object)System.Management.Automation.Runspaces.Runspace.DefaultRunspace ?? _noRunspace; }
        }

        private static readonly object _noRunspace = new object();

        /// <summary>
        /// Registers a new drive with the registry.
        /// </summary>
        /// <param name="driveInfo">The drive info for the new drive to register.</param>
        public void RegisterDrive(VimProviderDriveInfo driveInfo)
        {
            if (driveInfo == null)
                throw new ArgumentNullException("driveInfo");

            // Duplicate names are rejected, not overwritten, so a second drive can never silently
            // replace one that is already mounted.
            if (_driveList.ContainsKey(driveInfo.Name))
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_Provider_RegisterDrive_DriveNameExists",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                    driveInfo.Name,
                    null,
                    typeof(DriveException),
                    ResourceHelper.ResourceService,
                    null,
                    driveInfo.Name);
            }

            _driveList.Add(driveInfo.Name, driveInfo);
        }

        /// <summary>
        /// Gets the vSphereDriveInfo object for the specified drive name.
        /// </summary>
        /// <param name="driveName">
        /// The name of the drive to get the vSphereDriveInfo object for. E.g. "VC1:".
        /// Not null or empty.
        /// </param>
        /// <returns>The vSphereDriveInfo object for the specified drive name.</returns>
        public VimProviderDriveInfo GetDrive(string driveName)
        {
            // An empty name counts as missing here and raises the same argument exception as null.
            if (String.IsNullOrEmpty(driveName))
                throw new ArgumentNullException("driveName");

            VimProviderDriveInfo driveInfo;

            // Lookup uses the dictionary's default comparer, so drive names are matched
            // case-sensitively.
            if (_driveList.ContainsKey(driveName))
            {
                driveInfo = _driveList[driveName];
            }
            else
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_Provider_GetDrive_NoDriveForSpecifiedName",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    driveName,
                    null,
                    typeof(DriveException),
                    ResourceHelper.ResourceService,
                    null);
            }

            return driveInfo;
        }


        /// <summary>
        /// Gets the PSDriveInfo object for the specified path.
        /// </summary>
        /// <param name="path">
        /// The path to get the PSDriveInfo object for. E.g. "//VC1:".
        /// Not null or empty.
        /// </param>
        /// <returns>The PSDriveInfo object for the specified drive path.</returns>
        public VimProviderDriveInfo GetDriveByPath(string path)
        {
            VimProviderDriveInfo driveInfo = null;
            VimProviderDriveInfo backup = null;

            //
            // VSphere providers don't support the standard windows file drives
            // i.e. \\pathroot, \VC1, etc.
            // Because of this, we must find another way to match a given path
            // to the correct drive. We take the simple approach and check if the
            // path match ANY driveinfo's root name, if so, we use.
            // 
            foreach (VimProviderDriveInfo viDrive in _driveList.Values)
            {
                // Appending a separator to both sides makes the match stop at a whole path
                // segment. With root "\VC1", the path "\VC1\Folder" matches but "\VC10" does not.
                if ((path + "\\").StartsWith(viDrive.Root + "\\"))
                {
                    driveInfo = viDrive;
                    break;
                }
                else if (viDrive.Root == "\\")
                {
                    backup = viDrive;
                }
            }

            if (driveInfo == null)
                driveInfo = backup;

            if (driveInfo == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_Provider_GetDrive_NoDriveForSpecifiedPath",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    null,
                    null,
                    typeof(DriveException),
                    ResourceHelper.ResourceService,
                    null);
            }

            return driveInfo;
        }


        /// <summary>
        /// Unregisters a given drive.
        /// </summary>
        /// <param name="driveName">The name of the drive to unregister.</param>
        /// <returns></returns>
        public VimProviderDriveInfo UnregisterDrive(string driveName)
        {
            // This throws first when the name is unknown, so the else branch below only runs if
            // the drive disappears between the two checks.
            VimProviderDriveInfo driveInfo = GetDrive(driveName);

            if (_driveList.ContainsKey(driveName))
            {
                _driveList.Remove(driveName);
            }
            else
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_Provider_GetDrive_NoDriveForSpecifiedName",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    driveName,
                    null,
                    typeof(DriveException),
                    ResourceHelper.ResourceService,
                    null);
            }

            return driveInfo;
        }

        /// <summary>
        /// Static member holding the registry for the Inventory Providers drives (one per runspace).
        /// </summary>
        private static System.Runtime.CompilerServices.ConditionalWeakTable<object, DriveRegistry> _inventoryDrives = new System.Runtime.CompilerServices.ConditionalWeakTable<object, DriveRegistry>();

        /// <summary>
        /// Static member holding the registry for the Datastore Pronvider's drives (one per runspace).
        /// </summary>
        private static System.Runtime.CompilerServices.ConditionalWeakTable<object, DriveRegistry> _datastoreDrives = new System.Runtime.CompilerServices.ConditionalWeakTable<object, DriveRegistry>();

        /// <summary>
        /// The registered drives.
        /// </summary>
        private Dictionary<string, VimProviderDriveInfo> _driveList = new Dictionary<string, VimProviderDriveInfo>();

    }
}
