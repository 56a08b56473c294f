/*
 * Moves a virtual hard disk's backing file to another datastore and changes a disk that is
 * attached to a VM: its size, persistence policy or SCSI controller. After such a change it can
 * also grow the partition inside a guest OS by running a script file through the guest service.
 * That script runs either in the disk's own VM or in a helper VM to which the disk is attached
 * only for the run. The order is fixed: validate, send one VM reconfigure, reload the disk object,
 * then run the guest resize. Server calls go through the shared `_client` services, and every raw
 * server error is converted into the client's error type with a resource key. Guest resizes are
 * serialized on `guestResizeLock`.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Linq;
   using System.Reflection;
   using System.Security;
   using System.Threading;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Util10;
   using Task = System.Threading.Tasks.Task;
   using VirtualDevice = EvteTo.Vim.VirtualDevice;
   using PowerState = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using FileNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileNotFound;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

   /// <summary>
   /// Provides SDK equivalent of the VirtualDevice API
   /// </summary>
   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      #region Private method implementation

      /// <summary>
      /// The destination path replaces the leading bracketed datastore name of the current path
      /// with the target datastore's name: "[ds1] vm/a.vmdk" with target "ds2" becomes "[ds2]
      /// vm/a.vmdk". The parent folder is created first, the file is moved through the virtual disk
      /// manager, and a new disk object is built from the moved file.
      /// </summary>
      private HardDiskInterop MoveVirtualHardDiskFile(HardDiskInterop hardDisk, DatastoreInterop datastore, bool isRequestedAsync)
      {
         Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         var virtualDiskManager = TryGetVirtualDiskManager(vimClient);

         string dsId;
         string originalFileDirPath;
         // Only `dsId`, the datastore of the current file, is used afterwards, as the source of
         // the move and for the datastore lookup after it.
         GetHardDiskDatastoreId(hardDisk, out dsId, out originalFileDirPath);

         // The datacenter is taken from the target datastore and serves both for creating the
         // folder and as the datacenter argument of the move.
         var sourceDatacenterId = _client.DatastoreService.GetDatacenter(datastore.Id).Id;
         var destFilename = System.Text.RegularExpressions.Regex.Replace(
            hardDisk.Filename, @"^\[.+\]", string.Format(@"[{0}]", datastore.Name));

         // The destination directory is created before the move so that the new path has a folder
         // to land in.
         _client.DatastoreService.CreateParentFolder(sourceDatacenterId, datastore.Id, destFilename);

         try
         {
            virtualDiskManager.MoveVirtualDisk(
               hardDisk.Filename, 
               InteropHelper.ConvertToMoRef(dsId), 
               destFilename, 
               InteropHelper.ConvertToMoRef(sourceDatacenterId), 
               true);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_MoveVirtualHardDiskFile_ViError", e);
         }

         // The datastore is resolved from the new path, with the source datastore id also passed.
         // The result may be null when no disk file is found there.
         var relocatedHarddiskDs = GetDatastoreFromDatastorePath(destFilename, dsId);
         return CreateHardDiskFromFile(relocatedHarddiskDs.Id, destFilename);
      }

      /// <summary>
      /// Queries the datastore for disk files matching the name and converts them to disk objects.
      /// Only the first converted disk is returned, and null comes back when the query yields
      /// nothing.
      /// </summary>
      private HardDiskInterop CreateHardDiskFromFile(string datastoreId, string fileName)
      {
         var vmDiskFiles = _client.DatastoreService.GetDatastoreVMDiskFile(datastoreId, fileName, true, false);
         HardDiskInterop newHarddisk = null;
         if (vmDiskFiles != null && vmDiskFiles.Count > 0)
         {
            newHarddisk = CreateVirtualHardDiskFromVmDiskFile(vmDiskFiles.ToArray())[0];
         }
         return newHarddisk;
      }

      /// <summary>
      /// Validates the requested changes, then builds one edit spec for the disk plus an optional
      /// removal of its old controller, and applies both in a single reconfigure. It reloads the
      /// disk object afterwards and can then resize the partition in the guest. Guest-resize
      /// failures are reported rather than thrown, so the updated disk is still returned.
      /// </summary>
      private HardDiskInterop UpdateAttachedVirtualHardDisk(HardDiskInterop hardDisk, long? sizeKB, PersistencePolicy? persistence, VirtualMachineInterop helperVM, string partition, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds, ScsiControllerInterop scsiController, bool resizeGuestDisk)
      {
         if (persistence != null)
         {
            // The checks run before any server call, so an invalid policy or transition leaves the
            // VM untouched.
            TryValidatePersistencePolicySupportForVm(hardDisk.ParentId, persistence.Value);
            TryValidateHardDiskPersistenceTransition(hardDisk, persistence.Value);
         }

         // If persistence parameter is not specified, but hard disks is changed
         // to raw mode, we have to update the persistence policy of hard disk.
         // Otherwise we will get an error from the server.
         if (persistence == null && hardDisk.DiskType == DiskType.RawPhysical)
         {
            persistence = hardDisk.Persistence;
         }
         
         var vm = new Vim.VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(hardDisk.ParentId));
         // The VM's device list and runtime are loaded only when a size change is requested, so
         // the new size can be validated against them.
         if (sizeKB != null)
         {
            try
            {
               vm.UpdateViewData("Config.Hardware.Device", "Runtime", "Name");
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_UpdateAttachedVirtualHardDisk_ViError", e);
            }
            TryValidateHardDiskNewSize(hardDisk, vm, sizeKB.Value);
         }

         // Moving to another SCSI controller uses that controller's key and its first free node
         // number. Otherwise the disk keeps its current controller and unit number.
         var newControllerKey = scsiController != null ? scsiController.Key : ((HardDiskImpl)hardDisk).ControllerKey;
         var unitNumber = scsiController != null ?
                              GetFirstAvailableNodeNumberForController((VirtualController)scsiController.ExtensionData, (VirtualMachineInterop)hardDisk.Parent) :
                              ((HardDiskImpl)hardDisk).UnitNumber;

         List<VirtualDeviceConfigSpec> deviceChanges = new List<VirtualDeviceConfigSpec>();
         // The spec edits the existing device by its key. A null size resends the current capacity
         // and a null persistence resends the current policy, so fields that were not requested
         // keep their values.
         deviceChanges.Add(CreateDiskSpec(((HardDiskImpl)hardDisk).Key, newControllerKey, unitNumber, sizeKB ?? hardDisk.CapacityKB, persistence ?? hardDisk.Persistence, hardDisk.DiskType, hardDisk.Filename, null, null, null, null, null, null, true, true));

         // Remove "no longer used" SCSI controller
         if (scsiController != null)
         {
            // Both keys are captured before the reconfigure, which may change where the disk sits.
            var orphanedControllerKey = ((HardDiskImpl)hardDisk).ControllerKey;
            var orphanedHarddiskKey = ((HardDiskImpl)hardDisk).Key;

            // `Config` is loaded earlier only on the size path, so the device list is fetched here
            // when it is still missing.
            if (vm.Config == null)
            {
               try
               {
                  vm.UpdateViewData("Config.Hardware.Device");
               }
               catch (Exception ex)
               {
                  throw _client.ErrorService.ConvertRawServerException(
                     "Client20_VirtualDeviceServiceImpl_UpdateAttachedVirtualHardDisk_ViError", ex);
               }
            }
            foreach (var device in vm.Config.Hardware.Device)
            {
               if (device.Key == orphanedControllerKey && device is VirtualSCSIController)
               {
                  var orphanedController = (VirtualSCSIController)device;
                  // The old controller is removed only when this disk is its single device. With
                  // disk key 7, a controller listing [7] is removed and one listing [7, 8] stays.
                  if (orphanedController.Device.Length == 1 && orphanedController.Device[0] == orphanedHarddiskKey)
                  {
                     var removeOldControllerSpec = new VirtualDeviceConfigSpec();
                     removeOldControllerSpec.Operation = VirtualDeviceConfigSpecOperation.remove;
                     removeOldControllerSpec.Device = orphanedController;
                     deviceChanges.Add(removeOldControllerSpec);
                  }
               }
            }
         }
         
         // Sending the disk edit and the controller removal in one reconfigure applies them
         // together.
         var spec = new VirtualMachineConfigSpec();
         spec.DeviceChange = deviceChanges.ToArray();

         try
         {
            vm.ReconfigVM(spec);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_UpdateAttachedVirtualHardDisk_ViError", ex);
         }

         // Builds the VM's id from the connection id and the parent id. It is used to look the
         // disk up again after the reconfigure.
         var newHardDiskId = DistinguishedName.AppendRdn(hardDisk.Client.ConnectionId, "VirtualMachine",
                                                         hardDisk.ParentId);
         if (scsiController == null)
         {
            // If we do not insert a new SCSI controller - refresh only the hard disk
            hardDisk = RefreshVirtualHardDisk(newHardDiskId, hardDisk);
         }
         else
         {
            // If we insert a new SCSI controller, there is a chance the resize will be done on another Key than the one we know
            // So the we have to find the new harddisk from a new SCSI controller by matching the FileName.
            var hardDiskList = GetVirtualHardDisk(new[] { newHardDiskId },
                                                               null,
                                                               null,
                                                               null,
                                                               null,
                                                               null,
                                                               null,
                                                               null);
            // If no disk of the VM has the same file name, `hardDisk` keeps the object from before
            // the reconfigure.
            foreach (var newHardDisk in hardDiskList)
            {
               if (newHardDisk.Filename == hardDisk.Filename)
               {
                  hardDisk = newHardDisk;
                  break;
               }
            }
         }

         // A non-empty message from the guest script goes to the error service as an
         // exclamation-severity error instead of an exception.
         if (resizeGuestDisk)
         {
            var errMessage = ResizeHardDiskInGuest(hardDisk, vm, sizeKB, persistence, helperVM, partition, hostUserName, hostPassword, guestUserName, guestPassword, toolsWaitSeconds);
            if (!string.IsNullOrEmpty(errMessage))
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  new VimException(
                     null,
                     ErrorCategory.NotSpecified,
                     errMessage,
                     VimExceptionSeverity.Exclamation,
                     null,
                     null,
                     null,
                     hardDisk.Client.ConnectionId));
            }
         }

         return hardDisk;
      }

      /// <summary>
      /// Chooses the VM that will run the script, powers it on if needed, and waits until the guest
      /// reports its id and tools. It then runs the resize script with the disk's bus, unit,
      /// partition and controller type. The finally block detaches a helper-attached disk and shuts
      /// the VM down if it was off. Returns the script's error message, or null.
      /// </summary>
      private string ResizeHardDiskInGuest(HardDiskInterop hardDisk, Vim.VirtualMachine hardDiskVmView, long? sizeKB, PersistencePolicy? persistence, VirtualMachineInterop helperVM, string partition, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds)
      {
         var vimClient = _client.ConnectivityService.ViNetClient;
         string errMessage = null;

         // Only one guest resize runs at a time among callers sharing this lock object. This
         // covers power changes, the script run and the cleanup.
         lock (guestResizeLock)
         {
            VirtualDisk newVirtualDisk = null;
            VirtualMachine vmForScript;

            // On the helper path the disk's own VM must be powered off, and the disk is attached
            // to the helper VM. `newVirtualDisk` is then the device created on the helper.
            if (helperVM != null)
            {
               // Ensure that the VM of the hard disk is powered off
               SharedParameterHelper.VerifyVmPowerState(hardDiskVmView.Runtime.PowerState, PowerState.PoweredOff);
               vmForScript = UpdateHelperVMforGuestResize(helperVM, hardDisk, sizeKB, persistence, out newVirtualDisk);
            }
            else
            {
               // On the own-VM path the view is refreshed, and the disk device is found by the key
               // of the disk object.
               vmForScript = hardDiskVmView;
               try
               {
                  if (vmForScript.Config == null)
                  {
                     vmForScript.UpdateViewData("Guest", "Config.Hardware", "Name", "Runtime");
                  }
                  else
                  {
                     // Device list is retrieved again because the reconfigure may have moved the harddisk.
                     vmForScript.UpdateViewData("Guest", "Config.Hardware");
                  }
               }
               catch (Exception e)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_ViError", e);
               }


               foreach (VirtualDevice vDevice in vmForScript.Config.Hardware.Device)
               {
                  // If no device has that key, `newVirtualDisk` stays null.
                  if (vDevice is VirtualDisk && ((HardDiskImpl)hardDisk).Key == vDevice.Key)
                  {
                     newVirtualDisk = (VirtualDisk)vDevice;
                     break;
                  }
               }
            }

            // Any state other than poweredOn, including suspended, counts as off. This code then
            // powers the VM on and later shuts it down again.
            bool powerStateOff = (vmForScript.Runtime.PowerState != VirtualMachinePowerState.poweredOn);
            try
            {
               if (powerStateOff)
               {
                  try
                  {
                     vmForScript.PowerOnVM(null);
                     vmForScript.UpdateViewData("Guest", "Runtime");
                  }
                  catch (Exception e)
                  {
                     throw _client.ErrorService.ConvertRawServerException(
                        "Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_ViError", e);
                  }
                  
                  // The tools check happens only when this code powered the VM on.
                  if (vmForScript.Guest.ToolsStatus == VirtualMachineToolsStatus.toolsNotInstalled)
                  {
                     throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_toolsNotInstalled", ErrorCategory.InvalidOperation, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, new object[] { hardDisk.Name, hardDiskVmView.Name });
                  }
               }

               // Sleep before updating the VM view to ensure that the did a poll on the VM runtime data.
               // Flags in the VM view will be later checked by the server to wait for certain state
               // For now we are not using asynchronous updates on the VM view due to fact that the poll
               // of the property cannot be started before we issue the PowerOnVM.
               while (string.IsNullOrEmpty(vmForScript.Guest.GuestId) || vmForScript.Guest.ToolsStatus == VirtualMachineToolsStatus.toolsNotRunning)
               {
                  Thread.Sleep(1000);
                  try
                  {
                     vmForScript.UpdateViewData("Guest");
                  }
                  catch (Exception e)
                  {
                     throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_ViError", e);
                  }
               }

               // The script is chosen by guest id first and then by guest family, and a missing
               // file raises an error before anything runs.
               var script = TryGetResizeScriptFileByGuestId(hardDisk.Name, hardDiskVmView.Name,
                                                            HARDDISK_GUEST_RESIZE_FILENAME, vmForScript.Guest);
               // The script receives arguments in this order: bus ordinal, unit number, partition,
               // controller type.
               int? unitNumber = newVirtualDisk.UnitNumber;
               string controllerType;
               int busNumber = GetVirtualDiskBusNumber(newVirtualDisk, vmForScript.Config.Hardware.Device, out controllerType);
               // The view's managed object reference is converted into the interop VM object that
               // the guest service expects.
               var vm = _client.InventoryService.GetVmById(InteropHelper.ConvertToStringId(vmForScript.MoRef));

               errMessage = _client.VmGuestService.RunScriptFileInGuest(vm, script, new[] { busNumber.ToString(), unitNumber.ToString(), partition, controllerType }, hostUserName, hostPassword, guestUserName, guestPassword, toolsWaitSeconds);
            }
            finally
            {
               //revert/remove changes
               if (helperVM != null)
               {
                  // The helper's disk is removed in the finally block, so it is detached even when
                  // the script fails.
                  RemoveVirtualHarDisk(vmForScript, newVirtualDisk);
               }

               // Power off if powered-off initially
               if (powerStateOff)
               {
                  try
                  {
                     // ShutdownGuest does not lead to VM power off notification
                     vmForScript.ShutdownGuest();
                     vmForScript.UpdateViewData();
                  }
                  catch (Exception e)
                  {
                     throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_UpdateAttachedVirtualHardDisk_ViError", e);
                  }

                  // Sleep before updating the VM view because the poll might take few secs
                  // to start after calling to ShutdownGuest
                  while (vmForScript.Runtime.PowerState != VirtualMachinePowerState.poweredOff)
                  {
                     Thread.Sleep(1000);
                     try
                     {
                        vmForScript.UpdateViewData("Runtime");
                     }
                     catch (Exception e)
                     {
                        throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_ViError", e);
                     }
                  }
               }
            }
         }
         return errMessage;
      }
      
      /// <summary>
      /// Loads the helper VM's guest, hardware, name and runtime, requires it to be powered off,
      /// and attaches the disk with the requested size and persistence. No controller is given, so
      /// one is chosen by the attach logic. Returns the helper's view for running the script.
      /// </summary>
      private VirtualMachine UpdateHelperVMforGuestResize(VirtualMachineInterop helperVM, HardDiskInterop hardDisk, long? sizeKB, PersistencePolicy? persistence, out VirtualDisk virtualDisk)
      {
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(helperVM.Id));
         try
         {
            vm.UpdateViewData("Guest", "Config.Hardware", "Name", "Runtime");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_ViError", e);
         }
         SharedParameterHelper.VerifyVmPowerState(vm.Runtime.PowerState, PowerState.PoweredOff);
         string destFilename;
         string dsId;
         // The datastore id parsed from the disk's path is used only in the error message below.
         DatastorePathHelper.ParseDatastorePath(hardDisk.Filename, out dsId, out destFilename);
         try
         {
            virtualDisk = AttachHardDisk(hardDisk, helperVM, sizeKB, persistence, null);
         }
         catch (VimException e)
         {
            // An attach failure is wrapped with the disk name, helper VM name and datastore id,
            // with the original exception as inner error.
            throw ExceptionHelper.CreateServerWrapperException("Client20_VirtualDeviceServiceImpl_ResizeVirtualHardDisk_AttachHardDiskError", ErrorCategory.InvalidOperation, null, e, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, new object[] { hardDisk.Name, helperVM.Name, dsId });
         }

         return vm;
      }

      /// <summary>
      /// Returns the position of the disk's controller bus number among all SCSI controllers' bus
      /// numbers, sorted ascending, rather than the raw bus number. With controllers on buses 0, 2
      /// and 3 and the disk on bus 2, the sorted list is [0, 2, 3] and the result is 1. The
      /// controller type is "SAS" for an LSI Logic SAS controller and "SCSI" otherwise.
      /// </summary>
      private static int GetVirtualDiskBusNumber(VirtualDisk virtualDisk, VirtualDevice[] vmDeviceList,
                                                 out string controllerType)
      {
         var scsiControllers = new List<int>();
         // If the disk's controller is not a SCSI controller in the list, this stays 0. The result
         // is then the index of bus 0 if present, else -1.
         var scsiAttachedControllerBusNumber = 0;
         controllerType = "SCSI";
         foreach (var vDevice in vmDeviceList)
         {
            if (vDevice is VirtualSCSIController)
            {
               scsiControllers.Add(((VirtualSCSIController)vDevice).BusNumber);
               if (virtualDisk.ControllerKey == vDevice.Key)
               {
                  scsiAttachedControllerBusNumber = ((VirtualSCSIController)vDevice).BusNumber;
                  if (vDevice is VirtualLsiLogicSASController)
                     controllerType = "SAS";
               }
            }
         }

         scsiControllers.Sort();
         scsiAttachedControllerBusNumber = scsiControllers.IndexOf(scsiAttachedControllerBusNumber);
         return scsiAttachedControllerBusNumber;
      }

      /// <summary>
      /// Find the file name of the script file used to resize harddisk. The file name will be composed using 
      /// the guest os type. If there is no script using the specific os type, the script used will be composed 
      /// using the guest os family. 
      /// </summary>
      private string TryGetResizeScriptFileByGuestId(string hardDiskName, string vmName, string scriptNameMask, GuestInfo vmGuestInfo)
      {
         // Candidates are looked for in the directory of the loaded assembly, with the name mask
         // formatted by the guest id and then by the guest family.
         var directory = Path.GetDirectoryName(GetType().Assembly.Location);
         var scriptFileName = Path.Combine(directory, string.Format(scriptNameMask, vmGuestInfo.GuestId));

         // The family comparison ignores case, and `ChangeExtension` replaces whatever extension
         // the formatted name had with "bat".
         if (vmGuestInfo.GuestFamily.ToLower() == "windowsguest")
         {
            scriptFileName = Path.ChangeExtension(scriptFileName, "bat");
         }

         if (!File.Exists(scriptFileName))
         {
            scriptFileName = Path.Combine(directory, string.Format(scriptNameMask, vmGuestInfo.GuestFamily));

            if (vmGuestInfo.GuestFamily.ToLower() == "windowsguest")
            {
               scriptFileName = Path.ChangeExtension(scriptFileName, "bat");
            }
         }

         if (!File.Exists(scriptFileName))
         {
            // The error reports the last path tried, which is the family-based name.
            throw ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryGetResizeScriptFileByGuestId_FileNotFound", ErrorCategory.InvalidOperation, null, null, typeof(FileNotFound), ResourceHelper.ResourceService, _client.ConnectionId, new object[] { hardDiskName, vmName, scriptFileName });
         }
         return scriptFileName;
      }

      /// <summary>
      /// Sends one reconfigure with a remove operation for the given disk device. No file operation
      /// is set on the spec, so only the device entry is removed.
      /// </summary>
      private void RemoveVirtualHarDisk(VirtualMachine vmView, VirtualDisk virtualDisk)
      {
         var deviceSpec = new VirtualDeviceConfigSpec();
         deviceSpec.Operation = VirtualDeviceConfigSpecOperation.remove;
         deviceSpec.Device = virtualDisk;

         var vmSpec = new VirtualMachineConfigSpec();
         vmSpec.DeviceChange = new VirtualDeviceConfigSpec[] { deviceSpec };

         try
         {
            vmView.ReconfigVM(vmSpec);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_AttachHardDisk_ViError", e);
         }
      }

      /// <summary>
      /// Picks a controller and unit for a new disk device that uses the existing disk's file,
      /// reconfigures the VM, and then reloads its device list to find the new device. It returns
      /// that device, or null if none matches.
      /// </summary>
      private VirtualDisk AttachHardDisk(HardDiskInterop hardDisk, VirtualMachineInterop vm, long? sizeKB, PersistencePolicy? persistence, ScsiControllerInterop scsiController)
      {
         int controllerKey, unitNumber;
         VirtualDeviceConfigSpec controllerSpec;

         List<VirtualDeviceConfigSpec> devicesSpec = new List<VirtualDeviceConfigSpec>();
         // With an explicit SCSI controller, its key and first free node number are used and no
         // controller spec is created.
         if (scsiController != null)
         {
            controllerKey = scsiController.Key;
            controllerSpec = null;
            var controller = (VirtualSCSIController)((ScsiControllerImpl)scsiController).VimConfig;
            unitNumber = GetFirstAvailableNodeNumberForController(controller, vm);
         }
         else
         {
            // Otherwise the helper chooses a controller key and unit number and may return a spec
            // for a new controller.
            controllerKey = GetNewHardDiskControllerKey(vm, out unitNumber, out controllerSpec);
         }
         // A new controller's spec is placed before the disk spec in the same reconfigure, so both
         // are added together.
         if (controllerSpec != null)
            devicesSpec.Add(controllerSpec);

         // A null key makes this a new device, and the backing file is the existing disk's file
         // name.
         var deviceSpec = CreateDiskSpec(null, controllerKey,
                                         unitNumber, sizeKB ?? hardDisk.CapacityKB,
                                         persistence ?? hardDisk.Persistence,
                                         hardDisk.DiskType, hardDisk.Filename,
                                         null, null, hardDisk.Name, null, null, null, true, false);

         devicesSpec.Add(deviceSpec);

         var spec = new VirtualMachineConfigSpec();
         spec.DeviceChange = devicesSpec.ToArray();

         var vmView = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         try
         {
            vmView.ReconfigVM(spec);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_AttachHardDisk_ViError", e);
         }

         vmView.UpdateViewData("config.hardware.device");
         VirtualDisk newVirtualDisk = null;
         // The new device is found by matching its file backing name to the disk's file name, and
         // the first match wins.
         foreach (var vDevice in vmView.Config.Hardware.Device)
         {
            if (vDevice is VirtualDisk && 
                vDevice.Backing is VirtualDeviceFileBackingInfo && 
                ((VirtualDeviceFileBackingInfo)vDevice.Backing).FileName == hardDisk.Filename)
            {
               newVirtualDisk = (VirtualDisk)vDevice;
               break;
            }
         }
         return newVirtualDisk;
      }

      #endregion
   }
}
