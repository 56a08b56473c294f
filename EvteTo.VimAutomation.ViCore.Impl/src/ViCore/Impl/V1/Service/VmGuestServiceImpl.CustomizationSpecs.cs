/*
 * Tracks VMware Tools state changes reported for virtual machines, and manages OS customization
 * specs kept in two places: on the server through its CustomizationSpecManager (persistent), and
 * in the static ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList keyed by spec name
 * (non-persistent). GetOSCustomizationSpec is the common read path: it merges server specs with
 * registry entries, then filters by name and id. SetCustomizationSpec, CloneOSCustomizationSpec
 * and SavePersistentOSSpec go through it to load a spec or to read back one just written. Writes
 * choose their target by OSCustomizationSpecType, and server-side writes are followed by a re-read
 * by name so callers get the spec as the server stores it.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using EvteTo.VimAutomation.Sdk.Interop.V1;
    using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
    using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
    using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
    using EvteTo.VimAutomation.ViCore.Util10Ps;
    using EvteTo.VimAutomation.ViCore.Impl.Resources;
    using VimCustomization = EvteTo.Vim;
    using VimTypes = EvteTo.Vim;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    using CoreExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
    using SdkCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

    public partial class VmGuestServiceImpl
        : VmGuestService
    {
        /// <summary>
        /// Moves virtual machines from remainingVmList to completedVmList as property updates show
        /// their tools running. Machines whose tools are reported not installed are dropped from
        /// remainingVmList and reported as errors. Both lists are changed in place, so the caller
        /// sees which machines are still pending after each batch of updates.
        /// </summary>
        private static void ProcessVmToolsUpdates(IEnumerable<VimTypes.ObjectUpdate> objectUpdateList, ref List<VirtualMachineInterop> remainingVmList, ref List<VirtualMachineInterop> completedVmList)
        {
            foreach (var update in objectUpdateList)
            {
                // An update without a change set carries no property values to inspect.
                if (update.ChangeSet == null)
                    continue;

                // Only virtual machine objects are tracked; updates for other managed object types
                // are ignored.
                if (update.Obj.Type != VirtualMachineImpl.ClassInfo.TypeName)
                    continue;

                foreach (var change in update.ChangeSet)
                {
                    // Both flags start null for every change, so a change to an unrelated property
                    // leaves them null and neither branch below acts on it.
                    bool? isDone = null;
                    bool? isFailed = null;
                    if (change.Name.Equals("guest.toolsRunningStatus"))
                    {
                        var newStatus = (VimTypes.VirtualMachineToolsRunningStatus) change.Val;
                        // Any running status other than guestToolsNotRunning counts as done.
                        isDone = (VimTypes.VirtualMachineToolsRunningStatus.guestToolsNotRunning != newStatus);
                    }
                    else if (change.Name.Equals("guest.toolsVersionStatus"))
                    {
                        var newStatus = (VimTypes.VirtualMachineToolsVersionStatus) change.Val;
                        // isFailed ends up true for every version status except
                        // guestToolsNotInstalled, so only false marks a machine without tools,
                        // while true lets the completion branch proceed.
                        isFailed = (VimTypes.VirtualMachineToolsVersionStatus.guestToolsNotInstalled != newStatus);
                    }
                    else if (change.Name.Equals("guest.toolsStatus"))
                    {
                        // toolsStatus sets both flags from one value. Example: toolsOk gives
                        // isDone true and isFailed true, so the machine completes; toolsNotRunning
                        // gives isDone false, so it stays pending; toolsNotInstalled gives isDone
                        // true but isFailed false, so the error branch runs instead.
                        var newStatus = (VimTypes.VirtualMachineToolsStatus) change.Val;
                        isDone = (VimTypes.VirtualMachineToolsStatus.toolsNotRunning != newStatus);
                        isFailed = (VimTypes.VirtualMachineToolsStatus.toolsNotInstalled != newStatus);
                    }

                    // The update's object reference is converted to a string id so it can be
                    // compared with the Id of each pending machine.
                    string id = InteropHelper.ConvertToStringId(update.Obj);
                    // Completion needs isDone true and isFailed not false; a toolsRunningStatus
                    // change alone leaves isFailed null and completes on its own.
                    if (isFailed != false)
                    {
                        if (isDone.HasValue && isDone.Value)
                        {
                            // Only the first pending machine with this id is moved, and the break
                            // stops the scan right after RemoveAt so shifted indices are never
                            // read. A machine already moved is no longer found, so repeated
                            // updates for it have no effect.
                            for (int i = 0; i < remainingVmList.Count; i++)
                            {
                                if (remainingVmList[i].Id == id)
                                {
                                    completedVmList.Add(remainingVmList[i]);
                                    remainingVmList.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached only when isFailed is false; changes to other properties skip
                        // it. A machine is removed and reported only if it is still in
                        // remainingVmList, so each machine is reported at most once.
                        VirtualMachineInterop vm = null;
                        for (int i = 0; i < remainingVmList.Count; i++)
                        {
                            if (remainingVmList[i].Id == id)
                            {
                                vm = remainingVmList[i];
                                remainingVmList.RemoveAt(i);
                                break;
                            }
                        }
                        if (vm != null)
                        {
                            // The error goes to the error service instead of being thrown from
                            // here.
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(
                                ExceptionHelper.CreateClientSideException("Client20_VmGuestServiceImpl_ProcessVmToolsUpdates_ToolsNotInstalled",
                                    VimException.ErrorCategory.InvalidState, vm, null,
                                    typeof(VimException.ViError), ResourceHelper.ResourceService, vm.Client.ConnectionId,
                                    vm.Name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes server specs unless only NonPersistent is requested, and registry specs unless
        /// only Persistent is requested, so a null type yields both. Name and id filters are
        /// applied to the merged list afterwards.
        /// </summary>
        internal static List<OSCustomizationSpecInterop> GetOSCustomizationSpec(string[] idList, string[] nameList, OSCustomizationSpecType? osCustomizationSpecType, VIAutomation client)
        {
            if (nameList == null)
            {
                // "*" matches every name, so omitting names returns all specs of the chosen kind.
                nameList = new[] {"*"};
            }

            List<OSCustomizationSpecInterop> list = new List<OSCustomizationSpecInterop>();

            if (osCustomizationSpecType != OSCustomizationSpecType.NonPersistent)
            {
                // Check if not connected first. If not connected trying to talk to the VC will throw an error
                if (client != null)
                {
                    bool isClientConnected = false;
                    // A failed connection check is reported through the error service and only
                    // skips the server specs; registry specs are still returned.
                    try
                    {
                        // Make sure client is connected before attempting to talk to the VC
                        ((ConnectivityServiceImpl)client.ConnectivityService).TryValidateVCenterConnection();
                        isClientConnected = true;
                    }
                    catch (VimException.VimException exc)
                    {
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(exc);
                    }

                    if (isClientConnected)
                    {
                        // The server lookup gets the same id and name lists, and the merged list
                        // is filtered again below either way.
                        list.AddRange(client.VmGuestService.GetCustomizationSpecList(idList, nameList));
                    }
                }
            }

            if (osCustomizationSpecType != OSCustomizationSpecType.Persistent)
            {
                // add client side specs
                foreach (OSCustomizationSpecInterop spec in ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.Values)
                {
                    // Registry entries are added through OSCustomizationSpecImpl.Clone and cast
                    // back to the interop type.
                    list.Add((OSCustomizationSpecInterop) OSCustomizationSpecImpl.Clone(spec));
                }
            }

            // filter by name
            list = new List<OSCustomizationSpecInterop>(CommonUtil.FilterStream(list,
                new CommonUtil.ItemFilterField<OSCustomizationSpecInterop>(item => item.Name),
                nameList,
                filter => string.Format(Strings.Client20_VmGuestServiceImpl_GetOSCustomizationSpec_SpecNotFound, filter)
                ));

            // The id filter runs only when ids are given and after the name filter, so a spec must
            // pass both; a null or empty idList keeps every name match.
            if (idList != null && idList.Length > 0)
            {
                list = new List<OSCustomizationSpecInterop>(CommonUtil.FilterStream(list, "Id", idList));
            }

            return list;
        }

        /// <summary>
        /// Loads the spec by id, then changes its type, then its name, then the remaining settings.
        /// The modification uses specInterop.Name after the rename, so it targets the spec under
        /// its new name. timeZone is converted to a numeric code by TryGetTimeZoneId before any
        /// change is made.
        /// </summary>
        internal static OSCustomizationSpecInterop SetCustomizationSpec(string id, string name,
            OSCustomizationSpecType? type, string adminPassword, int? autoLogonCount, bool? changeSID,
            bool? deleteAccounts, string description, string[] dnsServer,
            string[] dnsSuffix, string domain, string domainAdminUsername, string domainAdminPassword, string fullName,
            string[] guiRunOnce, string namingPrefix, NamingScheme? namingScheme, string orgName,
            OSType? osType, string productKey, string timeZone, string workgroup, string uid,
            LicenseMode? licenseMode, int? licenseMaxConnections, VIAutomation client)
        {
            OSCustomizationSpecInterop spec = null;
            int? timeZoneCode = TryGetTimeZoneId(timeZone);

            // Square brackets in the id are escaped with a backtick, the PowerShell wildcard
            // escape, so they are taken literally rather than as a character set: "Spec[1]"
            // becomes "Spec`[1`]". id must not be null, and the [0] index throws when no spec
            // matches, before anything is changed.
            OSCustomizationSpecInterop specInterop = ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(new[] { id.Replace("[", "`[").Replace("]", "`]") }, null, null, client)[0];

            // specInterop is reassigned to whatever the type change returns, so the rename below
            // works on that result.
            if (type != null && specInterop.Type != type)
            {
                specInterop = ChangeOSCustomizationSpecType(specInterop, type.Value, client);
            }

            if (!string.IsNullOrEmpty(name) && specInterop.Name != name)
            {
                specInterop = RenameOSCustomizationSpec(specInterop, name);
            }

            spec = ModifyCustomizationSpec(specInterop, adminPassword,
                                   autoLogonCount, changeSID,
                                   deleteAccounts, description,
                                   dnsServer, dnsSuffix, domain,
                                   domainAdminUsername, domainAdminPassword, fullName,
                                   guiRunOnce, specInterop.Name, namingPrefix,
                                   namingScheme, orgName, osType,
                                   productKey, timeZoneCode, workgroup, uid,
                                   licenseMode, licenseMaxConnections, (VimClient)client);

            return spec;
        }

        /// <summary>
        /// Re-reads the source spec by id and its current type through spec.Client, not client, and
        /// returns null if the spec is no longer found.
        /// </summary>
        public static OSCustomizationSpecInterop CloneOSCustomizationSpec(OSCustomizationSpecInterop spec, string name,
                                                    OSCustomizationSpecType specType, VIAutomation client)
        {
            List<OSCustomizationSpecInterop> specs = GetOSCustomizationSpec(new[] { spec.Id }, null, spec.Type, spec.Client);
            spec = specs != null && specs.Count > 0 ? specs[0] : null;

            OSCustomizationSpecInterop newSpec = null;
            if (spec != null)
            {
                // Only a persistent-to-persistent clone is performed by the server itself; every
                // other combination of source and target type goes through
                // CreateOSCustomizationSpec.
                if (spec.Type == OSCustomizationSpecType.Persistent && specType == OSCustomizationSpecType.Persistent)
                {
                    VimCustomization.VimClient viNetClient = client.ConnectivityService.ViNetClient;
                    VimCustomization.CustomizationSpecManager manager = new VimCustomization.CustomizationSpecManager(viNetClient, viNetClient.ServiceContent.CustomizationSpecManager);
                    // The copy is created on the server under the new name and then read back by
                    // that name; if the read finds nothing, null is returned.
                    manager.DuplicateCustomizationSpec(spec.Name, name);
                    string[] nameList = { name };
                    List<OSCustomizationSpecInterop> specList = GetOSCustomizationSpec(null, nameList, null, client);

                    newSpec = specList.Count > 0 ? specList[0] : null;
                }
                else
                {
                    // The source must be an OSCustomizationSpecImpl. Its Name and Type hold the
                    // target values only for the duration of the CreateOSCustomizationSpec call.
                    OSCustomizationSpecImpl cSpec = (OSCustomizationSpecImpl)spec;
                    string sourceName = cSpec.Name;
                    OSCustomizationSpecType cSpecType = cSpec.Type;
                    try
                    {
                        cSpec.Name = name;
                        cSpec.Type = specType;
                        newSpec = CreateOSCustomizationSpec(spec, client);
                    }
                    finally
                    {
                        // Restoring in finally keeps the source spec's own name and type even when
                        // creation throws; without it a failed clone would leave the source
                        // renamed.
                        cSpec.Name = sourceName;
                        cSpec.Type = cSpecType;
                    }
                }
            }
            return newSpec;
        }

        public OSCustomizationSpecInterop CloneCustomizationSpec(OSCustomizationSpecInterop spec, string name, OSCustomizationSpecType specType, VIAutomation client)
        {
            return CloneOSCustomizationSpec(spec, name, specType, client);
        }

        /// <summary>
        /// Gets a list of Customization Specs, optionally matching a list of (wildcard) names.
        /// </summary>
        /// <param name="idList">A list of Customization Spec IDs. May be empty or null.</param>
        /// <param name="nameList">A list of Customization Spec names (with wildcards). May be empty or null.</param>
        /// <returns>The list of Customization Specs whose Name matched one of the elements in the supplied name list.</returns>
        public List<OSCustomizationSpecInterop> GetCustomizationSpecList(string[] idList, string[] nameList)
        {
            List<OSCustomizationSpecInterop> specInterop = new List<OSCustomizationSpecInterop>();
            VimTypes.VimClient viNetClient = _client.ConnectivityService.ViNetClient;
            // Reads only the info property of the CustomizationSpecManager, which lists the specs
            // by name. Each matching spec is then fetched separately by GetCustomizationSpec, one
            // call per match.
            VimTypes.ObjectContent[] ocs = _client.MoService.GetMoPropertyList(viNetClient.ServiceContent.CustomizationSpecManager,
                                                                          "CustomizationSpecManager", new[] { "info" });
            // A null property set yields an empty list rather than an error.
            if (ocs[0].PropSet != null)
            {
                VimTypes.CustomizationSpecInfo[] vimSpecInfo = (VimTypes.CustomizationSpecInfo[])ocs[0].PropSet[0].Val;
                if (nameList == null)
                {
                    nameList = new[] { "*" };
                }
                // Example: nameList {"Win*"} matches "Win2019" but not "Linux". A spec is added
                // when any pattern matches, and only once even if several patterns match it.
                List<WildcardPattern> matchers = SdkCommonUtil.CreateMatcher(nameList);

                foreach (VimTypes.CustomizationSpecInfo vimItem in vimSpecInfo)
                {
                    if (SdkCommonUtil.MatchAny(matchers, vimItem.Name))
                    {
                        specInterop.Add(GetCustomizationSpec(vimItem.Name));
                    }
                }
            }
            return specInterop;
        }

        /// <summary>
        /// Removes a spec by name from the registry or from the server, depending on type; a null
        /// type removes nothing. Neither branch creates a task, so the returned value is null.
        /// </summary>
        internal static TaskInterop RemoveCustomizationSpec(string name, OSCustomizationSpecType? type, VIAutomation client)
        {
            TaskInterop task = null;
            if (type == OSCustomizationSpecType.NonPersistent)
            {
                ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.Remove(name);
            }
            else if (type == OSCustomizationSpecType.Persistent)
            {
                VimCustomization.VimClient viNetClient = ((VimClient)client).ConnectivityService.ViNetClient;
                VimCustomization.CustomizationSpecManager manager = new VimCustomization.CustomizationSpecManager(viNetClient, viNetClient.ServiceContent.CustomizationSpecManager);
                try
                {
                    manager.DeleteCustomizationSpec(name);
                }

                catch (System.Exception viException)
                {
                    // Any server failure is converted into the tool's error type with a
                    // removal-specific message id and thrown.
                    throw client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_RemoveCustomizationSpec_ViError", viException);
                }
            }
            return task;
        }

        /// <summary>
        /// Creates a client-side spec when name is null or type is NonPersistent; otherwise builds
        /// a server spec item and saves it. A null name therefore produces a client-side spec with
        /// a generated name even when Persistent is requested.
        /// </summary>
        internal static OSCustomizationSpecInterop NewCustomizationSpec(string adminPassword, int? autoLogonCount,
            bool changeSID, bool deleteAccounts, string description, string[] dnsServer,
            string[] dnsSuffix, string domain, string domainAdminUsername, string domainAdminPassword, string fullName,
            string[] guiRunOnce, string name, string namingPrefix, NamingScheme? namingScheme, string orgName,
            OSType? osType, string productKey, string timeZone, string workgroup, LicenseMode? licenseMode,
            int? licenseMaxConnections, OSCustomizationSpecType? type, VimTypes.CustomizationAdapterMapping[] mappingList,
            bool isClone, VIAutomation client)
        {
            OSCustomizationSpecInterop osCustSpecInterop;
            int? timeZoneCode = TryGetTimeZoneId(timeZone);

            if (name == null || type == OSCustomizationSpecType.NonPersistent)
            {
                if (string.IsNullOrEmpty(name))
                {
                    // Example: an empty name becomes "Temp_" followed by a new GUID, giving a
                    // registry key that no earlier call produced.
                    name = string.Format("Temp_{0}", Guid.NewGuid());
                }

                if (!licenseMode.HasValue)
                {
                    // Windows specs default to the PerServer license mode, and other OS types get
                    // none.
                    licenseMode = osType != OSType.Windows ? (LicenseMode?)null : LicenseMode.PerServer;
                }

                // When not cloning, the time zone is normalised. Windows stores the name for the
                // resolved code, or for code 0 when the input could not be resolved, and other OS
                // types store none. A clone keeps the time zone string it was given.
                if (!isClone)
                {
                    if (osType == OSType.Windows)
                    {
                        timeZone = GetTimeZoneName((int)(timeZoneCode ?? 0));
                    }
                    else
                    {
                        timeZone = null;
                    }
                }

                // Settings that apply only to Windows (changeSID, deleteAccounts and productKey)
                // are stored as null for other OS types.
                var nonPersistentSpec = new OSCustomizationSpecImpl(adminPassword, autoLogonCount,
                    osType != OSType.Windows ? null : (bool?)changeSID,
                    osType != OSType.Windows ? null : (bool?)deleteAccounts,
                    description, dnsServer, dnsSuffix, domain,
                    domainAdminUsername, domainAdminPassword, fullName, guiRunOnce, null, name, namingPrefix,
                    namingScheme, orgName, osType, osType == OSType.Windows ? productKey : null, timeZone,
                    workgroup, null, null, licenseMode,
                    licenseMaxConnections, OSCustomizationSpecType.NonPersistent, null, null);

                // The name is checked after the spec is built but before it is registered, so a
                // duplicate name throws and leaves the registry unchanged.
                ValidateNonPersistentSpecNameIsFree(name);

                // Add it to the static list of objects.
                ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.Add(nonPersistentSpec.Name, nonPersistentSpec);

                // Without supplied mappings, the spec gets a default NIC mapping in DHCP mode.
                if (mappingList != null)
                {
                    nonPersistentSpec.NicMapping = mappingList;
                }
                else
                {
                    NewOSCustomizationNicMapping(nonPersistentSpec, null, null, OSCustomizationIPMode.UseDhcp, null, null, null, null, null, null, null);
                }
                osCustSpecInterop = nonPersistentSpec;
            }
            else
            {
                // The server item receives the numeric time zone code rather than a name, and
                // !isClone as its last argument.
                VimTypes.CustomizationSpecItem cspecItem = InitCustomizationSpecItem(adminPassword, autoLogonCount, changeSID, deleteAccounts,
                                                                                     description, dnsServer, dnsSuffix, domain, domainAdminUsername,
                                                                                     domainAdminPassword, fullName, guiRunOnce, name, namingPrefix,
                                                                                     namingScheme, orgName, osType, productKey, timeZoneCode,
                                                                                     workgroup, licenseMode, licenseMaxConnections, mappingList,
                                                                                     null, (VimClient)client, null, !isClone);
                osCustSpecInterop = SavePersistentOSSpec(cspecItem, (VimClient)client);
            }

            return osCustSpecInterop;
        }

        /// <summary>
        /// Names are the registry keys, so a second spec with the same name is refused with an
        /// invalid-argument error for the name parameter.
        /// </summary>
        internal static void ValidateNonPersistentSpecNameIsFree(string name)
        {
            if (ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.ContainsKey(name))
            {
                throw CoreExceptionHelper.NewInvalidArgument(
                    "Client20_VmHostServiceImpl_NewCustomizationSpec_DuplicateCustomizationSpecClient", "name");
            }
        }

        /// <summary>
        /// Creates the spec on the server, then reads it back by name as a Persistent spec so the
        /// caller receives the stored result.
        /// </summary>
        internal static OSCustomizationSpecInterop SavePersistentOSSpec(VimCustomization.CustomizationSpecItem specItem, VimClient client)
        {
            if (client == null)
            {
                // A missing client is reported as not connected before any server call is
                // attempted.
                EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper.ThrowNotConnectedError();
            }

            OSCustomizationSpecInterop osCustSpec;
            try
            {
                VimCustomization.VimClient viNetClient = client.ConnectivityService.ViNetClient;
                VimCustomization.CustomizationSpecManager manager = new VimCustomization.CustomizationSpecManager(viNetClient, viNetClient.ServiceContent.CustomizationSpecManager);
                manager.CreateCustomizationSpec(specItem);
                osCustSpec = ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(null, new[] { specItem.Info.Name }, OSCustomizationSpecType.Persistent, client)[0];
            }
            catch (System.Exception viException)
            {
                // Every failure in the try block is converted to a server error, including the
                // read-back finding no spec. An AlreadyExists error from a name clash is rewrapped
                // as a duplicate-spec error; any other error is thrown as converted.
                VimException.ViError error = client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_SavePersistentOSSpec_ViError", viException);
                if (error is AlreadyExists)
                {
                    throw ExceptionHelper.CreateServerWrapperException("Client20_VmHostServiceImpl_NewCustomizationSpec_DuplicateCustomizationSpec",
                                                                       VimException.ErrorCategory.Server, null, error, typeof(VimException.ViError), ResourceHelper.ResourceService, client.ConnectionId);
                }

                throw error;
            }

            return osCustSpec;
        }
    }
}
