/*
 * Changes SCSI LUN paths, setting whether each path is active and optionally marking it preferred.
 * For each path the user confirms, DoWork makes one storage service call and writes the returned
 * path to the pipeline. Active is sent as null when omitted, while Preferred is always sent as
 * true or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    [Cmdlet(VerbsCommon.Set, "ScsiLunPath", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
    public class SetScsiLunPath : BaseCmdlet
    {
        #region ParameterSets parameters

        ScsiLunPath[] _scsiLunPath;
        bool _active;
        /// <summary>
        /// The Active setter sets this, so DoWork can send null when no value was given, which
        /// differs from an explicit false.
        /// </summary>
        bool _activeSpecified;
        bool _preferred;

        #endregion

        #region Cmdlet Parameters

        [Parameter(Position = 0)]
        [ValidateNotNullOrEmpty]
        public bool Active { get { return _active; } set { _active = value; _activeSpecified = true; } }

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true)]
        [ValidateNotNull]
        public ScsiLunPath[] ScsiLunPath { get { return _scsiLunPath; } set { _scsiLunPath = value; } }

        /// <summary>
        /// Unlike Active, this switch has no Specified flag, so omitting it sends false.
        /// </summary>
        [Parameter]        
        public SwitchParameter Preferred { get { return _preferred; } set { _preferred = value; } }
        
        #endregion

        public SetScsiLunPath()
        {
            _opName = Strings.Core_SetScsiLunPath_OperationName;

            // Active is the only parameter here whose setter also sets a Specified flag.
            _parameterBackupHelper.SetPropertySkipList(new string[] {
                "Active"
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
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_scsiLunPath).ToArray();
            parameterName = "ScsiLunPath";
            isServerParameterObnOnly = false;
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // One service instance, taken from the client argument, handles every path in the
            // loop.
            StorageService lunPathService = client.StorageService;
            // OfType skips any entry that is not a ScsiLunPathInterop without an error.
            foreach (var scsiLunPath in moList.OfType<ScsiLunPathInterop>())
            {
                var actionMessage = string.Format(Strings.Core_SetScsiLunPath_DoWork_ActionMessage, _opName, scsiLunPath.Name);

                var actionCaption = Strings.Core_SetScsiLunPath_DoWork_ActionCaption;

                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    var resultscsiLunPath = lunPathService.SetScsiLunPath(scsiLunPath,
                        !_activeSpecified ? (bool?)null : (bool?)_active,
                        _preferred);

                    WriteObject(resultscsiLunPath);
                }
            }

            // Each result is written as it is returned, so no tasks are handed back.
            return (new List<TaskInterop>());
        }

        #endregion
    }
}
