/*
 * Changes the multipath settings of SCSI LUNs: the policy, the preferred path and the command and
 * block counts used for path switching. The setters record which value-type options were actually
 * given. The validation override rejects option combinations that contradict each other. DoWork
 * then asks for confirmation for each LUN, resolves the preferred path to a name string and passes
 * everything to the storage service, writing each returned LUN to the pipeline. Omitted options
 * reach the service as null rather than as their default values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    [Cmdlet(VerbsCommon.Set, "ScsiLun", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
    public class SetScsiLun : BaseCmdlet
    {
        #region ParameterSets parameters

        ScsiLun[] _scsiLun;
        ScsiLunMultipathPolicy _multipathPolicy;
        /// <summary>
        /// Only the MultipathPolicy setter sets this, so a policy left at its enum default can be
        /// told apart from one the user chose.
        /// </summary>
        bool _multipathPolicySpecified;
        ScsiLunPath _preferredPath;

        /// <summary>
        /// Each count has a Specified flag that its setter sets. DoWork turns an unset count into
        /// null, so an explicit 0 and an omitted value reach the service differently.
        /// </summary>
        int _commandsToSwitchPath;
        bool _commandsToSwitchPathSpecified;
        int _blocksToSwitchPath;
        bool _blocksToSwitchPathSpecified;
        /// <summary>
        /// These switches override the counts: when one is set, DoWork sends 0 for the matching
        /// count whatever value was given.
        /// </summary>
        bool _noCommandsSwitch;
        bool _noBlocksSwitch;

        #endregion

        #region Cmdlet Parameters

        [Parameter(Position = 0, ValueFromPipeline = true)]
        [ValidateNotNull]
        public ScsiLunMultipathPolicy MultipathPolicy { get { return _multipathPolicy; } set { _multipathPolicy = value; _multipathPolicySpecified = true; } }

        /// <summary>
        /// GetPreferredPath treats a wrapped string differently from a real path object. Only a
        /// real path object is checked against the LUN's connection.
        /// </summary>
        [Parameter(Position = 1, ValueFromPipeline = true)]
        [ScsiLunPathTransformation]
        [ObnArgumentTransformation(typeof(ScsiLunPath), ContextPrincipalName = "ScsiLun")]
        [ValidateNotNull]
        public ScsiLunPath PreferredPath { get { return _preferredPath; } set { _preferredPath = value; } }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true)]
        [ValidateNotNull]
        public ScsiLun[] ScsiLun { get { return _scsiLun; } set { _scsiLun = value; } }


        [Parameter]
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, int.MaxValue)]
        public int CommandsToSwitchPath { get { return _commandsToSwitchPath; } set { _commandsToSwitchPath = value; _commandsToSwitchPathSpecified = true; } }

        [Parameter]
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, int.MaxValue)]
        public int BlocksToSwitchPath { get { return _blocksToSwitchPath; } set { _blocksToSwitchPath = value; _blocksToSwitchPathSpecified = true; } }

        [Parameter]
        public SwitchParameter NoCommandsSwitch { get { return _noCommandsSwitch; } set { _noCommandsSwitch = value; } }

        [Parameter]
        public SwitchParameter NoBlocksSwitch { get { return _noBlocksSwitch; } set { _noBlocksSwitch = value; } }
        #endregion

        public SetScsiLun()
        {
            _opName = Strings.Core_SetScsiLun_OperationName;

            // These three names are exactly the value-type properties whose setters also set a
            // Specified flag.
            _parameterBackupHelper.SetPropertySkipList(new string[] {
                "CommandsToSwitchPath",
                "BlocksToSwitchPath",
                "MultipathPolicy"
            });
        }

        #region VIObject collaborator implementation

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_scsiLun).ToArray();
            parameterName = "ScsiLun";
            isServerParameterObnOnly = false;
        }

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // A Fixed policy needs a path to stay on. For example, -MultipathPolicy Fixed with no
            // -PreferredPath fails here, and PreferredPath is named as the bad argument.
            if (_multipathPolicySpecified 
                && _multipathPolicy == ScsiLunMultipathPolicy.Fixed 
                && _preferredPath == null)
            {
                throw ExceptionHelper.NewInvalidArgument("Core_SetScsiLun_TryValidateParameterList_PreferredPathNoSpecified", "PreferredPath");
            }

            // This is the reverse case: a preferred path is accepted only with Fixed or with no
            // policy given. -PreferredPath p alone passes, while -PreferredPath p with any other
            // policy fails.
            if (_preferredPath != null 
                && _multipathPolicySpecified 
                && _multipathPolicy != ScsiLunMultipathPolicy.Fixed)
            {
                throw ExceptionHelper.NewInvalidArgument("Core_SetScsiLun_TryValidateParameterList_InvalidMultipathPolicy", "MultipathPolicy");
            }

            // A no-switch flag conflicts only with a nonzero count. -NoCommandsSwitch
            // -CommandsToSwitchPath 0 passes, while -NoCommandsSwitch -CommandsToSwitchPath 50
            // throws.
            if (_noCommandsSwitch && _commandsToSwitchPathSpecified && _commandsToSwitchPath != 0)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Core_SetScsiLun_TryValidateParameterList_CommandsToSwitchCollision");
            }

            // The same rule applies to block counts, with its own error.
            if (_noBlocksSwitch && _blocksToSwitchPathSpecified && _blocksToSwitchPath != 0)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Core_SetScsiLun_TryValidateParameterList_BlocksToSwitchCollision");
            }

            return true;
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // OfType skips any entry that is not a ScsiLunInterop instead of failing on it.
            foreach (var scsiLun in moList.OfType<ScsiLunInterop>())
            {
                var actionMessage = string.Format(Strings.Core_SetScsiLun_DoWork_ActionMessage, _opName, scsiLun.CanonicalName);

                var actionCaption = Strings.Core_SetScsiLun_DoWork_ActionCaption;

                // Under -WhatIf, or when the user declines, this LUN is skipped and nothing is
                // written for it.
                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    // Preferred path
                    string preferredPath = GetPreferredPath(scsiLun);

                    // Each count argument is chosen in order: the no-switch flag gives 0,
                    // otherwise an unspecified count gives null, otherwise the given value is
                    // used. For example, -CommandsToSwitchPath 100 sends 100, and giving neither
                    // option sends null.
                    var resultScsiLun = client.StorageService.SetScsiLun(
                         scsiLun,
                         !_multipathPolicySpecified ? (ScsiLunMultipathPolicy?)null : _multipathPolicy,
                        preferredPath,
                        _noCommandsSwitch ? 0 : (!_commandsToSwitchPathSpecified ? (int?)null : _commandsToSwitchPath),
                         _noBlocksSwitch ? 0 : (!_blocksToSwitchPathSpecified ? (int?)null : _blocksToSwitchPath));

                    WriteObject(resultScsiLun);
                }
            }

            // Each result is already written above, so an empty task list is returned.
            return (new List<TaskInterop>());
        }

        #endregion

        /// <summary>
        /// Returns the path name string that the service call takes. It returns null when no path
        /// was given, or when the path belongs to a different connection than the LUN.
        /// </summary>
        private string GetPreferredPath(ScsiLunInterop scsiLun)
        {
            string preferredPath = null;

            if (_preferredPath != null)
            {
                var stringWrapperScsiLunPath =
                    _preferredPath as StringWrapperScsiLunPath;

                if (stringWrapperScsiLunPath != null)
                {
                    // A wrapped string is passed through as it is, without any server check.
                    preferredPath = ((StringWrapperImpl)stringWrapperScsiLunPath).String;
                }
                else
                {
                    var scsiLunPath =
                        Sdk.Util10.MoHelper.ConvertToVersion<ScsiLunPathInterop>(_preferredPath);
                    // The path's connection id must equal the connection part of the LUN's Uid. On
                    // a mismatch only a non-terminating error is written and null is returned, so
                    // the LUN is still updated without a preferred path.
                    if (scsiLunPath.Client.ConnectionId != Sdk.Types.V1.DistinguishedName.GetConnectionDn(scsiLun.Uid))
                    {
                        _messageHelper.WriteNonTerminatingError(
                            Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                                "Core_SetScsiLun_GetPreferredPath_PathFromDifferentServer",
                                connectionId: scsiLunPath.Client.ConnectionId));
                    }
                    else
                    {
                        preferredPath = _preferredPath.Name;
                    }
                }
            }

            return preferredPath;
        }

    }
}
