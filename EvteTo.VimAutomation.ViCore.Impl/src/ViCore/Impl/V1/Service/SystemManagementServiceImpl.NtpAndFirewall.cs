/*
 * Reads and changes host settings through VIM API managed-object proxies: NTP server lists,
 * advanced options, patch bulletins, the firewall default policy and firewall rulesets. Most
 * public methods turn a host id into a managed object reference, load one property path with
 * UpdateViewData or a property collector query, and run server failures through
 * _client.ErrorService.ConvertRawServerException. NTP edits are read-modify-write:
 * GetVmHostNtpConfig fetches the current config and the date-time system reference, the list is
 * edited in memory, and UpdateNtpConfig writes the whole list back. Problems with single items,
 * such as a duplicate or missing NTP name, are reported as non-terminating errors so the other
 * items still go through.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Management.Automation;
using System.Xml;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VimError = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError;
using CoreServiceProxyFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.Sdk.Util10;

using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using InvalidName = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidName;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Provides management for operations related to System Management (BIOS/etc)
   /// </summary>
   public partial class SystemManagementServiceImpl : Interop.V1.Service.SystemManagementService
   {
      #region Helper Methods

      /// <summary>
      /// Returns a HostKernelModuleSystem proxy for the host. On API 4.0 or higher it reads
      /// configManager.kernelModuleSystem from the host and throws a client-side
      /// ResourceUnavailable error if that reference is null. On older APIs it builds a reference
      /// with the fixed value "kernelModuleSystem" without asking the host.
      /// </summary>
      private HostKernelModuleSystem GetHostKernelModuleSystem(string hostId)
      {
         var vimClient = _client.ConnectivityService.ViNetClient;
         ManagedObjectReference moRef = null;

         // VC says third party drivers are supported in API 4.0 or higher
         if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            var hostSystem = new HostSystem(vimClient, InteropHelper.ConvertToMoRef(hostId));
            try
            {
               // Only this property path is fetched, which is enough to fill
               // ConfigManager.KernelModuleSystem; any server failure is rethrown as a converted
               // VimError.
               hostSystem.UpdateViewData("configManager.kernelModuleSystem");
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetHostKernelModuleSystem_ViError", e);
            }

            moRef = hostSystem.ConfigManager.KernelModuleSystem;
            if (moRef == null)
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_GetHostKernelModuleSystem_HostKernelModuleSystemNotFound",
                  Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ResourceUnavailable, null, null, typeof(VimError),
                  ResourceHelper.ResourceService, _client.ConnectionId);
            }
         }
         else
         {
            moRef = new ManagedObjectReference { Type = "HostKernelModuleSystem", Value = "kernelModuleSystem" };
         }

         return new HostKernelModuleSystem(vimClient, moRef);
      }

      #endregion

      #region Ntp Server Implementation

         /// <summary>
         /// Returns the host's NTP server names. When the host has no NTP config or no server list,
         /// it returns an empty array, so callers never get null from this method.
         /// </summary>
         public string[] GetVmHostNtpServer(Interop.V1.Inventory.VMHostInterop vmHost)
         {
            // NTP servers are available on hosts with API level 2.5 and higher.
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            HostNtpConfig ntpConfig = null;
            ManagedObjectReference dateTimeSystemMoRef = null;

            // Only the config is used here; the date-time system reference is discarded.
            GetVmHostNtpConfig(vmHost.Id, out ntpConfig, out dateTimeSystemMoRef);

            if ((ntpConfig == null) || (ntpConfig.Server == null))
               return new string[0];

            return ntpConfig.Server;
         }

         /// <summary>
         /// Appends each name from nameList that is not already present and keeps the existing
         /// order. Example: the server has {a, b} and nameList is {b, c}. A non-terminating error
         /// is raised for b, {a, b, c} is written, and the list is read back from the server.
         /// Returns null when no name was added; otherwise it passes the freshly read list and
         /// nameList to CommonUtil.Section.
         /// </summary>
         public string[] AddVmHostNtpServer(string[] nameList, Interop.V1.Inventory.VMHostInterop vmHost)
         {
            // NTP servers are available on hosts with API level 2.5 and higher.
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            HostNtpConfig ntpConfig = null;
            ManagedObjectReference dateTimeSystemMoRef = null;

            GetVmHostNtpConfig(vmHost.Id, out ntpConfig, out dateTimeSystemMoRef);

            var ntpServerList = new List<string>();

            // With no existing config, a new HostNtpConfig is created to carry the list, and
            // ntpServerList stays empty.
            if (ntpConfig == null || ntpConfig.Server == null)
            {
               ntpConfig = new HostNtpConfig();
            }
            else
            {
               ntpServerList = new List<string>(ntpConfig.Server);
            }

            bool ntpServerListModified = false;

            foreach (string name in nameList)
            {
               // List.Contains compares strings case-sensitively, so "A" and "a" are treated as
               // different servers. A name repeated inside nameList is added once; its second
               // occurrence takes the error branch.
               if (!ntpServerList.Contains(name))
               {
                  ntpServerList.Add(name);
                  ntpServerListModified = true;
               }
               else
               {
                  CoreServiceProxyFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(
                     ExceptionHelper.CreateClientSideException(
                                "Client20_SystemManagementServiceImpl_AddVmHostNtpServer_NameAlredyExists",
                                 Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(VimException),
                                 ResourceHelper.ResourceService, _client.ConnectionId, name, vmHost.Name));
               }
            }

            // If the list has modified, update ntp config
            string[] newEntriesNtpServerList = null;
            // When every name was already present, nothing is written to the server.
            if (ntpServerListModified)
            {
               ntpConfig.Server = ntpServerList.ToArray();
               UpdateNtpConfig(dateTimeSystemMoRef, ntpConfig);

               // Reading the list back makes the result reflect the server's state after the
               // update, not the local list.
               newEntriesNtpServerList = CommonUtil.Section(GetVmHostNtpServer(vmHost), nameList);
            }

            return newEntriesNtpServerList;
         }

         /// <summary>
         /// Removes each listed name and raises a non-terminating error for each name not found.
         /// List.Remove drops only the first occurrence of a name. Unlike AddVmHostNtpServer, it
         /// always writes the list back, even when nothing was removed or the host had no config.
         /// </summary>
         public void RemoveVmHostNtpServer(string[] nameList, Interop.V1.Inventory.VMHostInterop vmHost)
         {
            // NTP servers are available on hosts with API level 2.5 and higher.
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            HostNtpConfig ntpConfig = null;
            ManagedObjectReference dateTimeSystemMoRef = null;

            GetVmHostNtpConfig(vmHost.Id, out ntpConfig, out dateTimeSystemMoRef);

            List<string> ntpServerList;

            if (ntpConfig == null || ntpConfig.Server == null)
            {
               ntpConfig = new HostNtpConfig();
               ntpServerList = new List<string>();
            }
            else
            {
               ntpServerList = new List<string>(ntpConfig.Server);
            }

            foreach (string name in nameList)
            {
               if (ntpServerList.Contains(name))
               {
                  ntpServerList.Remove(name);
               }
               else
               {
                  CoreServiceProxyFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(
                     ExceptionHelper.CreateClientSideException(
                                "Client20_SystemManagementServiceImpl_RemoveVmHostNtpServer_NameDoesNotExists",
                                 Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(VimException),
                                 ResourceHelper.ResourceService, _client.ConnectionId, name, vmHost.Name));
               }
            }

            // The remaining list replaces the server's whole list; if every name was removed, an
            // empty array is sent.
            ntpConfig.Server = ntpServerList.ToArray();
            UpdateNtpConfig(dateTimeSystemMoRef, ntpConfig);
         }

         /// <summary>
         /// Uses one property collector query: it starts at the host, follows
         /// configManager.dateTimeSystem, and retrieves all properties of the HostDateTimeSystem
         /// reached. Only the first returned object is read, and its first property is cast to
         /// HostDateTimeInfo, so the query must return at least one object.
         /// </summary>
         private void GetVmHostNtpConfig(string vmHostId, 
            out HostNtpConfig hostNtpConfig, out ManagedObjectReference dateTimeSystemMoRef)
         {

            // Skip = false makes the date-time system reached by this traversal part of the result
            // set.
            var traversalSpec = new TraversalSpec
            {
               Type = VMHostImpl.ClassInfo.TypeName,
               Path = "configManager.dateTimeSystem",
               Skip = false
            };

            // Skip = true leaves the host's own properties out, so oContents[0] is the date-time
            // system.
            var objectSpec = new ObjectSpec
            {
               Obj = InteropHelper.ConvertToMoRef(vmHostId),
               Skip = true,
               SelectSet = new SelectionSpec[] { traversalSpec }
            };

            var propSpec = new PropertySpec
            {
               All = true,
               Type = "HostDateTimeSystem"
            };

            var propFilterSpec = new PropertyFilterSpec
            {                
               ObjectSet = new ObjectSpec[] { objectSpec },
               PropSet = new PropertySpec[] { propSpec }
            };

            ObjectContent[] oContents;
            try
            {
               oContents = _client.QueryService.RetrieveProperties(new PropertyFilterSpec[] { propFilterSpec });
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementService_GetVmHostNtpServer_ViError", e);
            }       
            
            // If the object came back with no properties, the config is reported as null, and the
            // public NTP methods treat that as an empty server list.
            HostDateTimeInfo dateTimeInfo = oContents[0].PropSet != null ? (HostDateTimeInfo)oContents[0].PropSet[0].Val : null;
            if (dateTimeInfo != null)
            {
               hostNtpConfig = dateTimeInfo.NtpConfig;
            }
            else
            {
               hostNtpConfig = null;
            }
            // The reference is returned even when the config is null, so UpdateNtpConfig can still
            // write a new list to the date-time system.
            dateTimeSystemMoRef = oContents[0].Obj;
        }

         /// <summary>
         /// Puts only NtpConfig into the HostDateTimeConfig, leaves its other fields unset, and
         /// sends it with UpdateDateTimeConfig through a proxy built from the given reference.
         /// </summary>
         private void UpdateNtpConfig(ManagedObjectReference dateTimeSystemMoRef, HostNtpConfig hostNtpConfig)
         {
            HostDateTimeConfig dateTimeConfig = new HostDateTimeConfig
            {
                NtpConfig = hostNtpConfig
            };

            EvteTo.Vim.VimClient viNetClient = _client.ConnectivityService.ViNetClient;

            try
            {
               HostDateTimeSystem hostDateTimeSystem = new HostDateTimeSystem(viNetClient, dateTimeSystemMoRef);
               hostDateTimeSystem.UpdateDateTimeConfig(dateTimeConfig);
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_UpdateNtpConfig_ViError", e);
            }
         }

      #endregion

      #region Host Advanced Configuration Implementation

         /// <summary>
         /// Returns advanced options as a Hashtable of key to value, after TryValidateVmHostState
         /// confirms the host is Connected. A single name with no wildcard is asked for directly
         /// with QueryOptions. Otherwise the full "setting" list is loaded and then filtered by
         /// ApplyNameFilter.
         /// </summary>
         public Hashtable GetVmHostAdvancedConfiguration(string vmHostId, string[] name)
         {
            ManagedObjectReference hostMoRef = InteropHelper.ConvertToMoRef(vmHostId);

            TryValidateVmHostState(vmHostId);

            OptionManager optionsManager = GetOptionsManagerByHost(hostMoRef);

            // If this hashtable is expected to contain a single item, we use QueryOptions,
            // which allows us to determine whether an option was neither found nor listed.
            // This pattern can lead to false positives if "name" has exactly one element
            // but mixes textual elements and with wildcard notations.
            bool isOnlyOption = name != null && name.Length == 1 && !WildcardPattern.ContainsWildcardCharacters(name[0]);

            OptionValue[] optionsSetting = null;
            VimError vie;

            if (isOnlyOption)
            {
               try
               {
                  // Unescape strips wildcard escape characters, so the literal option name is sent
                  // to the server.
                  optionsSetting = optionsManager.QueryOptions(WildcardPattern.Unescape(name[0]));
               }
               catch (Exception ex)
               {
                  vie = _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetVmHostAdvancedConfiguration_ViError", ex);
                  // When the server reports InvalidName, it is rethrown as an InvalidName carrying
                  // the OptionNotFound message for the requested name; any other server error is
                  // rethrown as converted.
                  if (vie is InvalidName)
                  {
                     throw new InvalidName(
                       "Client20_SystemManagementServiceImpl_ConvertToHashtable_OptionNotFound",
                       Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, String.Format(Strings.Client20_SystemManagementServiceImpl_ConvertToHashtable_OptionNotFound, name[0]),
                       VimExceptionSeverity.Error, null, vie, null, _client.ConnectionId, name[0], null, null, null, null, null);
                  }

                  throw vie;
               }
            }
            else
            {
               try
               {
                  optionsManager.UpdateViewData("setting");
               }
               catch (Exception e)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetVmHostAdvancedConfiguration_ViError", e);
               }

               // Setting holds every advanced option of the host, which the filter below narrows
               // down.
               optionsSetting = optionsManager.Setting;

            }

            Hashtable advancedSettingList = new Hashtable();
            if (optionsSetting != null && optionsSetting.Length > 0)
            {
               if (isOnlyOption)
               {
                  // In the single-name case, only the first returned option is kept.
                  advancedSettingList.Add(optionsSetting[0].Key, optionsSetting[0].Value);
               }
               else
               {
                  // ConvertToHashtable keeps the first value of a repeated key, so Hashtable.Add
                  // cannot fail on duplicates.
                  advancedSettingList = ConvertToHashtable(optionsSetting);
               }
            }

            // We skip the filtering if the name parameter is blank. 
            if (name != null)
            {
               // The filter also runs in the single-name case. There the lone key is matched again
               // as a case-insensitive pattern, and an empty result raises OptionNotFound through
               // ProcessError.
               advancedSettingList = ApplyNameFilter(advancedSettingList, name);
            }
            return advancedSettingList;
         }

         /// <summary>
         /// Sends one OptionValue with the given key and value unchanged through UpdateOptions.
         /// Unlike the getter, it does not check the host's connection state first.
         /// </summary>
         public void SetVmHostAdvancedConfiguration(string vmHostId, string name, object value)
         {
            var hostMoRef = InteropHelper.ConvertToMoRef(vmHostId);
            var optionsManager = GetOptionsManagerByHost(hostMoRef);
            var optionValue = new OptionValue
                              {
                                 Key = name,
                                 Value = value
                              };

            var options = new [] { optionValue };

            try
            {
               optionsManager.UpdateOptions(options);
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetVmHostAdvancedConfiguration_ViError", e);
            }
         }

         /// <summary>
         /// Returns a filtered hash table, if the nameListFilter is empty it returns the entire property list provided.
         /// Filtering used like the OR operator.
         /// </summary>
         /// <param name="advanceConfigurationList">Advanced Configuration Hash Table.</param>
         /// <param name="nameListFilter">The list name filters.</param>         
         private Hashtable ApplyNameFilter(Hashtable advanceConfigurationList, IEnumerable<string> nameListFilter)
         {
            Hashtable filteredAdvancedConfigurationList = new Hashtable();
            
            // If the user specified the -Name, filter the list
            if (nameListFilter != null)
            {
               filteredAdvancedConfigurationList = new Hashtable();
               bool match;
               // Each name is a case-insensitive wildcard pattern. The result is the union of all
               // their matches, and a key already added by an earlier pattern is not added again.
               // Example: with {"Net.*", "Mem.*"}, every key starting with either prefix is kept
               // once.
               foreach (string tempName in nameListFilter)
               {
                  WildcardPattern tempWildcardPattern = new WildcardPattern(tempName, WildcardOptions.IgnoreCase);
                  match = false;
                  if (advanceConfigurationList != null && advanceConfigurationList.Count > 0)
                  {
                     foreach (DictionaryEntry settingItem in advanceConfigurationList )
                     {
                        if (tempWildcardPattern.IsMatch((string)settingItem.Key) && !filteredAdvancedConfigurationList.Contains(settingItem.Key))
                        {
                           filteredAdvancedConfigurationList.Add(settingItem.Key, settingItem.Value);
                           match = true;
                        }                        
                     }
                  }

                  // A literal name that matched nothing raises an InvalidName error through
                  // ProcessError, and the loop moves on to the next name. A wildcard pattern that
                  // matches nothing is silent.
                  if (!match && !WildcardPattern.ContainsWildcardCharacters(tempName))
                  {
                     CoreServiceProxyFactory.CoreService.ErrorService.ProcessError(
                            new InvalidName(
                                "Client20_SystemManagementServiceImpl_ConvertToHashtable_OptionNotFound",
                                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, String.Format(Strings.Client20_SystemManagementServiceImpl_ConvertToHashtable_OptionNotFound, tempName),
                                VimExceptionSeverity.Error, null, null, null, _client.ConnectionId, tempName, null, null, null, null, null));
                  }
               }
            }

            // return the filtered list
            return filteredAdvancedConfigurationList;
         }
       
         /// <summary>
         /// Builds a key-to-value table from the options in order. Keys are compared with the
         /// default string equality, which is case-sensitive, and the first value of a key wins.
         /// </summary>
         private static Hashtable ConvertToHashtable(IEnumerable<OptionValue> optionValueCollection)
         {
            Hashtable propertyCollection = new Hashtable();
            // For some options, vCenter will return duplicate items on a single query.
            // If this happens, we only add the first option, as Hashtable will break otherwise.
            foreach (OptionValue val in optionValueCollection)
            {
               if (!propertyCollection.ContainsKey(val.Key))
               {
                  propertyCollection.Add(val.Key, val.Value);
               }
            }
            return propertyCollection;
         }

         /// <summary>
         /// Loads configManager.advancedOption from the host and wraps the returned reference in an
         /// OptionManager proxy; a server failure is converted to a VimError.
         /// </summary>
         private OptionManager GetOptionsManagerByHost(ManagedObjectReference hostMoRef)
         {
            var viClient = _client.ConnectivityService.ViNetClient;

            var hostSystem = new HostSystem(viClient, hostMoRef);

            try
            {
               hostSystem.UpdateViewData("configManager.advancedOption");
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_UpdateNtpConfig_ViError", e);
            }

            return new OptionManager(viClient, hostSystem.ConfigManager.AdvancedOption);
         }

      #endregion

      /// <summary>
      /// Reads runtime.connectionState and throws a client-side InvalidArgument error that carries
      /// the state unless the state is Connected. When the property query returns null, the state
      /// is taken as NotResponding, so the method throws.
      /// </summary>
      public void TryValidateVmHostState(string hostId)
      {
         ManagedObjectReference mor = InteropHelper.ConvertToMoRef(hostId);
         var propsContent = _client.MoService.GetMoPropertyList(mor, VMHostImpl.ClassInfo.TypeName, 
            new[] { "runtime.connectionState" });

         // The server value is converted to VMHostState by enum name; only the first property of
         // the first result is read.
         VMHostState hostState = propsContent != null ? CommonUtil.ConvertEnumNameBased<VMHostState>(propsContent[0].PropSet[0].Val) : VMHostState.NotResponding;

         // If the host is not connected, it is "in transition", and an exception is sent.
         if (hostState != VMHostState.Connected)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetVmHostAdvancedConfiguration_InvalidHostState",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId, hostState);
         }
      }

      #region Host Patch Implementation

         /// <summary>
         /// Throws ArgumentNullException for a null host, then calls QueryHostPatch(null) on the
         /// host's patch manager. A result with Status is passed to GetHostPatchList; otherwise its
         /// XmlResult is parsed. Any exception in the try block, including XML or date parse
         /// errors, is converted through ConvertRawServerException.
         /// </summary>
         public List<VMHostPatchInterop> GetVmHostPatch(Interop.V1.Inventory.VMHostInterop host)
         {
         List<VMHostPatchInterop> results;

         if (host == null)
         {
            throw new ArgumentNullException("host");
         }

            try
            {
            var hostPatchManager = GetHostPatchManagerByHostId(host.Id);

            var hostPatchManagerResult = hostPatchManager.QueryHostPatch(null);

            if (hostPatchManagerResult.Status != null)
            {
               results = GetHostPatchList(host.Id, hostPatchManagerResult.Status);
               }
               else
               {
               results = GetPatchListFromQueryPatchManagerResult(host.Id, hostPatchManagerResult.XmlResult);
            }
            }
            catch(Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException(
                   "Client20_SystemManagementServiceImpl_GetVmHostPatch_Error", e);
            }

         return results;
         }

         /// <summary>
         /// Creates one patch per "bulletin" element found anywhere in the document, using its
         /// child elements id, installDate and summary. A missing child makes the indexer return
         /// null, and reading InnerText then throws.
         /// </summary>
         private List<VMHostPatchInterop> GetPatchListFromQueryPatchManagerResult(string hostId, string queryPatchXmlResult)
         {
            var doc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            doc.LoadXml(queryPatchXmlResult);

            var getPatchResult = new List<VMHostPatchInterop>();
            foreach (XmlNode bulletinNode in doc.GetElementsByTagName("bulletin"))
            {
               var bulletinId = bulletinNode["id"].InnerText;
               // DateTime.Parse uses the current culture. ToLocalTime treats a value with no zone
               // information as UTC before converting it to local time.
               var installDate = DateTime.Parse(bulletinNode["installDate"].InnerText);
               var summary = bulletinNode["summary"].InnerText;

               var newPatch = new VMHostPatchImpl(bulletinId, hostId, installDate.ToLocalTime(), summary, _client);
               getPatchResult.Add(newPatch);
            }

            return getPatchResult;
         }

      #endregion

      #region firewall default policy impl

      /// <summary>
      /// Builds a HostFirewallDefaultPolicy whose blocked flags are the negated enabled flags. A
      /// null argument leaves that field unset in the policy sent. After the update, the method
      /// reads firewallInfo back and builds the result from the server's values, not from the
      /// arguments.
      /// </summary>
      public VMHostFirewallDefaultPolicyInterop SetVMHostFirewallDefaultPolicy(string hostID, bool? incomingEnabled, bool? outgoingEnabled)
      {
         if (hostID == null)
         {
            throw new ArgumentNullException("hostID");
         }

         var newPolicy = new HostFirewallDefaultPolicy();
         if (incomingEnabled.HasValue)
         {
            // The lifted negation of bool? gives the blocked flag: incomingEnabled = true sends
            // IncomingBlocked = false.
            newPolicy.IncomingBlocked = !incomingEnabled;
         }
         if (outgoingEnabled.HasValue)
         {
            newPolicy.OutgoingBlocked = !outgoingEnabled;
         }

         var fwSystem = GetHostFirewallSystem(hostID);
         try
         {
            fwSystem.UpdateDefaultPolicy(newPolicy);

            // Refreshing after the update makes FirewallInfo below hold the policy as the server
            // now reports it.
            fwSystem.UpdateViewData("firewallInfo");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_SetVMHostFirewallDefaultPolicy_UpdateDefaultPolicyError", e);
         }

         var firewallInfoTemp = fwSystem.FirewallInfo;

         // When the server leaves a blocked flag unset, the wrapper reports that direction as not
         // enabled (false).
         var wrapper = new VMHostFirewallDefaultPolicyImpl(_client, hostID,
            // Value of SDK::IncomingBlocked is the opposite of incomingEnabled
            firewallInfoTemp.DefaultPolicy.IncomingBlocked.HasValue ? !firewallInfoTemp.DefaultPolicy.IncomingBlocked.Value : false,
            // Value of SDK::OutgoingBlocked is the opposite of OutgoingEnabled
            firewallInfoTemp.DefaultPolicy.OutgoingBlocked.HasValue ? !firewallInfoTemp.DefaultPolicy.OutgoingBlocked.Value : false,
            firewallInfoTemp.DefaultPolicy);
         return wrapper;
      }

      /// <summary>
      /// Read-only counterpart of SetVMHostFirewallDefaultPolicy: it applies the same negation to
      /// the policy from GetFirewallInfo and reports an unset flag as false.
      /// </summary>
      public VMHostFirewallDefaultPolicyInterop GetVMHostFirewallDefaultPolicy(string hostId)
      {
         if (hostId == null)
         {
            throw new ArgumentNullException("hostId");
         }

         HostFirewallInfo fwInfo = GetFirewallInfo(hostId);
         var wrapper = new VMHostFirewallDefaultPolicyImpl(_client, hostId,
            // Value of SDK::IncomingBlocked is the opposite of incomingEnabled
            fwInfo.DefaultPolicy.IncomingBlocked.HasValue ? !fwInfo.DefaultPolicy.IncomingBlocked.Value : false,
            // Value of SDK::OutgoingBlocked is the opposite of OutgoingEnabled
            fwInfo.DefaultPolicy.OutgoingBlocked.HasValue ? !fwInfo.DefaultPolicy.OutgoingBlocked.Value : false,
            fwInfo.DefaultPolicy);

         return wrapper;
      }

      #endregion

      #region firewall exception implementation

      /// <summary>
      /// Fetches the host's firewall info once and passes it, together with the name, port and
      /// enabled filters, to GetFirewallExceptions.
      /// </summary>
      public List<VMHostFirewallException> GetVMHostFirewallExceptions(Interop.V1.Inventory.VMHostInterop host, string[] name, int[] port, bool? enabled)
      {
         // PowerShell should make sure host is not null before this method is called
         if (host == null)
         {
            throw new ArgumentNullException("host");
         }

         HostFirewallInfo fwInfo = GetFirewallInfo(host.Id);

         List<VMHostFirewallException> returnObj = GetFirewallExceptions(host, fwInfo, name, port, enabled);

         return returnObj;
      }



      /// <summary>
      /// Resolves the host through InventoryService and throws ObjectNotFound if none is returned.
      /// It then loads firewallInfo, finds the ruleset whose Label matches the exception name,
      /// enables or disables that ruleset by Key, and reads the exceptions back filtered by the
      /// same name.
      /// </summary>
      public VMHostFirewallException SetVMHostFirewallException(VMHostFirewallException firewallException, bool enabled)
      {
         if (firewallException == null)
         {
            throw new ArgumentNullException("firewallException");
         }

         var hosts = _client.InventoryService.GetVMHost(new[] { firewallException.VMHostId }, null, null, true, null, null, null, null, null);
         Interop.V1.Inventory.VMHostInterop host;
         if (hosts != null && hosts.Count > 0)
         {
            host = hosts[0];
         }
         else
         {
             throw new VimException("Client20_SystemManagementServiceImpl_SetVMHostFirewallException_HostNotFound",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                ResourceHelper.ResourceService.GetString("Client20_SystemManagementServiceImpl_SetVMHostFirewallException_HostNotFound"),
               VimExceptionSeverity.Error, null, null, "",
               _client.ConnectionId);
         }

         var fwSystem = GetHostFirewallSystem(firewallException.VMHostId);
         try
         {
            fwSystem.UpdateViewData("firewallInfo");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetFirewallInfo_UpdateDefaultPolicyError", e);
         }

         var firewallInfoTemp = fwSystem.FirewallInfo;

         HostFirewallRuleset foundRuleSet = null;
         // Both sides are lowercased with the same ToLower call, so a name "Abc" matches the label
         // "ABC".
         string ruleName = firewallException.Name.ToLower(); // ToLower for culture insensitive string comparison

         // The first ruleset whose label matches is used, and the search stops there.
         foreach (var ruleSet in firewallInfoTemp.Ruleset)
         {
            if (ruleSet.Label.ToLower() == ruleName)
            {
               foundRuleSet = ruleSet;
               break;
            }
         }

         // No matching label means nothing can be changed, so the method throws ObjectNotFound
         // before any enable or disable call.
         if (foundRuleSet == null)
         {
             throw new VimException("Client20_SystemManagementServiceImpl_SetVMHostFirewallException_ExceptionNotFound",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                String.Format(ResourceHelper.ResourceService.GetString("Client20_SystemManagementServiceImpl_SetVMHostFirewallException_ExceptionNotFound"), ruleName),
               VimExceptionSeverity.Error, null, null, "",
               _client.ConnectionId);
         }

         // update the setting of the exception specified by the user
         // Enable and Disable are not that straightforward,
         // since calling them results in InvalidRequest even when done successfully
         if (enabled)
         {
            try
            {
               fwSystem.EnableRuleset(foundRuleSet.Key);
            }
            catch (Exception e)
            {
               VimError vimError = _client.ErrorService.ConvertRawServerException(
                    "Client20_SystemManagementServiceImpl_SetVMHostFirewallException_EnableRulesetError", e);
               // A workaround to overcome a bug in the SDK/VC.
               // After successfully enabling/disabling the ruleset,
               // VC throws InvalidRequest mentioning that the exception is successfully created.
               // If any other exception is thrown, we will pass that to the user.
               if (!(vimError is InvalidRequest))
               {
                  throw vimError;
               }
            }
         }
         else
         {
            try
            {
               // The disable branch ignores InvalidRequest in the same way as the enable branch
               // and rethrows any other converted error.
               fwSystem.DisableRuleset(foundRuleSet.Key);
            }
            catch (Exception e)
            {
               VimError vimError = _client.ErrorService.ConvertRawServerException(
                   "Client20_SystemManagementServiceImpl_SetVMHostFirewallException_DisableRulesetError", e);
               if (!(vimError is InvalidRequest))
               {
                  throw vimError;
               }
            }
         }

         // now get the final firewall exceptions
         List<VMHostFirewallException> innerReturnObj = GetVMHostFirewallExceptions(host, 
            new string[] { firewallException.Name }, null, null);

         // The name filter must yield exactly one exception; zero or several matches are both
         // reported as ObjectNotFound.
         if (innerReturnObj.Count != 1)
         {
             throw new VimException("Client20_SystemManagementServiceImpl_SetVMHostFirewallException_ExceptionNotFound",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                String.Format(ResourceHelper.ResourceService.GetString("Client20_SystemManagementServiceImpl_SetVMHostFirewallException_ExceptionNotFound"), firewallException.Name),
               VimExceptionSeverity.Error, null, null, "",
               _client.ConnectionId);
         }

         // The returned object comes from the state read after the change, so it shows whether the
         // ruleset is actually enabled.
         return innerReturnObj[0];
      }

      #endregion
   }
}
