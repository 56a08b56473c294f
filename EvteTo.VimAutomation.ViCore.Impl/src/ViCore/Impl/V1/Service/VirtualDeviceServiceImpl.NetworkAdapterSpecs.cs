/*
 * Builds VM network adapter device specs, validates adapter types against guest OS descriptors,
 * filters hard disks by owner, and adds a new hard disk to a VM. A network name is looked up first
 * as a distributed port group in the host ConfigTarget, then as a host network. Each resolved
 * backing is passed to the static CreateNicSpec, which wraps it in an "add" device spec. In the
 * list-building path, lookup errors are downgraded to warnings and the name is skipped, while the
 * single-NIC path lets them propagate. NewVirtualHardDisk reports caught errors through
 * ErrorService and returns a null task when one was caught and ProcessError returns.
 */
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VirtualMachine = EvteTo.Vim.VirtualMachine;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      /// <summary>
      /// Picks the VirtualEthernetCard entries out of deviceList and wraps each through
      /// CreateVirtualDevice, skipping every other device kind; a null deviceList yields an empty
      /// list. The cast requires CreateVirtualDevice to return a NetworkAdapterInterop for an
      /// ethernet card, otherwise an InvalidCastException is thrown.
      /// </summary>
      internal List<NetworkAdapterInterop> GetNetworkAdapterList(string parentId, Dictionary<string, DistributedPortGroupImpl> dvPortgroupList, EvteTo.Vim.VirtualDevice[] deviceList)
      {
         var networkAdapterList = new List<NetworkAdapterInterop>();

         if (deviceList != null)
         {
            foreach (var device in deviceList)
            {
               if (device is VirtualEthernetCard)
               {
                  networkAdapterList.Add(
                     (NetworkAdapterInterop)CreateVirtualDevice(device, parentId, dvPortgroupList, _client));
               }
            }
         }
         return networkAdapterList;
      }

      
      /// <summary>
      /// Turns network names into "add" NIC specs, one per name that resolves, so the result can be
      /// shorter than networkNames. With null or empty names, one NIC is made on the first
      /// accessible host network, or none if no network is accessible. Specs come out grouped, not
      /// in input order: host-network specs first, then port-group specs. For example, names A,
      /// dvB, C, where only dvB is a port group, give specs for A, C, dvB.
      /// </summary>
      internal List<VirtualDeviceConfigSpec> CreateNetworkSpecList(string[] networkNames, ConfigTarget configTarget, VirtualNetworkAdapterType adapterType)
      {
         var networkSpecList = new List<VirtualDeviceConfigSpec>();
         var hostNetworkList = configTarget.Network;
         // A null host network array is replaced by an empty one, so both the name lookup and the
         // fallback loop run without null checks.
         if (hostNetworkList == null)
         {
            hostNetworkList = new VirtualMachineNetworkInfo[0];
         }
         var validNetworkSummaryList = new List<NetworkSummary>();
         var validDVPortgroupInfoList = new List<DistributedVirtualPortgroupInfo>();

         if (networkNames != null && networkNames.Length > 0)
         {
            foreach (var networkName in networkNames)
            {
               DistributedVirtualPortgroupInfo dvPortgroupInfo = null;
               // A port group match takes precedence, so a host network with the same name is
               // never used.
               if (configTarget.DistributedVirtualPortgroup != null)
               {
                  dvPortgroupInfo = ComputeResourceServiceImpl.TryGetDVPortgroupInfo(configTarget.DistributedVirtualPortgroup, networkName);
               }
               if (dvPortgroupInfo != null)
               {
                  try
                  {
                     _client.VirtualNetworkService.TryValidateDVPortGroupForVNicConnection(dvPortgroupInfo);
                     validDVPortgroupInfoList.Add(dvPortgroupInfo);
                  }
                  catch (VimException e)
                  {
                     // Lowering the severity to Warning lets one bad name be reported without
                     // dropping the specs for the other names.
                     e.Severity = VimExceptionSeverity.Warning;
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                  }
               }
               else
               {
                  try
                  {
                     validNetworkSummaryList.Add(ComputeResourceServiceImpl.TryGetHostNetworkSummaryByName(networkName, hostNetworkList));
                  }
                  catch (VimException e)
                  {
                     e.Severity = VimExceptionSeverity.Warning;
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                  }
               }
            }
         }
         else
         {
            // Only the first accessible network is taken; the break stops after one, so this path
            // never adds more than one NIC.
            foreach (var hostNetwork in hostNetworkList)
            {
               if (hostNetwork.Network.Accessible)
               {
                  validNetworkSummaryList.Add(hostNetwork.Network);
                  break;
               }
            }
         }

         // Standard-network specs are added before all distributed port group specs, whatever
         // their order in networkNames.
         foreach (var netSummary in validNetworkSummaryList)
         {
            networkSpecList.Add(CreateNicSpecByNetworkSummary(netSummary, adapterType));
         }
         foreach (var dvPortgroupInfo in validDVPortgroupInfoList)
         {
            networkSpecList.Add(CreateNicSpecByDVPortGroup(dvPortgroupInfo, adapterType));
         }

         return networkSpecList;
      }

      /// <summary>
      /// Builds a single NIC spec and lets validation errors propagate. A port key is bound only
      /// when portKey is non-empty and virtualSwitch is non-null. In that case the switch must
      /// appear in the host's DistributedVirtualSwitch list and the port must validate. If either
      /// is missing, the name is resolved as a port group or host network, just as
      /// CreateNetworkSpecList does.
      /// </summary>
      private VirtualDeviceConfigSpec CreateNicSpec(DistributedSwitchInterop virtualSwitch, string networkName,
         string portKey, ConfigTarget configTarget, VirtualNetworkAdapterType adapterType)
      {
         VirtualDeviceConfigSpec nicSpec = null;
         if (!string.IsNullOrEmpty(portKey) && virtualSwitch != null)
         {
            // The returned switch info is discarded; the call is made only so that it throws when
            // the switch is not available to the host.
            TryValidateDistributedSwitchAgainstHostConfigTarget(configTarget.DistributedVirtualSwitch, virtualSwitch);
            var dvPort = _client.VirtualNetworkService.TryValidateDVPort(InteropHelper.ConvertToMoRef(virtualSwitch.Id), portKey);
            nicSpec = CreateNicSpecByDVPortKey(dvPort, adapterType);
         }
         else
         {
            DistributedVirtualPortgroupInfo dvPortgroupInfo = null;
            if (configTarget.DistributedVirtualPortgroup != null)
            {
               dvPortgroupInfo = ComputeResourceServiceImpl.TryGetDVPortgroupInfo(configTarget.DistributedVirtualPortgroup, networkName);
            }
            if (dvPortgroupInfo != null)
            {
               _client.VirtualNetworkService.TryValidateDVPortGroupForVNicConnection(dvPortgroupInfo);

               nicSpec = CreateNicSpecByDVPortGroup(dvPortgroupInfo, adapterType);
            }
            else
            {
               // configTarget.Network is passed as is here, without the empty-array substitution
               // used in CreateNetworkSpecList.
               nicSpec = CreateNicSpecByNetworkSummary(ComputeResourceServiceImpl.TryGetHostNetworkSummaryByName(networkName,
                  configTarget.Network), adapterType);
            }
         }

         return nicSpec;
      }

      /// <summary>
      /// Searches linearly for the first entry whose SwitchUuid equals dvSwitch.Key. A null array
      /// or no match throws an invalid-argument error naming the switch. dvSwitch must be non-null,
      /// because its Name is read when building that error.
      /// </summary>
      internal static DistributedVirtualSwitchInfo TryValidateDistributedSwitchAgainstHostConfigTarget(DistributedVirtualSwitchInfo[] hostDistributedVirtualSwitchInfo,
         DistributedSwitchInterop dvSwitch)
      {
         DistributedVirtualSwitchInfo dvSwitchInfo = null;
         if (hostDistributedVirtualSwitchInfo != null)
         {
            foreach (var swInfo in hostDistributedVirtualSwitchInfo)
            {
               if (swInfo.SwitchUuid == dvSwitch.Key)
               {
                  dvSwitchInfo = swInfo;
                  break;
               }
            }
         }
         if (dvSwitchInfo == null)
         {
            throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
               "Client20_VirtualDeviceServiceImpl_TryValidateDistributedSwitchInfo_dvSwitchNotAvailable", "SwitchName", new[] { dvSwitch.Name });
         }
         return dvSwitchInfo; 
      }

      /// <summary>
      /// Maps the adapter type to a concrete card class and sets a generated MAC, a connected and
      /// start-connected state, key -1 and the add operation. Any value not listed, including
      /// Unknown, falls back to VirtualVmxnet.
      /// </summary>
      private static VirtualDeviceConfigSpec CreateNicSpec(VirtualNetworkAdapterType adapterType, VirtualDeviceBackingInfo nicBacking)
      {
         var vCardSpec = new VirtualDeviceConfigSpec();
         VirtualEthernetCard nic;

         switch (adapterType)
         {
            case VirtualNetworkAdapterType.Vmxnet:
               nic = new VirtualVmxnet();
               break;
            case VirtualNetworkAdapterType.EnhancedVmxnet:
               nic = new VirtualVmxnet2();
               break;
            case VirtualNetworkAdapterType.Vmxnet3:
               nic = new VirtualVmxnet3();
               break;
            case VirtualNetworkAdapterType.Flexible:
               nic = new VirtualPCNet32();
               break;
            case VirtualNetworkAdapterType.e1000:
               nic = new VirtualE1000();
               break;
            default:
               nic = new VirtualVmxnet();
               break;
         }

         // "generated" leaves MAC assignment to the server; SetEthernetCardStaticMacAddress
         // switches a card to a manual address.
         nic.AddressType = "generated";
         nic.Backing = nicBacking;

         nic.Connectable = new VirtualDeviceConnectInfo();
         nic.Connectable.Connected = true;
         nic.Connectable.StartConnected = true;
         // A negative key is the vSphere convention for a device being added; the server assigns
         // the real key when it applies the spec.
         nic.Key = -1;
         vCardSpec.Operation = VirtualDeviceConfigSpecOperation.add;
         vCardSpec.Device = nic;

         return vCardSpec;
      }

      /// <summary>
      /// Standard-network backing: the card is attached by network reference, with the network's
      /// name as DeviceName.
      /// </summary>
      private static VirtualDeviceConfigSpec CreateNicSpecByNetworkSummary(NetworkSummary netSummary, VirtualNetworkAdapterType adapterType)
      {
         var nicBackingInfo = new VirtualEthernetCardNetworkBackingInfo();
         nicBackingInfo.Network = netSummary.Network;
         nicBackingInfo.DeviceName = netSummary.Name;
         return CreateNicSpec(adapterType, nicBackingInfo);
      }

      /// <summary>
      /// Port group backing: only the group and switch are set, so the server picks the port within
      /// the group.
      /// </summary>
      private static VirtualDeviceConfigSpec CreateNicSpecByDVPortGroup(DistributedVirtualPortgroupInfo dvPortgroupInfo, VirtualNetworkAdapterType adapterType)
      {
         var nicBackingInfo = new VirtualEthernetCardDistributedVirtualPortBackingInfo();
         nicBackingInfo.Port = new DistributedVirtualSwitchPortConnection();
         nicBackingInfo.Port.PortgroupKey = dvPortgroupInfo.PortgroupKey;
         nicBackingInfo.Port.SwitchUuid = dvPortgroupInfo.SwitchUuid;
         return CreateNicSpec(adapterType, nicBackingInfo);
      }

      /// <summary>
      /// Port-key backing: unlike the port group variant, it pins the card to one specific port by
      /// its key, along with that port's group and switch UUID.
      /// </summary>
      private static VirtualDeviceConfigSpec CreateNicSpecByDVPortKey(DistributedVirtualPort dvPort, VirtualNetworkAdapterType adapterType)
      {
         var nicBackingInfo = new VirtualEthernetCardDistributedVirtualPortBackingInfo();
         nicBackingInfo.Port = new DistributedVirtualSwitchPortConnection();
         nicBackingInfo.Port.SwitchUuid = dvPort.DvsUuid;
         nicBackingInfo.Port.PortgroupKey = dvPort.PortgroupKey;
         nicBackingInfo.Port.PortKey = dvPort.Key;
         return CreateNicSpec(adapterType, nicBackingInfo);
      }

      private static void SetEthernetCardStaticMacAddress(ref VirtualEthernetCard ethernetCard, string macAddress)
      {
         // Validation runs before any field of the card is written.
         SharedParameterHelper.TryValidateStaticMacAddress(macAddress);
         ethernetCard.MacAddress = macAddress;
         ethernetCard.AddressType = "Manual";

      }
      /// <summary>
      /// Resolves the adapter type for guestId from guestOsDescriptorList, which must be non-null
      /// because it is enumerated. For Unknown, the descriptor's recommended or first supported
      /// type is returned; it stays Unknown if no descriptor matches. An explicit type is checked
      /// only when a descriptor with a SupportedEthernetCard list exists. If it is not in that list
      /// an error is thrown; otherwise the type is returned unchanged.
      /// </summary>
      private VirtualNetworkAdapterType TryValidateNetworkAdapterType(GuestOsDescriptor[] guestOsDescriptorList, string guestId, VirtualNetworkAdapterType adapterType)
      {
         var retVal = adapterType;
         GuestOsDescriptor guestOsInfo = null;
         foreach (GuestOsDescriptor guestOsDes in guestOsDescriptorList)
         {
            // Guest ids are matched case-insensitively, and the first match wins.
            if (guestOsDes.Id.Equals(guestId, StringComparison.OrdinalIgnoreCase))
            {
               guestOsInfo = guestOsDes;
               break;
            }
         }

         if (adapterType == VirtualNetworkAdapterType.Unknown)
         {
            retVal = guestOsInfo != null ? TryGetNetworkAdapterType(guestOsInfo) : adapterType;
         }
         else
         {
            if (guestOsInfo != null && guestOsInfo.SupportedEthernetCard != null)
            {
               var networkAdapterSupported = false;
               var supportedEthernetCards = new List<string>();
               // The loop breaks on the first match, so supportedEthernetCards holds the full list
               // only on the failure path, which is the only place the list is used. Unrecognized
               // API names are listed as Unknown.
               foreach (string str in guestOsInfo.SupportedEthernetCard)
               {
                  var tmpAdapterType = GetNetworkAdapterTypeByApiType(str);
                  supportedEthernetCards.Add(tmpAdapterType.ToString());
                  if (tmpAdapterType == adapterType)
                  { 
                     networkAdapterSupported = true;
                     break;
                  }
               }
               if (!networkAdapterSupported)
               {
                  throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_TryValidateNetworkAdapterType_NotSupported",
                     ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId,
                     adapterType, guestId, String.Join(", ",supportedEthernetCards));
               }
            }
         }
         return retVal;
      }

      /// <summary>
      /// Prefers RecommendedEthernetCard and falls back to the first supported card. For example,
      /// if the recommended card is empty and the supported cards are VirtualE1000 and
      /// VirtualVmxnet3, the result is e1000. If neither is available, the null or empty name maps
      /// to Unknown.
      /// </summary>
      internal static VirtualNetworkAdapterType TryGetNetworkAdapterType(GuestOsDescriptor guestOsInfo)
      {
         string ethernetCardType = guestOsInfo.RecommendedEthernetCard;
         if (string.IsNullOrEmpty(ethernetCardType) && guestOsInfo.SupportedEthernetCard != null && guestOsInfo.SupportedEthernetCard.Length > 0)
         {
            ethernetCardType = guestOsInfo.SupportedEthernetCard[0];
         }

         return GetNetworkAdapterTypeByApiType(ethernetCardType);
      }

      /// <summary>
      /// Matches the API class names exactly and case-sensitively; null or any other string gives
      /// Unknown.
      /// </summary>
      private static VirtualNetworkAdapterType GetNetworkAdapterTypeByApiType(string ethernetCardType)
      {
         switch (ethernetCardType)
         {
            case "VirtualE1000":
               return VirtualNetworkAdapterType.e1000;
            case "VirtualPCNet32":
               return VirtualNetworkAdapterType.Flexible;
            case "VirtualVmxnet":
               return VirtualNetworkAdapterType.Vmxnet;
            case "VirtualVmxnet2":
               return VirtualNetworkAdapterType.EnhancedVmxnet;
            case "VirtualVmxnet3":
               return VirtualNetworkAdapterType.Vmxnet3;
            default:
               return VirtualNetworkAdapterType.Unknown;
         }
      }

      /// <summary>
      /// Vmxnet3 and Vmxnet2 are tested before Vmxnet because the vSphere API derives both from
      /// VirtualVmxnet. Checking VirtualVmxnet first would report them as plain Vmxnet. A card of
      /// any other type gives Unknown.
      /// </summary>
      internal static VirtualNetworkAdapterType GetNetworkAdapterType(VirtualEthernetCard nic)
      {
         var adapterType = VirtualNetworkAdapterType.Unknown;
         if (nic is VirtualE1000)
         {
            adapterType = VirtualNetworkAdapterType.e1000;
         }
         else if (nic is VirtualPCNet32)
         {
            adapterType = VirtualNetworkAdapterType.Flexible;
         }
         else if (nic is VirtualVmxnet3)
         {
            adapterType = VirtualNetworkAdapterType.Vmxnet3;
         }
         else if (nic is VirtualVmxnet2)
         {
            adapterType = VirtualNetworkAdapterType.EnhancedVmxnet;
         }
         else if (nic is VirtualVmxnet)
         {
            adapterType = VirtualNetworkAdapterType.Vmxnet;
         }
         
         return adapterType;
      }

      /// <summary>
      /// Keeps the disks whose ParentId equals vmId by ordinal string comparison. Each other disk
      /// is reported to ErrorService with its id and the VM id instead of being thrown here. A null
      /// or empty list yields an empty array.
      /// </summary>
      public HardDiskInterop[] VerifyHardDiskOwner(string vmId, IList<HardDiskInterop> diskList)
      {
         var verifiedDiskList = new List<HardDiskInterop>();
         if (diskList != null && diskList.Count > 0)
         {
            foreach (var hardDisk in diskList)
            {
               if (hardDisk.ParentId == vmId)
               {
                  verifiedDiskList.Add(hardDisk);
               }
               else
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Client20_VirtualDeviceServiceImpl_CheckHardDiskOwner",
                     ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, null, hardDisk.Id, vmId));
               }
            }
         }
         return verifiedDiskList.ToArray();
      }

      /// <summary>Returns virtual hard disk</summary>
      /// <param name="parentUidList">VM Uids</param>
      /// <param name="dnFilterList">DNs filter</param>
      /// <param name="idFilterList">IDs filter</param>
      /// <param name="datastore">Datastore objects to search in</param>
      /// <param name="datastorePath">Paths</param>
      /// <param name="datastoreItem">DatastoreItems</param>
      /// <param name="diskTypeFilterList">Disk types filter</param>
      /// <returns>Enumerable of virtual hard disks</returns>
      public IEnumerable<HardDiskInterop> GetVirtualHardDisk(IEnumerable<string> parentUidList, IEnumerable<string> dnFilterList,
         string[] idFilterList, IList<DatastoreInterop> datastore, IList<string> datastorePath, IList<DatastoreItemInterop> datastoreItem,
         IList<DiskType> diskTypeFilterList, string[] nameFilter)
      {
         // The datastores, the datastore items and the parent machines are each searched for disks.
         foreach (var disk in GetVirtualHardDiskFromStorage(parentUidList, dnFilterList, datastore, datastorePath,
            datastoreItem, diskTypeFilterList, nameFilter, idFilterList))
         {
            // Because this is an iterator, the search starts only when the caller enumerates the
            // result, and any exception surfaces at that point rather than at the call.
            yield return disk;
         }
      }


      /// <summary>Add new virtual hard disk to specified virtual machine.</summary>
      /// <param name="vm">Virtual machine</param>
      /// <param name="storage">Storage resource</param>
      /// <param name="sizeKB">Size in KB</param>
      /// <param name="persistence">Persistence policy</param>
      /// <param name="diskType">Disk type</param>
      /// <param name="storageFormat">Storage format</param>
      /// <param name="deviceName">Device name</param>
      /// <param name="scsiController">SCSI controller</param>
      /// <param name="options">Optional advanced options to be passed as extra VI session parameters</param>
      /// <returns>Task</returns>
      public TaskInterop NewVirtualHardDisk(VirtualMachineInterop vm, StorageResourceInterop storage, long sizeKB,
         PersistencePolicy persistence, DiskType diskType, VirtualDiskStorageFormat? storageFormat, string deviceName,
         ScsiControllerInterop scsiController, bool isRequestedAsync, AdvancedOption[] options)
      {
         // Stays null unless the task lookup at the end of the try block succeeds.
         TaskInterop cmdletTask = null;
         try
         {
            _client.ConnectivityService.TryVerifyIsConnected();
            // Advanced options and datastore cluster targets both require the connected server's
            // API version to be at least 5.0.
            if (!CommonUtil.IsEmpty(options) || storage is DatastoreCluster)
            {
               _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);
            }
            TryValidatePersistencePolicySupportForVm(vm.Id, persistence);

            var newHardDiskConfigSpec = new List<VirtualDeviceConfigSpec>();

            int newHardDiskCtlKey;
            int newHardDiskCtlNodeNumber;
            VirtualDeviceConfigSpec addDiskToCtlSpec;
            // With an explicit controller, the disk takes the first free node on it and no
            // controller spec is added. Otherwise GetNewHardDiskControllerKey chooses the
            // controller and may return a spec that adds a new one.
            if (scsiController != null)
            {
               newHardDiskCtlKey = scsiController.Key;
               addDiskToCtlSpec = null;
               var configScsiController = (VirtualSCSIController)((ScsiControllerImpl)scsiController).VimConfig;
               newHardDiskCtlNodeNumber = GetFirstAvailableNodeNumberForController(configScsiController, vm);
            }
            else
            {           
               newHardDiskCtlKey = GetNewHardDiskControllerKey(vm, out newHardDiskCtlNodeNumber, out addDiskToCtlSpec);
            }

            // The controller spec goes into the same DeviceChange array ahead of the disk spec, so
            // both are applied in one reconfigure call.
            if (addDiskToCtlSpec != null)
            {
               newHardDiskConfigSpec.Add(addDiskToCtlSpec);
            }

            // The volume name is derived from storage.Name; with no storage, null is passed and
            // the disk location is left to CreateDiskSpec.
            var newDiskConfigSpec = CreateDiskSpec(null, newHardDiskCtlKey, newHardDiskCtlNodeNumber, sizeKB, persistence, diskType,
               storage != null ? FormattingHelper.GetVolumeName(storage.Name) : null, storageFormat, null, deviceName,
               null, null, null, false, false);
            newHardDiskConfigSpec.Add(newDiskConfigSpec);

            var vmConfig = new VirtualMachineConfigSpec();
            vmConfig.DeviceChange = newHardDiskConfigSpec.ToArray();

            // Create an existing device id list and store it in the CmdletTask info
            List<string> existingDeviceIds = GetExistingDeviceIds<HardDiskInterop>(vm);

            // The ids of the existing hard disks are captured before the reconfigure is issued.
            // They are handed to the task info together with the VM uid and the HardDiskInterop
            // type.
            var taskInfoProvider = new CmdletTaskInfoProvider(a =>
               new VirtualDeviceCreatorTaskInfoImpl(
                  CmdletTaskNameListViCore.NEW_HARD_DISK, isRequestedAsync, existingDeviceIds, typeof(HardDiskInterop), vm.Uid));

            var viVM = InteropHelper.ConvertToMoRef(vm.Id);
            var vmView = new VirtualMachine(_client.ConnectivityService.ViNetClient, viVM);
            // Name is fetched because the Storage DRS path passes vmView.Name into the pod
            // placement config.
            vmView.UpdateViewData(new string[] { "Name", "Config" });

            // Apply Storage DRS recommendation
            ManagedObjectReference task;
            // For a datastore cluster the change goes through a Storage DRS recommendation;
            // otherwise the VM is reconfigured directly.
            if (storage is DatastoreCluster)
            {
               task = GenerateAndApplySdrsRecommendation(vm, options, storage, vmConfig, vmView);
            }
            else
            {
               task = vmView.ReconfigVM_Task(vmConfig);
            }

            // The task's managed object reference is turned into a distinguished name under this
            // connection, so TaskService can look up the task.
            var taskEntityId = DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(task));
            //give the re-config task as param to get task
            cmdletTask = _client.TaskService.GetTaskById(taskEntityId, taskInfoProvider);
         }
         catch (VimException ex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
         }
         catch (Exception ex)
         {
            // Non-Vim exceptions are converted using the reconfigure error resource key. The cast
            // requires the converter to return a VimException.
            CoreServiceFactory.CoreService.ErrorService.ProcessError((VimException)_client.ErrorService.ConvertRawServerException("Client20_VirtualDeviceServiceImpl_NewVirtualHardDisk_ReconfigError", ex));
         }
         return cmdletTask;
      }

      /// <summary>
      /// Generates and applies a SDRS recommendation for a specific storage resource and a virtual machine.
      /// </summary>
      private ManagedObjectReference GenerateAndApplySdrsRecommendation(VirtualMachineInterop vm,
         AdvancedOption[] options, StorageResourceInterop storage, VirtualMachineConfigSpec vmConfig, VirtualMachine vmView)
      {
         // Asks the StorageResourceManager for a "reconfigure" placement of the VM, built from the
         // config spec and a pod selection for the cluster. It then applies the first
         // recommendation and returns that apply task, not a ReconfigVM_Task.
         ManagedObjectReference task;

         // Create pod selection spec
         var podSelectionSpec = new StorageDrsPodSelectionSpec();
         // The pod config is derived from the cluster id, the advanced options, the VM name, the
         // devices in the config spec and the keys of its new disks.
         podSelectionSpec.InitialVmConfig =
            VmServiceImpl.ExtractVmPodConfigForPlacement(InteropHelper.ConvertToMoRef(storage.Id),
                                                         CommonUtil.ConvertToList(options),
                                                         vmView.Name,
                                                         VmServiceImpl.GetDevices(vmConfig),
                                                         VmServiceImpl.GetNewDiskKeys(vmConfig),
                                                         true,
                                                         null);

         // Create storage placement spec
         var placementSpec = new StoragePlacementSpec();
         placementSpec.Type = "reconfigure";
         placementSpec.Vm = InteropHelper.ConvertToMoRef(vm.Id);
         placementSpec.ConfigSpec = vmConfig;
         placementSpec.PodSelectionSpec = podSelectionSpec;

         // Get recommendations from SDRS
         var storageResource = new StorageResourceManager(_client.ConnectivityService.ViNetClient,
                                                      _client.ConnectivityService.ViNetClient.ServiceContent.StorageResourceManager);
         var placementResult = storageResource.RecommendDatastores(placementSpec);
         // An empty recommendation list is passed, together with the whole placement result, to
         // ThrowStorageDrsException.
         if (CommonUtil.IsEmpty(placementResult.Recommendations))
         {
            VmServiceImpl.ThrowStorageDrsException(placementResult);
         }

         // Only the first recommendation's key is applied; any further recommendations are
         // ignored.
         task = storageResource.ApplyStorageDrsRecommendation_Task(new String[] { placementResult.Recommendations[0].Key });
         return task;
      }
   }
}
