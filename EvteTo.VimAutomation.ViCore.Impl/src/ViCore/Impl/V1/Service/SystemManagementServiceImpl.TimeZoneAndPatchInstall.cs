/*
 * Looks up host profiles, reads and sets a host's time zone, and installs patches on hosts, all
 * through the connection held in _client. A profile is found for a host by first querying profiles
 * attached to the host itself and then, failing that, the profile of the host's first cluster.
 * Both time zone methods obtain the host's date-time system through GetVMHostDateTimeSystem, which
 * checks the host version first. The patch entry points share one selector that checks the version
 * and connection state and then starts a client-side task. For the 4.0 path, locations are
 * validated and split into patch and metadata lists, installed with InstallHostPatchV2 in a retry
 * loop, and the XML reply is turned into results or errors; the user-system path uploads files
 * first and then reuses the same install task.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class SystemManagementServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.SystemManagementService
   {
      #region Profile Methods

      /// <summary>
      /// Tries to match the supplied name, id and description patterns to  a profile by name, id and description.
      /// </summary>
      /// <param name="profile">The source profile.</param>
      /// <param name="name">The name matching pattern.</param>
      /// <param name="id">The id matching pattern.</param>
      /// <param name="description">The description matching pattern</param>
      /// <param name="referenceHost">If specified, will try to match reference host by direct reference or
      /// by looking for target host in the reference host's compatible target hosts</param>
      /// <returns>True if the supplied profile matches against at least one of the supplied wildcard patterns.</returns>
      /// <exception cref="ArgumentNullException">An <see cref="ArgumentNullException"/> will be thrown if the source
      /// profile parameter is null.</exception>
      private static bool MatchProfileList(VMHostProfileInterop profile, IList<string> name, ICollection<string> id,
         IList<string> description, IList<VMHostInterop> referenceHost)
      {
         // A matcher is built for each pattern list even when that list is empty; a matcher is
         // only consulted when its list is non-empty.
         var nameMatcher =
            EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(name);
         var idMatcher = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(id);
         var descriptionMatcher =
            EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(description);

         // Starts as true so a profile passes when every filter is empty or null; each non-empty
         // filter is ANDed in, so the profile must satisfy every supplied filter, and matching any
         // one pattern inside a filter is enough for that filter.
         bool isMatch = true;

         if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(id))
         {
            // A null Id fails a non-empty id filter without reaching the matcher; for example, id
            // = ["hp-1*"] and profile.Id == null make isMatch false.
            isMatch &=
               profile.Id != null &&
               EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(idMatcher, profile.Id);
         }

         if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(name))
         {
            isMatch &=
               profile.Name != null &&
               EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(nameMatcher, profile.Name);
         }

         if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(description))
         {
            isMatch &=
               profile.Description != null &&
               EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(descriptionMatcher, profile.Description);
         }

         // A null list skips the reference-host check entirely, while an empty list reaches
         // MatchProfileReferenceHost, finds nothing to compare and makes the match fail.
         if (referenceHost != null)
         {
            isMatch &= MatchProfileReferenceHost(referenceHost, profile);
         }

         return isMatch;
      }

      /// <summary>
      /// Checks whether the source profile is compatible with the supplied host. This encompasses checking for
      /// reference host matching either directly or in its compatible target hosts 
      /// </summary>
      /// <param name="referenceHostList">The hosts to match</param>
      /// <param name="profile">The source profile</param>
      /// <returns>True if the supplied profile is compatible with the supplied host.</returns>
      private static bool MatchProfileReferenceHost(IEnumerable<VMHostInterop> referenceHostList, VMHostProfileInterop profile)
      {
         // Defaults to false so that a list with no matching host rejects the profile.
         bool result = false;

         // A null list accepts any profile; MatchProfileList never passes null here because it
         // checks first.
         if (referenceHostList != null)
         {
            foreach (VMHostInterop referenceHost in referenceHostList)
            {
               // The host's Id is compared with the profile's ReferenceHostId using ==, and the
               // loop stops at the first hit, so duplicate hosts in the list change nothing.
               if (referenceHost.Id == profile.ReferenceHostId)
               {
                  result = true;
                  break;
               }
            }
         }
         else
         {
            result = true;
         }

         return result;
      }

      /// <summary>
      /// Wraps the connection's host profile manager reference; when the server's service content
      /// has none, a NotFound client-side exception is thrown, so callers never receive a wrapper
      /// around a null reference.
      /// </summary>
      private HostProfileManager TryGetHostProfileManager()
      {
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         // Try to access the host profile manager in client-side
         if (vimClient.ServiceContent.HostProfileManager == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_TryGetHostProfileManager_NotFound",
               VimException.ErrorCategory.NotFound,
               resourceHelper: ResourceHelper.ResourceService,
               connectionId: _client.ConnectionId
            );
         }

         return new HostProfileManager(vimClient, vimClient.ServiceContent.HostProfileManager);
      }

      /// <summary>
      /// Same pattern as TryGetHostProfileManager, but for the compliance manager reference in the
      /// service content; throws NotFound when it is absent.
      /// </summary>
      private ProfileComplianceManager TryGetComplianceProfileManager()
      {
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         // Try to access the profile compliance manager in client-side
         if (vimClient.ServiceContent.ComplianceManager == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_TryGetComplianceProfileManager_NotFound",
               VimException.ErrorCategory.NotFound,
               resourceHelper: ResourceHelper.ResourceService,
               connectionId: _client.ConnectionId
            );
         }

         return new ProfileComplianceManager(
            vimClient, vimClient.ServiceContent.ComplianceManager
         );
      }

      /// <summary>
      /// A lazy iterator: GetVMHostProfile runs only when the caller starts enumerating, and each
      /// profile it returns for the given entity is turned from its string Id back into a managed
      /// object reference.
      /// </summary>
      private IEnumerable<ManagedObjectReference> GetVMHostProfileMoRef(
         VIObjectInterop entity)
      {
         var hostProfileList = GetVMHostProfile(null, null, null, new[] { entity }, null);

         foreach (var hostProfile in hostProfileList)
         {
            yield return InteropHelper.ConvertToMoRef(hostProfile.Id);
         }
      }

      /// <summary>
      /// Turns the null result of GetHostProfileByVMHost into an InvalidOperation exception that
      /// carries the host name, so callers can rely on a non-null profile.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile.VMHostProfileInterop
         TryGetHostProfileByVMHost(EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop vmHost)
      {
         var hostProfile = GetHostProfileByVMHost(vmHost);

         if (hostProfile == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_TryGetHostProfileByVMHost_NoAssociatedProfile",
               VimException.ErrorCategory.InvalidOperation,
               resourceHelper: ResourceHelper.ResourceService,
               connectionId: _client.ConnectionId,
               args: new object[] { vmHost.Name }
            );
         }

         return hostProfile;
      }

      /// <summary>
      /// Tries to find an host profile associated with the provided host 
      /// </summary>
      /// <remarks>
      /// There are following searching order techniques:
      /// 1) Direct association: When the provided host is assoicated directly with the profile.
      /// In that case, the host is removed after profile detachment
      /// 2) Cluster association: When the provided host is within a cluster and we search for profile 
      /// assigned to that cluster
      /// </remarks>
      /// <param name="vmHost">Host to serach with.</param>
      /// <returns>Host profile obejct if found otherwise null</returns>
      private EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile.VMHostProfileInterop GetHostProfileByVMHost(
         EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop vmHost)
      {
         // Stays null when neither the direct nor the cluster lookup finds a profile, which is the
         // value returned in that case.
         EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile.VMHostProfileInterop profile = null;

         // 1) Assume that provided host is added/assigned directly
         var profileList =
            EvteTo.VimAutomation.Sdk.Util10.CommonUtil.CollectStreamToArray(GetVMHostProfile(null, null, null, new[] { vmHost }, null)
            );

         // CollectStreamToArray materialises the profile stream so its Length can be checked and
         // indexed.
         if (profileList.Length > 0)
         {
            // Each host is attached only to one profile, so take the first one.
            profile = profileList[0];
         }
         // 2) Assume that provided host is a member of a cluster, so look for cluster's profile
         else
         {
            // The cluster lookup runs inside an error callback scope whose terminating type is
            // Exception; the finally block disposes the scope even when GetCluster throws, so the
            // scope does not outlive this call.
            var errorScope =
                new ErrorCallbackScope(
                    new StandardErrorCallback().SetTerminatingType(typeof(Exception)));
            List<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.ClusterInterop> clusterList;
            try
            {
                // The host is passed as the location argument; only the first cluster in the
                // result is searched for a profile.
                clusterList = _client.InventoryService.GetCluster(null, null, null, true, new[] { vmHost }, null);
            }
            finally
            {
                if (errorScope != null) ((IDisposable)errorScope).Dispose();
            }

            // A host that belongs to no cluster leaves profile null.
            if (clusterList.Count > 0)
            {
               profileList =
                  EvteTo.VimAutomation.Sdk.Util10.CommonUtil.CollectStreamToArray(GetVMHostProfile(null, null, null, new[] { clusterList[0] }, null)
                  );
               if (profileList.Length > 0)
               {
                  profile = profileList[0];
               }
            }
         }

         // 3) If no cluster or host profile was found then there is no profile assigned to the
         //    provided host.
         return profile;
      }

      private EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile.VMHostProfileInterop
         CreateProfileByMoRef(ManagedObjectReference profileMoRef)
      {
         // The API version guard runs before any HostProfile object is built or any server request
         // is made.
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         var hostProfile =
            new EvteTo.Vim.HostProfile(vimClient, profileMoRef);
         try
         {
            // Only the properties that VMHostProfileImpl lists for the connection's API version
            // are fetched; any failure is converted and rethrown, so no half-loaded profile is
            // built.
            hostProfile.UpdateViewData(
               VMHostProfileImpl.ClassInfo.GetPropertiesByApiVersion(
                  _client.ConnectivityService.ApiVersionSupported
               )
            );
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_CreateProfileByMoRef_ViError", ex
            );
         }

         // Use of customization classification of properties to create the object's customizations
         EvteTo.Vim.HostProfile hostProfileCustomization = null;
         // The customization view is a second view on the same reference, loaded only when a hint
         // path exists for VMHostProfileImpl; when it does not, null is passed to the constructor.
         List<string> hintPath =
            CustomizationMetadataHelper.GetHintPathForType(typeof(VMHostProfileImpl));
         if (hintPath != null)
         {
            // The object is assigned before its data is loaded, so if UpdateViewData fails, the
            // error is only reported through ProcessError and this still-unloaded view is passed
            // on; building the profile continues.
            hostProfileCustomization =
               new EvteTo.Vim.HostProfile(vimClient, profileMoRef);
            try
            {
               hostProfileCustomization.UpdateViewData(hintPath.ToArray());
            }
            catch (Exception ex)
            {
               EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  (VimException.VimException)_client.ErrorService.ConvertRawServerException(
                     "Client20_SystemManagementServiceImpl_CreateProfileByMoRef_ViError", ex
                  )
               );
            }
         }

         // The description comes from Config.Annotation and the reference host is stored as a
         // string id; each becomes null when the server left that property unset.
         EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile.VMHostProfileInterop hostProfileImpl =
            new VMHostProfileImpl(
            profileMoRef,
            hostProfile.Name, 
            _client,
            hostProfile.Config != null ? hostProfile.Config.Annotation : null,
            hostProfile.ReferenceHost != null
               ? InteropHelper.ConvertToStringId(hostProfile.ReferenceHost)
               : null,
            hostProfileCustomization);

         return hostProfileImpl;
      }
      #endregion

      #region Time Zone Methods

      /// <summary>
      /// Asks the host's date-time system for every time zone it offers, wraps each one with the
      /// host's Uid, and optionally filters the wrappers by name.
      /// </summary>
      public Interop.V1.Host.VMHostTimeZoneInterop[] GetVMHostAvailableTimeZone(
                          Interop.V1.Inventory.VMHostInterop host, string[] nameList)
      {
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         EvteTo.Vim.HostDateTimeSystem hostDateTimeSystem =
            GetVMHostDateTimeSystem(vimClient, host);

         HostDateTimeSystemTimeZone[] timeZoneList;
         try
         {
            // Server errors from the query are converted with the GetVMHostTimeZone resource key
            // and rethrown.
            timeZoneList = hostDateTimeSystem.QueryAvailableTimeZones();
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVMHostTimeZone_VIError", ex
            );
         }

         // Stays null when the server returned no list, which makes the method return null instead
         // of an empty array.
         List<Interop.V1.Host.VMHostTimeZoneInterop> resultList = null;

         if (timeZoneList != null)
         {
            resultList = new List<Interop.V1.Host.VMHostTimeZoneInterop>();
            foreach (HostDateTimeSystemTimeZone timeZone in timeZoneList)
            {
               resultList.Add(
                  new VMHostTimeZoneImpl(
                     host.Uid, timeZone.Description, timeZone.GmtOffset,
                     timeZone.Key, timeZone.Name, this._client
                  )
               );
            }
         }

         // A null or empty nameList leaves the full list; otherwise the list is replaced by the
         // entries whose Name property FilterStream keeps for the given patterns.
         if (nameList != null && nameList.Length > 0)
         {
            resultList = new List<Interop.V1.Host.VMHostTimeZoneInterop>(
               EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(
                  resultList, "Name", nameList
               )
            );
         }

         // Returns null, not an empty array, when the server sent no time zones and no filter was
         // applied.
         return resultList != null ? resultList.ToArray() : null;
      }

      /// <summary>
      /// Sets only the time zone key on the host; no other date-time settings are put into the
      /// config object that is sent.
      /// </summary>
      public void SetVMHostTimeZone(
                          Interop.V1.Inventory.VMHostInterop host, string timeZoneKey)
      {
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         EvteTo.Vim.HostDateTimeSystem hostDateTimeSystem =
            GetVMHostDateTimeSystem(vimClient, host);

         try
         {
            // Only TimeZone is assigned in the new HostDateTimeConfig, and building it inside the
            // try means any failure is reported under the SetVMHostTimeZone key.
            HostDateTimeConfig hostDateTimeConfig = new HostDateTimeConfig();

            hostDateTimeConfig.TimeZone = timeZoneKey;

            hostDateTimeSystem.UpdateDateTimeConfig(hostDateTimeConfig);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostTimeZone_VIError", ex
            );
         }
      }

      /// <summary>
      /// Loads configManager and config for the host, checks that the host supports version 2.5,
      /// and returns an unloaded wrapper for its date-time system reference.
      /// </summary>
      private HostDateTimeSystem GetVMHostDateTimeSystem(EvteTo.Vim.VimClient vimClient,
                         EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop host)
      {
         try
         {
            HostSystem hostSystem = new HostSystem(vimClient, InteropHelper.ConvertToMoRef(host.Id));
            // Only these two properties are loaded; config is needed for the product version
            // fallback and configManager for the date-time system reference.
            hostSystem.UpdateViewData(new[] { "configManager", "config" });

            string remoteVersion = host.ApiVersion;

            // GetVMHostDateTimeSystem is supported only by API version 2.5 or higher (which is default behavior).
            if (!ConnectivityServiceImpl.IsApiVersionSupported(
               2,
               5,
               null,
               remoteVersion
               ))
            {
               // The product version is a second chance: the exception is thrown only when both
               // host.ApiVersion and Config.Product.Version fail the 2.5 check.
               if (!ConnectivityServiceImpl.IsApiVersionSupported(
                     2,
                     5,
                     null,
                     hostSystem.Config.Product.Version))
               {
                  // Because this throw sits inside the try, the client-side exception also passes
                  // through ConvertRawServerException in the catch below.
                  throw ExceptionHelper.CreateClientSideException(
                     "Client20_SystemManagementServiceImpl_GetVMHostDateTimeSystem_EsxVersionNotSupported",
                     VimException.ErrorCategory.InvalidOperation,
                     host.Id,
                     resourceHelper: ResourceHelper.ResourceService,
                     connectionId: host.Client.ConnectionId,
                     args: new object[] { host.Name, host.Version }
                  );
               }
            }

            // The reference is read from ConfigManager, and the wrapper is built without loading
            // any of its properties; callers invoke methods on it directly.
            ManagedObjectReference hostDateTimeSystemMoRef =
               hostSystem.ConfigManager.DateTimeSystem;

            HostDateTimeSystem hostDateTimeSystem =
               new HostDateTimeSystem(vimClient, hostDateTimeSystemMoRef);

            return hostDateTimeSystem;
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVMHostDateTimeSystem_VIError", ex
            );
         }
      }
      #endregion

      #region InstallVMHostPatch methods

      /// <summary>
      /// Patches from locations given as they are, with no credentials; the work is done by
      /// InstallVMHostPatchMethodSelector.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatch(VMHostInterop host, ICollection<string> patchLocation)
      {
         return InstallVMHostPatchMethodSelector(host, patchLocation, false, null, null);
      }

      /// <summary>
      /// Patches from files on the user's system; the username and password are passed on for the
      /// credential check and the upload.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatchFromUserSystem(VMHostInterop host, ICollection<string> patchLocation, string username, SecureString password)
      {
         return InstallVMHostPatchMethodSelector(host, patchLocation, true, username, password);
      }

      /// <summary>
      /// The order is: load the connection state, check the version, reject disconnected or
      /// unresponsive hosts, check credentials only for user-system locations, and then choose the
      /// implementation.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatchMethodSelector(VMHostInterop host, ICollection<string> patchLocation, bool isLocationOnUserSystem, string username, SecureString password)
      {
         EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop installPatchTask = null;

         HostSystem hostSystem = new HostSystem(this._client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(host.Id));
         // Only runtime.connectionState is fetched, so Runtime is the only part of hostSystem read
         // below.
         hostSystem.UpdateViewData(new[] { "runtime.connectionState" });

         // Get the version of the host
         string remoteVersion = host.ApiVersion;

         // This task is supported based on the server version only.
         if (!ConnectivityServiceImpl.IsApiVersionSupported(
               4,
               0,
               0,
               remoteVersion))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_InstallVMHostPatch_UnsupportedEsxVersion",
               VimException.ErrorCategory.NotFound,
               host.Id,
               resourceHelper: ResourceHelper.ResourceService,
               connectionId: host.Client.ConnectionId,
               args: new object[] { host.Name, host.Version }
               );
         }

         // Only the disconnected and notResponding states are rejected; every other connection
         // state continues.
         if (hostSystem.Runtime.ConnectionState == EvteTo.Vim.HostSystemConnectionState.disconnected ||
         hostSystem.Runtime.ConnectionState == EvteTo.Vim.HostSystemConnectionState.notResponding)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_InstallVMHostPatch_EsxWrongState",
               VimException.ErrorCategory.NotFound,
               host.Id,
               resourceHelper: ResourceHelper.ResourceService,
               connectionId: host.Client.ConnectionId,
               args: new object[] { host.Name }
               );

         }

         if (isLocationOnUserSystem)
         {
            // Runs before any task starts, so a credential problem surfaces as an immediate error
            // rather than inside the task.
            TryAccessHostUsingProvidedCredentials(host, username, password);
         }

         // Select the approach for the operation based on the server version ( < 4.0 or >= 4.0 ).
         if (ConnectivityServiceImpl.IsApiVersionSupported(
               4,
               0,
               0,
               remoteVersion))
         {
            installPatchTask = isLocationOnUserSystem ? InstallVMHostPatchFromUserSystem40(host, patchLocation, username, password) : InstallVMHostPatch40(host, patchLocation);
         }
         else
         {
            installPatchTask = isLocationOnUserSystem ? InstallVMHostPatchFromUserSystem25(host, patchLocation, username, password) : InstallVMHostPatch25(host, patchLocation);
         }

         return installPatchTask;
      }

      private EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatch40(
         VMHostInterop host, IEnumerable<string> patchLocationList)
      {
         // Runs the install as a client-side task; the list that the callback returns becomes the
         // task's result, which InstallVMHostPatchFromUserSystem40 reads back through its progress
         // callback.
         return ClientSideTaskImpl.Run(
            null,
            null,
            new TaskCompletedCallback((task, taskResult) =>
            {
               // Archive locations go to the patch list and locations that
               // IsPatchLocationPointingToBinary accepts go to the metadata list; a location
               // accepted by neither is dropped without an error.
               var validatedPatchLocationList = new List<string>();
               var validatedMetadataLocationList = new List<string>();

               // We have no control over what is going to get passed as array, so we should 
               // filter the unique list (in the case of duplicated entries)
               foreach (var location in EvteTo.VimAutomation.Sdk.Util10.CommonUtil.Unique(patchLocationList))
               {
                  try
                  {
                     // Validate in the client-side if the provided path is not empty or contains 
                     // whitespaces only.
                     // Validate also if the path is pointing to an existing location 
                     TryValidateUpdateLocation40(location, false);

                     if (IsPatchLocationPointingToArchive(location))
                     {
                        validatedPatchLocationList.Add(location);
                     }
                     else if (IsPatchLocationPointingToBinary(location))
                     {
                        validatedMetadataLocationList.Add(location);
                     }
                  }
                  catch (VimException.VimException ex)
                  {
                     // A bad location is recorded as a non-terminating error on the task, and the
                     // remaining locations are still processed.
                     task.NonTerminatingErrorList.Add(ex);
                  }
               }

               // The patch manager is looked up once and reused on every retry of the loop.
               HostPatchManager hostPatchManager = GetHostPatchManagerByHostId(host.Id);

               List<VMHostPatchResultInterop> resultList = null;

               bool isPatchListOperable = false;
               bool isOperationPartiallySucceeded = false;
               string warningMessage;
               do
               {
                  // Empty lists are passed as null; this call sits outside the try, so an
                  // exception from it is not caught here and ends the callback.
                  var installResult = hostPatchManager.InstallHostPatchV2(validatedPatchLocationList.Count > 0 ? validatedPatchLocationList.ToArray() : null, null, validatedMetadataLocationList.Count > 0 ? validatedMetadataLocationList.ToArray() : null, new HostPatchManagerPatchManagerOperationSpec());

                  try
                  {
                     // Reset on each pass so that a previous attempt's outcome does not decide
                     // whether the loop continues.
                     isOperationPartiallySucceeded = false;
                     warningMessage = null;

                     resultList = GetPatchListFromPatchManagerResult40
                        (installResult, hostPatchManager, host,
                        validatedPatchLocationList.Count > 0 ? validatedPatchLocationList.ToArray() : null, out warningMessage);

                     // An errorDesc warning from the result parser is reported with Warning
                     // severity and does not stop the install.
                     if (warningMessage != null)
                     {
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(
                           new VimException.VimException(
                              null, 
                              VimException.ErrorCategory.Unspecified, 
                              warningMessage, 
                              VimException.VimExceptionSeverity.Warning, 
                              null, 
                              null, 
                              null, 
                              _client.ConnectionId));
                     }

                     isPatchListOperable = true;
                  }
                  catch (VimException.VimException ex)
                  {
                     task.NonTerminatingErrorList.Add(ex);

                     // The error text is searched for a failing location: if a patch location is
                     // named, the patch list is cut to the locations after it; only when none is
                     // named is the metadata list tried, because || short-circuits.
                     isOperationPartiallySucceeded =
                        ValidateLocationsAndSetToRemaining(ref validatedPatchLocationList, ex.Message) ||
                        ValidateLocationsAndSetToRemaining(ref validatedMetadataLocationList, ex.Message);
                  }

                  // Loop trace: patch list [a,b,c] and an error naming b leave [c] with the flag
                  // true, so the loop retries with [c]; success then sets the flag false and ends
                  // the loop, while an error naming c empties the lists and also ends it.
                  isPatchListOperable =
                     validatedPatchLocationList.Count == 0 &&
                     validatedMetadataLocationList.Count == 0;

               } while (!isPatchListOperable && isOperationPartiallySucceeded != false);

               // Holds the parsed results of the last successful pass, or null if no pass parsed
               // successfully.
               return resultList;
            })
        );
      }


      /// <summary>
      /// Validates the location list against the error message and if there is a match keeps in the list only the locations after the failing one
      /// </summary>
      private static bool ValidateLocationsAndSetToRemaining(ref List<string> locationList, string errorMessage)
      {
         // Example: locations [a,b,c] and the message "... b failed" make b the match, so
         // locationList becomes [c] and the method returns true; the matched location and every
         // location before it are dropped.
         bool result = false;
         var filteredLocationList = new List<string>();
         foreach (var location in locationList)
         {
            if (result == false)
            {
               // string.Contains is an ordinal, case-sensitive substring test, so the location
               // must appear in the message exactly as written.
               if (errorMessage.Contains(location))
                  result = true;
            }
            else
            {
               // add locations which are after the failing one
               filteredLocationList.Add(location);
            }
         }

         // When no location appears in the message, the list is left untouched and false is
         // returned.
         if (result)
         {
            locationList = filteredLocationList;
         }

         return result;
      }


      /// <summary>
      /// Turns the XML reply of an install into a result list, a thrown install error, or a warning
      /// returned through warningMessage.
      /// </summary>
      private List<EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMHostPatchResultInterop> GetPatchListFromPatchManagerResult40(
         EvteTo.Vim.HostPatchManagerResult patchResult, EvteTo.Vim.HostPatchManager patchManager, 
         VMHostInterop host, string[] metadataUrlList, out string warningMessage)
      {
         List<VMHostPatchResultInterop> patchList = null;

         warningMessage = null;

         // Convert the string at the XML
         XmlDocument doc = new XmlDocument();
         // With the resolver set to null, no external resources referenced in the XML are fetched
         // while it is parsed.
         doc.XmlResolver = null;
         doc.LoadXml(patchResult.XmlResult);

         // Check whether an error is returned by the VP method.
         var errorNode =
            doc.SelectSingleNode("/esxupdate-response/error");

         // With no error element, the results come straight from the Status that the server
         // returned.
         if (errorNode == null)
         {
            patchList = GetHostPatchResultList(host.Id, patchResult.Status);
         }
         else
         {
            string errorMessage = null;

            var errorDescNode = errorNode.SelectSingleNode("errorDesc");
            var messageNode = errorNode.SelectSingleNode("message");
            var problemsetNode = errorNode.SelectSingleNode("problemset");

            // A problemset produces a combined message from errorDesc followed by each problem's
            // text, joined by spaces; for example errorDesc "X" with problems "P1" and "P2" gives
            // "X P1 P2".
            if (problemsetNode != null)
            {
               // This is a multiple upload operation

               var errorDescList = new List<string>();
               if (errorDescNode != null)
               {
                  errorDescList.Add(errorDescNode.InnerText);
               }

               var problemNode =
                  problemsetNode.SelectNodes("problem");

               if (problemNode != null)
               {
                  foreach (XmlNode problem in problemNode)
                  {
                     errorDescList.Add(problem.InnerText);
                  }
               }

               errorMessage = string.Join(" ", errorDescList.ToArray());
            }
            else if (messageNode != null)
            {
               // Without a problemset, the message element's text becomes the error.
               errorMessage = messageNode.InnerText;
            }
            else
            {
               // _status will be null in a case if there is a whole bundle installed on server and user is
               // trying to install the same bundle the second time without restarting the host.
               // In that case only errorDesk node will have a valuable information but _VmHostPatchResult property
               // will be null.
               // _status has to be re-initialized by using scan operation.
               if (patchResult.Status == null)
               {
                  // Rescans using metadataUrlList, which the caller fills from its validated patch
                  // locations, and replaces Status only when the scan returns non-empty XML.
                  var metadataPatchResult = patchManager.ScanHostPatchV2(metadataUrlList, null, new HostPatchManagerPatchManagerOperationSpec());
                  if (!string.IsNullOrEmpty(metadataPatchResult.XmlResult))
                  {
                     patchResult.Status = GetPatchStatusFromXmlResult(metadataPatchResult.XmlResult);
                  }
               }
               // In this branch the error is not fatal: results are built from the possibly
               // rescanned Status, and errorDesc is only passed back as a warning.
               patchList = GetHostPatchResultList(host.Id, patchResult.Status);

               if (errorDescNode != null)
               {
                  warningMessage = errorDescNode.InnerText;
               }
            }

            // Throws only for non-empty text; a message element with empty text produces no
            // exception, and null is returned because patchList was never set on that path.
            if (!string.IsNullOrEmpty(errorMessage))
            {
               throw ExceptionHelper.CreateClientSideException(
                                 "Client20_SystemManagementServiceImpl_InstallVMHostPatch40_InstallError",
                                 VimException.ErrorCategory.InvalidOperation,
                                 resourceHelper: ResourceHelper.ResourceService,
                                 connectionId: _client.ConnectionId,
                                 args: new object[] { host.Name, errorMessage }
                  );
            }
         }
         return patchList;
      }

      /// <summary>
      /// Validates local locations, uploads their files through the management server, and then
      /// installs from the resulting URIs with the same task as the 4.0 path.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop InstallVMHostPatchFromUserSystem40(VMHostInterop host, IEnumerable<string> patchLocationList, string username, SecureString password)
      {
         return ClientSideTaskImpl.Run(
            null,
            null,
            new TaskCompletedCallback((task, taskResult) =>
            {
               var patchFileInfoList = new List<HostPatchFileInfoImpl>();

               // Unlike InstallVMHostPatch40, repeated locations are not removed here, so each
               // entry gets its own file info.
               foreach (var location in patchLocationList)
               {
                  try
                  {
                     // Validate in the client-side if the provided path is not empty or contains 
                     // whitespaces only and, depending on the parameter, if the path
                     // is pointing to an existing location 
                     TryValidateUpdateLocation40(location, isLocalLocation: true);

                     // A non-archive location keeps only its own path; for an archive, each file
                     // returned by GetFilesToUpload40 is added for upload.
                     var patchFileInfo = new HostPatchFileInfoImpl(location);
                     if (IsPatchLocationPointingToArchive(location))
                     {
                        // In a archive bundle case, will add each file separately at the management server
                        foreach (var archiveFile in GetFilesToUpload40(location))
                        {
                           patchFileInfo.AddFile(archiveFile);
                        }
                     }

                     patchFileInfoList.Add(patchFileInfo);
                  }
                  catch (VimException.VimException ex)
                  {
                     // A failing location is recorded as a non-terminating error and is left out
                     // of the upload.
                     task.NonTerminatingErrorList.Add(ex);
                  }
               } // foreach

               List<string> patchLocationListOverUri;
               List<string> metadataLocationListOverUri;

               // The task is passed along cast to ClientSideTaskInterop, and the URIs of the
               // uploaded files come back through the two out lists.
               UploadFilesAndGetUpdateLocationList(
                  patchFileInfoList, host, username, password,
                  (EvteTo.VimAutomation.ViCore.Interop.V1.Task.ClientSideTaskInterop)task, out patchLocationListOverUri, out metadataLocationListOverUri
               );

               List<VMHostPatchResultInterop> result = null;

               // Installation runs only when at least one patch URI came back; otherwise the task
               // returns null without reaching 90 or 100 percent.
               if (patchLocationListOverUri.Count > 0)
               {
                  ((ClientSideTaskImpl)task).SetPercentComplete(90);

                  // The task service provides WaitForTask, which blocks on the inner install task
                  // below.
                  TaskServiceImpl taskService = this._client.TaskService;

                  // Patches/Bundles can be installed by the uploaded URIs
                  var installTask = InstallVMHostPatch40(host, patchLocationListOverUri);

                  // Collect the result of the install task
                  var status =
                     new ProgressCallback(
                        (patchTask, patchTaskResult, writeResultToScreen) =>
                        {
                           // Stores the inner task's result, which the cast assumes is the List
                           // that InstallVMHostPatch40's callback returns.
                           result = (List<VMHostPatchResultInterop>)patchTaskResult;
                        }
                     );

                  // Blocks until the inner install task ends, so result is set before completion
                  // is raised to 100 percent.
                  taskService.WaitForTask(installTask, progressCallback: status);

                  ((ClientSideTaskImpl)task).SetPercentComplete(100);
               }

               // Returns the inner task's results, or null when nothing was installed.
               return result;
            })
        );
      }
      #endregion
   }
}
