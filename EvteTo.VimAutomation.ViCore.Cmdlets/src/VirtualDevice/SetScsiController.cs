/*
 * A PowerShell cmdlet that changes the type, the bus sharing mode, or both, of SCSI controllers
 * passed or piped to it, and returns the tasks it started. Each optional setting has a companion
 * flag set by its setter, because an enum field can't tell an unbound value from its default.
 * Before processing, it registers a warning based on the session's ConfirmPreference and rejects a
 * call that sets neither option. DoWork then builds one action message, asks ShouldProcess for
 * each controller, and passes only the bound settings to the virtual device service, turning
 * per-controller failures into non-terminating errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
    [Cmdlet(VerbsCommon.Set, "ScsiController", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    public class SetScsiController : VirtualDeviceSetter
    {
        private ScsiController[] _scsiController;
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
        public ScsiController[] ScsiController
        {
            get
            {
                return _scsiController;
            }

            set
            {
                _scsiController = value;
            }
        }

        private ScsiBusSharingMode _busSharingMode;
        /// <summary>
        /// Set only by the BusSharingMode setter, that is, when the parameter is bound; it decides
        /// whether the mode is sent or null.
        /// </summary>
        private bool _busSharingModeSpecified;
        [ValidateNotNull]
        [Parameter]
        public ScsiBusSharingMode BusSharingMode
        {
            get
            {
                return _busSharingMode;
            }

            set
            {
                _busSharingMode = value;
                _busSharingModeSpecified = true;
            }
        }

        private ScsiControllerType _type;
        /// <summary>
        /// Plays the same role for Type as _busSharingModeSpecified plays for BusSharingMode.
        /// </summary>
        private bool _typeSpecified;
        [ValidateNotNull]
        [Parameter]
        public ScsiControllerType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
                _typeSpecified = true;
            }
        }

        public SetScsiController()
            :base()
        {
            _parameterBackupHelper.SetPropertySkipList("BusSharingMode", "Type");
        }

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(ScsiController);
            parameterName = nameof(ScsiController);
            isServerParameterObnOnly = false;
        }

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return new[]
                {
                    typeof(Types.V1.Inventory.VirtualMachine)
                };
            }
        }

        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            // Runs ahead of the check below, so the warning is registered even when the call is
            // then rejected.
            WriteConfirmPreferenceWarning();

            // Setting neither option would leave nothing to change, so this fails with a
            // client-side exception instead of starting any tasks.
            if (!_busSharingModeSpecified && !_typeSpecified)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Core_SetScsiController_TryValidateParameterList_OnBeginProcessing_NoParameters",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    null);
            }
        }

        protected override List<ViCore.Interop.V1.Task.TaskInterop> DoWork(
            ViCore.Interop.V1.VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            var startedTasks = new List<ViCore.Interop.V1.Task.TaskInterop>();

            // The generic object list is downcast to controller interop objects so that their Name
            // and the service call can be used.
            var scsiControllers =
                Sdk.Util10.CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VirtualDevice.ScsiControllerInterop>(
                    Sdk.Util10.CommonUtil.NullToDefault(
                        moList));

            // The message is built once, from the resource format and the bound settings, and is
            // reused for every controller's ShouldProcess prompt.
            var doWorkActionStr = String.Format(
                ResourceHelper.ResourceService.GetString("Core_SetScsiController_DoWork_ActionMessage"),
                JoinPassedParameters(", "));

            if (_typeSpecified)
            {
                // A type change appends an extra resource warning to the prompt text; a bus
                // sharing change alone does not.
                doWorkActionStr += ResourceHelper.ResourceService.GetString(
                    "Core_SetScsiController_DoWork_ControllerTypeChangeWarning");
            }

            foreach (var scsiController in scsiControllers)
            {
                if (ShouldProcess(scsiController.Name,
                    doWorkActionStr))
                {
                    try
                    {
                        startedTasks.Add(client.VirtualDeviceService.SetScsiController(
                            scsiController,
                            _typeSpecified ? _type : (ScsiControllerType?)null,
                            _busSharingModeSpecified ? _busSharingMode : (ScsiBusSharingMode?)null,
                            false));
                    }
                    catch (Sdk.Types.V1.ErrorHandling.VimException.VimException viEx)
                    {
                        // Errors are written as non-terminating, so one failing controller doesn't
                        // stop the rest of the loop; its task is simply not added.
                        _messageHelper.WriteNonTerminatingError(viEx);
                    }
                    catch (Exception ex)
                    {
                        MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                    }
                }
            }

            return startedTasks;
        }

        /// <summary>
        /// Lists the bound settings as "Name: value" pairs joined by the separator. With both bound
        /// and ", ", it builds "Type: X, BusSharingMode: Y, " and then drops the last two
        /// characters. With none bound, the builder stays empty and nothing is trimmed.
        /// </summary>
        private string JoinPassedParameters(string separator)
        {
            var builder = new StringBuilder();

            if (_typeSpecified)
            {
                builder.AppendFormat("Type: {0}{1}", Type, separator);
            }
            if (_busSharingModeSpecified)
            {
                builder.AppendFormat("BusSharingMode: {0}{1}", BusSharingMode, separator);
            }

            if (builder.Length > separator.Length)
            {
                builder.Remove(builder.Length - separator.Length, separator.Length);
            }

            return builder.ToString();
        }

        private void WriteConfirmPreferenceWarning()
        {
            // Reads the global ConfirmPreference, not a local scope, and casts it to
            // ConfirmImpact.
            var confirmPreference = (ConfirmImpact)GetVariableValue("global:ConfirmPreference");
            var confirmImpactIsLow =
                confirmPreference == ConfirmImpact.Medium ||
                confirmPreference == ConfirmImpact.High;

            // Looks for the literal text -Confirm:$false in the invocation's position message, so
            // only that exact spelling clears the flag.
            confirmImpactIsLow &= !MyInvocation.PositionMessage.Contains("-Confirm:$false");

            if (confirmImpactIsLow)
            {
                RegisterObsoleteWarning(Resources.Strings.ViCore_SetScsiController_WriteConfirmPreferenceWarning_ObsoleteConfirmImpact, false);
            }
        }
    }
}
