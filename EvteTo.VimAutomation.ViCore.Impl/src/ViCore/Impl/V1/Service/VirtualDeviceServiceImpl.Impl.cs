/*
 * Checks whether a virtual disk can be grown to a requested size, and builds the config specs that
 * add or edit a virtual disk with a raw-mapping or flat backing. It also filters hard-disk lists,
 * finds free controllers, unit numbers and bus numbers on a VM, and fetches a VM's virtual
 * devices. The resize check reads the VM's device list, then the host's configuration options for
 * the host the VM runs on, and then throws an invalid-argument error at the first rule the disk
 * breaks. Both persistence-policy conversions read the same static map,
 * _mappingPersistencePolicyToDiskMode. The device lookups share the instance's _client for
 * queries, API version checks and id building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using EvteTo.Vim;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using VirtualDevice = EvteTo.Vim.VirtualDevice;
   using SharesLevel = EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel;
   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      /// <summary>
      /// Succeeds by returning without throwing. The disk must be in the VM's config, must not
      /// shrink, must not have a raw-mapping or delta (parent) backing, and its file backing must
      /// name a datastore. Its backing's host option must also allow growth for the current power
      /// state. A size equal to the current capacity passes: capacity 1048576 KB with sizeKB
      /// 1048576 is not rejected.
      /// </summary>
      private static void TryValidateHardDiskNewSize(HardDiskInterop hardDisk, VirtualMachine vm, long sizeKB)
      {
         // Check configuration spec.
         VirtualDisk virtualDisk = null;
         // Controller keys are gathered in the same pass so that the disk's ControllerKey can
         // later be classified as SCSI or IDE.
         List<int?> scsiControllerIds = new List<int?>();
         List<int?> ideControllerIds = new List<int?>();

         foreach (var device in vm.Config.Hardware.Device)
         {
            if (device is VirtualDisk)
            {
               // The argument must be a HardDiskImpl, because the cast throws InvalidCastException
               // for any other HardDiskInterop.
               if (((HardDiskImpl) hardDisk).Key == device.Key)
               {
                  // There is no break here, so the loop goes on to collect every controller key
                  // after the disk is found.
                  virtualDisk = (VirtualDisk) device;
               }
            }
            else if (device is VirtualSCSIController)
            {
               scsiControllerIds.Add(device.Key);
            }
            else if (device is VirtualIDEController)
            {
               ideControllerIds.Add(device.Key);
            }
         }
         // The not-found check comes first, so every later check can safely dereference
         // virtualDisk.
         if (virtualDisk == null)
         {
            throw ExceptionHelper.NewInvalidArgument(
               "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_NotFound",
               "HardDisk", hardDisk.Filename);
         }
         else if (virtualDisk.CapacityInKB > sizeKB)
         {
            // The error is raised only when the current capacity is strictly larger: capacity 2048
            // KB with sizeKB 1024 throws.
            throw ExceptionHelper.NewInvalidArgument(
               "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_InvalidSize",
               "HardDisk", sizeKB.ToString(), virtualDisk.CapacityInKB.ToString());
         }
         else if (virtualDisk.Backing is VirtualDiskRawDiskMappingVer1BackingInfo)
         {
            throw ExceptionHelper.NewInvalidArgument(
               "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_InvalidBacking",
               "HardDisk");
         }
         else if (IsDeltaDiskBacking(virtualDisk.Backing))
         {
            throw ExceptionHelper.NewInvalidArgument(
               "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_DeltaBacking",
               "HardDisk", hardDisk.Filename);
         }

         // Check virtual machine and virtual disk options.
         ManagedObjectReference hardDiskDataStore =
            ((VirtualDeviceFileBackingInfo)virtualDisk.Backing).Datastore;
         // A disk whose file backing has no datastore is rejected before any host lookup is made.
         if (hardDiskDataStore == null)
         {
            throw ExceptionHelper.NewInvalidArgument(
               "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_InvalidHardDiskDatastore",
               "HardDisk");
         }

         // The host from Runtime is needed to fetch that host's config option, so Runtime is
         // refreshed when it or its Host is missing.
         if (vm.Runtime == null || vm.Runtime.Host == null)
         {
            try
            {
               vm.UpdateViewData("Runtime");
            }
            catch (Exception excep)
            {
               // Server errors from the refresh are rethrown through the client's error service
               // rather than being passed on raw.
               throw hardDisk.Client.ErrorService.ConvertRawServerException(
                  "Client20_VirtualDeviceServiceImpl_UpdateAttachedVirtualHardDisk_ViError", excep);
            }
         }

         // The host's managed object reference is turned into a string id before the host
         // configuration options are looked up.
         VirtualMachineConfigOption vmCfgOption = ((VimClient)hardDisk.Client).ComputeResourceService.TryGetHostConfigOption(
            InteropHelper.ConvertToStringId(vm.Runtime.Host));
         
         // A disk whose controller is neither SCSI nor IDE matches no disk option, leaving
         // virtualDiskOption null so that no backing option is found for it.
         bool scsiCtrlFound = scsiControllerIds.Contains(virtualDisk.ControllerKey);
         // These flags decide which controller family a disk option must match in the loop below.
         bool ideCtrlFound = ideControllerIds.Contains(virtualDisk.ControllerKey);
         VirtualDiskOption virtualDiskOption = null;
         VirtualDiskSparseVer2BackingOption sparseBackingOption = null;
         VirtualDiskFlatVer2BackingOption flatBackingOption = null;

         // The first disk option whose controller type belongs to the disk's controller family
         // wins, and the loop stops there.
         foreach (var deviceOption in vmCfgOption.HardwareOptions.VirtualDeviceOption)
         {
            if (deviceOption is VirtualDiskOption)
            {
               VirtualDiskOption diskOption = (VirtualDiskOption) deviceOption;
               // ControllerType is a server-side type name mapped onto the client class of the
               // same name in the EvteTo.Vim namespace. Names with no matching client class are
               // skipped.
               var type = typeof(VirtualSCSIController).Assembly.GetType(
                  typeof(VirtualSCSIController).Namespace + "." + diskOption.ControllerType);

               if (type != null)
               {
                  // For each option SCSI is tried before IDE, although a disk's controller key can
                  // match only one of the two lists.
                  if (scsiCtrlFound && typeof(VirtualSCSIController).IsAssignableFrom(type))
                  {
                     virtualDiskOption = diskOption;
                     break;
                  }
                  else if (ideCtrlFound && typeof(VirtualIDEController).IsAssignableFrom(type))
                  {
                     virtualDiskOption = diskOption;
                     break;
                  }
               }
            }
         }

         if (virtualDiskOption != null)
         {
            // If several backing options of the same class appear, the last one seen overwrites
            // the earlier ones.
            foreach (var option in virtualDiskOption.BackingOption)
            {
               if (option is VirtualDiskFlatVer2BackingOption)
               {
                  flatBackingOption = (VirtualDiskFlatVer2BackingOption) option;
               }
               if (option is VirtualDiskSparseVer2BackingOption)
               {
                  sparseBackingOption = (VirtualDiskSparseVer2BackingOption) option;
               }
            }
         }

         // Check growable/hot-growable if VM is running.
         switch (vm.Runtime.PowerState)
         {
            // A powered-off VM needs the Growable flag. A powered-on VM needs HotGrowable. Any
            // other power state falls out of the switch with no growth check.
            case VirtualMachinePowerState.poweredOff:
               // Check growable properties.
               if (virtualDisk.Backing is VirtualDiskSparseVer2BackingInfo)
               {
                  // A sparse ver2 disk with no matching option is rejected, just like one whose
                  // option says it is not growable.
                  if (sparseBackingOption == null || !sparseBackingOption.Growable)
                  {
                     throw ExceptionHelper.NewInvalidArgument(
                        "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_NotGrowable",
                        "HardDisk", hardDisk.Filename);
                  }
               }
               if (virtualDisk.Backing is VirtualDiskFlatVer2BackingInfo)
               {
                  if (flatBackingOption == null || !flatBackingOption.Growable)
                  {
                     throw ExceptionHelper.NewInvalidArgument(
                        "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_NotGrowable",
                        "HardDisk", hardDisk.Filename);
                  }
               }
               break;
            // Backings other than flat ver2 or sparse ver2 pass in both states without any option
            // check.
            case VirtualMachinePowerState.poweredOn:
               if (virtualDisk.Backing is VirtualDiskFlatVer2BackingInfo)
               {
                  if (flatBackingOption == null || !flatBackingOption.HotGrowable)
                  {
                     throw ExceptionHelper.NewInvalidArgument(
                        "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_NotHotGrowable",
                        "HardDisk", hardDisk.Filename);
                  }
               }
               if (virtualDisk.Backing is VirtualDiskSparseVer2BackingInfo)
               {
                  if (sparseBackingOption == null || !sparseBackingOption.HotGrowable)
                  {
                     throw ExceptionHelper.NewInvalidArgument(
                        "Client20_VirtualDeviceServiceImpl_TryValidateHardDiskNewSize_NotHotGrowable",
                        "HardDisk", hardDisk.Filename);
                  }
               }
               break;
         }
      }

      /// <summary>
      /// Returns true when the backing is one of the five listed disk backing classes and its
      /// Parent is non-null. Any other backing type, or a null backing, returns false.
      /// </summary>
      private static bool IsDeltaDiskBacking(VirtualDeviceBackingInfo backing)
      {
         if (backing is VirtualDiskFlatVer1BackingInfo)
         {
            return (backing as VirtualDiskFlatVer1BackingInfo).Parent != null;
         }
         if (backing is VirtualDiskFlatVer2BackingInfo)
         {
            return (backing as VirtualDiskFlatVer2BackingInfo).Parent != null;
         }
         if (backing is VirtualDiskSparseVer1BackingInfo)
         {
            return (backing as VirtualDiskSparseVer1BackingInfo).Parent != null;
         }
         if (backing is VirtualDiskSparseVer2BackingInfo)
         {
            return (backing as VirtualDiskSparseVer2BackingInfo).Parent != null;
         }
         if (backing is VirtualDiskRawDiskMappingVer1BackingInfo)
         {
            return (backing as VirtualDiskRawDiskMappingVer1BackingInfo).Parent != null;
         }
         return false;
      }

      /// <summary>
      /// The disk-type filter is applied first, then the name and id filters. A null filter
      /// argument skips that stage, so all three null return the input disks unchanged.
      /// </summary>
      private static IEnumerable<HardDiskInterop> FilterVirtualHardDiskList(IEnumerable<HardDiskInterop> hardDiskList,
         IList<DiskType> diskTypeFilterList, string[] nameFilter, string[] idList)
      {
         var result = FilterVirtualHardDiskListByDiskType(hardDiskList, diskTypeFilterList);

         if (nameFilter != null)
         {
            result = result.FilterStream("Name", nameFilter);
         }
         if (idList != null)
         {
            result = result.FilterStream("Id", idList);
         }

         return result;
      }

      /// <summary>
      /// This is an iterator, so nothing runs until the result is enumerated. A null filter list
      /// yields every disk, and an empty list yields none.
      /// </summary>
      private static IEnumerable<HardDiskInterop> FilterVirtualHardDiskListByDiskType(
         IEnumerable<HardDiskInterop> hardDiskList, IList<DiskType> diskTypeFilterList)
      {
         foreach (var hardDisk in hardDiskList)
         {
            if (diskTypeFilterList != null)
            {
               if (diskTypeFilterList.Contains(hardDisk.DiskType))
               {
                  yield return hardDisk;
               }
            }
            else
            {
               yield return hardDisk;
            }
         }
      }

      #region xVPMinShape

      /// <summary>
      /// Builds a single-device spec for a virtual disk: an edit when isUpdate is true, an add
      /// otherwise. Nullable arguments left null leave their properties unset. The one exception is
      /// the Flat disk type, which needs a persistence value.
      /// </summary>
      internal static VirtualDeviceConfigSpec CreateDiskSpec(int? deviceKey, int controllerKey,
         int unitNumber, long? diskSizeKB, PersistencePolicy? persistence, DiskType diskType,
         string backingFileName, VirtualDiskStorageFormat? diskStorageFormat, bool? writeThrough,
         string deviceName, string lunId, int? diskShares, SharesLevel? sharesLevel, bool? isDiskExisting,
         bool isUpdate)
      {
         var deviceConfigSpec = new VirtualDeviceConfigSpec();
         VirtualDisk virtualDisk = new VirtualDisk();
         // When no device key is given, the key -100 is used.
         virtualDisk.Key = deviceKey.HasValue ?  deviceKey.Value : -100;
         virtualDisk.ControllerKey = controllerKey;
         virtualDisk.UnitNumber = unitNumber;

         // Connection state is set only for an add, so an edit leaves the existing device's
         // connection settings untouched.
         if (!isUpdate)
         {
            virtualDisk.Connectable = new VirtualDeviceConnectInfo();
            virtualDisk.Connectable.Connected = true;
            virtualDisk.Connectable.StartConnected = true;
         }

         // Any disk type other than these three leaves Backing null.
         switch (diskType)
         {
            case DiskType.RawVirtual:
               {
                  virtualDisk.Backing = CreateVirtualDiskRawDiskMappingVer1BackingInfo(
                     backingFileName, persistence, "virtualMode", deviceName, lunId);
                  break;
               }
            case DiskType.RawPhysical:
               {
                  virtualDisk.Backing = CreateVirtualDiskRawDiskMappingVer1BackingInfo(
                     backingFileName, persistence, "physicalMode", deviceName, lunId);
                  break;
               }
            case DiskType.Flat :
               {
                  // persistence.Value throws InvalidOperationException when no persistence is
                  // given for a Flat disk. The raw types accept a null persistence.
                  virtualDisk.Backing = CreateVirtualDiskFlatVer2BackingInfo(
                     backingFileName, persistence.Value, diskStorageFormat, writeThrough);
                  break;
               }
         }

         // Capacity is written only when given, so an edit without a size does not send a
         // capacity.
         if (diskSizeKB.HasValue)
         {
            virtualDisk.CapacityInKB = diskSizeKB.Value;
         }

         // A file is created only when isDiskExisting is explicitly false. Null or true leaves
         // FileOperation unset, which attaches the existing backing file.
         if (isDiskExisting.HasValue && !isDiskExisting.Value)
         {
            deviceConfigSpec.FileOperation =
               VirtualDeviceConfigSpecFileOperation.create;
         }

         // The level starts as custom and is replaced when sharesLevel is given. For example,
         // diskShares 2000 with no level gives custom with 2000 shares. A level alone sets no
         // share count.
         if (diskShares.HasValue || sharesLevel.HasValue)
         {
            virtualDisk.Shares = new SharesInfo();
            virtualDisk.Shares.Level = EvteTo.Vim.SharesLevel.custom;

            if (sharesLevel.HasValue)
            {
               // The conversion works by enum member name, so the local SharesLevel value must
               // have a same-named member in the target enum.
               virtualDisk.Shares.Level = CommonUtil.ConvertEnumNameBased<EvteTo.Vim.SharesLevel>(sharesLevel.Value);
            }
            if (diskShares.HasValue)
            {
               virtualDisk.Shares.Shares = diskShares.Value;
            }
         }

         // Update device spec.
         deviceConfigSpec.Operation = isUpdate ?
            VirtualDeviceConfigSpecOperation.edit :
            VirtualDeviceConfigSpecOperation.add;
         // The disk is attached to the spec last, after every optional property has been set.
         deviceConfigSpec.Device = virtualDisk;

         return deviceConfigSpec;
      }

      /// <summary>
      /// Fills in a raw-disk-mapping backing. A null file name becomes an empty string, and null or
      /// empty mode, device name and LUN strings leave those properties unset.
      /// </summary>
      private static VirtualDiskRawDiskMappingVer1BackingInfo CreateVirtualDiskRawDiskMappingVer1BackingInfo(
         string backingFileName, PersistencePolicy? persistence, string compatibilityMode,
         string deviceName, string lunId)
      {
         VirtualDiskRawDiskMappingVer1BackingInfo backingInfo = new VirtualDiskRawDiskMappingVer1BackingInfo();
         backingInfo.FileName = backingFileName ?? String.Empty;

         // Configure persistance mode.
         if (persistence.HasValue)
         {
            // This can still set a null disk mode when the policy has no entry in the mapping.
            backingInfo.DiskMode = ConvertPersistencePolicyToDiskMode(persistence.Value);
         }

         if (!String.IsNullOrEmpty(compatibilityMode))
         {
            backingInfo.CompatibilityMode = compatibilityMode;
         }

         if (!String.IsNullOrEmpty(deviceName))
         {
            backingInfo.DeviceName = deviceName;
         }

         if (!String.IsNullOrEmpty(lunId))
         {
            backingInfo.LunUuid = lunId;
         }

         return backingInfo;
      }

      /// <summary>
      /// Fills in a flat ver2 backing. The disk mode is always assigned, even when the mapping
      /// yields null. The storage format sets the thin, split and eager-scrub flags.
      /// </summary>
      private static VirtualDiskFlatVer2BackingInfo CreateVirtualDiskFlatVer2BackingInfo(
         string backingFileName, PersistencePolicy persistence, VirtualDiskStorageFormat? diskStorageFormat,
         bool? writeThrough)
      {
         VirtualDiskFlatVer2BackingInfo backingInfo = new VirtualDiskFlatVer2BackingInfo();
         backingInfo.FileName = backingFileName ?? String.Empty;

         backingInfo.DiskMode = ConvertPersistencePolicyToDiskMode(persistence);

         if (diskStorageFormat.HasValue)
         {
            switch (diskStorageFormat.Value)
            {
               // Thick keeps all three flags at their defaults. Thin2GB sets both thin and split.
               // EagerZeroedThick sets only EagerlyScrub.
               case VirtualDiskStorageFormat.Thick :
                  {
                     break;
                  }
               case VirtualDiskStorageFormat.Thin :
                  {
                     backingInfo.ThinProvisioned = true;
                     break;
                  }
               case VirtualDiskStorageFormat.Thin2GB :
                  {
                     backingInfo.ThinProvisioned = true;
                     backingInfo.Split = true;
                     break;
                  }
               case VirtualDiskStorageFormat.Thick2GB:
                  {
                     backingInfo.Split = true;
                     break;
                  }
               case VirtualDiskStorageFormat.EagerZeroedThick:
                  {
                     backingInfo.EagerlyScrub = true;
                     break;
                  }
               default:
                  {
                     // Any format value not listed above throws, instead of silently producing a
                     // thick disk.
                     throw ExceptionHelper.NewInvalidArgument(
                        "Client20_VirtualDeviceServiceImpl_CreateViNetVirtualDiskFlatVer2BackingInfo_IvalidStorageFormat",
                        "StorageFormat"); 
                  }
            }
         }

         // WriteThrough is sent only when the caller gave a value.
         if (writeThrough.HasValue)
         {
            backingInfo.WriteThrough = writeThrough.Value;
         }

         return backingInfo;
      }

      /// <summary>
      /// Looks the policy up in the shared map and returns null for a policy that has no disk mode.
      /// </summary>
      internal static string ConvertPersistencePolicyToDiskMode(PersistencePolicy persistencePolicy)
      {
         string diskMode = null;
         if (_mappingPersistencePolicyToDiskMode.ContainsKey(persistencePolicy))
         {
            diskMode = _mappingPersistencePolicyToDiskMode[persistencePolicy];
         }
         return diskMode;
      }

      /// <summary>
      /// Reverse lookup by a linear scan of the same map, stopping at the first entry whose disk
      /// mode equals the argument. It returns null when none matches, including for a null or
      /// unknown mode.
      /// </summary>
      internal static PersistencePolicy? ConvertDiskModeToPersistencePolicy(string diskMode)
      {
         PersistencePolicy? persistencePolicy = null;
         foreach (var pair in _mappingPersistencePolicyToDiskMode)
         {
            if (pair.Value == diskMode)
            {
               persistencePolicy = pair.Key;
               break;
            }
         }
         return persistencePolicy;
      }

      #endregion

      #region Get

      /// <summary>
      /// Builds this device's id in the same form as each filter, either the full UID for a
      /// distinguished-name filter or the plain id otherwise. The filter is then used as a
      /// case-insensitive wildcard pattern. An empty filter list yields false.
      /// </summary>
      private bool IsDeviceIdInList(VirtualDevice device, string deviceContainerId, IEnumerable<string> idFilterList)
      {
         bool isInFilterList = false;
         if (!CommonUtil.IsEmpty(idFilterList))
         {
            foreach (string deviceId in idFilterList)
            {
               string currDeviceId;

               // If the filter is distinguished name (UID) add the filter without TypeName.
               if (DistinguishedName.IsDistinguishedName(deviceId))
               {
                  // The UID form is rebuilt for every distinguished-name filter, using the
                  // container id, the device key and the device's DN name.
                  currDeviceId = VirtualDeviceImpl.GetDeviceUId(_client,
                     deviceContainerId, device.Key.ToString(), GetVirtualDeviceDnName(device));
               }
               else
               {
                  currDeviceId = VirtualDeviceImpl.GetDeviceId(
                     deviceContainerId, device.Key);
               }

               // WildcardPattern treats * and ? as wildcards, so a filter ending in * matches
               // every id that starts with the text before it.
               WildcardPattern pattern = new WildcardPattern(deviceId, WildcardOptions.IgnoreCase);
               if (pattern.IsMatch(currDeviceId))
               {
                  isInFilterList = true;
                  break;
               }
            }
         }
         return isInFilterList;
      }

      /// <summary>
      /// Returns 15 for SCSI, 2 for IDE and 0 for any other type. Subclasses match through
      /// IsAssignableFrom.
      /// </summary>
      private static int GetMaxNodesPerControllerOfType(Type type)
      {
         int maxNodesPerController = 0;
         if (typeof(VirtualSCSIController).IsAssignableFrom(type))
         {
            maxNodesPerController = 15;
         }
         else if (typeof(VirtualIDEController).IsAssignableFrom(type))
         {
            maxNodesPerController = 2;
         }
         return maxNodesPerController;
      }

      /// <summary>
      /// Returns 4 for SCSI, 2 for IDE and 0 for any other controller type.
      /// </summary>
      private static int GetMaxControllersOfTypePerVm(Type type)
      {
         int maxControllersOnVm = 0;
         if (typeof(VirtualSCSIController).IsAssignableFrom(type))
         {
            maxControllersOnVm = 4;
         }
         else if (typeof(VirtualIDEController).IsAssignableFrom(type))
         {
            maxControllersOnVm = 2;
         }
         return maxControllersOnVm;
      }

      /// <summary>
      /// Returns the first controller of type T, in config order, whose attached device count is
      /// below the per-type maximum, or null if every one is full. For a type with a maximum of 0,
      /// only a controller with a null Device array qualifies.
      /// </summary>
      private T GetFirstAvailableControllerOfTypeFromVm<T>(VirtualMachineInterop vm)
         where T : VirtualController
      {
         T availableController = null;
         int maxNodesPerController = GetMaxNodesPerControllerOfType(typeof(T));
         foreach (var controller in GetVmDevicesOfType<T>(vm))
         {
            if (controller.Device == null || controller.Device.Length < maxNodesPerController)
            {
               availableController = controller;
               break;
            }
         }
         return availableController;
      }

      /// <summary>
      /// Returns the lowest unit number not used on the controller, or -1 when the controller
      /// already holds its maximum device count.
      /// </summary>
      private int GetFirstAvailableNodeNumberForController(VirtualController controller,
         VirtualMachineInterop vm)
      {
         int currDeviceNumber = -1;

         // No device is attached to controller.
         if (controller.Device == null)
         {
            // With no attached devices, unit 0 is taken without scanning the VM's device list.
            currDeviceNumber = 0;
         }
         else
         {
            int maxNodesPerController = GetMaxNodesPerControllerOfType(controller.GetType());
            if (controller.Device.Length < maxNodesPerController)
            {
               // We need list of UnitNumbers if VM because UnitNumber for SCSI controller is NOT included in
               // controller information, and the first SCSI device can have UnitNumber different from 1. The
               // exception are IDE controllers.
               List<int> deviceUnitNumbersOnController = new List<int>();
               var deviceList = GetVmDevicesOfType<VirtualDevice>(vm);

               if (controller is VirtualSCSIController)
               {
                  // A SCSI controller's own unit number is reserved so that no device is placed on
                  // it.
                  deviceUnitNumbersOnController.Add(((VirtualSCSIController) controller).ScsiCtlrUnitNumber.Value);
               }

               foreach (var device  in deviceList)
               {
                  if (device.ControllerKey == controller.Key)
                  {
                     deviceUnitNumbersOnController.Add(device.UnitNumber.Value);
                  }
               }

               // The scan runs from 0 through the maximum inclusive. For example, a SCSI
               // controller at unit 7 with devices at 0 through 6 gets 8, and an IDE controller
               // with a device at 0 gets 1.
               for (int i = 0; i <= maxNodesPerController; i++)
               {
                  if (!deviceUnitNumbersOnController.Contains(i))
                  {
                     currDeviceNumber = i;
                     break;
                  }
               }
            }
         }

         return currDeviceNumber;
      }

      /// <summary>
      /// Returns the lowest bus number below the per-type controller limit that no controller of
      /// type T uses, or -1 when all are taken. For example, SCSI controllers on buses 0 and 2 give
      /// 1.
      /// </summary>
      private int GetFirstAvailableControllerBusNumberOnVm<T>(VirtualMachineInterop vm)
         where T : VirtualController
      {
         int availableControllerBusNumber = -1;
         var busNumbersOnVm = new List<int>();

         foreach (var controller in GetVmDevicesOfType<T>(vm))
         {
            busNumbersOnVm.Add(controller.BusNumber);
         }

         // We want devices with lower BusNumber to be populated first.
         for (int i = 0; i < GetMaxControllersOfTypePerVm(typeof(T)); i++)
         {
            if (!busNumbersOnVm.Contains(i))
            {
               availableControllerBusNumber = i;
               break;
            }
         }

         return availableControllerBusNumber;
      }

      /// <summary>
      /// Lazy iterator over the VM's configured devices, read from ExtensionData cast to
      /// VirtualMachine. It yields those assignable to T, subclasses included, in config order.
      /// </summary>
      private IEnumerable<T> GetVmDevicesOfType<T>(VirtualMachineInterop vm) where T : VirtualDevice
      {
         VirtualMachine viVm = (VirtualMachine) vm.ExtensionData;

         foreach (var device in viVm.Config.Hardware.Device)
         {
            if (typeof(T).IsAssignableFrom(device.GetType()))
            {
               yield return (T) device;
            }
         }
      }

      /// <summary>
      /// Collects the Id of each device of type T on this one VM, in the order
      /// GetVirtualDeviceOfType returns them.
      /// </summary>
      private List<string> GetExistingDeviceIds<T>(VirtualMachineInterop vm)
      {
         var existingDeviceIds = new List<string>();
         var existingDevices = GetVirtualDeviceOfType(
            typeof(T), new[] { vm.Uid }, null, null);
         foreach (var existingDevice in existingDevices)
         {
            existingDeviceIds.Add(existingDevice.Id);
         }

         return existingDeviceIds;
      }

      #endregion

      /// <summary>
      /// A null parent list returns null, not an empty sequence. Each parent UID is reduced to its
      /// RDN value before the query is made.
      /// </summary>
      internal IEnumerable<T> GetVirtualDevice<T>(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList,
         string[] nameFilter, string[] idFilterList)
         where T : VirtualDeviceInterop
      {
         IEnumerable<T> result = null;

         var parentIds = (parentUidList == null) ? null : new List<string>();
         if (parentUidList != null)
         {
            foreach (string vmUid in parentUidList)
            {
               parentIds.Add(DistinguishedName.GetRdnValue(vmUid));
            }
            Dictionary<string, DistributedPortGroupImpl> dvPortgroupList =
               new Dictionary<string, DistributedPortGroupImpl>();
            bool useMultiLevelEvents = false;
            // On API 4.0 or later, for network adapters or generic devices, distributed port
            // groups are resolved. With many parents they come from a separate query; otherwise
            // they come from a combined query. For example, with a chunk size of 100, 51 VMs use
            // the separate query and 50 use the combined one.
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
               if (typeof(T) == typeof(NetworkAdapterInterop) || typeof(T) == typeof(VirtualDeviceInterop))
               {
                  if (parentIds.Count > _client.QueryService.ObjectOutputChunkSize / 2)
                  {
                     dvPortgroupList = _client.QueryService.GetDVPortgroupByVmId(parentIds);
                  }
                  else
                  {
                     useMultiLevelEvents = true;
                  }
               }
            }

            // In the combined mode the returned content also carries port group data. The next
            // step splits it into the port group map and the remaining device content.
            var content = _client.QueryService.GetVirtualDevice(parentIds, useMultiLevelEvents);

            if (useMultiLevelEvents)
            {
               List<ObjectContent> newContent;
               dvPortgroupList = _client.QueryService.GetDVPortgroupFromContent(content, out newContent);
               content = newContent;
            }

            // A null content result leaves result null, so callers receive null rather than an
            // empty sequence.
            if (content != null)
            {
               result = GetVirtualDevice<T>(content, dvPortgroupList, dnFilterList, nameFilter, idFilterList);
            }
         }
         return result;
      }

      /// <summary>
      /// Maps the content to devices of type T, applying the DN and id filters, with port groups
      /// looked up in dvPortgroupList. The name filter runs afterwards, and only when it is
      /// non-empty.
      /// </summary>
      private IEnumerable<T> GetVirtualDevice<T>(IEnumerable<ObjectContent> contentList,
         Dictionary<string, DistributedPortGroupImpl> dvPortgroupList, IEnumerable<string> dnFilterList,
         IList<string> nameFilter, IEnumerable<string> idFilterList)
         where T : VirtualDeviceInterop
      {
         IEnumerable<T> result = GetCorrespondingVirtualDevice<T>(contentList, dvPortgroupList, dnFilterList, idFilterList);

         if (!CommonUtil.IsEmpty(nameFilter))
         {
            result = result.FilterStream("Name", nameFilter);
         }
         return result;
      }
   }
}
