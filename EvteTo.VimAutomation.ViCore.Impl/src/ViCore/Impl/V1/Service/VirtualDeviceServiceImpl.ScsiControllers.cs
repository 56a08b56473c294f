/*
 * Changes a virtual machine's SCSI controller and enumerates hard disks. For a bus sharing change,
 * the existing controller config is edited in place. For a type change, the old controller is
 * removed, each attached device is re-pointed, and a new controller is added, all in one
 * reconfigure request whose server task is returned. Helpers check that the controller still
 * exists and choose a concrete controller class from an explicit type or from the guest OS
 * descriptor. The hard disk part lazily gathers disks from datastores, datastore items or parent
 * VMs and filters them.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using System;
    using System.Collections.Generic;
    using DatastoreManagement;
    using Interop.V1.DatastoreManagement;
    using Interop.V1.Inventory;
    using Interop.V1.Service;
    using Interop.V1.Task;
    using Interop.V1.VirtualDevice;
    using Inventory;
    using Sdk.Types.V1;
    using Sdk.Types.V1.ErrorHandling.VimException;
    using Sdk.Util10.ErrorHandling;
    using Sdk.Util10.Task;
    using Task;
    using Types.V1.DatastoreManagement;
    using Types.V1.VirtualDevice;
    using Util10;
    using VirtualDevice;
    using Vim;
    using PowerState = Types.V1.Inventory.PowerState;
    using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

    public partial class VirtualDeviceServiceImpl : VirtualDeviceService
    {
        /// <summary>
        /// Verifies the connection, loads a VM view with only the four properties used below, and
        /// refuses non-VM parents, templates, controllers no longer on the VM and VMs that are not
        /// powered off. It then builds the device change list and starts ReconfigVM_Task. Both
        /// parameters are optional; if both are null, the result is a single edit spec that leaves
        /// the controller's config unchanged.
        /// </summary>
        public TaskInterop SetScsiController(ScsiControllerInterop scsiController,
                                             ScsiControllerType? type,
                                             ScsiBusSharingMode? busSharingMode,
                                             bool isRequestedAsync)
        {
            _client.ConnectivityService.TryVerifyIsConnected();

            // Retrieve and verify the VM view
            VirtualMachine vmView = null;
            // Only a parent whose reference type is a virtual machine gets a view; any other
            // parent leaves vmView null, which the next check turns into the invalid operation
            // error.
            var vmMoRef = InteropHelper.ConvertToMoRef(scsiController.ParentId);
            if (vmMoRef.Type.Equals(VirtualMachineImpl.ClassInfo.TypeName))
            {
                vmView =
                    _client.MoService.GetViNetView<VirtualMachine>(
                        scsiController.ParentId,
                        new[] { "config.hardware.device", "config.template", "runtime.powerState", "guest.guestId" }
                    );
            }
            // Config.Template is read directly, so the check relies on the "config.template"
            // property having been fetched above.
            if (vmView == null || vmView.Config.Template)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Client20_VirtualDeviceServiceImpl_SetScsiController_InvalidOperation",
                    ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId
                    );
            }

            // Verify that the virtual device still exists on the VM
            AssertControllerStillExists(scsiController, vmView);
            // Verify that the VM is powered off
            SharedParameterHelper.VerifyVmPowerState(vmView.Runtime.PowerState, PowerState.PoweredOff);

            // Build the device change specification
            var deviceChangeSpec = new List<VirtualDeviceConfigSpec>();
            // Add scsi controller spec
            var scsiControllerVim = (VirtualSCSIController)((VirtualDeviceImpl)scsiController).VimConfig;
            // SharedBus is written onto the existing controller object before the type branch, so
            // a call that sets both values carries the new sharing mode into the replacement
            // controller. If the mode converts to no API value, SharedBus is left as it was.
            if (busSharingMode.HasValue)
            {
                var busSharingModeVim = ScsiControllerImpl.ConvertScsiBusSharingModeToApi(busSharingMode.Value);
                if (busSharingModeVim.HasValue)
                {
                    scsiControllerVim.SharedBus = busSharingModeVim.Value;
                }
            }
            // The controller class can only change by replacing the device, so the spec holds a
            // remove, an edit for each attached device, and then an add.
            if (type.HasValue)
            {
                // A VM without guest info passes a null guest id to the default-type lookup.
                var guestOs = vmView.Guest != null && vmView.Guest.GuestId != null ? vmView.Guest.GuestId : null;
                VirtualSCSIController newScsiController =
                    type == ScsiControllerType.Default
                        ? CreateScsiControllerOfDefaultType(
                            (VirtualMachineInterop)scsiController.Parent, guestOs)
                        : CreateScsiControllerOfType(type.Value);
                // Negative keys mark devices that are new in the request, so the attached devices
                // can refer to the controller before the server assigns its real key.
                newScsiController.Key = -100;
                // These copies keep the same bus, unit, controller and backing, plus the possibly
                // updated sharing mode. As a result, the replacement occupies the old controller's
                // slot.
                newScsiController.Backing = scsiControllerVim.Backing;
                newScsiController.BusNumber = scsiControllerVim.BusNumber;
                newScsiController.Connectable = scsiControllerVim.Connectable;
                newScsiController.ControllerKey = scsiControllerVim.ControllerKey;
                newScsiController.DeviceInfo = scsiControllerVim.DeviceInfo;
                newScsiController.HotAddRemove = scsiControllerVim.HotAddRemove;
                newScsiController.SharedBus = scsiControllerVim.SharedBus;
                newScsiController.UnitNumber = scsiControllerVim.UnitNumber;
                var deviceChangeControllerRemoveSpec = new VirtualDeviceConfigSpec
                {
                    Operation = VirtualDeviceConfigSpecOperation.remove,
                    Device = scsiControllerVim
                };
                // The old controller is removed in the same request, so its bus number is free for
                // the new controller added at the end.
                deviceChangeSpec.Add(deviceChangeControllerRemoveSpec);
                // Add attached devices
                foreach (int key in scsiControllerVim.Device)
                {
                    // The keys come from the controller's Device list and are looked up in the
                    // VM's hardware list; a key with no match is skipped, with no error.
                    var device = Array.Find(vmView.Config.Hardware.Device, virtualDevice => (virtualDevice.Key == key));
                    if (device != null)
                    {
                        var virtualDeviceSpec = new VirtualDeviceConfigSpec
                        {
                            Operation = VirtualDeviceConfigSpecOperation.edit,
                            Device = device
                        };
                        // The device object taken from the VM view is changed directly, so its
                        // ControllerKey becomes -100 and links it to the new controller in this
                        // request.
                        virtualDeviceSpec.Device.ControllerKey = newScsiController.Key;
                        deviceChangeSpec.Add(virtualDeviceSpec);
                    }
                }
                var deviceChangeControllerAddSpec = new VirtualDeviceConfigSpec
                {
                    Operation = VirtualDeviceConfigSpecOperation.add,
                    Device = newScsiController
                };
                deviceChangeSpec.Add(deviceChangeControllerAddSpec);
            }
            else
            {
                // Only the sharing mode, if any, differs here, so one edit spec on the existing
                // controller is enough.
                var deviceConfigSpec = new VirtualDeviceConfigSpec
                {
                    Operation = VirtualDeviceConfigSpecOperation.edit,
                    Device = scsiControllerVim
                };
                deviceChangeSpec.Add(deviceConfigSpec);
            }

            // Reconfigure
            var vmConfigSpec = new VirtualMachineConfigSpec { DeviceChange = deviceChangeSpec.ToArray() };
            ManagedObjectReference task;
            try
            {
                // Any exception from the reconfigure call is rethrown as the client's converted
                // server error, keyed by the SetScsiController resource id.
                task = vmView.ReconfigVM_Task(vmConfigSpec);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_SetScsiController_ViError", ex);
            }

            // Return TaskInterop
            var taskInterop = _client.TaskService.GetTaskById(
                DistinguishedName.AppendRdn(
                    _client.ConnectionId,
                    "Task",
                    InteropHelper.ConvertToStringId(task)),
                new CmdletTaskInfoProvider(a => new VirtualDeviceSetterTaskInfoImpl(
                        CmdletTaskNameListViCore.SET_SCSI_CONTROLLER,
                        isRequestedAsync,
                        scsiController.Id,
                        typeof(ScsiControllerInterop))));

            // The task is found by a distinguished name built from the connection id, a "Task"
            // part and the server task id. It carries task info naming the Set SCSI controller
            // operation, the async flag and the controller id.
            return taskInterop;
        }

        /// <summary>
        /// Throws ObjectNotFound when no device on the VM has the controller's key. If the view,
        /// its config, hardware or device list is null, no check is made and nothing is thrown.
        /// </summary>
        private void AssertControllerStillExists(
            ScsiControllerInterop controller,
            VirtualMachine vmView)
        {
            if (vmView != null && vmView.Config != null && vmView.Config.Hardware != null
                && vmView.Config.Hardware.Device != null)
            {
                var diskKey = controller.Key;
                var exists = Array.Exists(vmView.Config.Hardware.Device, (device) => (device.Key == diskKey));
                if (!exists)
                {
                    throw new VimException("Client20_VirtualDeviceServiceImpl_AssertControllerStillExists_ScsiControllerDoesntExist",
                                           ErrorCategory.ObjectNotFound,
                                           String.Format(Impl.Resources.Strings.Client20_VirtualDeviceServiceImpl_AssertControllerStillExists_ScsiControllerDoesntExist,
                                                         ((VIObjectCore)controller).Uid),
                                           VimExceptionSeverity.Recoverable,
                                           null,
                                           null,
                                           null,
                                           _client.ConnectionId);
                }
            }
        }

        /// <summary>
        /// Looks up the guest OS descriptor for the VM and guest id through the VM service, then
        /// lets the descriptor decide the controller class.
        /// </summary>
        private VirtualSCSIController CreateScsiControllerOfDefaultType(VirtualMachineInterop vm, string guestOsId)
        {
            var guestOsInfo = _client.VmService.GetVmGuestOsDescriptor(vm, guestOsId);
            return CreateScsiControllerByGuestOs(guestOsInfo);
        }

        /// <summary>
        /// Maps each of the four concrete controller types to a new, empty controller object.
        /// ScsiControllerType.Default and any other value throw InvalidArgument, so callers resolve
        /// Default first, as SetScsiController does.
        /// </summary>
        private VirtualSCSIController CreateScsiControllerOfType(ScsiControllerType type)
        {
            VirtualSCSIController controller = null;

            switch (type)
            {
                case ScsiControllerType.ParaVirtual:
                    controller = new ParaVirtualSCSIController();
                    break;

                case ScsiControllerType.VirtualBusLogic:
                    controller = new VirtualBusLogicController();
                    break;

                case ScsiControllerType.VirtualLsiLogic:
                    controller = new VirtualLsiLogicController();
                    break;

                case ScsiControllerType.VirtualLsiLogicSAS:
                    controller = new VirtualLsiLogicSASController();
                    break;

                default:
                    throw ExceptionHelper.CreateClientSideException(
                        "Client20_VirtualDeviceServiceImpl_CreateScsiControllerOfType_UnsupportedType",
                        ErrorCategory.InvalidArgument,
                        null,
                        null,
                        typeof(ViError),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId,
                        type
                        );
            }

            return controller;
        }

        /// <summary>
        /// The descriptor's recommended controller name is used first; the fallback below only
        /// applies when none is given.
        /// </summary>
        internal static VirtualSCSIController CreateScsiControllerByGuestOs(GuestOsDescriptor guestOsInfo)
        {
            VirtualSCSIController controller = null;

            string mostRecommendedSupportedController = guestOsInfo.RecommendedSCSIController;

            // Both conditions must hold: if a recommendation exists, or the supported list is
            // null, the list is not searched.
            if (string.IsNullOrEmpty(mostRecommendedSupportedController) &&
                guestOsInfo.SupportedDiskControllerList != null)
            {
                // When no controller is recommended, take the first known SCSI controller
                // from the supported controllers list.
                foreach (var controllerName in guestOsInfo.SupportedDiskControllerList)
                {
                    // The supported list is matched against the CLR names of the four SCSI
                    // classes, which equal the case strings below. For example, a list of an IDE
                    // controller name followed by "ParaVirtualSCSIController" skips the first
                    // entry and stops at the paravirtual one.
                    if (controllerName == typeof(VirtualBusLogicController).Name ||
                        controllerName == typeof(ParaVirtualSCSIController).Name ||
                        controllerName == typeof(VirtualLsiLogicController).Name ||
                        controllerName == typeof(VirtualLsiLogicSASController).Name)
                    {
                        mostRecommendedSupportedController = controllerName;
                        break;
                    }
                }
            }

            switch (mostRecommendedSupportedController)
            {
                case "VirtualLsiLogicSASController":
                    {
                        controller = new VirtualLsiLogicSASController();
                        break;
                    }

                case "VirtualLsiLogicController":
                    {
                        controller = new VirtualLsiLogicController();
                        break;
                    }

                case "ParaVirtualSCSIController":
                    {
                        controller = new ParaVirtualSCSIController();
                        break;
                    }

                case "VirtualBusLogicController":
                    {
                        controller = new VirtualBusLogicController();
                        break;
                    }

                // An unmatched name falls back to LSI Logic, as does an empty result after the
                // search. This includes a recommended name that is not one of the four cases.
                default:
                    controller = new VirtualLsiLogicController();
                    break;
            }
            return controller;
        }

        #region GetHardDisk()

        /// <summary>
        /// Obtain collection of all hard disks that match the given criteria.
        /// </summary>
        /// <param name="parentUidList">Collection of parent Virtual Machines to which the results are restricted.</param>
        /// <param name="dnFilterList">Filter the set of parent devices (VMs) on which the operation is performed
        /// by DN (distinguished name).</param>
        /// <param name="datastore">Obtain disks from the respective DataStore objects.</param>
        /// <param name="datastorePath">Obtain disks from the respective local Datastore names or datastore paths.</param>
        /// <param name="datastoreItem">Obtain disks from the respective generic datastore file or directory objects.</param>
        /// <param name="diskTypeFilterList">Filter the results by DiskType of the virtual disk.</param>
        /// <param name="nameFilter">Filter the results by the name of the virtual disk.</param>
        /// <param name="idFilterList">Filter the results by the unique identifier of the virtual disk.</param>
        private IEnumerable<HardDiskInterop> GetVirtualHardDiskFromStorage(
            IEnumerable<string> parentUidList,
            IEnumerable<string> dnFilterList,
            IList<DatastoreInterop> datastore,
            IList<string> datastorePath,
            IList<DatastoreItemInterop> datastoreItem,
            IList<DiskType> diskTypeFilterList,
            string[] nameFilter,
            string[] idFilterList)
        {
            // Each source is checked on its own, and its results are yielded in order: datastores,
            // then datastore items, then parent VMs. Because this is an iterator, nothing is
            // queried until the result is enumerated. datastorePath is used only together with
            // datastore.
            if (datastore != null)
            {
                IEnumerable<HardDiskInterop> diskList = GetVirtualHardDiskFromDvPath(datastore, datastorePath);
                // Storage-based disks are filtered here by disk type, name and id all at once.
                diskList = FilterVirtualHardDiskList(diskList, diskTypeFilterList, nameFilter, idFilterList);

                foreach (HardDiskInterop disk in diskList)
                {
                    yield return disk;
                }
            }

            if (datastoreItem != null)
            {
                IEnumerable<HardDiskInterop> diskList = GetVirtualHardDisk(datastoreItem);
                diskList = FilterVirtualHardDiskList(diskList, diskTypeFilterList, nameFilter, idFilterList);
                
                foreach (HardDiskInterop disk in diskList)
                {
                    yield return disk;
                }
            }

            // Either list being non-null is enough to query VM devices. Name and id filtering
            // happen inside GetVirtualDevice, so only the disk type filter is applied afterwards.
            if (parentUidList != null || dnFilterList != null)
            {
                IEnumerable<HardDiskInterop> diskList = GetVirtualDevice<HardDiskInterop>(parentUidList, dnFilterList, nameFilter, idFilterList);
                diskList = FilterVirtualHardDiskListByDiskType(diskList, diskTypeFilterList);

                foreach (HardDiskInterop disk in diskList)
                {
                    yield return disk;
                }
            }
        }

        /// <summary>
        /// Obtain a collection of hard disk objects found at the given datastore items.
        /// </summary>
        private IEnumerable<HardDiskInterop> GetVirtualHardDisk(IList<DatastoreItemInterop> datastoreItem)
        {
            // For each item, the datastore service is asked for VM disk files under its datastore
            // id and full path. The service is passed whether the item is a DatastoreFileInterop,
            // and also the opposite of that.
            if (datastoreItem != null)
            {
                foreach (var item in datastoreItem)
                {
                    // The returned files are copied into a list, so each item's query completes
                    // before any disk is built or yielded.
                    var vmDiskFileList = new
                        List<DatastoreVMDiskFileImpl>(
                        _client.DatastoreService.GetDatastoreVMDiskFile(item.DatastoreId, item.DatastoreFullPath, (item is DatastoreFileInterop), (!(item is DatastoreFileInterop)))
                        );

                    foreach (var vmDiskFile in vmDiskFileList)
                    {
                        // Each disk file found is turned into a hard disk object one at a time, as
                        // the caller enumerates.
                        yield return CreateVirtualHardDiskFromVmDiskFile(vmDiskFile);
                    }
                }
            }
        }
        #endregion
    }

}
