/*
 * Creates, edits and removes VM affinity and anti-affinity DRS rules on a cluster, and turns the
 * cluster's raw rule and group data into rule objects. Each public operation first validates its
 * input. It then builds a ClusterConfigSpec holding a single ClusterRuleSpec (add, edit or remove)
 * and starts ReconfigureCluster_Task on the cluster. The returned server task is wrapped in a
 * client-side task whose completion callback re-reads the cluster's "configuration.rule" property
 * to build the result object. The callback for an edit finds the rule by key, and the callback for
 * a new rule finds it by name and VM list. The private helpers read rule and group properties
 * through _client.MoService, convert them to interop rule objects, and test whether a rule's VMs
 * overlap a caller-supplied VM list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using SdkExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class ComputeResourceServiceImpl : ComputeResourceService
    {
        /// <summary>
        /// Edits an existing affinity or anti-affinity rule in place and returns a task whose
        /// result is the rule as re-read from the server. A null name keeps the current name, a
        /// null vmList keeps the current VM set, and enabled is passed through as given.
        /// </summary>
        public TaskInterop SetDrsRule(DrsRuleInterop rule, string name, bool? enabled, IEnumerable<VirtualMachineInterop> vmList, bool isRequestedAsync)
        {
            // Only the two VM-to-VM rule kinds can be edited here; any other rule kind, including
            // null, is rejected before the server is contacted.
            if (!(rule is DrsVMAffinityRule) && !(rule is DrsVMAntiAffinityRule))
            {
                throw ExceptionHelper.NewInvalidArgument("ViCore_ComputeResourceServiceImpl_SetDrsRule_UnsupportedRuleType", "rule", new string[0]);
            }
            
            // Fails early if the cluster cannot be found or has DRS turned off, so no reconfigure
            // task is started for an unusable cluster.
            TryValidateDrsRuleCluster(rule.Cluster.Id);
            
            // The edit operation tells the server to replace the rule that has the same key, which
            // is set on Info further down.
            var configChange = new ClusterRuleSpec { Operation = ArrayUpdateOperation.edit };
            
            var vmMoList = new List<ManagedObjectReference>();
            if (vmList != null)
            {
                // The new VMs are resolved against the rule and their count is checked against the
                // rule's kind; affinity is signalled by passing true.
                vmMoList = TryGetDrsRuleVMMoRefListByRule(rule, vmList);
                TryValidateDrsRuleVMCount(vmMoList, rule.Type == ResourceSchedulingRuleType.VMAffinity);
            }

            // When either the name or the VM list is missing, the stored rule is fetched again so
            // the missing values can be copied from the server's copy. If no rule with this key
            // exists any more, this throws RuleNotFound.
            if (String.IsNullOrEmpty(name) || vmMoList.Count == 0)
            {
                rule = UpdateDrsRuleData(rule);
            }

            if (rule.Type == ResourceSchedulingRuleType.VMAffinity)
            {
                var drsVmAffinityRule = (DrsVMAffinityRuleInterop) rule;
                // Uses the caller's VMs when any were resolved, otherwise keeps the VM ids the
                // rule already has.
                var vmIds = vmMoList.Count > 0 ? vmMoList.ToArray() : InteropHelper.ConvertToMoRef(drsVmAffinityRule.VMIds);
                configChange.Info = new ClusterAffinityRuleSpec { Vm = vmIds };
            }
            else if (rule.Type == ResourceSchedulingRuleType.VMAntiAffinity)
            {
                var drsVmAntiAffinityRule = (DrsVMAntiAffinityRuleInterop) rule;
                var vmIds = vmMoList.Count > 0 ? vmMoList.ToArray() : InteropHelper.ConvertToMoRef(drsVmAntiAffinityRule.VMIds);
                configChange.Info = new ClusterAntiAffinityRuleSpec { Vm = vmIds };
            }
            // The key must match the stored rule for the edit to take effect; Name and Enabled are
            // filled after the type-specific spec is created, because Info is replaced by that
            // spec.
            configChange.Info.Name = String.IsNullOrEmpty(name) ? rule.Name : name;
            configChange.Info.Key = rule.Key;
            configChange.Info.Enabled = enabled;

            var clusterConfigSpec = new ClusterConfigSpec { RulesSpec = new[] { configChange } };

            // The task info provider labels the wrapped task as a Set DRS rule operation and
            // records whether the caller asked for async execution.
            var taskInfo = new CmdletTaskInfoProvider(a => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_DRSRULE, isRequestedAsync));

            var clusterMoRef = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(rule.Cluster.Id));
            TaskInterop viTaskinterop;
            try
            {
                // The second argument, true, asks the server to apply the spec as a modification
                // of the current configuration rather than a full replacement of it.
                ManagedObjectReference taskResult = clusterMoRef.ReconfigureCluster_Task(clusterConfigSpec, true);
                viTaskinterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskResult, "Task"), taskInfo);
            }
            catch (Exception ex)
            {
                // Any failure while starting the task or looking it up is converted into a client
                // error carrying this message id.
                throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_SetDrsRule_ViError", ex);
            }

            // The callback runs after the server task completes and produces the task's result; it
            // returns null if the edited rule is no longer found by key.
            return ClientSideTaskImpl.Run(null, viTaskinterop, null,
                (a, c) =>
                {
                    DrsRuleInterop updatedRuleInterop = null;

                    var ruleInfoList = GetClusterRuleInfo(rule.Cluster.Id);
                    foreach (var ruleInfo in ruleInfoList)
                    {
                        // Matching is by key only, and a rule with a null key never matches. The
                        // first key match ends the search whether or not it is a VM-to-VM rule.
                        if (ruleInfo.Key == rule.Key &&  ruleInfo.Key != null)
                        {
                            if (!(ruleInfo is ClusterAffinityRuleSpec) && !(ruleInfo is ClusterAntiAffinityRuleSpec))
                            {
                                break;
                            }
                            
                            updatedRuleInterop = CreateClusterVmAffinityRule(_client, rule.Cluster.Id, rule.Cluster.Uid, ruleInfo);
                            break;
                        }
                    }

                    if (updatedRuleInterop != null)
                    {
                        // The refreshed rule is compared with the full rule list so that conflicts
                        // with other rules are reported after the edit.
                        CheckDrsRuleForConflicts(updatedRuleInterop, ruleInfoList);
                    }

                    return updatedRuleInterop;
                });
        }

        /// <summary>
        /// Adds a new rule to the cluster: keepTogether true builds an affinity rule, false an
        /// anti-affinity rule. The returned task's result is the new rule as found on the server,
        /// or null if it cannot be identified.
        /// </summary>
        public TaskInterop NewDrsRule(ClusterInterop cluster, string name, bool enabled, bool keepTogether, IEnumerable<VirtualMachineInterop> vmList, bool isRequestedAsync)
        {
            TryValidateDrsRuleCluster(cluster.Id);

            var configChange = new ClusterRuleSpec { Operation = ArrayUpdateOperation.add };

            // The VMs are resolved against the cluster and their count is validated for the chosen
            // rule kind before any spec is built.
            var vmMoList = TryGetDrsRuleVMMoRefListByCluster(cluster, vmList);
            TryValidateDrsRuleVMCount(vmMoList, keepTogether);
            if (keepTogether)
            {
                configChange.Info = new ClusterAffinityRuleSpec { Vm = vmMoList.ToArray() };
            }
            else
            {
                configChange.Info = new ClusterAntiAffinityRuleSpec { Vm = vmMoList.ToArray() };
            }
            // No key is set because the server assigns one on add; the callback therefore has to
            // find the new rule by name instead.
            configChange.Info.Name = name;
            configChange.Info.Enabled = enabled;

            var clusterConfigSpec = new ClusterConfigSpec { RulesSpec = new[] { configChange } };

            var taskInfo = new CmdletTaskInfoProvider(a => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.NEW_DRSRULE, isRequestedAsync));

            var clusterMoRef = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(cluster.Id));
            TaskInterop viTaskinterop;
            try
            {
                ManagedObjectReference taskResult = clusterMoRef.ReconfigureCluster_Task(clusterConfigSpec, true);
                viTaskinterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskResult, "Task"), taskInfo);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_NewDrsRule_ViError", ex);
            }

            return ClientSideTaskImpl.Run(null, viTaskinterop, null,
                (a, c) =>
                {
                    DrsRuleInterop createdRuleInterop = null;

                    var ruleInfoList = GetClusterRuleInfo(cluster.Id);
                    // Walks the rule list from the end, so among rules sharing the requested name
                    // the last one listed is examined first. For example, with 5 rules the indices
                    // visited are 4, 3, 2, 1, 0.
                    for (var index = ruleInfoList.Length; index > 0; index--)
                    {
                        var ruleInfo = ruleInfoList[index - 1];
                        // Only the first name match found from the end is considered: whether or
                        // not its VMs match, the loop stops there.
                        if (ruleInfo.Name.Equals(name))
                        {
                            if (ruleInfo is ClusterAffinityRuleSpec)
                            {
                                // The VM check guards against picking up a different, older rule
                                // that happens to share the name; a null vmList counts as a match.
                                if (MatchDrsAffinityRuleByVmList((ClusterAffinityRuleSpec)ruleInfo, vmList))
                                {
                                    createdRuleInterop = CreateClusterVmAffinityRule(_client, cluster.Id, cluster.Uid, ruleInfo);
                                }
                            }
                            else if (ruleInfo is ClusterAntiAffinityRuleSpec &&
                                     MatchDrsAntiAffinityRuleByVmList((ClusterAntiAffinityRuleSpec) ruleInfo, vmList))
                            {
                                createdRuleInterop = CreateClusterVmAffinityRule(_client, cluster.Id, cluster.Uid, ruleInfo);
                            }

                            // A name match of the wrong kind or with none of the requested VMs
                            // leaves the result null and ends the search.
                            if (createdRuleInterop == null)
                            {
                                break;
                            }
                            CheckDrsRuleForConflicts(createdRuleInterop, ruleInfoList);
                            
                            break;
                        }
                    }
                    return createdRuleInterop;
                });
        }
        
        /// <summary>
        /// Throws a client-side InvalidArgument error when the cluster id cannot be resolved or the
        /// cluster has DRS disabled; returns normally otherwise.
        /// </summary>
        private void TryValidateDrsRuleCluster(string clusterId)
        {
            ClusterInterop cluster = null;
            try
            {
                // Only VimException is translated into ClusterNotFound below; other exceptions
                // pass through to the caller unchanged.
                cluster = _client.MoService.GetMoById<ClusterInterop>(clusterId);
            }
            catch (VimException ex)
            {
                throw SdkExceptionHelper.CreateClientSideException(
                    "Client20_ComputeResourceServiceImpl_TryValidateCluster_ClusterNotFound",
                    ErrorCategory.InvalidArgument,
                    null,
                    ex,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    new object[] {
                        clusterId
                    });
            }

            // If the lookup returned null without throwing, the DRS check is skipped.
            if (cluster != null && !cluster.DrsEnabled)
            {
                throw SdkExceptionHelper.CreateClientSideException(
                    "Client20_ComputeResourceServiceImpl_TryValidateCluster_DrsNotEnabled",
                    ErrorCategory.InvalidArgument,
                    cluster,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    new object[] {
                        cluster.Name
                    });
            }
        }

        /// <summary>
        /// Removes a VM-to-VM rule from its cluster; the returned task has no result object.
        /// </summary>
        public TaskInterop RemoveDrsRule(DrsRuleInterop rule, bool isRequestedAsync)
        {
            if (!(rule is DrsVMAffinityRule) && !(rule is DrsVMAntiAffinityRule))
            {
                throw ExceptionHelper.NewInvalidArgument("ViCore_ComputeResourceServiceImpl_RemoveDrsRule_UnsupportedRuleType", "rule", new string[0]);
            }
            
            var configChange = new ClusterRuleSpec { Operation = ArrayUpdateOperation.remove };
            // The key is taken from the caller's rule before the refresh below replaces that
            // variable; the server removes the rule identified by this key.
            configChange.RemoveKey = rule.Key;

            // Query the cluster again to get the full rule.
            rule = UpdateDrsRuleData(rule);

            // The Info spec is filled from the refreshed rule's kind, VM ids, name and key so it
            // describes the rule being removed.
            if(rule.Type == ResourceSchedulingRuleType.VMAffinity)
            {
                var drsVmAffinityRule = (DrsVMAffinityRuleInterop)rule;
                configChange.Info = new ClusterAffinityRuleSpec { Vm = InteropHelper.ConvertToMoRef(drsVmAffinityRule.VMIds) };
            }
            else if(rule.Type == ResourceSchedulingRuleType.VMAntiAffinity)
            {
                var drsVmAntiAffinityRule = (DrsVMAntiAffinityRuleInterop)rule;
                configChange.Info = new ClusterAntiAffinityRuleSpec { Vm = InteropHelper.ConvertToMoRef(drsVmAntiAffinityRule.VMIds) };
            }

            configChange.Info.Name = rule.Name;
            configChange.Info.Key = rule.Key;

            var clusterConfigSpec = new ClusterConfigSpec { RulesSpec = new[] { configChange } };

            var taskInfo = new CmdletTaskInfoProvider(a => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_DRSRULE, isRequestedAsync));

            var clusterMoRef = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(rule.Cluster.Id));
            TaskInterop viTaskinterop;
            try
            {
                ManagedObjectReference taskResult = clusterMoRef.ReconfigureCluster_Task(clusterConfigSpec, true);
                viTaskinterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskResult, "Task"), taskInfo);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_RemoveDrsRule_ViError", ex);
            }

            // The callback returns null, so a successful removal yields no rule object.
            return ClientSideTaskImpl.Run(null, viTaskinterop, null,
                (a, c) => { return null; });
        }

        /// <summary>
        /// Returns a freshly built copy of the given rule from the cluster's current rule list,
        /// matched by key. Throws RuleNotFound, reported with the caller's rule name, if no
        /// VM-to-VM rule with that key exists.
        /// </summary>
        private DrsRuleInterop UpdateDrsRuleData(DrsRuleInterop rule)
        {
            DrsRuleInterop updatedRuleInterop = null;

            var ruleInfoList = GetClusterRuleInfo(rule.Cluster.Id);
            if (ruleInfoList != null)
            {
                foreach (var ruleInfo in ruleInfoList)
                {
                    if (ruleInfo.Key == rule.Key && ruleInfo.Key != null)
                    {
                        // A key that belongs to some other rule kind stops the search and leads to
                        // the RuleNotFound error below.
                        if (!(ruleInfo is ClusterAffinityRuleSpec) && !(ruleInfo is ClusterAntiAffinityRuleSpec))
                        {
                            break;
                        }

                        updatedRuleInterop = CreateClusterVmAffinityRule(_client, rule.Cluster.Id, rule.Cluster.Uid, ruleInfo);
                        break;
                    }
                }
            }

            if (updatedRuleInterop == null)
            {
                throw SdkExceptionHelper.CreateClientSideException(
                    "Client20_ComputeResourceServiceImpl_UpdateDrsRuleData_RuleNotFound",
                    ErrorCategory.InvalidArgument,
                    null,
                    null,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    new object[] {
                        rule.Name
                    });
            }

            return updatedRuleInterop;
        }

        /// <summary>
        /// Reads the cluster's "configuration.rule" property and returns it as an array of rule
        /// infos, or null when the query returns no object or no property.
        /// </summary>
        private ClusterRuleInfo[] GetClusterRuleInfo(String clusterId)
        {
            ClusterRuleInfo[] ruleInfo = null;

            //Get ClusterRuleInfo object of cluster
            var resultRulePropList = _client.MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(clusterId), ClusterImpl.ClassInfo.TypeName, new string[] { "configuration.rule" });

            if (resultRulePropList is object && resultRulePropList.Length > 0 && resultRulePropList[0].PropSet != null && resultRulePropList[0].PropSet.Length > 0)
            {
                // Only the first property of the first returned object is read, since exactly one
                // property was requested.
                var _ruleInfo = (ClusterRuleInfo[])resultRulePropList[0].PropSet[0].Val;
                ruleInfo = _ruleInfo;
            }

            return ruleInfo;
        }

        /// <summary>
        /// Reads the cluster's "configurationEx" property and returns its Group array, or null when
        /// the property or the extended configuration is missing.
        /// </summary>
        private ClusterGroupInfo[] GetClusterGroupInfo(String clusterId)
        {
            ClusterGroupInfo[] groupInfo = null;

            //Get ClusterGroupInfo object of cluster
            var resultGroupPropList = _client.MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(clusterId), ClusterImpl.ClassInfo.TypeName, new string[] { "configurationEx" });

            if  (resultGroupPropList is object && resultGroupPropList.Length > 0 && resultGroupPropList[0].PropSet != null && resultGroupPropList[0].PropSet.Length > 0)
            {
                var _groupPropList = (ClusterConfigInfoEx)resultGroupPropList[0].PropSet[0].Val;

                if(_groupPropList is object)
                {
                    groupInfo = _groupPropList.Group;
                }
            }

            return groupInfo;
        }

        /// <summary>
        /// helper method to create DRS VM Affinity Rule from ClusterRuleInfo
        /// </summary>
        private static DrsRuleInterop CreateClusterVmAffinityRule(VimClient client, string clusterId, string clusterUid,
            ClusterRuleInfo ruleInfo)
        {
            // A null ruleInfo is a caller error, reported as ArgumentNullException rather than as
            // a null result.
            if (ruleInfo is null)
            {
                throw new ArgumentNullException("ruleInfo");
            }

            // Stays null for any rule info that is neither an affinity nor an anti-affinity spec,
            // and that null is what gets returned.
            DrsRuleInterop rule = null;

            // Convert VMIds from ManagedObjectReference[] to string[] as needed by DRSVMAffinityRule class
            var vmIdlist = new List<string>();
            ManagedObjectReference[] vms = null;
            if (ruleInfo is ClusterAffinityRuleSpec)
            {
                vms = ((ClusterAffinityRuleSpec)ruleInfo).Vm;
            }
            else if (ruleInfo is ClusterAntiAffinityRuleSpec)
            {
                vms = ((ClusterAntiAffinityRuleSpec)ruleInfo).Vm;
            }

            // A rule with no VM list produces an empty id array rather than null.
            if (vms != null)
            {
                foreach (var vmId in vms)
                {
                    vmIdlist.Add(InteropHelper.ConvertToStringId(vmId));
                }
            }

            if (ruleInfo is ClusterAffinityRuleSpec)
            {

                // Key.Value throws InvalidOperationException if the key is null; the callers above
                // only pass rule infos whose key is non-null. A null Enabled or Mandatory flag is
                // reported as false.
                rule = new DrsVMAffinityRuleImpl(
                    client,
                    ruleInfo.Key.Value,
                    ruleInfo.Name,
                    ruleInfo.Enabled is null ? false : ruleInfo.Enabled.Value,
                    ruleInfo.Mandatory is null ? false : ruleInfo.Mandatory.Value,
                    clusterId,
                    clusterUid,
                    true,
                    vmIdlist.ToArray(),
                    ruleInfo
                    );
            }
            else if(ruleInfo is ClusterAntiAffinityRuleSpec)
            {
                // This constructor takes its arguments in a different order from the affinity one:
                // ruleInfo comes before the cluster uid, and the uid comes before the cluster id.
                rule = new DrsVMAntiAffinityRuleImpl(
                    client,
                    ruleInfo.Key.Value,
                    ruleInfo.Name,
                    ruleInfo.Enabled is null ? false : ruleInfo.Enabled.Value,
                    ruleInfo.Mandatory is null ? false : ruleInfo.Mandatory.Value,
                    ruleInfo,
                    clusterUid,
                    clusterId,
                    vmIdlist.ToArray()
                    );
            }

            return rule;
        }

        /// <summary>
        /// helper method to create DRS VM Host Affinity Rule from ClusterVmHostRuleInfo
        /// </summary>
        private static DrsVMHostAffinityRuleInterop CreateVMHostAffinityRule(
            VimClient client,
            string clusterId,
            string clusterUid,
            ClusterVmHostRuleInfo vmHostRuleInfo,
            IEnumerable<ClusterGroupInfo> groupInfoList)
        {
            // Convert VMHostAffinityRule data to string[] as needed by DrsVMHostAffinityRule class
            var affineHostGroup = GetHostGroupByName(vmHostRuleInfo.AffineHostGroupName, groupInfoList);
            // Each group is looked up by name in the cluster's group list; a rule may name only an
            // affine or only an anti-affine host group, so either lookup can come back empty.
            var antiAffineHostGroup = GetHostGroupByName(vmHostRuleInfo.AntiAffineHostGroupName, groupInfoList);
            var vmGroup = GetVmGroupByName(vmHostRuleInfo.VmGroupName, groupInfoList);

            // The id arrays stay null, not empty, when the group is missing or has no members, and
            // the rule object receives them as null.
            string[] affineHostIdList = null;
            if (affineHostGroup is object)
            {
                if (affineHostGroup.Host != null)
                {
                    var hostIdList = new List<string>();
                    foreach (var host in affineHostGroup.Host)
                    {
                        hostIdList.Add(InteropHelper.ConvertToStringId(host));
                    }
                    affineHostIdList = hostIdList.ToArray();
                }
            }

            string[] antiAffineHostIdList = null;
            if (antiAffineHostGroup is object)
            {
                if (antiAffineHostGroup.Host != null)
                {
                    var antiHostIdList = new List<string>();
                    foreach (var host in antiAffineHostGroup.Host)
                    {
                        antiHostIdList.Add(InteropHelper.ConvertToStringId(host));
                    }
                    antiAffineHostIdList = antiHostIdList.ToArray();
                }
            }

            string[] vmIdList = null;
            if (vmGroup is object)
            {
                if (vmGroup.Vm != null)
                {
                    var localVmIdList = new List<string>();
                    foreach (var vm in vmGroup.Vm)
                    {
                        localVmIdList.Add(InteropHelper.ConvertToStringId(vm));
                    }
                    vmIdList = localVmIdList.ToArray();
                }
            }

            // As with the VM-to-VM rules, a null key throws here, while null Enabled and Mandatory
            // flags become false.
            var rule = new DrsVMHostAffinityRuleImpl(
                vmHostRuleInfo.Key.Value,
                vmHostRuleInfo.Name,
                vmHostRuleInfo.Enabled is null ? false : vmHostRuleInfo.Enabled.Value,
                vmHostRuleInfo.Mandatory is null ? false : vmHostRuleInfo.Mandatory.Value,
                vmHostRuleInfo,
                client,
                clusterUid,
                clusterId,
                vmIdList, // VirtualMachine Ids
                affineHostIdList, // AffineHost Ids
                antiAffineHostIdList // AntiAffineHost Ids
                );

            return rule;
        }

        /// <summary>
        /// Returns true when no VM filter is given; otherwise true only if at least one filter VM
        /// is in the rule.
        /// </summary>
        private static bool MatchDrsAffinityRuleByVmList(ClusterAffinityRuleSpec ruleInfo, IEnumerable<VirtualMachineInterop> vmList)
        {
            bool match = true;
            if(vmList is object)
            {
                match = RuleVmsContainFilterVm(ruleInfo.Vm, vmList);
            }
            return match;
        }

        private static bool MatchDrsAntiAffinityRuleByVmList(ClusterAntiAffinityRuleSpec ruleInfo, IEnumerable<VirtualMachineInterop> vmList)
        {
            bool match = true;
            if (vmList is object)
            {
                match = RuleVmsContainFilterVm(ruleInfo.Vm, vmList);
            }
            return match;
        }

        /// <summary>
        /// The VMs of a VM-host rule live in its named VM group, so they are looked up through the
        /// group list; a missing group leaves the rule VM list null, which never matches a non-null
        /// filter.
        /// </summary>
        private static bool MatchDrsVmHostAffinityRuleByVmList(ClusterVmHostRuleInfo ruleInfo, IEnumerable<ClusterGroupInfo> groupInfoList, IEnumerable<VirtualMachineInterop> vmList)
        {
            bool match = true;
            ManagedObjectReference[] ruleVms = null;

            var vmGroup = GetVmGroupByName(ruleInfo.VmGroupName, groupInfoList);
            if (vmGroup is object)
            {
                ruleVms = vmGroup.Vm;
            }

            if (vmList is object)
            {
                match = RuleVmsContainFilterVm(ruleVms, vmList);
            }

            return match;
        }

        /// <summary>
        /// Returns true as soon as any filter VM's Id equals, ignoring case, the string id of any
        /// rule VM. For example, with rule VMs A and B and filter VMs C and b, C finds nothing, b
        /// matches B, and the result is true.
        /// </summary>
        private static bool RuleVmsContainFilterVm(ManagedObjectReference[] ruleVms, IEnumerable<VirtualMachineInterop> filterVms)
        {
            bool matching = false;
            // A null or empty rule VM list never matches, and in that case the filter is not
            // enumerated at all.
            if(ruleVms is object && ruleVms.Length > 0)
            {
                foreach (var filterVm in filterVms)
                {
                    var result = Array.Find(
                        ruleVms,
                        vmMoRef => {
                            var ruleVm = InteropHelper.ConvertToStringId(vmMoRef);
                            if (ruleVm.Equals(filterVm.Id, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        );

                    // Array.Find returns null when no rule VM matches, so a non-null result means
                    // this filter VM belongs to the rule.
                    if(result is object)
                    {
                        matching = true;
                        break;
                    }
                }
            }
            return matching;
        }
    }
}
