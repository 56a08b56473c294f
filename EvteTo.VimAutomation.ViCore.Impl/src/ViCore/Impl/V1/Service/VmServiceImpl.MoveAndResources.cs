/*
 * Reads and changes virtual machine placement and resource settings, and host autostart policies,
 * through the vSphere API client held in _client. RemoveVM either deletes a VM through the managed
 * object service or unregisters it inside a client-side task. MoveVM refreshes the VM with RegetVM
 * and then picks a VmRelocationHelper method by destination type. SetVMResourceConfiguration
 * builds a VirtualMachineConfigSpec, waits for the reconfigure task and reads the result back
 * through GetVMResourceConfiguration. Each start policy method begins with
 * GetHostAutoStartManagerConfig, which yields both the host's autostart config and its manager
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VimCommon = EvteTo.Vim;
using ViCoreTypes = EvteTo.VimAutomation.ViCore.Types.V1;
using ViCoreUtil = EvteTo.VimAutomation.ViCore.Util10;
using InteropInventory = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using ViCoreInventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using ViCoreDatastoreManagement = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using ViCoreVirtualDevice = EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using ViServiceTask = EvteTo.VimAutomation.Sdk.Util10.Task;
using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service.Vm;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using VimAutomation.Sdk.Interop.V1;
   using VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using VimAutomation.Sdk.Util10;
   using VimAutomation.Sdk.Util10.Task;
   using VimAutomation.ViCore.Impl.V1.Inventory;
   using VimAutomation.ViCore.Interop.V1;
   using VimAutomation.ViCore.Interop.V1.Host.Networking;
   using VimAutomation.ViCore.Interop.V1.Inventory;
   using VimAutomation.ViCore.Types.V1;
   using VimAutomation.ViCore.Util10;
   using VM = EvteTo.VimAutomation.ViCore.Interop.V1.VM;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VM;

   public partial class VmServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.VmService
   {
      #region DeleteVM
      /// <summary>
      /// Removes a VM and returns the task for it. With deleteFromDisk the managed object service
      /// removes it; otherwise the VM is only unregistered through a client-side task named
      /// UnregisterVM. Connectivity is checked before either path.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveVM(
         EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop vm,
         bool deleteFromDisk,
         bool isRequestedAsync
         )
      {
         // Try verifying we are connected before doing anything
         this._client.ConnectivityService.TryVerifyIsConnected();

         TaskInterop task;

         // Supplies the REMOVE_VM task name and the caller's async flag for the task. Only the
         // deleteFromDisk branch passes this provider on.
         CmdletTaskInfoProvider taskInfoProvider = new CmdletTaskInfoProvider(
                              delegate (EvteTo.VimAutomation.Sdk.Types.V1.Task t)
                              {
                                 return new EvteTo.VimAutomation.Sdk.Util10.Task.CmdletTaskInfoImpl(
                                    CmdletTaskNameListViCore.REMOVE_VM,
                                     isRequestedAsync);
                              }
                           );


         if (deleteFromDisk)
         {
            task = _client.MoService.Remove(vm, taskInfoProvider);
         }
         else
         {
            try
            {
               // Runs when the client-side task executes. It builds a VirtualMachine view from the
               // VM id, converted to a managed object reference, calls UnregisterVM on it and
               // returns null as the task output.
               EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskCompletedCallback callbackDelegate =
                  delegate (EvteTo.VimAutomation.Sdk.Interop.V1.Task.ClientSideTask clientSideTask,
                                         object output)
                  {
                     VimCommon.VirtualMachine currentVirtualMachine =
                              new VimCommon.VirtualMachine(
                                 _client.ConnectivityService.ViNetClient,
                                 vm.Id.ConvertToMoRef()
                                 );

                     currentVirtualMachine.UnregisterVM();

                     return null;
                  };

               task = ViCoreUtil.Task.ClientSideTaskImpl.Run("UnregisterVM", null, callbackDelegate);

            }


            catch (System.Reflection.TargetInvocationException ex)
            {
               // A TargetInvocationException that wraps a SOAP fault becomes the client's
               // converted server error with the unregister message key. Any other inner exception
               // is rethrown with a bare throw, which keeps its stack trace.
               System.Web.Services.Protocols.SoapException soapEx =
                  ex.InnerException as System.Web.Services.Protocols.SoapException;

               if (soapEx != null)
               {
                  throw _client.ErrorService.ConvertRawServerException(
                    "Client20_VmHostServiceImpl_UnregisterVm_ViError",
                     soapEx);
               }
               else
               {
                  throw;
               }
            }
         }




         return task;
      }

      #endregion

      #region "MoveVM"
      /// <summary>
      /// Moves a VM to a container, a datastore, or both. Advanced options are validated first,
      /// with a flag telling whether the datastore target is a datastore cluster. Connectivity and
      /// parameter combinations are checked next, before any work is done.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop MoveVM(
         VirtualMachineInterop vmToMove, VIContainerInterop uiDestination,
         StorageResourceInterop destinationDatastore,
         ViCoreVirtualDevice.VirtualDiskStorageFormat? diskStorageFormat,
         AdvancedOption[] advancedOption,
         bool isRequestedAsync
         )
      {
         this.VmRelocationHelper.ValidateMoveVmAdvancedOptions(vmToMove, advancedOption, destinationDatastore is DatastoreClusterInterop);

         // Try verifying we are connected before doing anything
         this._client.ConnectivityService.TryVerifyIsConnected();

         // Check parameters for validity (e.g. no host&cluster at the same time,
         // no datastore without host or cluster, etc.)
         new VmRelocationHelper(_client).CheckMoveVmParameters(uiDestination, destinationDatastore, vmToMove);

         EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop moveTask = null;
         // RegetVM replaces the caller's object with a freshly fetched one, so a VM deleted since
         // it was passed fails here with ManagedObjectNotFound.
         vmToMove = RegetVM(vmToMove);
         // With no container only storage changes: RelocateVm gets null for both the host and pool
         // slots and uses just the datastore and disk format.
         if (uiDestination == null)
         {
            moveTask = new VmRelocationHelper(_client).RelocateVm(
                                 vmToMove,
                                 null,
                                 destinationDatastore,
                                 null,
                                 diskStorageFormat,
                                 ViCore.Interop.V1.Task.CmdletTaskNameListViCore.MOVE_VM,
                                 isRequestedAsync,
                                 advancedOption.ConvertToList()
                                 );
         }
         else if (uiDestination is DatacenterInterop || uiDestination is FolderInterop)
         {
            moveTask = new VmRelocationHelper(_client).MoveVmInDatacenterOrFolder(
                                 vmToMove,
                                 uiDestination,
                                 destinationDatastore,
                                 diskStorageFormat,
                                 ViCore.Interop.V1.Task.CmdletTaskNameListViCore.MOVE_VM,
                                 isRequestedAsync,
                                 advancedOption.ConvertToList()
                                 );
         }
         else if (uiDestination is VMHostInterop)
         {
            moveTask = new VmRelocationHelper(_client).MoveVmInHost(
                                  vmToMove,
                                  uiDestination,
                                  destinationDatastore,
                                  diskStorageFormat,
                                  ViCore.Interop.V1.Task.CmdletTaskNameListViCore.MOVE_VM,
                                  isRequestedAsync,
                                  advancedOption.ConvertToList()
                                  );
         }
         else if (uiDestination is ResourcePoolInterop || uiDestination is VAppInterop)
         {
            // Resource pool and vApp destinations share the same helper method.
            moveTask = new VmRelocationHelper(_client).MoveVmInResourcePool(
                                  vmToMove,
                                  uiDestination,
                                  destinationDatastore,
                                  diskStorageFormat,
                                  ViCore.Interop.V1.Task.CmdletTaskNameListViCore.MOVE_VM,
                                  isRequestedAsync,
                                  advancedOption.ConvertToList()
                                  );
         }
         else if (uiDestination is ViCore.Types.V1.Inventory.Cluster)
         {
            // The cluster check tests the Types inventory Cluster interface, but the helper takes
            // ClusterInterop. The cast therefore throws InvalidCastException for any Cluster that
            // is not also a ClusterInterop.
            moveTask = new VmRelocationHelper(_client).MoveVmInCluster(
                                  vmToMove,
                                  (ClusterInterop)uiDestination,
                                  destinationDatastore,
                                  diskStorageFormat,
                                  ViCore.Interop.V1.Task.CmdletTaskNameListViCore.MOVE_VM,
                                  isRequestedAsync,
                                  advancedOption.ConvertToList()
                                  );
         }
         // A destination that matches none of the five branches leaves moveTask null, and null is
         // returned.
         return moveTask;
      }

      /// <summary>
      /// This wrapper is used to regetting freshed versions of the virtual machines passed for move 
      /// and to fail early with ManagedObjectNotFound if some of the virtual machines are deleted
      /// </summary>
      private VirtualMachineInterop RegetVM(VirtualMachineInterop vmToReget)
      {
         // Looks the VM up again by its id alone; every other filter is passed as null.
         List<VirtualMachineInterop> fetchedVM =
                     vmToReget.Client.InventoryService.GetVM(
                                 new string[] { vmToReget.Id }, null, null, null, true, null, null);

         // Exactly one match is required. Zero or several results both raise
         // ManagedObjectNotFound, carrying the VM object, the connection id and the VM name.
         if (fetchedVM.Count == 1)
         {
            vmToReget = fetchedVM[0];
         }
         else
         {
            throw new Types.V1.ErrorHandling.ManagedObjectNotFound(
                              "Client20_VMServiceImpl_MoveVM_NotFound",
                              ErrorCategory.ObjectNotFound,
                              null,
                              VimExceptionSeverity.Terminating,
                              vmToReget, null, null,
                              _client.ConnectionId,
                              null, null, null, null, vmToReget.Name);
         }
         return vmToReget;
      }
      #endregion

      public EvteTo.VimAutomation.ViCore.Interop.V1.VM.VMResourceConfigurationInterop GetVMResourceConfiguration(
                    EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop vm)
      {
         // Forwards the VM's Id and Uid to the string-based overload below.
         return this.GetVMResourceConfiguration(vm.Id, vm.Uid);
      }

      public EvteTo.VimAutomation.ViCore.Interop.V1.VM.VMResourceConfigurationInterop GetVMResourceConfiguration(
                    string vmId, string vmUid)
      {
         // Reads eleven VM properties in one call: CPU affinity; CPU and memory reservation,
         // limit, shares level and share count; the hyperthreading flag; and the full device list.
         // Only the first returned object content is used.
         VimCommon.ObjectContent[] contents = _client.MoService.GetMoPropertyList(vmId.ConvertToMoRef(),
                             ViCore.Impl.V1.Inventory.VirtualMachineImpl.ClassInfo.TypeName,
                             (new string[] { 
                                 "config.cpuAffinity",
                                 "config.cpuAllocation.reservation",
                                 "config.cpuAllocation.limit",
                                 "config.cpuAllocation.shares.level",
                                 "config.cpuAllocation.shares.shares",
                                 "config.memoryAllocation.reservation",
                                 "config.memoryAllocation.limit",
                                 "config.memoryAllocation.shares.level",
                                 "config.memoryAllocation.shares.shares",
                                 "config.flags.htSharing",
                                 "config.hardware.device"
                                 }));

         // Flattens the property set into a name-to-value map for the scalar values. The device
         // list is taken separately below as the raw DynamicProperty.
         Dictionary<string, Object> propertiesDictionary = MoGetterHelper.ExtractProperties(contents[0].PropSet);

         // Array.Find returns the first property named config.hardware.device, or null when the
         // set has none.
         VimCommon.DynamicProperty deviceListProperty = Array.Find<VimCommon.DynamicProperty>(contents[0].PropSet,
                                    (VimCommon.DynamicProperty dynamicProperty) =>
                                    { return dynamicProperty.Name == "config.hardware.device"; });

         EvteTo.VimAutomation.ViCore.Types.V1.VM.VMDiskResourceConfiguration[] vmDiskResourceConfigurations =
             GetVmDiskResourceConfiguration(deviceListProperty);

         // Values are unboxed with fixed types: share counts as int, reservations as long, and
         // limits as long?, so an absent limit yields null. CPU affinity is optional. Without a
         // config.cpuAffinity entry the affinity is cast from 0 and the set is null; with one,
         // both come from the same VirtualMachineAffinityInfo.
         return new VMResourceConfigurationImpl(vmId,
                        vmUid,
                        _client,
                        (int)propertiesDictionary["config.cpuAllocation.shares.shares"],
                        (long)propertiesDictionary["config.cpuAllocation.reservation"],
                        (long?)propertiesDictionary["config.cpuAllocation.limit"],
                        propertiesDictionary["config.cpuAllocation.shares.level"].ConvertEnumNameBased<SharesLevel>(),
                        (int)propertiesDictionary["config.memoryAllocation.shares.shares"],
                        (long)propertiesDictionary["config.memoryAllocation.reservation"],
                        (long?)propertiesDictionary["config.memoryAllocation.limit"],
                        propertiesDictionary["config.memoryAllocation.shares.level"].ConvertEnumNameBased<SharesLevel>(),
                        vmDiskResourceConfigurations,
                        propertiesDictionary["config.flags.htSharing"].ConvertEnumNameBased<ViCoreTypes.VM.HTCoreSharing>(),
                                                            (ViCoreTypes.VM.CpuAffinity)(propertiesDictionary.ContainsKey("config.cpuAffinity")
                                                                          ? CpuAffinityFromApiType((VimCommon.VirtualMachineAffinityInfo)propertiesDictionary["config.cpuAffinity"])
                                                                             : 0),
                        propertiesDictionary.ContainsKey("config.cpuAffinity")
                                                               ? ((VimCommon.VirtualMachineAffinityInfo)propertiesDictionary["config.cpuAffinity"]).AffinitySet
                                                               : null
                                                            );
      }

      /// <summary>
      /// Puts only the arguments that carry values into the spec, runs ReconfigVM_Task and waits
      /// for it, then returns a freshly read configuration. A null argument leaves that setting out
      /// of the spec.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.VM.VMResourceConfigurationInterop SetVMResourceConfiguration(
         VM.VMResourceConfigurationInterop configuration,
         int[] cpuAffinity,
         long? cpuReservationMhz,
         long? cpuLimitMhz,
         bool cpuLimitMhzSpecified,
         SharesLevel? cpuSharesLevel,
         int? numCpuShares,
         long? memReservationMB,
         long? memLimitMB,
         bool memLimitMBSpecified,
         SharesLevel? memSharesLevel,
         int? numMemShares,
         ViCoreTypes.VM.HTCoreSharing? htCoreSharing,
         System.Collections.Generic.IList<ViCore.Interop.V1.VirtualDevice.HardDiskInterop> disk,
         int? numDiskShares,
         SharesLevel? diskSharesLevel,
         long? diskLimitIOPerSecond
         )
      {
         // The CPU, memory and flag objects are always created, so each is sent even when nothing
         // is set on it.
         VimCommon.VirtualMachineConfigSpec spec = new VimCommon.VirtualMachineConfigSpec();
         spec.CpuAllocation = new VimCommon.ResourceAllocationInfo();
         spec.MemoryAllocation = new VimCommon.ResourceAllocationInfo();
         spec.Flags = new VimCommon.VirtualMachineFlagInfo();

         // A non-null array replaces the affinity set exactly as given. Null leaves affinity out
         // of the spec.
         if (cpuAffinity != null)
         {
            spec.CpuAffinity = new VimCommon.VirtualMachineAffinityInfo();
            spec.CpuAffinity.AffinitySet = cpuAffinity;
         }

         if (cpuReservationMhz.HasValue)
         {
            spec.CpuAllocation.Reservation = cpuReservationMhz.Value;
         }

         // A value wins over the specified flag. With no value but cpuLimitMhzSpecified true, -1
         // is sent: (null, true) gives Limit -1, while (null, false) leaves Limit unset.
         if (cpuLimitMhz.HasValue)
         {
            spec.CpuAllocation.Limit = cpuLimitMhz.Value;
         }
         else if (cpuLimitMhzSpecified)
         {
            // the user wants to clear the limit
            spec.CpuAllocation.Limit = -1L;
         }

         // A SharesInfo is created when either part is given, and its level starts as custom. For
         // example, numCpuShares 2000 with no level sends custom with 2000 shares, while a level
         // alone sends that level with no share count.
         if (cpuSharesLevel.HasValue || numCpuShares.HasValue)
         {
            spec.CpuAllocation.Shares = new VimCommon.SharesInfo();
            spec.CpuAllocation.Shares.Level = VimCommon.SharesLevel.custom;

            if (cpuSharesLevel.HasValue)
            {
               spec.CpuAllocation.Shares.Level = cpuSharesLevel.Value.ConvertEnumNameBased<VimCommon.SharesLevel>();
            }

            if (numCpuShares.HasValue)
            {
               spec.CpuAllocation.Shares.Shares = numCpuShares.Value;
            }
         }

         if (memReservationMB.HasValue)
         {
            spec.MemoryAllocation.Reservation = memReservationMB.Value;
         }

         // Same value-then-flag rule as the CPU limit, sending -1 when only memLimitMBSpecified is
         // true.
         if (memLimitMB.HasValue)
         {
            spec.MemoryAllocation.Limit = memLimitMB.Value;
         }
         else if (memLimitMBSpecified)
         {
            // the user wants to clear the limit
            spec.MemoryAllocation.Limit = -1L;
         }

         // Same rule as for CPU shares: the level starts as custom and is replaced only when
         // memSharesLevel has a value.
         if (memSharesLevel.HasValue || numMemShares.HasValue)
         {
            spec.MemoryAllocation.Shares = new VimCommon.SharesInfo();
            spec.MemoryAllocation.Shares.Level = VimCommon.SharesLevel.custom;

            if (memSharesLevel.HasValue)
            {
               spec.MemoryAllocation.Shares.Level =
                  (memSharesLevel.Value.ConvertEnumNameBased<VimCommon.SharesLevel>());
            }

            if (numMemShares.HasValue)
            {
               spec.MemoryAllocation.Shares.Shares = numMemShares.Value;
            }
         }

         if (htCoreSharing.HasValue)
         {
            // ToString on the nullable enum gives the member name, which is lowercased before
            // being sent as the htSharing string.
            spec.Flags.HtSharing = htCoreSharing.ToString().ToLowerInvariant();
         }

         // Disk changes are added only when disks are passed and at least one disk setting has a
         // value; otherwise DeviceChange stays unset.
         if (disk.Count > 0)
         {
            if (numDiskShares.HasValue || diskSharesLevel.HasValue || diskLimitIOPerSecond.HasValue)
            {
               spec.DeviceChange = SetHardDiskInteropResourceConfiguration(disk, numDiskShares, diskSharesLevel, diskLimitIOPerSecond);
            }
         }

         VimCommon.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         // The VM is addressed through the VMId of the configuration, read after casting it to the
         // Types VMResourceConfiguration interface.
         VimCommon.VirtualMachine moVm = new VimCommon.VirtualMachine(
            vimClient, ((ViCoreTypes.VM.VMResourceConfiguration) configuration).VMId.ConvertToMoRef());

         try
         {
            VimCommon.ManagedObjectReference taskMoRef = moVm.ReconfigVM_Task(spec);
            // Turns the returned task reference into a distinguished name under the connection id
            // with a Task RDN, the form GetTaskById takes.
            string taskId = DistinguishedName.AppendRdn(_client.ConnectionId, "Task",
                taskMoRef.ConvertToStringId());

            // This task is reported with the async flag false, since the method waits for it
            // below.
            CmdletTaskInfoProvider taskInfoProvider = new CmdletTaskInfoProvider(delegate (EvteTo.VimAutomation.Sdk.Types.V1.Task t)
            {
               return new EvteTo.VimAutomation.Sdk.Util10.Task.CmdletTaskInfoImpl(
                  CmdletTaskNameListViCore.SET_VM_RESOURCE_CONFIGURATION, false);
            }
                        );

            TaskInterop retTask = _client.TaskService.GetTaskById(taskId, taskInfoProvider);

            // The wait runs inside a terminating error scope with the error-reporting progress
            // callback. Any exception from the reconfigure call, the task lookup or the wait is
            // converted by the catch below with this method's message key.
            using (VimAutomation.Sdk.Util10.ErrorHandling.ErrorCallbackScope.CreateTerminatingScope())
            {
               _client.TaskService.WaitForTask(retTask,
                  new VimAutomation.Sdk.Interop.V1.Task.ProgressCallback(ExceptionHelper.ErrorReportingProgressCallback));
            }
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
                  "Client20_VmServiceImpl_SetVMResourceConfiguration_ViError",
                   ex);
         }

         // The result is read again from the server rather than built from the inputs. The VM uid
         // passed is the VirtualMachine parent of the configuration's uid.
         VMResourceConfigurationInterop config =
               GetVMResourceConfiguration(configuration.VMId,
                  DistinguishedName.GetParentDn(configuration.Uid, "VirtualMachine"));

         return config;
      }

      /// <summary>
      /// Builds one edit change per disk in diskList. Shares and an IOPS limit are written into
      /// each disk's VirtualDisk object taken from ExtensionData; that object is changed in place
      /// and sent as the device.
      /// </summary>
      private VimCommon.VirtualDeviceConfigSpec[] SetHardDiskInteropResourceConfiguration(
         System.Collections.Generic.IList<ViCore.Interop.V1.VirtualDevice.HardDiskInterop> diskList,
         int? numDiskShares,
         SharesLevel? diskSharesLevel,
         long? diskLimitIOPerSecond)
      {

         List<VimCommon.VirtualDeviceConfigSpec> changes = new List<VimCommon.VirtualDeviceConfigSpec>();

         // An IOPS limit requires API 4.1, and this check runs once, before any disk is handled.
         if (diskLimitIOPerSecond.HasValue)
         {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 1);
         }

         foreach (ViCore.Interop.V1.VirtualDevice.HardDiskInterop hardDisk in diskList)
         {
            VimCommon.VirtualDeviceConfigSpec deviceConfigSpec = new VimCommon.VirtualDeviceConfigSpec();
            deviceConfigSpec.Operation = VimCommon.VirtualDeviceConfigSpecOperation.edit;

            VimCommon.VirtualDisk virtualDisk = (VimCommon.VirtualDisk)hardDisk.ExtensionData;

            // sharesInfo stays null when neither shares argument has a value, and it is then
            // assigned as null below.
            VimCommon.SharesInfo sharesInfo = null;

            // Unlike CPU and memory shares, a share count forces the level to custom even when
            // diskSharesLevel is given. A level plus 500 shares sends custom with 500.
            if (numDiskShares.HasValue || diskSharesLevel.HasValue)
            {
               sharesInfo = new VimCommon.SharesInfo();
               if (diskSharesLevel.HasValue)
               {
                  sharesInfo.Level = (diskSharesLevel.Value.ConvertEnumNameBased<VimCommon.SharesLevel>());
               }

               if (numDiskShares.HasValue)
               {
                  sharesInfo.Level = VimCommon.SharesLevel.custom;
                  sharesInfo.Shares = numDiskShares.Value;
               }
            }

            // On API 4.1 or later, shares and limit go into StorageIOAllocation. On older servers
            // shares are set on the disk itself and the IOPS limit is not set.
            if (hardDisk.Client.ConnectivityService.IsApiVersionSupported(4, 1))
            {
               virtualDisk.StorageIOAllocation.Shares = sharesInfo;
               if (diskLimitIOPerSecond.HasValue)
               {
                  virtualDisk.StorageIOAllocation.Limit = diskLimitIOPerSecond;
               }
            }
            else
            {
               virtualDisk.Shares = sharesInfo;
            }

            deviceConfigSpec.Device = virtualDisk;
            changes.Add(deviceConfigSpec);
         }

         return changes.ToArray();
      }

      /// <summary>
      /// Collects shares data for each virtual disk in the device list. Disks without Shares are
      /// skipped, and a null list value yields an empty array.
      /// </summary>
      private ViCoreTypes.VM.VMDiskResourceConfiguration[] GetVmDiskResourceConfiguration(
         VimCommon.DynamicProperty hardwareDeviceProperty)
      {
         List<ViCoreTypes.VM.VMDiskResourceConfiguration> vmDiskResourceConfigurations =
            new List<ViCoreTypes.VM.VMDiskResourceConfiguration>();
         if (hardwareDeviceProperty.Val != null)
         {
            // The property value is cast to a VirtualDevice array; devices other than VirtualDisk
            // are passed over by the is check.
            VimCommon.VirtualDevice[] deviceList = (VimCommon.VirtualDevice[])hardwareDeviceProperty.Val;
            foreach (VimCommon.VirtualDevice device in deviceList)
            {
               if (device is VimCommon.VirtualDisk)
               {
                  VimCommon.VirtualDisk virtualDisk = (VimCommon.VirtualDisk)device;
                  if (virtualDisk.Shares != null)
                  {
                     // The IOPS limit is read with ?., so a disk without StorageIOAllocation
                     // reports null.
                     vmDiskResourceConfigurations.Add(
                        new VMDiskResourceConfigurationImpl(virtualDisk.Key,
                                                            virtualDisk.Shares.Shares,
                                                            virtualDisk.StorageIOAllocation?.Limit,
                                                            virtualDisk.Shares.Level.ConvertEnumNameBased<SharesLevel>()));
                  }
               }
            }
         }
         return vmDiskResourceConfigurations.ToArray();
      }

      /// <summary>
      /// Returns the summary of the first datastore in the config target that is accessible and has
      /// either no mode or a mode equal to readwrite, ignoring case. Returns null when none
      /// qualifies.
      /// </summary>
      private static VimCommon.DatastoreSummary GetAccessibleDatastoreFromConfigTarget(VimCommon.ConfigTarget configTarget)
      {
         VimCommon.DatastoreSummary candidateDatastoreSummary = null;

         foreach (VimCommon.VirtualMachineDatastoreInfo datastoreInfo in configTarget.Datastore)
         {
            if (datastoreInfo.Datastore.Accessible && (
               (String.IsNullOrEmpty(datastoreInfo.Mode) ||
                  datastoreInfo.Mode.ToLower() == "readwrite")))
            {
               candidateDatastoreSummary = datastoreInfo.Datastore;
               break;
            }
         }

         return candidateDatastoreSummary;
      }

      #region VMHostStartPolicy

      /// <summary>
      /// Gets the virtual machine start policy for a host.
      /// </summary>
      public VMHostStartPolicyInterop GetVmHostStartPolicy(VMHostInterop vmHost)
      {
         return this.GetVmHostStartPolicy(vmHost.Id);

      }

      /// <summary>
      /// Gets the virtual machine start policy for a host.
      /// </summary>
      public VMHostStartPolicyInterop GetVmHostStartPolicy(string vmHostId)
      {
         // Stays null, and is returned as null, when the host has no autostart config.
         EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy.VMHostStartPolicyInterop model = null;

         VimCommon.HostAutoStartManagerConfig autoStartConfig;
         VimCommon.ManagedObjectReference autoStartMgrRef;
         this.GetHostAutoStartManagerConfig(vmHostId.ConvertToMoRef(), out autoStartConfig, out autoStartMgrRef);

         VimCommon.HostAutoStartManager autoStartMgr = null;

         // Get all the property paths
         List<String> propertyPaths = Util10.CustomizationMetadataHelper.GetHintPathForType(
                     typeof(VMHostStartPolicyImpl));

         // The manager's view data is loaded only when hint paths exist for VMHostStartPolicyImpl;
         // otherwise autoStartMgr stays null and is passed on as null.
         if (propertyPaths != null)
         {
            VimCommon.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            autoStartMgr = new VimCommon.HostAutoStartManager(vimClient, autoStartMgrRef);
            try
            {
               autoStartMgr.UpdateViewData(propertyPaths.ToArray());
            }
            catch (Exception ex)
            {
               // A failure loading view data is reported through the error service rather than
               // thrown, so the policy is still built from autoStartConfig.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(_client.ErrorService.ConvertRawServerException(
                     "Client20_VMServiceImpl_GetVmHostStartPolicy_ExtensionData_ViError", ex));
            }
         }

         if (autoStartConfig != null)
         {
            VimCommon.AutoStartDefaults defaults = autoStartConfig.Defaults;
            // Missing default values fall back to false for Enabled and WaitForHeartbeat, and to
            // -1 for StartDelay and StopDelay.
            model = new VMHostStartPolicyImpl(vmHostId,
                                              defaults.Enabled.HasValue ? defaults.Enabled.Value : false,
                                              defaults.StartDelay.HasValue ? defaults.StartDelay.Value : -1,
                                              defaults.StopAction.ConvertEnumNameBased<ViCoreTypes.Host.VMStartPolicy.VmStopAction>(),
                                              defaults.StopDelay.HasValue ? defaults.StopDelay.Value : -1,
                                              defaults.WaitForHeartbeat.HasValue ? defaults.WaitForHeartbeat.Value : false,
                                              _client,
                                              autoStartMgrRef,
                                              autoStartMgr);
         }

         return model;
      }

      /// <summary>
      /// Gets all virtual machine start policies on a host.
      /// </summary>
      public VMStartPolicyInterop[] GetVmStartPolicyByHost(VMHostInterop vmHost)
      {
         // Entries from the config's PowerInfo come first, followed by the list from
         // GetFakeVMStartPolicyList, which is called even when autoStartConfig is null.
         List<VMStartPolicyInterop> modelList = new List<VMStartPolicyInterop>();

         VimCommon.HostAutoStartManagerConfig autoStartConfig;
         VimCommon.ManagedObjectReference autoStartMgrRef;
         this.GetHostAutoStartManagerConfig(vmHost.Id.ConvertToMoRef(), out autoStartConfig, out autoStartMgrRef);

         if (autoStartConfig != null)
         {
            modelList.AddRange(AutoStartPowerInfoListToVMStartPolicyList(autoStartConfig.PowerInfo,
                vmHost,
                autoStartConfig.Defaults));
         }

         modelList.AddRange(GetFakeVMStartPolicyList(vmHost, autoStartConfig));

         return modelList.ToArray();
      }

      /// <summary>
      /// Gets the virtual machine start policy for a virtual machine.
      /// </summary>
      public VMStartPolicyInterop GetVmStartPolicyByVm(VirtualMachineInterop vm)
      {
         // Get AutoStartPowerInfo for the Virtual Machine                         
         return this.GetVmStartPolicy(vm.Id, vm.Name, vm.VMHostId);
      }

      /// <summary>
      /// Reads the host's current autostart config and applies the given values to its defaults. It
      /// then sends the config with ReconfigureAutostart and returns the policy read back from the
      /// server.
      /// </summary>
      public VMHostStartPolicyInterop SetVmHostStartPolicy(VMHostStartPolicyInterop hostStartPolicy,
            bool? enabled,
            int? startDelay,
            ViCoreTypes.Host.VMStartPolicy.VmStopAction? stopAction,
            int? stopDelay,
            bool? waitForHeartBeat)
      {
         VimCommon.ManagedObjectReference autoStartMgrRef;
         VimCommon.HostAutoStartManagerConfig autoStartConfig;
         this.GetHostAutoStartManagerConfig(hostStartPolicy.VMHostId.ConvertToMoRef(),
                                            out autoStartConfig,
                                            out autoStartMgrRef);

         VimCommon.AutoStartDefaults autoStartDefaults = autoStartConfig.Defaults;

         // autoStartDefaults is taken from autoStartConfig.Defaults and passed by ref together
         // with the requested values. ReconfigureAutostart below then sends autoStartConfig, so
         // the read, the update and the reconfigure must run in this order.
         InitializeAutoStartDefaults(ref autoStartDefaults,
                                      enabled,
                                      startDelay,
                                      stopAction,
                                      stopDelay,
                                      waitForHeartBeat);

         this.ReconfigureAutostart(autoStartConfig, autoStartMgrRef);
         return this.GetVmHostStartPolicy(hostStartPolicy.VMHostId);
      }
   }

   #endregion

}
