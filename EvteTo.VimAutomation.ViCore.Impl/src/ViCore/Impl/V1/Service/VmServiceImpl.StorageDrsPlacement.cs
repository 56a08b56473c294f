/*
 * Creates new virtual machines and places their disks. The public NewVM overload settles which
 * container holds the VM and forwards everything to another NewVM overload.
 * GenerateDeviceConfigSpecs assembles the device list: a SCSI controller, an optional floppy and
 * CD, new and existing disks, then network adapters. The Storage DRS helpers turn advanced options
 * into per-pod placement configs, ask the storage resource manager for datastore recommendations
 * and apply the first one. GetDevices and GetNewDiskKeys read the same config spec with the same
 * filter, so the disk keys used in anti-affinity rules match the pod disk locators.
 * NewVmPostCustomize applies HA/DRS settings after creation and returns a fresh VM object.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using VirtualDiskConfigSpec = EvteTo.Vim.VirtualDiskConfigSpec;
using VmConfigSpec = EvteTo.Vim.VirtualMachineConfigSpec;
using VmFileLayout = EvteTo.Vim.VirtualMachineFileLayout;
using VmFileLayoutEx = EvteTo.Vim.VirtualMachineFileLayoutEx;
using VmFileLayoutExFileInfo = EvteTo.Vim.VirtualMachineFileLayoutExFileInfo;
using VmSummary = EvteTo.Vim.VirtualMachineSummary;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using Folder = EvteTo.Vim.Folder;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
    using VirtualDevice = EvteTo.Vim.VirtualDevice;
    public partial class VmServiceImpl : VmService
    {
        #region VmService

        /// <summary>
        /// Rejects a resource pool and a vApp given together, then decides which container the VM
        /// goes into. With only a host, the host becomes the container and no separate host is
        /// passed on. With a pool or vApp plus a host, the pool or vApp is the container and the
        /// host is passed separately. For example, (host H, no pool, no vApp) forwards container=H
        /// and host=null, while (host H, pool P) forwards container=P and host=H.
        /// </summary>
        public Task NewVM(TemplateInterop template,
                          VMHostInterop host,
                          string name,
                          ResourcePoolInterop resourcePool,
                          VAppInterop vApp,
                          FolderInterop location,
                          StorageResourceInterop datastore,
                          VirtualDiskStorageFormat? diskStorageFormat,
                          OSCustomizationSpecInterop customization,
                          bool allowNested,
                          bool isRequestedAsync,
                          string description,
                          HARestartPriority? haRestartPriority,
                          HAIsolationResponse? haIsolationResponse,
                          DrsAutomationLevel? drsAutomationLevel,
                          AdvancedOption[] options)
        {
            // This check runs before any server call, so a conflicting request fails without side
            // effects.
            if (resourcePool != null && vApp != null)
            {
                throw new InvalidArgument("Client20_VMServiceImpl_RegisterVM_BothRPAndVAppSpecified",
                    ErrorCategory.InvalidArgument,
                    Resources.Strings.Client20_VMServiceImpl_NewVM_BothRPAndVAppSpecified,
                    connectionId: _client.ConnectionId);
            }

            VIContainerInterop container = null;
            if (resourcePool != null)
            {
                container = resourcePool;
            }
            else if (vApp != null)
            {
                container = vApp;
            }

            // If neither a pool nor a vApp is given, the container is taken from the host. A null
            // host then leaves the container null as well.
            VMHostInterop newVmHost;
            if (container != null)
            {
                // we cannot have both vmhost and rp/vapp for the new vm location containers
                newVmHost = host;
            }
            else
            {
                // move the host param if we have only host location container
                container = host;
                // The host has become the container, so passing it again as the target host would
                // give it twice.
                newVmHost = null;
            }

            // The forwarded overload receives the resolved container in place of the separate pool
            // and vApp arguments.
            return NewVM(template,
                newVmHost,
                name,
                container,
                location,
                datastore,
                diskStorageFormat,
                customization,
                allowNested,
                isRequestedAsync,
                description,
                haRestartPriority,
                haIsolationResponse,
                drsAutomationLevel,
                options);
        }
        #endregion


        /// <summary>
        /// Builds the device change list in a fixed order: SCSI controller, floppy, CD, new disks,
        /// existing disks, NIC specs. All disks attach to the controller created here through
        /// diskControllerKey, so the caller must pass a key that no other device in the same spec
        /// uses.
        /// </summary>
        private List<VirtualDeviceConfigSpec> GenerateDeviceConfigSpecs(ConfigTarget configTarget,
                                                                        string datastoreBrowserId,
                                                                        string datastoreVolumeName,
                                                                        GuestOsDescriptor guestOsInfo,
                                                                        int diskControllerKey,
                                                                        bool hasFloppy,
                                                                        bool hasCD,
                                                                        VirtualDevice ideController,
                                                                        long[] diskSizes,
                                                                        VirtualDiskStorageFormat? diskStorageFormat,
                                                                        string[] diskPaths,
                                                                        string[] networks)
        {
            var vmConfigSpecs = new List<VirtualDeviceConfigSpec>();

            // scsi
            VirtualSCSIController scsiController = VirtualDeviceServiceImpl.CreateScsiControllerByGuestOs(guestOsInfo);
            // Bus 0 with the caller's key; every disk spec below references this key as its
            // controllerKey.
            scsiController.BusNumber = 0;
            scsiController.Key = diskControllerKey;
            scsiController.SharedBus = VirtualSCSISharing.noSharing;

            var scsiContSpec = new VirtualDeviceConfigSpec();
            // Each entry is an add operation, because the devices do not exist yet on the new VM.
            scsiContSpec.Operation = (VirtualDeviceConfigSpecOperation?)VirtualDeviceConfigSpecOperation.add;
            scsiContSpec.Device = scsiController;
            vmConfigSpecs.Add(scsiContSpec);

            // floppy
            if (hasFloppy)
            {
                var floppyBacking = new VirtualFloppyRemoteDeviceBackingInfo();
                floppyBacking.DeviceName = "";

                var floppy = new VirtualFloppy();
                floppy.Backing = floppyBacking;
                // A negative key marks a device that is being added; the server assigns the real
                // key.
                floppy.Key = -1;

                var floppySpec = new VirtualDeviceConfigSpec();
                floppySpec.Operation = (VirtualDeviceConfigSpecOperation?)VirtualDeviceConfigSpecOperation.add;
                floppySpec.Device = floppy;
                vmConfigSpecs.Add(floppySpec);
            }

            // cd
            if (hasCD && ideController != null)
            {
                var cdBacking = new VirtualCdromRemoteAtapiBackingInfo();
                cdBacking.DeviceName = "";

                var cdrom = new VirtualCdrom();
                cdrom.Backing = cdBacking;
                cdrom.Key = -1;
                cdrom.ControllerKey = ideController.Key;
                // The CD starts disconnected and is not connected at power-on, but the guest is
                // allowed to connect it later.
                cdrom.Connectable =  new VirtualDeviceConnectInfo() 
                                     { AllowGuestControl = true, 
                                       Connected = false, 
                                       StartConnected = false};

                var cdSpec = new VirtualDeviceConfigSpec();
                cdSpec.Operation = (VirtualDeviceConfigSpecOperation?)VirtualDeviceConfigSpecOperation.add;
                cdSpec.Device = cdrom;
                vmConfigSpecs.Add(cdSpec);
            }

            // disks
            var unitNumber = 0;
            // Disk keys count down from -100 and unit numbers count up from 0 across both disk
            // loops, so existing disks are numbered after the new ones. For example, diskSizes
            // {10, 20} and one diskPath give keys -100, -101, -102 on units 0, 1, 2. These keys
            // never collide with the -1 used for the floppy and CD.
            var diskKey = -100;
            if (diskSizes != null && diskSizes.Length > 0)
            {
                // new disk with specified disk size
                foreach (var diskSize in diskSizes)
                {
                    vmConfigSpecs.Add(VirtualDeviceServiceImpl.CreateDiskSpec(
                        deviceKey: diskKey,
                        controllerKey: diskControllerKey,
                        unitNumber: unitNumber,
                        diskSizeKB: diskSize * 1024,
                        persistence: PersistencePolicy.Persistent,
                        diskType: DiskType.Flat,
                        backingFileName: datastoreVolumeName,
                        diskStorageFormat: diskStorageFormat,
                        writeThrough: false,
                        deviceName: null, lunId: null, diskShares: null,
                        sharesLevel: null,
                        isDiskExisting: false,
                        isUpdate: false));
                    unitNumber++;
                    diskKey--;
                }
            }

            if (diskPaths != null && diskPaths.Length > 0)
            {
                // existing disk
                foreach (var diskPath in diskPaths)
                {
                    // Each path is validated before its spec is added. If validation throws, the
                    // method stops and no partial list is returned.
                    TryValidateVmDiskPath(datastoreBrowserId, diskPath);

                    vmConfigSpecs.Add(VirtualDeviceServiceImpl.CreateDiskSpec(
                        deviceKey: diskKey,
                        controllerKey: diskControllerKey,
                        unitNumber: unitNumber,
                        diskSizeKB: 0,
                        persistence: PersistencePolicy.Persistent,
                        diskType: DiskType.Flat,
                        backingFileName: diskPath,
                        diskStorageFormat: diskStorageFormat,
                        writeThrough: null,
                        deviceName: null, lunId: null, diskShares: null,
                        sharesLevel: null,
                        isDiskExisting: true,
                        isUpdate: false));
                    unitNumber++;
                    diskKey--;
                }
            }

            // network
            // Try to find the essential network adapter type which can work properly on the selected guest OS
            VirtualNetworkAdapterType adapterType = VirtualDeviceServiceImpl.TryGetNetworkAdapterType(guestOsInfo);
            // Adapter type comes from the guest OS descriptor, and the NIC specs are appended
            // after all disks.
            var nicSpecs = _client.VirtualDeviceService.CreateNetworkSpecList(networks, configTarget, adapterType);
            vmConfigSpecs.AddRange(nicSpecs);
            return vmConfigSpecs;
        }

        /// <summary>
        /// Fills in a null location with the VM folder of the nearest datacenter above
        /// inventoryItem, and throws a client-side error if no datacenter exists above it. A
        /// non-null location is left unchanged. The ref parameter lets the caller's variable
        /// receive the folder.
        /// </summary>
        private void AdjustLocation(ref FolderInterop location, InventoryItemImpl inventoryItem)
        {
            if (location == null)
            {
                DatacenterInterop hostDc = inventoryItem.GetNearestParentOfType<DatacenterInterop>(
                    DatacenterImpl.ClassInfo.TypeName);
                if (hostDc != null)
                {
                      location = hostDc.GetVmFolder();
                }
                else
                {
                    throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_NewVm_HostDataCenterNotFound",
                        ErrorCategory.ResourceUnavailable,
                        inventoryItem,
                        null,
                        typeof(ViError),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId);
                }
            }
        }

        private void ValidateStorageDrsParameters(AdvancedOption[] options, StorageResourceInterop storage)
        {
            // Both advanced options and a datastore cluster target need API version 5.0. A plain
            // datastore with no options skips this check entirely.
            if (!CommonUtil.IsEmpty(options) || storage is DatastoreCluster)
            {
                _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);
            }

            if (storage is DatastoreCluster)
            {
                // Storage DRS must be enabled on the cluster, or placement through it cannot be
                // requested.
                AssertStorageDrsEnabled((DatastoreCluster)storage);
            }
        }

        /// <summary>
        /// Builds a "create" placement request for the VM config on the datastore cluster, asks for
        /// datastore recommendations and starts applying the first one. It returns the apply task's
        /// reference, not the finished VM. Every exception inside the try block goes through
        /// ConvertRawServerException, including the one ThrowStorageDrsException raises when there
        /// are no recommendations.
        /// </summary>
        private ManagedObjectReference GenerateAndApplySdrsRecommendation(
            AdvancedOption[] options,
            StorageResourceInterop storage,
            VMHostInterop host,
            string name,
            VmConfigSpec config,
            EvteTo.Vim.VimClient client,
            Folder vmFolder,
            string resourcePoolId)
        {
            ManagedObjectReference results;

            var podView = new StoragePod(_client.ConnectivityService.ViNetClient, storage.Id.ConvertToMoRef());
            // Loads the pod's view data so PodStorageDrsEntry can be read below for the pod's
            // default intra-VM affinity.
            podView.UpdateViewData();

            var podSpec = new StorageDrsPodSelectionSpec()
            {
                StoragePod = storage.Id.ConvertToMoRef()
            };

            // The VM name doubles as the name of any anti-affinity rule built from the options.
            // Added disks and their keys come from the same config spec, so rule disk ids refer to
            // these disks.
            podSpec.InitialVmConfig = ExtractVmPodConfigForPlacement(
                storage.Id.ConvertToMoRef(),
                CommonUtil.ConvertToList(options),
                name,
                GetDevices(config),
                GetNewDiskKeys(config),
                false,
                podView.PodStorageDrsEntry.StorageDrsConfig.PodConfig.DefaultIntraVmAffinity ?? true);

            var placementSpec = new StoragePlacementSpec()
            {
                Type = StoragePlacementSpecPlacementType.create.ToString(),
                ConfigSpec = config,
                Folder = vmFolder == null ? (ManagedObjectReference)null : vmFolder.MoRef,
                Host = host == null ? null : host.Id.ConvertToMoRef(),
                ResourcePool = resourcePoolId.ConvertToMoRef(),
                PodSelectionSpec = podSpec
            };

            var storageResourceManager = new StorageResourceManager(client, _client.ConnectivityService.ViNetClient.ServiceContent.StorageResourceManager);

            try
            {
                StoragePlacementResult placementResult = storageResourceManager.RecommendDatastores(placementSpec);
                // An empty recommendation list turns into a resource fault built from the DRS
                // fault details instead of an index error on the next line.
                if (CommonUtil.IsEmpty(placementResult.Recommendations))
                {
                    ThrowStorageDrsException(placementResult);
                }

                // Only the first recommendation's key is applied, and the rest are ignored.
                results = storageResourceManager.ApplyStorageDrsRecommendation_Task(new[] { placementResult.Recommendations[0].Key });
            }
            catch (Exception exception)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VmServiceImpl_ApplySdrsRecommendation_ViError", exception);
            }

            return results;
        }

        /// <summary>
        /// Collects only disks being added, ignoring controllers, NICs and edit or remove
        /// operations. It returns null rather than an empty array when there are none, which makes
        /// the placement builders skip the disk-based pod config.
        /// </summary>
        internal static VirtualDevice[] GetDevices(VmConfigSpec config)
        {
            var result = new List<VirtualDevice>();
            if (config.DeviceChange != null)
            {
                foreach (var devChange in config.DeviceChange)
                {
                    if (devChange.Operation == VirtualDeviceConfigSpecOperation.add &&
                        devChange.Device is VirtualDisk)
                    {
                        result.Add(devChange.Device);
                    }
                }
            }

            return result.Count > 0 ? result.ToArray() : null;
        }

        /// <summary>
        /// Returns every device in the VM's hardware, not just disks. GetPodDiskLocators later
        /// filters out non-disk devices.
        /// </summary>
        internal static VirtualDevice[] GetDevices(VirtualMachineConfigInfo config)
        {
            return config.Hardware.Device;
        }

        /// <summary>
        /// Always throws. The message is the base text, then the DRS fault reason if present, then
        /// the localized message of the first fault recorded for the first VM. For example, a fault
        /// with reason R and one VM fault M gives "base R M".
        /// </summary>
        internal static void ThrowStorageDrsException(StoragePlacementResult placementResult)
        {
            string message = Resources.Strings.Client20_VmServiceImpl_NewVM_CannotCreateVM;
            if (placementResult.DrsFault != null)
            {
                message = message + " " + placementResult.DrsFault.Reason;
            }
            if (placementResult.DrsFault != null &&
                !CommonUtil.IsEmpty(placementResult.DrsFault.FaultsByVm) &&
                !CommonUtil.IsEmpty(placementResult.DrsFault.FaultsByVm[0].Fault))
            {
                message = message + " " + placementResult.DrsFault.FaultsByVm[0].Fault[0].LocalizedMessage;
            }

            throw new InsufficientResourcesFault("Client20_VmServiceImpl_ProcessSdrsErrors_CannotCreateVM",
                ErrorCategory.ResourceUnavailable,
                message);
        }

        /// <summary>
        /// Uses the same filter and order as the spec-based GetDevices but returns keys, and an
        /// empty array instead of null. For specs built by GenerateDeviceConfigSpecs this yields
        /// {-100, -101, ...}, in which position i holds the key of the i-th disk.
        /// </summary>
        internal static int[] GetNewDiskKeys(VmConfigSpec config)
        {
            var result = new List<int>();
            if (config.DeviceChange != null)
            {
                foreach (var devChange in config.DeviceChange)
                {
                    if (devChange.Operation == VirtualDeviceConfigSpecOperation.add &&
                        devChange.Device is VirtualDisk)
                    {
                        result.Add(devChange.Device.Key);
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Builds at most one pod config. When devices exist, it carries their disk locators with
        /// backing info plus any rules from the options. When intraVmAffinity is given and no disk
        /// anti-affinity rule exists, the affinity is applied to that config, or to a new one if
        /// none was built. It returns null when nothing was built, for example with no devices and
        /// a null intraVmAffinity.
        /// </summary>
        internal static VmPodConfigForPlacement[] ExtractVmPodConfigForPlacement(
               ManagedObjectReference storagePodRef,
               List<AdvancedOption> options,
               string ruleName,
               VirtualDevice[] devices,
               int[] newDiskIds,
               bool appendNewDisksInAffinityRule,
               bool? intraVmAffinity)
        {
            // True when there is no disk anti-affinity rule among the options, despite the name. A
            // disk anti-affinity rule therefore overrides any intra-VM affinity passed in.
            bool containsAffinityRule = CommonUtil.IsEmpty(options) || !options.Exists(option => option is SdrsVMDiskAntiAffinityRule);
            var result = new List<VmPodConfigForPlacement>();

            if (!CommonUtil.IsEmpty(devices))
            {
                var podConfig = new VmPodConfigForPlacement();
                podConfig.StoragePod = storagePodRef;
                podConfig.Disk = GetPodDiskLocators(devices, false);

                if (!CommonUtil.IsEmpty(options))
                {
                    // Each matching option overwrites the previous rule of its kind, so only the
                    // last disk anti-affinity and the last VM anti-affinity rule take effect. The
                    // two kinds are stored in separate fields and can coexist.
                    foreach (var option in options)
                     {
                        if (option is SdrsVMDiskAntiAffinityRule)
                        {
                            VirtualDiskAntiAffinityRuleSpec rule = GetVirtualDiskAntiAffinityRuleSpec(option, ruleName, newDiskIds, appendNewDisksInAffinityRule);
                            podConfig.VmConfig = new StorageDrsVmConfigInfo();
                            podConfig.VmConfig.IntraVmAntiAffinity = rule;
                            podConfig.VmConfig.Behavior = "automated";
                            podConfig.VmConfig.Enabled = true;
                            // Disk anti-affinity requires the disks to be spread out, so affinity
                            // is turned off explicitly.
                            podConfig.VmConfig.IntraVmAffinity = false;
                        }
                        else if (option is SdrsVMAntiAffinityRule)
                        {
                            ClusterAntiAffinityRuleSpec rule = GetClusterAntiAffinityRuleSpec(option, ruleName);
                            podConfig.InterVmRule = new ClusterRuleInfo[] { rule };
                        }
                     }
                }

                result.Add(podConfig);
            }

            if (intraVmAffinity != null)
            {
                // Example: no options, two disks and affinity true give one config with two
                // locators, automated behavior, enabled, and IntraVmAffinity true.
                if (containsAffinityRule)
                {
                    if (CommonUtil.IsEmpty(result))
                    {
                        // need this or the "intrapod" settings will be unset
                        var forcefulPlacement = new VmPodConfigForPlacement();
                        forcefulPlacement.StoragePod = storagePodRef;
                        forcefulPlacement.Disk = GetPodDiskLocators(devices, false);
                        forcefulPlacement.VmConfig = new StorageDrsVmConfigInfo();
                        forcefulPlacement.VmConfig.Behavior = "automated";
                        forcefulPlacement.VmConfig.Enabled = true;
                        forcefulPlacement.VmConfig.IntraVmAffinity = intraVmAffinity.Value;
                        result.Add(forcefulPlacement);
                    }
                    else
                    {
                        // At this point the list holds at most one config, the disk-based one, and
                        // its VmConfig may still be null if no disk anti-affinity option was
                        // present.
                        foreach (VmPodConfigForPlacement podConfig in result)
                        {
                            if (podConfig.VmConfig == null)
                            {
                                podConfig.VmConfig = new StorageDrsVmConfigInfo();
                            }

                            podConfig.VmConfig.Behavior = "automated";
                            podConfig.VmConfig.Enabled = true;
                            podConfig.VmConfig.IntraVmAffinity = intraVmAffinity.Value;
                        }
                    }
                }
            }

            return result.Count > 0 ? result.ToArray() : null;
        }

        /// <summary>
        /// A reduced variant. Locators carry disk keys without backing info, disk identifiers from
        /// the rule are used as raw keys with no mapping to new disks, and no intra-VM affinity
        /// handling takes place.
        /// </summary>
        internal static VmPodConfigForPlacement[] ExtractVmPodConfigForPlacementSimple(
                ManagedObjectReference storagePodRef,
                List<AdvancedOption> options,
                string ruleName,
                VirtualDevice[] devices)
        {
            var result = new List<VmPodConfigForPlacement>();

            if (!CommonUtil.IsEmpty(devices))
            {
                var podConfig = new VmPodConfigForPlacement();
                podConfig.StoragePod = storagePodRef;
                podConfig.Disk = GetPodDiskLocators(devices, true);

                if (!CommonUtil.IsEmpty(options))
                {
                    foreach (var option in options)
                    {
                        if (option is SdrsVMDiskAntiAffinityRule)
                        {
                            VirtualDiskAntiAffinityRuleSpec rule = GetVirtualDiskAntiAffinityRuleSpec(option, ruleName, null, false);
                            podConfig.VmConfig = new StorageDrsVmConfigInfo();
                            podConfig.VmConfig.IntraVmAntiAffinity = rule;
                            podConfig.VmConfig.Behavior = "automated";
                            podConfig.VmConfig.Enabled = true;
                            podConfig.VmConfig.IntraVmAffinity = false;
                        }
                        else if (option is SdrsVMAntiAffinityRule)
                        {
                            ClusterAntiAffinityRuleSpec rule = GetClusterAntiAffinityRuleSpec(option, ruleName);
                            podConfig.InterVmRule = new ClusterRuleInfo[] { rule };
                        }
                    }
                }

                result.Add(podConfig);
            }

            return result.Count > 0 ? result.ToArray() : null;
        }

        /// <summary>
        /// Each identifier is parsed as an int, so non-numeric text throws a FormatException.
        /// Without new disk keys, or in append mode, the parsed number is used directly as a disk
        /// key. Otherwise it is a 1-based position into newDiskIds: with newDiskIds {-100, -101},
        /// "2" maps to -101, while "0" and "3" throw InvalidArgument.
        /// </summary>
        private static VirtualDiskAntiAffinityRuleSpec GetVirtualDiskAntiAffinityRuleSpec(AdvancedOption option, string ruleName, int[] newDiskIds, bool appendNewDisksInAffinityRule)
        {
            var rule = new VirtualDiskAntiAffinityRuleSpec();
            rule.Name = ruleName;
            rule.Enabled = true;
            rule.UserCreated = true;
            rule.DiskId = Array.ConvertAll(((SdrsVMDiskAntiAffinityRule)option).DiskIdentifier, id =>
            {
                if (CommonUtil.IsEmpty(newDiskIds) || appendNewDisksInAffinityRule)
                {
                    return int.Parse(id);
                }

                int index = int.Parse(id) - 1;
                if (index < 0 || index >= newDiskIds.Length)
                {
                    throw new InvalidArgument("Client20_VMServiceImpl_ExtractSdrsVmConfigSpecs_InvalidParameter",
                        ErrorCategory.InvalidArgument,
                        Resources.Strings.Client20_VMServiceImpl_ExtractSdrsVmConfigSpecs_InvalidParameter);
                }

                return newDiskIds[index];
            });

            if (appendNewDisksInAffinityRule)
            {
                // Append mode adds every new disk key after the converted ids. For example,
                // identifiers {"5"} and newDiskIds {-100} give {5, -100}.
                var diskIdList = new List<int>(rule.DiskId);
                diskIdList.AddRange(newDiskIds);
                rule.DiskId = diskIdList.ToArray();
            }

            return rule;
        }

        private static ClusterAntiAffinityRuleSpec GetClusterAntiAffinityRuleSpec(AdvancedOption option, string ruleName)
        {
            // Builds an enabled, user-created VM anti-affinity rule whose members are the option's
            // VMs, each converted to a managed object reference.
            var rule = new ClusterAntiAffinityRuleSpec();
            rule.Name = ruleName;
            rule.Enabled = true;
            rule.UserCreated = true;
            rule.Vm = Array.ConvertAll(((SdrsVMAntiAffinityRule)option).VM, machine => machine.Id.ConvertToMoRef());
            return rule;
        }

        /// <summary>
        /// Makes one locator per VirtualDisk, keyed by the device key. Backing info is included
        /// unless simple locators are requested. Non-disk devices are skipped, and the method
        /// returns null when no disks remain.
        /// </summary>
        private static PodDiskLocator[] GetPodDiskLocators(VirtualDevice[] devices, bool generateSimpleLocators)
        {
            var locators = new List<PodDiskLocator>();
            if (!CommonUtil.IsEmpty(devices))
            {
                foreach (var device in devices)
                {
                    if (device is VirtualDisk)
                    {
                        var locator = new PodDiskLocator();
                        locator.DiskId = device.Key;
                        if (!generateSimpleLocators)
                        {
                            locator.DiskBackingInfo = device.Backing;
                        }
                        locators.Add(locator);
                    }
                }
            }
            return locators.Count > 0 ? locators.ToArray() : null;
        }

        /// <summary>
        /// Apply HA/DRS settings, refresh the cache and create new output object
        /// </summary>
        /// <param name="taskResult">Result of the new vm task</param>
        /// <param name="haRestartPriority">The value for HA restart priority</param>
        /// <param name="haIsolationResponse">The value for HA isolation response</param>
        /// <param name="drsAutomationLevel">The value for DRS automation level</param>
        /// <param name="task">Client side task object</param>
        /// <returns>Object containing information about the new VM</returns>
        private object NewVmPostCustomize(
            object taskResult,
            HARestartPriority? haRestartPriority,
            HAIsolationResponse? haIsolationResponse,
            DrsAutomationLevel? drsAutomationLevel,
            ClientSideTask task)
        {
            // Try to get the newly created VM out of the task result 
            VirtualMachineImpl newVm = GetVmTaskResult(taskResult);
            // Output stays null when the task result is a VimException, so a failed creation
            // yields no VM object.
            object output = null;

            // Check if there was no error during the creation
            if (!(taskResult is VimException))
            {
                try
                {
                    // Configure VM's DAS and DRS
                    ConfigureVmDasAndDrs(newVm.Id, newVm.ParentClusterId, haRestartPriority,
                          haIsolationResponse, drsAutomationLevel, true);
                }
                catch (VimException e)
                {
                    // A failure in the HA/DRS settings does not undo the creation. It is recorded
                    // as a non-terminating error, and the cache refresh and output below still
                    // happen.
                    task.NonTerminatingErrorList.Add(e);
                }

                // Invalidate cache and create object containing information about the newly created VM
                _client.MoCacheService.InvalidateCacheByType(typeof(VirtualMachineInterop));
                // The cache for all VirtualMachineInterop entries is dropped first, then a new
                // object is built from the Uid instead of returning newVm itself.
                output = new VirtualMachineImpl(newVm.Uid);
            }

            return output;
        }
    }
}
