/*
 * Reads and changes the dump (diagnostic) partitions of a host, lists host bus adapters, and
 * manages iSCSI adapter settings and targets through the vSphere API. For diagnostic partitions,
 * the host's diagnostic system reference is read first. The active partition and the available
 * partitions are then queried from it and wrapped as partition objects that carry an active flag.
 * Adapter listing either reads one host's storage system or makes a single property-collector call
 * across hosts, then filters by type and then by device. Each write (activating a partition,
 * changing iSCSI name or CHAP settings, adding a target) is followed by a fresh read, so the
 * caller gets server state rather than its own input.
 */
using System;
using System.Collections.Generic;
using System.Net;

using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.Sdk.Types.V1;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   #region StorageServiceImpl
   /// <summary>
   /// Implementation of the StorageService public interface
   /// </summary>
   public partial class StorageServiceImpl : StorageService
   {
      /// <summary>
      /// Gets VMHostDiagnosticPartition applicable for provided host
      /// </summary>
      /// <param name="host">the host</param>
      /// <param name="all">Determines if all diagnostic partitions should be returned.
      /// If true returns all diagnostic partitions
      /// If false returns only active diagnostic partition (if such exists)</param>
      /// <returns></returns>
      public VMHostDiagnosticPartitionInterop[] GetVmHostDiagnosticPartition(VMHostInterop host, bool all)
      {
         // The code reads the first property of the first returned object. It therefore relies on
         // the host reporting configManager.diagnosticSystem, whose value is the reference every
         // later query goes through.
         ManagedObjectReference hostRef = InteropHelper.ConvertToMoRef(host.Id);
         ObjectContent[] result = _client.MoService.GetMoPropertyList(hostRef, hostRef.Type, new[] { "configManager.diagnosticSystem" });
         ManagedObjectReference diagnosticSystemRef = (ManagedObjectReference)result[0].PropSet[0].Val;
         // The list starts empty, so the result is an empty array when no partition qualifies, for
         // example when all is false and nothing is active.
         var diagnosticPartitionViewList = new List<VMHostDiagnosticPartitionInterop>();

         // Get the active partition
         HostDiagnosticPartition activePartition = GetActivePartition(diagnosticSystemRef);
         if (all)
         {
            // Get all partitions on the host
            HostDiagnosticPartition[] diagnosticPartitions = GetDiagnosticPartition(diagnosticSystemRef);
            // A null result from the available-partition query gives an empty array instead of an
            // exception.
            if (diagnosticPartitions != null)
            {
               foreach (var tmpPartition in diagnosticPartitions)
               {
                  // Each available partition is compared with the same active partition, so only
                  // partitions with the active disk name and number come out flagged active.
                  VMHostDiagnosticPartitionInterop newDiagnosticPartition = GetHostDiagnosticPartition(host.Id, diagnosticSystemRef, tmpPartition, activePartition);
                  diagnosticPartitionViewList.Add(newDiagnosticPartition);
               }
            }
         }
         else if (activePartition != null)
         {
            // When only the active partition is wanted, it is passed as both the partition and the
            // active one. The equality check then always succeeds and the flag is true.
            VMHostDiagnosticPartitionInterop newDiagnosticPartition = GetHostDiagnosticPartition(host.Id, diagnosticSystemRef, activePartition, activePartition);
            diagnosticPartitionViewList.Add(newDiagnosticPartition);
         }

         return diagnosticPartitionViewList.ToArray();
      }

      /// <summary>
      /// Sets host diagnostic partition to active
      /// </summary>
      /// <param name="partition">partition to be activated</param>
      /// <param name="active">determines is the partition will be active</param>
      /// <returns></returns>
      public VMHostDiagnosticPartitionInterop SetVmHostDiagnosticPartition(
         VMHostDiagnosticPartitionInterop partition, bool active)
      {
         // The diagnostic system id comes from the partition object itself, so the argument must
         // be a VMHostDiagnosticPartitionImpl. Any other implementation of the interface fails at
         // this cast.
         EvteTo.Vim.ManagedObjectReference diagnosticSystemRef = InteropHelper.ConvertToMoRef(((VMHostDiagnosticPartitionImpl)partition).HostDiagnosticSystemId);

         // This read of the active partition before the change is used only by the deactivate
         // branch, to check that the given partition is the one currently active.
         HostDiagnosticPartition activePartition = GetActivePartition(diagnosticSystemRef);
         var viClient = _client.ConnectivityService.ViNetClient;
         var diagnosticSystem = new HostDiagnosticSystem(viClient, diagnosticSystemRef);
         try
         {
            // Activating builds a SCSI disk partition spec from the canonical disk name and
            // partition number and selects it, without checking what was active before.
            if (active)
            {
               var newPartition = new HostScsiDiskPartition();
               newPartition.DiskName = partition.CanonicalName;
               newPartition.Partition = ((VMHostDiagnosticPartitionImpl)partition).PartitionNumber;
               diagnosticSystem.SelectActivePartition(newPartition);
            }
            else if (activePartition != null &&
                partition.CanonicalName == activePartition.Id.DiskName &&
                ((VMHostDiagnosticPartitionImpl)partition).PartitionNumber == activePartition.Id.Partition)
            {
               // Deactivation happens only when the given partition is the active one, and it
               // selects no partition. For a partition that is not active, no call is made and the
               // current state is returned.
               diagnosticSystem.SelectActivePartition(null);
            }
         }
         catch (Exception excep)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetVmHostDiagnosticPartition_ViError", excep);
         }
         // Both the active partition and the target partition are read again after the change. The
         // returned object's active flag then reflects the server, not the requested value.
         activePartition = GetActivePartition(diagnosticSystemRef);
         HostDiagnosticPartition changedPartition = GetVmHostDiagnosticPartition(diagnosticSystemRef,
             partition.CanonicalName, ((VMHostDiagnosticPartitionImpl)partition).PartitionNumber);
         VMHostDiagnosticPartitionInterop changedPartitionView = GetHostDiagnosticPartition(
             partition.VMHostId, diagnosticSystemRef, changedPartition, activePartition);
         return changedPartitionView;
      }

      /// <summary>
      /// Gets all host diagnostic partitions
      /// </summary>
      /// <param name="diagnosticSystemRef"> the managed object reference to the host diagnostic system </param>
      /// <returns>HostDiagnosticPartition array</returns>
      private HostDiagnosticPartition[] GetDiagnosticPartition(ManagedObjectReference diagnosticSystemRef)
      {
         HostDiagnosticPartition[] diagnosticPartition;
         //Get ViNetClient here as it makes direct API calls
         var viClient = _client.ConnectivityService.ViNetClient;
         var diagnosticSystem = new HostDiagnosticSystem(viClient, diagnosticSystemRef);
         try
         {
            // The query is a direct call on a diagnostic system view built over the reference. Any
            // server failure is rethrown through the error service with this method's resource
            // key.
            diagnosticPartition = diagnosticSystem.QueryAvailablePartition();
         }
         catch (Exception excep)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetDiagnosticPartition_ViError", excep);
         }
         return diagnosticPartition;
      }

      /// <summary>
      /// Gets specific host diagnostic partition
      /// </summary>
      /// <param name="diagnosticSystemRef"> the managed object reference to the host diagnostic system </param>
      /// <param name="diskName">the disk name</param>
      /// <param name="partitionNumber">parition number</param>
      /// <returns>HostDiagnosticPartition</returns>
      private HostDiagnosticPartition GetVmHostDiagnosticPartition(
         ManagedObjectReference diagnosticSystemRef, string diskName, int partitionNumber)
      {
         // A linear search returns the first partition matching both disk name and partition
         // number, or null when none matches.
         HostDiagnosticPartition changedPartition = null;
         HostDiagnosticPartition[] diagnosticPartitions = GetDiagnosticPartition(diagnosticSystemRef);
         foreach (var partition in diagnosticPartitions)
         {
            if (partition.Id.DiskName == diskName && partition.Id.Partition == partitionNumber)
            {
               changedPartition = partition;
               break;
            }
         }

         return changedPartition;
      }

      /// <summary>
      /// Gets HostDiagnosticPartition representing the host active partition
      /// </summary>
      /// <param name="diagnosticSystemRef">EvteTo.Vim.ManagedObjectReference representing the host diagnostic system</param>
      /// <returns>
      /// HostDiagnosticPartition representing the active partition or null,
      /// if no active partition is set.
      /// </returns>
      private HostDiagnosticPartition GetActivePartition(ManagedObjectReference diagnosticSystemRef)
      {
         HostDiagnosticPartition activePartition = null;
         // Only the activePartition property is requested, to keep the round trip small.
         ObjectContent[] result = _client.MoService.GetMoPropertyList(diagnosticSystemRef, diagnosticSystemRef.Type, new[] { "activePartition" });

         // An unset property comes back without a PropSet entry. Anything other than exactly one
         // entry is treated as no active partition, and null is returned.
         if (result[0].PropSet != null && result[0].PropSet.Length == 1)
         {
            activePartition = (HostDiagnosticPartition)result[0].PropSet[0].Val;
         }

         return activePartition;
      }

      /// <summary>
      /// Partitions are equal when disk name and partition number match. Diagnostic type, storage
      /// type and slots are ignored, so the same disk and partition number with different slot
      /// counts still compare equal.
      /// </summary>
      private static bool IsHostDiagnosticPartitionEqual(HostDiagnosticPartition first, HostDiagnosticPartition second)
      {
         {
            return first.Id.DiskName == second.Id.DiskName && first.Id.Partition == second.Id.Partition;
         }
      }

      private VMHostDiagnosticPartitionInterop GetHostDiagnosticPartition(
         string hostId, ManagedObjectReference diagnosticSystemRef, HostDiagnosticPartition partition, HostDiagnosticPartition activePartition)
      {
         // The active flag is false whenever no partition is active. The diagnostic system
         // reference is stored as a string id, which SetVmHostDiagnosticPartition converts back
         // into a reference later.
         return new VMHostDiagnosticPartitionImpl(partition.Id.DiskName, _client,
                                                  partition.DiagnosticType, hostId,
                                                  partition.Slots, partition.StorageType,
                                                  activePartition != null ? IsHostDiagnosticPartitionEqual(partition, activePartition) : false,
                                                  InteropHelper.ConvertToStringId(diagnosticSystemRef),
                                                  partition.Id.Partition, partition);
      }

      /// <summary>
      /// Gets the VMHost HBAs
      /// </summary>
      /// <param name="host">VMhost object</param>
      /// <param name="device">Filter by device</param>
      /// <param name="type">Filters by HostBusAdapterType</param>
      /// <returns>HbaInterop array</returns>
      public HbaInterop[] GetVMHostHba(VMHostInterop host, string[] device, HbaType[] type)
      {
         // The connection is checked before any host data is touched.
         _client.ConnectivityService.TryVerifyIsConnected();
         var hbaList = new List<HbaInterop>();

         // A host without a storage system id is rejected with a client-side InvalidArgument error
         // naming the host, before any server call.
         if (string.IsNullOrEmpty(((VMHostImpl)host).StorageSystemId))
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Client20_StorageServiceImpl_GetVMHostHba_InvalidHost", ErrorCategory.InvalidArgument,
               host, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId, host.Name);
         }

         try
         {
            // Only the storageDeviceInfo property is loaded into the view, and its adapter list is
            // turned into HbaImpl objects tagged with the host and storage system ids.
            HostStorageSystem hss = GetHostStorageSystem(((VMHostImpl)host).StorageSystemId);
            hss.UpdateViewData(new[] { "storageDeviceInfo" });
            foreach (var hostHba in hss.StorageDeviceInfo.HostBusAdapter)
            {
               HbaImpl v1Hba = InitHba(host.Id, ((VMHostImpl)host).StorageSystemId, hostHba);
               hbaList.Add(v1Hba);
            }
         }
         catch (Exception vimException)
         {
            // Failures from loading the view or building any adapter object are all converted
            // here, so none of a partially built list is returned.
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageSerivceImpl_GetVMHostHba_VIError", vimException);
         }

         // The type filter runs before the device filter. A null or empty array skips that filter,
         // so passing both as null returns every adapter of the host.
         if (type != null && type.Length > 0)
         {
            hbaList = FilterHbaByType(hbaList, type);
         }

         if (device != null && device.Length > 0)
         {
            // Device names are matched against each adapter's Device property by the shared stream
            // filter.
            hbaList = new List<HbaInterop>(CommonUtil.FilterStream(hbaList, "Device", device));
         }

         return hbaList.ToArray();
      }

      /// <summary>
      /// Gets HbaInterop for all hosts
      /// </summary>
      /// <param name="device">Filter by device</param>
      /// <param name="type">Filters by HostBusAdapterType</param>
      /// <returns>HbaInterop array</returns>
      public HbaInterop[] GetVMHostHba(string[] device, HbaType[] type)
      {
         EvteTo.Vim.VimClient viClient = _client.ConnectivityService.ViNetClient;
         // One RetrieveProperties call through the root property collector covers every object
         // reached by the filter spec, instead of one request per host.
         var propCollector = new PropertyCollector(viClient, viClient.ServiceContent.PropertyCollector);
         // Create the property filter spec
         PropertyFilterSpec[] propertyFilterSpec = { QueryServiceImpl.SetupIScsiHbaFilterSpec(viClient) };
         ObjectContent[] ocAry;
         try
         {
            ocAry = propCollector.RetrieveProperties(propertyFilterSpec);
         }
         catch (Exception excep)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetIScsiHbaTarget_VIError", excep);
         }

         var hbaIdVmHostIdMap = new Dictionary<string, string>();
         var hostStorageSystemHbaMap = new Dictionary<string, List<HostHostBusAdapter>>();
         // The retrieved contents are split into two maps keyed by storage system id: one gives
         // the owning host id, and the other gives the adapters of that storage system. The loop
         // below joins them for each adapter.
         GetHbaTargetMappings(ocAry, ref hbaIdVmHostIdMap, ref hostStorageSystemHbaMap);
         var iscsiHbaList = new List<HbaInterop>();
         foreach (var hssId in hostStorageSystemHbaMap.Keys)
         {
            foreach (var hba in hostStorageSystemHbaMap[hssId])
            {
               iscsiHbaList.Add(InitHba(hbaIdVmHostIdMap[hssId], hssId, hba));
            }
         }

         // Filtering happens in the same order as the single-host overload: type first, then
         // device, with null or empty arrays meaning no filter.
         if (type != null && type.Length > 0)
         {
            iscsiHbaList = FilterHbaByType(iscsiHbaList, type);
         }
         if (device != null && device.Length > 0)
         {
            iscsiHbaList = new List<HbaInterop>(CommonUtil.FilterStream(iscsiHbaList, "Device", device));
         }

         return iscsiHbaList.ToArray();
      }

      /// <summary>
      /// Returns iscsi hba of vmhost
      /// </summary>
      /// <param name="name">name of iscsi hba</param>
      /// <returns>VMHostIScsiHba</returns>
      public IScsiHbaInterop[] GetVMHostIScsiHba(string[] name)
      {
         // The names are passed as the device filter of the all-hosts overload with no type
         // filter, so they match adapter device names. A null array yields every iSCSI adapter on
         // every host.
         HbaInterop[] hba = GetVMHostHba(name, null);
         var iScsiHbaList = new List<HbaInterop>(hba);
         var iScsiHba = new List<IScsiHbaInterop>();
         foreach (var temp in iScsiHbaList)
         {
            // Adapters of other kinds share the list, so only those that implement the iSCSI
            // interface are kept.
            if (temp is IScsiHbaInterop)
            {
               iScsiHba.Add((IScsiHbaInterop)temp);
            }
         }
         return iScsiHba.ToArray();
      }

      public IScsiHbaInterop SetVMHostIScsiHba(IScsiHbaInterop iScsiHba, string iScsiName,
                                                          ChapType? chapType, string chapName, bool isChapNameDefault,
                                                          string chapPassword, bool? mutualChapEnabled,
                                                          string mutualChapName, bool isMutualChapNameDefault,
                                                          string mutualChapPassword)
      {
         // The storage system id is taken from the adapter object, so the argument must be an
         // HbaImpl.
         HostStorageSystem viObject = GetHostStorageSystem(((HbaImpl)iScsiHba).HostStorageSystemId);

         // The iSCSI name is changed only when a non-empty name is given. Null or an empty string
         // leaves it unchanged.
         if (!string.IsNullOrEmpty(iScsiName))
         {
            try
            {
               viObject.UpdateInternetScsiName(iScsiHba.Device, iScsiName);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetVMHostIScsiHba_UpdateIScsiName_VIError", ex);
            }
         }

         // Authentication is updated only when at least one CHAP argument is supplied. The two
         // isDefault flags alone do not trigger an update.
         if (chapType.HasValue || chapName != null || chapPassword != null || (mutualChapEnabled.HasValue) || mutualChapName != null || mutualChapPassword != null)
         {
            // All iSCSI adapters are read again to find this one by device and host id. Its
            // current server-side authentication properties, which include any name change just
            // made, then serve as the base that the new CHAP values are merged into.
            IScsiHbaInterop[] vmHostIScsiHba = GetVMHostIScsiHba(null);
            IScsiHbaInterop parentHba = Array.Find(vmHostIScsiHba, obj => obj.Device == iScsiHba.Device && obj.VMHostId == iScsiHba.VMHostId);
            HostInternetScsiHbaAuthenticationProperties properties = InitIScsiHbaAuthenticationProperties(null, chapType, chapName, isChapNameDefault, chapPassword, null,
                mutualChapEnabled, mutualChapName, isMutualChapNameDefault, mutualChapPassword, ((IScsiHbaImpl)parentHba).ApiAuthenticationProperties);
            try
            {
               // No target set is passed, so the properties are applied to the adapter itself
               // rather than to particular targets.
               viObject.UpdateInternetScsiAuthenticationProperties(iScsiHba.Device, properties, null);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetVMHostIScsiHba_UpdateAuthenticationProperties_VIError", ex);
            }
         }

         // The adapter is read again by host id, storage system id and key, so the returned object
         // reflects both updates.
         return (IScsiHbaInterop)GetHba(iScsiHba.VMHostId, InteropHelper.ConvertToStringId(viObject.MoRef), iScsiHba.Key);
      }

      /// <summary>
      /// Returns an array of IScsiHbaTarget based on the filtering parameter.
      /// </summary>
      /// <param name="iScsiHba">IScsiHba object object for which to fetch IScsiHbaTarget object</param>
      /// <param name="targetTypeList">target type filter (0 - static, 1 - Send)</param>
      /// <param name="ipEndPointList">Targets to filter by (in the format Address:port)</param>
      /// <returns>IScsiHbaTargetInterop array</returns>
      public IScsiHbaTargetInterop[] GetIScsiHbaTarget(IScsiHbaInterop iScsiHba, IScsiHbaTargetType[] targetTypeList, string[] ipEndPointList)
      {
         // This delegates to the per-adapter overload with the adapter's host id, storage system
         // id and key.
         return GetIScsiHbaTarget(iScsiHba.VMHostId, ((IScsiHbaImpl)iScsiHba).HostStorageSystemId, iScsiHba.Key, targetTypeList, ipEndPointList);
      }

      /// <summary>
      /// Returns an array of IScsiHbaTarget based on the filtering parameter.
      /// </summary>
      /// <param name="targetTypeList">target type filter (0 - static, 1 - Send)</param>
      /// <param name="ipEndPointList">Targets to filter by (in the format Address:port)</param>
      /// <returns>IScsiHbaTargetInterop array</returns>
      public IScsiHbaTargetInterop[] GetIScsiHbaTarget(IScsiHbaTargetType[] targetTypeList, String[] ipEndPointList)
      {
         // Get ViNetClient here to make direct API calls
         var viClient = _client.ConnectivityService.ViNetClient;
         // One property-collector call gathers the iSCSI adapters, and targets are then listed per
         // adapter, with the type filter applied inside each per-adapter call.
         var propCollector = new PropertyCollector(viClient, viClient.ServiceContent.PropertyCollector);
         // Create the property filter spec
         PropertyFilterSpec[] propertyFilterSpec = { QueryServiceImpl.SetupIScsiHbaFilterSpec(viClient) };
         ObjectContent[] ocAry;
         try
         {
            ocAry = propCollector.RetrieveProperties(propertyFilterSpec);
         }
         catch (Exception excep)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetIScsiHbaTarget_VIError", excep);
         }

         var hbaIdVmHostIdMap = new Dictionary<string, string>();
         var hostStorageSystemHbaMap = new Dictionary<string, List<HostInternetScsiHba>>();
         // Create a Dictionary to map the hbaId to the Host and a mapping of
         // Host to HostInternetScsiHbas
         GetIScsiHbaTargetMappings(ocAry, ref hbaIdVmHostIdMap, ref hostStorageSystemHbaMap);

         var iscsiHbaTargetList = new List<IScsiHbaTargetInterop>();
         foreach (var hssId in hostStorageSystemHbaMap.Keys)
         {
            foreach (var hba in hostStorageSystemHbaMap[hssId])
            {
               // Get the iScsiHbaTargets for the current HBA - hba
               iscsiHbaTargetList.AddRange(GetIScsiHbaTarget(hbaIdVmHostIdMap[hssId], hssId, hba, targetTypeList));
            }
         }

         if (ipEndPointList != null && ipEndPointList.Length > 0)
         {
            iscsiHbaTargetList = new List<IScsiHbaTargetInterop>(
                CommonUtil.FilterStream(
                    iscsiHbaTargetList,
                    new CommonUtil.ItemFilterField<IScsiHbaTargetInterop>(
                        item => (string.Format("{0}:{1}", item.Address, item.Port)),
                        "<Address:Port>",
                        ipEndPointList)));
         }

         return iscsiHbaTargetList.ToArray();
      }

      /// <summary>
      /// Removes the IScsiHbaTarget
      /// </summary>
      /// <param name="target">IScsiHbaTargetInterop to remove</param>
      public void RemoveIScsiHbaTarget(IScsiHbaTargetInterop target)
      {
         // The storage system id comes from the target, so no adapter lookup is needed.
         HostStorageSystem hostStorageSystem = GetHostStorageSystem(target.HostStorageSystemId);

         try
         {
            // Only Send and Static targets are handled. Any other type value falls through and
            // nothing is removed.
            switch (target.Type)
            {
               case IScsiHbaTargetType.Send:
                  try
                  {
                     // The target is cast to its send implementation to get the raw send target
                     // object that the API call expects.
                     hostStorageSystem.RemoveInternetScsiSendTargets(((IScsiHbaTargetImpl)target).IScsiHbaDevice,
                                                                  new[] { ((IScsiHbaSendTargetImpl)target).SendTarget });
                  }
                  catch (WebException ex)
                  {
                     // A timeout is not treated as failure. The server task for the removal is
                     // found by its description id and waited on until it ends. Other web errors
                     // are rethrown and converted by the outer catch.
                     if (ex.Status == WebExceptionStatus.Timeout)
                     {
                        TaskInterop task = _client.TaskService.GetTaskByDescriptionId(null, "host.StorageSystem.removeInternetScsiSendTargets");
                        using (ErrorCallbackScope.CreateTerminatingScope())
                        {
                           _client.TaskService.WaitForTask(task, EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
                        }
                     }
                     else
                     {
                        throw;
                     }
                  }

                  break;
               case IScsiHbaTargetType.Static:
                  try
                  {
                     // The static case mirrors the send case, using the raw static target and the
                     // static-target removal call.
                     hostStorageSystem.RemoveInternetScsiStaticTargets(((IScsiHbaTargetImpl)target).IScsiHbaDevice,
                                                                  new[] { ((IScsiHbaStaticTargetImpl)target).StaticTarget });
                  }
                  catch (WebException ex)
                  {
                     if (ex.Status == WebExceptionStatus.Timeout)
                     {
                        // As with send targets, a timeout leads to waiting on the server task for
                        // this removal instead of failing.
                        TaskInterop task = _client.TaskService.GetTaskByDescriptionId(null, "host.StorageSystem.removeInternetScsiStaticTargets");
                        using (ErrorCallbackScope.CreateTerminatingScope())
                        {
                           _client.TaskService.WaitForTask(task, EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.ErrorReportingProgressCallback);
                        }
                     }
                     else
                     {
                        throw;
                     }
                  }

                  break;
            }
         }
         catch (Exception removeIScsiHbaTargetException)
         {
            // Every failure, including web errors rethrown from the inner handlers, is converted
            // once here with a single resource key.
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_RemoveIScsiHbaTarget_VIError", removeIScsiHbaTargetException);
         }
      }

      /// <summary>
      /// Adds new IScsiHbaTarget
      /// There are two types:
      /// Static - must specify target address, port and iScsi Name
      /// Send - must specify target address and port
      /// In both cases authentication properties must be specified for correct authetication
      /// </summary>
      /// <param name="iScsiHba">object of type IScsiHbaInterop used as a parent object for the new iscsi target</param>
      /// <param name="address">target address</param>
      /// <param name="port">target port</param>
      /// <param name="type">target type</param>
      /// <param name="iScsiName">iqn name of the target, valid for Static</param>
      /// <param name="chapType">chap type</param>
      /// <param name="chapName">chap name</param>
      /// <param name="chapPassword">chap password</param>
      /// <param name="mutualChapEnabled">mutual chap enabled</param>
      /// <param name="mutualChapName">mutual chap name</param>
      /// <param name="mutualChapPassword">mutual chap password</param>
      /// <param name="inheritChap">true if chap parameters should be inherited</param>
      /// <param name="inheritMutualChap">true if mutual chap parameters should be inherited</param>
      /// <returns></returns>
      public IScsiHbaTargetInterop NewIScsiHbaTarget(IScsiHbaInterop iScsiHba, string address, int port, IScsiHbaTargetType type,
                                                     string iScsiName, ChapType? chapType, string chapName, string chapPassword,
                                                     bool? mutualChapEnabled, string mutualChapName, string mutualChapPassword,
                                                     bool? inheritChap, bool? inheritMutualChap)
      {
         // The storage system id comes from the adapter object, so the argument must be an
         // HbaImpl.
         HostStorageSystem hostStorageSystem = GetHostStorageSystem(((HbaImpl)iScsiHba).HostStorageSystemId);
         //validates address and port combination
         TryValidateUniqueIScisTargetAddress(address, port, type, iScsiHba);
         try
         {
            switch (type)
            {
               case IScsiHbaTargetType.Send:
                  {
                     // The send target is built from address, port and the CHAP settings,
                     // including the inherit flags.
                     var sendTarget = InitSendTarget(address, port, chapType, chapName, chapPassword, mutualChapEnabled,
                                                            mutualChapName, mutualChapPassword, inheritChap, inheritMutualChap);
                     // A flag counts only when it is non-null and true. When both inherit flags
                     // are true, the authentication properties are removed so that none are sent
                     // with the target.
                     if (inheritChap != null && inheritChap == true && inheritMutualChap != null && inheritMutualChap == true)
                     {
                        sendTarget.AuthenticationProperties = null;
                     }
                     hostStorageSystem.AddInternetScsiSendTargets(iScsiHba.Device, new HostInternetScsiHbaSendTarget[] { sendTarget });
                  }
                  break;
               case IScsiHbaTargetType.Static:
                  {
                     // A static target also carries the iSCSI name and is otherwise built like a
                     // send target.
                     var staticTarget = InitStaticTarget(address, port, iScsiName, chapType, chapName, chapPassword, mutualChapEnabled,
                                                                mutualChapName, mutualChapPassword, inheritChap, inheritMutualChap);
                     if (inheritChap != null && inheritChap == true && inheritMutualChap != null && inheritMutualChap == true)
                     {
                        staticTarget.AuthenticationProperties = null;
                     }
                     // The target is added as a one-element array to the adapter identified by its
                     // device name.
                     hostStorageSystem.AddInternetScsiStaticTargets(iScsiHba.Device, new HostInternetScsiHbaStaticTarget[] { staticTarget });
                  }
                  break;
            }
         }

         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_NewIScsiHbaTarget_VIError", exception);
         }

         // The adapter's targets of the same type are read again. They are then passed with the
         // address and port to another overload, which yields the returned target.
         return GetIScsiHbaTarget(
             GetIScsiHbaTarget(iScsiHba, new[] { type }, null), address, port);
      }
   }
   #endregion
}
