using System;
using System.Reflection;

using System.Management.Automation;
using System.Management.Automation.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    /// <summary>
    /// Overrides some logic in order to treat vi names consistently.
    /// The other overrides in this class include validation
    /// of some file system specific rules and nomenclature.
    ///  
    /// ItemCmdletProvider
    /// NavigationCmdletProvider
    /// ContainerCmdletProvider
    /// CmdletProvider
    /// CmdletProvider
    /// </summary>
    public partial class VimBaseNavigationProvider : ErrorCallbackNavigationProvider
    {
        #region Protected members

        /// <summary>
        /// Determines if the specified path is either a mapped drive or
        /// a virtual drive.
        /// 
        /// /// </summary>
        /// <param name="path">
        /// The path that needs to be tested.
        /// </param>  
        /// 
        /// <returns>
        /// True if the path is valid, and false otherwise.
        /// </returns>
        protected override bool IsValidPath(string path)
        {
            bool result;
            // Errors raised while checking the path go to the bottom error callback rather than
            // being reported to the user.
            using (new ErrorCallbackScope(_bottomErrorCallback))
            {
                result = IsValidProviderDrivePath(path);
            }
            return result;
        }

        /// <summary>
        /// Gets the last element of the specified path. 
        ///  
        /// </summary>
        protected override string GetChildName(string path)
        {
            // Forward slashes are converted and trailing separators removed so "a/b/" and "a\\b"
            // both give "b".
            path = NormalizePath(path);
            path = path.TrimEnd('\\');
            string result = null;
            int index = path.LastIndexOf('\\');
            // With no separator the whole path is the child name.
            if (index == -1)
                result = path;
            else
                result = path.Substring(index + 1);
            return result;
        }

        /// <summary>
        /// The parent of a provider path. Provider paths have "\" separators on every system, and
        /// Path.GetDirectoryName splits at the system's separators only.
        /// </summary>
        protected static string GetDirectoryName(string path)
        {
            return NormalizePath(System.IO.Path.GetDirectoryName(path.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
        }

        /// <summary>
        /// Joins a child to a path. The provider's own paths (starting with "\", see NormalizePath)
        /// keep "\" separators on every system; other paths are joined as PowerShell joins them.
        /// </summary>
        protected override string MakePath(string parent, string child)
        {
            string result = base.MakePath(parent, child);
            return parent != null && parent.StartsWith("\\") ? NormalizePath(result) : result;
        }

        /// <summary>
        /// Gets powelshell drive path and location 
        ///  
        /// </summary>
        /// <param name="rootObject">Current inventory object</param>
        /// <param name="rootPath">Current path</param>
        protected void GetPSDrivePathAndLocation(ref ViCore.Interop.V1.VIObjectCoreInterop rootObject, ref string rootPath)
        {
            if (rootObject != null)
            {
                if (rootObject is VIServerInterop)
                {
                    VIServerInterop vIServer = (VIServerInterop)rootObject;
                    FolderInterop vIFolder = InventoryViewService.GetServerRootFolder(vIServer);
                    // The server is wrapped through its client's inventory service when it is not
                    // already an inventory wrapper, before its name is used in the path.
                    if (!(vIServer is InventoryWrapper))
                    {
                        vIServer = (VIServerInterop)vIServer.Client.InventoryService.Wrap(vIServer);
                    }
                    // A server root becomes "\\server\\rootFolderName" and the drive object
                    // becomes that folder, since a server is not a valid path itself.
                    rootPath = InventoryViewService.MakePath(InventoryViewService.MakePath("\\", vIServer.Name), vIFolder.Name);
                    rootObject = vIFolder;
                }
                else if (rootObject is VIContainerInterop || rootObject is ViCore.Interop.V1.DatastoreManagement.DatastoreInterop)
                {
                    // For a container or a datastore the owning server is found by connection id;
                    // if none is found the path and object are left unchanged.
                    VIServerInterop vIServer = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(rootObject.Client.ConnectionId);
                    if (vIServer != null)
                    {
                        if (!(vIServer is InventoryWrapper))
                        {
                            vIServer = (VIServerInterop)vIServer.Client.InventoryService.Wrap(vIServer);
                        }
                        // Containers and datastores are addressed by id, not name, giving "\\server\\id".
                        rootPath = InventoryViewService.MakePath(InventoryViewService.MakePath("\\", vIServer.Name), ((ViCore.Interop.V1.VIObjectInterop)rootObject).Id);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the path is the root of the provider's current drive.
        /// </summary>
        protected virtual bool IsDrivePath(string path)
        {
            return IsDrivePath(path, PSDriveInfo);
        }

        /// <summary>
        /// Whether the path is the root or a child path of the provider's current drive.
        /// </summary>
        protected virtual bool IsValidProviderDrivePath(string path)
        {
            return IsValidProviderDrivePath(path, PSDriveInfo);
        }

        protected bool IsDrivePath(string path, PSDriveInfo driveInfo)
        {
            path = NormalizePath(path);

            bool result;
            if (driveInfo != null)
            {
                // Compared case-sensitively against the drive root, after slash normalization
                // only.
                result = path.Equals(NormalizePath(driveInfo.Root));
            }
            else
            {
                // Without a drive, only the top separator and the last-connected-server alias
                // count as drive paths; the alias ignores case.
                result = (path.Equals("\\") ||
                    path.Equals("\\LastConnectedVCenterServer", StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        /// <summary>
        /// Normalizes the path by convert all '/' (forward slashes) with 
        /// '\' (backwards slashes)
        /// 
        /// /// </summary>
        /// <param name="path">
        /// Path to be converted.
        /// </param>  
        /// 
        /// <returns>
        /// Converted string
        /// </returns>
        protected static string NormalizePath(string path)
        {
            string result = path;
            if (!string.IsNullOrEmpty(result))
            {
                result = path.Replace('/', '\\');
            }
            return result;
        }

        /// <summary>
        /// Determines if the specified path is a path of the current drive.
        /// Valid drive paths are the drive root path 
        /// as well as all child items.
        /// 
        /// /// </summary>
        /// <param name="path">
        /// The path of the PSDrive to check
        /// </param>  
        /// 
        /// <returns>
        /// True if the path is valid, and false otherwise.
        /// </returns>
        protected bool IsValidProviderDrivePath(
            string path,
            PSDriveInfo driveInfo)
        {
            bool result = !String.IsNullOrEmpty(path);

            if (result)
            {
                if (driveInfo != null &&
                    driveInfo is VimProviderDriveInfo)
                {
                    string root =
                        NormalizePath(driveInfo.Root).TrimEnd('\\');

                    // Matching root plus a separator keeps a root "\\a" from accepting the sibling
                    // path "\\ab".
                    result = (
                        path.Equals(root, StringComparison.OrdinalIgnoreCase) ||
                        path.StartsWith(root + '\\'));
                }
                else
                {
                    // Without a provider drive any absolute path is accepted.
                    result = path.StartsWith("\\");
                }
            }
            return result;
        }

        /// <summary>
        /// Handles the task progress.
        /// </summary>
        /// <param name="task">Task</param>
        /// <param name="result">Operation result</param>
        /// <param name="writeResultToScreen">
        /// Used to specify, if the result needs to be written to the screen.
        /// Should be true only for Datastore provider operations.
        /// </param>
        protected void ProgressCallback(TaskInterop taskInterop, object result, bool writeResultToScreen)
        {
            Task task = (Task)taskInterop;
            // The id combines provider type and task id so each task gets a stable activity; the
            // mask keeps it non-negative, since the hash can be negative.
            int activityId = (InvokeProvider.GetType().FullName + task.Id).GetHashCode() & 0x7fffffff;
            float progressPct;
            if (task is ClientSideTask)
            {
                var state = ((ClientSideTask)task).State;
                // Client-side tasks that finished, in error or success, are forced to 100 so the
                // progress record is closed even if their percentage lagged.
                progressPct = state == TaskState.Error || state == TaskState.Success ? 100 : task.PercentComplete;
            }
            else
            {
                progressPct = task.PercentComplete;
            }
            string action = string.IsNullOrEmpty(task.Description) ? task.Name : task.Description;
            // Falls back to a provider-named default when both description and name are null.
            action = action ?? string.Format(Strings.Core_DatastoreProvider_ProgressCallback_DefaultActivityId, ProviderInfo.Name);
            ProgressRecord progress = new ProgressRecord(activityId, action, ResourceHelper.ResourceService.GetString("Core_ProgressCallback_PercentComplete") + progressPct);
            progress.PercentComplete = (int)progressPct;
            // At 100 percent or more the record is marked Completed so the host removes the
            // progress bar.
            if (progress.PercentComplete >= 100)
            {
                progress.RecordType = ProgressRecordType.Completed;
            }
            else
            {
                progress.RecordType = ProgressRecordType.Processing;
            }

            WriteProgress(progress);
            // Results are shown only for successful tasks; a VimException result goes to the error
            // service, anything else is shown as a warning (a task without a result shows none).
            if (writeResultToScreen && task.State == TaskState.Success)
            {
                if (result is VimException)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError((VimException)result);
                }
                else if (result != null)
                {
                    WriteWarning(result.ToString());
                }
            }
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Gets a provider instance for the specified provider info and inserts
        /// the specified force and passThru parameter values into the provider's
        /// context.
        /// Requirements: 
        /// - Create provider instance for specified provider info.
        ///   This is accomplished by invoking the 'CreateInstance()'
        ///   method on the provider info object.
        /// - Create provider context and insert force and passThru arguments.
        ///   The context type is accessed via reflection.
        /// - Insert created context into created provider instance.
        ///   This is accomplished by accessing the internal 'Context' instance property.
        /// </summary>
        /// <param name="provider">Provider info of provider for which we need to create instance</param>
        /// <param name="providerCmdlet">Provider cmdlet for created provider</param>
        /// <param name="force">Force</param>
        /// <param name="passThru">PassThru</param>
        /// <returns>
        /// Provider instance.
        /// </returns>
        internal static CmdletProvider CreateProviderInstance(
             ProviderInfo provider,
             Cmdlet providerCmdlet,
             SwitchParameter force,
             bool passThru)
        {
            // The provider context and its constructor are non-public in PowerShell, so everything
            // below works by reflection on members looked up by name.
            const string contextPropName = "Context";
            const string forcePropName = "Force";
            const string passThruPropName = "PassThru";

            // Obtain PSProvider instance by calling CreateInstance()' method on the provider info object
            var createInstanceMethod = provider.GetType().GetMethod("CreateInstance",
                BindingFlags.Instance | BindingFlags.NonPublic);
            // CreateInstance gives a new provider with no context; one is built and injected
            // below.
            var providerInstance = (CmdletProvider)createInstanceMethod.Invoke(provider, null);

            // Find and invoke PSProvider's 'Context' instance property
            var contextProperty = providerInstance.GetType().GetProperty(contextPropName,
                BindingFlags.Instance | BindingFlags.NonPublic);

            // Create the provider Context instance.
            // Set Context.Force and Context.PassThru values.
            var providerContextCtor = contextProperty.PropertyType.GetConstructor(
                BindingFlags.Instance | BindingFlags.NonPublic,
                null /* binder */,
                new Type[] { typeof(Cmdlet) },
                null /* modifiers */);

            // The context is bound to the given cmdlet, so the provider reports through that
            // cmdlet.
            var context = providerContextCtor.Invoke(new object[] { providerCmdlet });

            // The Force and PassThru properties of the context are accessed as non-public instance members.
            var forceProperty = context.GetType().GetProperty(forcePropName,
                BindingFlags.Instance | BindingFlags.NonPublic);
            forceProperty.SetValue(context, force, null /* index */);
            var passThruProperty = context.GetType().GetProperty(passThruPropName,
                BindingFlags.Instance | BindingFlags.NonPublic);
            passThruProperty.SetValue(context, passThru, null /* index */);

            // Inject the created context in the provider instance.
            contextProperty.SetValue(providerInstance, context, null /* index */);

            return providerInstance;
        }

        #endregion
    }
}
