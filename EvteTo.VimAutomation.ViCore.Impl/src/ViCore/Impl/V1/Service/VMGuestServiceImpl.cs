/*
 * Implements guest-level operations on a virtual machine over one VimClient connection: reading
 * the guest view (OS name, addresses, disks, NICs, state), requesting reboot, shutdown or standby,
 * mounting, unmounting and upgrading the tools installer, and waiting for tools to report in. Most
 * operations turn a uid or id into a managed object reference, wrap it in a VirtualMachine view
 * bound to the client's connection, call the server, and convert any raw exception through the
 * client's ErrorService under an operation-specific resource key. The power requests finish by
 * re-reading the guest through GetVmGuest(string), which fetches three properties and passes them
 * to the dictionary-based overload that builds the VMGuestImpl. The list form of WaitTools
 * registers a property filter, loops on WaitForUpdates until every VM is settled or the timeout
 * passes, and destroys the filter in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using Guid = System.Guid;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmGuestServiceImpl : VmGuestService
   {
      private const string GUEST_TEMP_FILE_PREFIX = "powercli";

      /// <summary>
      /// Connection that every call goes through (MoService, ConnectivityService, ErrorService,
      /// QueryService, TaskService); assigned once by the constructor and never replaced.
      /// </summary>
      private readonly VimClient _client;

      public VmGuestServiceImpl(VimClient client)
      {
         _client = client;
      }

      #region Public methods

      #region VM Guest management

      /// <summary>
      /// Fetches name, guest and device list in a single property request, reads only the first
      /// result entry, and passes a null adapter list so the overload derives adapters from the
      /// fetched devices.
      /// </summary>
      public VMGuestInterop GetVmGuest(string vmUid)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);

         var properties = new Dictionary<string, object>();
         var propRes = _client.MoService.GetMoPropertyList(moref, VirtualMachineImpl.ClassInfo.TypeName, new[] { "name", "guest", "config.hardware.device" });
         // Dictionary.Add throws on a repeated key, so each property name must appear once in the
         // returned set.
         foreach (var prop in propRes[0].PropSet)
         {
            properties.Add(prop.Name, prop.Val);
         }

         // The RDN value of the uid is the bare VM id; the overload uses it both to look up
         // adapters and to rebuild the uid with AppendRdn.
         return GetVmGuest(DistinguishedName.GetRdnValue(vmUid), properties, null);
      }

      public VMGuestInterop RestartVmGuest(string vmUid)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);
         // A fresh view is built per call, so no server state is cached between operations.
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);

         try
         {
            vm.RebootGuest();
         }
         catch (Exception e)
         {
            // Any server failure is rethrown in converted form, so the guest re-read below runs
            // only after the request succeeded.
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_RestartVmGuest_ViError", e);
         }

         // Returns a fresh read of the guest rather than anything from the reboot call itself.
         return GetVmGuest(vmUid);
      }

      public VMGuestInterop ShutdownVmGuest(string vmUid)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);

         try
         {
            vm.ShutdownGuest();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_ShutdownVmGuest_ViError", e);
         }

         return GetVmGuest(vmUid);
      }

      public VMGuestInterop SuspendVmGuest(string vmUid)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);

         try
         {
            vm.StandbyGuest();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_SuspendVmGuest_ViError", e);
         }

         return GetVmGuest(vmUid);
      }

      /// <summary>
      /// "name" and "guest" must be present, since the indexers throw KeyNotFoundException
      /// otherwise; "config.hardware.device" is read only when the guest reports NICs and no
      /// adapter list was passed in.
      /// </summary>
      public VMGuestInterop GetVmGuest(string vmId, Dictionary<string, object> properties, IEnumerable<NetworkAdapterInterop> networkAdapterList)
      {
         //Get vm properties
         var vmName = (string)properties["name"];
         var guestProperties = (GuestInfo)properties["guest"];
         var guestDisks = guestProperties.Disk;
         var guestNics = guestProperties.Net;

         //Convert disks
         List<DiskInfoImpl> diskInfoList = null;
         if (guestDisks != null && guestDisks.Length > 0)
         {
            diskInfoList = new List<DiskInfoImpl>(guestDisks.Length);
            foreach (var disk in guestDisks)
            {
               // A disk with no reported capacity or free space is recorded as 0 for that value.
               diskInfoList.Add(new DiskInfoImpl(disk.DiskPath, disk.Capacity ?? 0, disk.FreeSpace ?? 0));
            }
         }

         //Convert Nic list
         List<NicInfoImpl> nicInfoList = null;
         List<string> ipAddresses = new List<string>();
         if (guestProperties.IpAddress != null)
         {
            ipAddresses.Add(guestProperties.IpAddress);
         }

         if (guestNics != null && guestNics.Length > 0)
         {
            nicInfoList = new List<NicInfoImpl>(guestNics.Length);

            //Get network adapter device if necessary
            if (networkAdapterList == null)
            {
               object devices = null;
               // If the device property is absent, devices stays null and null is passed on as the
               // device array.
               properties.TryGetValue("config.hardware.device", out devices);

               networkAdapterList = _client.VirtualDeviceService.GetNetworkAdapterList(vmId, null, (EvteTo.Vim.VirtualDevice[])devices);
            }

            //Convert the network adapters to a dictionary
            var networkAdapterDictionary = new Dictionary<int, NetworkAdapterInterop>();
            foreach (var networkAdapter in networkAdapterList)
            {
               // Adapters are keyed by device Key, so each one must be a VirtualDeviceImpl and
               // keys must be unique, or the cast or Add throws.
               networkAdapterDictionary.Add(((VirtualDeviceImpl)networkAdapter).Key, networkAdapter);
            }

            NetworkAdapterInterop networkAdapter2;
            foreach (var nic in guestNics)
            {
               // A guest NIC's DeviceConfigId is matched against the device Key; when there is no
               // match, TryGetValue sets networkAdapter2 to null, so no adapter carries over from
               // an earlier iteration.
               networkAdapterDictionary.TryGetValue(nic.DeviceConfigId, out networkAdapter2);
               
               nicInfoList.Add(new NicInfoImpl(nic.Connected, networkAdapter2, nic.IpAddress, nic.MacAddress, nic.Network));

               //Save all ip addresses that are not yet in the main ip list for the compatiblity property ip address
               //when no nics are available.
               if (nic.IpAddress != null)
               {
                  foreach (string nicIpAddress in nic.IpAddress)
                  {
                     if (!ipAddresses.Contains(nicIpAddress))
                     {
                        ipAddresses.Add(nicIpAddress);
                     }
                  }
               }
            }
         }

         // Obtain the guest state
         GuestState guestState = CommonUtil.ConvertEnumNameBased<GuestState>(guestProperties.GuestState);

         //Change the guest state to not running if vm is down.
         var vm = _client.MoService.GetMoById<VirtualMachineInterop>(vmId);
         // A powered-off VM is always reported as NotRunning, whatever guest state the tools last
         // reported.
         if (vm.PowerState == EvteTo.VimAutomation.ViCore.Types.V1.Inventory.PowerState.PoweredOff)
         {
            guestState = GuestState.NotRunning;
         }
         
         // A blank or whitespace-only full name becomes null, a missing screen gives null height
         // and width, and the disk and NIC arrays are null rather than empty when the guest
         // reports none.
         return new VMGuestImpl(
               guestProperties.GuestFullName == null || guestProperties.GuestFullName.Trim().Length == 0 ? null : guestProperties.GuestFullName,
               ipAddresses.ToArray(),
               guestState,
               diskInfoList != null ? diskInfoList.ToArray() : null,
               guestProperties.HostName,
               nicInfoList != null ? nicInfoList.ToArray() : null,
               guestProperties.Screen == null ? (int?)null : guestProperties.Screen.Height,
               guestProperties.Screen == null ? (int?)null : guestProperties.Screen.Width,
               DistinguishedName.AppendRdn(_client.ConnectionId, "VirtualMachine", vmId),
               vmName,
               guestProperties.GuestFamily,
               guestProperties.GuestId,
               _client,
               guestProperties
            );
      }
      
      /// <summary>
      /// A missing tools status is treated as toolsNotInstalled; the VM's Id, not a uid, is
      /// converted to the reference here.
      /// </summary>
      internal VirtualMachineToolsStatus GetVMToolsStatus(VirtualMachineInterop vm)
      {
         var vmMoref = InteropHelper.ConvertToMoRef(vm.Id);
         var properties = new Dictionary<string, object>();
         var propRes = _client.MoService.GetMoPropertyList(vmMoref, VirtualMachineImpl.ClassInfo.TypeName, new[] { "guest" });
         foreach (var prop in propRes[0].PropSet)
         {
            properties.Add(prop.Name, prop.Val);
         }

         var guestProperties = (GuestInfo)properties["guest"];
         return guestProperties.ToolsStatus ?? VirtualMachineToolsStatus.toolsNotInstalled;
      }

      /// <summary>
      /// Refreshes only the "guest" property on a new view, so other view properties are not
      /// loaded.
      /// </summary>
      private GuestInfo GetVMGuestInfo(VirtualMachineInterop vm)
      {
         var moref = InteropHelper.ConvertToMoRef(vm.Id);
         var vimVm = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);
         try
         {
            vimVm.UpdateViewData("guest");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_GetVMGuestInfo_ViError", e);
         }
         return vimVm.Guest;
      }

      /// <summary>
      /// With no type given, Linux gets Bash and every other or unknown OS gets Powershell. A given
      /// type is checked: Linux rejects Powershell and Bat, Windows rejects Bash, and an unknown OS
      /// accepts any type. For example, Bash on a Windows guest throws an invalid-argument error
      /// naming the type, guest OS and VM.
      /// </summary>
      private static ScriptType TryGetScriptType(ScriptType? scriptType, GuestInfo guestInfo, string vmName)
      {
         ScriptType result;
         OSType? osType = GetVmOsType(guestInfo);
         if (!scriptType.HasValue)
         {
            result = osType == OSType.Linux ? ScriptType.Bash : ScriptType.Powershell;
         }
         else
         {
            bool isIncompatible =
               (osType == OSType.Linux && (scriptType == ScriptType.Powershell || scriptType == ScriptType.Bat)) ||
               (osType == OSType.Windows && scriptType == ScriptType.Bash);
            if (isIncompatible)
            {
               throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                  "Core_InvokeVmScript_ValidateOrSetDefaultScriptType_IncompatibleScriptType",
                  "ScriptType",
                  new[] { scriptType.ToString(), guestInfo.GuestFullName, vmName });
            }
            result = scriptType.Value;
         }
         return result;
      }

      /// <summary>
      /// Matches the guest family case-insensitively through ToLower; any family other than the two
      /// shown, or none, yields null.
      /// </summary>
      private static OSType? GetVmOsType(GuestInfo guestInfo)
      {
         OSType? osType = null;
         if (guestInfo.GuestFamily != null)
         {
            if (guestInfo.GuestFamily.ToLower() == "windowsguest")
            {
               osType = OSType.Windows;
            }
            else if (guestInfo.GuestFamily.ToLower() == "linuxguest")
            {
               osType = OSType.Linux;
            }
         }
         return osType;
      }

      #endregion

      #region WaitTools

      /// <summary>
      /// Validates the VM up front so the returned task does not fail on conditions that can be
      /// checked now: it must be powered on and have tools installed.
      /// </summary>
      public TaskInterop WaitTools(VirtualMachineInterop vm, int timeoutSeconds,
         string hostUsername, SecureString hostPassword)
      {
         var vim = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vm.Id));

         // Update view first to get up-to-date properties states.
         var propList = new List<string>();
         propList.Add("runtime.powerState");
         // Servers supporting API 4.0 are checked through toolsVersionStatus; older ones through
         // toolsStatus. The same choice is repeated in the installed check below.
         if (_client.ConnectivityService.IsApiVersionSupported(ApiVersion.ApiVersion4_0))
         {
            propList.Add("guest.toolsVersionStatus");
         }
         else
         {
            propList.Add("guest.toolsStatus");
         }
         try
         {
            // Loads only the listed properties, so vim.Runtime and vim.Guest reflect the server
            // state at this moment.
            vim.UpdateViewData(propList.ToArray());
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_WaitTools_ViError", e);
         }

         // check input for not-failing during task-exec
         if (vim.Runtime.PowerState != VirtualMachinePowerState.poweredOn)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmGuestServiceImpl_WaitTools_VmNotPoweredOn",
               ErrorCategory.InvalidOperation,
               vm,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId, vm.Name);
         }

         // check whether VMTools are installed at all
         bool isVmToolsInstalled = false;
         if (_client.ConnectivityService.IsApiVersionSupported(ApiVersion.ApiVersion4_0))
         {
            // A null Guest counts as not installed in both branches.
            isVmToolsInstalled = vim.Guest != null && vim.Guest.ToolsVersionStatus != "guestToolsNotInstalled";
         }
         else
         {
            isVmToolsInstalled = vim.Guest != null && vim.Guest.ToolsStatus != VirtualMachineToolsStatus.toolsNotInstalled;
         }
         if (!isVmToolsInstalled)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmGuestServiceImpl_WaitTools_ToolsNotInstalled",
               ErrorCategory.InvalidOperation,
               vm,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId, vm.Name);
         }

         // and go...
         return WaitToolsTaskImpl.Run(vm, hostUsername, hostPassword, timeoutSeconds);
      }

      /// <summary>
      /// Runs the VM-based wait as an inner task; when it completes, the callback re-reads the
      /// guest through the service using the VM's Uid, so the outer task yields a fresh guest view.
      /// </summary>
      public TaskInterop WaitTools(VMGuestInterop vmGuest, int timeoutSeconds,
         string hostUsername, SecureString hostPassword)
      {
         var innerTask = WaitTools((VirtualMachineInterop)vmGuest.VM, timeoutSeconds, hostUsername, hostPassword);

         return ClientSideTaskImpl.Run("WaitTools", innerTask, 0.9,
            (t, vm) => _client.VmGuestService.GetVmGuest(((VIObject)vm).Uid)
         );
      }

      /// <summary>
      /// Blocks until every listed VM is settled through ProcessVmToolsUpdates or removed as
      /// missing, and returns the VMs that update handling placed in the failed list. A timeout of
      /// -1 waits with no limit.
      /// </summary>
      public List<VirtualMachineInterop> WaitTools(List<VirtualMachineInterop> vmList, int timeoutSeconds)
      {
         //Since version 4.0 we use the EvteTo Tools Versioning.

         var failedVmList = new List<VirtualMachineInterop>();

         //Convert input to base objects
         var vmListBase = CommonUtil.UpcastList<VirtualMachineInterop, VIObjectInterop>(MoHelper.ConvertToVersion<VirtualMachineInterop>(vmList));
         
         //Set the applicable property states
         var propertyStates = new Dictionary<string, ApiVersion>();
         // The watched properties follow the same API 4.0 split as the single-VM WaitTools.
         if (_client.ConnectivityService.IsApiVersionSupported(ApiVersion.ApiVersion4_0))
         {
            propertyStates.Add("guest.toolsRunningStatus", ApiVersion.ApiVersion4_0);
            propertyStates.Add("guest.toolsVersionStatus", ApiVersion.ApiVersion4_0);
         }
         else
         {
            propertyStates.Add("guest.toolsStatus", ApiVersion.Unspecified);
         }

         //Create filter and wait for updates
         ManagedObjectReference filter = null;
         // A copy, so removing settled VMs never changes the caller's list.
         var remainingVmList = new List<VirtualMachineInterop>(vmList.ToArray());
         try
         {
            //Create the filter
            filter = _client.QueryService.CreateFilter(VirtualMachineImpl.ClassInfo.TypeName, vmListBase, propertyStates, false);

            //Wait for updates
            string version = null;
            // Wall-clock start for the timeout; it is checked only after each WaitForUpdates
            // returns, so the real wait can run past timeoutSeconds by one update cycle.
            var waitStartTime = DateTime.Now;
            while (remainingVmList.Count > 0)
            {
               // The first call passes a null version and gets the initial state; each later call
               // passes the previous version and gets only changes since then.
               var updateSet = _client.QueryService.WaitForUpdates(version);
               version = updateSet.Version;

               if (updateSet.FilterSet != null)
               {
                  foreach (var propertyFilterUpdate in updateSet.FilterSet)
                  {
                     //Handle removed objects
                     if (propertyFilterUpdate.MissingSet != null)
                     {
                        // A VM the server reports as missing leaves the remaining list without
                        // being added to the failed list.
                        ProcessVmToolsMissingObjects(propertyFilterUpdate.MissingSet, ref remainingVmList);
                     }

                     //Handle updatde objects
                     if (propertyFilterUpdate.ObjectSet != null)
                     {
                        ProcessVmToolsUpdates(propertyFilterUpdate.ObjectSet, ref remainingVmList, ref failedVmList);
                     }
                  }
               }

               //Check if the timeout expired
               if (timeoutSeconds != -1)
               {
                  // For example, with timeoutSeconds 60, an update arriving 61 seconds after start
                  // makes this throw an OperationTimeout error even if VMs remain.
                  if (DateTime.Now.Subtract(waitStartTime).TotalSeconds > timeoutSeconds)
                  {
                     throw ExceptionHelper.CreateClientSideException(
                        "Client20_VmGuestServiceImpl_WaitTools_Timeout",
                        ErrorCategory.OperationTimeout,
                        null,
                        null,
                        typeof(ViError),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId);
                  }
               }
            }
         }
         finally
         {
            // Runs on success, on timeout and on any other exception, so the server-side filter is
            // always released once it has been created.
            if (filter != null)
            {
               _client.QueryService.DestroyFilter(filter);
            }
         }

         return failedVmList;
      }

      /// <summary>
      /// Removes from the remaining list each VM whose Id equals the string id of a missing object;
      /// a null list does nothing.
      /// </summary>
      private static void ProcessVmToolsMissingObjects(IEnumerable<MissingObject> missingObjectList, ref List<VirtualMachineInterop> remainingVmList)
      {
         if (missingObjectList != null)
         {
            foreach (var missingObject in missingObjectList)
            {
               var objId = InteropHelper.ConvertToStringId(missingObject.Obj);

               //Check if any of the virtual machines match the missing object
               for (var index = 0; index < remainingVmList.Count; index++)
               {
                  if (remainingVmList[index].Id == objId)
                  {
                     remainingVmList.RemoveAt(index);
                  }
               }
            }
         }
      }

      #endregion WaitTools

      #region VMTools Management

      /// <summary>
      /// Asks the server to mount the tools installer on the VM; failures are converted under the
      /// mount resource key.
      /// </summary>
      public void MountVmTools(string vmUid)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);

         try
         {
            vm.MountToolsInstaller();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_MountVmTools_ViError", e);
         }
      }

      /// <summary>
      /// Reverses MountVmTools by unmounting the tools installer.
      /// </summary>
      public void DismountVmTools(string vmUid)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);
         var vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);

         try
         {
            vm.UnmountToolsInstaller();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_DismountVmTools_ViError", e);
         }
      }

      /// <summary>
      /// Starts a server-side tools upgrade and returns its task. Windows guests get silent-install
      /// options; for other guests an error is reported first.
      /// </summary>
      public TaskInterop UpdateVmTools(string vmUid, bool noReboot)
      {
         var moref = InteropHelper.ConvertUidToMoRef(vmUid);

         // Supplies the cmdlet task info (the upgrade-tools name) attached to the returned task.
         var tp = new CmdletTaskInfoProvider(t => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.UPGRADE_TOOLS, false));

         string options = null;
         // The guest family decides the options, so the guest is read in full before the upgrade
         // begins.
         var guestInfo = _client.VmGuestService.GetVmGuest(vmUid);
         if (guestInfo.GuestFamily != null && guestInfo.GuestFamily.ToLower().Contains("windows")) // windows has options
         {
            // For example, noReboot true gives /s /v"/qn REBOOT=ReallySuppress", and noReboot
            // false gives /s /v"/qn".
            options = string.Format("/s /v\"/qn{0}\"", (noReboot ? " REBOOT=ReallySuppress" : ""));
         }
         else
         {            
            // Reports the non-Windows case through the core ErrorService; options stay null, and
            // the upgrade call below runs only if this report returns instead of throwing.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(new VimException(null, ErrorCategory.NotSpecified, Strings.Client20_VmGuestServiceImpl_UpdateVmTools_NonWindowsOS, VimExceptionSeverity.Error, null, null, null, _client.ConnectionId));
         }
         
         var vim = new VirtualMachine(_client.ConnectivityService.ViNetClient, moref);
         ManagedObjectReference taskMoRef;
         try
         {
            taskMoRef = vim.UpgradeTools_Task(options);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_DismountVmTools_ViError", e);
         }

         // The task reference is turned into a "Task" uid and looked up through the TaskService,
         // so the caller gets the task with the provider's info attached.
         return _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), tp);
      }

      #endregion VMTools Management
   }

   #endregion
}
