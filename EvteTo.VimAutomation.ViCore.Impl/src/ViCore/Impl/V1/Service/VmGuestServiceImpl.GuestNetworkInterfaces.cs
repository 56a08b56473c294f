/*
 * Runs guest-side operations for a virtual machine: copying files and running script files inside
 * the guest, and reading or changing its network interfaces and routes. File copies and script
 * runs first try the path used when the server supports API 5.0. They fall back to
 * RunScriptInGuestHelper, which also takes host credentials, when that path reports out-of-date
 * guest components or no support. Interface and route data come from per-OS scripts kept in a
 * Scripts folder beside the assembly. Their output is read line by line with a regular expression
 * over Key=value; fields and turned into interface or route objects. Setting an interface reads
 * the current interfaces, runs the set script with positional parameters, then rereads the
 * interfaces to return the updated one.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Security;
   using System.Text;
   using System.Text.RegularExpressions;

   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.Vim;

   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
   using ErrorHandling = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

   public partial class VmGuestServiceImpl : VmGuestService
   {
      #region CopyGuestFile

      /// <summary>
      /// Copies a file into or out of the guest, with copyFromGuest choosing the direction. Old
      /// tools only produce a warning. Only GuestComponentsOutOfDate and NotSupported from the
      /// newer path trigger the fallback; any other exception leaves the method.
      /// </summary>
      public void CopyGuestFile(VirtualMachineInterop vm, string source, string destination, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds, bool force, bool copyFromGuest)
      {
         GuestInfo vmGuestInfo = GetVMGuestInfo(vm);

         if (vmGuestInfo.ToolsStatus == VirtualMachineToolsStatus.toolsOld)
         {
            ExceptionHelper.WriteWarning("Client20_VmGuestServiceImpl_CopyGuestFile_OldTools", string.Format(Impl.Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_OldTools, vm.Name));
         }

         // On an older server success starts false, so the OS lookup is skipped and the helper
         // path runs directly.
         bool success = _client.ConnectivityService.IsApiVersionSupported(5, 0); //if supports 5.0

         if (success)
         {
            var osType = GetVmOsType(vmGuestInfo);
            // An unknown OS only warns and the null osType is still passed on, whereas
            // RunScriptFileInGuest substitutes Windows.
            if (!osType.HasValue)
            {
               Sdk.Util10Ps.BaseCmdlet.MessageHelper.WriteWarning(string.Format(Impl.Resources.Strings.ViCore_RunScriptInGuestHelper_UnknownOS, vm.Name));
            }

            try
            {
               CopyGuestFile(vm, source, destination, guestUserName, guestPassword, force, copyFromGuest, osType, true);
            }
            catch (ErrorHandling.GuestComponentsOutOfDate)
            {
               success = false; //switch over to the old method
            }
            catch (ErrorHandling.NotSupported)
            {
               success = false; //switch over to the old method
            }
         }

         if (!success)
         {
            // The fallback path gets the host credentials as well as the guest ones, which the
            // newer call does not receive.
            TryValidateGuestCredentials(guestUserName);
            RunScriptInGuestHelper helper = new RunScriptInGuestHelper(vm, hostUserName, hostPassword, guestUserName, guestPassword, toolsWaitSeconds, _client);
            helper.CopyGuestFile(source, destination, force, copyFromGuest);
         }
      }

      #endregion

      #region RunScriptInGuest

      /// <summary>
      /// Returns the script's output text from whichever path ran; the interface and route readers
      /// below parse this text.
      /// </summary>
      public string RunScriptFileInGuest(VirtualMachineInterop vm, string scriptFile, string[] scriptParamList,
         string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds)
      {
         string result = null;

         // check if the tools are out of date
         GuestInfo vmGuestInfo = GetVMGuestInfo(vm);
         if (vmGuestInfo.ToolsStatus == VirtualMachineToolsStatus.toolsOld)
         {
            ExceptionHelper.WriteWarning("Client20_VmGuestServiceImpl_RunScriptInGuest_OldTools", string.Format(Impl.Resources.Strings.Client20_VmGuestServiceImpl_RunScriptInGuest_OldTools, vm.Name));
         }

         bool success = _client.ConnectivityService.IsApiVersionSupported(5, 0); //if supports 5.0

         if (success)
         {
            var osType = GetVmOsType(vmGuestInfo);

            try
            {
               // Windows is passed when the guest OS type cannot be determined.
               result = RunScriptFileInGuest(vm, scriptFile, scriptParamList, guestUserName, guestPassword, toolsWaitSeconds, osType ?? OSType.Windows);
            }
            catch (ErrorHandling.GuestComponentsOutOfDate)
            {
               success = false; //switch over to the old method
            }
            catch (ErrorHandling.NotSupported)
            {
               success = false; //switch over to the old method
            }
         }

         if (!success)
         {
            // Old Guest Component
            TryValidateGuestCredentials(guestUserName);
            var helper = new RunScriptInGuestHelper(vm, hostUserName, hostPassword, guestUserName, guestPassword, toolsWaitSeconds, _client);
            result = helper.RunScriptFileInGuest(scriptFile, scriptParamList);
         }

         return result;
      }

      #endregion

      #region GetVmGuestNetworkInterface / SetVmGuestNetworkInterface

      /// <summary>
      /// Reads the guest's network interfaces by running the GetVmGuestNetworkInterface script in
      /// the guest and parsing each output line into one interface object; a non-empty nameFilter
      /// then narrows the result by Name.
      /// </summary>
      public VMGuestNetworkInterfaceInterop[] GetVmGuestNetworkInterface(VirtualMachineInterop vm, VixLoginInfoInterop vixLoginInfo, string[] nameFilter)
      {
         ManagedObjectReference vmMor = InteropHelper.ConvertToMoRef(vm.Id);

         try
         {
            // The tools wait comes before the script run; a VM that can no longer be found becomes
            // a recoverable error naming the VM.
            WaitToolsInGuest(vmMor, vixLoginInfo.ToolsWaitSecs);
         }
         catch (ErrorHandling.NotSupported)
         {
            //proceed even if waiting for the tools is not supported.
         }
         catch (ErrorHandling.ManagedObjectNotFound moNotFound)
         {
            throw ExceptionHelper.CreateServerWrapperException("Client20_VmHostServiceImpl_GetVmGuestNetworkInterface_VMNotFound", ErrorCategory.Recoverable, null, moNotFound, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId, vm.Name);
         }

         // GetScriptPath clears the managed-object cache first so the guest family and id used to
         // pick the script are current.
         string scriptPath = GetScriptPath(vm.Guest.VmUid, "GetVmGuestNetworkInterface");

         List<VMGuestNetworkInterfaceInterop> nicList = new List<VMGuestNetworkInterfaceInterop>();

         object outputObj = RunScriptFileInGuest(vm, scriptPath, new string[] {},
            vixLoginInfo.HostUser, vixLoginInfo.HostPassword, vixLoginInfo.GuestUser,
            vixLoginInfo.GuestPassword, vixLoginInfo.ToolsWaitSecs);

         #region Parse output

         // Each alternative matches one Key=value; field, and the trailing * lets them repeat in
         // any order. Because the whole pattern can match empty, Regex.Match always returns a
         // match starting at the line's beginning, so fields are collected only while they follow
         // each other from the start. For example
         // "Name=eth0;Description=Intel;Mac=00-50-56-AA-BB-CC;IPPolicy=Dhcp;" captures name
         // "eth0", mac "00-50-56-AA-BB-CC" and ipPolicy "Dhcp".
         StringBuilder pattern = new StringBuilder();
         pattern.Append("(Name=(?<name>.*?);");
         pattern.Append("|Description=(?<description>[^;]*);");
         pattern.Append("|IPAddress=(?<ipAddress>.*?);");
         pattern.Append("|SubnetMask=(?<subnetMask>[\\d\\.]*);");
         pattern.Append("|DefaultGateway=(?<defaultGateway>[\\d\\.]*)?;");
         pattern.Append("|Mac=(?<mac>[\\da-zA-Z-:]*);");
         pattern.Append("|IPPolicy=(?<ipPolicy>[a-zA-Z-]*);");
         pattern.Append("|DnsPolicy=(?<dnsPolicy>[a-zA-Z-]*);");
         pattern.Append("|DnsServer=(?<dnsServer1>[\\d\\.]*)(,(?<dnsServer2>[\\d\\.]*))?;");
         pattern.Append("|WinsPolicy=(?<winsPolicy>[a-zA-Z-]*);");
         pattern.Append("|WinsServer=(?<winsServer1>[\\d\\.]*)(,(?<winsServer2>[\\d\\.]*))?;");
         pattern.Append("|RouteInterfaceId=(?<routeInterfaceId>[\\da-zA-Z]*);)*");
         if (outputObj != null)
         {
            using (StringReader reader = new StringReader((string)outputObj))
            {
               string line;
               while ((line = reader.ReadLine()) != null)
               {
                  // Every line yields a match, even one with no recognised fields. If a line lacks
                  // Name, Description or Mac, reading Captures[0] of that group throws
                  // ArgumentOutOfRangeException, which is reported below as a parse failure. In a
                  // repeated group, Captures[0] is the first occurrence.
                  Match match = Regex.Match(line, pattern.ToString());

                  string[] dns = null, wins = null;
                  try
                  {
                     // The DNS list is built only when a first server was captured, so dns stays
                     // null without a DnsServer field and holds one or two entries otherwise.
                     if (match.Groups["dnsServer1"].Captures.Count > 0)
                     {
                        var dnsList = new List<string>();
                        dnsList.Add(match.Groups["dnsServer1"].Captures[0].Value);
                        if (match.Groups["dnsServer2"].Captures.Count > 0)
                        {
                           dnsList.Add(match.Groups["dnsServer2"].Captures[0].Value);
                        }
                        dns = dnsList.ToArray();
                     }

                     if (match.Groups["winsServer1"].Captures.Count > 0)
                     {
                        var winsList = new List<string>();
                        winsList.Add(match.Groups["winsServer1"].Captures[0].Value);
                        if (match.Groups["winsServer2"].Captures.Count > 0)
                        {
                           winsList.Add(match.Groups["winsServer2"].Captures[0].Value);
                        }
                        wins = winsList.ToArray();
                     }

                     // The VM's virtual network adapters are fetched again for each parsed line
                     // and are used only to map the guest MAC to an adapter id.
                     var nics = CommonUtil.CollectStreamToList(_client.VirtualDeviceService.GetVirtualNetworkAdapter(new[] { vm.Uid }, null, null, null));

                     // Optional fields become null when absent, except the IP policy, which
                     // defaults to Dhcp; Name, Description and Mac are required.
                     nicList.Add(new VMGuestNetworkInterfaceImpl(
                        //Impl Only
                        match.Groups["defaultGateway"].Captures.Count > 0 ? match.Groups["defaultGateway"].Captures[0].Value : null,
                        match.Groups["dnsPolicy"].Captures.Count > 0 ? (DhcpPolicy?)CommonUtil.ConvertEnumNameBased<DhcpPolicy>(match.Groups["dnsPolicy"].Captures[0].Value) : null,
                        dns,
                        match.Groups["winsPolicy"].Captures.Count > 0 ? (DhcpPolicy?)CommonUtil.ConvertEnumNameBased<DhcpPolicy>(match.Groups["winsPolicy"].Captures[0].Value) : null,
                        wins,
                        //Client-Impl
                        match.Groups["ipAddress"].Captures.Count > 0 ? match.Groups["ipAddress"].Captures[0].Value : null,
                        match.Groups["ipPolicy"].Captures.Count > 0 ? CommonUtil.ConvertEnumNameBased<DhcpPolicy>(match.Groups["ipPolicy"].Captures[0].Value) : DhcpPolicy.Dhcp,
                        match.Groups["name"].Captures[0].Value,
                        GetNicIdByMac(match.Groups["mac"].Captures[0].Value, nics),
                        match.Groups["subnetMask"].Captures.Count > 0 ? match.Groups["subnetMask"].Captures[0].Value : null,
                        match.Groups["description"].Captures[0].Value,
                        vm.Id,
                        match.Groups["mac"].Captures[0].Value,
                        match.Groups["routeInterfaceId"].Captures.Count > 0 ? match.Groups["routeInterfaceId"].Captures[0].Value : null,
                        _client));
                  }
                  catch (ArgumentOutOfRangeException argEx)
                  {
                     // One malformed line stops the whole read, and the interfaces parsed from
                     // earlier lines are not returned.
                     throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_GetVmGuestNetworkInterface_UnableToParse", ErrorCategory.Recoverable, null, argEx, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
                  }
               }
            }
         }
         #endregion

         if (!CommonUtil.IsEmpty(nameFilter))
         {
            //apply filtering the Powershell way
            nicList = new List<VMGuestNetworkInterfaceInterop>(
               EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(nicList, "Name", nameFilter));
         }

         return nicList.ToArray();
      }

      /// <summary>
      /// Returns the id of the first adapter whose MAC equals the guest-reported MAC after both are
      /// lowercased and separators dropped: "00-50-56-AA-BB-CC" from the guest and
      /// "00:50:56:aa:bb:cc" on the adapter both become "005056aabbcc". Colons are removed from
      /// both addresses, but dashes only from the guest's.
      /// </summary>
      public string GetNicIdByMac(string mac, List<NetworkAdapterInterop> adapterList)
      {
         NetworkAdapterInterop nic = adapterList.Find(delegate(NetworkAdapterInterop adapter) { return (adapter.MacAddress.ToLower().Replace(":", "") == mac.ToLower().Replace(":", "").Replace("-", "")); });
         if (nic == null)
         {
            // No matching adapter gives an empty id rather than null.
            return "";
         }
         else
         {
            return nic.Id;
         }
      }

      /// <summary>
      /// Changes one guest interface and returns it as reread afterwards. It returns null when the
      /// script reports an error, when critical errors were collected, or when no reread interface
      /// has the same name. A null ip, subnetMask, gateway or dns keeps the interface's current
      /// value.
      /// </summary>
      public VMGuestNetworkInterfaceInterop SetVmGuestNetworkInterface(VMGuestNetworkInterfaceInterop nic,
         string ip, string subnetMask, string gateway, DhcpPolicy? ipPolicy,
         DhcpPolicy? dnsPolicy, string[] dns, DhcpPolicy? winsPolicy, string[] wins,
         VixLoginInfoInterop vixLoginInfo)
      {
         VMGuestNetworkInterfaceInterop resultNic = null;

         // The callback is set to collect and pass through Exception-typed errors raised inside
         // this scope; CheckForReportedErrors looks only at the critical ones.
         var standardErrorCallback = (new StandardErrorCallback()).SetCollectedType(typeof(Exception)).SetPassThroughType(typeof(Exception));
         using (ErrorCallbackScope errorCallbackScope = new ErrorCallbackScope(standardErrorCallback))
         {
            // The interfaces are read fresh from the guest before anything is changed.
            VirtualMachineInterop vm = _client.InventoryService.GetVM(new[] { nic.VMId }, null, null, null, true, null, null)[0];

            var nics = GetVmGuestNetworkInterface(vm, vixLoginInfo, null);

            #region Modify corresponding NIC

            object outputObj = null;

            if (!CheckForReportedErrors(standardErrorCallback))
            {
               foreach (VMGuestNetworkInterfaceInterop item in nics)
               {
                  VMGuestNetworkInterfaceImpl currentNic = (VMGuestNetworkInterfaceImpl)item;
                  // The caller's interface is replaced by the freshly read one that matches on
                  // both MAC and IP, so the name, mask, gateway and DNS used below are current.
                  // With no match, the caller's own values are used.
                  if (((VMGuestNetworkInterfaceImpl)nic).Mac == currentNic.Mac && nic.Ip == currentNic.Ip)
                  {
                     nic = currentNic;
                     break;
                  }
               }

               string scriptPath = GetScriptPathByVmGuest(vm.Guest, "SetVmGuestNetworkInterface");

               // Only the DNS servers fall back to the current ones; WINS servers are sent only as
               // given.
               dns = dns ?? nic.Dns;

               // The script takes eleven values by position: name, IP policy, IP, mask, gateway,
               // DNS policy, two DNS servers, WINS policy and two WINS servers. Policies are sent
               // as lowercased enum names, and a missing second server is passed as null.
               string[] parameterArray = new[]
                  {
                     nic.Name,
                     ipPolicy.ToString().ToLower(),
                     ip ?? nic.Ip,
                     subnetMask ?? nic.SubnetMask,
                     gateway ?? nic.DefaultGateway,
                     dnsPolicy.ToString().ToLower(),
                     dns != null && dns.Length > 0 ? dns[0] : null,
                     dns != null && dns.Length > 1 ? dns[1] : null,
                     winsPolicy.ToString().ToLower(),
                     wins != null && wins.Length > 0 ? wins[0] : null,
                     wins != null && wins.Length > 1 ? wins[1] : null
                  };

               outputObj = RunScriptFileInGuest(vm, scriptPath, parameterArray,
                  vixLoginInfo.HostUser, vixLoginInfo.HostPassword, vixLoginInfo.GuestUser,
                  vixLoginInfo.GuestPassword, vixLoginInfo.ToolsWaitSecs);
            }
            #endregion

            #region Handle output

            // The output counts as success when nothing but "Ok." and whitespace remains.
            // "Ok.\r\n" passes, while "Ok. Access denied" leaves "Access denied" and is reported
            // as a recoverable error carrying the whole output, so null is returned.
            if (outputObj != null && ((string)outputObj).Replace("Ok.", "").Trim() != "")
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_VmGuestService_SetVmGuestNetworkInterface_Error", ErrorCategory.Recoverable, null, null, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId, outputObj));
            }
            else if (!CheckForReportedErrors(standardErrorCallback))
            {
               // The interfaces are reread so the returned object reflects the guest after the
               // change; it is matched by name because the IP may have changed.
               var updatedNics = GetVmGuestNetworkInterface(vm, vixLoginInfo, null);
               foreach (VMGuestNetworkInterfaceInterop item in updatedNics)
               {
                  VMGuestNetworkInterfaceInterop currentNic = item;
                  if (nic.Name == currentNic.Name)
                  {
                     resultNic = currentNic;
                     break;
                  }
               }
            }

            #endregion
         }

         return resultNic;
      }

      /// <summary>
      /// True when at least one collected error has Critical severity; non-critical collected
      /// errors do not stop the caller.
      /// </summary>
      private bool CheckForReportedErrors(StandardErrorCallback errorCallback)
      {
         var anyErrors = false;
         if (errorCallback.CollectedErrors.Count > 0)
         {
            foreach (VimException error in errorCallback.CollectedErrors)
            {
               if (error.Severity == VimExceptionSeverity.Critical)
               {
                  anyErrors = true;
                  break;
               }
            }
         }
         return anyErrors;
      }

      /// <summary>
      /// Compares the guest family case-insensitively: "linuxguest" gives Bash, while
      /// "windowsguest", any other value or null gives Bat.
      /// </summary>
      protected ScriptType GetScriptType(string guestFamily)
      {
         var osType = OSType.Windows;
         if (guestFamily != null)
         {
            if (guestFamily.ToLower() == "windowsguest")
               osType = OSType.Windows;
            else if (guestFamily.ToLower() == "linuxguest")
               osType = OSType.Linux;
         }

         return osType == OSType.Windows ? ScriptType.Bat : ScriptType.Bash;
      }

      protected string GetScriptPath(string vmUid, string scriptName)
      {
         // The cache is cleared so that GetVmGuest does not return cached guest data when the
         // script is chosen.
         _client.MoCacheService.ClearCache();
         EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest.VMGuest guest = _client.VmGuestService.GetVmGuest(vmUid);
         return GetScriptPathByVmGuest(guest, scriptName);
      }

      private string GetScriptPathByVmGuest(EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest.VMGuest guest, string scriptName)
      {
         ScriptType scriptType = GetScriptType(guest.GuestFamily);

         // Scripts are looked up in a Scripts folder next to this assembly's file.
         string myPath = Path.GetDirectoryName(GetType().Assembly.Location);
         string extension = scriptType == ScriptType.Bat ? ".bat" : "";
         // A script named for the exact guest id wins over the one for the whole family. For
         // "GetVmGuestRoute" with id X on a Windows guest, it looks for
         // Scripts/GetVmGuestRoute_X.bat first (the folder separator of this system). Linux scripts have no extension.
         string specificGuestIdScript = Path.Combine(myPath, "Scripts", string.Format("{0}_{1}{2}", scriptName, guest.GuestId, extension));
         // The family-based path is returned without checking that the file exists.
         string genericGuestIdScript = Path.Combine(myPath, "Scripts", string.Format("{0}_{1}{2}", scriptName, guest.GuestFamily, extension));

         return File.Exists(specificGuestIdScript) ? specificGuestIdScript : genericGuestIdScript;

      }

      #endregion

      #region GetVmGuestRoute

      /// <summary>
      /// Reads the guest's routing table by running the GetVmGuestRoute script and parsing one
      /// route per output line. Unlike the interface reader, it makes no WaitToolsInGuest call and
      /// takes no name filter.
      /// </summary>
      public VMGuestRouteInterop[] GetVmGuestRoute(VirtualMachineInterop vm, VixLoginInfoInterop vixLoginInfo)
      {
         List<VMGuestRouteInterop> routeList = new List<VMGuestRouteInterop>();

         #region Get script from filesystem

         string scriptPath = GetScriptPath(vm.Guest.VmUid, "GetVmGuestRoute");

         #endregion

         object outputObj = RunScriptFileInGuest(vm, scriptPath, new string[] {},
            vixLoginInfo.HostUser, vixLoginInfo.HostPassword, vixLoginInfo.GuestUser,
            vixLoginInfo.GuestPassword, vixLoginInfo.ToolsWaitSecs);

         #region Parse output

         StringBuilder pattern = new StringBuilder();
         pattern.Append("(Destination=(?<destination>[\\d\\.\\w]*);");
         pattern.Append("|Netmask=(?<netmask>[\\d\\.]*);");
         pattern.Append("|Gateway=(?<gateway>.*?);");
         pattern.Append("|Interface=(?<interface>[\\w\\d\\.]*);");
         pattern.Append("|Persistent=(?<persistent>true|false);)*");
         if (outputObj != null)
         {
            using (StringReader reader = new StringReader((string)outputObj))
            {
               string line;
               while ((line = reader.ReadLine()) != null)
               {
                  Match match = Regex.Match(line, pattern.ToString());
                  try
                  {
                     // Persistent becomes null when absent; its pattern accepts only the lowercase
                     // words true and false, both of which bool.Parse reads.
                     routeList.Add(new VMGuestRouteImpl(
                        match.Groups["destination"].Captures[0].Value,
                        match.Groups["gateway"].Captures[0].Value,
                        match.Groups["interface"].Captures[0].Value,
                        match.Groups["netmask"].Captures[0].Value,
                        vm.Uid,
                        (match.Groups["persistent"].Captures.Count > 0 ? (bool?)bool.Parse(match.Groups["persistent"].Captures[0].Value) : null),
                        _client));
                  }
                  catch (ArgumentOutOfRangeException argEx)
                  {
                     throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_GetVmGuestRoute_UnableToParse", ErrorCategory.Recoverable, null, argEx, typeof(ViError), ResourceHelper.ResourceService, _client.ConnectionId);
                  }
               }
            }
         }
         #endregion

         return routeList.ToArray();
      }
      #endregion
   }
}
