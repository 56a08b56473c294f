/*
 * Reads and changes per-VM auto-start settings on a host, and creates, removes and lists VM
 * snapshots. SetVmStartPolicy fetches the host's auto-start config and manager reference. It finds
 * or creates the VM's power-info entry, applies the requested changes, and sends back a config
 * whose PowerInfo holds only that entry. It then re-reads the host to build the returned policy.
 * Inheritance is marked in the stored entries by -1 delays or order, the "SystemDefault" stop
 * action and the systemDefault heartbeat setting; the conversion helpers resolve these against the
 * host defaults and flag them as inherited. The snapshot methods wrap server tasks in task
 * objects, or load the VM's snapshot tree and filter it by DN, name pattern and id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.Security.CredentialStore;
using EvteTo.Vim;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using VMStartAction = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy.VmStartAction;
using VMStopAction = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy.VmStopAction;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using SdkTask = EvteTo.VimAutomation.Sdk.Types.V1.Task;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.VmService
   {
      /// <summary>
      /// Applies the given settings to one VM's auto-start entry and returns the policy as read
      /// back from the host. A null value leaves the existing setting alone, unless its matching
      /// inherit flag is set, in which case the entry is reset to inherit from the host. When the
      /// order is null, unspecifiedOrder does the same for start order.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy.VMStartPolicyInterop SetVmStartPolicy(EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy.VMStartPolicyInterop vmStartPolicy, EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy.VmStartAction? startAction, int? startOrder, bool unspecifiedOrder, int? startDelay, EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy.VmStopAction? stopAction, int? stopDelay, bool? waitForHeartBeat, bool inheritStopActionFromHost, bool inheritStopDelayFromHost, bool ihheritWaitForHeartbeatFromHost, bool inheritStartDelayFromHost)
      {
         ManagedObjectReference hostAutoStartManagerMoRef;
         HostAutoStartManagerConfig hostAutoStartManagerConfig;
         // One property query on the host returns both the auto-start config that is edited and
         // the manager reference that the reconfigure call needs.
         GetHostAutoStartManagerConfig(InteropHelper.ConvertToMoRef(vmStartPolicy.VmHostId), out hostAutoStartManagerConfig, out hostAutoStartManagerMoRef);

         // The disabled check runs only when the config has Defaults and the connection supports
         // API 5.0. Inside it, an Enabled that is null counts as disabled, so only an explicit
         // true lets the change go through.
         if (hostAutoStartManagerConfig.Defaults != null && _client.ConnectivityService.IsApiVersionSupported(5, 0))
         {
            if (!hostAutoStartManagerConfig.Defaults.Enabled.HasValue
                || !hostAutoStartManagerConfig.Defaults.Enabled.Value)
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VMServiceImpl_SetVmStartPolicy_HostAutoStartManagerDisabled",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidModification,
                  vmStartPolicy,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  vmStartPolicy.VmHostId);
            }
         }

         // Picks the first entry whose Key, turned into a string id, equals the policy's VMId; a
         // null PowerInfo array is treated the same as no match.
         AutoStartPowerInfo powerInfo = hostAutoStartManagerConfig.PowerInfo != null
            ? Array.Find(hostAutoStartManagerConfig.PowerInfo, obj => InteropHelper.ConvertToStringId(obj.Key) == vmStartPolicy.VMId)
            : null;

         // A VM with no entry yet starts from one that inherits everything and has start action
         // None. The requested values are then layered on top of it.
         if (powerInfo == null)
         {
            powerInfo = CreateDefaultAutoStartPowerInfo(vmStartPolicy.VMId);
         }

         InitializeAutostartPowerInfo(ref powerInfo, startAction, startOrder, unspecifiedOrder, startDelay, stopAction, stopDelay,
                                      waitForHeartBeat, inheritStopActionFromHost, inheritStopDelayFromHost,
                                      ihheritWaitForHeartbeatFromHost, inheritStartDelayFromHost);
         // The config is reused as the request body, but its PowerInfo is replaced by this single
         // entry, so no other VM's entry is sent in the reconfigure call.
         hostAutoStartManagerConfig.PowerInfo = new[] {powerInfo};

         ReconfigureAutostart(hostAutoStartManagerConfig, hostAutoStartManagerMoRef);

         // The result is rebuilt from a fresh server read, not from the local powerInfo, so
         // inherited values come back resolved against the host defaults.
         return GetVmStartPolicy(vmStartPolicy.VMId, vmStartPolicy.VirtualMachineName, vmStartPolicy.VmHostId);
      }

      /// <summary>
      /// Comparison that orders entries by ascending StartOrder and puts -1 (no order) after every
      /// numbered entry. For example, orders 2, -1, 1 sort to 1, 2, -1, and two -1 entries compare
      /// equal.
      /// </summary>
      private static int ComparePowerInfo(AutoStartPowerInfo x, AutoStartPowerInfo y)
      {
         int result = 0;

         if (x.StartOrder == y.StartOrder)
         {
            result = 0;
         }
         else if (x.StartOrder == -1)
         {
            result = 1;
         }
         else if (y.StartOrder == -1)
         {
            result = -1;
         }
         else if (x.StartOrder > y.StartOrder)
         {
            result = 1;
         }
         else if (x.StartOrder < y.StartOrder)
         {
            result = -1;
         }

         return result;
      }

      /// <summary>
      /// Sends the edited config to the host's auto-start manager. Any exception from building the
      /// manager or from the call is rethrown as a converted client error in the ResourceUpdate
      /// category.
      /// </summary>
      private void ReconfigureAutostart(
         HostAutoStartManagerConfig hostAutoStartManagerConfig,
         ManagedObjectReference hostAutoStartManagerMoRef)
      {
         try
         {
            var vimClient = _client.ConnectivityService.ViNetClient;
            var hostAutoStartManager = new HostAutoStartManager(vimClient, hostAutoStartManagerMoRef);
            hostAutoStartManager.ReconfigureAutostart(hostAutoStartManagerConfig);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VmHostServiceImpl_ReconfigureAutostart_ViError",
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ResourceUpdate, e);
         }
      }

      /// <summary>
      /// Builds policies from the host defaults for the VMs on the host that have no power-info
      /// entry. When the config is null, no VM is added and the array is empty.
      /// </summary>
      private VMStartPolicyInterop[] GetFakeVMStartPolicyList(VMHostInterop vmHost, HostAutoStartManagerConfig hostAutoStartManagerConfig)
      {
         var VMStartPolicyList = new List<VMStartPolicyInterop>();

         var containerList = new List<VIContainerInterop> {vmHost};
         List<VirtualMachineInterop> vmList = _client.InventoryService.GetVM(
            null, null, null, containerList, true, null);

         if (hostAutoStartManagerConfig != null)
         {
            foreach (var vm in vmList)
            {
               // If the current vm has information saved in the host's autoManagerConfig skip it because
               // it will be handled by the autostartPowerInfoListToVMStartPolicyList method.
               if (hostAutoStartManagerConfig.PowerInfo != null
                   && Array.Exists(hostAutoStartManagerConfig.PowerInfo, obj => vm.Id == InteropHelper.ConvertToStringId(obj.Key)))
               {
                  continue;
               }

               // Each VM reaching this line has no stored entry, so its whole policy comes from
               // the host defaults.
               VMStartPolicyList.Add(GetFakeVmStartPolicy(hostAutoStartManagerConfig.Defaults, vmHost.Id, vm.Id, vm.Name));
            }

         }

         return VMStartPolicyList.ToArray();
      }

      /// <summary>
      /// Builds a policy with every setting marked inherited. Start and stop delays come from the
      /// defaults, with null becoming -1, and heartbeat waiting defaults to false. The start action
      /// is None, there is no start order, and the power info is null because the server holds no
      /// entry for this VM.
      /// </summary>
      private VMStartPolicyInterop GetFakeVmStartPolicy(AutoStartDefaults defaults, string hostId, string vmId, string vmName)
      {
         return new VMStartPolicyImpl(defaults.StartDelay ?? -1,     //startDelay
                                      true,                          //isStartDelayInherited
                                      vmId,                          //vmId
                                      vmName,                        //vmName
                                      hostId,                        //vmHostId
                                      DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", hostId),//vmHostDn
                                      VMStartAction.None,            //startAction
                                      default(int?),                 //startOrder
                                      CommonUtil.ConvertEnumNameBased<VMStopAction>(defaults.StopAction),//stopAction
                                      true,                          //isStopActionInherited
                                      defaults.StopDelay ?? -1,      //stopDelay
                                      true,                          //isStopDelayInherited
                                      defaults.WaitForHeartbeat ?? false,//waitForHeartBeat
                                      true,                          //isWaitForHeartBeatInherited
                                      _client,                       //client
                                      null);                         //autoStartPowerInfo
      }

      /// <summary>
      /// Renumbers the ordered entries from 1 upward, leaving a gap at startOrder, and stops at the
      /// first -1. Entries after that -1 are untouched, so the list should be sorted with
      /// ComparePowerInfo first. For example, three ordered entries with startOrder 2 become 1, 3,
      /// 4.
      /// </summary>
      private static void AllocateStartOrder(ref List<AutoStartPowerInfo> powerInfoList, ref int? startOrder)
      {
         int i = 1;
         foreach (AutoStartPowerInfo info in powerInfoList)
         {
            if (info.StartOrder == -1)
            {
               break;
            }

            // startOrder.Value throws when startOrder is null, so a caller must supply an order
            // whenever the list starts with a numbered entry.
            if (i >= startOrder.Value)
            {
               info.StartOrder = (i + 1);
            }
            else
            {
               info.StartOrder = i;
            }
            i++;
         }

         // Pulls an order past the end back to the first free slot. For example, three ordered
         // entries with startOrder 10 leave i at 4, so startOrder becomes 4.
         if (i < startOrder)
         {
            startOrder = i;
         }
      }

      /// <summary>
      /// Reads the host defaults and this VM's entry in one query. A stored entry is converted with
      /// inheritance resolved; a VM without one gets a policy built from the defaults alone.
      /// </summary>
      private VMStartPolicyInterop GetVmStartPolicy(string vmId, string vmName, string hostId)
      {
         VMStartPolicyInterop policy;

         AutoStartPowerInfo powerInfo;
         AutoStartDefaults defaults;
         GetAutoStartPowerInfoAndDefaultSettings(InteropHelper.ConvertToMoRef(hostId), vmId, out defaults, out powerInfo);

         if (powerInfo != null)
         {
            policy = AutoStartPowerInfoToVMStartPolicy(powerInfo, vmName, hostId, defaults);
         }
         else
         {
            policy = GetFakeVmStartPolicy(defaults, hostId, vmId, vmName);
         }

         return policy;
      }

      /// <summary>
      /// Copies only the supplied values onto the host defaults, so a null argument keeps the
      /// current host setting.
      /// </summary>
      private static void InitializeAutoStartDefaults(ref AutoStartDefaults hostDefaults,
                                                     bool? enabled,
                                                     int? startDelay,
                                                     VMStopAction? stopAction,
                                                     int? stopDelay,
                                                     bool? waitForHeartBeat)
      {
         if (enabled.HasValue)
         {
            hostDefaults.Enabled = enabled.Value;
         }

         if (startDelay.HasValue)
         {
            hostDefaults.StartDelay = startDelay.Value;
         }

         if (stopAction.HasValue)
         {
            // ToString on a nullable enum that has a value gives the member name, which is the
            // string form the defaults store.
            hostDefaults.StopAction = stopAction.ToString();
         }

         if (stopDelay.HasValue)
         {
            hostDefaults.StopDelay = stopDelay.Value;
         }

         if (waitForHeartBeat.HasValue)
         {
            hostDefaults.WaitForHeartbeat = waitForHeartBeat.Value;
         }
      }

      /// <summary>
      /// Builds an entry that inherits every setting from the host, using -1 for order and delays
      /// and the system-default markers, with the VM's id converted to a managed object reference
      /// as its key.
      /// </summary>
      private static AutoStartPowerInfo CreateDefaultAutoStartPowerInfo(string virtualMachineId)
      {
         return new AutoStartPowerInfo
                   {
                      Key = InteropHelper.ConvertToMoRef(virtualMachineId),
                      StartAction = VMStartAction.None.ToString(),
                      StartOrder = -1,
                      StartDelay = -1,
                      StopAction = "SystemDefault",
                      StopDelay = -1,
                      WaitForHeartbeat = AutoStartWaitHeartbeatSetting.systemDefault
                   };
      }

      /// <summary>
      /// Each setting follows the same precedence: an explicit value wins, otherwise the inherit
      /// flag writes the inherit marker, otherwise the existing value stays. For example, a null
      /// stopDelay with inheritStopDelayFromHost set gives StopDelay -1.
      /// </summary>
      private static void InitializeAutostartPowerInfo(ref AutoStartPowerInfo powerInfo,
                                                      VMStartAction? startAction,
                                                      int? startOrder,
                                                      bool unspecifiedStartOrder,
                                                      int? startDelay,
                                                      VMStopAction? stopAction,
                                                      int? stopDelay,
                                                      bool? waitForHeartBeat,
                                                      bool inheritStopActionFromHost,
                                                      bool inheritStopDelayFromHost,
                                                      bool ihheritWaitForHeartbeatFromHost,
                                                      bool inheritStartDelayFromHost)
      {
         // An explicit start order outranks unspecifiedStartOrder; -1 is written only when no
         // order was given.
         if (startOrder.HasValue)
         {
            powerInfo.StartOrder = startOrder.Value;
         }
         else if (unspecifiedStartOrder)
         {
            powerInfo.StartOrder = -1;
         }

         if (startAction.HasValue)
         {
            powerInfo.StartAction = startAction.Value.ToString();
         }


         if (startDelay.HasValue)
         {
            powerInfo.StartDelay = startDelay.Value;
         }
         else if (inheritStartDelayFromHost)
         {
            powerInfo.StartDelay = -1;
         }

         if (stopAction.HasValue)
         {
            powerInfo.StopAction = stopAction.ToString();
         }
         else if (inheritStopActionFromHost)
         {
            powerInfo.StopAction = "SystemDefault";
         }

         if (stopDelay.HasValue)
         {
            powerInfo.StopDelay = stopDelay.Value;
         }
         else if (inheritStopDelayFromHost)
         {
            powerInfo.StopDelay = -1;
         }

         if (waitForHeartBeat.HasValue)
         {
            // An explicit true or false maps to yes or no, which are never treated as inherited
            // when read back.
            powerInfo.WaitForHeartbeat = waitForHeartBeat.Value
                                             ? AutoStartWaitHeartbeatSetting.yes
                                             : AutoStartWaitHeartbeatSetting.no;
         }
         else if (ihheritWaitForHeartbeatFromHost)
         {
            powerInfo.WaitForHeartbeat = AutoStartWaitHeartbeatSetting.systemDefault;
         }
      }

      /// <summary>
      /// Queries the host defaults and a single power-info entry, selected by putting the VM
      /// reference's value inside the property path. Both outputs stay null when the result has no
      /// property set. Power info is read only when two properties come back, which is the case
      /// when the VM has an entry, and "as" leaves an output null if the value is of another type.
      /// </summary>
      private void GetAutoStartPowerInfoAndDefaultSettings(ManagedObjectReference vmHostMoref, string vmId, out AutoStartDefaults defaults, out AutoStartPowerInfo powerInfo)
      {
         ObjectContent[] result = _client.MoService.GetMoPropertyList(vmHostMoref, "HostSystem",
                                                                      new[] { "config.autoStart.defaults", String.Format(@"config.autoStart.powerInfo[""{0}""]", InteropHelper.ConvertToMoRef(vmId).Value) });

         defaults = null;
         powerInfo = null;

         if (result[0].PropSet != null)
         {
            defaults = result[0].PropSet[0].Val as AutoStartDefaults;
            if (result[0].PropSet.Length == 2)
            {
               powerInfo = result[0].PropSet[1].Val as AutoStartPowerInfo;
            }
         }
      }

      /// <summary>
      /// Reads the auto-start config and the manager reference from the host by position: index 0
      /// is the config, index 1 the reference. The cast throws if the second value is not a
      /// reference.
      /// </summary>
      private void GetHostAutoStartManagerConfig(ManagedObjectReference vmHostMoRef,
                                                out HostAutoStartManagerConfig hostAutostartManagerConfig,
                                                out ManagedObjectReference hostAutostartManagerMoRef)
      {
         var result = _client.MoService.GetMoPropertyList(vmHostMoRef, "HostSystem",
                                                          new[] { "config.autoStart", "configManager.autoStartManager" });

         hostAutostartManagerConfig = result[0].PropSet[0].Val as HostAutoStartManagerConfig;
         hostAutostartManagerMoRef = (ManagedObjectReference)result[0].PropSet[1].Val;
      }

      /// <summary>
      /// Converts each stored entry to a policy, taking the VM's name from the VMs found under the
      /// host by matching ids. A null sequence gives an empty array.
      /// </summary>
      private VMStartPolicyInterop[] AutoStartPowerInfoListToVMStartPolicyList(
         IEnumerable<AutoStartPowerInfo> autoStartPowerInfo, VMHostInterop vmHost, AutoStartDefaults hostAutoStartDefaults)
      {

         var startContainers = new List<VIContainerInterop> { vmHost };
         var containerVmList = _client.InventoryService.GetVM(null, null, null, startContainers, true, null);

         var policies = new List<VMStartPolicyInterop>();

         if (autoStartPowerInfo != null)
         {
            foreach (var info in autoStartPowerInfo)
            {
               string vmName = containerVmList.Find(item => item.Id == InteropHelper.ConvertToStringId(info.Key)).Name;
               policies.Add(AutoStartPowerInfoToVMStartPolicy(info, vmName, vmHost.Id, hostAutoStartDefaults));
            }
         }

         return policies.ToArray();
      }

      /// <summary>
      /// Resolves one stored entry against the host defaults. For example, StartDelay -1 with a
      /// default of 120 gives a start delay of 120 marked inherited; with a null default it stays
      /// -1. An explicit delay such as 30 is kept and not marked inherited.
      /// </summary>
      private VMStartPolicyInterop AutoStartPowerInfoToVMStartPolicy(AutoStartPowerInfo info, string vmName, string vmHostId, AutoStartDefaults hostAutoStartDefaults)
      {
         // Determine host system waits for heartbeat or not for the given virtual machine
         bool waitForHeartBeat = false;
         bool iswaitForHeartBeatInherited = false;
         // systemDefault takes the host's heartbeat setting, or false when it is null, and is
         // flagged inherited. Yes and no are explicit, and any other value leaves false and not
         // inherited.
         if (info.WaitForHeartbeat == AutoStartWaitHeartbeatSetting.systemDefault)
         {
            waitForHeartBeat = hostAutoStartDefaults.WaitForHeartbeat != null ? hostAutoStartDefaults.WaitForHeartbeat.Value : false;
            iswaitForHeartBeatInherited = true;
         }
         else if (info.WaitForHeartbeat == AutoStartWaitHeartbeatSetting.yes)
         {
            waitForHeartBeat = true;
            iswaitForHeartBeatInherited = false;
         }
         else if (info.WaitForHeartbeat == AutoStartWaitHeartbeatSetting.no)
         {
            waitForHeartBeat = false;
            iswaitForHeartBeatInherited = false;
         }

         // Order -1 becomes a null start order. A "SystemDefault" stop action is replaced by the
         // host's stop action, and a -1 stop delay by the host's delay or -1. The original entry
         // is passed along with the resolved values.
         return new VMStartPolicyImpl(
            (info.StartDelay == -1 ? (hostAutoStartDefaults.StartDelay ?? -1) : info.StartDelay), // startDelay
            info.StartDelay == -1,                                         // isStartDelayInherited
            InteropHelper.ConvertToStringId(info.Key),                     // vmId
            vmName,                                                        // vmName
            vmHostId,                                                      // vmHostId
            DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", vmHostId),// vmHostDn
            CommonUtil.ConvertEnumNameBased<VMStartAction>(info.StartAction),//startAction
            info.StartOrder == -1 ? default(int?) : info.StartOrder,       //startOrder
            info.StopAction != "SystemDefault"
               ? CommonUtil.ConvertEnumNameBased<VMStopAction>(info.StopAction)
               : CommonUtil.ConvertEnumNameBased<VMStopAction>(hostAutoStartDefaults.StopAction), //stopAction
            info.StopAction == "SystemDefault",                            //isStopActionInherited
            info.StopDelay != -1 ? info.StopDelay : (hostAutoStartDefaults.StopDelay ?? -1),//stopDelay
            info.StopDelay == -1,                                          //isStopDelayInherited
            waitForHeartBeat,                                              //waitForHeartBeat
            iswaitForHeartBeatInherited,                                   //isWaitForHeartBeatInherited
            _client,                                                       //client
            info);
      }

      /// <summary>
      /// Starts a snapshot task on the VM, turns the returned task reference into a uid of type
      /// "Task", and looks up the task object. The provider tags it with the new-snapshot task name
      /// and the async flag. Server errors are rethrown as converted client errors.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop CreateSnapshot(EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop vm, string name, string description, bool memory, bool quiesce, bool isRequestedAsync)
      {
         var mor = InteropHelper.ConvertToMoRef(vm.Id);

         // The provider ignores its task argument; each task it describes gets the same name and
         // async flag.
         var taskInfoProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(Interop.V1.Task.CmdletTaskNameListViCore.NEW_SNAPSHOT, isRequestedAsync));

         var virtualMachine = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         Interop.V1.Task.TaskInterop taskInterop;
         try
         {
            var moRefTask = virtualMachine.CreateSnapshot_Task(name, description, memory, quiesce);
            taskInterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(moRefTask, "Task"), taskInfoProvider);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_CreateSnapshot_ViError", e);
         }

         return taskInterop;
      }

      /// <summary>
      /// Starts removal of one snapshot, with its child snapshots when removeChildren is set, and
      /// returns the task object found by the converted uid. The provider tags it with the
      /// remove-snapshot name and the async flag.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop RemoveSnapshot(EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop snapshot, bool removeChildren, bool isRequestedAsync)
      {
         var mor = InteropHelper.ConvertToMoRef(snapshot.Id);

         var taskInfoProvider = new CmdletTaskInfoProvider(task => new CmdletTaskInfoImpl(Interop.V1.Task.CmdletTaskNameListViCore.REMOVE_SNAPSHOT, isRequestedAsync));

         var virtualMachineSnapshot = new VirtualMachineSnapshot(_client.ConnectivityService.ViNetClient, mor);

         Interop.V1.Task.TaskInterop taskInterop;
         try
         {
            var moRefTask = virtualMachineSnapshot.RemoveSnapshot_Task(removeChildren, null);
            taskInterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(moRefTask, "Task"), taskInfoProvider);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_RemoveSnapshot_ViError", e);
         }

         return taskInterop;
      }

      /// <summary>
      /// Public overload that passes the VM's id to the id-based overload.
      /// </summary>
      public List<EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop> GetSnapshot(EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop vm, string[] dnFilterList, string[] nameFilterList, string[] idFilterList)
      {
         return GetSnapshot(vm.Id, dnFilterList, nameFilterList, idFilterList);
      }

      /// <summary>
      /// Refreshes only the VM's snapshot property, flattens the snapshot tree into a list, then
      /// applies the DN, name and id filters in that order. Each filter runs only when its list is
      /// given, and each narrows the result of the one before.
      /// </summary>
      internal List<EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop> GetSnapshot(string vmId, string[] dnFilterList, string[] nameFilterList, string[] idFilterList)
      {
         var result = new List<EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop>();
         var vimClient = _client.ConnectivityService.ViNetClient;
         var vmMoref = InteropHelper.ConvertToMoRef(vmId);
         var virtualMachine = new VirtualMachine(vimClient, vmMoref);

         try
         {
            virtualMachine.UpdateViewData(new string[] { "snapshot" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_GetSnapshot_ViError", e);
         }

         if (virtualMachine.Snapshot != null)
         {
            // A VM whose refreshed snapshot property is null has no snapshots, so the filters run
            // on an empty list and the result stays empty.
            result.AddRange(GenerateSnapshotList(virtualMachine.Snapshot.CurrentSnapshot, virtualMachine.Snapshot.RootSnapshotList, null, vmId));
         }

         // Filter the snapshot by name, dn, and id
         int i;
         // Keeps a snapshot only if some DN has a matching relative name value and connection
         // part. Removal happens in place, so i is stepped back to test the element that moved
         // into slot i. For example, dropping B from A, B, C moves C into slot 1, which is checked
         // next. A non-null but empty DN list removes every snapshot.
         if (dnFilterList != null)
         {
            for (i = 0; i < result.Count; i++)
            {
               bool foundMatching = false;
               foreach (string dn in dnFilterList)
               {

                  if (result[i].Id == DistinguishedName.GetRdnValue(dn) &&
                      result[i].Client.ConnectionId == DistinguishedName.GetConnectionDn(dn))
                  {
                     foundMatching = true;
                     break;
                  }
               }
               if (!foundMatching)
               {
                  result.RemoveAt(i);
                  i--;
                  continue;
               }
            }
         }

         // A first pattern of "*" skips name filtering, even if more patterns follow it. Patterns
         // match case-insensitively, and keying on Id stores a snapshot matched by several
         // patterns only once before the list is rebuilt from those values.
         if (nameFilterList != null && nameFilterList.Length > 0 && nameFilterList[0] != "*" && result.Count > 0)
         {
            // We want to make sure we don't get duplicate snapshots, if we have multiple wildcards match the same snapshot
            Dictionary<string, EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop> snapshots = new Dictionary<string, EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop>();

            foreach (string name in nameFilterList)
            {
               WildcardPattern filter = new WildcardPattern(name, WildcardOptions.IgnoreCase);
               foreach (EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop snap in result)
               {
                  if (filter.IsMatch(snap.Name))
                  {
                     snapshots[snap.Id] = snap;
                  }
               }
            }

            result = new List<EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop>();
            foreach (var snap in snapshots.Values)
            {
               result.Add(snap);
            }
         }

         // Snapshots matching the id list on Id and those matching on Uid are combined. The
         // combined list is passed through CommonUtil.Unique, because one snapshot can match on
         // both properties and show up in both lists.
         if (!CommonUtil.IsEmpty(idFilterList))
         {
            var filteredById = new List<EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop>(Util10Ps.CommonUtil.FilterStream(result, "Id", idFilterList));
            var filteredByUid = Util10Ps.CommonUtil.FilterStream(result, "Uid", idFilterList);

            filteredById.AddRange(filteredByUid);

            result = new List<EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop>(CommonUtil.Unique(filteredById));
         }

         return result;
      }
   }
}
