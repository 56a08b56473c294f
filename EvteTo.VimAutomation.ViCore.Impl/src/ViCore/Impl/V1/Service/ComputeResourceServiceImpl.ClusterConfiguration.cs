  /*
   * Reads and changes cluster settings: updating HA and DRS options with an optional rename,
   * moving a cluster to another container, reading its HA and DRS flags, and listing its DRS rules
   * that match filters. Both UpdateCluster overloads work the same way. They compute whether any
   * setting was given, validate it through CheckClusterFeatures (which may turn HA or DRS on), and
   * build partial DAS and DRS config objects with the GetDasConfigInfo and GetDrsConfigInfo
   * helpers. They then start a rename task and, if a reconfigure follows, wait for it before
   * starting the reconfigure task and returning its handle. GetDrsRule pulls the cluster's rule
   * and group info once and keeps only the rules that pass the name, type, VM and host filters.
   */
  #region Using Directives

using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

#endregion

#pragma warning disable 1591

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class ComputeResourceServiceImpl : ComputeResourceService
   {
      private TaskInterop UpdateCluster(ClusterInterop clusterToUpdate,
                                        string name,
                                        bool? haEnabled,
                                        bool? haAdmissionControlEnabled,
                                        int? haFailoverLevel,
                                        bool? drsEnabled,
                                        DrsAutomationLevel? drsAutomationLevel,
                                        bool  isRequestedAsync)
      {
         ClusterConfigSpec clusterCommonSpec = null;
         var configHasChange = false;

         // True when any HA or DRS argument was supplied; a name alone does not count, so a
         // rename-only call never sends a reconfigure request. It is computed before
         // CheckClusterFeatures, but that call only forces flags when another HA or DRS argument
         // is already set, so the result is the same.
         configHasChange = (haEnabled.HasValue ||
                            haAdmissionControlEnabled.HasValue ||
                            haFailoverLevel.HasValue ||
                            drsEnabled.HasValue ||
                            drsAutomationLevel.HasValue);

         // This overload has no restart priority or isolation response, so nulls go in their
         // place. The call may throw InvalidArgument, or set haEnabled or drsEnabled to true when
         // sub-settings were given without the flag.
         CheckClusterFeatures(ref haEnabled, haAdmissionControlEnabled, haFailoverLevel, null, null,
            ref drsEnabled, drsAutomationLevel, _client);

         // Both config objects are built even when nothing was passed; in that case they carry no
         // fields and are only sent if configHasChange is true.
         ClusterDasConfigInfo dasConfigInfo = GetDasConfigInfo(haEnabled, haAdmissionControlEnabled, haFailoverLevel);
         ClusterDrsConfigInfo drsConfigInfo = GetDrsConfigInfo(
             drsEnabled, drsAutomationLevel);

         clusterCommonSpec = new ClusterConfigSpec();
         clusterCommonSpec.DasConfig = dasConfigInfo;
         clusterCommonSpec.DrsConfig = drsConfigInfo;

         TaskInterop result = null;
         // The cluster's managed object reference is derived from the interop Id and shared by the
         // rename and reconfigure calls below.
         var clusterObj = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(clusterToUpdate.Id));

         // This provider labels the task as a rename; it is replaced before the reconfigure so
         // each task gets its own name.
         var cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
            (Task) => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_CLUSTER_RENAME, isRequestedAsync));
         // A null or empty name skips the rename entirely.
         if (!string.IsNullOrEmpty(name))
         {
            ManagedObjectReference taskMoRef;
            TaskInterop task;
            try
            {
               // Both the server call and the task lookup sit inside the try, so a failure in
               // either is rethrown as a converted server exception under the rename message key.
               taskMoRef = clusterObj.Rename_Task(name);
               task = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), cmdletTaskInfoProvider);
            }
            catch (System.Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ComputeResourceServiceImpl_UpdateCluster_Rename_ViError", e);
            }
            // With nothing else to change, the rename task is returned right away and not awaited.
            if (!configHasChange)
            {
               result = task;
            }
            else
            {
               // When a reconfigure follows, the rename is waited on first, inside the terminating
               // error-callback scope that the using block disposes. This keeps the two tasks on
               // the same cluster sequential instead of overlapping.
               using ( ErrorCallbackScope.CreateTerminatingScope() )
               {
                  _client.TaskService.WaitForTask(task,
                      ExceptionHelper.ErrorReportingProgressCallback);
               }
            }
         }

         if (configHasChange)
         {
            // Swaps in the provider named for a settings change, so the returned task is labelled
            // SET_CLUSTER rather than a rename.
            cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
               (Task) => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_CLUSTER, isRequestedAsync));
            try
            {
               // The true argument asks the server to apply the spec as changes to the current
               // configuration, so fields left unset in the DAS and DRS info stay as they are on
               // the cluster.
               var taskMoRef = clusterObj.ReconfigureCluster_Task(clusterCommonSpec, true);
               result = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), cmdletTaskInfoProvider);
            }
            catch (System.Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ComputeResourceServiceImpl_UpdateCluster_Reconfig_ViError", e);
            }
         }
         // Returns null when neither a name nor any setting was given. Otherwise it returns the
         // reconfigure task, or the rename task if only the name changed.
         return result;
      }

      /// <summary>
      /// Extended variant of the update above. It adds HA restart priority, HA isolation response
      /// and swapfile placement, and applies everything through ClusterConfigSpecEx and
      /// ReconfigureComputeResource_Task on a ComputeResource object.
      /// </summary>
      private TaskInterop UpdateCluster(ClusterInterop clusterToUpdate,
                                         string name,
                                         bool? haEnabled,
                                         bool? haAdmissionControlEnabled,
                                         int? haFailoverLevel,
                                         HARestartPriority? haRestartPriority,
                                         HAIsolationResponse? haIsolationResponse,
                                        Types.V1.VMSwapfilePolicy? vmSwapfilePolicy,
                                         bool? drsEnabled,
                                         DrsAutomationLevel? drsAutomationLevel,
                                         bool isRequestedAsync)
      {
         // The swapfile policy counts as a change here even though it is neither an HA nor a DRS
         // option, so passing only that still triggers a reconfigure.
         var configHasChange = (haEnabled.HasValue ||
                                haAdmissionControlEnabled.HasValue ||
                                haFailoverLevel.HasValue ||
                                haRestartPriority.HasValue ||
                                haIsolationResponse.HasValue ||
                                vmSwapfilePolicy.HasValue ||
                                drsEnabled.HasValue ||
                                drsAutomationLevel.HasValue);

         // Restart priority and isolation response count as HA sub-settings, so supplying either
         // forces HA on, or throws if HA was explicitly set to false.
         CheckClusterFeatures(ref haEnabled, haAdmissionControlEnabled, haFailoverLevel, haRestartPriority,
            haIsolationResponse, ref drsEnabled, drsAutomationLevel, _client);

         var dasConfigInfo = GetDasConfigInfo(
             haEnabled, haAdmissionControlEnabled, haFailoverLevel, haRestartPriority, haIsolationResponse);
         var drsConfigInfo = GetDrsConfigInfo(
             drsEnabled, drsAutomationLevel);

         var clusterConfigToBeSet = new ClusterConfigSpecEx();
         clusterConfigToBeSet.DasConfig = dasConfigInfo;
         clusterConfigToBeSet.DrsConfig = drsConfigInfo;

         // Swap placement is only assigned when a policy was given, so otherwise the spec leaves
         // the cluster's current placement untouched.
         if (vmSwapfilePolicy.HasValue)
         {
            clusterConfigToBeSet.VmSwapPlacement = VMSwapfilePolicyToApiType(vmSwapfilePolicy.Value);
         }
         TaskInterop result = null;
         if (!string.IsNullOrEmpty(name))//rename cluster
         {
            var setVCenterConfigTaskNameTaskInfoProvider = new CmdletTaskInfoProvider(
            (Task) => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_CLUSTER_RENAME, isRequestedAsync));
            // The rename uses a ClusterComputeResource object, while the reconfigure below builds
            // a separate ComputeResource object on the same reference.
            var clusterObj = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(clusterToUpdate.Id));
            ManagedObjectReference taskMoRef;
            TaskInterop task;
            try
            {
               taskMoRef = clusterObj.Rename_Task(name);
               task = _client.TaskService.GetTaskById(
                   _client.MoService.MoRefToUid(taskMoRef, "Task"), setVCenterConfigTaskNameTaskInfoProvider);
            }
            catch (System.Exception e)
            {
               // Rename and reconfigure failures share one message key in this overload.
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ComputeResourceServiceImpl_UpdateCluster_ViError", e);
            }

            if (!configHasChange) //no need wait for task completed
            {
               result = task;
            }
            else
            {
               using ( ErrorCallbackScope.CreateTerminatingScope() )
               {
                  // Waiting here ensures the rename completes before the reconfigure starts; no
                  // result is kept from this task.
                  _client.TaskService.WaitForTask(task,
                      ExceptionHelper.ErrorReportingProgressCallback);
               }
            }
         }

         if (configHasChange)
         {
            var setVCenterConfigTaskProvider = new CmdletTaskInfoProvider(
            (Task) => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_CLUSTER, isRequestedAsync));
            var clusterObj = new ComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(clusterToUpdate.Id));
            ManagedObjectReference taskMoRef;
            try
            {
               // Only the server call is inside the try; an exception from the task lookup after
               // it propagates without conversion.
               taskMoRef = clusterObj.ReconfigureComputeResource_Task(clusterConfigToBeSet, true);
            }
            catch (System.Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ComputeResourceServiceImpl_UpdateCluster_ViError", e);
            }
            result = _client.TaskService.GetTaskById(
               _client.MoService.MoRefToUid(taskMoRef, "Task"), setVCenterConfigTaskProvider);
         }
         return result;
      }

      /// <summary>
      ///   Check HA and DRS customized settings.
      /// </summary>
      private static void CheckClusterFeatures(ref bool? haEnabled,
                                               bool?     haAdmissionControlEnabled,
                                               int?      haFailoverLevell,
                                               HARestartPriority? haRestartPriority,
                                               HAIsolationResponse? haIsolationResponse,
                                               ref bool?     drsEnabled,
                                               DrsAutomationLevel? drsAutomationLevel,
                                               VIAutomation      client)
      {
         // HA is checked before DRS, so when both are invalid the HA error is the one thrown.
         CheckClusterHaFeatures(ref haEnabled,
                                haAdmissionControlEnabled,
                                haFailoverLevell,
                                haRestartPriority,
                                haIsolationResponse,
                                client);
         CheckClusterDrsFeatures(ref drsEnabled,
                                 drsAutomationLevel,
                                 client);
      }

      /// <summary>
      ///   Check HA customized settings. HA has to be enabled
      /// </summary>
      private static void CheckClusterHaFeatures(ref bool? haEnabled,
                                                 bool? haAdmissionControlEnabled,
                                                 int? haFailoverLevel,
                                                 HARestartPriority? haRestartPriority,
                                                  HAIsolationResponse? haIsolationResponse,
                                                 VIAutomation client)
      {
         // Any HA sub-setting triggers the check. When all of them are null, haEnabled is passed
         // through unchanged.
         if (haAdmissionControlEnabled != null ||
             haFailoverLevel != null ||
             haRestartPriority != null ||
             haIsolationResponse != null
             )
         {
            // Only an explicit false conflicts with a sub-setting. For example, haEnabled false
            // with haFailoverLevel 2 throws InvalidArgument.
            if (haEnabled != null && haEnabled.Value != true)
            {
               throw new EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument(
                  "Client20_VmHostServiceImpl_CheckClusterHaFeatures_InvalidHaState",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                  Resources.Strings.Client20_VmHostServiceImpl_CheckClusterHaFeatures_InvalidHaState,
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error,
                  null,
                  null,
                  null,
                  client.ConnectionId,
                  null,
                  null,
                  null,
                  null,
                  null);
            }
            // A null flag becomes true. For example, haEnabled null with haFailoverLevel 2 ends up
            // enabling HA in the spec, because the caller sees the updated ref value.
            haEnabled = true;
         }
      }

      /// <summary>
      ///   Check DRS customized settings. DRS has to be enabled
      /// </summary>
      private static void CheckClusterDrsFeatures(ref bool?     drsEnabled,
                                                  DrsAutomationLevel? drsAutomationLevel,
                                                  VIAutomation      client)
      {
         // Only the automation level depends on DRS; with no level given, drsEnabled is left as
         // passed.
         if (drsAutomationLevel != null)
         {
            // An explicit false combined with an automation level is rejected; null or true is
            // accepted.
            if (drsEnabled != null && drsEnabled.Value != true)
            {
               throw new EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument(
                  "Client20_VmHostServiceImpl_CheckClusterDrsFeatures_InvalidDrsState",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                  Resources.Strings.Client20_VmHostServiceImpl_CheckClusterDrsFeatures_InvalidDrsState,
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error,
                  null,
                  null,
                  null,
                  client.ConnectionId,
                  null,
                  null,
                  null,
                  null,
                  null);
            }
            // Forces DRS on so that an automation level given alone also enables DRS.
            drsEnabled = true;
         }
      }
      /// <summary>
      ///   Get DasConfigInfo
      /// </summary>
      private static ClusterDasConfigInfo GetDasConfigInfo(bool? haEnabled, bool? haAdmissionControlEnabled, int? haFailoverLevel)
      {

         // Only arguments that were supplied are copied, so absent ones stay unset in the partial
         // spec.
         var dasConfigInfo = new ClusterDasConfigInfo();
         if (haEnabled != null)
         {
            dasConfigInfo.Enabled = haEnabled.Value;
         }
         if (haAdmissionControlEnabled != null)
         {
            dasConfigInfo.AdmissionControlEnabled = haAdmissionControlEnabled.Value;
         }
         if (haFailoverLevel != null)
         {
            dasConfigInfo.FailoverLevel = haFailoverLevel.Value;
         }
         return dasConfigInfo;
      }


      /// <summary>
      ///   Get DasConfigInfo
      /// </summary>
      private static ClusterDasConfigInfo GetDasConfigInfo(bool? haEnabled,
                                                           bool? haAdmissionControlEnabled,
                                                           int? haFailoverLevel,
                                                           HARestartPriority? haRestartPriority,
                                                           HAIsolationResponse? haIsolationResponse)
      {

         var dasConfigInfo = new ClusterDasConfigInfo();
         // The default VM settings object is always attached, even when neither restart priority
         // nor isolation response is given, so the spec carries it empty in that case.
         dasConfigInfo.DefaultVmSettings = new ClusterDasVmSettings();
         if (haEnabled != null)
         {
            dasConfigInfo.Enabled = haEnabled.Value;
         }
         if (haAdmissionControlEnabled != null)
         {
            dasConfigInfo.AdmissionControlEnabled = haAdmissionControlEnabled.Value;
         }
         if (haFailoverLevel != null)
         {
            dasConfigInfo.FailoverLevel = haFailoverLevel.Value;
         }
         if (haRestartPriority != null)
         {
            // The API value is the enum name with only its first letter lowercased. For example, a
            // member named "Abc" becomes "abc".
            string haRestartPriorityLower = haRestartPriority.Value.ToString();
            dasConfigInfo.DefaultVmSettings.RestartPriority =
                haRestartPriorityLower[0].ToString().ToLower() + haRestartPriorityLower.Substring(1);
         }

         if (haIsolationResponse != null)
         {
            // The isolation response goes through HAIsolationResponseToApiType instead of the
            // string rewrite used for restart priority.
            dasConfigInfo.DefaultVmSettings.IsolationResponse = HAIsolationResponseToApiType(haIsolationResponse.Value);
         }
         return dasConfigInfo;
      }

      /// <summary>
      ///   Get DrsConfigInfo
      /// </summary>
      private static ClusterDrsConfigInfo GetDrsConfigInfo(bool? DrsEnabled, DrsAutomationLevel? DrsAutomationLevel)
      {

         // Parameter names shadow the DrsAutomationLevel type inside this method; only non-null
         // values are copied into the new info object.
         var drsConfigInfo = new ClusterDrsConfigInfo();

         if (DrsEnabled != null)
         {
            drsConfigInfo.Enabled = DrsEnabled.Value;
         }
         if (DrsAutomationLevel != null)
         {
            // The automation level is converted to the API's DrsBehavior type with
            // ConvertEnumNameBased.
            drsConfigInfo.DefaultVmBehavior = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertEnumNameBased<DrsBehavior>(DrsAutomationLevel.Value);
         }
         return drsConfigInfo;
      }


     
      #region MoveCluster

      /// <summary>
      /// Moves a cluster into another container and returns the move task; a datacenter destination
      /// is first replaced by its host folder.
      /// </summary>
      public TaskInterop MoveCluster(ClusterInterop toMove, VIContainerInterop destination, bool isRequestedAsync)
      {
         // These checks run before any server work: the connection, the cluster belonging to this
         // client, and the destination being a valid cluster container.
         this._client.ConnectivityService.TryVerifyIsConnected();
         SharedParameterHelper.AssertSameClient(toMove, this._client);
         SharedParameterHelper.AssertValidClusterContainer(destination);

         // Try to convert a datacenter to it's hosts folder.
         if (destination is EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter)
         {

            // Restricts the container lookup to folder results, so the "host" property resolves to
            // a Folder.
            Dictionary<Type, ManagedClassInfo> containerClassInfo = new Dictionary<Type, ManagedClassInfo>();
            containerClassInfo.Add(FolderImpl.ClassInfo.Type, FolderImpl.ClassInfo);

            ContainerGetter<FolderInterop> containerGetter = new ContainerGetter<FolderInterop>();
            // A datacenter cannot hold a cluster directly, so it is swapped for its host folder.
            destination = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.CollectStreamToList(containerGetter.Get(
               (VimClient)((EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop)destination).Client,
               new List<VIObjectInterop>(new VIObjectInterop[] { destination }),
               false,
               null,
               new string[] { "host" },
               containerClassInfo))[0];
         }
         // This runs after the datacenter is resolved, so the same-datacenter check compares
         // against the folder that will actually receive the cluster.
         AssertItemsAreInTheSameDatacenter(toMove, destination);
         var cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
            (Task) => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.MOVE_CLUSTER, isRequestedAsync));
         // The move itself is delegated to MoveIntoFolder, with the task labelled MOVE_CLUSTER.
         var result = MoveIntoFolder(toMove, destination, cmdletTaskInfoProvider);
         return result;
      }

      #endregion

      #region HA DRS Info
      /// <summary>
      /// Reads both flags in one property request. Both outputs default to false when the server
      /// returns no object or no property values.
      /// </summary>
      internal void GetClusterHAandDRSInfo(ManagedObjectReference clusterMoRef, out bool haEnabled, out bool drsEnabled)
      {
         ObjectContent[] propList = _client.MoService.GetMoPropertyList(clusterMoRef, ClusterImpl.ClassInfo.TypeName, new[] { "configuration.dasConfig.enabled", "configuration.drsConfig.enabled" });
         haEnabled = false;
         drsEnabled = false;
         if (propList != null && propList.Length > 0 && propList[0].PropSet != null && propList[0].PropSet.Length > 0)
         {
            // The first property value is read as the HA flag and the second as the DRS flag.
            haEnabled = (bool)propList[0].PropSet[0].Val;
            drsEnabled = (bool)propList[0].PropSet[1].Val;
         }
      }
      #endregion

      /// <summary>
      /// Returns the cluster's DRS rules that pass every supplied filter. A null filter does not
      /// restrict, and an empty list is returned when nothing matches.
      /// </summary>
      public List<DrsRuleInterop> GetDrsRule(ClusterInterop cluster, string[] nameList,
         IEnumerable<VirtualMachineInterop> vmList, VMHost[] hostList, ResourceSchedulingRuleType[] typeList)
      {
         var returnCollection = new List<DrsRuleInterop>();

         // get Moref list
         if (vmList != null)
         {
            // Only called when a VM filter is given.
            this.TryGetDrsRuleVMMoRefListByCluster(cluster, vmList);
         }

         //get Cluster Rule Info
         var clusterRuleInfo = GetClusterRuleInfo(cluster.Id);

         // Group info is fetched once up front because VM-host rules name VM and host groups
         // rather than members, and the matchers resolve them through it.
         var clusterGroupInfo = GetClusterGroupInfo(cluster.Id);

         // Any non-null host list, even an empty array, turns on host filtering. That excludes
         // every affinity and anti-affinity rule below, since those rules have no hosts.
         var filterVMHost = (!(hostList == null));

         if (clusterRuleInfo != null)
         {
            foreach (var targetClusterRuleInfo in clusterRuleInfo)
            {
               DrsRuleInterop drsInterop = null;
               // Rules must first match a name in nameList (any name when none is given), then their type and VM filters.
               // VM-host rules also match on hosts, resolved through the cluster's groups.
               if (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(nameList) || EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(nameList, targetClusterRuleInfo.Name))
               {
                  if (targetClusterRuleInfo is ClusterAffinityRuleSpec)
                  {
                     // Affinity and anti-affinity rules are both built with
                     // CreateClusterVmAffinityRule; they differ only in which VM matcher is used.
                     if (!filterVMHost && MatchDrsRuleByTypeList(targetClusterRuleInfo, typeList) && MatchDrsAffinityRuleByVmList((ClusterAffinityRuleSpec)targetClusterRuleInfo, vmList))
                        drsInterop = CreateClusterVmAffinityRule(this._client, cluster.Id, cluster.Uid, targetClusterRuleInfo);
                  }
                  else if (targetClusterRuleInfo is ClusterAntiAffinityRuleSpec)
                  {

         
                     if (!filterVMHost &&  MatchDrsRuleByTypeList(targetClusterRuleInfo, typeList) && MatchDrsAntiAffinityRuleByVmList((ClusterAntiAffinityRuleSpec)targetClusterRuleInfo, vmList))
                        drsInterop = CreateClusterVmAffinityRule(this._client, cluster.Id, cluster.Uid, targetClusterRuleInfo);
                  }

                  //VMHost
                  else if (targetClusterRuleInfo is ClusterVmHostRuleInfo)
                  {
                     // VM-host rules must pass the type, VM and host filters, each resolved
                     // against the cluster's group info.
                     if (MatchDrsRuleByTypeList(targetClusterRuleInfo , typeList) &&
                         MatchDrsVmHostAffinityRuleByVmList((ClusterVmHostRuleInfo)targetClusterRuleInfo, clusterGroupInfo, vmList) &&
                         MatchDrsVmHostAffinityRuleByHostList((ClusterVmHostRuleInfo)targetClusterRuleInfo, clusterGroupInfo, hostList))
                        drsInterop = CreateVMHostAffinityRule(this._client, cluster.Id, cluster.Uid, (ClusterVmHostRuleInfo)targetClusterRuleInfo, clusterGroupInfo);
                  }

               }

               // Rules of any other type, or those that fail a filter, leave drsInterop null and
               // are skipped.
               if (drsInterop != null) returnCollection.Add(drsInterop);
            }
         }
         // Empty when the cluster has no rules or none pass the filters; null is never returned.
         return returnCollection;
      }



   }
}
