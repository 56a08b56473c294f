/*
 * Resolves passthrough devices for a VM and creates new SCSI controllers for a set of its hard
 * disks. For passthrough, the host's SCSI and PCI passthrough entries are gathered into one
 * dictionary keyed by SCSI name or PCI id. Each passthrough device in the VM's hardware list is
 * then matched to that dictionary and cloned, and the clone receives the VM's device key and
 * placement. Controller creation checks connectivity, power state and that the disks exist, then
 * builds one device-change list. That list edits each disk onto the new controller, removes
 * controllers left empty by the move and adds the new controller, and is submitted as a single
 * reconfigure task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using VimAuto = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using Vim = EvteTo.Vim;
using VimApi = EvteTo.Vim;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualDeviceServiceImpl
   {
      /// <summary>
      /// Gets the VM passthrough device.
      /// </summary>
      /// <param name="vmId">The VM id.</param>
      /// <returns>The VM passthrough device array.</returns>
      private PassThroughDeviceInterop[] GetPassthroughDeviceFromVM(string vmId)
      {
         // Collects one entry per passthrough device found on the VM, in the VM's device order.
         var passThroughDevices = new List<PassThroughDeviceInterop>();
         var vmView = new VimApi.VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vmId));
         // Only the device list and the owning host are loaded, because those two properties are
         // all the lookups below read.
         vmView.UpdateViewData("config.hardware.device", "runtime.host");

         // The host catalog is the source of device details; the VM device contributes only its
         // backing id or name plus its key and placement.
         Dictionary<string, PassThroughDeviceInterop> vmHostPassthroughDevice =
            GetPassthroughDeviceFromHost(InteropHelper.ConvertToStringId(vmView.Runtime.Host));

         foreach (VimApi.VirtualDevice device in vmView.Config.Hardware.Device)
         {
            if (device is VimApi.VirtualPCIPassthrough)
            {
               // PCI passthrough devices are matched by the backing's Id; if the host catalog has
               // no such key, the dictionary indexer throws KeyNotFoundException.
               string deviceKey = ((VimApi.VirtualPCIPassthroughDeviceBackingInfo)device.Backing).Id;
               // The clone, not the catalog entry, receives the VM-specific fields set below.
               var pciPassThrough =
                  ((PciPassthroughDeviceImpl)vmHostPassthroughDevice[deviceKey]).Clone();
               pciPassThrough.VMId = vmId;
               pciPassThrough.Key = device.Key;
               passThroughDevices.Add(pciPassThrough);
            }

            else if (device is VimApi.VirtualSCSIPassthrough)
            {
               // SCSI passthrough devices are matched by the backing's DeviceName, read through
               // the base device-backing type.
               string deviceName = ((VimApi.VirtualDeviceDeviceBackingInfo)((VimApi.VirtualSCSIPassthroughDeviceBackingInfo)device.Backing)).DeviceName;
               var scsiPassThrough = 
                  ((ScsiPassthroughDeviceImpl)vmHostPassthroughDevice[deviceName]).Clone();
               // ControllerKey and UnitNumber are nullable on the VM device; when absent the clone
               // keeps whatever values it had.
               if (device.ControllerKey != null)
               {
                  scsiPassThrough.ControllerKey = device.ControllerKey.Value;
               }

               if (device.UnitNumber != null)
               {
                  scsiPassThrough.UnitNumber = device.UnitNumber.Value;
               }

               scsiPassThrough.VMId = vmId;
               scsiPassThrough.Key = device.Key;
               passThroughDevices.Add(scsiPassThrough);
            }
         }

         return passThroughDevices.ToArray();
      }

      /// <summary>
      /// Gets esx host passthrough device.
      /// </summary>
      /// <param name="vmHostId">The vmHost id.</param>
      /// <returns>The passthrough device dictionary.</returns>
      private Dictionary<string, PassThroughDeviceInterop> GetPassthroughDeviceFromHost(string vmHostId)
      {
         Dictionary<string, PassThroughDeviceInterop> result = 
            new Dictionary<string, PassThroughDeviceInterop>();

         // Config-target devices are entered first, so the PCI pass below only adds devices the
         // config target did not already list.
         result = GetVMHostPassthroughDevice(vmHostId);

         Vim.HostPciPassthruInfo[] hostPciPassthruInfosArray;
         Dictionary<string, Vim.HostPciDevice> disabledPciDeviceDictionary;
         // Returns the host's PCI passthru info array plus a dictionary of PCI devices keyed by
         // id, which the next call uses to look up each device's details.
         _client.QueryService.GetVMHostPciPasstrhroughInfo(InteropHelper.ConvertToMoRef(vmHostId), 
            out hostPciPassthruInfosArray, out disabledPciDeviceDictionary);

         // Merges into the same dictionary through the ref parameter, giving each added PCI device
         // a state derived from its passthru flags.
         GetPciPassthroughDevice(hostPciPassthruInfosArray, disabledPciDeviceDictionary, vmHostId, ref result);

         return result;
      }


      private void GetPciPassthroughDevice(IEnumerable<Vim.HostPciPassthruInfo> pciPassthruInfoList, 
         IDictionary<string, Vim.HostPciDevice> hostPciDeviceList, string hostId, ref Dictionary<string, PassThroughDeviceInterop> result)
      {
         // A null info list adds nothing and leaves the dictionary as it was.
         if (pciPassthruInfoList != null)
         {
            foreach (Vim.HostPciPassthruInfo hostPciPassthruInfo in pciPassthruInfoList)
            {
               // Devices that cannot pass through are skipped, and an id already present keeps its
               // earlier entry, whose state was set to Active.
               if (hostPciPassthruInfo.PassthruCapable && !result.ContainsKey(hostPciPassthruInfo.Id))
               {
                  // The device details must be in the dictionary under the passthru info's id, or
                  // the indexer throws.
                  Vim.HostPciDevice pciDevice = hostPciDeviceList[hostPciPassthruInfo.Id];
                  // This info object has no system id and is stored as the device's raw info.
                  var info = new Vim.VirtualMachinePciPassthroughInfo {PciDevice = pciDevice, SystemId = null};
                  result.Add(pciDevice.Id,
                     new PciPassthroughDeviceImpl(pciDevice.Id, pciDevice.DeviceName, pciDevice.VendorName, pciDevice.DeviceId, pciDevice.VendorId, pciDevice.ClassId, pciDevice.Bus, pciDevice.Slot, pciDevice.Function,
                        PciPassthroughDeviceStateFromApiType(hostPciPassthruInfo), info.SystemId, null, hostId, null, _client, info));
               }
            }
         }
      }


      private static PciPassthroughDeviceState PciPassthroughDeviceStateFromApiType(Vim.HostPciPassthruInfo info)
      {
         // Active takes precedence over enabled. A device that is enabled but not active is
         // NeedsHostReboot, and anything else is Enabled.
         PciPassthroughDeviceState deviceState = PciPassthroughDeviceState.Enabled;
         // For example, PassthruActive false with PassthruEnabled true yields NeedsHostReboot, and
         // both false leaves the Enabled default.
         if (info.PassthruActive)
         {
            deviceState = PciPassthroughDeviceState.Active;
         }
         else if (info.PassthruEnabled)
         {
            deviceState = PciPassthroughDeviceState.NeedsHostReboot;
         }

         return deviceState;
      }

      private Dictionary<string, PassThroughDeviceInterop> GetVMHostPassthroughDevice(string vmHostId)
      {
         var result = new Dictionary<string, PassThroughDeviceInterop>();

         // The host's config target lists the SCSI and PCI devices a VM on that host can be given
         // as passthrough.
         var configTarget = _client.ComputeResourceService.TryGetViNetHostConfigTarget(vmHostId);

         // Either list may be null, in which case that device kind contributes nothing.
         if (configTarget.ScsiPassthrough != null)
         {
            foreach (VimApi.VirtualMachineScsiPassthroughInfo passThroughInfo in configTarget.ScsiPassthrough)
            {
               // SCSI entries are keyed by name; Dictionary.Add throws ArgumentException if two
               // entries share a name.
               result.Add(passThroughInfo.Name,
                  new ScsiPassthroughDeviceImpl(
                     passThroughInfo.Name,
                     passThroughInfo.Vendor,
                     passThroughInfo.PhysicalUnitNumber,
                     null,
                     passThroughInfo.ScsiClass,
                     null,
                     vmHostId,
                     null,
                     _client,
                     passThroughInfo));
            }
         }

         if (configTarget.PciPassthrough != null)
         {
            foreach (VimApi.VirtualMachinePciPassthroughInfo positionInfo in configTarget.PciPassthrough)
            {
               // Every PCI device from the config target is recorded as Active, whatever its host
               // passthru flags say.
               result.Add(positionInfo.PciDevice.Id, new PciPassthroughDeviceImpl(
                  positionInfo.PciDevice.Id,
                  positionInfo.PciDevice.DeviceName,
                  positionInfo.PciDevice.VendorName,
                  positionInfo.PciDevice.DeviceId,
                  positionInfo.PciDevice.VendorId,
                  positionInfo.PciDevice.ClassId,
                  positionInfo.PciDevice.Bus,
                  positionInfo.PciDevice.Slot,
                  positionInfo.PciDevice.Function,
                  PciPassthroughDeviceState.Active,
                  positionInfo.SystemId,
                  null,
                  vmHostId,
                  null,
                  _client,
                  positionInfo));
            }
         }

         return result;
      }

      /// <summary>
      /// Gets the Scsi controllers that are attached to any of the parents with
      /// the specified uids
      /// </summary>
      public IEnumerable<ScsiControllerInterop> GetScsiController(IEnumerable<string> parentUidList, string[] idFilterList,
          IEnumerable<HardDiskInterop> hardDiskList, IEnumerable<string> dnFilterList, string[] nameFilter)
      {
         // Controllers of a parent of the given disks are those the disks are on.
         foreach (var deviceInterop in 
            GetScsiControllerWithNoAssociateHardDisk(parentUidList, dnFilterList, idFilterList, nameFilter, hardDiskList))
         {
            // Because this is an iterator, no query runs until the caller enumerates; the helper
            // receives the DN filters before the id filters.
            yield return deviceInterop;
         }
      }

      /// <summary>
      /// Reports, but does not remove, disks whose key is absent from their parent VM's device
      /// list.
      /// </summary>
      private void VerifyDisksExist(IEnumerable<HardDiskInterop> hardDiskList)
      {
         if (hardDiskList == null)
         {
            // A null list means there is nothing to check.
            return;
         }

         foreach (var hardDiskInterop in hardDiskList)
         {
            var vmView = _client.MoService.GetViNetView<VimApi.VirtualMachine>(hardDiskInterop.ParentId, 
               "config.hardware.device");

            // If the VM view or any step down to its device list is null, the disk is neither
            // checked nor reported.
            if (vmView != null && vmView.Config != null && 
               vmView.Config.Hardware != null && vmView.Config.Hardware.Device != null)
            {
               // Existence is decided by device key alone: the disk's key is compared with every
               // device key on the VM.
               int diskKey = ((HardDiskImpl) hardDiskInterop).VimConfig.Key;
               var diskExist = Array.Exists(vmView.Config.Hardware.Device, device => device.Key == diskKey);

               if (!diskExist)
               {
                  var error = new VimException("Client20_VirtualDeviceServiceImpl_ValidateDisks_HardDiskDoesntExist",
                     ErrorCategory.ObjectNotFound, string.Format(Impl.Resources.Strings.Client20_VirtualDeviceServiceImpl_ValidateDisks_HardDiskDoesntExist,
                        hardDiskInterop.Uid, hardDiskInterop.CapacityKB),
                     VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);

                  // The error is handed to the shared error service rather than thrown here.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
               }
            }
         }
      }

      /// <summary>
      /// Creates a new scsi controller attached to the given vm.
      /// </summary>
      public TaskInterop NewScsiController(Interop.V1.Inventory.VirtualMachineInterop vm, List<HardDiskInterop> hardDiskList,
         ScsiControllerType type, ScsiBusSharingMode busSharingMode, bool isRequestedAsync, MessageHelper messageHelper)
      {
         // Connectivity is checked before any argument validation or server call.
         _client.ConnectivityService.TryVerifyIsConnected();

         // A null or empty disk list is a terminating error, since a controller is only created
         // together with disks to move onto it.
         if ((hardDiskList == null) || (hardDiskList.Count < 1))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_NewScsiController_NoHardDisks",
                ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         var vmView = _client.MoService.GetViNetView<VimApi.VirtualMachine>(vm.Id, new[]
         {
            "config.hardware.device",
            "config.template",
            "runtime.powerState",
            "guest.guestId"
         });

         if (vmView == null)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_NewScsiController_InvalidOperation", 
               ErrorCategory.InvalidOperation, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // The VM must be powered off before its controllers can be changed.
         SharedParameterHelper.VerifyVmPowerState(vmView.Runtime.PowerState, PowerState.PoweredOff);

         // Missing disks are removed from the caller's list in place; if every disk is removed, no
         // task is started and null is returned.
         FilterNonexistingDisksAndReportErrorForEach(hardDiskList, messageHelper, vmView);
         if (hardDiskList.Count < 1)
         {
            return null;
         }

         // A null guest id is passed through when guest information is absent; it feeds the choice
         // of controller class for the Default type.
         string vmGuestId = (vmView.Guest != null && vmView.Guest.GuestId != null) ? vmView.Guest.GuestId : null;

         // The result is nullable and read with .Value below, which throws
         // InvalidOperationException if the mode does not convert.
         VimApi.VirtualSCSISharing? virtSharingMode = ScsiControllerImpl.ConvertScsiBusSharingModeToApi(busSharingMode);

         VimApi.VirtualSCSIController scsiController = type == ScsiControllerType.Default ?
            CreateScsiControllerOfDefaultType(vm, vmGuestId) : CreateScsiControllerOfType(type);

         // A negative key marks a device being added in the same spec; the disk edits below point
         // at this key so the server attaches them to the new controller.
         scsiController.Key = -100;
         scsiController.ControllerKey = 100;
         scsiController.SharedBus = virtSharingMode.Value;

         // Building the change spec...
         List<VimApi.VirtualDeviceConfigSpec> deviceChangeSpecs = new List<VimApi.VirtualDeviceConfigSpec>();
         foreach (HardDiskInterop hardDisk in hardDiskList)
         {
            var changeSpec = new VimApi.VirtualDeviceConfigSpec();
            changeSpec.Operation = VimApi.VirtualDeviceConfigSpecOperation.edit;
            changeSpec.Device = ((VirtualDeviceImpl) hardDisk).VimConfig;
            // Each disk's ControllerKey is set to the new controller's temporary key.
            changeSpec.Device.ControllerKey = scsiController.Key;
            deviceChangeSpecs.Add(changeSpec);
         }

         var existingControllers = 0;
         List<int> busNumbers = new List<int>();
         List<int> unitNumbers = new List<int>();
         List<string> existingControllerIds = new List<string>();
         // Existing SCSI controllers are either removed, when every device on them is in the list,
         // or kept and recorded for numbering and the limit check.
         foreach (VimApi.VirtualDevice device in vmView.Config.Hardware.Device)
         {
            if (device is VimApi.VirtualSCSIController)
            {
               VimApi.VirtualSCSIController virtualController = (VimApi.VirtualSCSIController)(device);

               bool tryToAttach = false;
               int attachCount = 0;
               foreach (var hd in hardDiskList)
               {
                  var disk = (HardDiskImpl)hd;
                  int[] virtDevices = virtualController.Device;
                  // A disk counts as attached when its key appears in this controller's device-key
                  // array.
                  bool isAttached = Array.Exists(virtDevices, key => key == disk.Key);
                  if (isAttached)
                  {
                     ++attachCount;
                  }
               }

               // For example, a controller holding keys [2000, 2001] with both disks listed gets
               // attachCount 2 equal to Length 2 and is removed; a controller with no devices also
               // matches, since 0 equals 0.
               tryToAttach = attachCount == virtualController.Device.Length;
               if (tryToAttach)
               {
                  // All devices of this controller move to the new one, so remove it
                  VimApi.VirtualDeviceConfigSpec changeSpec = new VimApi.VirtualDeviceConfigSpec();
                  changeSpec.Operation = VimApi.VirtualDeviceConfigSpecOperation.remove;
                  changeSpec.Device = device;
                  deviceChangeSpecs.Add(changeSpec);
               }
               else
               {
                  // Else get the attached controller id, buss number and unit number.
                  ScsiControllerImpl impl = new ScsiControllerImpl((VimApi.VirtualSCSIController)device, vm.Id, _client);
                  // Only kept controllers count toward the per-VM limit, so removing a controller
                  // frees a slot for the new one.
                  ++existingControllers;
                  busNumbers.Add(virtualController.BusNumber);
                  existingControllerIds.Add(impl.Id);
                  if (virtualController.UnitNumber != null)
                  {
                     // Kept controllers without a unit number add no entry to the unit-number
                     // list.
                     unitNumbers.Add((int)virtualController.UnitNumber);
                  }
               }
            }
         }

         int maximumControllers = GetMaxControllersOfTypePerVm(typeof(VimApi.VirtualSCSIController));
         // With kept controllers already at the maximum, creation fails before any reconfigure
         // call.
         if (existingControllers >= maximumControllers)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_NewScsiController_MaxControllerCountReached",
                ErrorCategory.ResourceUnavailable, null, null, typeof(ViError), ResourceHelper.ResourceService, null, vm.Name, maximumControllers);
         }

         // Takes the lowest free bus number starting at 0; with buses [0, 2] in use, bus 1 is
         // chosen.
         for (int counter = 0; counter < maximumControllers; counter++)
         {
            if (!busNumbers.Contains(counter))
            {
               scsiController.BusNumber = counter;
               break;
            }
         }

         // Unit numbers are searched from 1; with unit 1 in use, unit 2 is chosen.
         for (int counter = 1; counter <= maximumControllers; counter++)
         {
            if (!unitNumbers.Contains(counter))
            {
               scsiController.UnitNumber = counter;
               break;
            }
         }

         VimApi.VirtualDeviceConfigSpec controllerChangeSpec = new VimApi.VirtualDeviceConfigSpec();
         controllerChangeSpec.Operation = VimApi.VirtualDeviceConfigSpecOperation.add;
         controllerChangeSpec.Device = scsiController;
         // The add spec is appended after all disk edits and controller removals, so everything is
         // sent in one change list.
         deviceChangeSpecs.Add(controllerChangeSpec);

         var configSpec = new VimApi.VirtualMachineConfigSpec { DeviceChange = deviceChangeSpecs.ToArray() };

         VimApi.ManagedObjectReference taskMoref;
         try
         {
            // All edits, removals and the add go to the server as one reconfigure task.
            taskMoref = vmView.ReconfigVM_Task(configSpec);
         }
         catch (Exception ex)
         {
            // Any server-side failure is converted to the client's error type under the
            // SetScsiController error id.
            throw this._client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_SetScsiController_ViError", ex);
         }

         // The task is looked up by a distinguished name built from the connection id, "Task" and
         // the task id, and wraps the ids of the controllers that were kept.
         var result = 
            this._client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(taskMoref)),
               (a) => new VirtualDeviceCreatorTaskInfoImpl(CmdletTaskNameListViCore.NEW_SCSI_CONTROLLER, isRequestedAsync, existingControllerIds, typeof(ScsiControllerInterop)));
         return result;
      }

      #region Helper internal methods

      /// <summary>
      /// Removes from the list, in place, every disk whose key is not among the VM's devices,
      /// writing a non-terminating error for each one.
      /// </summary>
      private void FilterNonexistingDisksAndReportErrorForEach(List<HardDiskInterop> hardDiskList, MessageHelper messageHelper, VimApi.VirtualMachine vmView)
      {
         // With no message helper, nothing is filtered, so missing disks stay in the list.
         if ((hardDiskList == null) || (messageHelper == null))
         {
            return;
         }

         // Walking backwards keeps RemoveAt from shifting entries that have not been visited yet.
         for (int i = hardDiskList.Count - 1; i >= 0; i--)
         {
            var hardDiskInterop = hardDiskList[i];

            // If the view has no device list, no disk is reported or removed.
            if (vmView != null && vmView.Config != null &&
                vmView.Config.Hardware != null && vmView.Config.Hardware.Device != null)
            {
               int diskKey = ((HardDiskImpl)hardDiskInterop).VimConfig.Key;
               var diskExist = Array.Exists(vmView.Config.Hardware.Device, device => device.Key == diskKey);

               if (!diskExist)
               {
                  var error = new VimException("Client20_VirtualDeviceServiceImpl_FilterUexistingDisksAndReportErrors_HardDiskDoesntExist",
                     ErrorCategory.ObjectNotFound, string.Format(Impl.Resources.Strings.Client20_VirtualDeviceServiceImpl_ValidateDisks_HardDiskDoesntExist,
                        hardDiskInterop.Uid, hardDiskInterop.CapacityKB),
                     VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
                  messageHelper.WriteNonTerminatingError(error);
                  // Each disk is removed only after its error has been written.
                  hardDiskList.RemoveAt(i);
               }
            }
         }
      }

      #endregion

   }
}
