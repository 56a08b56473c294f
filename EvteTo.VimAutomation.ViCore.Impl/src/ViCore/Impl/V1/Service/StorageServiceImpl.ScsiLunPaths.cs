/*
 * Builds SCSI LUN and LUN path objects for a host's storage system and reads or changes their
 * multipath settings. Device data comes from the host storage system's storageDeviceInfo property
 * through GetHostStorageDeviceInfo. GetScsiLun walks that data's LUN list and gives each LUN a
 * runtime name, capacity, multipath policy and round-robin switching limits, then narrows the
 * result by HBA and by key, canonical name or LUN type. Switching limits are read and written
 * through one of three host interfaces, chosen by the connection's API version. The path helpers
 * enable or disable a path, refuse to disable a path when no other Active or Standby path is
 * found, and rebuild a path object from fresh server data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.Vim;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using ScsiLun = EvteTo.Vim.ScsiLun;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using EsxCli = EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli;
   public partial class StorageServiceImpl : StorageService
   {
      #region Implementation

      /// <summary>
      /// Applies the optional filters in turn. A null list adds no FilterStream step, so passing
      /// all three as null returns every input LUN in a new list.
      /// </summary>
      private static List<ScsiLunInterop> FilterScsiLunList(
            IEnumerable<ScsiLunInterop> scsiLunList,
            IList<string> key,
            IList<string> canonicalName,
            IList<string> lunType)
      {
         IEnumerable<ScsiLunInterop> filteredStream = scsiLunList;

         if (canonicalName != null)
         {
            filteredStream = filteredStream.FilterStream("CanonicalName", canonicalName);
         }

         if (key != null)
         {
            filteredStream = filteredStream.FilterStream("Key", key);
         }

         if (lunType != null)
         {
            filteredStream = filteredStream.FilterStream("LunType", lunType);
         }

         // Materializes the chained filter steps into a new list, which GetScsiLun then turns into
         // an array.
         return new List<ScsiLunInterop>(filteredStream);
      }

      // Gets the configuration properties of that define the upper I/O limits for multi-path round robin policy switching.
      internal void GetHostPathSwitchingPolicyOptions(ManagedObjectReference hostRef, string scsiLunCanonicalName, out int? commandsToSwitchPath, out int? blocksToSwitchPath)
      {
         // VC.VMHost moRef
         var vmhost = new VMHostImpl(_client.ConnectionId.AppendRdn(
             "VMHost", 
             hostRef.ConvertToStringId()));

         // Both esxcli branches pass the device canonical name as their only argument.
         var arguments = new Dictionary<string, object>();
         arguments["device"] = scsiLunCanonicalName;
         // The 5.0 check is tested before the 4.0 one, so a connection that passes it uses the
         // newer deviceconfig handler. This order matters if a newer API also counts as supporting
         // 4.0.
         if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
         {
            // esxcli.storage.nmp.psp.roundrobin.deviceconfig.get(device) := (<numeric> Device, <numeric> BytesLimit, <numeric> IOOperationLimit, <numeric> LimitType, <boolean> UseANO)
            var typeManager = (DynamicTypeManagerServiceImpl)ViCoreServiceFactory.ViCoreService.GetClientService((VIAutomation)_client, typeof(DynamicTypeManagerService));
            EsxCli esxcli = typeManager.GetEsxCli(vmhost);
            // The handler object is created from its type name and called by operation name with
            // the argument dictionary. Its result is cast to a string-keyed dictionary of string
            // values.
            var deviceconfig = esxcli.TypeManager.CreateDynamicManagedObject("ha-cli-handler-storage-nmp-psp-roundrobin-deviceconfig");
            var result = (Dictionary<string, object>)deviceconfig.InvokeOperation("get", arguments);
            // Limits come back as strings and are parsed here. An absent key leaves the limit null
            // rather than zero.
            commandsToSwitchPath = result.ContainsKey("IOOperationLimit") ? int.Parse((string)result["IOOperationLimit"]) : (int?)null;
            // The byte limit is exposed in kilobytes by integer division: a ByteLimit of
            // "10485760" becomes 10240, and "1500" becomes 1. SetHostPathSwitchingPolicyOptions
            // multiplies the value back by 1024.
            blocksToSwitchPath = result.ContainsKey("ByteLimit") ? int.Parse((string)result["ByteLimit"]) / 1024 : (int?)null;
         }
         // For ESXi 4.0 and 4.1
         else if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            // esxcli.nmp.roundrobin.getconfig(device) := (<numeric> Device, <numeric> ByteLimit, <numeric> IOOperationLimit, <numeric> LimitType, <boolean> UseANO)
            var typeManager = (DynamicTypeManagerServiceImpl)ViCoreServiceFactory.ViCoreService.GetClientService((VIAutomation)_client, typeof(DynamicTypeManagerService));
            EsxCli esxcli = typeManager.GetEsxCli(vmhost);
            // This branch reads the limits the same way as the 5.0 branch, but through the older
            // round-robin handler and its getconfig operation.
            var roundRobin = esxcli.TypeManager.CreateDynamicManagedObject("ha-cli-handler-nmp-roundrobin");
            var result = (Dictionary<string, object>)roundRobin.InvokeOperation("getconfig", arguments);
            commandsToSwitchPath = result.ContainsKey("IOOperationLimit") ? int.Parse((string)result["IOOperationLimit"]) : (int?)null;
            blocksToSwitchPath = result.ContainsKey("ByteLimit") ? int.Parse((string)result["ByteLimit"]) / 1024 : (int?)null;
         }
         else
         {
            // Hosts below 4.0 keep both limits as host advanced configuration options. They are
            // read inside an error callback scope that is configured with the option-not-found
            // error type.
            Hashtable result;                
            using (var scope = new ErrorCallbackScope(new StandardErrorCallback()
               .SetCollectedVimType(
                  new string[] { "Client20_SystemManagementServiceImpl_ConvertToHashtable_OptionNotFound" })))
            {
               result = _client.SystemManagementService.GetVmHostAdvancedConfiguration(hostRef.ConvertToStringId(),
                  new string[] { PATH_SWITCHING_COMMANDS_COUNT_FIELD,
                  PATH_SWITCHING_BLOCKS_COUNT_FIELD });
            }

            // A null table yields null for both limits. Otherwise each entry is unboxed as a
            // nullable int, so a missing entry also gives null.
            commandsToSwitchPath = result == null ? (int?)null : (int?)result[PATH_SWITCHING_COMMANDS_COUNT_FIELD];
            blocksToSwitchPath = result == null ? (int?)null : (int?)result[PATH_SWITCHING_BLOCKS_COUNT_FIELD];
         }
      }

      /// <summary>
      /// Writes whichever limits are non-null, using the same three-way version split as
      /// GetHostPathSwitchingPolicyOptions.
      /// </summary>
      private void SetHostPathSwitchingPolicyOptions(string hostId, string scsiLunCanonicalName, int? commandsToSwitchPath, int? blocksToSwitchPath)
      {
         // With nothing to set, the method returns before it builds the VMHost reference or any
         // handler object.
         if (commandsToSwitchPath == null && blocksToSwitchPath == null)
         {
            return;
         }

         // VC.VMHost moRef
         var vmhost = new VMHostImpl(_client.ConnectionId.AppendRdn(
             "VMHost", 
             hostId));

         var arguments = new Dictionary<string, object>();
         if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
         {
            // esxcli.storage.nmp.psp.roundrobin.deviceconfig.set(type, iops, bytes, device) := (<numeric> Device, <numeric> BytesLimit, <numeric> IOOperationLimit, <numeric> LimitType, <boolean> UseANO)
            var typeManager = (DynamicTypeManagerServiceImpl)ViCoreServiceFactory.ViCoreService.GetClientService((VIAutomation)_client, typeof(DynamicTypeManagerService));
            EsxCli esxcli = typeManager.GetEsxCli(vmhost);
            var deviceconfig = esxcli.TypeManager.CreateDynamicManagedObject("ha-cli-handler-storage-nmp-psp-roundrobin-deviceconfig");
            // It is not possible to set both IOOperationLimit and ByteLimit at once; you need to call set for each limit separately(switchBlocks | switchCommands)
            if (commandsToSwitchPath != null)
            {
               // Clearing first keeps this call free of keys left from any earlier use of the
               // dictionary.
               arguments.Clear();
               arguments["device"] = scsiLunCanonicalName;
               arguments["iops"] = commandsToSwitchPath;
               // It is not possible to set both ByteLimit and IOOperationLimit at once; you need to call set for each limit separately
               arguments["type"] = "iops";
               deviceconfig.InvokeOperation("set", arguments);
            }
            if (blocksToSwitchPath != null)
            {
               // Clearing removes the iops key set above, so this call carries only device, bytes
               // and type.
               arguments.Clear();
               arguments["device"] = scsiLunCanonicalName;
               // The kilobyte value is sent as bytes, so 10240 becomes 10485760. The nullable
               // arithmetic keeps the type int?, but the value is non-null inside this check.
               arguments["bytes"] = blocksToSwitchPath * 1024;
               // It is not possible to set both ByteLimit and IOOperationLimit at once; you need to call set for each limit separately
               arguments["type"] = "bytes";
               // When both limits are given, the iops call has already been sent. If that call
               // throws, this call is never reached.
               deviceconfig.InvokeOperation("set", arguments);
            }
         }
         // For ESXi 4.0 and 4.1
         else if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            // esxcli.nmp.roundrobin.setconfig(type, iops, bytes, device) := (<numeric> Device, <numeric> ByteLimit, <numeric> IOOperationLimit, <numeric> LimitType, <boolean> UseANO)
            var typeManager = (DynamicTypeManagerServiceImpl)ViCoreServiceFactory.ViCoreService.GetClientService((VIAutomation)_client, typeof(DynamicTypeManagerService));
            EsxCli esxcli = typeManager.GetEsxCli(vmhost);
            var roundRobin = esxcli.TypeManager.CreateDynamicManagedObject("ha-cli-handler-nmp-roundrobin");
            // It is not possible to set both IOOperationLimit and ByteLimit at once; you need to call setconfig for each limit separately(switchBlocks | switchCommands)
            if (commandsToSwitchPath != null)
            {
               // Clearing first keeps this call free of keys left from any earlier use of the
               // dictionary.
               arguments.Clear();
               arguments["device"] = scsiLunCanonicalName;
               arguments["iops"] = commandsToSwitchPath;
               // It is not possible to set both ByteLimit and IOOperationLimit at once; you need to call setconfig for each limit separately
               arguments["type"] = "iops";
               roundRobin.InvokeOperation("setconfig", arguments);
            }
            if (blocksToSwitchPath != null)
            {
               // Clearing removes the iops key, so this setconfig call carries only device, bytes
               // and type.
               arguments.Clear();
               arguments["device"] = scsiLunCanonicalName;
               // Kilobytes are converted to bytes exactly as in the 5.0 branch.
               arguments["bytes"] = blocksToSwitchPath * 1024;
               // It is not possible to set both ByteLimit and IOOperationLimit at once; you need to call setconfig for each limit separately
               arguments["type"] = "bytes";
               roundRobin.InvokeOperation("setconfig", arguments);
            }
         }
         else
         {
            // The advanced-option branch stores each value as given, with no kilobyte-to-byte
            // conversion, and makes one call per non-null limit.
            if (commandsToSwitchPath != null)
            {
               _client.SystemManagementService.SetVmHostAdvancedConfiguration(hostId, PATH_SWITCHING_COMMANDS_COUNT_FIELD, commandsToSwitchPath.Value);
            }
            if (blocksToSwitchPath != null)
            {
               _client.SystemManagementService.SetVmHostAdvancedConfiguration(hostId, PATH_SWITCHING_BLOCKS_COUNT_FIELD, blocksToSwitchPath.Value);
            }
         }
      }

      /// <summary>
      /// Reads only the multipathInfo sub-property of the host storage system, taking it from the
      /// first property of the first returned object. Returns the policy of the logical unit whose
      /// Lun equals the given key.
      /// </summary>
      private HostMultipathInfoLogicalUnitPolicy GetLogicalUnitPolicy(ManagedObjectReference hostStorageRef, string scsiLunKey)
      {
         var hsObjContent = _client.MoService.GetMoPropertyList(
            hostStorageRef,
            hostStorageRef.Type,
            new string[] { "storageDeviceInfo.multipathInfo" });

         var hostMultipathInfo = (HostMultipathInfo)hsObjContent[0].PropSet[0].Val;
         var lun = Array.Find(hostMultipathInfo.Lun, obj => obj.Lun == scsiLunKey);
         var policy = lun.Policy;
         return policy;
      }

      /// <summary>
      /// A non-null preferred path forces a Fixed policy: any other policy object is replaced by a
      /// new Fixed one. Because policy is passed by ref, the caller sees the replacement. A null
      /// preferred path leaves the policy untouched.
      /// </summary>
      private static void SetPreferredPath(ref HostMultipathInfoLogicalUnitPolicy policy, string preferredPath)
      {
         if (preferredPath != null)
         {
            if (!(policy is HostMultipathInfoFixedLogicalUnitPolicy))
            {
               policy = new HostMultipathInfoFixedLogicalUnitPolicy();
               policy.Policy = ScsiLunMultipathPolicyToApiMultimathPolicy(ScsiLunMultipathPolicy.Fixed);
            }

            ((HostMultipathInfoFixedLogicalUnitPolicy)policy).Prefer = preferredPath;
         }
      }

      /// <summary>
      /// Fetches only the storageDeviceInfo property into a new view object. Any failure is
      /// rethrown as the converted server exception instead of the raw one.
      /// </summary>
      private HostStorageDeviceInfo GetHostStorageDeviceInfo(ManagedObjectReference hostStorageRef)
      {
         var hostStorageSystem = new HostStorageSystem(_client.ConnectivityService.ViNetClient, hostStorageRef);
         try
         {
            hostStorageSystem.UpdateViewData(new string[] { "storageDeviceInfo" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetHostStorageDeviceInfo_ViError", e);
         }

         return hostStorageSystem.StorageDeviceInfo;
      }

      /// <summary>
      /// Gets the list with the keys of the scsi luns associated with specified hba.
      /// </summary>
      /// <param name="hbaKey">Key of the hba. If null the method returns null.</param>
      /// <param name="storageDeviceInfo">Storage device information.</param>
      /// <returns>The list with the keys of the scsi luns associated with specified hba.</returns>
      private static List<string> GetHbaLunList(string hbaKey, HostStorageDeviceInfo storageDeviceInfo)
      {
         List<string> hbaLunList = null;

         // A null or empty key returns null, which GetScsiLun reads as "no HBA filter". A key that
         // matches no adapter returns an empty list, which excludes every LUN.
         if (!string.IsNullOrEmpty(hbaKey))
         {
            hbaLunList = new List<string>();
            HostScsiTopologyTarget[] storageInterfaceTargets = null;

            // Iterate over all storage interfaces on the host
            foreach (var storageInterface in storageDeviceInfo.ScsiTopology.Adapter)
            {
               // Only the first adapter whose key matches is used.
               if (storageInterface.Adapter.Equals(hbaKey))
               {
                  storageInterfaceTargets = storageInterface.Target;
                  break;
               }
            }

            if (storageInterfaceTargets != null)
            {
               foreach (var target in storageInterfaceTargets)
               {
                  // Targets without LUNs are skipped. Each LUN's ScsiLun key is added, including
                  // duplicates.
                  if (target.Lun != null)
                  {
                     foreach (var lun in target.Lun)
                     {
                        hbaLunList.Add(lun.ScsiLun);
                     }
                  }
               }
            }
         }

         return hbaLunList;
      }

      internal static ScsiLunMultipathPolicy GetScsiLunMultipathPolicy(HostStorageDeviceInfo storageDeviceInfo, ScsiLun scsiLun)
      {
         // A logical unit matches if its Id equals either the LUN's canonical name or its Uuid.
         // When nothing matches, the policy is Unknown.
         var logicalUnit = Array.Find(storageDeviceInfo.MultipathInfo.Lun, obj => (obj.Id == scsiLun.CanonicalName) || (obj.Id == scsiLun.Uuid));

         ScsiLunMultipathPolicy policy;
         if (logicalUnit != null)
         {
            policy = ApiMultipathPolicyToScsiLunMultipathPolicy(logicalUnit.Policy.Policy);
         }
         else
         {
            policy = ScsiLunMultipathPolicy.Unknown;
         }

         return policy;
      }

      internal static long? GetScsiLunCapacityMB(ScsiLun scsiLun)
      {
         long? capacityMB = null;
         // Only HostScsiDisk LUNs have a capacity; every other LUN type gets null.
         if (scsiLun is HostScsiDisk)
         {
            // Block count times block size is divided by 1048576 to give whole megabytes. For
            // example, 2097152 blocks of 512 bytes give 1024, and any remainder is truncated.
            capacityMB = ((HostScsiDisk)scsiLun).Capacity.Block * ((HostScsiDisk)scsiLun).Capacity.BlockSize / 1048576;
         }

         return capacityMB;
      }

      /// <summary>
      /// Maps the enum to API policy names. Any value outside the four cases returns null. Unknown
      /// maps to a prefixed name that ApiMultipathPolicyToScsiLunMultipathPolicy maps back to
      /// Unknown.
      /// </summary>
      private static string ScsiLunMultipathPolicyToApiMultimathPolicy(ScsiLunMultipathPolicy policy)
      {
         string apiPolicy = null;
         switch (policy)
         {
            case ScsiLunMultipathPolicy.Fixed:
               apiPolicy = "fixed";
               break;
            case ScsiLunMultipathPolicy.MostRecentlyUsed:
               apiPolicy = "mru";
               break;
            case ScsiLunMultipathPolicy.RoundRobin:
               apiPolicy = "rr";
               break;
            case ScsiLunMultipathPolicy.Unknown:
               apiPolicy = "VELLATRO_PSP_UNKN";
               break;
         }

         return apiPolicy;
      }

      private static ScsiLunMultipathPolicy ApiMultipathPolicyToScsiLunMultipathPolicy(string policy)
      {
         var policyName = ScsiLunMultipathPolicy.Fixed;
         // Matching ignores case and accepts the bare, "psp_" and "vellatro_psp_" forms. Any other name
         // falls back to Fixed, and a null policy throws.
         switch (policy.ToLower())
         {
            case "vellatro_psp_fixed":
            case "psp_fixed":
            case "fixed":
               policyName = ScsiLunMultipathPolicy.Fixed;
               break;
            case "vellatro_psp_rr":
            case "psp_rr":
            case "rr":
               policyName = ScsiLunMultipathPolicy.RoundRobin;
               break;
            case "vellatro_psp_mru":
            case "psp_mru":
            case "mru":
               policyName = ScsiLunMultipathPolicy.MostRecentlyUsed;
               break;
            // Only the prefixed unknown names map to Unknown. A bare "unkn" falls back to Fixed.
            case "vellatro_psp_unkn":
            case "psp_unkn":
               policyName = ScsiLunMultipathPolicy.Unknown;
               break;
         }

         return policyName;
      }

      /// <summary>
      /// Composes Runtime name from the storage device info using the specified lun for
      /// getting its canonical name.
      /// </summary>
      /// <param name="scsiLunCanonicalName">The canonocal name of the SCSI Lun.</param>
      /// <param name="storageDeviceInfo">The storage device info which contains information
      /// about the adapters and targets.</param>
      /// <returns>A string in the Runtime name format.</returns>
      internal static string GetScsiLunRuntimeName(string scsiLunCanonicalName, HostStorageDeviceInfo storageDeviceInfo)
      {
         // Returns an empty string when the plug-store topology or its path list is absent, or
         // when no path key ends with the canonical name.
         var runtimeName = "";
         if (storageDeviceInfo.PlugStoreTopology != null && storageDeviceInfo.PlugStoreTopology.Path != null)
         {
            var runtimeNameFragments = new List<string>();
            foreach (var device in storageDeviceInfo.PlugStoreTopology.Path)
            {
               // Paths are matched by key suffix, so every path of the LUN contributes one
               // fragment.
               if (device.Key.EndsWith(scsiLunCanonicalName))
               {
                  // Each fragment combines the third dash-separated part of the adapter key with
                  // the channel, target and LUN numbers. For example, adapter "a-b-c" on channel
                  // 0, target 1, LUN 2 gives "c:C0:T1:L2".
                  runtimeNameFragments.Add($"{device.Adapter.Split('-')[2]}:C{device.ChannelNumber}:T{device.TargetNumber}:L{device.LunNumber}");
               }
            }

            if (runtimeNameFragments.Count > 0)
            {
               // Sorting and then taking the first fragment picks the same name whatever order the
               // host lists the paths in.
               runtimeNameFragments.Sort();
               runtimeName = runtimeNameFragments[0];
            }
         }

         return runtimeName;
      }

      /// <summary>
      /// Reads the device info once and reuses it for the HBA list, runtime names, policies and
      /// locality of every LUN. HBA membership is checked before a LUN object is built, while the
      /// key, name and type filters run only after all objects are built.
      /// </summary>
      private ScsiLunInterop[] GetScsiLun(
            string hostId,
            string hostUId,
            ManagedObjectReference hostStorageSystemRef,
            string hbaKey,
            IList<string> key,
            IList<string> canonicalName,
            IList<string> lunType)
      {
         var hsysMo = GetHostStorageDeviceInfo(hostStorageSystemRef);

         List<string> hbaLunList = GetHbaLunList(hbaKey, hsysMo);
         var scsiLuns = new List<ScsiLunInterop>();

         int? commandsToSwitchPath;
         int? blocksToSwitchPath;
         foreach (var disk in hsysMo.ScsiLun)
         {
            // These are reset for each disk so that, if the read below throws, this disk does not
            // inherit the previous disk's limits.
            commandsToSwitchPath = null;
            blocksToSwitchPath = null;
            try
            {
               // This runs for every disk on the host, including disks that the HBA check or the
               // later filters drop.
               GetHostPathSwitchingPolicyOptions(hostId.ConvertToMoRef(), disk.CanonicalName, out commandsToSwitchPath, out blocksToSwitchPath);
            }
            catch (Exception)
            {
               // ignoring the exception we will get the value from infrastructural calls
            }

            // A null HBA list means no HBA was given, so every LUN passes this check.
            if (hbaLunList == null || hbaLunList.Contains(disk.Key))
            {
               // Model and vendor are trimmed before use, and the raw disk object is passed last
               // so the LUN object keeps it.
               scsiLuns.Add(new ScsiLunImpl(disk.CanonicalName,
                                             GetScsiLunRuntimeName(disk.CanonicalName, hsysMo),
                                             disk.Key,
                                             disk.LunType,
                                             disk.Model.Trim(),
                                             disk.SerialNumber,
                                             disk.Vendor.Trim(),
                                             disk.DeviceName,
                                             GetScsiLunCapacityMB(disk),
                                             GetScsiLunMultipathPolicy(hsysMo, disk),
                                             commandsToSwitchPath,
                                             blocksToSwitchPath,
                                             // The ScsiLun contained by the ScsiLunImpl object is used when setting the path selection policy
                                             hostStorageSystemRef.ConvertToStringId(),
                                             hostId,
                                             hostUId,
                                             _client.StorageService.IsScsiLunLocalToHost(disk, hsysMo),
                                             _client,
                                             disk));
            }
         }

         return FilterScsiLunList(scsiLuns, key, canonicalName, lunType).ToArray();
      }

      /// <summary>
      /// A null active flag changes nothing. True enables the path; false first checks for another
      /// usable path and only then disables this one. Server errors from either call are converted
      /// before they are rethrown.
      /// </summary>
      private void SetScsiLunPathState(HostStorageSystem hostStorageSystem, ScsiLunPathInterop lunPath, bool? active)
      {
         if (active != null)
         {
            if (active.Value)
            {
               try
               {
                  hostStorageSystem.EnableMultipathPath(lunPath.Name);
               }
               catch (Exception e)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetScsiLunPathState_ViError", e);
               }
            }
            else
            {
               // Throws HostConfigFault when no other Active or Standby path is found, so the
               // disable request is never sent in that case.
               AssertOtherActivePathsExist(hostStorageSystem.MoRef, lunPath);

               try
               {
                  hostStorageSystem.DisableMultipathPath(lunPath.Name);
               }
               catch (Exception e)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_SetScsiLunPathState_ViError", e);
               }
            }
         }
      }

      private void AssertOtherActivePathsExist(ManagedObjectReference hostStorageSystemRef, ScsiLunPathInterop lunPath)
      {
         // The flag starts true and is cleared only when another Active or Standby path is found.
         // It stays true, and the fault is thrown, when the LUN is not found by canonical name or
         // has no multipath entry or paths.
         bool otherActivePath = true;

         // Device info is re-read from the server so the check uses current path states.
         var hostStorageDeviceInfo = GetHostStorageDeviceInfo(hostStorageSystemRef);

         HostMultipathInfoLogicalUnit multPathLun;
         foreach (var scsiLun in hostStorageDeviceInfo.ScsiLun)
         {
            if (scsiLun.CanonicalName == lunPath.ScsiCanonicalName)
            {
               multPathLun = Array.Find(hostStorageDeviceInfo.MultipathInfo.Lun,
                  obj => obj.Lun == scsiLun.Key);

               if (multPathLun != null && multPathLun.Path != null)
               {
                  foreach (var path in multPathLun.Path)
                  {
                     // The path being disabled is skipped, matched by its name.
                     if (path.Name != lunPath.Name)
                     {
                        // A path counts if either its State or its PathState field matches the
                        // Active or Standby enum name, ignoring case.
                        if ((path.State != null &&
                             (path.State.ToLower().Equals(ScsiLunPathState.Active.ToString().ToLower()) ||
                              path.State.ToLower().Equals(ScsiLunPathState.Standby.ToString().ToLower()))) ||
                             (path.PathState != null &&
                              (path.PathState.ToLower().Equals(ScsiLunPathState.Active.ToString().ToLower()) ||
                               path.PathState.ToLower().Equals(ScsiLunPathState.Standby.ToString().ToLower()))))
                        {
                           otherActivePath = false;
                           break;
                        }
                     }
                  }

                  // The scan stops after the first matching LUN that has multipath paths.
                  break;
               }
            }
         }

         if (otherActivePath)
         {
            throw new HostConfigFault(
                "Client20_StorageServiceImpl_AssertOtherActivePathsExist_DifferentLun",
                VimException.ErrorCategory.InvalidArgument,
                Strings.Client20_StorageServiceImpl_AssertOtherActivePathsExist_DifferentLun,
                VimException.VimExceptionSeverity.Error,
                null,
                null,
                null,
                _client.ConnectionId,
                null,
                null,
                null,
                null);
         }
      }

      /// <summary>
      /// Returns a new instance of type ScsiLunPathInterop, initialized with the specified parameters.
      /// </summary>
      private ScsiLunPathInterop InitLunPath(
            HostMultipathInfoLogicalUnit logicalUnit,
            HostMultipathInfoPath path,
            string scsiLunId,
            string scsiLunUid,
            string hostStorageSystemId,
            string scsiLunCanonicalName)
      {
         // A path is marked preferred only under a Fixed policy whose Prefer value equals this
         // path's name.
         var isPreferred = false;
         var polcy = logicalUnit.Policy;
         if (polcy is HostMultipathInfoFixedLogicalUnitPolicy)
         {
            isPreferred = ((HostMultipathInfoFixedLogicalUnitPolicy)polcy).Prefer == path.Name;
         }

         string sanAddress = null;

         // The SAN address is the iSCSI name for iSCSI transports or the formatted WWPN for Fibre
         // Channel. Any other transport leaves it null.
         if (path.Transport is HostInternetScsiTargetTransport)
         {
            sanAddress = ((HostInternetScsiTargetTransport)path.Transport).IScsiName;
         }
         else if (path.Transport is HostFibreChannelTargetTransport)
         {
            // The port world wide name is written as uppercase hex without leading zeros, so it
            // can have odd length and need padding in GetWWPN.
            var hexWwpn = ((HostFibreChannelTargetTransport)path.Transport).PortWorldWideName.ToString("X");
            sanAddress = GetWWPN(hexWwpn);
         }

         return new ScsiLunPathImpl(path.Name,
                                     scsiLunId,
                                     scsiLunUid,
                                     isPreferred,
                                     sanAddress,
                                     path.PathState.ConvertEnumNameBased<ScsiLunPathState>(),
                                     hostStorageSystemId,
                                     scsiLunCanonicalName,
                                     logicalUnit.Lun,
                                     _client,
                                     path);
      }

      /// <summary>
      /// Pads an odd-length hex string with a leading zero, then joins the byte pairs with colons.
      /// For example, "5000ABC" becomes "05000ABC" and then "05:00:0A:BC". An empty input returns
      /// an empty string.
      /// </summary>
      private static string GetWWPN(string hexWWPN)
      {
         var wwpn = "";

         if (hexWWPN.Length % 2 != 0)
         {
            hexWWPN = hexWWPN.Insert(0, "0");
         }

         for (var i = 0; i < hexWWPN.Length; i += 2)
         {
            wwpn += String.Concat(hexWWPN[i], hexWWPN[i + 1]);
            if ((i + 2) < hexWWPN.Length)
            {
               wwpn += ":";
            }
         }

         return wwpn;
      }

      /// <summary>
      /// Rebuilds a path object from fresh server data: the logical unit is found by the path's
      /// ScsiKey and the path by its name. The input must be a ScsiLunPathImpl. The LUN's Uid is
      /// taken as the ScsiLun parent of the path's Uid.
      /// </summary>
      private ScsiLunPathInterop GetScsiLunPath(ScsiLunPathInterop lunPath)
      {
         var hostStorageRef = ((ScsiLunPathImpl)lunPath).HostStorageSystemId.ConvertToMoRef();
         var hostStorageDeviceInfo = GetHostStorageDeviceInfo(hostStorageRef);

         HostMultipathInfoLogicalUnit logicalUnit = Array.Find(hostStorageDeviceInfo.MultipathInfo.Lun, obj => obj.Lun == ((ScsiLunPathImpl)lunPath).ScsiKey);
         HostMultipathInfoPath path = Array.Find(logicalUnit.Path, obj => obj.Name == lunPath.Name);

         return InitLunPath(
               logicalUnit,
               path,
               lunPath.ScsiLunId,
               DistinguishedName.GetParentDn(lunPath.Uid, "ScsiLun"),
               ((ScsiLunPathImpl)lunPath).HostStorageSystemId,
               ((ScsiLunPathImpl)lunPath).ScsiCanonicalName);
      }

      #endregion
   }
}
