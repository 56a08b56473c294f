/*
 * Set-VIRole changes existing roles. It can rename them, add privileges to them or remove
 * privileges from them. GetMoListFromCmdletParameter takes the roles from the Role parameter, and
 * TryValidateParameterList_OnBeginProcessing rejects a call that asks for no change. For each
 * server connection, DoWork first checks that every given privilege belongs to that server. It
 * then asks for confirmation per role, calls SetRole and writes the updated role. Errors are
 * written as non-terminating errors, and no tasks are returned.
 */
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using System;
using System.Management.Automation;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.PermissionManagement
{
    /// <summary>
    /// Add is the default parameter set. AddPrivilege and RemovePrivilege belong to different
    /// parameter sets, so PowerShell rejects a call that passes both.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "VIRole", SupportsShouldProcess = true, 
            ConfirmImpact = ConfirmImpact.Medium, DefaultParameterSetName = ADD_PARAMETER_SET)]
    public class SetVIRole : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Parameters

        private const string ADD_PARAMETER_SET = "Add";

        private const string REMOVE_PARAMETER_SET = "Remove";


        /// <summary>
        /// Role accepts pipeline input, and ObnArgumentTransformation converts the values it
        /// receives into Role objects.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true)]
        [ViParameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(Role))]
        public Role[] Role { get; set; }


        /// <summary>
        /// Name is a single value that DoWork passes to SetRole for every role. Giving it with
        /// several roles therefore tries to give each of them the same name.
        /// </summary>
        [Parameter(Mandatory = false)]
        [ValidateNotNullOrEmpty]
        public string Name { get; set; }


        [Parameter(Mandatory = false, ParameterSetName = ADD_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(Privilege), Critical = true)]
        public Privilege[] AddPrivilege { get; set; }


        [Parameter(Mandatory = false, ParameterSetName = REMOVE_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(Privilege), Critical = true)]
        public Privilege[] RemovePrivilege { get; set; }

        [Parameter(Mandatory = false)]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server { get; set; }

        #endregion


        #region Overridden methods

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The Role array is the managed-object list for the base class, reported under the
        /// parameter name "Role".
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isScalarCmdlet)
        {
            moList = EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Role);
            parameterName = "Role";
            isScalarCmdlet = false;
        }

        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            // At least one change must be requested. For example, Set-VIRole -Role r1 with no
            // other change parameter throws here before any server is contacted.
            if (Name == null && AddPrivilege == null && RemovePrivilege == null)
            {
                throw ExceptionHelper.CreateClientSideException(
                    "Core_SetVIRole_TryValidateParameterList_OnBeginProcessing_NoParameterSpecified",
                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                    ResourceHelper.ResourceService,
                    null);
            }

            // Name can still be null at this point when only a privilege parameter was given.
            SharedParameterHelper.TryValidateInventoryItemNameLength(Name);
        }

        protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
        {
            // Only privileges that belong to the current client are counted. For example, with
            // three AddPrivilege values of which two come from this server, the count is 2.
            int addPrivilegeClientFilteredLength = AddPrivilege != null ? SharedParameterHelper.FilterListByClient<PrivilegeInterop>(MoHelper.ConvertToVersion<PrivilegeInterop>(AddPrivilege), client).Count : 0;
            int removePrivilegeClientFilteredLength = RemovePrivilege != null ? SharedParameterHelper.FilterListByClient<PrivilegeInterop>(MoHelper.ConvertToVersion<PrivilegeInterop>(RemovePrivilege), client).Count : 0;
            // A mismatch, such as 2 against 3, means at least one privilege comes from a different
            // server.
            if ((AddPrivilege != null && addPrivilegeClientFilteredLength != AddPrivilege.Length) || (RemovePrivilege != null && removePrivilegeClientFilteredLength != RemovePrivilege.Length))
            {
                // The error's target is whichever privilege array was given, and the parameter
                // name follows the same choice.
                _messageHelper.WriteNonTerminatingError(
                    ExceptionHelper.CreateClientSideException(
                        "Core_SetVIRole_DoWork_PrivilegeFromDifferentServerSpecified",
                        EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                        AddPrivilege ?? RemovePrivilege,
                        null,
                        typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                        ResourceHelper.ResourceService,
                        client.ConnectionId,
                        AddPrivilege != null ? "AddPrivilege" : "RemovePrivilege"
                    )
                );
                // When a privilege belongs to a different server, no role on this client is
                // changed.
                return new System.Collections.Generic.List<TaskInterop>();
            }

            string actionCaption = Strings.Core_SetVIRole_DoWork_ActionCaption;
            string actionMessage;
            foreach (RoleInterop role in moList)
            {
                actionMessage = string.Format(Strings.Core_SetVIRole_DoWork_ActionMessage, role.Name);
                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    try
                    {
                        // The privilege lists are filtered by client again for the call. The
                        // updated role that SetRole returns goes to the pipeline.
                        WriteObject(client.InventoryService.SetRole(
                                role, 
                                Name, 
                                SharedParameterHelper.FilterListByClient<PrivilegeInterop>(MoHelper.ConvertToVersion<PrivilegeInterop>(AddPrivilege), client), 
                                SharedParameterHelper.FilterListByClient<PrivilegeInterop>(MoHelper.ConvertToVersion<PrivilegeInterop>(RemovePrivilege), client)
                            )
                        );
                    }
                    catch (EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.DuplicateName ex)
                    {
                        _messageHelper.WriteNonTerminatingError(ex);
                        // After a duplicate-name error, the rest of the roles on this client are
                        // skipped, because each of them would be given the same Name.
                        break;
                    }
                    catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                    {
                        // Any other service error is reported, and the loop moves on to the next
                        // role.
                        _messageHelper.WriteNonTerminatingError(ex);
                    }
                }
            }

            // SetRole's results have already been written to the pipeline, so no tasks are
            // returned to the base class.
            return new System.Collections.Generic.List<TaskInterop>();
        }

        #endregion
    }
}
