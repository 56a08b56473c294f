/*
 * Creates, edits and lists virtual floppy drives and network adapters on virtual machines. Listing
 * hands the filters to the shared GetVirtualDevice with the device interop type. Creating or
 * editing follows one path: check the connection, load the VM's current state, reject it if the
 * power state is wrong, then build a VirtualMachineConfigSpec holding one device change. That spec
 * goes to ReconfigVM_Task, and the returned task reference is wrapped through the task service
 * with a task-info provider. Create methods record the existing device ids before reconfiguring,
 * and set methods pass the edited device's id. Floppy image edits first check that the file exists
 * through the host's datastore browser.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using VirtualMachine = EvteTo.Vim.VirtualMachine;
using FileNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileNotFound;
using InvalidDatastorePath = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidDatastorePath;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      #region Floppy Drive

      /// <summary>
      /// Returns floppy drives that match the parent, distinguished-name, name and id filters,
      /// using the same generic lookup that serves network adapters below.
      /// </summary>
      public IEnumerable<FloppyDriveInterop> GetVirtualFloppyDrive(
         IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList,
         string[] nameFilter, string[] idFilterList)
      {
         return GetVirtualDevice<FloppyDriveInterop>(parentUidList, dnFilterList, nameFilter,
                                                     idFilterList);
      }

      public TaskInterop NewVirtualFloppyDrive(VirtualMachineInterop vm, string floppyImagePath,
                                               string newFloppyImagePath, string hostDevice,
                                               bool startConnected, bool isRequestedAsync)
      {
         // Runs before any server call, so a dropped connection fails here rather than partway
         // through building the spec.
         _client.ConnectivityService.TryVerifyIsConnected();

         // Get latest view of specified VM.
         vm = _client.MoService.GetMoById<VirtualMachineInterop>(vm.Id);

         // Make sure the VM is powered off before continuing.
         SharedParameterHelper.VerifyVmPowerState(((Types.V1.Inventory.VirtualMachine)vm).PowerState,
                                                  PowerState.PoweredOff);

         // Create a new floppy using the specified params.
         var floppy = new VirtualFloppy();

         // Set up the virtual floppy drive. 
         floppy.Connectable = new VirtualDeviceConnectInfo();
         // Only the remote-device branch below overrides this, forcing both connect flags to
         // false.
         floppy.Connectable.StartConnected = startConnected;

         // If "-HostDevice" is defined, then set the "device_name" paramter in the
         // new virtual floppy object.
         if (hostDevice != null)
         {
            // The backing branches are checked in priority order: host device, then an existing
            // image, then a new image, then remote. If several parameters are given, only the
            // first non-null one decides the backing.
            var fdrive = new VirtualFloppyDeviceBackingInfo();
            fdrive.DeviceName = hostDevice;
            floppy.Backing = fdrive;
         }
         // If "-FloppyImagePath" is defined, use this for "file_name"
         else if (floppyImagePath != null)
         {
            var fdrive = new VirtualFloppyImageBackingInfo();
            fdrive.FileName = floppyImagePath;
            floppy.Backing = fdrive;
         }
            // If "-NewFloppyImagePath" is set, use it for the image file to be created. 
         else if (newFloppyImagePath != null)
         {
            var fdrive = new VirtualFloppyImageBackingInfo();
            fdrive.FileName = newFloppyImagePath;
            floppy.Backing = fdrive;
         }
         else // Set up for remote device. 
         {
            // With no source given, the drive gets a remote-device backing with an empty device
            // name and stays disconnected at power-on and now, so it is added with no media.
            var fdrive = new VirtualFloppyRemoteDeviceBackingInfo();
            fdrive.DeviceName = "";
            floppy.Backing = fdrive;
            floppy.Connectable.StartConnected = false;
            floppy.Connectable.Connected = false;
         }

         // A negative key stands for a device that does not exist on the VM yet; the server
         // assigns the real key during the reconfigure.
         floppy.Key = -1;

         // Initialize the new virtual device spec.
         var vdevspec = new VirtualDeviceConfigSpec();
         vdevspec.Operation = VirtualDeviceConfigSpecOperation.add;

         // If this is a new image file, we want to execute the creation process. 
         if (newFloppyImagePath != null)
         {
            // The create file operation asks the server to create the image file along with adding
            // the device. Without it, the new image path would have to point at an existing file.
            vdevspec.FileOperation = VirtualDeviceConfigSpecFileOperation.create;
         }

         // Add the newly created floppy to the spec.
         vdevspec.Device = floppy;

         // The spec carries exactly one device change, which is why the controller assignment
         // below can index DeviceChange[0].
         var vmcspec = new VirtualMachineConfigSpec();
         vmcspec.DeviceChange = new[] { vdevspec };

         // The floppy is attached to the first IDE controller with a free slot. If there is none,
         // the method throws before any reconfigure call, so the VM is left unchanged.
         VirtualIDEController ideController = GetFirstAvailableControllerOfTypeFromVm<VirtualIDEController>(vm);
         if (ideController != null)
         {
            vmcspec.DeviceChange[0].Device.ControllerKey = ideController.Key;
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_NewVirtualFloppyDrive_NoFreeIdeController",
               ErrorCategory.ResourceUnavailable,
               null,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService);
         }

         // Taken before ReconfigVM_Task runs, so the list holds only the floppy drives that
         // existed before the new one was added.
         List<string> existingDeviceIds = GetExistingDeviceIds<FloppyDriveInterop>(vm);

         // The provider is a factory; the task service calls it to build task info that knows the
         // cmdlet name, the async flag, the earlier device ids and the device type.
         var taskInfoProvider = new CmdletTaskInfoProvider(a =>
            new VirtualDeviceCreatorTaskInfoImpl(CmdletTaskNameListViCore.NEW_FLOPPY_DRIVE,
                                                 isRequestedAsync, existingDeviceIds, typeof(FloppyDriveInterop)));

         // Reconfiguration task synchronous section
         var vmForRec = new VirtualMachine(_client.ConnectivityService.ViNetClient, vm.Id.ConvertToMoRef());
         // A fresh VirtualMachine view is built from the id only to send the reconfigure request;
         // the returned reference identifies the server task.
         ManagedObjectReference reconfigTaskMor = vmForRec.ReconfigVM_Task(vmcspec);

         // The task's id is formed by appending a "Task" segment with the task reference's string
         // id to the connection id. The task is returned without waiting, unlike
         // SetVirtualFloppyDrive.
         return _client.TaskService.GetTaskById(_client.ConnectionId.AppendRdn("Task", reconfigTaskMor.ConvertToStringId()), taskInfoProvider);
      }

      /// <summary>
      /// Edits an existing floppy drive. Null nullable flags and null strings leave the matching
      /// setting as it is; noMedia is only honoured when neither hostDevice nor floppyImagePath is
      /// given.
      /// </summary>
      public TaskInterop SetVirtualFloppyDrive(FloppyDriveInterop floppy, string floppyImagePath,
                                               string hostDevice, bool? startConnected,
                                               bool? connected, bool? noMedia, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();
         VirtualMachine vmForRec = null;
         // The parent id's managed-object type is checked first, so only a floppy owned by a
         // virtual machine gets a VM view; any other parent leaves vmForRec null and fails the
         // check below.
         string moRefType = floppy.ParentId.ConvertToMoRef().Type;
         if (moRefType.Equals(VirtualMachineImpl.ClassInfo.TypeName))
         {
            // Only the template flag, power state and host are fetched. Other properties on this
            // view are not populated, so later code must use only these three.
            vmForRec = _client.MoService.GetViNetView<VirtualMachine>(floppy.ParentId, new[] { "config.template", "runtime.powerState", "runtime.host" });
         }

         // Ensure that the virtual device is assigned to a VM and that the VM is not a template.
         if (vmForRec == null || vmForRec.Config.Template)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_SetVirtualFloppyDrive_InvalidOperation",
               ErrorCategory.InvalidOperation,
               null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // A suspended VM is rejected outright, even when only startConnected is being changed.
         if (vmForRec.Runtime.PowerState == VirtualMachinePowerState.suspended)
         {
            throw new ViError(
               "Client20_VmHostServiceImpl_SetVirtualFloppyDrive_InvalidVmPowerState",
               ErrorCategory.InvalidArgument,
               Strings.Client20_VmHostServiceImpl_SetVirtualFloppyDrive_InvalidVmPowerState,
               connectionId: _client.ConnectionId);
         }
         // Initialize the new virtual device spec.
         var deviceConfigSpecs = new VirtualDeviceConfigSpec[1];

         // An edit operation keeps the device's existing key, so the server changes this drive in
         // place instead of adding a new one.
         var vdevspec = new VirtualDeviceConfigSpec();
         vdevspec.Operation = VirtualDeviceConfigSpecOperation.edit;

         // The changes below are made on the object returned by the floppy's VimConfig, and that
         // same object is then sent as the edited device.
         var newFloppy = (VirtualFloppy)((VirtualDeviceImpl)floppy).VimConfig;

         if (newFloppy.Connectable == null)
         {
            // A drive read from the server may have no connect info, and the flags below would
            // otherwise dereference null.
            newFloppy.Connectable = new VirtualDeviceConnectInfo();
         }

         // Update existing floppy drive with user params 
         if (startConnected.HasValue)
         {
            newFloppy.Connectable.StartConnected = startConnected.Value;
         }

         // The live connection state can only change on a running VM. The power-state check runs
         // only when connected is supplied, so the other settings can still be edited on a
         // powered-off VM.
         if (connected.HasValue)
         {
            // Make sure the VM is powered on or suspended before continuing.
            SharedParameterHelper.VerifyVmPowerState(vmForRec.Runtime.PowerState,
                                                     PowerState.PoweredOn);
            newFloppy.Connectable.Connected = connected.Value;
         }

         // If "-HostDevice" is defined, then set the "device_name" paramter in the
         // new virtual floppy object.
         if (hostDevice != null)
         {
            var floppyDevice = new VirtualFloppyDeviceBackingInfo();
            floppyDevice.DeviceName = hostDevice;
            newFloppy.Backing = floppyDevice;
         }
         // If "-FloppyImagePath" is defined, use this for "file_name"
         else if (floppyImagePath != null)
         {
            // Unlike NewVirtualFloppyDrive, the image must already exist. It is checked through
            // the datastore browser of the VM's host, and a FileNotFound error is thrown before
            // any reconfigure call.
            AssertFileExists(vmForRec.Runtime.Host.ConvertToStringId(), floppyImagePath);

            var floppyImage = new VirtualFloppyImageBackingInfo();
            floppyImage.FileName = floppyImagePath;
            newFloppy.Backing = floppyImage;
         }
         else if (noMedia.HasValue && noMedia.Value) // Set up for remote device. 
         {
            // Same no-media setup as in NewVirtualFloppyDrive: empty remote device name and both
            // connect flags cleared.
            var floppyRemote = new VirtualFloppyRemoteDeviceBackingInfo();
            floppyRemote.DeviceName = "";
            newFloppy.Backing = floppyRemote;
            newFloppy.Connectable.StartConnected = false;
            newFloppy.Connectable.Connected = false;
         }

         vdevspec.Device = newFloppy;

         deviceConfigSpecs[0] = vdevspec;

         var vmcspec = new VirtualMachineConfigSpec();
         vmcspec.DeviceChange = deviceConfigSpecs;

         var taskInfoProvider = new CmdletTaskInfoProvider(a =>
            new VirtualDeviceSetterTaskInfoImpl(CmdletTaskNameListViCore.SET_FLOPPY_DRIVE,
                                                isRequestedAsync, floppy.Id, typeof(FloppyDriveInterop)));

         // Reconfiguration task synchronous section
         ManagedObjectReference reconfigTaskMor = vmForRec.ReconfigVM_Task(vmcspec);

         // Built the same way as in the create path, but with setter task info keyed by the
         // floppy's own id.
         var task = _client.TaskService.GetTaskById(_client.ConnectionId.AppendRdn("Task", reconfigTaskMor.ConvertToStringId()), taskInfoProvider);

         // Blocks until the reconfigure task finishes, with an empty progress callback, whatever
         // isRequestedAsync says; the finished task is then returned.
         _client.TaskService.WaitForTask(task, (i, o, s) => { });

         return task;
      }

      /// <summary>
      /// Throws FileNotFound unless the folder part of the datastore path holds an item whose full
      /// path ends with the file name. For example, "[ds1] images/boot.flp" lists the folder "[ds1]
      /// images" through the host's datastore browser.
      /// </summary>
      private void AssertFileExists(string vmHostId, string datastoreFilePath)
      {
         string path = GetDatastoreFolderPath(datastoreFilePath);
         string filename = GetDatastoreFileName(datastoreFilePath);

         // The browser reference is read as a single property of the host and then turned into a
         // DatastoreBrowser id under the connection.
         ManagedObjectReference datastoreBrowser = (ManagedObjectReference)
                                                   _client.MoService.GetMoSingleProperty(
                                                      vmHostId.ConvertToMoRef(),
                                                      "datastoreBrowser");

         bool fileExists = false;
         // An empty folder part skips the listing, so fileExists stays false and the method
         // throws.
         if (!string.IsNullOrEmpty(path))
         {
            List<DatastoreItemInterop> matchingFiles =
               _client.DatastoreService.GetDatastoreItemList(
                  _client.ConnectionId.AppendRdn("DatastoreBrowser", datastoreBrowser.ConvertToStringId()),
                  path, false);
            foreach (DatastoreItemInterop item in matchingFiles)
            {
               // The match is a suffix test on the full path, so any listed item whose path ends
               // with the same characters counts as a hit.
               if (item.DatastoreFullPath.EndsWith(filename))
               {
                  fileExists = true;
                  break;
               }
            }
         }

         if (fileExists == false)
         {
            throw new FileNotFound("Client20_VmHostServiceImpl_AssertFileExists_FileNotFound",
                                   ErrorCategory.ObjectNotFound,
                                   string.Format(Strings.Client20_VmHostServiceImpl_AssertFileExists_FileNotFound, datastoreFilePath),
                                   connectionId: _client.ConnectionId);
         }
      }

      /// <summary>
      /// Splits at the last '/' or '\' and returns what comes before it. With no separator, it
      /// keeps everything up to and including ']', trimmed. For example, "[ds1] boot.flp" has ']'
      /// at index 4 and gives "[ds1]". A path with neither a separator nor ']' throws
      /// InvalidDatastorePath.
      /// </summary>
      private string GetDatastoreFolderPath(string filePath)
      {
         char[] pathSeparators = { '/', '\\' };
         int lastSeparator = filePath.LastIndexOfAny(pathSeparators);
         string res;
         if (lastSeparator >= 0)
         {
            res = filePath.Substring(0, lastSeparator);
         }
         else
         {
            int idx = filePath.IndexOf(']');
            if (idx >= 0)
            {
               res = filePath.Substring(0, idx + 1).Trim(' ');
            }
            else
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmHostServiceImpl_GetDatastoreFolderPath_FileNotFound",
                  ErrorCategory.InvalidArgument, null, null, typeof(InvalidDatastorePath), ResourceHelper.ResourceService, _client.ConnectionId);
            }
         }
         return res;
      }

      private string GetDatastoreFileName(string filePath)
      {
         char[] pathSeparators = { '/', '\\' };
         int lastSeparator = filePath.LastIndexOfAny(pathSeparators);
         string res = null;
         if (lastSeparator >= 0)
         {
            res = filePath.Substring(1);
         }
         else
         {
            int idx = filePath.IndexOf(']');
            if (idx >= 0)
            {
               // Without a separator, the file name is whatever follows ']', with spaces trimmed.
               // For example, "[ds1] boot.flp" gives "boot.flp".
               res = filePath.Substring(idx + 1).Trim(' ');
            }
            else
            {
               // A path with no separator and no ']' cannot be split, so it is rejected as an
               // invalid datastore path.
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmHostServiceImpl_GetDatastoreFileName_FileNotFound",
                  ErrorCategory.InvalidArgument, null, null, typeof(InvalidDatastorePath), ResourceHelper.ResourceService, _client.ConnectionId);
            }
         }
         return res;
      }
      #endregion

      #region Network Adapter

      /// <summary>
      /// Same generic filtered lookup as for floppy drives, typed for network adapters.
      /// </summary>
      public IEnumerable<NetworkAdapterInterop> GetVirtualNetworkAdapter(
         IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList,
         string[] nameFilter, string[] idFilterList)
      {
         return GetVirtualDevice<NetworkAdapterInterop>(parentUidList, dnFilterList, nameFilter, idFilterList);
      }

      /// <summary>
      /// Adds a network adapter. The adapter type may be replaced after validation, and the VM's
      /// host supplies the networks and the guest OS options.
      /// </summary>
      public TaskInterop NewVirtualNetworkAdapter(VirtualMachineInterop vm, string macAddress,
                                                  DistributedSwitchInterop virtualSwitch,
                                                  string networkName, string portKey,
                                                  bool startConnected, bool wakeOnLan,
                                                  VirtualNetworkAdapterType type, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // The view is built from the VM id, and only config and power state are loaded into it.
         // Server faults from loading are converted into client errors under this method's error
         // id.
         var vmForRec = new VirtualMachine(_client.ConnectivityService.ViNetClient, (InteropHelper.ConvertToMoRef(vm.Id)));
         try
         {
            vmForRec.UpdateViewData("config", "runtime.powerState");
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VirtualDeviceServiceImpl_NewVirtualNetworkAdapter_ViError", ex);
         }

         // Runs before Config is read for the version and guest id below.
         AssertVmConfigAvailable(vmForRec, vm.Name);

         var vmInPowerOn = vmForRec.Runtime.PowerState == VirtualMachinePowerState.poweredOn;
         var vmSuspended = vmForRec.Runtime.PowerState == VirtualMachinePowerState.suspended;

         // We are surely assuming that the vmx version (major.minor) are actually major-minor. 
         int vmxVersionMinor = 1;
         // Parses the last two characters of the configuration version as a number. For example,
         // "vmx-07" gives 7 and "vmx-04" gives 4.
         int.TryParse(vmForRec.Config.Version.Substring(
                         vmForRec.Config.Version.Length - 2), out vmxVersionMinor);

         // Suspended VMs are always rejected. Powered-on VMs are rejected only when the parsed
         // number is below 7, so "vmx-04" fails while on and "vmx-07" passes. Powered-off VMs
         // always pass this check.
         if (vmSuspended || (vmInPowerOn && vmxVersionMinor < 7))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_NewVirtualNetworkAdapter_VmNotPoweredOff",
               ErrorCategory.InvalidOperation,
               vm,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               vm.Client.ConnectionId,
               vm.Name, vmxVersionMinor);
         }

         // Both lookups use the VM's host. The config target supplies the available networks for
         // the backing, and the config option supplies guest OS descriptors.
         ConfigTarget hostCfgTarget =
            _client.ComputeResourceService.TryGetViNetHostConfigTarget(vm.VMHostId);
         VirtualMachineConfigOption vmCfgOption =
            _client.ComputeResourceService.TryGetHostConfigOption(vm.VMHostId);

         // The requested type is checked against the descriptor for the VM's guest id, and the
         // returned value replaces it before the spec is built.
         type = TryValidateNetworkAdapterType(vmCfgOption.GuestOSDescriptor, vmForRec.Config.GuestId,
                                              type);

         // CreateNicSpec builds the device spec and backing from the switch, network name and port
         // key; the code below treats its device as an ethernet card.
         VirtualDeviceConfigSpec res =
            CreateNicSpec(virtualSwitch, networkName, portKey, hostCfgTarget, type);

         var nic = (VirtualEthernetCard)res.Device;
         // A new connect info replaces whatever CreateNicSpec set, so only startConnected from
         // this call takes effect.
         nic.Connectable = new VirtualDeviceConnectInfo();
         nic.Connectable.StartConnected = startConnected;
         nic.WakeOnLanEnabled = wakeOnLan;

         if (macAddress != null)
         {
            // Passed by reference so the helper can replace or update the card object that the
            // spec will hold.
            SetEthernetCardStaticMacAddress(ref nic, macAddress);
         }

         var vmSpec = new VirtualMachineConfigSpec();
         vmSpec.DeviceChange = new[] { res };

         // Recorded before the reconfigure, so the task info can tell the adapters that existed
         // beforehand from the new one.
         List<string> existingDeviceIds = GetExistingDeviceIds<NetworkAdapterInterop>(vm);

         ManagedObjectReference taskMoRef;
         try
         {
            // Server faults from the reconfigure call are converted under the same error id as the
            // earlier view load.
            taskMoRef = vmForRec.ReconfigVM_Task(vmSpec);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VirtualDeviceServiceImpl_NewVirtualNetworkAdapter_ViError", ex);
         }

         // Returns without waiting; the creator task info gets the earlier adapter ids and the
         // adapter type.
         return _client.TaskService.GetTaskById(
            _client.ConnectionId.AppendRdn("Task", taskMoRef.ConvertToStringId()),
            new CmdletTaskInfoProvider(a =>
               new VirtualDeviceCreatorTaskInfoImpl(CmdletTaskNameListViCore.NEW_NETWORK_ADAPTER,
                                                    isRequestedAsync, existingDeviceIds, typeof(NetworkAdapterInterop))));
      }

      /// <summary>
      /// Edits an existing adapter. Null arguments leave the matching setting alone, and each
      /// changed setting brings its own power-state requirement.
      /// </summary>
      public TaskInterop SetVirtualNetworkAdapter(NetworkAdapterInterop nic, string macAddress,
                                                  DistributedSwitchInterop virtualSwitch,
                                                  string networkName, string portKey,
                                                  bool? startConnected, bool? connected,
                                                  bool? wakeOnLan, VirtualNetworkAdapterType? type, bool isRequestedAsync)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         VirtualMachine vm = null;
         string moRefType = nic.ParentId.ConvertToMoRef().Type;
         if (moRefType.Equals(VirtualMachineImpl.ClassInfo.TypeName))
         {
            // Loads guest id, template flag, host and power state, which are the only VM
            // properties this method reads.
            vm = _client.MoService.GetViNetView<VirtualMachine>(nic.ParentId, new[] { "config.guestId", "config.template", "runtime.host", "runtime.powerState" });
         }

         // Ensure that the virtual device is assigned to a VM and that the VM is not a template.
         if (vm == null || vm.Config == null || vm.Config.Template)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualDeviceServiceImpl_SetVirtualNetworkAdapter_InvalidOperation",
               ErrorCategory.InvalidOperation,
               null,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // The host id is needed both for type validation and for building a new network backing.
         string vmHostId = vm.Runtime.Host.ConvertToStringId();

         var existingNic = (VirtualEthernetCard)((VirtualDeviceImpl)nic).VimConfig;

         // Recreate the VirtualXxx object, because changing the type via setting the adapter.Type is not possible
         if (type.HasValue)
         {
            VirtualMachineConfigOption vmCfgOption =
               _client.ComputeResourceService.TryGetHostConfigOption(vmHostId);

            type = TryValidateNetworkAdapterType(vmCfgOption.GuestOSDescriptor, vm.Config.GuestId, type.Value);

            VirtualEthernetCard recreatedNicWithNewType;
            switch (type.Value)
            {
               case VirtualNetworkAdapterType.Vmxnet:
                  recreatedNicWithNewType = new VirtualVmxnet();
                  break;
               case VirtualNetworkAdapterType.EnhancedVmxnet:
                  recreatedNicWithNewType = new VirtualVmxnet2();
                  break;
               case VirtualNetworkAdapterType.Vmxnet3:
                  recreatedNicWithNewType = new VirtualVmxnet3();
                  break;
               case VirtualNetworkAdapterType.Flexible:
                  recreatedNicWithNewType = new VirtualPCNet32();
                  break;
               case VirtualNetworkAdapterType.e1000:
                  recreatedNicWithNewType = new VirtualE1000();
                  break;
               // Any type value not listed above falls back to a Vmxnet card.
               default:
                  recreatedNicWithNewType = new VirtualVmxnet();
                  break;
            }

            // Copy the properties of the existing adapter to the new one
            Type nicType = typeof(VirtualEthernetCard);
            PropertyInfo[] props = nicType.GetProperties();
            // Copies every writable public property declared on or inherited by
            // VirtualEthernetCard, including key, backing and connect info. Properties that exist
            // only on the old card's subclass are not copied.
            foreach (PropertyInfo prop in props)
            {
               if (prop.CanWrite)
               {
                  prop.SetValue(recreatedNicWithNewType, prop.GetValue(existingNic, null), null);
               }
            }

            // From here on, the edits and the edit spec apply to the recreated card, which keeps
            // the old key through the copy.
            existingNic = recreatedNicWithNewType;
         }

         if (existingNic.Connectable == null)
         {
            // Needed before the connect flags are set, because a card from the server may carry no
            // connect info.
            existingNic.Connectable = new VirtualDeviceConnectInfo();
         }

         // Update existing virtual network adapter with top level params.
         if (startConnected != null)
         {
            existingNic.Connectable.StartConnected = startConnected.Value;
         }

         // Changing the live connection requires a powered-on VM; startConnected and wakeOnLan
         // have no power-state check.
         if (connected != null)
         {
            // Make sure the VM is powered on or suspended before continuing.
            SharedParameterHelper.VerifyVmPowerState(vm.Runtime.PowerState,
                                                     PowerState.PoweredOn);
            existingNic.Connectable.Connected = connected.Value;
         }

         if (wakeOnLan != null)
         {
            existingNic.WakeOnLanEnabled = wakeOnLan.Value;
         }

         // A static MAC address can only be set on a powered-off VM, and this check runs before
         // the card is touched.
         if (macAddress != null)
         {
            // Make sure the VM is powered off before continuing.
            SharedParameterHelper.VerifyVmPowerState(vm.Runtime.PowerState,
                                                     PowerState.PoweredOff);
            SetEthernetCardStaticMacAddress(ref existingNic, macAddress);
         }

         // The backing is rebuilt only when a network name or port key is given; a switch alone
         // does not trigger a new backing.
         if (!string.IsNullOrEmpty(networkName) || !string.IsNullOrEmpty(portKey))
         {
            ConfigTarget hostCfgTarget =
               _client.ComputeResourceService.TryGetViNetHostConfigTarget(vmHostId);

            VirtualDeviceConfigSpec newNic = CreateNicSpec(virtualSwitch, networkName, portKey, hostCfgTarget, nic.Type);

            // Only the backing is taken from the temporary spec; all other settings of the
            // existing card are kept.
            existingNic.Backing = newNic.Device.Backing;
         }

         var vmdevspec = new VirtualDeviceConfigSpec();
         // An edit operation with the card's existing key makes the server change this adapter
         // instead of adding one.
         vmdevspec.Operation = VirtualDeviceConfigSpecOperation.edit;
         vmdevspec.Device = existingNic;

         var vmSpec = new VirtualMachineConfigSpec();
         vmSpec.DeviceChange = new[] { vmdevspec };

         ManagedObjectReference taskMoRef = null;
         try
         {
            // Server faults are converted under the set operation's error id; taskMoRef is only
            // read after this call succeeds.
            taskMoRef = vm.ReconfigVM_Task(vmSpec);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VirtualDeviceServiceImpl_SetVirtualNetworkAdapter_ViError", ex);
         }

         // Returns without waiting, unlike SetVirtualFloppyDrive; the setter task info is keyed by
         // the adapter's id.
         return _client.TaskService.GetTaskById(
            _client.ConnectionId.AppendRdn("Task", taskMoRef.ConvertToStringId()),
            new CmdletTaskInfoProvider(a =>
               new VirtualDeviceSetterTaskInfoImpl(CmdletTaskNameListViCore.SET_NETWORK_ADAPTER,
                                                   isRequestedAsync, nic.Id, typeof(NetworkAdapterInterop))));
      }
      #endregion
   }
}
