/*
 * Takes the port groups from the pipeline and hands them to the base cmdlet as its object list.
 * Before any input is processed, it rejects a call that has nothing to change. Then, for each port
 * group, it asks for confirmation and sends the new name and VLAN ID through the client's virtual
 * network service. A service error on one group is written as a non-terminating error, so the
 * remaining groups are still processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// Cmdlet that renames port groups and changes their VLAN ID, prompting once for each group.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "VirtualPortGroup", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
    public class SetVirtualPortGroup : BaseCmdlet
    {
        #region Cmdlet Parameters
        VirtualPortGroup[] _virtualPortGroup;

        /// <summary>
        /// Stays null when unbound, and the begin-processing check treats null as "no new name"; an
        /// explicit empty string is already rejected by ValidateNotNullOrEmpty.
        /// </summary>
        string _name;
        /// <summary>
        /// Holds 0 when unbound, so DoWork reads it only when _vLanIdSpecified is set.
        /// </summary>
        int _vLanId;
        /// <summary>
        /// Needed because VLAN ID 0 is a valid value and cannot signal that the parameter was not
        /// bound.
        /// </summary>
        bool _vLanIdSpecified;

        [Parameter, ValidateNotNullOrEmpty]
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// The range is checked before the setter runs, so 4095 is accepted and 4096 fails without
        /// setting _vLanIdSpecified.
        /// </summary>
        [Parameter]
        [ValidateRange(0, 4095)]
        public int VLanId { get { return _vLanId; } set { _vLanId = value; _vLanIdSpecified = true; } }

        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
        [ValidateNotNullOrEmpty]
        public VirtualPortGroup[] VirtualPortGroup { get { return _virtualPortGroup; } set { _virtualPortGroup = value; } }
        #endregion

        #region cmdlet business logic

        protected override Type[] AffectedObjectTypes
        {
            get { return null; }
        }

        public SetVirtualPortGroup()
        {
            _opName = ResourceHelper.ResourceService.GetString(
            "Core_SetVirtualPortGroup_Ctor_OperationName");

            // VLanId is tracked through _vLanIdSpecified and is kept out of the parameter backup
            // helper.
            _parameterBackupHelper.SetPropertySkipList(new string[] {
                "VLanId"
            });
        }


        /// <summary>
        /// The converted array becomes the moList that the base class later passes to DoWork.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_virtualPortGroup).ToArray();
            parameterName = "VirtualPortGroup";
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Example: Name "PG2" alone passes this check, and VLanId 0 alone also passes because its
        /// flag is set.
        /// </summary>
        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            // Rejects a call that gives neither a new name nor a VLAN ID, since there would be
            // nothing to change.
            if (string.IsNullOrEmpty(_name) && !_vLanIdSpecified)
            {
                throw new InvalidArgument(
                    "Core_SetVirtualPortGroup_TryValidateParameterList_OnBeginProcessing_InvalidArgument",
                    message: Strings.Core_SetVirtualPortGroup_TryValidateParameterList_OnBeginProcessing_InvalidArgument,
                    invalidProperty: "Name"
                );
            }
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {

            // OfType skips any list item that is not a VirtualPortGroupInterop instead of
            // throwing.
            foreach (var vpgInterop in moList.OfType<VirtualPortGroupInterop>())
            {
                var actionMessage =
                            string.Format(
                            ResourceHelper.ResourceService.GetString(
                            "Core_SetCustomizationSpec_DoWork_ActionMessage"),
                            _opName, vpgInterop.Name);

                // If the user declines or -WhatIf is given, the group is skipped and nothing is
                // written for it.
                if (ShouldProcess(actionMessage, actionMessage, 
                    ResourceHelper.ResourceService.GetString(
                        "Core_NewVirtualPortGroup_DoWork_ActionCaption")))
                {

                    try
                    {
                        // A null Name or VLAN ID leaves that field unchanged; the true argument
                        // enumerates a returned collection into separate pipeline objects.
                        WriteObject(
                            client.VirtualNetworkService.SetVirtualPortGroup(vpgInterop,
                                Name,
                                !_vLanIdSpecified ? (int?)null : VLanId),
                            true);
                    }
                    catch (Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                    {
                        // The loop continues with the next port group after the error is reported.
                        _messageHelper.WriteNonTerminatingError(ex);
                    }
                }
            }

            // No tasks are returned; results have already been written to the pipeline above.
            return (new List<TaskInterop>());
        }
        #endregion
    }
}
