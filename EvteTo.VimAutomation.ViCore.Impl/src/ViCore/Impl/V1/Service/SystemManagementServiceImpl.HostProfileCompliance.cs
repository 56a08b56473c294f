/*
 * Manages vSphere host profiles for hosts and other inventory objects. It lists the input values a
 * profile still needs for a host, tests compliance, associates and dissociates profiles, and
 * exports or imports profile text files. Each operation turns interop Ids into managed object
 * references and calls the server through HostProfile, HostProfileManager or
 * ProfileComplianceManager views. Server exceptions are converted by the client's error service
 * under a resource key for each operation. GetVMHostProfileInput depends on
 * PrepareApplyVMHostProfileData, which runs ExecuteHostProfile once without input and again with
 * the caller's values. TestVMHostProfileCompliance merges cached compliance status with a live
 * check of entities whose status is unknown or absent.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;

using emodel = EvteTo.VimAutomation.ViCore.Interop.V1;
using types = EvteTo.VimAutomation.ViCore.Types.V1;
using vim = EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using ErrorHandling = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   
    public partial class SystemManagementServiceImpl : emodel.Service.SystemManagementService
    {        
        #region Host profile functions
        /// <summary>
        /// Get the profile based input parameter list
        /// </summary>
        /// <param name="vmHost">The target VMHost for the profile</param>
        /// <param name="hostProfile">The host profile to be applied</param>
        /// <param name="variableList">The user input variable list</param>
        /// <param name="inapplicable">Whether to include host inapplicable parameters when generating the application input parameters</param>
        /// <returns>The host profile input parameter list</returns>
        public emodel.Host.Profile.VMHostProfileInputInterop[] GetVMHostProfileInput(
           emodel.Inventory.VMHostInterop vmHost,
           emodel.Host.Profile.VMHostProfileInterop hostProfile,
           Hashtable variableList,
           bool inapplicable)
        {
            // Each synchronous public method in this region makes this API version 4.0 check
            // before it makes any server call.
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            List<emodel.Host.Profile.VMHostProfileInputInterop> inputParameters = new List<emodel.Host.Profile.VMHostProfileInputInterop>();

            // With no profile given, the profile is looked up from the host, so vmHost is needed
            // in every case; its Id and Uid are read below in any event.
            if (hostProfile == null)
            {
                hostProfile = TryGetHostProfileByVMHost(vmHost);
            }

            Hashtable invalidVariableList;
            vim.HostConfigSpec configSpec;

            // The returned table holds the composite "ProfilePath.PolicyId.Key" names that the
            // server still needs values for. The out table holds the caller's entries that matched
            // no required input; it is never null, because the helper starts from a clone or a new
            // Hashtable.
            Hashtable paraList = PrepareApplyVMHostProfileData(vmHost,
                                                               hostProfile,
                                                               variableList,
                                                               out invalidVariableList,
                                                               out configSpec);
            foreach (string variableKey in paraList.Keys)
            {
                // A key the caller passed with a null value is recorded by the helper as still
                // needed, but it is skipped here because the caller's list contains it. Such a key
                // is reported as neither Required nor Inapplicable.
                if (variableList == null || !variableList.ContainsKey(variableKey))
                {
                    inputParameters.Add(new VMHostProfileInputImpl(vmHost.Uid,
                                                               hostProfile.Uid,
                                                               variableKey,
                                                               types.Host.Profile.VMHostProfileInputType.Required));
                }
            }

            // Example: the caller passes "a.b.c" and "x.y.z", and the server asks only for
            // "a.b.c". The helper consumes "a.b.c", so "x.y.z" is left over and is reported as
            // Inapplicable, but only when the flag is set.
            if (inapplicable && invalidVariableList.Count > 0)
            {
                foreach (string variableKey in invalidVariableList.Keys)
                {
                    inputParameters.Add(new VMHostProfileInputImpl(vmHost.Uid,
                                                               hostProfile.Uid,
                                                               variableKey,
                                                               types.Host.Profile.VMHostProfileInputType.Inapplicable));
                }
            }

            // Required entries come before Inapplicable ones, but the order within each group
            // follows Hashtable enumeration, which is not defined.
            return inputParameters.ToArray();
        }

        /// <summary>
        /// Test whether a vm host is compliant with the host profile
        /// </summary>
        /// <param name="vmHost">The target VMHost for the profile</param>
        /// <param name="hostProfile">The host profile to validate with</param>
        /// <param name="useCache">Indicates whether the cached query status are used</param>
        /// <returns>The host profile compliance status</returns>
        public emodel.Host.Profile.VMHostProfileIncomplianceInterop[] TestVMHostProfileCompliance(
           emodel.Inventory.VMHostInterop vmHost,
           emodel.Host.Profile.VMHostProfileInterop hostProfile,
           bool useCache)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            // These two lists define the scope of the query. One holds the entities to check and
            // the other the profiles to check them against.
            List<vim.ManagedObjectReference> entityMoRef = new List<vim.ManagedObjectReference>();
            List<vim.ManagedObjectReference> hostProfileMoRef = new List<vim.ManagedObjectReference>();

            if (hostProfile != null)
            {
                // A given profile contributes itself and all of its associated entities.
                // TryGetHostProfileAssociatedEntity throws when the profile has no entities, so a
                // profile that is not attached to anything cannot be tested this way.
                hostProfileMoRef.Add(InteropHelper.ConvertToMoRef(hostProfile.Id));
                entityMoRef.AddRange(TryGetHostProfileAssociatedEntity(hostProfile));
            }

            if (vmHost != null)
            {
                // A given host contributes itself and the profile attached to it. The hostProfile
                // variable is overwritten with that profile. When both arguments are supplied,
                // both sets of references go into the same query.
                entityMoRef.Add(InteropHelper.ConvertToMoRef(vmHost.Id));
                hostProfile = TryGetHostProfileByVMHost(vmHost);
                hostProfileMoRef.Add(InteropHelper.ConvertToMoRef(hostProfile.Id));
            }

            // With useCache this reads the stored status; without it the server runs a fresh
            // check. The uncached path returns this result unchanged.
            vim.ComplianceResult[] testComplianceResult = ExecuteHostProfileCheckCompliance(entityMoRef, hostProfileMoRef, useCache);

            // Cached status is used first. Entities reported as Unknown, or missing from the
            // cache, get a live check. Their live results are returned together with the cached
            // results of the other entities.
            if (useCache)
            {
                List<vim.ManagedObjectReference> queryEntity = GetHostProfileComplianceUnknownStatusEntityList(testComplianceResult, entityMoRef);

                if (queryEntity.Count > 0)
                {
                    // References are compared by their string form, which matches how
                    // GetHostProfileComplianceUnknownStatusEntityList keys its lookup.
                    List<string> queryEntityKeys = queryEntity.ConvertAll(e => e.ToString());
                    List<vim.ComplianceResult> mergedResult = new List<vim.ComplianceResult>();
                    if (testComplianceResult != null)
                    {
                        foreach (vim.ComplianceResult cachedResult in testComplianceResult)
                        {
                            // Cached results for the entities that are about to be rechecked are
                            // dropped. Those entities then appear only through their live results,
                            // not twice.
                            if (!queryEntityKeys.Contains(cachedResult.Entity.ToString()))
                            {
                                mergedResult.Add(cachedResult);
                            }
                        }
                    }
                    // Passing false forces CheckCompliance. The entity list is narrowed to the
                    // entities needing a recheck, but the full profile list is kept.
                    vim.ComplianceResult[] liveResult = ExecuteHostProfileCheckCompliance(queryEntity, hostProfileMoRef, false);
                    if (liveResult != null)
                    {
                        mergedResult.AddRange(liveResult);
                    }
                    testComplianceResult = mergedResult.ToArray();
                }
            }

            // Only non-compliant results that carry failures reach the caller. An empty array
            // therefore does not by itself show that every entity is compliant.
            return GetHostProfileComplianceStatusResult(testComplianceResult);
        }

        /// <summary>
        /// Track the compliance outcome of a vm host or vm against a host profile
        /// </summary>
        /// <param name="entity">The VM host which need to be associated with</param>
        /// <param name="hostProfile">The host profile for association. If host profile is null, dissociate the entity with the profile</param>
        public void AssociateVMHostProfile(emodel.VIObjectInterop entity, emodel.Host.Profile.VMHostProfileInterop hostProfile)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            // This client connection is passed to every HostProfile view built below.
            vim.VimClient profileService = _client.ConnectivityService.ViNetClient;

            if (hostProfile == null)
            {
                //dissociate profile
                IEnumerable<vim.ManagedObjectReference> hostProfileMap = GetVMHostProfileMoRef(entity);
                // found becomes true on the first profile returned. A null or empty sequence both
                // end in the invalid-argument error below.
                var found = false;
                if (hostProfileMap != null)
                {
                    // The entity is dissociated from every profile returned, one server call each.
                    // A failure on one profile stops the loop with a converted exception, and
                    // profiles already processed stay dissociated.
                    foreach (vim.ManagedObjectReference profileMoRef in hostProfileMap)
                    {
                        found = true;
                        vim.HostProfile hostProfileService = new vim.HostProfile(profileService, profileMoRef);
                        try
                        {
                            hostProfileService.DissociateProfile(new vim.ManagedObjectReference[] { InteropHelper.ConvertToMoRef(entity.Id) });
                        }
                        catch (Exception e)
                        {
                            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_AssociateVMHostProfile_ViError", e);
                        }
                    }
                }

                if (!found)
                {
                    // The error names the entity, so entity must be non-null when it has no
                    // profile.
                    throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                        "Client20_SystemManagementServiceImpl_AssociateVMHostProfile_NoHostProfile",
                        "Entity", entity.Name);
                }
            }
            else
            {
                //association
                vim.HostProfile hostProfileService = new vim.HostProfile(profileService,
                                                             InteropHelper.ConvertToMoRef(hostProfile.Id));
                try
                {
                    // Association uses a single server call that covers just this one entity.
                    hostProfileService.AssociateProfile(new vim.ManagedObjectReference[] { InteropHelper.ConvertToMoRef(entity.Id) });
                }
                catch (Exception e)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_AssociateVMHostProfile_ViError", e);
                }
            }
        }

        /// <summary>
        /// The async version of AssociateVMHostProfile
        /// </summary>
        /// <param name="entity">The VM host which need to be associated with</param>
        /// <param name="hostProfile">The host profile for association. If host profile is null, dissociate the entity with the profile.</param>
        public emodel.Task.TaskInterop AssociateVMHostProfileAsync(
            emodel.VIObjectInterop entity,
            emodel.Host.Profile.VMHostProfileInterop hostProfile)
        {
            // The synchronous method runs inside a client-side task, so its version check and any
            // converted exceptions are raised within the task rather than at this call.
            return ClientSideTaskImpl.Run(null,
                null,
                (context, state) =>
                {
                    emodel.VIObjectInterop taskResult = null;
                    // The entity is read again by Id after the change, so the task result carries
                    // its state after association or dissociation.
                    AssociateVMHostProfile(entity, hostProfile);
                    if (entity != null)
                    {
                        //Get refreshed entity as result
                        taskResult = _client.MoService.GetMoById(entity.Id);
                    }
                    return taskResult;
                }
            );
        }

        /// <summary>
        /// Export the host setting of a profile to a specified file
        /// </summary>
        /// <param name="filePath">The exported file path</param>
        /// <param name="hostProfile">The host profile to be exported</param>
        /// <param name="force">Whether to overwrite an existing file</param>
        /// <returns>The exported file information</returns>
        public FileInfo ExportVMHostProfile(string filePath,
            emodel.Host.Profile.VMHostProfileInterop hostProfile,
            bool force)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            // The path may name a file or a folder. A folder is recognised only by a trailing
            // separator, which leaves Name empty.
            FileInfo fileInfo = new FileInfo(filePath);

            // Example: with "out\" and a profile named "base.v2", Path.ChangeExtension replaces
            // the text after the last dot, so the file becomes "out\base.vpf". A path of "out"
            // with no separator is treated as a file called "out".
            if (string.IsNullOrEmpty(fileInfo.Name))
            {
                //the param of filePath is directory
                string fileName = Path.ChangeExtension(hostProfile.Name, ".vpf");
                filePath = Path.Combine(filePath, fileName);

                fileInfo = new FileInfo(filePath);
            }

            // An existing file is refused unless force is set. With force it is overwritten later,
            // because StreamWriter truncates the file it opens.
            if (fileInfo.Exists)
            {
                if (!force)
                {
                    throw new IOException(string.Format(Strings.Client20_SystemManagementServiceImpl_ExportVMHostProfile_FileAlreadyExists, filePath));
                }
            }
            else
            {
                // A missing parent folder is an error without force. With force the whole folder
                // chain is created before the server is contacted.
                if (!fileInfo.Directory.Exists)
                {
                    if (!force)
                    {
                        throw new DirectoryNotFoundException(
                            string.Format(Strings.Client20_SystemManagementServiceImpl_ExportVMHostProfile_DirectoryNotFound, fileInfo.Directory));
                    }
                    else
                    {
                        Directory.CreateDirectory(fileInfo.DirectoryName);
                    }
                }
            }

            // The profile is fetched only after the path checks pass, so a bad path fails without
            // a server round trip.
            vim.HostProfile hostProfileService = new vim.HostProfile(
                _client.ConnectivityService.ViNetClient,
                InteropHelper.ConvertToMoRef(hostProfile.Id));
            string vpfResult;
            try
            {
                // ExportProfile returns the whole profile as one string, and that string is
                // written to the file unchanged.
                vpfResult = hostProfileService.ExportProfile();
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ExportVMHostProfile_ViError", e);
            }

            try
            {
                // StreamWriter(string) writes UTF-8, and the using block closes the file even when
                // Write throws.
                using (var writer = new StreamWriter(filePath))
                {
                    writer.Write(vpfResult);
                }
            }
            catch (Exception e)
            {
                // Local file errors go through the same error service, but under their own key, so
                // they can be told apart from server errors.
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ExportVMHostProfile_FileIOError", e);
            }

            // A new FileInfo is returned because the earlier instance may have cached Exists and
            // Length from before the file was written.
            return new FileInfo(filePath);
        }

        /// <summary>
        /// Import the host setting of a profile from a specified file
        /// </summary>
        /// <param name="filePath">The imported file path</param>
        /// <param name="name">The imported host profile name</param>
        /// <param name="description">The description of the imported host profile</param>
        /// <param name="referenceHost">The reference host of the imported host profile.</param>
        /// <returns>The imported host profile information</returns>
        public emodel.Host.Profile.VMHostProfileInterop ImportVMHostProfile(string filePath,
            string name,
            string description,
            emodel.Inventory.VMHostInterop referenceHost)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            // File.Exists is also false for folders and for paths the process cannot access, so
            // all of these end in FileNotFoundException.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(string.Format(Strings.Client20_SystemManagementServiceImpl_ImportVMHostProfile_FileNotFound, filePath));
            }

            string vpfString;
            // The whole file is read as one string. The finally block closes the reader even when
            // the read throws.
            var reader = new StreamReader(filePath);
            try
            {
                vpfString = reader.ReadToEnd();
            }
            finally
            {
                reader.Close();
            }

            // Validate Reference host
            ValidateReferenceHost(referenceHost);

            // The base spec is used unless the server is at API 5.0 or later and a reference host
            // was given. In that case the derived spec carries the host as ValidatorHost so the
            // server validates against it.
            vim.ProfileSerializedCreateSpec spec = new vim.ProfileSerializedCreateSpec();
            // Check vSphere API version whether support referenceHost parameter
            if (_client.ConnectivityService.IsApiVersionSupported(5, 0) && referenceHost != null)
            {
                spec = new vim.HostProfileSerializedHostProfileSpec
                {
                    ValidatorHost = InteropHelper.ConvertToMoRef(referenceHost.Id)
                };
            }
            // These fields are set after the spec type is chosen, so they apply to either type.
            // The imported profile is always created enabled, and the description is stored as its
            // Annotation.
            spec.ProfileConfigString = vpfString;
            spec.Name = name;
            spec.Enabled = true;
            spec.Annotation = description;

            vim.ManagedObjectReference newProfileMoRef;
            var hostprofileManager = TryGetHostProfileManager();
            try
            {
                newProfileMoRef = hostprofileManager.CreateProfile(spec);
            }
            catch (vim.VimException irf)
            {
                //We check the SDK side reference host parameter validation first, only if client doesn't pass in a valid one
                //would server return this invalid profile reference host fault, then we throw a wrapper exception.
                var viError = _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ImportVMHostProfile_ViError", irf);

                // A reference-host fault is wrapped with the converted error as its inner error.
                // The message key depends on whether the caller passed a host at all. Any other
                // server fault is rethrown as converted.
                if (irf.MethodFault is vim.InvalidProfileReferenceHost)
                {
                    throw ExceptionHelper.CreateServerWrapperException(
                        referenceHost == null ? "Client20_SystemManagementServiceImpl_ImportVMHostProfile_ReferenceHostRequired" : "Client20_SystemManagementServiceImpl_ImportVMHostProfile_InvalidReferenceHost",
                        ErrorHandling.VimException.ErrorCategory.ClientOtherIssue,
                        null,
                        viError,
                        typeof(VimException),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId,
                        new object[0]);
                }
                else
                {
                    throw viError;
                }
            }
            catch (Exception e)
            {
                // In C#, an exception thrown inside the VimException handler is not caught by this
                // handler. This handler only converts non-Vim exceptions raised by CreateProfile.
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ImportVMHostProfile_ViError", e);
            }


            // The reference host is set in a second call once the profile exists, so this runs on
            // every API version.
            if (referenceHost != null)
            {
                vim.HostProfile newProfile = new vim.HostProfile(hostprofileManager.Client, newProfileMoRef);
                try
                {
                    newProfile.UpdateReferenceHost(InteropHelper.ConvertToMoRef(referenceHost.Id));
                }
                catch (Exception e)
                {
                    // A failure here is handed to ProcessError instead of being thrown from this
                    // method, and the newly created profile is still looked up and returned
                    // afterwards.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ImportVMHostProfile_ViError", e));
                }
            }

            return CreateProfileByMoRef(newProfileMoRef);
        }

        /// <summary>
        /// A null host passes this check. A host from a different client connection is refused
        /// before any server call, and the exception names that host.
        /// </summary>
        private void ValidateReferenceHost(emodel.Inventory.VMHostInterop referenceHost)
        {
            // Check whether ReferenceHost VcClient is the same as the original one.
            if (referenceHost != null && !referenceHost.Client.Equals(_client))
            {
                throw (
                                    ExceptionHelper.CreateClientSideException(
                                    "Client20_SystemManagementServiceImpl_ImportVMHostProfile_InvalidReferenceHostClient",
                                    ErrorHandling.VimException.ErrorCategory.ClientOtherIssue,
                                    null,
                                    null,
                                    typeof(VimException),
                                    ResourceHelper.ResourceService,
                                    _client.ConnectionId,
                                    referenceHost.Name));
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// This method will prepare the input parameters for the
        /// profile application. This function calls the client API
        /// to perform an ExecuteHostProfile operation and will get
        /// back the status of profile execution in the result object.
        /// In this function, profile input parameters are collected
        /// from the user if not supplied and only the applicable input
        /// parameters are put forward to the host profile execution method.
        /// It also determines the configSpec to be used for applying the profile.
        /// </summary>		
        /// <param name="vmHost">The host to which the profile needs to be applied.</param>
        /// <param name="profile">The profile which needs to be applied.</param>
        /// <param name="inputVariableList">The hashtable of input variables including
        /// policy options, user and host specified.</param>
        /// <param name="invalidVariableList">The hashtable of the host specific input
        /// parameters which are not applicable for the given host.</param>
        /// <param name="configSpec">The config spec to be used to apply the profile.</param>
        private Hashtable PrepareApplyVMHostProfileData(emodel.Inventory.VMHostInterop vmHost,
                                                        emodel.Host.Profile.VMHostProfileInterop profile,
                                                        Hashtable inputVariableList,
                                                        out Hashtable invalidVariableList,
                                                        out vim.HostConfigSpec configSpec)
        {
            // The caller's table is cloned because consumed keys are removed below. Clone is
            // shallow, so the values themselves are shared with the caller's table.
            Hashtable unSpecifiedHashtable = inputVariableList == null ? new Hashtable() : (Hashtable)inputVariableList.Clone();
            vim.VimClient profileService = _client.ConnectivityService.ViNetClient;
            vim.HostProfile hostProfileService = new vim.HostProfile(profileService,
                                                         InteropHelper.ConvertToMoRef(profile.Id));
            vim.ProfileExecuteResult profileExecResult;
            try
            {
                // The first run passes no input. This asks the server what the profile needs for
                // this host.
                profileExecResult = hostProfileService.ExecuteHostProfile(
                                                          InteropHelper.ConvertToMoRef(vmHost.Id), null);
            }
            catch (System.Exception exception)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_PrepareApplyVMHostProfileData_ViError", exception);
            }

            List<vim.ProfileDeferredPolicyOptionParameter> inputParaList = new List<vim.ProfileDeferredPolicyOptionParameter>();
            Hashtable invalidHashtable = new Hashtable();

            // Status is compared by its enum name. The exception names the profile and the host,
            // and carries the first server error message, or an empty string when there is none.
            if (profileExecResult.Status == vim.ProfileExecuteResultStatus.error.ToString())
            {
                //If the status is error, we throw out an exception
                throw ExceptionHelper.CreateClientSideException(
                                    "Client20_SystemManagementServiceImpl_PrepareApplyVMHostProfileData_ExecuteHostProfileError",
                                    ErrorHandling.VimException.ErrorCategory.ClientOtherIssue,
                                    null,
                                    null,
                                    typeof(VimException),
                                    ResourceHelper.ResourceService,
                                    _client.ConnectionId,
                                    profile.Name,
                                    vmHost.Name,
                                    (profileExecResult.Error != null && profileExecResult.Error.Length > 0 &&
                                    profileExecResult.Error[0].Message != null) ? profileExecResult.Error[0].Message.Message : "");
            }

            // Required inputs are matched only when the server asks for input or the caller
            // supplied any variables. Otherwise the returned table stays empty.
            if (profileExecResult.RequireInput != null && profileExecResult.RequireInput.Length > 0)
            {
                //We need to take the required parameters
                if (profileExecResult.Status == vim.ProfileExecuteResultStatus.needInput.ToString() ||
                    unSpecifiedHashtable.Count > 0)
                {
                    foreach (vim.ProfileDeferredPolicyOptionParameter element in profileExecResult.RequireInput)
                    {
                        List<vim.KeyAnyValue> bufferList = new List<vim.KeyAnyValue>();

                        foreach (vim.KeyAnyValue perInput in element.Parameter)
                        {
                            // Example: ProfilePath "net.vswitch", PolicyId "p1" and key "mtu" give
                            // "net.vswitch.p1.mtu". The caller must use exactly this composite
                            // name.
                            string perInputKey = String.Format("{0}.{1}.{2}",
                                                               element.InputPath.ProfilePath,
                                                               element.InputPath.PolicyId,
                                                               perInput.Key);

                            object paraValue = null;

                            if (unSpecifiedHashtable.ContainsKey(perInputKey))
                            {
                                // PowerShell values arrive wrapped in PSObject, so they are
                                // unwrapped to BaseObject before being sent to the server.
                                paraValue = (unSpecifiedHashtable[perInputKey] is System.Management.Automation.PSObject) ?
                                    ((System.Management.Automation.PSObject)unSpecifiedHashtable[perInputKey]).BaseObject :
                                   unSpecifiedHashtable[perInputKey];

                                if (paraValue != null)
                                {
                                    vim.KeyAnyValue perPara = new vim.KeyAnyValue();
                                    // Only the bare key is sent, because the profile path and
                                    // policy id travel in the enclosing InputPath.
                                    perPara.Key = perInput.Key;
                                    perPara.Value = unSpecifiedHashtable[perInputKey] is System.Management.Automation.PSObject ?
                                        ((System.Management.Automation.PSObject)unSpecifiedHashtable[perInputKey]).BaseObject :
                                        unSpecifiedHashtable[perInputKey];
                                    bufferList.Add(perPara);
                                }

                                // Every matched key is removed, whether its value was null or not.
                                // Whatever remains in the clone afterwards matched no required
                                // input.
                                unSpecifiedHashtable.Remove(perInputKey);
                            }

                            if (paraValue == null)
                            {
                                // A missing or null value leaves the input unfilled, and it is
                                // recorded with the server's default value. Hashtable.Add throws
                                // ArgumentException if the same composite key is reached twice.
                                invalidHashtable.Add(perInputKey, perInput.Value);
                            }
                        }

                        // Only policies with at least one supplied value are sent back. Each is
                        // rebuilt with the same profile path and policy id.
                        if (bufferList.Count > 0)
                        {
                            vim.ProfileDeferredPolicyOptionParameter perParaList = new vim.ProfileDeferredPolicyOptionParameter();
                            perParaList.InputPath = new vim.ProfilePropertyPath();
                            perParaList.InputPath.ProfilePath = element.InputPath.ProfilePath;
                            perParaList.InputPath.PolicyId = element.InputPath.PolicyId;
                            perParaList.Parameter = bufferList.ToArray();
                            inputParaList.Add(perParaList);
                        }
                    }
                }
            }

            if (inputParaList.Count > 0)
            {
                try
                {
                    // The second run sends the collected values, and its result replaces the first
                    // one.
                    profileExecResult = hostProfileService.ExecuteHostProfile(
                        InteropHelper.ConvertToMoRef(vmHost.Id), inputParaList.ToArray());
                }
                catch (System.Exception exception)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_PrepareApplyVMHostProfileData_ViError", exception);
                }

                if (profileExecResult.Status == vim.ProfileExecuteResultStatus.error.ToString())
                {
                    //If the status is error, we throw out an exception
                    throw ExceptionHelper.CreateClientSideException(
                                    "Client20_SystemManagementServiceImpl_PrepareApplyVMHostProfileData_ExecuteHostProfileError",
                                    ErrorHandling.VimException.ErrorCategory.ClientOtherIssue,
                                    null,
                                    null,
                                    typeof(VimException),
                                    ResourceHelper.ResourceService,
                                    _client.ConnectionId,
                                    new object[]{profile.Name,
                                    vmHost.Name,
                                    (profileExecResult.Error != null && profileExecResult.Error.Length > 0 &&
                                    profileExecResult.Error[0].Message != null) ? profileExecResult.Error[0].Message.Message : ""});
                }

                // If the server still needs input, the still-needed list is rebuilt entirely from
                // the second answer. Otherwise the first-pass list is kept. String.Join produces
                // the same dotted form as the format used above.
                if (profileExecResult.RequireInput != null && profileExecResult.RequireInput.Length > 0 &&
                    profileExecResult.Status == vim.ProfileExecuteResultStatus.needInput.ToString())
                {
                    invalidHashtable.Clear();
                    //We need the primitive parameters to determine the invalid parameters.
                    foreach (vim.ProfileDeferredPolicyOptionParameter element in profileExecResult.RequireInput)
                    {
                        foreach (vim.KeyAnyValue perInput in element.Parameter)
                        {
                            string perInputKey = String.Join(".", element.InputPath.ProfilePath, element.InputPath.PolicyId, perInput.Key);
                            invalidHashtable.Add(perInputKey, perInput.Value);
                        }
                    }
                }
            }

            // The config spec comes from whichever run was last: the second when values were sent,
            // otherwise the first.
            configSpec = profileExecResult.ConfigSpec;
            invalidVariableList = unSpecifiedHashtable;

            // The returned table holds the inputs still needed, while the out table holds the
            // caller's unused entries.
            return invalidHashtable;
        }

        /// <summary>
        /// Get the entity of the specified profile
        /// </summary>
        /// <param name="hostProfile">The specified host profile</param>
        /// <returns>The host profile associated entities</returns>
        private vim.ManagedObjectReference[] GetHostProfileAssociatedEntity(emodel.Host.Profile.VMHostProfileInterop hostProfile)
        {
            vim.HostProfile hostProfileService = new vim.HostProfile(
                _client.ConnectivityService.ViNetClient,
                InteropHelper.ConvertToMoRef(hostProfile.Id));
            try
            {
                // Only the entity property is fetched, which keeps the server round trip small.
                // Entity can still be null when no objects are attached to the profile.
                hostProfileService.UpdateViewData(new[] { "entity" });
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetHostProfileAssociatedEntity_ViError", e);
            }
            return hostProfileService.Entity;
        }

        private vim.ManagedObjectReference[] TryGetHostProfileAssociatedEntity(emodel.Host.Profile.VMHostProfileInterop hostProfile)
        {
            vim.ManagedObjectReference[] entityMoRef = GetHostProfileAssociatedEntity(hostProfile);
            // A null or empty list both become a client-side error naming the profile, so callers
            // always receive at least one reference.
            if (entityMoRef == null || entityMoRef.Length == 0)
            {
                throw ExceptionHelper.CreateClientSideException(
                             "Client20_SystemManagementServiceImpl_TryGetHostProfileAssociatedEntity_NoEntity",
                             ErrorHandling.VimException.ErrorCategory.ClientOtherIssue,
                             null,
                             null,
                             typeof(VimException),
                             ResourceHelper.ResourceService,
                             _client.ConnectionId,
                             hostProfile.Name);
            }
            return entityMoRef;
        }

        /// <summary>
        /// Check whether a specified vm host is in the profile entity list
        /// </summary>
        /// <param name="vmHost">The specified host</param>
        /// <param name="hostProfile">The specified host profile</param>
        /// <returns>true if the specified vmhost is in the entity list of the specified host profile; otherwise false</returns>
        private bool ValidateVMHostProfileEntity(emodel.Inventory.VMHostInterop vmHost, emodel.Host.Profile.VMHostProfileInterop hostProfile)
        {
            // Validate the host and profile
            bool result = false;

            // Unlike TryGetHostProfileAssociatedEntity, an empty or null list simply gives false
            // here rather than an error.
            vim.ManagedObjectReference[] profileEntityListMoRef = GetHostProfileAssociatedEntity(hostProfile);

            if (profileEntityListMoRef != null)
            {
                foreach (vim.ManagedObjectReference profileEntityMoRef in profileEntityListMoRef)
                {
                    // Ids are compared as strings after converting each reference, so the check
                    // does not rely on reference equality.
                    string entityId = InteropHelper.ConvertToStringId(profileEntityMoRef);
                    if (vmHost.Id == entityId)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private List<vim.ManagedObjectReference> GetHostProfileComplianceUnknownStatusEntityList(vim.ComplianceResult[] testComplianceResult, List<vim.ManagedObjectReference> entityMoRef)
        {
            List<vim.ManagedObjectReference> queryEntity = new List<vim.ManagedObjectReference>();

            // With no cached results at all, every requested entity needs a live check.
            if ((testComplianceResult == null) || (testComplianceResult.Length == 0))
            {
                queryEntity.AddRange(entityMoRef);
            }
            else
            {
                Dictionary<string, vim.ManagedObjectReference> cachedComplianceResultEntityMap = new Dictionary<string, vim.ManagedObjectReference>();
 
                foreach (vim.ComplianceResult perTestComplianceResult in testComplianceResult)
                {
                    // This is keyed by the reference's string form. Several results for the same
                    // entity share one entry.
                    cachedComplianceResultEntityMap[perTestComplianceResult.Entity.ToString()] = perTestComplianceResult.Entity;

                    // Status strings are mapped to the enum by name.
                    types.Host.Profile.VMHostProfileComplianceStatus complianceStatus =
                        CommonUtil.ConvertEnumNameBased<types.Host.Profile.VMHostProfileComplianceStatus>(perTestComplianceResult.ComplianceStatus);

                    // An entity with several Unknown results is added once for each of them.
                    if (complianceStatus == types.Host.Profile.VMHostProfileComplianceStatus.Unknown)
                    {
                        queryEntity.Add(perTestComplianceResult.Entity);
                    }
                }

                // Example: H1, H2 and H3 are requested, and the cache reports H1 as compliant and
                // H2 as unknown. H2 is added above, and H3 is added here because it has no cached
                // entry.
                foreach (vim.ManagedObjectReference entityMoRefItem in entityMoRef)
                {
                    if (!cachedComplianceResultEntityMap.ContainsKey(entityMoRefItem.ToString()))
                    {
                        queryEntity.Add(entityMoRefItem);
                    }
                }
            }

            return queryEntity;
        }

        private emodel.Host.Profile.VMHostProfileIncomplianceInterop[] GetHostProfileComplianceStatusResult(vim.ComplianceResult[] testComplianceResult)
        {
            List<emodel.Host.Profile.VMHostProfileIncomplianceInterop> resultIncompliances = new List<emodel.Host.Profile.VMHostProfileIncomplianceInterop>();

            if (testComplianceResult != null && testComplianceResult.Length > 0)
            {
                foreach (vim.ComplianceResult perTestComplicanceResult in testComplianceResult)
                {
                    types.Host.Profile.VMHostProfileComplianceStatus complianceStatus =
                       CommonUtil.ConvertEnumNameBased<types.Host.Profile.VMHostProfileComplianceStatus>(perTestComplicanceResult.ComplianceStatus);

                    // Compliant results, Unknown results, and non-compliant results without a
                    // failure list all produce no entry.
                    if (complianceStatus == types.Host.Profile.VMHostProfileComplianceStatus.NonCompliant)
                    {
                        if (perTestComplicanceResult.Failure != null)
                        {
                            List<KeyValuePair<string, string>> complianceFailures =
                                new List<KeyValuePair<string, string>>();
                            foreach (vim.ComplianceFailure perFailure in perTestComplicanceResult.Failure)
                            {
                                // Each failure becomes a pair of its expression name and its
                                // message text.
                                complianceFailures.Add(
                                    new KeyValuePair<string, string>(perFailure.ExpressionName,
                                                                    perFailure.Message.Message));
                            }

                            resultIncompliances.Add(new VMHostProfileIncomplianceImpl(
                                                      InteropHelper.ConvertToStringId(perTestComplicanceResult.Entity),
                                                      InteropHelper.ConvertToStringId(perTestComplicanceResult.Profile),
                                                      perTestComplicanceResult.CheckTime.HasValue ? perTestComplicanceResult.CheckTime.Value.ToLocalTime() : new DateTime(),
                                                      complianceFailures,
                                                      _client,
                                                      perTestComplicanceResult));
                        }
                    }
                }
            }

            return resultIncompliances.ToArray();

        }

        private vim.ComplianceResult[] ExecuteHostProfileCheckCompliance(List<vim.ManagedObjectReference> entityMoRef,
            List<vim.ManagedObjectReference> hostProfileMoRef, bool useCache)
        {
            // This will init the connection
            vim.VimClient profileService = _client.ConnectivityService.ViNetClient;

            vim.ComplianceResult[] testComplianceResult;
            vim.ProfileComplianceManager profileComplianceManager = TryGetComplianceProfileManager();
            // Empty lists are sent as null rather than as empty arrays.
            vim.ManagedObjectReference[] hostProfileArray = hostProfileMoRef.Count == 0 ? null : hostProfileMoRef.ToArray();
            vim.ManagedObjectReference[] entityMoRefArray = entityMoRef.Count == 0 ? null : entityMoRef.ToArray();
            try
            {
                // QueryComplianceStatus returns stored results, while CheckCompliance makes the
                // server evaluate compliance now.
                if (useCache)
                {
                    testComplianceResult = profileComplianceManager.QueryComplianceStatus(hostProfileArray, entityMoRefArray);
                }
                else
                {
                    testComplianceResult = profileComplianceManager.CheckCompliance(hostProfileArray, entityMoRefArray);
                }
            }
            catch (Exception exception)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ExecuteHostProfileCheckCompliance_ViError", exception);
            }

            return testComplianceResult;
        }

        private vim.ManagedObjectReference[] GetProfileListByProfileManager(vim.HostProfileManager profileManager)
        {
            try
            {
                // Only the profile property is fetched. The returned array may be null when the
                // server has no profiles.
                profileManager.UpdateViewData(new[] { "profile" });
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetProfileListByProfileManager_ViError", e);
            }
            return profileManager.Profile;
        }

        /// <summary>
        /// The profiles associated with any of the entities (a profile lists its entities). This is
        /// an iterator: the profiles are read only when enumeration starts.
        /// </summary>
        private IEnumerable<vim.ManagedObjectReference> GetProfileListByEntityList(IEnumerable<emodel.VIObjectInterop> entityList)
        {
            // Because the method is an iterator, even this conversion runs only on the first
            // MoveNext, and a null entity surfaces there.
            var entityMoRefList = new List<vim.ManagedObjectReference>();
            foreach (emodel.VIObjectInterop entity in entityList)
            {
                entityMoRefList.Add(InteropHelper.ConvertToMoRef(entity.Id));
            }

            // A null profile list is treated as empty. Each profile then costs one server round
            // trip to read its entities.
            foreach (vim.ManagedObjectReference profileMoRef in GetProfileListByProfileManager(TryGetHostProfileManager()) ?? new vim.ManagedObjectReference[0])
            {
                vim.HostProfile hostProfile = new vim.HostProfile(_client.ConnectivityService.ViNetClient, profileMoRef);
                try
                {
                    hostProfile.UpdateViewData(new[] { "entity" });
                }
                catch (Exception e)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetHostProfileAssociatedEntity_ViError", e);
                }
                // A profile matches when any of its entities is in the requested list, as decided
                // by List.Contains. Each profile is yielded at most once.
                if (hostProfile.Entity != null && Array.Exists(hostProfile.Entity, entityMoRefList.Contains))
                {
                    yield return profileMoRef;
                }
            }
        }

        #endregion
    }
}
