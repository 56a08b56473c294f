namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   #region Using Directives

   using System;
   using System.Collections.Generic;
   using System.Collections.Specialized;
   using System.Diagnostics.CodeAnalysis;
   using System.Linq;
   using System.Management.Automation;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.Scsi;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Impl.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;

   #endregion

   /// <summary>
   /// Contains all storage services exposed by the SDK.
   /// </summary>
   public partial class StorageServiceImpl : StorageService
   {
      /// <summary>
      /// Format the VMHostDiskPartition with a host volume name.
      /// </summary>
      /// <param name="volumeName">the volume name to be formated.</param>
      /// <param name="partition">represent the disk partition.</param>
      /// <returns>VMHostDiskPartition whitch has been formated.</returns>
      public VMHostDiskPartition
         FormatVMHostDiskPartition(string volumeName, VMHostDiskPartitionInterop partition)
      {
         // The partition is set to type vmfs if needed and formatted. The disk's partitions are
         // then reread and the one with the same number is returned. The casts throw
         // InvalidCastException for other implementations.
         string deviceName =
            ((VMHostDiskPartition) partition).VMHostDisk.DeviceName;
         // The VMFS extent takes the bare disk name. For a device name "a/b/c" this gives "c". A
         // name without "/" gives LastIndexOf -1, so the whole string is kept.
         string disknName = deviceName.Substring(deviceName.LastIndexOf("/") + 1);

         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         EvteTo.Vim.HostSystem hostSystem = new EvteTo.Vim.HostSystem(vimClient,
            InteropHelper.ConvertToMoRef(((VMHostDiskPartition)partition).VMHostDisk.VMHost.Id));

         try
         {
            // Only the storage system reference is fetched, because its MoRef is all
            // HostStorageSystem needs.
            hostSystem.UpdateViewData(new string[] { "configManager.storageSystem" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_FormatVMHostDiskPartition_UpdateViewData", ex);
         }
         HostStorageSystem storageSystem =
            new HostStorageSystem(vimClient, hostSystem.ConfigManager.StorageSystem);
         HostDiskPartitionInfo[] diskPartitionInfo = null;
         try
         {
            diskPartitionInfo =
               storageSystem.RetrieveDiskPartitionInfo(new string[] { deviceName });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_FormatVMHostDiskPartition_RetrieveDiskPartitionInfo", ex);
         }

         // Only one device name was asked for, so the single entry is taken. An empty reply would
         // throw here.
         HostDiskPartitionInfo diskPartition = diskPartitionInfo[0];

         var changed = false;

         // Mark the partition specified by the user, so we will format it.  
         foreach (HostDiskPartitionBlockRange block in diskPartition.Layout.Partition)
         {
            int? blockPartition = block.Partition;
            int partitionNumber =
               ((VMHostDiskPartition)partition).PartitionNumber;
            // A null partition number never equals an int, so blocks without a number never match.
            if (blockPartition == partitionNumber && blockPartition.HasValue)
            {
               // Only a type change marks the layout as changed. A partition already typed vmfs is
               // left alone and formatted directly.
               if (block.Type != HostDiskPartitionInfoType.vmfs.ToString())
               {
                  block.Type = HostDiskPartitionInfoType.vmfs.ToString();
                  changed = true;
                  break;
               }
            }
         }

         // The partition table is recomputed from the edited layout and written back only when a
         // type changed. A partition already typed vmfs never causes a table rewrite.
         if (changed)
         {
            HostDiskPartitionInfo diskPartitionInfo2 =
               storageSystem.ComputeDiskPartitionInfo(deviceName,
                  diskPartition.Layout, null);
            storageSystem.UpdateDiskPartitions(deviceName, diskPartitionInfo2.Spec);
         }

         // Format the partition we had just marked for format as VMFS.
         var vmfsSpec = new HostVmfsSpec();
         vmfsSpec.VolumeName = volumeName;

         // 3 means VMFS3
         vmfsSpec.MajorVersion = 3;
         vmfsSpec.Extent = new HostScsiDiskPartition();
         vmfsSpec.Extent.Partition =
            ((VMHostDiskPartition)partition).PartitionNumber;
         // The extent names the disk by its last device path segment and the partition by the
         // caller's number.
         vmfsSpec.Extent.DiskName = disknName;

         try
         {
            storageSystem.FormatVmfs(vmfsSpec);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_FormatVMHostDiskPartition_FormatVmfs", ex);
         }

         // Get the newly formated disk partition from the host and return it. 
         VMHostDiskPartition result = null;
         // Partitions are reloaded after formatting so the result carries the new file system data
         // rather than the caller's object.
         VMHostDiskPartition[] formattedPartitions =
            GetVMHostDiskPartition((VMHostDiskInterop)((VMHostDiskPartition)partition).VMHostDisk);
         foreach (VMHostDiskPartition part in formattedPartitions)
         {
            if (part.PartitionNumber ==
                ((VMHostDiskPartition) partition).PartitionNumber)
            {
               result = part;
               break;
            }
         }

         // Null when the reread disk lists no partition with the requested number.
         return result;
      }

      /// <summary>
      /// Gets the storage service for the indicated host storage system.
      /// </summary>
      /// <param name="hostStorageSystemId">The ID of the host storage system
      /// to get the storage service for.</param>
      /// <param name="hostId">The ID of the host to the storage service for.</param>
      /// <returns>A storage service for the indicated host storage system.</returns>
      private VMHostStorageInfoInterop
         GetVMHostStorage(string hostStorageSystemId, string hostId)
      {
         ManagedObjectReference moRef = InteropHelper.ConvertToMoRef(hostStorageSystemId);
         EvteTo.Vim.VimClient viNetClient = _client.ConnectivityService.ViNetClient;
         var hostStorageSystem = new EvteTo.Vim.HostStorageSystem(viNetClient, moRef);
         try
         {
            // Only the two properties read below are fetched from the server.
            hostStorageSystem.UpdateViewData(
               new string[] { "fileSystemVolumeInfo", "storageDeviceInfo" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetVMHostStorage_VIError", ex);
         }

         // Convert the host volumes and LUNs as well.
         var volumes = new List<EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.HostFileSystemVolumeInfo>();
         // A host with no mounts can report a null MountInfo, and the volume list then stays
         // empty.
         if (hostStorageSystem.FileSystemVolumeInfo.MountInfo != null)
         {
            foreach (HostFileSystemMountInfo hostVolume in
               hostStorageSystem.FileSystemVolumeInfo.MountInfo)
            {
               volumes.Add(new HostFileSystemVolumeInfoImpl(
                  hostVolume.MountInfo.AccessMode, hostVolume.MountInfo.Path,
                  hostVolume.Volume.Capacity, hostVolume.Volume.Name,
                  hostVolume.Volume.Type));
            }
         }

         // ScsiLuns.
         EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun[] luns = InitScsiLunList(hostStorageSystem.StorageDeviceInfo, hostId, hostStorageSystemId);

         // Read before the hint refresh, which can set hostStorageSystem to null.
         bool softwareInternetScsiEnabled = hostStorageSystem.StorageDeviceInfo.SoftwareInternetScsiEnabled;

         // invalidate session caching.
         System.Collections.Generic.List<string> hintList = CustomizationMetadataHelper.GetHintPathForType(typeof(VMHostStorageInfoImpl));
         // Hint properties are loaded onto the same view so VMHostStorageInfoImpl receives it. If
         // loading fails, the error goes to ProcessError instead of being thrown, and a null view
         // is passed on.
         if (hintList != null)
         {
            try
            {
               hostStorageSystem.UpdateViewData(hintList.ToArray());
            }
            catch (Exception ex)
            {
               hostStorageSystem = null;
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException)
                  _client.ErrorService
                         .ConvertRawServerException(
                            "Client20_StorageServiceImpl_GetVMHostStorage_VIError",
                            ex));
            }
         }
         else
         {
            // if we got here, we clean the client invalidation.
            hostStorageSystem = null;
         }

         // The last argument is null whenever the hint branch above dropped the view.
         return new VMHostStorageInfoImpl(
            InteropHelper.ConvertToMoRef(hostStorageSystemId), volumes.ToArray(),
            softwareInternetScsiEnabled, luns, hostId, _client, hostStorageSystem);
      }

      /// <summary>
      /// Gets the storage information of the host. The asked-for rescans and the refresh run on the
      /// host's storage system before it is read.
      /// </summary>
      public VMHostStorageInfoInterop GetHostStorage(VMHostInterop vmHost, bool refresh, bool rescanAllHba, bool rescanVmfs)
      {
         EvteTo.Vim.HostStorageSystem hostStorageSystem = GetHostStorageSystemByHostId(vmHost.Id);
         try
         {
            if (rescanAllHba)
            {
               hostStorageSystem.RescanAllHba();
            }
            if (rescanVmfs)
            {
               hostStorageSystem.RescanVmfs();
            }
            if (refresh)
            {
               hostStorageSystem.RefreshStorageSystem();
            }
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetHostStorage_ViError", ex);
         }

         return GetVMHostStorage(InteropHelper.ConvertToStringId(hostStorageSystem.MoRef), vmHost.Id);
      }

      /// <summary>
      /// Turns software iSCSI on or off on the host and returns its storage information read anew.
      /// </summary>
      public VMHostStorageInfoInterop SetVMHostStorage(VMHostStorageInfoInterop vmHostStorage, bool softwareIScsiEnabled)
      {
         var hostStorageSystem = new EvteTo.Vim.HostStorageSystem(_client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(vmHostStorage.Id));
         try
         {
            hostStorageSystem.UpdateSoftwareInternetScsiEnabled(softwareIScsiEnabled);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetVMHostStorage_ViError", ex);
         }

         return GetVMHostStorage(vmHostStorage.Id, vmHostStorage.VMHostId);
      }

      /// <summary>
      /// Initializes a storage service with the storage information of the host.
      /// </summary>
      /// <param name="hostStorageSystem">The storage service to initialize.</param>
      /// <param name="hostId">The ID of the host owning the storage service.</param>
      /// <returns>The initialized storage service.</returns>
      private VMHostStorageInfoInterop
         InitHostStorage(EvteTo.Vim.HostStorageSystem hostStorageSystem, string hostId)
      {
         // Both properties must already be loaded on the caller's view. Apart from the hint
         // properties, nothing is fetched here.
         if (hostStorageSystem.StorageDeviceInfo == null
             || hostStorageSystem.FileSystemVolumeInfo == null)
         {
            throw ExceptionHelper
               .CreateClientSideException(
                  "Client20_StorageServiceImpl_InitHostStorage_MissingStorageInformation",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound, null,
                  null, typeof (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId);
         }

         // Both infos are captured before the hint block below, which can set hostStorageSystem to
         // null.
         EvteTo.Vim.HostFileSystemVolumeInfo fileSystemVolumeInfo = hostStorageSystem.FileSystemVolumeInfo;
         HostStorageDeviceInfo hostStorageDeviceInfo = hostStorageSystem.StorageDeviceInfo;

         // Convert the host volumes and LUNs as well.
         var volumes = new List<EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.HostFileSystemVolumeInfo>();
         if (fileSystemVolumeInfo.MountInfo != null)
         {
            foreach (HostFileSystemMountInfo hostVolume in fileSystemVolumeInfo.MountInfo)
            {
               volumes.Add(new HostFileSystemVolumeInfoImpl(
                  hostVolume.MountInfo.AccessMode, hostVolume.MountInfo.Path,
                  hostVolume.Volume.Capacity, hostVolume.Volume.Name,
                  hostVolume.Volume.Type));
            }
         }

         // Taken now because hostStorageSystem may be null by the time the result is built, and
         // the LUN list and result still need this reference.
         var hssMoRef = hostStorageSystem.MoRef;

         // invalidate session caching.
         List<string> hintList = CustomizationMetadataHelper.GetHintPathForType(typeof(VMHostStorageInfoImpl));
         if (hintList != null)
         {
            try
            {
               hostStorageSystem.UpdateViewData(hintList.ToArray());
            }
            catch (Exception ex)
            {
               // The view is dropped so the result is built without it, and the error is reported
               // rather than thrown.
               hostStorageSystem = null;
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException)
                  _client.ErrorService
                         .ConvertRawServerException(
                            "Client20_StorageServiceImpl_GetVMHostStorage_VIError",
                            ex));
            }
         }
         else
         {
            // if we got here, we clean the client invalidation.
            hostStorageSystem = null;
         }

         // ScsiLuns.
         EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun[] luns = InitScsiLunList(hostStorageDeviceInfo, hostId, InteropHelper.ConvertToStringId(hssMoRef));

         bool softwareInternetScsiEnabled = hostStorageDeviceInfo.SoftwareInternetScsiEnabled;

         return new VMHostStorageInfoImpl(
            hssMoRef, volumes.ToArray(), softwareInternetScsiEnabled, luns, hostId,
            _client, hostStorageSystem);
      }

      /// <summary>
      /// Initializes a list of SCSI LUNs with the storage device information of the host.
      /// 
      /// This list relates to the SCSI device information.
      /// </summary>
      /// <param name="storageDeviceInfo">The storage device information.</param>
      /// <param name="hostId">The ID of the host owning the storage service.</param>
      /// <param name="hostStorageSystemId">The ID of the host storage system owning
      /// the SCSI LUN.</param>
      /// <returns>The initialized SCSI LUN list.</returns>
      private EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun[] InitScsiLunList(HostStorageDeviceInfo storageDeviceInfo, string hostId, string hostStorageSystemId)
      {
         var luns = new List<EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun>();
         foreach (EvteTo.Vim.ScsiLun vimLun in storageDeviceInfo.ScsiLun)
         {
            int? commandsToSwitch = null;
            int? blocksToSwitch = null;
            // Switching options are best effort. Any failure is swallowed and both values stay
            // null, so one unreadable LUN does not stop the listing.
            try
            {
               _client.StorageService.GetHostPathSwitchingPolicyOptions(InteropHelper.ConvertToMoRef(hostId),
                                                                        vimLun.CanonicalName,
                                                                        out commandsToSwitch,
                                                                        out blocksToSwitch);
            }
            catch (Exception)
            {
            }
            // One ScsiLunImpl is created per LUN the host reports, in the host's order, each
            // tagged with this host and storage system.
            luns.Add(new ScsiLunImpl(vimLun.CanonicalName,
                                     GetScsiLunRuntimeName(vimLun.CanonicalName,
                                                           storageDeviceInfo),
                                     vimLun.Key,
                                     vimLun.LunType,
                                     vimLun.Model,
                                     vimLun.SerialNumber,
                                     vimLun.Vendor,
                                     ((HostDevice) vimLun).DeviceName,
                                     GetScsiLunCapacityMB(vimLun),
                                     GetScsiLunMultipathPolicy(storageDeviceInfo, vimLun),
                                     commandsToSwitch,
                                     blocksToSwitch,
                                     hostStorageSystemId,
                                     hostId,
                                     DistinguishedName.AppendRdn(_client.ConnectionId,
                                                                 "VMHost",
                                                                 hostId),
                                     _client.StorageService.IsScsiLunLocalToHost(vimLun, storageDeviceInfo),
                                     _client,
                                     vimLun
                              ));
         }

         return luns.ToArray();
      }

      /// <summary>
      /// Gets the host storage system for the indicated host.
      /// </summary>
      /// <param name="hostId">The ID of the host to get the host storage system for.</param>
      /// <returns>The host storage system of the host.</returns>
      private EvteTo.Vim.HostStorageSystem GetHostStorageSystemByHostId(string hostId)
      {
         // Only configManager.storageSystem of the host is read, and the returned view has no
         // properties loaded.
         var moRef = (ManagedObjectReference)_client.MoService.GetMoSingleProperty(InteropHelper.ConvertToMoRef(hostId), "configManager.storageSystem");
         return new EvteTo.Vim.HostStorageSystem(_client.ConnectivityService.ViNetClient, moRef);
      }

      /// <summary>
      /// Gets the ID of a host owning the indicated storage system.
      /// </summary>
      /// <param name="storageSystemId">The ID of the storage system to get the host for.</param>
      /// <returns>The ID of the host owning the storage system.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method is inlined to validate the parameter.")]
      public string GetHostIdByStorageSystemId(string storageSystemId)
      {

         // Every host is listed and scanned in order. The first one whose StorageSystemId matches
         // wins.
         List<VMHostInterop> hosts = _client.InventoryService.GetVMHost(null, null, null, true, null, null, null, null, null);

         VMHostInterop foundHost = hosts.Find(delegate(VMHostInterop obj)
                                              {
                                                 bool found = false;
                                                 if (((VMHostImpl) obj).StorageSystemId ==
                                                     storageSystemId)
                                                 {
                                                    found = true;
                                                 }

                                                 return found;

                                              });
         // When no host owns the id, Find returns null and this line throws
         // NullReferenceException.
         return foundHost.Id;
      }

      /// <summary>
      /// Gets the Scsi LUNs for a given host.
      /// </summary>
      /// <param name="host">The host the SCSI LUNs are attached to.</param>
      /// <param name="key">The identifier of the SCSI LUN.</param>
      /// <param name="canonicalName">The canonical name of the SCSI LUN.</param>
      /// <param name="lunType">The type of the SCSI LUN.</param>
      /// <returns>The SCSI LUNs.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method is inlined to validate the parameter.")]
      public ScsiLunInterop[]
         GetScsiLun(VMHostInterop host, string[] key, string[] canonicalName,
                    string[] lunType)
      {
         var hss = GetHostStorageSystemByHostId(host.Id);
         return GetScsiLun(
            host.Id,
            host.Uid,
            hss.MoRef,
            null,
            key,
            canonicalName,
            lunType);
      }

      /// <summary>
      /// Gets the Scsi LUNs for a given HBA.
      /// </summary>
      /// <param name="hba">The HBA the SCSI LUNs are attached to.</param>
      /// <param name="key">The identifier of the SCSI LUN.</param>
      /// <param name="canonicalName">The unique cross host name of the LUN.</param>
      /// <param name="lunType">The type of the SCSI LUN.</param>
      /// <returns>The SCSI LUNs.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method is inlined to validate the parameter.")]
      public ScsiLunInterop[]
         GetScsiLun(HbaInterop hba, string[] key, string[] canonicalName, string[] lunType)
      {
         var hss = GetHostStorageSystemByHostId(hba.VMHostId);
         return GetScsiLun(
            hba.VMHostId,
            DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", hba.VMHostId),
            hss.MoRef,
            hba.Key,
            key,
            canonicalName,
            lunType);
      }

      /// <summary>
      /// Gets the Scsi LUNs for a given datastore.
      /// </summary>
      /// <param name="datastore">The datastore the SCSI LUNs are attached to.</param>
      /// <param name="key">The identifier of the SCSI LUN.</param>
      /// <param name="canonicalName">The canonical name of the SCSI LUN.</param>
      /// <param name="lunType">The type of the SCSI LUN.</param>
      /// <returns>The SCSI LUNs.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Method is inlined to validate the parameter.")]
      public ScsiLunInterop[]
         GetScsiLun(DatastoreInterop datastore, string[] key, string[] canonicalName,
                    string[] lunType)
      {
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         var dstore =
            new EvteTo.Vim.Datastore(vimClient, InteropHelper.ConvertToMoRef(datastore.Id));
         try
         {
            dstore.UpdateViewData(new string[] { "info" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetScsiLunByDatastore_ViError", ex);
         }
         // Only VMFS datastores list the disk extents used below. Any other type is rejected as an
         // invalid argument.
         if (!(dstore.Info is VmfsDatastoreInfo))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_GetScsiLun_InvalidDatastoreType",
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
               ResourceHelper.ResourceService,
               _client.ConnectionId
               );
         }

         var filter = new NameValueCollection();
         // The anchors make the host filter match the datastore id exactly, so "ds-1" does not
         // also match inside "ds-12".
         filter.Add("datastore", "^" + dstore.MoRef.Value + "$");
         // Hosts are searched only under the datastore's datacenter, loading just the storage
         // system reference that each one needs.
         List<EntityViewBase> objects =
            vimClient.FindEntityViews(typeof (EvteTo.Vim.HostSystem),
               InteropHelper.ConvertToMoRef(((EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore)datastore).DatacenterId), filter,
               new string[] {"configManager.storageSystem"});
         var runtimeNames = new List<string>();
         // The extent disk names become the canonical name filter below, so each host returns only
         // the LUNs that back this datastore.
         foreach (HostScsiDiskPartition diskPartition in ((VmfsDatastoreInfo)dstore.Info).Vmfs.Extent)
         {
            runtimeNames.Add(diskPartition.DiskName);
         }

         var listLuns = new List<ScsiLunInterop>();
         // A LUN seen by several hosts appears once per host in the result.
         foreach (EntityViewBase view in objects)
         {
            var hs = (EvteTo.Vim.HostSystem) view;
            var hostId = InteropHelper.ConvertToStringId(hs.MoRef);
            listLuns.AddRange(
               GetScsiLun(hostId,
                  DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", hostId),
                  hs.ConfigManager.StorageSystem,
                  null,
                  key,
                  runtimeNames.ToArray(),
                  lunType));
         }

         return listLuns.ToArray();
      }

      /// <summary>
      /// Sets the multipath policy and/or preferred path
      /// for the indicated SCSI logical unit number (LUN).
      /// </summary>
      /// <param name="scsiLun">Identifies the host path that should be made preferred.</param>
      /// <param name="multipathPolicy">Specifies the multipath policy to be used for
      /// this specific LUN.</param>
      /// <param name="preferredPath">Identifies the host path that should be made preferred.</param>
      /// <param name="commandsToSwitchPath">The number of commands to issue to the
      /// current path before switching to another path instead.</param>
      /// <param name="blocksToSwitchParh">The number of blocks to transfer over the
      /// current path before switching to another path instead.</param>
      /// <returns>The modified SCSI LUN.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method is inlined to validate the parameter.")]
      public ScsiLunInterop SetScsiLun(ScsiLunInterop scsiLun,
                                       ScsiLunMultipathPolicy? multipathPolicy,
                                       string preferredPath, int? commandsToSwitchPath,
                                       int? blocksToSwitchParh)
      {
         // The storage system that owns the LUN, used for the policy write and for the reread.
         var hostStorageSys =
            InteropHelper.ConvertToMoRef(((ScsiLunImpl) scsiLun).HostStorageSystemId);

         // The multipath policy is written only when a path or a policy is given. Switching
         // options below are applied in either case.
         if (preferredPath != null || multipathPolicy.HasValue)
         {
            // Checked before any server change, so a path from another LUN fails without side
            // effects.
            AssertPathIsFromTheSameLun(scsiLun, preferredPath);

            HostMultipathInfoLogicalUnitPolicy logicalUnitPolicy =
               GetLogicalUnitPolicy(hostStorageSys, scsiLun.Key);

            SetPreferredPath(ref logicalUnitPolicy, preferredPath);

            if (multipathPolicy.HasValue)
            {
               logicalUnitPolicy.Policy =
                  ScsiLunMultipathPolicyToApiMultimathPolicy(multipathPolicy.Value);
            }

            // Preferred path and policy reach the server together in one SetMultipathLunPolicy
            // call.
            var hss = new EvteTo.Vim.HostStorageSystem(_client.ConnectivityService.ViNetClient, hostStorageSys);
            try
            {
               hss.SetMultipathLunPolicy(scsiLun.CanonicalName, logicalUnitPolicy);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetScsiLun_ViError", ex);
            }
         }

         SetHostPathSwitchingPolicyOptions(scsiLun.VMHostId, scsiLun.CanonicalName,
                                           commandsToSwitchPath, blocksToSwitchParh);


         // Reread by key so the returned LUN reflects what the server now holds. luns[0] assumes
         // the LUN is still found.
         ScsiLunInterop[] luns = GetScsiLun(scsiLun.VMHostId,
            DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", scsiLun.VMHostId),
                                            hostStorageSys, null,
                                            new[] { scsiLun.Key },
                                            null, null);
         return luns[0];
      }

      private void AssertPathIsFromTheSameLun(ScsiLunInterop scsiLun, string lunPath)
      {
         // A null path is accepted unchecked. Otherwise the name must equal one of the LUN's path
         // names exactly, using case-sensitive string equality.
         if (lunPath != null)
         {
            var found = false;
            foreach( ScsiLunPathInterop lp in GetScsiLunPath(scsiLun, null))
            {
               if (lp.Name == lunPath)
               {
                  found = true;
                  break;
               }
            }
            if (!found)
            {
               throw new InvalidArgument("Client20_StorageServiceImpl_AssertPathIsFromTheSameLun_DifferentLun",
                                          EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                                          VimAutomation.ViCore.Impl.Resources.Strings.Client20_StorageServiceImpl_AssertPathIsFromTheSameLun_DifferentLun,
                                          EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Warning,
                                          null, null, null,
                                          _client.ConnectionId,
                                          "prefer",
                                          null, null, null, null);
            }
         }
      }

      /// <summary>
      /// Gets the paths to the indicated LUN.
      /// </summary>
      /// <param name="scsiLun">LUN to get paths for.</param>
      /// <param name="name">Names of paths to get.</param>
      /// <returns>The paths to the LUN.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method is inlined to validate the parameter.")]
      public ScsiLunPathInterop[] GetScsiLunPath(ScsiLunInterop scsiLun, string[] name)
      {
         var hostStorageSysTmp =
            InteropHelper.ConvertToMoRef(((ScsiLunImpl) scsiLun).HostStorageSystemId);
         HostStorageDeviceInfo hsdi = GetHostStorageDeviceInfo(hostStorageSysTmp);
         // The multipath entry is matched on the LUN key, not the canonical name.
         HostMultipathInfoLogicalUnit multipathLun =
            Array.Find(hsdi.MultipathInfo.Lun, obj => obj.Lun == scsiLun.Key);

         var lunPathList = new List<ScsiLunPathInterop>();
         var patterns = CommonUtil.CreateMatcher(name);
         // A LUN absent from the multipath info, or one with no paths, yields an empty array.
         if (multipathLun != null && multipathLun.Path != null)
         {
            foreach (HostMultipathInfoPath path in multipathLun.Path)
            {
               if (name == null || CommonUtil.MatchAny(patterns, path.Name))
               {
                  ScsiLunPathInterop scsiPath = InitLunPath(multipathLun, path,
                     scsiLun.Id, scsiLun.Uid,
                     ((ScsiLunImpl) scsiLun).HostStorageSystemId,
                     scsiLun.CanonicalName);
                  lunPathList.Add(scsiPath);
               }
            }
         }
         return lunPathList.ToArray();
      }

      /// <summary>
      /// Sets the state of the indicated SCSI LUN path.
      /// </summary>
      /// <param name="lunPath">Path to set.</param>
      /// <param name="active">True to activate the path; otherwise false.</param>
      /// <param name="preferred">True to make the path preferred; otherwise false.</param>
      /// <returns>The modified path.</returns>
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method is inlined to validate the parameter.")]
      public ScsiLunPathInterop SetScsiLunPath(ScsiLunPathInterop lunPath,
                                               bool? active, bool preferred)
      {
         var hostStorageSysTmp =
            InteropHelper.ConvertToMoRef(((ScsiLunPathImpl) lunPath).HostStorageSystemId);

         var hostStorageSys = new EvteTo.Vim.HostStorageSystem(_client.ConnectivityService.ViNetClient, hostStorageSysTmp);
         // Path state is changed first and the policy is read afterwards, so the write below
         // starts from the current server policy.
         SetScsiLunPathState(hostStorageSys, lunPath, active);
         HostMultipathInfoLogicalUnitPolicy logicalUnitPolicy =
            GetLogicalUnitPolicy(hostStorageSysTmp, ((ScsiLunPathImpl) lunPath).ScsiKey);
         // When preferred is false, the policy read above is written back as it was read.
         if (preferred)
         {
            SetPreferredPath(ref logicalUnitPolicy, lunPath.Name);
         }

         try
         {
            hostStorageSys.SetMultipathLunPolicy(((ScsiLunPathImpl) lunPath).ScsiCanonicalName,
                                                logicalUnitPolicy);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetScsiLun_ViError", ex);
         }

         return GetScsiLunPath(lunPath);
      }

      internal string GetScsiCanonicalNameForRawHardDisk(RawHardDiskImpl hardDisk)
      {
         string canonicalName = null;
         VirtualMachineInterop vm = VirtualDeviceServiceImpl.TryGetAssociatedVm(hardDisk);
         var hostStorageDeviceInfo = GetHostStorageDeviceInfo(GetHostStorageSystemByHostId(vm.VMHostId).MoRef);
         foreach (EvteTo.Vim.ScsiLun lun in hostStorageDeviceInfo.ScsiLun)
         {
            // Matching is by LUN UUID, and the result is null when no LUN on the host has it.
            if (lun.Uuid == hardDisk.LunUuid)
            {
               canonicalName = lun.CanonicalName;
               break;
            }
         }

         return canonicalName;
      }
   }
}
