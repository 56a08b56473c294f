/*
 * Pre-flight checks and helpers used by the VM service before it changes a VM. The checks cover
 * name uniqueness in a folder, connection state, that a disk file exists, memory size range,
 * datacenter match, and that a datastore is writable from a placement target. Each check either
 * returns quietly or throws a typed client-side exception that carries the connection id.
 * GetDasAndDrsConfig turns raw cluster HA/DRS properties into the public enums. KillVM finds the
 * VM's world id through a dynamic CLI managed object on the host, hard-kills that world, and polls
 * until the VM is no longer powered on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EvteTo.Vim;
using EvteTo.VimAutomation;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Impl.V1.Stat;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using DuplicateName = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.DuplicateName;
using InvalidState = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidState;
using ResourcePool = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VirtualMachine = EvteTo.Vim.VirtualMachine;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using Cluster = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster;
   public partial class VmServiceImpl : VmService
   {

      #region Utility methods

      /// <summary>
      /// Throws Exception if there are any other VMs with the specified name.
      /// </summary>
      /// This method uses the Property Collector to retrieve all VMs
      /// with specific name.
      /// <param name="vmName">The VM name.</param>
      /// <param name="location">The folder where to look.</param>
      private void TryValidateUniqieVmName(string vmName, FolderInterop location)
      {
         // Asks the property collector for only the "name" property of VirtualMachine objects
         // under the given folder, so each returned ObjectContent carries a single name entry to
         // compare.
         var propertyList = new Dictionary<string, Dictionary<string, ApiVersion>>();
         propertyList.Add("VirtualMachine", new Dictionary<string, ApiVersion>());
         propertyList["VirtualMachine"].Add("name", ApiVersion.NotSupported);

         List<VIObjectInterop> objectsToSearch = new List<VIObjectInterop>();
         objectsToSearch.Add(location);

         IEnumerable<ObjectContent> result = null;

         // Retrieval runs inside an error callback scope whose terminating type is Exception, so
         // errors raised while retrieving are handled under that callback rather than the
         // caller's.
         using (var callbackScope = new ErrorCallbackScope(
            new StandardErrorCallback(null).SetTerminatingType(typeof(Exception))))
         {
            result = _client.QueryService.RetrieveContent(propertyList, objectsToSearch, false, true);
         }


         // A null result means nothing was returned, and the name is treated as unique.
         if (result != null)
         {
            foreach (var vm in result)
            {
               foreach (var prop in vm.PropSet)
               {
                  // The match is case-insensitive because both sides are lower-cased, so "Web01"
                  // clashes with an existing "web01". The first match throws DuplicateName.
                  if (prop.Name == "name" && ((string)prop.Val).ToLower() == vmName.ToLower())
                  {
                     var message = string.Format(Strings.Client20_VMServiceImpl_TryValidateUniqieVmName_DuplicateName, vmName);
                     throw new DuplicateName("Client20_VMServiceImpl_TryValidateUniqieVmName_DuplicateName", ErrorCategory.InvalidArgument, message, VimExceptionSeverity.NonRecoverable, null, null, null, _client.ConnectionId, vmName, null, null, null, null, null);
                  }
               }
            }
         }


      }

      private void TryValidateVmConnectionState(VirtualMachine vm)
      {
         // Refreshes the connection state and name from the server first, so the check and the
         // error message use current values rather than a stale cached view.
         vm.UpdateViewData("runtime.connectionState", "name");
         // Only these four states are rejected. Connected, and any other value, passes without
         // error.
         if (vm.Runtime.ConnectionState == VirtualMachineConnectionState.invalid
            || vm.Runtime.ConnectionState == VirtualMachineConnectionState.orphaned
            || vm.Runtime.ConnectionState == VirtualMachineConnectionState.inaccessible
            || vm.Runtime.ConnectionState == VirtualMachineConnectionState.disconnected)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VMServiceImpl_TryValidateVmConnectionState_InvalidState",
               ErrorCategory.InvalidOperation,
               null,
               null,
               typeof(InvalidState), ResourceHelper.ResourceService,
               _client.ConnectionId,
               vm.Name, vm.Runtime.ConnectionState);
         }
      }

      private void TryValidateVmDiskPath(string datastoreBrowserId, string diskPath)
      {
         bool exists = false;
         ViError vimError = null;
         // The listing is done on the parent directory. For "[ds1] vm/vm.vmdk" the directory is
         // "[ds1] vm". A path with no "/" is listed as given.
         string dirPath = diskPath;
         int lastPathIndex = dirPath.LastIndexOf("/");
         if (lastPathIndex != -1)
         {
            dirPath = dirPath.Substring(0, lastPathIndex);
         }
         try
         {
            string viObjectId = DistinguishedName.AppendRdn(_client.ConnectionId, "DatastoreBrowser", datastoreBrowserId);

            var diskList = _client.DatastoreService.GetDatastoreItemList(
                                                            viObjectId,
                                                            dirPath,
                                                            false);
            // An item counts only if its full path equals diskPath exactly and it is a VM disk
            // file, so a non-disk file at that path does not satisfy the check.
            foreach (var item in diskList)
            {
               if (item.DatastoreFullPath == diskPath
                  && item.ItemType == EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreItemType.VmDiskFile)
               {
                  exists = true;
                  break;
               }
            }
         }
         catch (ViError e)
         {
            vimError = e;
         }

         if (!exists)
         {
            throw ExceptionHelper.CreateClientSideException(
                  "Client20_VMServiceImpl_TryValidateVmDiskPath_InvalidDiskPath",
                  ErrorCategory.InvalidArgument,
                  diskPath,
                  vimError,
                  typeof(InvalidDatastorePath),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId, diskPath);
         }
      }

      private void TryValidateVmMemorySize(long memorySizeMB)
      {
         long minMemSize = 4;
         // The upper bound depends on the server: 1048576 MB when API 5.0 is supported, otherwise
         // 261120 MB. The lower bound is 4 MB in both cases.
         long maxMemSize =
            _client.ConnectivityService.IsApiVersionSupported(5, 0) ?
            1048576 :
            261120;
         // Both bounds are inclusive. For example, 4 and 261120 pass on any server, 2 fails, and
         // 300000 passes only when API 5.0 is supported.
         if (memorySizeMB < minMemSize || memorySizeMB > maxMemSize)
         {
            throw ViCore.Util10.ExceptionHelper.NewInvalidArgument(
               "ViCore_VMServiceImpl_TryValidateVmMemorySize_InvalidMemorySize",
               "memorySize", minMemSize.ToString(), maxMemSize.ToString());
         }
      }

      private static string GetHostRootResourcePoolId(VMHostInterop host)
      {
         // Returns the root resource pool id of the compute resource that owns the host.
         var cr = ComputeResourceServiceImpl.GetHostComputeResource(host);
         return cr.ResourcePoolId;
      }

      private void AssertObjectsFromSameDatacenter(VIObjectInterop source, VIObjectInterop target)
      {
         var targetDc = ContainerGetter<DatacenterInterop>.GetMoParentByType(target);
         var sourceDc = ContainerGetter<DatacenterInterop>.GetMoParentByType(source);

         // Throws only when both objects have a datacenter ancestor and the ids differ. If either
         // ancestor is null, no error is raised.
         if (targetDc != null & sourceDc != null && targetDc.Id != sourceDc.Id)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_AssertSameDatacenter_InvalidDatacenter",
               ErrorCategory.InvalidArgument,
               target, null, typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId);
         }
      }

      private static void AssertDatastoreIsAccessibleFromConfigTarget(
         string datastoreId,
         ConfigTarget configTarget,
         string configTargetFriendlyName,
         VIAutomation client)
      {
         bool foundDatastore = false;
         // A datastore qualifies only if it is accessible and its mode is empty or "readwrite"
         // (case-insensitive). The ids are compared as string ids converted from the API
         // reference.
         foreach (var ds in configTarget.Datastore)
         {
            if (ds.Datastore.Accessible)
            {
               if (string.IsNullOrEmpty(ds.Mode) || ds.Mode.ToLower() == "readwrite")
               {
                  // for vim api 2.5 and earlier the ConfigTarget does not have a mode property
                  // so we assume not null values are read/write
                  var refDs = InteropHelper.ConvertToStringId(ds.Datastore.Datastore);
                  if (refDs == datastoreId)
                  {
                     foundDatastore = true;
                     break;
                  }
               }
            }
         }
         // configTargetFriendlyName is used only in the DatastoreNotWritableOnHost message, for
         // example "VMHost 'esx1'" from GetTargetContainerFriendlyName.
         if (!foundDatastore)
         {
            throw ExceptionHelper.CreateClientSideException(
                  "ViCore_VmServiceImpl_AssertDatastoreIsAccessibleFromConfigTarget_Failed",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(DatastoreNotWritableOnHost),
                  ResourceHelper.ResourceService,
                  client.ConnectionId,
                  datastoreId,
                  configTargetFriendlyName);
         }
      }

      private string GetTargetContainerFriendlyName(VIContainerInterop resourceContainer)
      {
         string resourceContainerTypeFriendlyName;
         // Any container that is not a host, cluster or vApp is labelled as a resource pool. For
         // example, a cluster named C1 gives "Cluster 'C1'".
         if (resourceContainer is VMHostInterop)
         {
            resourceContainerTypeFriendlyName = typeof(VMHost).Name;
         }
         else if (resourceContainer is ClusterInterop)
         {
            resourceContainerTypeFriendlyName = typeof(Cluster).Name;
         }
         else if (resourceContainer is VAppInterop)
         {
            resourceContainerTypeFriendlyName = typeof(VApp).Name;
         }
         else
         {
            resourceContainerTypeFriendlyName = typeof(ResourcePool).Name;
         }
         var result = string.Format("{0} '{1}'", resourceContainerTypeFriendlyName, resourceContainer.Name);

         return result;
      }

      /// <summary>
      /// Reads DAS and DRS settings from a property map keyed by property path. All four outputs
      /// start as null and stay null when their key is absent.
      /// </summary>
      internal static void GetDasAndDrsConfig(Dictionary<string, object> propertyList,
        out HARestartPriority? haRestartPriority, out HAIsolationResponse? haIsolationResponse, out DrsAutomationLevel? drsAutomationLevel, out string parentClusterId)
      {
         haRestartPriority = null;
         haIsolationResponse = null;
         drsAutomationLevel = null;
         parentClusterId = null;

         object dasConfigPropVal = null;
         var dasConfigPropName = "configuration.dasVmConfig";

         object drsConfigPropVal = null;
         var drsConfigPropName = "configuration.drsVmConfig";

         object parentClusterIdPropertyPropVal = null;
         var parentClusterIdPropertyPropName = "parentClusterId";

         // When DasSettings is present, restart priority and isolation response come from it.
         // Otherwise the older RestartPriority and PowerOffOnIsolation fields are used, the latter
         // mapped by the 20-suffixed converter.
         if (propertyList.TryGetValue(dasConfigPropName, out dasConfigPropVal) && dasConfigPropVal != null)
         {
            var dasVmConfig = (ClusterDasVmConfigInfo)dasConfigPropVal;
            if (dasVmConfig.DasSettings != null)
            {
               haRestartPriority = dasVmConfig.DasSettings.RestartPriority.ConvertEnumNameBased<HARestartPriority>();
               haIsolationResponse = ComputeResourceServiceImpl.HAIsolationResponseFromApiType(
                  dasVmConfig.DasSettings.IsolationResponse);
            }
            else
            {
               haRestartPriority = dasVmConfig.RestartPriority.ConvertEnumNameBased<HARestartPriority>();
               haIsolationResponse = ComputeResourceServiceImpl.HAIsolationResponseFromApiType20(
                  dasVmConfig.PowerOffOnIsolation);
            }
         }

         if (propertyList.TryGetValue(drsConfigPropName, out drsConfigPropVal))
         {
            // Casting a null value to the class type yields null, so a present-but-null entry is
            // skipped by the check below instead of failing.
            var drsVmConfig = (ClusterDrsVmConfigInfo)drsConfigPropVal;
            if (drsVmConfig != null)
            {
               // Behavior is mapped only when Enabled is explicitly true. A false or missing
               // Enabled gives Disabled.
               if (drsVmConfig.Enabled != null
                  && drsVmConfig.Enabled.Value == true)
               {
                  drsAutomationLevel = drsVmConfig.Behavior.ConvertEnumNameBased<DrsAutomationLevel>();
               }
               else
               {
                  drsAutomationLevel = DrsAutomationLevel.Disabled;
               }
            }
         }

         // The presence of the parentClusterId key, even with a null value, marks the VM as in a
         // cluster. Any setting still null then defaults to the cluster-level value.
         if (propertyList.TryGetValue(parentClusterIdPropertyPropName, out parentClusterIdPropertyPropVal))
         {
            parentClusterId = (string)parentClusterIdPropertyPropVal;

            if (haRestartPriority == null)
            {
               haRestartPriority = HARestartPriority.ClusterRestartPriority;
            }
            if (haIsolationResponse == null)
            {
               haIsolationResponse = HAIsolationResponse.AsSpecifiedByCluster;
            }
            if (drsAutomationLevel == null)
            {
               drsAutomationLevel = DrsAutomationLevel.AsSpecifiedByCluster;
            }
         }
      }
      
      #endregion

      /// <summary>
      /// This method converts VirtualMachineAffinityInfo to CpuAffinity
      /// </summary>
      /// <param name="cpuAffinity">VirtualMachineAffinityInfo</param>
      /// <returns>CpuAffinity</returns>
      private static CpuAffinity CpuAffinityFromApiType(VirtualMachineAffinityInfo cpuAffinity)
      {
         CpuAffinity result = 0;
         // Each set CPU index becomes one bit. For example, {0, 2} gives 1 | 4 = 5. An index of 64
         // or more cannot fit the 64-bit mask, so the result is reset to 0 and the loop stops.
         foreach (int x in cpuAffinity.AffinitySet)
         {
            if (x < 64)
               result |= ((CpuAffinity)(1L << x));
            else
            {
               result = 0;
               break;
            }
         }
         return result;
      }

      public VirtualMachineInterop KillVM(VirtualMachineInterop vm)
      {
         try
         {
            // The VM's config UUID is the key for finding its running world in the host process
            // list.
            var currentVm = _client.MoService.GetViNetView<VirtualMachine>(vm.Id, "config.uuid");
            // Both UUIDs are normalised the same way, by removing spaces and dashes and
            // lower-casing. For example, "564D 12AB-34" becomes "564d12ab34", so formatting
            // differences do not block a match.
            var uuid = currentVm.Config.Uuid.Replace(" ", "").Replace("-", "").ToLower();
            string handlerMOName;
            // The CLI handler object name depends on the server API version.
            if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
            {
               handlerMOName = "ha-cli-handler-vm-process";
            }
            else if (_client.ConnectivityService.IsApiVersionSupported(4, 1))
            {
               handlerMOName = "ha-cli-handler-vms-vm";
            }
            else
            {
               handlerMOName = "ha-cli-handler-vms-vm";
            }
            // On API 5.0 and later the dynamic type manager id is looked up for the VM's host uid.
            // Otherwise it is looked up with null.
            var mo = new EsxCli.DynamicManagedObjectImpl(handlerMOName, _client.ConnectionId,
                     _client.ConnectivityService.IsApiVersionSupported(5, 0) ? DtmCacheImpl.GetDtmId(vm.Host.Uid) : DtmCacheImpl.GetDtmId(null));
            // "list" returns an array of dictionaries with at least "UUID" and "WorldID" entries.
            // If several entries match, the last one wins.
            var result = (object[])mo.InvokeOperation("list", null);
            long? worldId = null;
            if (!CommonUtil.IsEmpty(result))
            {
               foreach (Dictionary<string, object> item in result)
               {
                  var itemUuid = ((string)item["UUID"]).Replace(" ", "").Replace("-", "").ToLower();
                  if (itemUuid == uuid)
                  {
                     worldId = long.Parse(item["WorldID"].ToString());
                  }
               }
            }
            if (!worldId.HasValue)
            {
               // This not-found exception is thrown inside the try, so the catch below also passes
               // it through ConvertRawServerException.
               throw new VimException("Client20_VmServiceImpl_KillVM_VmNotFound",
                                          ErrorCategory.ObjectNotFound,
                                          string.Format(Strings.Client20_VmServiceImpl_KillVM_VmNotFound, vm.Name),
                                          VimExceptionSeverity.NonRecoverable,
                                          null, null, null,
                                          _client.ConnectionId);
            }
            // The kill call takes the world id and a "hard" kill type as named arguments.
            var args = new System.Collections.Hashtable();
            args.Add("worldid", worldId);
            args.Add("type", "hard");
            mo.InvokeOperation("kill", args);
            // Polls the inventory every 500 ms and returns the first refreshed VM view whose power
            // state is no longer PoweredOn.
            do
            {
               Thread.Sleep(500);
               vm = _client.InventoryService.GetVmById(vm.Id);
            } while (vm.PowerState == PowerState.PoweredOn);
            return vm;
         }
         catch (Exception e)
         {
            // Every failure in the method, server-side or raised above, leaves as the error
            // produced by ConvertRawServerException with this key.
            throw _client.ErrorService.ConvertRawServerException("Client20_VmServiceImpl_KillVM_ViError", e);
         }
      }
   }
}
