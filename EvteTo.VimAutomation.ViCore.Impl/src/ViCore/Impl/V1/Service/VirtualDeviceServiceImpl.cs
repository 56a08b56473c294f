/*
 * Implements a client's virtual device operations for virtual machines: wrapping raw device
 * objects in typed interop objects, removing devices, listing USB and CD drives, and adding or
 * editing CD drives. The change operations share one path: check the connection, look up the VM,
 * build VirtualDeviceConfigSpec entries, wrap them in a VirtualMachineConfigSpec, submit
 * ReconfigVM_Task, and turn the returned task reference into a task interop through the client's
 * task service with a task info provider. Every instance method works through the VimClient given
 * to the constructor. During removal, a per-device VimException is reported to the shared error
 * service, so one bad device does not stop the rest.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using Interop = EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using VI = EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;   
   using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
   using VMapi = EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10.Task;
   using EvteTo.VimAutomation.ViCore.Util10;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

   public partial class VirtualDeviceServiceImpl : Interop.Service.VirtualDeviceService
   {
      private const string HARDDISK_GUEST_RESIZE_FILENAME = "Scripts\\GuestDiskExpansion_{0}";
      private static object guestResizeLock;
      /// <summary>
      /// Every connectivity check, managed object lookup, task lookup and server error conversion
      /// in the instance methods goes through this client.
      /// </summary>
      private readonly VimClient _client;  
      /// <summary>
      /// Static, so all instances share one copy, filled once by the static constructor.
      /// </summary>
      private static Dictionary<PersistencePolicy, string> _mappingPersistencePolicyToDiskMode;
      
      /// <summary>
      /// The runtime runs this once, before the type is first used, so the static fields are set
      /// before any static or instance member reads them.
      /// </summary>
      static VirtualDeviceServiceImpl()
      {         
         guestResizeLock = new object();
         InitializeTypeMappings();
      }

      /// <summary>
      /// Binds the service to one client; every operation below acts on that client's connection.
      /// </summary>
      public VirtualDeviceServiceImpl(VimClient client)
      {
         _client = client;
      }

      #region Internal Static Methods

      /// <summary>
      /// Picks the wrapper class from the runtime type of the raw device and returns null for any
      /// type not matched here, so a caller has to handle a null result. Only network adapters
      /// receive dvPortgroupList; the other wrappers get just the device, the parent id and the
      /// client.
      /// </summary>
      internal static VirtualDeviceInterop CreateVirtualDevice(VMapi.VirtualDevice device, String parentId, Dictionary<string, Host.Networking.DistributedPortGroupImpl> dvPortgroupList, VimClient client)
      {
         VirtualDeviceInterop returnDevice = null;

         if (device is VMapi.VirtualDisk)
         {
            VMapi.VirtualDisk deviceDisk = (VMapi.VirtualDisk)device;
            // Disks split on backing: raw disk ver2 or raw disk mapping ver1 backings become
            // RawHardDiskImpl, and every other disk backing becomes FlatHardDiskImpl.
            if (deviceDisk.Backing is VMapi.VirtualDiskRawDiskVer2BackingInfo || deviceDisk.Backing is VMapi.VirtualDiskRawDiskMappingVer1BackingInfo)
            {
               returnDevice = new RawHardDiskImpl(deviceDisk, parentId, client);
            }
            else
            {
               returnDevice = new FlatHardDiskImpl(deviceDisk, parentId, client);
            }
         }
         else if(device is VMapi.VirtualEthernetCard)
         {
            VMapi.VirtualEthernetCard deviceNetworkAdapter = (VMapi.VirtualEthernetCard)device;
            returnDevice = new NetworkAdapterImpl(deviceNetworkAdapter, dvPortgroupList, parentId, client);
         }
         else if (device is VMapi.VirtualUSB)
         {
            returnDevice = new UsbDeviceImpl((VMapi.VirtualUSB)device, parentId, client);
         }
         else if (device is VMapi.VirtualCdrom)
         {
            returnDevice = new CDDriveImpl((VMapi.VirtualCdrom)device, parentId, client);
         }
         else if (device is VMapi.VirtualFloppy)
         {
            returnDevice = new FloppyDriveImpl((VMapi.VirtualFloppy)device, parentId, client);
         }
         else if (device is VMapi.VirtualSCSIController)
         {
            returnDevice = new ScsiControllerImpl((VMapi.VirtualSCSIController)device, parentId, client);
         }
         return returnDevice;
      }

      /// <summary>
      /// Gets the DN name of the virtual device based on the type of the input device.
      /// </summary>
      /// <param name="device">Input virtual device for which to get the type based DN name</param>
      /// <returns>DN name corresponding to the type of input device</returns>
      internal static string GetVirtualDeviceDnName(VMapi.VirtualDevice device)
      {
         string returnVirtualDeviceDnName = null;
         if (device is VMapi.VirtualDisk)
         {
            returnVirtualDeviceDnName = "HardDisk";
         }
         else if (device is VMapi.VirtualEthernetCard)
         {
            returnVirtualDeviceDnName = "NetworkAdapter";
         }
         else if (device is VMapi.VirtualUSB)
         {
            returnVirtualDeviceDnName = "UsbDevice";
         }
         else if (device is VMapi.VirtualCdrom)
         {
            returnVirtualDeviceDnName = "CDDrive";
         }
         else if (device is VMapi.VirtualFloppy)
         {
            returnVirtualDeviceDnName = "FloppyDrive";
         }
         else if (device is VMapi.VirtualSCSIController)
         {
            returnVirtualDeviceDnName = "ScsiController";
         }
         return returnVirtualDeviceDnName;
      }
      #endregion
      #region public virtual device functions
      
      #region Remove virtual device

      /// <summary>
      /// Same as the overload below with destroyDevice false, so no destroy file operation is
      /// requested for the removed devices.
      /// </summary>
      public List<Interop.Task.TaskInterop> RemoveVirtualDevice(IList<VirtualDeviceInterop> deviceList, bool isRequestedAsync)
      {
         return RemoveVirtualDevice(deviceList, false, isRequestedAsync);
      }

      /// <summary>
      /// Wrapper function which gets vm for the input devices and calls 
      /// another function to which does the reconfigure call to vm to remove device
      /// </summary>
      /// <param name="deviceList">Devices that needs to be removed</param>
      /// <param name="destroyDevice">Whether to destroy device</param>
      /// <returns>List of task instance for each device removal operation</returns>
      public List<Interop.Task.TaskInterop> RemoveVirtualDevice(IList<VirtualDeviceInterop> deviceList, bool destroyDevice, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
          
         List<Interop.Task.TaskInterop> returnTaskList = new List<Interop.Task.TaskInterop>();
         Dictionary<string, VirtualMachineInterop> vmList = new Dictionary<string,VirtualMachineInterop>();
         
         // List of devices associated with each VM
         Dictionary<string, List<VirtualDeviceInterop>> vmVirtualDevices = new Dictionary<string, List<VirtualDeviceInterop>>();

         foreach (VirtualDeviceInterop device in deviceList)
         {
            try
            {
               // Key for raw vm name and uid in host and add it to vmVirtualDevices structure
               string vMUniqueId = device.Client.ServerUri + "-" + device.ParentId;
               // Runs before any dictionary update, so a device whose owner is not a VM throws
               // here and is never grouped.
               TryValidateDeviceOwnerIsVm(device);
               // The VM is looked up only for the first device seen with a given key; later
               // devices of the same VM reuse it.
               if (!vmList.ContainsKey(vMUniqueId))
               {
                  // Add vm to the list of vms from which to remove device
                  vmList[vMUniqueId] = TryGetAssociatedVm(device);
               }
               // Add new list of devices for the VM specified , if not present
               if (!vmVirtualDevices.ContainsKey(vMUniqueId))
               {
                  vmVirtualDevices[vMUniqueId] = new List<VirtualDeviceInterop>();
               }

               // Add device to list of devices for specific VM
               vmVirtualDevices[vMUniqueId].Add(device);
            }
            catch (VimException vidTaskEx)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vidTaskEx);
            }
         }

         // Only keys of devices that passed validation are present here; a key without a looked-up
         // VM is skipped.
         foreach (string tmpVmKey in vmVirtualDevices.Keys)
         {
            if (!vmList.ContainsKey(tmpVmKey))
            {
               continue; // Continue with the remaining devices for which Vm was found
            }
            try
            {
               // All devices of one VM go in one call, so they are removed by a single reconfigure
               // task.
               Interop.Task.TaskInterop tmpTask = RemoveVirtualDeviceListFromVm(
                                                            vmList[tmpVmKey], 
                                                            vmVirtualDevices[tmpVmKey], destroyDevice,
                                                            isRequestedAsync);
               // A null task means no remove spec was built for this VM, for example when every
               // device failed the existence check.
               if (tmpTask != null)
               {
                  returnTaskList.Add(tmpTask);
               }
            }
            catch (VimException ex)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
            catch(Exception ex)
            {
               // Exceptions that are not VimException are converted with this resource key before
               // being reported, so a failure on one VM does not stop the other VMs.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  (VimException)_client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_RemoveVirtualDevice_ViError", ex));
            }
         }
         return returnTaskList;
      }


      /// <summary>
      /// Actual reconfigure call to remove the devices from VM.
      /// A controller whose last device is removed is removed as well.
      /// </summary>
      /// <param name="vm">VirtualMachine interop object from which to remove device</param>
      /// <param name="deviceList">Devices to remove</param>
      /// <returns>Task instance corresponding to the remove device task</returns>
      private Interop.Task.TaskInterop RemoveVirtualDeviceListFromVm(VirtualMachineInterop vm, List<VirtualDeviceInterop> deviceList, bool destroyDevice, bool isRequestedAsync)
      {
         Interop.Task.TaskInterop returnTask = null;
         List<VMapi.VirtualDeviceConfigSpec> vdcs = new List<VMapi.VirtualDeviceConfigSpec>();

         // Usb and hard disk devices are removed without verifying the VM power state.
         bool allDevicesUsbOrHDD = deviceList.TrueForAll(device => device is UsbDeviceInterop || device is HardDiskInterop);

         if (!allDevicesUsbOrHDD)
         {
            SharedParameterHelper.VerifyVmPowerState(vm.PowerState, Types.V1.Inventory.PowerState.PoweredOff);
         }
         foreach (VirtualDeviceInterop device in deviceList)
         {
            try
            {
               // A device that no longer exists is reported and skipped; the remaining devices
               // still get their specs.
               TryValidateDeviceExists(device);
               // If disk and vm is powered off, also remove its SCSI controller when the disk is the controller's last device.
               if (device is HardDiskInterop && vm.PowerState == Types.V1.Inventory.PowerState.PoweredOff)
               {
                  // The VM's controller list is fetched again for each disk in the batch.
                  IEnumerable<VMapi.VirtualSCSIController> controllerList = GetVmDevicesOfType<VMapi.VirtualSCSIController>(vm);
                  VirtualDeviceImpl impl = (VirtualDeviceImpl)device;
                  foreach (VMapi.VirtualSCSIController vmSCSI in controllerList)
                  {
                     if (vmSCSI.Key == impl.ControllerKey)
                     {
                        // Example: a controller whose Device array is [2000] and a disk with key
                        // 2000 give a controller remove spec followed by the disk's own; with
                        // [2000, 2001] only the disk is removed.
                        if (vmSCSI.Device.Length == 1 && vmSCSI.Device[0] == impl.Key)
                        {
                           // This is the last device of the controller. Need to remove both controller and the device
                           VMapi.VirtualDeviceConfigSpec removeController = new VMapi.VirtualDeviceConfigSpec();
                           removeController.Operation = VMapi.VirtualDeviceConfigSpecOperation.remove;
                           removeController.Device = vmSCSI;
                           vdcs.Add(removeController);
                        }
                        // Stops at the first controller whose key matches, whether or not it was
                        // removed.
                        break;
                     }
                  }
               }
               // If device is usb, reconfigure call has to be made to remove USB Controller from VM.
               if (device is UsbDeviceInterop)
               {
                  // Find Usb controller of that device and remove device from the controller.
                  IEnumerable<VMapi.VirtualUSBController> controllerList = GetVmDevicesOfType<VMapi.VirtualUSBController>(vm);
                  VirtualDeviceImpl usbDevice = (VirtualDeviceImpl)device;
                  foreach (VMapi.VirtualUSBController vmUsb in controllerList)
                  {
                     if (vmUsb.Key == usbDevice.ControllerKey)
                     {
                        // This uses the same last-device rule as the SCSI case; the device's own
                        // remove spec follows below.
                        if (vmUsb.Device.Length == 1 && vmUsb.Device[0] == usbDevice.Key)
                        {
                           // This is the last device of the controller. Need to remove both controller and the device
                           VMapi.VirtualDeviceConfigSpec removeController = new VMapi.VirtualDeviceConfigSpec();
                           removeController.Operation = VMapi.VirtualDeviceConfigSpecOperation.remove;
                           removeController.Device = vmUsb;
                           vdcs.Add(removeController);
                        }
                        break;
                     }
                  }
               }
               {
                  // Always added after any controller spec for the same device, so each controller
                  // spec comes before its device's own spec in the array.
                  VMapi.VirtualDeviceConfigSpec recSpec = new VMapi.VirtualDeviceConfigSpec();
                  recSpec.Operation = VMapi.VirtualDeviceConfigSpecOperation.remove;
                  // Sends the device's current configuration as held by the wrapper, which is how
                  // the server identifies what to remove.
                  recSpec.Device = ((VirtualDeviceImpl)device).VimConfig;
                  // Destroy specified device
                  if (destroyDevice)
                  {
                     // The destroy file operation asks the server to delete the device's backing
                     // files as well as detach it.
                     recSpec.FileOperation = VMapi.VirtualDeviceConfigSpecFileOperation.destroy;
                  }
                  vdcs.Add(recSpec);
               }
            }
            catch (VimException ex)
            {
               // Only VimException is caught per device; other exceptions leave this method and
               // reach the general catch in RemoveVirtualDevice.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }

         
         // With no specs nothing is sent and null is returned.
         if (vdcs.Count > 0)
         {
            VMapi.VirtualMachineConfigSpec vmcs = new VMapi.VirtualMachineConfigSpec();
            vmcs.DeviceChange = vdcs.ToArray();
            // The provider builds the destroyer task info with the remove task name and the async
            // flag.
            var taskInfo = new CmdletTaskInfoProvider(
               a => new VirtualDeviceDestroyerTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_VIRTUAL_DEVICE, isRequestedAsync));
            VMapi.VirtualMachine vvm = new VMapi.VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));
            VMapi.ManagedObjectReference vmTask = vvm.ReconfigVM_Task(vmcs);            
            // The task id is the connection id with a Task component holding the string form of
            // the returned task reference.
            string vpxdTaskId = DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(vmTask));
            returnTask = _client.TaskService.GetTaskById(vpxdTaskId, taskInfo);
            // Blocks until the task finishes, passing a callback that does nothing;
            // isRequestedAsync only reaches the task info.
            _client.TaskService.WaitForTask(returnTask, delegate (EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop interop, Object o, bool screen) { return; });            
         }
         return returnTask;
      }
      #endregion   
      #region Validation methods

      /// <summary>
      /// Asserts whether VM config is available or not, throws exception if not
      /// </summary>
      /// <param name="vmMO">MO for the VM for which to fetch the config</param>
      public static void AssertVmConfigAvailable(VMapi.VirtualMachine vmMO, string vmName)
      {
         if (vmMO.Config == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_NewVirtualNetworkAdapter_VmConfigNotAvailable",
               ErrorCategory.InvalidArgument,
               vmMO, null, typeof(ViError), ResourceHelper.ResourceService, null, vmName);
         }
      }
      #endregion
        #endregion
      #region Functions for virtual usb device

      /// <summary>
      /// Gets USB device 
      /// </summary>
      /// <param name="parentUidList">Parent list for the usb devices</param>
      /// <param name="nameFilter">Filter to match the names of usb </param>
      /// <param name="idFilterList">Filter to match ids of usb</param>
      /// <returns>Instances of Usb device interop objects which are result of above filtering</returns>
      public IEnumerable<UsbDeviceInterop> GetVirtualUsbDevice(IEnumerable<String> parentUidList, IEnumerable<string> dnFilterList, string[] nameFilter, string[] idFilterList)
      {
         // Passes all four filters unchanged to the generic lookup, which narrows the result to
         // USB devices.
         return GetVirtualDevice<UsbDeviceInterop>(parentUidList,dnFilterList, nameFilter, idFilterList);
      }
      #endregion

        #region Cd Drive functions

        /// <summary>
      /// Gets cd drive instances based on given filtering
      /// </summary>
      /// <param name="parentUidList">List of parent ids to filter cd drive instances for</param>
      /// <param name="nameFilter">Filter for device name</param>
      /// <param name="idFilterList">Filter for device ids</param>
      /// <returns>Cd drive instances based on given filtering</returns>
      public IEnumerable<CDDriveInterop> GetVirtualCDDrive(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList, string[] nameFilter, string[] idFilterList)
      {
         // Same generic lookup as for USB devices, narrowed to CD drives.
         return GetVirtualDevice<CDDriveInterop>(parentUidList,dnFilterList, nameFilter, idFilterList);
      }

      /// <summary>
      /// Adds one CD drive to a powered-off VM and returns its reconfigure task without waiting for
      /// it. Backing precedence is host device, then ISO path, then remote passthrough, so with
      /// both hostDevice and isoPath given the ISO path is ignored.
      /// </summary>
      public Interop.Task.TaskInterop NewVirtualCDDrive(VirtualMachineInterop vm, string isoPath, string hostDevice, bool startConnected, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
         // Reloads the VM by id so the power-state check uses current server data rather than the
         // caller's copy.
         vm = _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id);
         SharedParameterHelper.VerifyVmPowerState(vm.PowerState, Types.V1.Inventory.PowerState.PoweredOff);
         VMapi.VirtualCdrom vMCDDrive = new VMapi.VirtualCdrom();
         vMCDDrive.Connectable = new VMapi.VirtualDeviceConnectInfo();
         // Guest control is always allowed; only startConnected comes from the caller.
         vMCDDrive.Connectable.AllowGuestControl = true;
         vMCDDrive.Connectable.StartConnected = startConnected;
         if (hostDevice != null)
         {
            // Checks the name against the host devices the VM can use and throws before any
            // backing is built or change submitted.
            TryValidateCdromHostDevice(vm.Id, hostDevice);
            VMapi.VirtualCdromAtapiBackingInfo vBacking = new VMapi.VirtualCdromAtapiBackingInfo();
            vBacking.DeviceName = hostDevice;
            vMCDDrive.Backing = vBacking;
         }
         else if (isoPath != null)
         {
            VMapi.VirtualCdromIsoBackingInfo vBacking = new VMapi.VirtualCdromIsoBackingInfo();
            vBacking.FileName = isoPath;
            vMCDDrive.Backing = vBacking;
         }
         else
         {
            // Used when neither a host device nor an ISO path is given: an exclusive remote
            // passthrough backing.
            VMapi.VirtualCdromRemotePassthroughBackingInfo vBacking = new VMapi.VirtualCdromRemotePassthroughBackingInfo();
            vBacking.Exclusive = true;
            vBacking.DeviceName = "";
            vMCDDrive.Backing = vBacking;
         }
         vMCDDrive.Key = -1;

         VMapi.VirtualDeviceConfigSpec addVMCDDriveSpec = new VMapi.VirtualDeviceConfigSpec();
         addVMCDDriveSpec.Operation = VMapi.VirtualDeviceConfigSpecOperation.add;
         addVMCDDriveSpec.Device = vMCDDrive;

         VMapi.VirtualMachineConfigSpec vmCD = new VMapi.VirtualMachineConfigSpec();
         vmCD.DeviceChange = new VMapi.VirtualDeviceConfigSpec[] { addVMCDDriveSpec };

         // Without a free IDE controller the method throws before anything is sent to the server.
         VMapi.VirtualIDEController ideController = GetFirstAvailableControllerOfTypeFromVm<VMapi.VirtualIDEController> (vm);
         if (ideController != null)
         {
            // DeviceChange[0] is the add spec built above, so this attaches the new drive to the
            // chosen IDE controller.
            vmCD.DeviceChange[0].Device.ControllerKey = ideController.Key;
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_NewVirtualCDDrive_NoFreeIdeController",
               ErrorCategory.ResourceUnavailable, null, null, typeof(ViError), ResourceHelper.ResourceService, null);
         }

         // Taken before the reconfigure, so the list holds only the CD drives that already
         // existed; the creator task info receives it together with the CD drive type.
         List<string> existingDeviceIds = GetExistingDeviceIds<CDDriveInterop>(vm);

         var taskInfo = new CmdletTaskInfoProvider(
            a => new VirtualDeviceCreatorTaskInfoImpl(
                     CmdletTaskNameListViCore.NEW_CD_DRIVE,
                     isRequestedAsync,
                     existingDeviceIds,
                     typeof(CDDriveInterop)));

         VMapi.VirtualMachine vvm = new VMapi.VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));
         // Not waited on, unlike removal; the task is looked up and returned right away.
         VMapi.ManagedObjectReference cdVMTask = vvm.ReconfigVM_Task(vmCD);
         return _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(cdVMTask)), taskInfo);
      }
      /// <summary>
      /// Edits one CD drive of a VM with a single edit spec. Null arguments leave their settings as
      /// they are, and the backing follows the same host device, then ISO path precedence as
      /// NewVirtualCDDrive, with noMedia applying only when neither is given.
      /// </summary>
      public Interop.Task.TaskInterop SetVirtualCDDrive(CDDriveInterop cd, string isoPath, string hostDevice, bool? startConnected, bool? connected, bool? noMedia, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
         EvteTo.Vim.VirtualMachine vm = null;
         // The parent id is turned into a managed object reference only to check its type; a
         // parent that is not a VM leaves vm null and leads to the exception below.
         string moType = InteropHelper.ConvertToMoRef(cd.ParentId).Type;
         if (moType.Equals(VirtualMachineImpl.ClassInfo.TypeName))
         {
            // Only the template flag and power state are fetched, the two values this method reads
            // from the VM.
            vm = _client.MoService.GetViNetView<EvteTo.Vim.VirtualMachine>(cd.ParentId, new string[] { "config.template", "runtime.powerState" });
         }
         // Templates are rejected as well as non-VM parents, with the same ResourceBusy error.
         if (vm == null || vm.Config.Template)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_SetVirtualCDDrive_InvalidOperation",
               ErrorCategory.ResourceBusy,
               null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }
         
         VMapi.VirtualDeviceConfigSpec[] vCD = new VMapi.VirtualDeviceConfigSpec[1];
         VMapi.VirtualDeviceConfigSpec vDCS = new VMapi.VirtualDeviceConfigSpec();
         vDCS.Operation = VMapi.VirtualDeviceConfigSpecOperation.edit;

         // Starts from the drive's current configuration, so settings not changed below are sent
         // back as they are.
         VMapi.VirtualCdrom vMCDDrive = (VMapi.VirtualCdrom)((VirtualDeviceImpl)cd).VimConfig;
         // Set new Start up option
         if (vMCDDrive.Connectable == null)
         {
            vMCDDrive.Connectable = new VMapi.VirtualDeviceConnectInfo();
         }
         if (startConnected != null)
         {
            vMCDDrive.Connectable.StartConnected = (bool)startConnected;
         }
         // Connect the device if connected is set to true
         if (connected != null)
         {
            // Setting connected needs a powered-on VM; the check runs only when connected is
            // given.
            SharedParameterHelper.VerifyVmPowerState(vm.Runtime.PowerState, Types.V1.Inventory.PowerState.PoweredOn);
            vMCDDrive.Connectable.Connected = (bool)connected;
         }
         if (hostDevice != null)
         {
            // Validated against the VM identified by the drive's parent id.
            TryValidateCdromHostDevice(cd.ParentId, hostDevice);
            VMapi.VirtualCdromAtapiBackingInfo vBacking = new VMapi.VirtualCdromAtapiBackingInfo();
            vBacking.DeviceName = hostDevice;
            vMCDDrive.Backing = vBacking;
         }
         else if (isoPath != null)
         {
            VMapi.VirtualCdromIsoBackingInfo vBacking = new VMapi.VirtualCdromIsoBackingInfo();
            vBacking.FileName = isoPath;
            vMCDDrive.Backing = vBacking;
         }
         else if (noMedia != null && (bool)noMedia == true)
         {
            VMapi.VirtualCdromRemotePassthroughBackingInfo vBacking = new VMapi.VirtualCdromRemotePassthroughBackingInfo();
            vBacking.Exclusive = true;
            vBacking.DeviceName = "";
            vMCDDrive.Backing = vBacking;
            // noMedia overrides both connection flags: with connected true and noMedia true, the
            // VM must still be powered on, yet Connected ends up false.
            vMCDDrive.Connectable.StartConnected = false;
            vMCDDrive.Connectable.Connected = false;
         }
         
         vDCS.Device = vMCDDrive;
         vCD[0] = vDCS;
         VMapi.VirtualMachineConfigSpec cdVMCSpec = new VMapi.VirtualMachineConfigSpec();
         cdVMCSpec.DeviceChange = vCD;
         // The setter task info carries the drive's id and type.
         var taskInfo = new CmdletTaskInfoProvider(
            a => new VirtualDeviceSetterTaskInfoImpl(
                     CmdletTaskNameListViCore.SET_CD_DRIVE,
                     isRequestedAsync,
                     cd.Id,
                     typeof(CDDriveInterop)));

         // Submitted through the VM view fetched at the start, and returned without waiting.
         VMapi.ManagedObjectReference cdTask = vm.ReconfigVM_Task(cdVMCSpec);
         return _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(cdTask)), taskInfo);
      }

      /// <summary>
      /// Asks the VM's environment browser for its configuration target and collects the names of
      /// the host CD-ROM devices it lists. A server failure during the query is converted into an
      /// exception with this method's resource key; a null target or a null CD-ROM list gives an
      /// empty list.
      /// </summary>
      private List<string> GetValidCdromHostDeviceList(string vmId)
      {
         List<string> returnHostDeviceList = new List<string>();
         VMapi.ManagedObjectReference vmEnvbrowser = (VMapi.ManagedObjectReference)_client.MoService.GetMoSingleProperty(vmId, "environmentBrowser");
         VMapi.EnvironmentBrowser vmEB = new VMapi.EnvironmentBrowser(_client.ConnectivityService.ViNetClient, vmEnvbrowser);
         VMapi.ConfigTarget ctfarget;
         try
         {
            // Passing null leaves the host argument of the query unset.
            ctfarget = vmEB.QueryConfigTarget(null);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_GetValidCdromHostDeviceList_ViError", ex);
         }
         // Add all the valid device names to the list.
         if (ctfarget != null && ctfarget.CdRom != null)
         {
            foreach (VMapi.VirtualMachineCdromInfo targetInfo in ctfarget.CdRom)
            {
               returnHostDeviceList.Add(targetInfo.Name);
            }
         }
         return returnHostDeviceList;      
      }

      /// <summary>
      /// Throws ObjectNotFound when hostDevice is not in the VM's list of host CD-ROM devices;
      /// List.Contains compares the strings with default equality, which is case-sensitive.
      /// </summary>
      private void TryValidateCdromHostDevice(string vmId, string hostDevice)
      {
         List<string> validHostDeviceList = GetValidCdromHostDeviceList(vmId);

         // Check if the input host device exists.
         if (!validHostDeviceList.Contains(hostDevice))
         {
            string vmName = null;
            // The VM name is fetched only on failure, for the error message.
            vmName = ((EvteTo.Vim.ManagedEntity)_client.MoService.GetViNetView<EvteTo.Vim.VirtualMachine>(vmId, new string[] { "name" })).Name;
            // The message gets the VM name, the rejected device and the valid names joined with ",
            // "; for example, valid names a and b appear as "a, b".
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_TryValidateCdromHostDevice_InvalidHostDevice",
               ErrorCategory.ObjectNotFound,
               hostDevice,
               null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, vmName, hostDevice, string.Join(", ", validHostDeviceList.ToArray()));
         }
      }

      #endregion
    }
}
