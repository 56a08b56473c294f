/*
 * Runs the network adapter lookup for one connection on the objects the cmdlet passed in. DoWork
 * turns the three kind switches into flags, serves any distinguished-name Ids host by host, and
 * then queries either each distributed switch or each host. When no hosts were given, it fills in
 * all connected or maintenance-mode hosts. DoWorkForHost checks the host state when needed,
 * queries the adapters and writes them out. A VimException is handed to the error service per
 * switch or host, so one failure does not stop the rest.
 */
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVMHostNetworkAdapterWorker : CmdletWorker
   {
     private readonly SwitchParameter _physical;
      private readonly SwitchParameter _vmKernel;
      private readonly SwitchParameter _console;
      /// <summary>
      /// Not readonly: DoWork replaces it with the plain Ids once the distinguished-name Ids have
      /// been served.
      /// </summary>
      private string[] _id;
      private readonly string[] _name;
      /// <summary>
      /// True when the object list holds distributed switches rather than hosts.
      /// </summary>
      private readonly bool _distributedSwitchSpecified;

      public GetVMHostNetworkAdapterWorker(
         ThreadSafeList outputSink,
         string connectionId,
         List<VIObjectCoreInterop> moList,
         SwitchParameter physical,
         SwitchParameter vmKernel,
         SwitchParameter console,
         string[] name,
         bool distributedSwitchSpecified,
         string[] id)
         : base(outputSink, connectionId, moList)
      {
         _physical = physical;
         _id = id;
         _distributedSwitchSpecified = distributedSwitchSpecified;
         _name = name;
         _console = console;
         _vmKernel = vmKernel;
      }

      protected override List<Task> DoWork(List<VIObjectCoreInterop> moList)
      {
         bool getPhysicalNics, getConsoleNics, getVmKernelNics;

        // With no kind switch given, all three kinds are fetched; otherwise only the given ones,
        // so -Physical alone sets physical true and console and VMkernel false.
        if (!_physical.IsPresent && !_console.IsPresent && !_vmKernel.IsPresent)
        {
           getPhysicalNics = true;
           getConsoleNics = true;
           getVmKernelNics = true;
        }
        else
        {
           getPhysicalNics = _physical.IsPresent;
           getConsoleNics = _console.IsPresent;
           getVmKernelNics = _vmKernel.IsPresent;
        }

        if (_id != null)
        {
           var hostIdDictionary = new List<Pair<string, string>> ();
           var idList = new List<string>();
           var hostIds = new List<string>();
           // A distinguished name yields the host DN from its VMHost part and the adapter uid from
           // its own value, stored as a pair; any other Id is kept for the general lookup below.
           // For example, Ids [dn1, key1] give one pair and an idList of [key1].
           foreach (var id in _id)
           {
              if (DistinguishedName.IsDistinguishedName(id))
              {
                 string hostDN = DistinguishedName.GetRdnValue(id, "VMHost");
                 string pnicUid = DistinguishedName.GetRdnValue(id);
                 hostIdDictionary.Add(new Pair<string, string>(hostDN, pnicUid));
                 hostIds.Add(hostDN);
              }
              else
              {
                 idList.Add(id);
              }
           }

           if (hostIdDictionary.Count>0)
           {
              // Fetches only the hosts named by the DNs. For each returned host, it gathers the
              // adapter uids whose host DN equals that host's Id and queries the host with just
              // those uids, and each such host still has its state verified.
              var vmHostResult = Client.InventoryService.GetVMHost(hostIds, null, null, true, null, null, null, null, null);
              foreach (var vmHostObj in vmHostResult)
              {
                 var pnicUidList = new List<string>();
                 foreach (var pair in hostIdDictionary)
                 {
                    var hostDN = pair.Left;
                    var pnicUid = pair.Right;
                    if (vmHostObj.Id == hostDN)
                    {
                       pnicUidList.Add(pnicUid);
                    }
                 }
                 DoWorkForHost(vmHostObj, pnicUidList.ToArray(), getPhysicalNics, getConsoleNics, getVmKernelNics, false);
              }
           }
           // Plain Ids replace _id for the switch or host lookup below; if every Id was a
           // distinguished name, the work ends here and the selected hosts or switches are not
           // queried again.
           if (idList.Count > 0)
           {
              _id = idList.ToArray();
           }
           else
           {
              return null;
           }
        }

        {
           if (_distributedSwitchSpecified)
           {
              // Each distributed switch is queried with the kind flags, the Name filter and _id.
              var switchList = CommonUtil.DowncastList<VIObjectCoreInterop, DistributedSwitchInterop>(CommonUtil.NullToDefault(moList));
              foreach (var distributedSwitch in switchList)
              {
                 try
                 {
                    var hostNics = Client.VirtualNetworkService.GetVMHostNetworkAdapter(distributedSwitch, getPhysicalNics, getConsoleNics, getVmKernelNics, _name, _id);
                    WriteOutput(hostNics, true);
                 }
                 catch (VimException e)
                 {
                    Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                 }
              }
           }
           else
           {
              var vmHosts = CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(CommonUtil.NullToDefault(moList));
              var isHostStateCheckPassed = false;
              // With no hosts given, all hosts are fetched and only Connected or Maintenance ones
              // are kept, so the per-host state check is marked as already passed.
              if (vmHosts.Count == 0)
              {
                 vmHosts = Client.InventoryService.GetVMHost(null, null, null, true, null, null, null, null, null);
                 var onlineVmHosts = new List<VMHostInterop>();
                 foreach (var vmHost in vmHosts)
                 {
                    if (vmHost.State == VMHostState.Connected || vmHost.State == VMHostState.Maintenance)
                    {
                       onlineVmHosts.Add(vmHost);
                    }
                 }
                 vmHosts = onlineVmHosts;
                 isHostStateCheckPassed = true;
              }
              foreach (var vmHost in vmHosts)
              {
                 DoWorkForHost(vmHost, _id, getPhysicalNics, getConsoleNics, getVmKernelNics, isHostStateCheckPassed);
              }
           }
           return null;
        }
      }

      /// <summary>
      /// The state check sits inside the try, so a VimException from either the check or the query
      /// goes to the error service and the caller continues with the next host.
      /// </summary>
      private void DoWorkForHost(VMHostInterop host, string[] id, bool retrievePhysicalNics, bool retrieveConsoleNics,
         bool retrieveVmKernelNics, bool isHostStateCheckPassed)
      {
         try
         {
            if (!isHostStateCheckPassed)
            {
               SharedParameterHelper.VerifyVmHostState(host, new[] { VMHostState.Connected, VMHostState.Maintenance });
            }
        
            var hostNics = Client.VirtualNetworkService.GetVMHostNetworkAdapter(host, retrievePhysicalNics, retrieveConsoleNics, retrieveVmKernelNics, _name, id);
            WriteOutput(hostNics, true);
         }
         catch (VimException e)
         {
            Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
         }
      }
    }
}
