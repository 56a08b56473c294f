/*
 * Supports device and pass-through operations for a virtual-device service. It maps device
 * interface types to API device classes and fetches devices of a requested interface type by
 * handing off to each type's getter. It checks that a device still exists on its parent and that
 * the parent is a VM that is not a template. For pass-through devices it lists them from a host or
 * a VM and filters them, and it adds or removes one by building a device change spec and
 * reconfiguring the VM; on add it finds the new key by comparing the device list before and after.
 * A SCSI pass-through add may need a new SCSI controller, chosen by GetNewHardDiskControllerKey
 * and sent in the same reconfigure.
 */
using System;
using System.Collections.Generic;

using EvteTo.Vim;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

using PsUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using CoreUtil = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil;
using VimErr = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      #region Type Mapping Utility Methods

      /// <summary>
      /// Maps constructor interface types to their corresponding API types.
      /// </summary>
      /// <param name="interfaceType"></param>
      /// <returns></returns>
      private static Type GetCorrespondingApiType(Type interfaceType)
      {
         // Stays null for any interface type not listed here. The checks compare Type objects for
         // exact equality, not assignability, so a derived or unrelated interface also gives null.
         Type apiType = null;

         if (interfaceType == typeof(FloppyDriveInterop))
         {
            apiType = typeof(VirtualFloppy);
         }
         else if (interfaceType == typeof(CDDriveInterop))
         {
            apiType = typeof(VirtualCdrom);
         }
         else if (interfaceType == typeof(NetworkAdapterInterop))
         {
            apiType = typeof(VirtualEthernetCard);
         }
         else if (interfaceType == typeof(HardDiskInterop))
         {
            apiType = typeof(VirtualDisk);
         }
         else if (interfaceType == typeof(UsbDeviceInterop))
         {
            apiType = typeof(VirtualUSB);
         }
         else if (interfaceType == typeof(ScsiControllerInterop))
         {
            apiType = typeof(VirtualSCSIController);
         }
         else if (interfaceType == typeof(VirtualDeviceInterop))
         {
            // VirtualDeviceInterop maps to the base API device class. Because each test is exact
            // equality, the order of the branches does not change the result.
            apiType = typeof(EvteTo.Vim.VirtualDevice);
         }

         return apiType;
      }
      #endregion

      /// <summary>
      /// Returns the devices of one interface type by calling that type's getter with the caller's
      /// parent, name and id filters, then upcasting the result. Any other type, including
      /// VirtualDeviceInterop itself, gives an empty list, never null.
      /// </summary>
      internal List<VirtualDeviceInterop> GetVirtualDeviceOfType(Type deviceType, IEnumerable<string> parentUidList,
                                                                 IEnumerable<string> dnFilterList, string[] idFilterList)
      {
         List<VirtualDeviceInterop> deviceList = new List<VirtualDeviceInterop>();

         if (deviceType == typeof(CDDriveInterop))
         {
            deviceList = CommonUtil.UpcastList<CDDriveInterop, VirtualDeviceInterop>(GetVirtualCDDrive(parentUidList, dnFilterList, null, idFilterList));
         }
         else if (deviceType == typeof(FloppyDriveInterop))
         {
            deviceList = CommonUtil.UpcastList<FloppyDriveInterop, VirtualDeviceInterop>(GetVirtualFloppyDrive(parentUidList, dnFilterList, null, idFilterList));
         }
         else if (deviceType == typeof(HardDiskInterop))
         {
            // Passes null for the extra datastore, path, item, disk-type and trailing arguments
            // that only the hard-disk getter takes, so only the parent, name and id filters come
            // from the caller.
            deviceList = CommonUtil.UpcastList<HardDiskInterop, VirtualDeviceInterop>(GetVirtualHardDisk(parentUidList, dnFilterList, idFilterList,
                                                                                                           (IList<DatastoreInterop>)null, (IList<string>)null,
                                                                                                           (IList<DatastoreItemInterop>)null, (IList<DiskType>)null,
                                                                                                           (string[])null));
         }
         else if (deviceType == typeof(NetworkAdapterInterop))
         {
            deviceList = CommonUtil.UpcastList<NetworkAdapterInterop, VirtualDeviceInterop>(GetVirtualNetworkAdapter(parentUidList, dnFilterList, null, idFilterList));
         }
         else if (deviceType == typeof(UsbDeviceInterop))
         {
            deviceList = CommonUtil.UpcastList<UsbDeviceInterop, VirtualDeviceInterop>(GetVirtualUsbDevice(parentUidList, dnFilterList, null, idFilterList));
         }
         else if (deviceType == typeof(ScsiControllerInterop))
         {
            // The SCSI controller getter takes the id filter before the name filter, unlike the
            // other getters, so the argument order differs here.
            deviceList = CommonUtil.UpcastList<ScsiControllerInterop, VirtualDeviceInterop>(GetScsiController(parentUidList, idFilterList, null, dnFilterList, null));
         }

         return deviceList;
      }

      /// <summary>
      /// Resolves the device's parent id through the client's managed-object service. A null result
      /// becomes an InvalidArgument client-side exception built from the device's class name and
      /// the device name.
      /// </summary>
      internal static VirtualMachineInterop TryGetAssociatedVm(VirtualDeviceInterop device)
      {
         VirtualMachineInterop vm = device.Client.MoService.GetMoById<VirtualMachineInterop>(device.ParentId);

         if (vm == null)
         {
            // The class name has "Impl" removed for the message, e.g. HardDiskImpl becomes
            // HardDisk.
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_GetAssociatedVm_VmDoesNotExist", VimErr.ErrorCategory.InvalidArgument,
                                        device, null, typeof(VimErr.ViError), ResourceHelper.ResourceService, device.Client.ConnectionId, device.GetType().Name.Replace("Impl", ""), device.Name);
         }
         
         return vm;
      }

      /// <summary>
      /// Needs device to be a VirtualDeviceImpl, or the casts throw InvalidCastException. It looks
      /// in the parent's device list for an entry with both the same API class and the same key as
      /// the cached VimConfig, and throws ObjectNotFound when none matches.
      /// </summary>
      private void TryValidateDeviceExists(VirtualDeviceInterop device)
      {
         bool deviceFound = false;

         // The exact runtime class of the cached API object, e.g. VirtualDisk. A server entry of a
         // subclass or a sibling class will not match, because Equals compares types exactly.
         System.Type deviceType = ((VirtualDeviceImpl)device).VimConfig.GetType();

         // Read from the server through the parent reference rather than from cached data, so a
         // device removed since it was fetched is reported as missing.
         System.Collections.IEnumerable deviceList = (System.Collections.IEnumerable)_client.MoService.GetMoSingleProperty(
            InteropHelper.ConvertToMoRef(device.ParentId), "config.hardware.device");

         foreach (var currentDevice in deviceList)
         {
            bool typeMatches = ((EvteTo.Vim.VirtualDevice)currentDevice).GetType().Equals(deviceType);
            
            // A key match alone could hit a device of another class that shares the key, so both
            // conditions must hold.
            bool keyMatches = ((EvteTo.Vim.VirtualDevice)currentDevice).Key == ((VirtualDeviceImpl)device).Key;

            if (typeMatches && keyMatches)
            {
               deviceFound = true;
               break;
            }
         }

         if (!deviceFound)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryValidateDeviceExists_DeviceDoesNotExist",
                                                            VimErr.ErrorCategory.ObjectNotFound, device, null, typeof(VimErr.VimException),
                                                            ResourceHelper.ResourceService, device.Client.ConnectionId, 
                                                            device.GetType().Name.Replace("Impl", ""), device.Name);
         }
      }

      /// <summary>
      /// Runs two checks in order: the parent reference must be of the VM managed-object type, and
      /// that VM's config.template must be false. The type check comes first, so the template
      /// property is only read from a VM.
      /// </summary>
      private void TryValidateDeviceOwnerIsVm(VirtualDeviceInterop device)
      {
         // ConvertToMoRef turns the parent id into a reference. Its Type is compared with the VM
         // class's type name.
         string deviceOwnerType = InteropHelper.ConvertToMoRef(device.ParentId).Type;

         //Check that parent owner is a Vm
         if (deviceOwnerType != VirtualMachineImpl.ClassInfo.TypeName)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryValidateDeviceOwnerIsVm_IsDatastore",
                                                             VimErr.ErrorCategory.InvalidArgument, device, null,
                                                             typeof(VimErr.VimException), ResourceHelper.ResourceService,
                                                             device.Client.ConnectionId, device.GetType().Name.Replace("Impl", ""), device.Name);
         }

         //Check that we are not reconfiguring a template
         bool deviceOwnerIsTemplate = (bool)_client.MoService.GetMoSingleProperty(device.ParentId, "config.template");
         // The property value is cast straight to bool, so a null value would throw here instead
         // of producing the template error.
         if (deviceOwnerIsTemplate)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryValidateDeviceOwnerIsVm_IsTemplate",
                                                            VimErr.ErrorCategory.InvalidArgument, device, null,
                                                            typeof(VimErr.VimException), ResourceHelper.ResourceService,
                                                            device.Client.ConnectionId, device.GetType().Name.Replace("Impl", ""), device.Name);
         }
      }

      #region hard disk helper methods

      /// <summary>
      /// Builds an add spec for a new SCSI controller on the given bus with no bus sharing.
      /// controllerType must be a VirtualSCSIController class with a parameterless constructor, or
      /// Activator or the cast throws. The key is the caller's temporary key.
      /// </summary>
      private static VirtualDeviceConfigSpec CreateScsiControllerSpec(Type controllerType, int deviceKey, int busNumber)
      {
         VirtualDeviceConfigSpec deviceConfigSpec = new VirtualDeviceConfigSpec();
         VirtualSCSIController newController = (VirtualSCSIController)Activator.CreateInstance(controllerType);

         newController.Key = deviceKey;
         newController.BusNumber = busNumber;
         newController.SharedBus = VirtualSCSISharing.noSharing;

         deviceConfigSpec.Operation = VirtualDeviceConfigSpecOperation.add;
         deviceConfigSpec.Device = newController;
         return deviceConfigSpec;
      }

      /// <summary>
      /// Picks the controller key and unit number for a new SCSI-attached device. It first tries an
      /// existing SCSI controller with room. If there is none, or the node lookup returns -1, it
      /// plans a new controller when the VM is under its per-type limit: it returns key -101 with
      /// unit 0 and puts the add spec in controllerConfigSpec. Otherwise it throws
      /// ResourceUnavailable. controllerConfigSpec stays null whenever an existing controller is
      /// used.
      /// </summary>
      private int GetNewHardDiskControllerKey(VirtualMachineInterop vm, out int deviceNodeNumber,
                                              out VirtualDeviceConfigSpec controllerConfigSpec)
      {
         controllerConfigSpec = null;
         // int.MinValue marks unset results. Every path that does not throw overwrites both the
         // key and the node number.
         deviceNodeNumber = int.MinValue;
         int newControllerKey = int.MinValue;
         
         VirtualSCSIController controller =
               GetFirstAvailableControllerOfTypeFromVm<VirtualSCSIController>(vm);

         if (controller != null)
         {
            newControllerKey = controller.Key;
            deviceNodeNumber = GetFirstAvailableNodeNumberForController(controller, vm);
         }

         // A found controller with no free node (-1) is handled exactly like having no controller
         // at all.
         if (controller == null || deviceNodeNumber == -1)
         {
            var existingScsiControllers = CommonUtil.CollectStreamToArray(GetVmDevicesOfType<VirtualSCSIController>(vm));
            
            int controllerCount = existingScsiControllers.Length;
            int maxControllerCount = GetMaxControllersOfTypePerVm(typeof(VirtualSCSIController));

            if (controllerCount < maxControllerCount)
            {
               // The new controller copies the class of the first existing SCSI controller; for
               // example, a VM with one paravirtual controller gets another paravirtual one. With
               // no SCSI controllers, LSI Logic is used.
               var controllerType = existingScsiControllers.Length > 0 ?
                  existingScsiControllers[0].GetType() : typeof(VirtualLsiLogicController);

               int newControllerBusNumber = GetFirstAvailableControllerBusNumberOnVm<VirtualSCSIController>(vm);

               // Set temp hard disk key, we need to know the actual id after Spec is applied
               newControllerKey = -101; 
               // Unit 0 is free because the controller does not exist yet.
               deviceNodeNumber = 0;
               controllerConfigSpec = CreateScsiControllerSpec(controllerType, newControllerKey, 
                                                               newControllerBusNumber);
            }
            else // No controllers can be added
            {
               // Reached when the VM already has as many SCSI controllers as
               // GetMaxControllersOfTypePerVm allows and none offered a free node. For example,
               // with a limit of N and N full controllers, nothing can be added.
               throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_NewVirtualHardDisk_AllScsiControllersFull", VimErr.ErrorCategory.ResourceUnavailable,
                                           null, null, typeof(VimErr.ViError), ResourceHelper.ResourceService, null,
                                           vm.Name, maxControllerCount);
            }
         }
         return newControllerKey;
      }

      #endregion

      #region Static constructor

      /// <summary>
      /// Initializes the mappings between vim types and PowerCLI types
      /// </summary>
      static void InitializeTypeMappings()
      {
         // A fresh dictionary is built on each call, so calling this again replaces the table
         // instead of failing on duplicate keys in Add. Each of the five persistence policies maps
         // to one disk mode string.
         _mappingPersistencePolicyToDiskMode = new Dictionary<PersistencePolicy, string>();
         _mappingPersistencePolicyToDiskMode.Add(PersistencePolicy.Persistent, "persistent");
         _mappingPersistencePolicyToDiskMode.Add(PersistencePolicy.NonPersistent, "nonpersistent");
         _mappingPersistencePolicyToDiskMode.Add(PersistencePolicy.Undoable, "undoable");
         _mappingPersistencePolicyToDiskMode.Add(PersistencePolicy.IndependentPersistent, "independent_persistent");
         _mappingPersistencePolicyToDiskMode.Add(PersistencePolicy.IndependentNonPersistent, "independent_nonpersistent");
      }
      #endregion
      #region VirtualPassThroughDevice
      /// <summary>
      /// Gathers pass-through devices from a host, or from a VM or template. Any other location,
      /// including null, leaves the list empty. Filters then apply in order: type, name patterns on
      /// Name, and id patterns on Uid or Key. A null type or name skips that filter, and an empty
      /// id array skips the id filter.
      /// </summary>
      public PassThroughDeviceInterop[] GetPassthroughDevice(VIObjectInterop location,
                                                             string[] name, string[] id, PassthroughDeviceType? type)
      {
         List<PassThroughDeviceInterop> passThroughDeviceList = new List<PassThroughDeviceInterop>();
         
         if (location is VMHostInterop)
         {
            // The host getter returns a keyed collection, and only its values are kept.
            passThroughDeviceList.AddRange(new List<PassThroughDeviceInterop>(GetPassthroughDeviceFromHost(location.Id).Values));
         }
         else if (location is VirtualMachineInterop || location is TemplateInterop)
         {
            passThroughDeviceList.AddRange(GetPassthroughDeviceFromVM(location.Id));
         }

         // Filter by type
         if (type != null)
         {
            passThroughDeviceList = FilterPassThroughDeviceByType(passThroughDeviceList, type.Value);
         }
            
         // Filter by name
         if (name != null)
         {
            // Each filter replaces the list with its result, so later filters see only what
            // earlier ones kept.
            passThroughDeviceList = new List<PassThroughDeviceInterop>(CoreUtil.FilterStream<PassThroughDeviceInterop>
               (passThroughDeviceList, "Name", name));
         }

         // Filter by Id
         if (!CommonUtil.IsEmpty(id))
         {
            // A device stays if any pattern matches its Uid or its Key as text. For example, an id
            // of "1*" keeps a device whose Key is 1000 even when its Uid does not match.
            List<System.Management.Automation.WildcardPattern> idFilters = PsUtil.CreateMatcher(id);
            List<PassThroughDeviceInterop> matchingDevices = new List<PassThroughDeviceInterop>();
            foreach (var device in passThroughDeviceList)
            {
               if (!PsUtil.MatchAny(idFilters, device.Uid) &&
                   !PsUtil.MatchAny(idFilters, device.Key.ToString()))
               {
                  continue;
               }

               matchingDevices.Add(device);
            }
            // The list is cleared and refilled rather than reassigned, and the surviving devices
            // keep their original order.
            passThroughDeviceList.Clear();
            passThroughDeviceList.AddRange(matchingDevices);
         }

         return passThroughDeviceList.ToArray();
      }

      /// <summary>
      /// On add, the returned device carries the VM id and the key the server assigned.
      /// </summary>
      public PassThroughDeviceInterop AddPassthroughDevice(VirtualMachineInterop vm, PassThroughDeviceInterop device)
      {
         return AddRemovePassthroughDevice(vm, device, VirtualDeviceConfigSpecOperation.add);
      }

      /// <summary>
      /// No VM argument is needed; AddRemovePassthroughDevice takes the VM id from device.VMId.
      /// </summary>
      public void RemovePassthroughDevice(PassThroughDeviceInterop device)
      {
         AddRemovePassthroughDevice(null, device, VirtualDeviceConfigSpecOperation.remove);
      }

      /// <summary>
      /// Builds one VM reconfigure that adds or removes a single PCI or SCSI pass-through device,
      /// with an optional SCSI controller spec ahead of it. It returns a clone of the input that
      /// carries the VM id; on add, the clone also carries the new key, and for SCSI the controller
      /// key and unit number. vm is only read on add.
      /// </summary>
      public PassThroughDeviceInterop AddRemovePassthroughDevice(VirtualMachineInterop vm,
                                                                 PassThroughDeviceInterop device,
                                                                 VirtualDeviceConfigSpecOperation operation)
      {
         PassThroughDeviceImpl newPassThroughDevice = null;
         List<VirtualDeviceConfigSpec> configSpecList = new List<VirtualDeviceConfigSpec>();
         // On add the target comes from vm; on remove it comes from the device's recorded VMId, so
         // removal works with a null vm.
         string vmId = operation == VirtualDeviceConfigSpecOperation.add ?
            vm.Id : device.VMId;

         VirtualMachine virtualMachine = new VirtualMachine(_client.ConnectivityService.ViNetClient,
                                                            InteropHelper.ConvertToMoRef(vmId));

         // PCI limit of 2 devices per VM
         if (operation == VirtualDeviceConfigSpecOperation.add && device is PciPassthroughDevice)
         {
            // The count comes fresh from the server, so every PCI pass-through device already on
            // the VM counts toward the limit. For example, with two present, a third add throws
            // before any reconfigure.
            virtualMachine.UpdateViewData("config.hardware.device");
            int passThroughCount = 0;
            foreach (var currentDevice in virtualMachine.Config.Hardware.Device)
            {
               if (currentDevice is VirtualPCIPassthrough)
               {
                  passThroughCount++;
               }
            }

            if (passThroughCount >= 2)
            {
               throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_AddRemovePassthroughDevice_ReachedMaxPciDeviceCount",
                                                               VimErr.ErrorCategory.InvalidOperation, null, null,
                                                               typeof(VimErr.VimException), ResourceHelper.ResourceService, _client.ConnectionId, vmId);
            }
         }

         VirtualDeviceConfigSpec deviceConfigSpec = new VirtualDeviceConfigSpec();
         deviceConfigSpec.Operation = operation;

         if (device is PciPassthroughDevice)
         {
            PciPassthroughDeviceImpl pciDevice = (PciPassthroughDeviceImpl)device;

            deviceConfigSpec.Device = PciPassthroughDeviceToApiType(pciDevice);

            // The key and VM id set later in this method go on this clone, not on the caller's
            // device object.
            newPassThroughDevice = pciDevice.Clone();
            
         }
         else if (device is ScsiPassthroughDevice)
         {
            ScsiPassthroughDeviceImpl scsiDevice = (ScsiPassthroughDeviceImpl)device;

            VirtualDeviceConfigSpec controllerConfigSpec;
            int controllerKey;
            int unitNumber;
            if (operation == VirtualDeviceConfigSpecOperation.add)
            {
               // The unit number and controller key come from GetNewHardDiskControllerKey. A
               // planned controller's spec goes into the list first, so in the same reconfigure
               // the controller precedes the device that refers to its temporary key.
               controllerKey = GetNewHardDiskControllerKey(vm, out unitNumber, out controllerConfigSpec);

               if (controllerConfigSpec != null)
               {
                  configSpecList.Add(controllerConfigSpec);
               }
            }
            else
            {
               // On remove, the device's recorded controller key and unit number identify it in
               // the spec.
               unitNumber = scsiDevice.UnitNumber;
               controllerKey = scsiDevice.ControllerKey;
            }
           
            deviceConfigSpec.Device = SCSIPassthroughDeviceToApiType(scsiDevice, controllerKey, unitNumber);

            // The clone records the chosen controller key and unit number. After the reconfigure
            // only Key is updated, so ControllerKey keeps this value, which may be the temporary
            // key -101.
            newPassThroughDevice = scsiDevice.Clone();
            ((ScsiPassthroughDeviceImpl)newPassThroughDevice).UnitNumber = unitNumber;
            ((ScsiPassthroughDeviceImpl)newPassThroughDevice).ControllerKey = controllerKey;
         }

         // Snapshot of the VM's devices before the change. It stays empty on remove, where the
         // search below does not run.
         EvteTo.Vim.VirtualDevice[] originalVirtualDevices = new EvteTo.Vim.VirtualDevice[] {};
         if (operation == VirtualDeviceConfigSpecOperation.add)
         {
            // Find out the new device's key by comparing list of virtual devices
            virtualMachine.UpdateViewData("config.hardware.device");
            originalVirtualDevices = virtualMachine.Config.Hardware.Device;
         }

         VirtualMachineConfigSpec virtualMachineConfigSpec = new VirtualMachineConfigSpec();
         configSpecList.Add(deviceConfigSpec);
         virtualMachineConfigSpec.DeviceChange = configSpecList.ToArray();

         // A single reconfigure carries the optional controller spec and the device spec together,
         // in list order.
         virtualMachine.ReconfigVM(virtualMachineConfigSpec);

         if (operation == VirtualDeviceConfigSpecOperation.add)
         {
            // Re-read after the reconfigure, so any device whose key is missing from the snapshot
            // is one this call created.
            virtualMachine.UpdateViewData("config.hardware.device");

            //Search for the new device key
            foreach (var currentDevice in virtualMachine.Config.Hardware.Device)
            {
               // Set when currentDevice's key was already present before the reconfigure.
               bool during = false;
               foreach (var originalDevice in originalVirtualDevices)
               {
                  if (currentDevice.Key == originalDevice.Key)
                  {
                     during = true;
                     break;
                  }
               }
               // SCSI controllers are skipped because GetNewHardDiskControllerKey may have added
               // one (of the type of the VM's first) in the same reconfigure; without this check
               // its key could be reported as the pass-through device's key. The first remaining
               // new key wins.
               if (!during && !(currentDevice is VirtualSCSIController))
               {
                  // Example: keys {1000, 2000} before and {1000, 2000, 1001, 13000} after, where
                  // 1001 is a new SCSI controller, give the pass-through device key 13000.
                  newPassThroughDevice.Key = currentDevice.Key;
                  break;
               }
            }
         }

         // Set on both paths. On remove this repeats the VM id the device already recorded.
         newPassThroughDevice.VMId = vmId;
         return newPassThroughDevice;
      }

      /// <summary>
      /// Copies the PCI identity fields into the API backing and marks the device connected at
      /// power-on and now, with guest control off. A device without a key gets -100. DeviceId
      /// becomes text, and the cast to short wraps values outside short range in an unchecked
      /// context (40000 becomes -25536).
      /// </summary>
      private static VirtualPCIPassthrough PciPassthroughDeviceToApiType(PciPassthroughDeviceImpl pciDevice)
      {
         VirtualPCIPassthrough pciPassthrough = new VirtualPCIPassthrough();
         pciPassthrough.Key = pciDevice.Key.HasValue ? pciDevice.Key.Value : -100;
         VirtualPCIPassthroughDeviceBackingInfo pciBacking = new VirtualPCIPassthroughDeviceBackingInfo();
         pciBacking.Id = pciDevice.Id;
         pciBacking.SystemId = pciDevice.SystemId;
         pciBacking.DeviceId = pciDevice.DeviceId.ToString();
         pciBacking.VendorId = (short) pciDevice.VendorId;
         pciBacking.DeviceName = pciDevice.Name;
         pciPassthrough.Backing = pciBacking;
         pciPassthrough.Connectable = new VirtualDeviceConnectInfo();
         pciPassthrough.Connectable.StartConnected = true;
         pciPassthrough.Connectable.AllowGuestControl = false;
         pciPassthrough.Connectable.Connected = true;

         return pciPassthrough;
      }

      /// <summary>
      /// Uses the same connect settings as the PCI case. Only the device name goes into the
      /// backing, while the controller key and unit number place the device on a SCSI bus.
      /// </summary>
      private static VirtualSCSIPassthrough SCSIPassthroughDeviceToApiType(ScsiPassthroughDeviceInterop scsiDevice,
                                                                           int controllerKey, int unitNumber)
      {
         VirtualSCSIPassthrough scsiPassthrough = new VirtualSCSIPassthrough();
         scsiPassthrough.Key = scsiDevice.Key.HasValue ? scsiDevice.Key.Value : -100;
         VirtualSCSIPassthroughDeviceBackingInfo scsiBacking = new VirtualSCSIPassthroughDeviceBackingInfo();
         scsiBacking.DeviceName = scsiDevice.Name;
         scsiPassthrough.Backing = scsiBacking;
         scsiPassthrough.Connectable = new VirtualDeviceConnectInfo();
         scsiPassthrough.Connectable.StartConnected = true;
         scsiPassthrough.Connectable.AllowGuestControl = false;
         scsiPassthrough.Connectable.Connected = true;
         scsiPassthrough.ControllerKey = controllerKey;
         scsiPassthrough.UnitNumber = unitNumber;

         return scsiPassthrough;
      }


      /// <summary>
      /// Keeps only devices of the requested kind, in input order. A PassthroughDeviceType value
      /// other than Scsi or Pci keeps nothing.
      /// </summary>
      private static List<PassThroughDeviceInterop>
         FilterPassThroughDeviceByType(IEnumerable<PassThroughDeviceInterop> passThroughDeviceList,
                                       PassthroughDeviceType type)
      {
         List<PassThroughDeviceInterop> filteredDevices = new List<PassThroughDeviceInterop>();

         foreach (var device in passThroughDeviceList)
         {
            if (type == PassthroughDeviceType.Scsi && device is ScsiPassthroughDeviceInterop)
            {
               filteredDevices.Add(device);
            }
            else if (type == PassthroughDeviceType.Pci && device is PciPassthroughDeviceInterop)
            {
               filteredDevices.Add(device);
            }
         }

         return filteredDevices;
      }
      #endregion
   }
}
