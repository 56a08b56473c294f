using System;
using System.Collections.Generic;
using System.Linq;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10.Task;

using DrsRecommendationImpl = EvteTo.VimAutomation.ViCore.Impl.V1.Cluster.DrsRecommendationImpl;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Cluster placement and load-balancing service bound to one client connection; rule VM lists
   /// from another connection are reported, never mixed in.
   /// </summary>
   public partial class ComputeResourceServiceImpl : ComputeResourceService
   {

      /// <summary>
      /// Get the instance of the cluster host group by name.
      /// </summary>
      /// <param name="groupName">The name of the host group.</param>
      /// <param name="groupInfoList">The list containing all the cluster group info.</param>
      /// <returns>Returns the cluster host group info that matches the cluster host filter criteria.</returns>
      private static ClusterHostGroup GetHostGroupByName(string groupName, IEnumerable<ClusterGroupInfo> groupInfoList)
      {
         // Stays null when the list is null or no host group matches, so callers must handle a
         // missing group.
         ClusterHostGroup clusterHostGroup = null;

         if (groupInfoList != null)
         {
            foreach (ClusterGroupInfo groupInfo in groupInfoList)
            {
               // The type test keeps a VM group of the same name from matching; names compare
               // ignoring case, and the first match wins.
               if (groupInfo is ClusterHostGroup && String.Equals(groupInfo.Name, groupName, StringComparison.OrdinalIgnoreCase))
               {
                  clusterHostGroup = (ClusterHostGroup)groupInfo;
                  break;
               }
            }
         }

         return clusterHostGroup;
      }

      /// <summary>
      /// Get the instance of the cluster VM group by name.
      /// </summary>
      /// <param name="groupName">The name of the VM group.</param>
      /// <param name="groupInfoList">The list containing all the cluster group info.</param>
      /// <returns>Returns the cluster VM group info whose name matches the specified group name.</returns>
      private static ClusterVmGroup GetVmGroupByName(string groupName, IEnumerable<ClusterGroupInfo> groupInfoList)
      {
         ClusterVmGroup clusterVmGroup = null;

         if (groupInfoList != null)
         {
            foreach (ClusterGroupInfo groupInfo in groupInfoList)
            {
               // The type test keeps a host group of the same name from matching; names compare
               // ignoring case, and the first match wins.
               if (groupInfo is ClusterVmGroup && String.Equals(groupInfo.Name, groupName, StringComparison.OrdinalIgnoreCase))
               {
                  clusterVmGroup = (ClusterVmGroup)groupInfo;
                  break;
               }
            }
         }

         return clusterVmGroup;
      }

      /// <summary>
      /// Check whether the rule matches the filter host list.
      /// </summary>
      /// <param name="vmHostRuleInfo">The cluster VM-host rule info to match.</param>
      /// <param name="groupInfoList">The list containing all the cluster group info.</param>
      /// <param name="hostList">The filter host list.</param>
      /// <returns>Returns true if the rule matches any host in the filter host list.</returns>
      private static Boolean MatchDrsVmHostAffinityRuleByHostList(ClusterVmHostRuleInfo vmHostRuleInfo, IEnumerable<ClusterGroupInfo> groupInfoList, VMHost[] hostList)
      {
         // A null host filter means no filtering, so every rule matches.
         Boolean result = true;

         if (hostList != null)
         {
            // Once a filter is given, the rule matches only if some filter host is in its affine
            // or anti-affine host group.
            result = false;
            ClusterHostGroup affineHostGroup = GetHostGroupByName(vmHostRuleInfo.AffineHostGroupName, groupInfoList);
            ClusterHostGroup antiAffineHostGroup = GetHostGroupByName(vmHostRuleInfo.AntiAffineHostGroupName, groupInfoList);
            // Either group name may be unset or unresolved; a null array is skipped, and a rule
            // with neither group matches no filtered host.
            ManagedObjectReference[] affineHosts = null;
            ManagedObjectReference[] antiAffineHosts = null;

            if (affineHostGroup != null)
            {
               affineHosts = affineHostGroup.Host;
            }

            if (antiAffineHostGroup != null)
            {
               antiAffineHosts = antiAffineHostGroup.Host;
            }

            foreach (VMHost filterHost in hostList)
            {
               ManagedObjectReference hostMoRef = null;

               if (affineHosts != null)
               {
                  hostMoRef = Array.Find(affineHosts, delegate(ManagedObjectReference hostMoRef2)
                  {
                     String hostMoRefStringId = InteropHelper.ConvertToStringId(hostMoRef2);

                     // Host ids compare as string ids, ignoring case, so a reference must be
                     // turned into the same id form as VMHost.Id.
                     return hostMoRefStringId.Equals(filterHost.Id, StringComparison.OrdinalIgnoreCase);
                  });
               }

               // The anti-affine group is searched only when the host is not already in the affine
               // group.
               if (hostMoRef == null && antiAffineHosts != null)
               {
                  hostMoRef = Array.Find(antiAffineHosts, delegate(ManagedObjectReference hostMoRef2)
                  {
                     String hostMoRefStringId = InteropHelper.ConvertToStringId(hostMoRef2);

                     return hostMoRefStringId.Equals(filterHost.Id, StringComparison.OrdinalIgnoreCase);
                  });
               }

               if (hostMoRef != null)
               {
                  result = true;
                  break;
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Check whether the rule matches the filter DRS rule type list.
      /// </summary>
      /// <param name="ruleInfo">The cluster rule info to match.</param>
      /// <param name="typeList">The filter DRS rule type list.</param>
      /// <returns>Returns true if the rule matches any DRS rule type in the filter DRS rule type list.</returns>
      private static Boolean MatchDrsRuleByTypeList(ClusterRuleInfo ruleInfo, ResourceSchedulingRuleType[] typeList)
      {
         // A null type filter matches every rule; an empty array matches none, because FindIndex
         // then returns -1.
         Boolean result = true;

         if (typeList != null)
         {
            result = Array.FindIndex(typeList, delegate(ResourceSchedulingRuleType type)
            {
               Boolean isMatched = false;

               // A type without a case leaves isMatched false, so it never matches any rule.
               switch (type)
               {
               case ResourceSchedulingRuleType.VMAffinity:
                  isMatched = ruleInfo is ClusterAffinityRuleSpec;
                  break;
               case ResourceSchedulingRuleType.VMAntiAffinity:
                  isMatched = ruleInfo is ClusterAntiAffinityRuleSpec;
                  break;
               case ResourceSchedulingRuleType.VMHostAffinity:
                  isMatched = ruleInfo is ClusterVmHostRuleInfo;
                  break;
               }

               return isMatched;
            }) > -1;
         }

         return result;
      }

      /// <summary>
      /// Check whether the DRS rule has any conflict with all exiting DRS VM rules in the cluster.
      /// </summary>
      /// <param name="rule">The DRS rule that is going to be created.</param>
      /// <param name="ruleInfoList">The list containing all existing DRS VM rules in the cluster.</param>
      private void CheckDrsRuleForConflicts(DrsRule rule, IEnumerable<ClusterRuleInfo> ruleInfoList)
      {
         List<String> invalidExistingRuleNames = new List<String>();

         foreach (ClusterRuleInfo ruleInfo in ruleInfoList)
         {
            // Skip the rule when:
            // 1. The existing rule has the same rule key as the rule that is going to be created.
            // 2. The existing rule is disabled.
            if (!(ruleInfo.Key == rule.Key) || !ruleInfo.Key.HasValue)
            {
               // Only enabled rules take part; a null Enabled counts as disabled.
               if (ruleInfo.Enabled != null && ruleInfo.Enabled.Value == true)
               {
                  Boolean hasConflict;

                  // Get the VM IDs from the existing affinity/anti-affinity rule spec  
                  List<String> vmList = new List<String>();

                  if (ruleInfo is ClusterAffinityRuleSpec)
                  {
                     foreach (ManagedObjectReference vm in ((ClusterAffinityRuleSpec)ruleInfo).Vm)
                     {
                        vmList.Add(InteropHelper.ConvertToStringId(vm));
                     }

                     // Any type other than AFFINITY is cast as an anti-affinity rule, so a VM-host
                     // rule here would fail the cast.
                     if (rule.Type == ResourceSchedulingRuleType.VMAffinity)
                     {
                        hasConflict = CheckAffinityDrsRuleForConflict((DrsVMAffinityRule)rule, vmList);
                     }
                     else
                     {
                        hasConflict = CheckAntiAffinityDrsRuleForConflict((DrsVMAntiAffinityRule)rule, vmList);
                     }
                  }
                  else if (ruleInfo is ClusterAntiAffinityRuleSpec)
                  {
                     foreach (ManagedObjectReference vm in ((ClusterAntiAffinityRuleSpec)ruleInfo).Vm)
                     {
                        vmList.Add(InteropHelper.ConvertToStringId(vm));
                     }

                     // A new affinity rule conflicts when it holds both VMs the existing
                     // anti-affinity rule keeps apart (the same test as the anti-affinity check,
                     // sides swapped); a new anti-affinity rule never conflicts with an existing
                     // anti-affinity rule.
                     if (rule.Type == ResourceSchedulingRuleType.VMAffinity)
                     {
                        var affinityVmIds = ((DrsVMAffinityRule)rule).VMIds;
                        hasConflict = vmList.FindAll(id => Array.IndexOf(affinityVmIds, id) >= 0).Count > 1;
                     }
                     else
                     {
                        hasConflict = false;
                     }
                  }
                  else
                  {
                     // Existing VM-host rules and other rule kinds never count as conflicts.
                     hasConflict = false;
                  }

                  if (hasConflict)
                  {
                     invalidExistingRuleNames.Add(ruleInfo.Name);
                  }
               }
            }
         }

         // All conflicting names go into one non-terminating error, for example "Rule A, Rule B",
         // so the caller goes on.
         if (invalidExistingRuleNames.Count > 0)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_CheckDrsRuleForConflicts_InvalidRule", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, rule.Name, String.Join(", ", invalidExistingRuleNames.ToArray())));
         }
      }

      /// <summary>
      /// Check whether the affinity DRS rule has any conflict with the specified list of affinity DRS VM rule.
      /// </summary>
      /// <param name="rule">The affinity DRS rule that is going to be created.</param>
      /// <param name="vmList">The list of VM ids in an affinity DRS VM rule.</param>
      private static Boolean CheckAffinityDrsRuleForConflict(DrsVMAffinityRule rule, ICollection<String> vmList)
      {
         Boolean hasConflict = false;
         // Conflict means any single shared VM, for example new {vm-1, vm-9} against existing
         // {vm-1, vm-2} conflicts.
         List<String> vmIds = new List<String>(rule.VMIds);

         foreach (String vmId in vmIds)
         {
            if (vmList.Contains(vmId))
            {
               hasConflict = true;
               break;
            }
         }

         return hasConflict;
      }

      /// <summary>
      /// Check whether the anti-affinity DRS rule has any conflict with the specified list of affinity DRS VM rule.
      /// </summary>
      /// <param name="rule">The anti-affinity DRS rule that is going to be created.</param>
      /// <param name="affinityRuleVMList">The list of VM ids in an existing affinity DRS VM rule.</param>
      private static Boolean CheckAntiAffinityDrsRuleForConflict(DrsVMAntiAffinityRule rule, ICollection<String> affinityRuleVMList)
      {
         Boolean hasConflict = false;
         List<String> vmIds = new List<String>(rule.VMIds);

         // Two or more of the rule's VM ids in the existing list are a conflict; with fewer than
         // two ids it is never a conflict.
         if (vmIds.Count > 1)
         {
            hasConflict = vmIds.FindAll(affinityRuleVMList.Contains).Count > 1;
         }

         return hasConflict;
      }

      /// <summary>
      /// Try to get the MoRef list of the VMs that are in the cluster and match the specified filtering criteria.
      /// </summary>
      /// <param name="cluster">The cluster from which the VMs are retrieved.</param>
      /// <param name="vmList">The VM filtering criteria.</param>
      /// <returns>The list of the VMs that are in the cluster and match the specified filtering criteria.</returns>
      private List<ManagedObjectReference> TryGetDrsRuleVMMoRefListByCluster(ClusterInterop cluster, IEnumerable<VirtualMachineInterop> vmList)
      {
         List<ManagedObjectReference> vmIdList = new List<ManagedObjectReference>();
         List<ClusterInterop> clusterList = new List<ClusterInterop>();

         // One-element list, because ApplyVmFilter takes a cluster list.
         clusterList.Add(cluster);

         foreach (VirtualMachineInterop vm in vmList)
         {
            if (vm.Client.Equals(cluster.Client))
            {
               // Errors from the filter call are collected here instead of written out, so the
               // empty-result branch below can tell a lookup failure from a VM that lies outside
               // the cluster.
               StandardErrorCallback callback = new StandardErrorCallback(null).SetCollectedType(typeof(Exception)).SetPassThroughType(typeof(Exception));
               List<ClusterInterop> returnedClusterList;

               using (new ErrorCallbackScope(callback))
               {
                  // We can not differentiate between VM not found error and VM not in the cluster error, so check whether the VM is in the cluster first
                  returnedClusterList = CommonUtil.CollectStreamToList(_client.InventoryService.ApplyVmFilter(clusterList, new VirtualMachineInterop[] { vm }));
               }

               // The returned cluster must be this cluster; an empty list or another cluster means
               // the VM is left out.
               if (returnedClusterList.Count > 0 && returnedClusterList[0].Id == cluster.Id)
               {
                  vmIdList.Add(InteropHelper.ConvertToMoRef(vm.Id));
               }
               else if (callback.CollectedErrors.Count == 0)
               { // If VM is not found error is not from interop layer      
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryGetDrsRuleVMMoRefListByCluster_InvalidVMCluster", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, vm.Name, cluster.Name));
               }
            }
            else
            { // VMs from different vCenter servers other than the cluster vCenter
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryGetDrsRuleVMMoRefListByCluster_InvalidClient", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, null, vm.Name, cluster.Name));
            }
         }

         return vmIdList;
      }

      /// <summary>
      /// Try to get the MoRef list of VMs in the DRS rule and also match the specified VM filter criteria.
      /// </summary>
      /// <param name="rule">The DRS rule from which the VMs are retrieved.</param>
      /// <param name="vmList">The VM filtering criteria.</param>
      /// <returns>The list of VMs that are in the DRS rule and match the specified filtering criteria.</returns>
      private List<ManagedObjectReference> TryGetDrsRuleVMMoRefListByRule(DrsRuleInterop rule, IEnumerable<VirtualMachineInterop> vmList)
      {
         List<ManagedObjectReference> vmIdList = new List<ManagedObjectReference>();
         // The rule's cluster is fetched by id first; if none comes back, it throws before any VM
         // is checked.
         List<ClusterInterop> clusterList = _client.InventoryService.GetCluster(new String[] { rule.Cluster.Id }, null, null, true, null, null);

         if (clusterList.Count > 0)
         {
            foreach (VirtualMachineInterop vm in vmList)
            {
               if (vm.Client.Equals(rule.Client))
               {
                  StandardErrorCallback callback = new StandardErrorCallback(null).SetCollectedType(typeof(Exception)).SetPassThroughType(typeof(Exception));
                  List<ClusterInterop> returnedClusterList;

                  using (new ErrorCallbackScope(callback))
                  {
                     // We can not differentiate between VM not found error and VM not in the cluster error, so check whether the VM is in the cluster first
                     returnedClusterList = CommonUtil.CollectStreamToList(_client.InventoryService.ApplyVmFilter(clusterList, new VirtualMachineInterop[] { vm }));
                  }

                  // Unlike the cluster variant, any returned cluster is accepted here without
                  // comparing its id.
                  if (returnedClusterList.Count > 0)
                  {
                     vmIdList.Add(InteropHelper.ConvertToMoRef(vm.Id));
                  }
                  else if (callback.CollectedErrors.Count == 0)
                  { // If VM is not found error is not from interop layer   
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryGetDrsRuleVMMoRefListByRule_InvalidVMCluster", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, vm.Name, rule.Name));
                  }
               }
               else
               { // VMs from different vCenter servers other than the cluster vCenter
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryGetDrsRuleVMMoRefListByRule_InvalidClient", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, null, vm.Name, rule.Name));
               }
            }
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_TryValidateCluster_ClusterNotFound", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, rule.Cluster.Id);
         }

         return vmIdList;
      }

      /// <summary>
      /// Try to validate the number of VMs for affinity/anti-affinity rule creation.
      /// </summary>
      /// <param name="vmList">The VM list for creating the affinity/anti-affinity rule.</param>
      /// <param name="keepTogether">Whether the intended rule is a keep-together rule. Otherwise it will be check as anti-affinity rule.</param>
      private void TryValidateDrsRuleVMCount(List<ManagedObjectReference> vmList, Boolean keepTogether)
      {
         // Every rule needs at least two VMs; the error id changes only for the exact-two case.
         Boolean isValid = false;
         String errorId = "Client20_ComputeResourceServiceImpl_TryValidateDrsRuleVMCount_InvalidVmCount";

         if (keepTogether)
         { // Affinity rule
            isValid = vmList.Count >= 2;
         }
         else
         { // Anti-affinity rule
            // Check vCenter version first, only vCenter prior to 4.1 requires exactly 2 VMs for anti-affinity rule
            if (!_client.ConnectivityService.IsApiVersionSupported(4, 1))
            {
               isValid = vmList.Count == 2;
               errorId = "Client20_ComputeResourceServiceImpl_TryValidateDrsRuleVMCount_AntiAffinityRule_InvalidVmCount";
            }
            else
            {
               isValid = vmList.Count >= 2;
            }
         }

         if (!isValid)
         {
            throw ExceptionHelper.CreateClientSideException(errorId, ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, null);
         }
      }

    #region ComputeResourceService Methods
    /// <summary>
    /// Gets DRS recommendations.
    /// </summary>
    /// <param name="cluster">Cluster for which to get the recommendations.</param>
    /// <param name="refresh">Whether the method should request the recommendations to be
    ///    refreshed.</param> 
    /// <param name="priorityList">Filtering option for the returned recommendations.</param>
    /// <returns>A list of DrsRecommendationInterop containing DRS recommendations.</returns>
    public List<DrsRecommendationInterop> GetDrsRecommendation(ClusterInterop cluster, IList<Int32> priorityList, Boolean refresh)
    {
       List<DrsRecommendationInterop> filteredRecommendation = new List<DrsRecommendationInterop>();

       // Throws below API 2.5 before the server is contacted.
       _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);
       EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;

       ManagedObjectReference mor = InteropHelper.ConvertToMoRef(cluster.Id);
       // A fresh managed object view is built from the cluster id, so the recommendation property
       // must be loaded explicitly below.
       ClusterComputeResource ccr = new ClusterComputeResource(client, mor);
       try
       {
          if (refresh)
          {
             // Refresh runs before the property read, so the read sees the new recommendations.
             ccr.RefreshRecommendation();
          }

          ccr.UpdateViewData(new[] { "recommendation" });
       }
       catch (Exception e)
       {
          // Server and transport failures become a single client error with this id.
          throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_GetDrsRecommendation_ViNetException", e);
       }

       // Null when the cluster has no recommendations, and then an empty list is returned.
       ClusterRecommendation[] recommendations = ccr.Recommendation;
       if (recommendations != null)
       {
          foreach (ClusterRecommendation recommendation in recommendations)
          {
             // The filter works on priority, not raw rating, so priorityList must hold converted
             // priority values; a null list keeps all.
             Int32 priority = DrsRecommendationImpl.ConvertRatingToPriority(recommendation.Rating);

             if (priorityList == null || priorityList.Contains(priority))
             {
                filteredRecommendation.Add(new DrsRecommendationImpl(recommendation, cluster.Uid, _client));
             }
          }
       }

       return filteredRecommendation;
    }

    /// <summary>
    /// Applies a DRS recommendation.
    /// </summary>
    /// <param name="recommendation">Recommendation to apply.</param>
    /// <param name="isRequestedAsync">Whether the requested operation should be asynchronous 
    /// (returns a task) or synchronous (does not return until the operation has completed).</param>
    /// <returns>A task object representing the asynchronous operation.</returns>
    public TaskInterop ApplyDrsRecommendation(DrsRecommendationInterop recommendation, Boolean isRequestedAsync)
    {
       _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);
       EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

       // The cluster object is built before the task starts and captured by the delegate.
       ManagedObjectReference mor = InteropHelper.ConvertToMoRef(recommendation.ClusterId);
       ClusterComputeResource cluster = new ClusterComputeResource(vimClient, mor);

       // The delegate always returns null, so the task carries no result object.
       return ClientSideTaskImpl.Run(Impl.Resources.Strings.Client20_ComputeResourceServiceImpl_ApplyDrsRecommendation_TaskName, null, delegate(ClientSideTask task, Object tag)
       {
          try
          {
             cluster.ApplyRecommendation(recommendation.Key);
          }
             // For VimException we only catch invalid argument exception because it is valid
             // exception that can be thrown and which thrown only when invalid argument is
             // passed. 
          catch (EvteTo.Vim.VimException vimException)
          {
             // An invalid argument fault is reported as a non-fatal error on the recommendation;
             // other Vim faults are rethrown and pass by the generic handler below, which only
             // catches exceptions from the try block.
             if (vimException.MethodFault is EvteTo.Vim.InvalidArgument)
             {
                CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_ComputeResourceServiceImpl_ApplyDrsRecommendation_InvalidArgument", ErrorCategory.InvalidArgument, recommendation, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId, recommendation.Recommendation));
             }
             else
             {
                throw;
             }
          }
          catch (Exception vimException)
          {
             // Any other failure is converted, marked fatal and reported through the error service
             // instead of thrown out of the task.
             ViError viError = _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_ApplyDrsRecommendation_ViNetException", vimException);
             viError.Severity = VimExceptionSeverity.Fatal;
             CoreServiceFactory.CoreService.ErrorService.ProcessError(viError);
          }

          return null;
       });
    }
    #endregion
    }
}
