/*
 * Reads host firewall rulesets into summarised exception objects, reads and writes a host's remote
 * syslog server, and lists, creates, updates, removes and applies host profiles. Firewall data
 * flows from GetHostFirewallSystem through GetFirewallInfo. FilterRullsets and AfterPortMatch then
 * narrow the rulesets, and GetFirewallExceptions folds each kept ruleset's rules into port and
 * protocol strings. Syslog access goes through an esxcli dynamic object on hosts reporting API
 * version 5 or later and through advanced configuration options otherwise. SetVmHostSysLogServer
 * re-reads the value through GetVmHostSysLogServer after writing. The host profile methods first
 * check that the connection supports API 4.0 and convert server failures through the client's
 * error service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using ViErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using EsxCli = EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli;
   public partial class SystemManagementServiceImpl : SystemManagementService
   {
      #region VMHostFirewallExceptionInterop

      /// <summary>
      /// Builds one exception object per ruleset that passes the filters. A null firewall info or a
      /// null ruleset array yields an empty list rather than an error.
      /// </summary>
      private List<VMHostFirewallException> GetFirewallExceptions(
         VMHostInterop host, HostFirewallInfo firewallInfo, string[] nameFilters, int[] portFilters,
         bool? enabledFilter)
      {
         var results = new List<VMHostFirewallException>();

         if (firewallInfo != null && firewallInfo.Ruleset != null)
         {
            // Filtering runs before any per-ruleset work, so the port and protocol strings are
            // built only for rulesets that will appear in the result.
            var filteredRulesets = FilterRullsets(firewallInfo.Ruleset, nameFilters, portFilters, enabledFilter);
            // The host's service list is fetched once here and then scanned for each ruleset to
            // find its running state.
            var serviceList = GetVMHostService(host, false);
            foreach (var ruleset in filteredRulesets)
            {
               var inboundPorts = new StringBuilder();
               var outboundPorts = new StringBuilder();
               var protocols = new StringBuilder();
               // These dictionaries serve as sets, so each start port and protocol is listed only
               // once per ruleset. Deduplication uses the start port alone, so a second inbound
               // rule with port 80 but a different end port adds nothing.
               var portStoreDictionary = new Dictionary<int, bool>();
               var outboundPortStoreDictionary = new Dictionary<int, bool>();
               var protocolStoreDictionary = new Dictionary<string, bool>();
               foreach (var r in ruleset.Rule)
               {
                  // Any direction other than inbound is counted as outbound.
                  if (r.Direction == HostFirewallRuleDirection.inbound)
                  {
                     if (!portStoreDictionary.ContainsKey(r.Port))
                     {
                        portStoreDictionary.Add(r.Port, true);
                        inboundPorts.Append($", {r.Port}");
                        // A range suffix is added only when the end port has a nonzero value. For
                        // Port 6000 and EndPort 6100 the text gains ", 6000-6100", while an
                        // EndPort of null or 0 gives just ", 6000".
                        if (r.EndPort != null && (r.EndPort != 0 || r.EndPort == null))
                           inboundPorts.Append($"-{r.EndPort.Value}");
                     }
                  }
                  else
                  {
                     if (!outboundPortStoreDictionary.ContainsKey(r.Port))
                     {
                        outboundPortStoreDictionary.Add(r.Port, true);
                        outboundPorts.Append($", {r.Port}");
                        if (r.EndPort != null && (r.EndPort != 0 || r.EndPort == null))
                           outboundPorts.Append($"-{r.EndPort.Value}");
                     }
                  }
                  // Protocols are upper-cased before the set check, so "tcp" and "TCP" from
                  // different rules collapse into one entry.
                  var protocolData = r.Protocol.ToUpper();
                  if (!protocolStoreDictionary.ContainsKey(protocolData))
                  {
                     protocolStoreDictionary.Add(protocolData, true);
                     protocols.Append($", {protocolData}");
                  }
               }
               // Remove the leading commas that are being inserted
               var inPortValue = inboundPorts.ToString().TrimStart(',', ' ');
               // Example: inbound rules on 22 and 80 build ", 22, 80", which trims to "22, 80".
               // With no outbound rules the outbound value is an empty string, not null.
               var outPortValue = outboundPorts.ToString().TrimStart(',', ' ');
               var protocol = protocols.ToString().TrimStart(',', ' ');
               // Check Running Value
               bool? running = null;
               // The loop does not stop at a match, so if several services share the ruleset's
               // service key the last one wins. With no matching service, running stays null.
               foreach (var s in serviceList)
               {
                  if (s.Key == ruleset.Service)
                  {
                     running = s.Running;
                  }
               }
               // The raw ruleset is passed along with the summarised strings and the optional
               // running state.
               results.Add(new VMHostFirewallExceptionImpl(_client, host.Id, ruleset.Label, ruleset.Enabled,
                  inPortValue, outPortValue, protocol, running, ruleset));
            }
         }
         return results;
      }

      /// <summary>
      /// Refreshes only the firewallInfo property of the firewall system view before reading it. A
      /// server failure is converted by the client error service under this method's message key.
      /// </summary>
      private HostFirewallInfo GetFirewallInfo(string hostId)
      {
         // Get HostFirewallSystem
         var fwSys = GetHostFirewallSystem(hostId);

         try
         {
            fwSys.UpdateViewData("firewallInfo");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetFirewallInfo_UpdateDefaultPolicyError", e);
         }
         return fwSys.FirewallInfo;
      }

      /// <summary>
      /// Keeps a ruleset only when three checks pass: its label matches any name pattern, at least
      /// one of its rules covers any requested port, and, if a filter is given, its enabled flag
      /// equals that filter. The input order is kept in the returned array.
      /// </summary>
      private static HostFirewallRuleset[] FilterRullsets(
        HostFirewallRuleset[] ruleset, string[] nameFilters, int[] portFilters, bool? enabledFilter)
      {
         var result = new List<HostFirewallRuleset>(ruleset.Length);
         var wildcardNames = new List<WildcardPattern>();
         if (nameFilters != null && nameFilters.Length > 0)
         {
            foreach (var name in nameFilters)
            {
               // Patterns are case-insensitive wildcards, so "ssh*" matches a label such as "SSH
               // Server".
               wildcardNames.Add(new WildcardPattern(name, WildcardOptions.Compiled | WildcardOptions.IgnoreCase));
            }
         }
         else
         {
            // With no name filters, a single "*" pattern lets every label through, so the name
            // check never rejects a ruleset.
            wildcardNames.Add(new WildcardPattern("*", WildcardOptions.Compiled | WildcardOptions.IgnoreCase));
         }

         foreach (var rs in ruleset)
         {
            var currentMatched = true;
            currentMatched &= Sdk.Util10Ps.CommonUtil.MatchAny(wildcardNames, rs.Label);
            var matchesPort = true;

            // Without port filters, matchesPort stays true and the port check is skipped entirely.
            if (portFilters != null && portFilters.Length > 0)
            {
               matchesPort = false;
               foreach (var portFilter in portFilters)
               {
                  foreach (var rsRule in rs.Rule)
                  {
                     // A rule with a positive end port is treated as an inclusive range, so port
                     // filter 6050 matches Port 6000 with EndPort 6100. Otherwise only an exact
                     // start port matches.
                     if (rsRule.EndPort > 0 && rsRule.EndPort != null)
                     {
                        matchesPort |= ((rsRule.Port <= portFilter) && (portFilter <= rsRule.EndPort));
                     }
                     else
                     {
                        matchesPort |= (rsRule.Port == portFilter);
                     }
                     // One matching rule is enough for the ruleset, so both the rule loop and the
                     // filter loop stop as soon as matchesPort turns true.
                     if (matchesPort)
                     {
                        break;
                     }
                  }
                  if (matchesPort)
                  {
                     break;
                  }
               }
            }
            AfterPortMatch(enabledFilter, rs, result, matchesPort, currentMatched);
         }
         return result.ToArray();
      }

      /// <summary>
      /// Combines the name and port results with the optional enabled filter. When all of them
      /// hold, it appends the ruleset to the caller's result list. A null filter means the enabled
      /// state is not checked.
      /// </summary>
      private static void AfterPortMatch(bool? enabledFilter, HostFirewallRuleset firewallRuleset, List<HostFirewallRuleset> result, bool matchesPort, bool matched)
      {
         matched &= matchesPort;
         if (enabledFilter != null)
         {
            matched &= (firewallRuleset.Enabled == enabledFilter.GetValueOrDefault(false));
         }
         if (matched)
         {
            result.Add(firewallRuleset);
         }
      }

      /// <summary>
      /// Resolves the host's firewall system reference on the connection's client. Both properties
      /// are fetched in one step so the product line can be checked if the reference turns out to
      /// be absent.
      /// </summary>
      private HostFirewallSystem GetHostFirewallSystem(string hostId)
      {
         var client = _client.ConnectivityService.ViNetClient;
         var hostSystem = new HostSystem(client, InteropHelper.ConvertToMoRef(hostId));

         try
         {
            hostSystem.UpdateViewData("configManager.firewallSystem");
            hostSystem.UpdateViewData("config.product");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostFirewallDefaultPolicy_UpdateDefaultPolicyError", e);
         }

         // A missing config manager or firewall system reference ends in one of two client-side
         // errors. It is an invalid-operation error when the host's product line or the connection
         // itself is embedded. Otherwise it is an object-not-found error naming the host id.
         if ((hostSystem.ConfigManager == null) || (hostSystem.ConfigManager.FirewallSystem == null))
         {
            // PowerCLI doesn't have access to the firewall interface if we are connected to an embedded host.
            var isEmbeddedEsx = ((hostSystem.Config != null) &&
                                 (hostSystem.Config.Product.ProductLineId == "embeddedEsx"));
            if (isEmbeddedEsx || _client.ConnectivityService.IsEmbeddedEsx())
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_GetHostFirewallSystemRef_FirewallNotSupported",
                  ViErrorCategory.InvalidOperation,
                  null,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  new object[0]);
            }

            // FirewallSystem is not supported for this host.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetHostFirewallSystemRef_FirewallSystemNotFound",
               ViErrorCategory.ObjectNotFound,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               new object[] { hostId });
         }

         // The returned view is built on the same client used for the host lookup.
         return new HostFirewallSystem(client, hostSystem.ConfigManager.FirewallSystem);
      }
      #endregion

      #region VMHostSysLogServerInterop
      /// <summary>
      /// Returns the configured remote syslog endpoint, or null when none is set. A response that
      /// lacks the expected key or options throws the not-supported error instead of returning
      /// null.
      /// </summary>
      public NamedIPEndPoint GetVmHostSysLogServer(VMHostInterop host)
      {
         NamedIPEndPoint sysLogEndPoint = null;

         // Hosts at API version 5 or later are read through esxcli. Older hosts are read through
         // advanced configuration options.
         if (ConnectivityServiceImpl.IsApiVersionSupported(5, apiVersion: host.ApiVersion))
         {
            // esxcli way 
            var dynamicTypeManagerServiceImpl = ((DynamicTypeManagerServiceImpl) ViCoreServiceFactory.ViCoreService.GetClientService(_client, typeof (DynamicTypeManagerService)));
            EsxCli esxCli = dynamicTypeManagerServiceImpl.GetEsxCli(host);
            var getSysLogIdMo = esxCli.TypeManager.CreateDynamicManagedObject(ESXCLI_SYSLOG_CONFIG_ID);

            object returnValue;
            try
            {
               // The "get" operation is called without parameters. A ViError it raises is
               // rewrapped as a client-side invalid-argument error naming the host.
               returnValue = getSysLogIdMo.InvokeOperation("get", null);

            }
            catch (ViError e)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Client20_SystemManagementServiceImpl_GetVmHostSysLogServer_ViError",
                    ViErrorCategory.InvalidArgument,
                    host,
                     e,
                    typeof(VimException),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    new object[] { host.Name });
            }

            // Only a dictionary result containing a RemoteHost key counts as supported. Any other
            // result, including null, throws.
            if (returnValue != null && returnValue is Dictionary<string, object> && ((Dictionary<string, object>)returnValue).ContainsKey("RemoteHost"))
            {
               var keyValue = (string)((Dictionary<string, object>)returnValue)["RemoteHost"];
               if (!string.IsNullOrEmpty(keyValue) && keyValue != "<none>")
               {
                  // A value such as "loghost:514" or "udp://loghost:514" splits at its last colon
                  // followed by digits into host and port; without one the port is null.
                  var sysLogServerColon = System.Text.RegularExpressions.Regex.Split(keyValue, ":(?=[0-9]+$)");
                  // A trailing digit run too large for an int makes int.Parse throw an
                  // OverflowException.
                  sysLogEndPoint = new NamedIPEndPoint(sysLogServerColon[0],
                     sysLogServerColon.Length > 1 ? (int?)int.Parse(sysLogServerColon[1]) : null);
               }
            }
            else
            {
               ThrowSysLogServerNotSupportedException(host.Name);
            }
         }
         else
         {
            // standard way
            Hashtable hashtablePropertyOutput = null;
            // The option read runs inside an error callback scope set up with the option-not-found
            // message key. The scope ends once the hashtable is returned.
            using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedVimType("Client20_SystemManagementServiceImpl_ConvertToHashtable_OptionNotFound")))
            {
               hashtablePropertyOutput =
                  GetVmHostAdvancedConfiguration(host.Id, new[] { SYSLOG_HOST_NAME, SYSLOG_HOST_PORT });
            }
            // A null hashtable or a missing host name key throws the not-supported error.
            if (hashtablePropertyOutput != null && hashtablePropertyOutput.ContainsKey(SYSLOG_HOST_NAME))
            {
               // returning null in case there is no Host name value
               var hostName = (string)hashtablePropertyOutput[SYSLOG_HOST_NAME];
               // The port value is cast straight to int, so when a host name is set, an absent or
               // non-int port value makes the cast throw.
               if (!string.IsNullOrEmpty(hostName))
                  sysLogEndPoint = new NamedIPEndPoint(hostName,
                     (int)hashtablePropertyOutput[SYSLOG_HOST_PORT]);
            }
            else
            {
               ThrowSysLogServerNotSupportedException(host.Name);
            }
         }
         return sysLogEndPoint;
      }

      /// <summary>
      /// Writes the syslog server, or clears it when sysLogServer is null. It returns the value
      /// read back from the host, not the input.
      /// </summary>
      public NamedIPEndPoint SetVmHostSysLogServer(VMHostInterop host, NamedIPEndPoint sysLogServer)
      {
         try
         {
            if (ConnectivityServiceImpl.IsApiVersionSupported(5, apiVersion: host.ApiVersion))
            {
               // esxcli 
               var dynamicTypeManagerServiceImpl = ((DynamicTypeManagerServiceImpl)ViCoreServiceFactory.ViCoreService.GetClientService(_client, typeof(DynamicTypeManagerService)));
               EsxCli esxCli = dynamicTypeManagerServiceImpl.GetEsxCli(host);
               var setSysLogIdMo = esxCli.TypeManager.CreateDynamicManagedObject(ESXCLI_SYSLOG_CONFIG_ID);
               var param = new Dictionary<string, object>();
               if (sysLogServer != null)
               {
                  // The host and port are sent as one "host:port" value; a null port sends the
                  // host alone.
                  param.Add("loghost", sysLogServer.Port != null ? $"{sysLogServer.Host}:{sysLogServer.Port}" : sysLogServer.Host);
               }
               else
               {
                  // A null server asks esxcli to reset the loghost setting instead of sending a
                  // value.
                  param.Add("reset", "loghost");
               }

               setSysLogIdMo.InvokeOperation("set", param);
            }
            else
            {
               // standard way 
               if (sysLogServer != null)
               {
                  // Host and port are written by two separate calls, in that order.
                  SetVmHostAdvancedConfiguration(host.Id, SYSLOG_HOST_NAME, sysLogServer.Host);
                  SetVmHostAdvancedConfiguration(host.Id, SYSLOG_HOST_PORT, sysLogServer.Port);
               }
               else
               {
                  // Clearing writes an empty host name and does not touch the port option.
                  SetVmHostAdvancedConfiguration(host.Id, SYSLOG_HOST_NAME, "");
               }

            }
         }
         catch (EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidName)
         {
            // An InvalidName error from either path is reported as the syslog setting being
            // unsupported on this host.
            ThrowSysLogServerNotSupportedException(host.Name);
         }
         catch (ViError e)
         {
             throw ExceptionHelper.CreateClientSideException(
                 "Client20_SystemManagementServiceImpl_SetVmHostSysLogServer_ViError",
                 ViErrorCategory.InvalidArgument,
                 host,
                  e,
                 typeof(VimException),
                 ResourceHelper.ResourceService,
                 _client.ConnectionId,
                 new object[] { host.Name });
         }
         // The read-back uses the same API version split as the write, so the returned endpoint is
         // whatever the host now reports.
         return GetVmHostSysLogServer(host);
      }

      /// <summary>
      /// Always throws an invalid-argument client-side error naming the host and never returns
      /// normally.
      /// </summary>
      private void ThrowSysLogServerNotSupportedException(string hostName)
      {

          throw ExceptionHelper.CreateClientSideException(
              "Client20_SystemManagementServiceImpl_ThrowSysLogServerNotSupportedException_MissingSysLogInfo",
              ViErrorCategory.InvalidArgument,
              null,
              null,
              typeof(VimException),
              ResourceHelper.ResourceService,
              _client.ConnectionId,
              new object[] { hostName });
      }

      #endregion VMHostSysLogServerInterop

      #region VmHostProfile

      /// <summary>
      /// Retrieve the VMHostProfiles on the VI Server that satisfy the specified criteria.
      /// </summary>
      /// <param name="name">Profile name.</param>
      /// <param name="id">Profile ID.</param>
      /// <param name="description">Profile description.</param>
      /// <param name="entityList">Proflie attached entity.</param>
      /// <param name="referenceHostList">Profile attached entity of host type.</param>
      /// <returns>Matched VMHostProfileInterop list.</returns>
      public IEnumerable<VMHostProfileInterop> GetVMHostProfile(IList<string> name, ICollection<string> id,
         IList<string> description, IList<VIObjectInterop> entityList, IList<VMHostInterop> referenceHostList)
      {
         // The API version check runs before any profile lookup.
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         var profileMoRefList = new List<ManagedObjectReference>();

         // Profiles are fetched directly by id only when the ids qualify as full ids and no entity
         // list is given. Otherwise they come from the attached entities or, failing that, from
         // every profile known to the profile manager.
         var retrieveByFullIds = MoServiceImpl.CanRetriveByFullIds(id) && Sdk.Util10.CommonUtil.IsEmpty(entityList);
         if (retrieveByFullIds)
         {
            // Ids that don't name an existing managed object are dropped without raising an error.
            profileMoRefList.AddRange(InteropHelper.ConvertToMoRef(new List<string>(id).Where(i => _client.MoService.IsMoExisting(i, out _)).ToArray()));
         }
         else if (entityList != null)
         {
            profileMoRefList.AddRange(GetProfileListByEntityList(entityList));
         }
         else
         {
            profileMoRefList.AddRange(GetProfileListByProfileManager(TryGetHostProfileManager()));
         }

         // This method is an iterator, so all the lookups above run only when enumeration starts.
         // Each retrieved profile is still checked against every filter, including id.
         foreach (var moRef in profileMoRefList)
         {
            var profile = CreateProfileByMoRef(moRef);

            // A null result from CreateProfileByMoRef is skipped rather than yielded.
            if (profile != null && MatchProfileList(profile, name, id, description, referenceHostList))
            {
               yield return profile;
            }
         }
      }

      /// <summary>
      /// Create a new VMHostProfileInterop from specified host
      /// </summary>
      /// <param name="name">VMHostProfile name.</param>
      /// <param name="description">VMHostProfile description.</param>
      /// <param name="referenceHost">VMHostProfile reference host.</param>
      /// <param name="compatibilityMode">Create by compatibility or not.</param>
      /// <returns>The new VMHostProfileInterop type instance.</returns>
      public VMHostProfileInterop NewVMHostProfile(string name, string description, VMHostInterop referenceHost, bool compatibilityMode)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         // The spec is host-based and enabled. It uses the profile engine unless compatibility
         // mode is requested.
         var spec = new HostProfileHostBasedConfigSpec();
         spec.Name = name;
         spec.Enabled = true;
         spec.Annotation = description;
         spec.Host = InteropHelper.ConvertToMoRef(referenceHost.Id);
         spec.UseHostProfileEngine = !compatibilityMode;

         ManagedObjectReference profileMoRef;
         HostProfileManager profileManager = TryGetHostProfileManager();
         try
         {
            profileMoRef = profileManager.CreateProfile(spec);
            var newProfile = new HostProfile(profileManager.Client,
               profileMoRef);
            // The reference host is set again on the newly created profile. Both calls share one
            // error conversion, so if this step fails the profile created just before it still
            // exists.
            newProfile.UpdateReferenceHost(InteropHelper.ConvertToMoRef(referenceHost.Id));
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_NewVMHostProfile_ViError", e);
         }
         // The result is keyed by a distinguished name built from the connection id, the
         // VMHostProfile type and the new managed object id.
         return new VMHostProfileImpl(DistinguishedName.AppendRdn(_client.ConnectionId, "VMHostProfile", InteropHelper.ConvertToStringId(profileMoRef)));
      }

      /// <summary>
      /// Update the VMHostProfileInterop
      /// </summary>
      /// <param name="profile">The profile needs to be updated.</param>
      /// <param name="name">Profile new name.</param>
      /// <param name="description">Profile new description.</param>
      /// <param name="referenceHost">The reference host of the profile.</param>
      /// <returns>A updated VMHostProfile instance.</returns>
      public VMHostProfileInterop SetVMHostProfile(VMHostProfileInterop profile, string name, string description, VMHostInterop referenceHost)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);
         var spec = new HostProfileCompleteConfigSpec();
         // An empty name or description leaves that field unset in the spec. The enabled flag is
         // always set to true.
         if (!string.IsNullOrEmpty(name))
         {
            spec.Name = name;
         }
         if (!string.IsNullOrEmpty(description))
         {
            spec.Annotation = description;
         }
         spec.Enabled = true;

         var hostProfile = new HostProfile(
            _client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(profile.Id));
         try
         {
            hostProfile.UpdateHostProfile(spec);
            // The reference host is changed only when one is given, and only after the spec update
            // has succeeded.
            if (referenceHost != null)
            {
               hostProfile.UpdateReferenceHost(InteropHelper.ConvertToMoRef(referenceHost.Id));
            }
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostProfile_ViError", e);
         }
         // The profile is read afresh, not from the cache, so the changes show.
         _client.MoCacheService.ClearCache();
         // The returned wrapper is built from the same uid as the input profile.
         return new VMHostProfileImpl(profile.Uid); ;
      }

      /// <summary>
      /// Remove the specified VMHostProfileInterop
      /// </summary>
      /// <param name="profile">The profile going to be removed.</param>
      public void RemoveVMHostProfile(VMHostProfileInterop profile)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);
         var hostProfile = new HostProfile(
            _client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(profile.Id));
         try
         {
            // Server failures are converted under the remove message key. Nothing is returned on
            // success.
            hostProfile.DestroyProfile();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_RemoveVMHostProfile_ViError", e);
         }
      }

      /// <summary>
      /// Apply VMHostProfileInterop to VMHostInterop async.
      /// </summary>
      /// <param name="vmHost">The VMHostInterop instance which will be applied.</param>
      /// <param name="hostProfile">The VMHostProfileInterop instance which needs to be applied.</param>
      /// <param name="variableList">An Hashtable which contains the variable value user specified to use during the compliance and remediation process.</param>
      /// <param name="applyOnly">Apply VMHostProfile only or Do the apply/association operation.</param>
      /// <param name="isRequestedAsync">Requested  async TRUE/FALSE.</param>
      /// <returns>A TaskInterop instance which represents the Apply VMHostProfileInterop task.</returns>
      public TaskInterop ApplyVMHostProfile(
         VMHostInterop vmHost,
         VMHostProfileInterop hostProfile,
         Hashtable variableList,
         bool applyOnly,
         bool isRequestedAsync)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         // With no profile given, the one attached to the host is used and no association happens.
         // With a profile given and applyOnly false, the profile is first associated with the host
         // unless ValidateVMHostProfileEntity already accepts the pair.
         if (hostProfile == null)
         {
            hostProfile = TryGetHostProfileByVMHost(vmHost);
         }
         else if (!applyOnly)
         {
             if (!ValidateVMHostProfileEntity(vmHost, hostProfile))
             AssociateVMHostProfile(vmHost, hostProfile);
         }

         Hashtable nonvalidVariable;
         HostConfigSpec spec;
         // Returns the variables that still need values. The invalid variables and the host config
         // spec come back through out parameters.
         var requredVariable = PrepareApplyVMHostProfileData(vmHost, hostProfile, variableList, out nonvalidVariable, out spec);
         if (null == nonvalidVariable || nonvalidVariable.Count == 0)
         {
            // When required variables remain, no server task is started. Instead, a client-side
            // task is returned whose result is that list of variables.
            if (0 == requredVariable.Count)
            {
               // The task info provider tags the server task with the apply-profile cmdlet name
               // and the async flag.
               var taskInfoProvider = new CmdletTaskInfoProvider(rawTask => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.APPLY_VMHOST_PROFILE, isRequestedAsync));

               HostProfileManager profileManager = TryGetHostProfileManager();

               TaskInterop task;
               try
               {
                   // The host config spec prepared above is applied to the host through the
                   // profile manager. The server task reference is then looked up through the task
                   // service using a distinguished name.
                   var taskMoRef = profileManager.ApplyHostConfig_Task(
                       InteropHelper.ConvertToMoRef(vmHost.Id),
                       spec,
                       null);
                   task = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(taskMoRef)), taskInfoProvider);
               }
               catch (Exception e)
               {
                  throw _client.ErrorService.ConvertRawServerException(
                     "Client20_SystemManagementServiceImpl_ApplyVMHostProfile_ViError", e);
               }

               // The server task is wrapped in a client-side task whose result delegate reads the
               // host again by its id.
               var clientSideTask = ClientSideTaskImpl.Run(
                  (string)null,
                  task,
                  (double?)null,
                  (task1, taskRawData) => _client.MoService.GetMoById<VMHostInterop>(vmHost.Id));

               return clientSideTask;
            }
            else
            {
               return ClientSideTaskImpl.Run((string)null, (string)null, (task, taskRawData) => requredVariable);
            }
         }
         else
         {
            // Any invalid variable aborts the apply with an error that lists the variable names
            // joined by ", ", for example "a, b".
            var invalidValueContainer = new string[nonvalidVariable.Keys.Count];
            nonvalidVariable.Keys.CopyTo(invalidValueContainer, 0);
            throw
               ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_ApplyVMHostProfile_InvalidVariable",
                  ViErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  new object[] { string.Join(", ", invalidValueContainer) });
         }
      }

      #endregion

   }

}
