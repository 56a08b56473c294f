using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Sets an advanced setting to a new value.</para>
    /// <para type="description">The Set-AdvancedSetting cmdlet changes an advanced setting to a new value.</para>
    /// </summary>
    /// <example>
    /// <code>PS C:\> Get-VMHost | Get-AdvancedSetting -Name DataMover.HardwareSourceAndDest.Enable | Set-AdvancedSetting -Value 1</code>
    /// <para>In this example, the DataMover.HardwareSourceAndDest.Enable setting is set to the value of 1.</para>
    /// </example>

    [Cmdlet(VerbsCommon.Set, "AdvancedSetting", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    public class SetAdvancedSetting : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Parameter

        /// <summary>
        /// The value is stored as object because settings can hold different types. It is unwrapped
        /// from PSObject before it is sent.
        /// </summary>
        private AdvancedSetting[] _advancedSetting;

        private object _value;

        /// <summary>
        /// <para type="description">An AdvancedSetting object that represents the setting you want to modify.</para>
        /// </summary>
        /// <example>
        /// <code>PS C:\> Get-VMHost | Get-AdvancedSetting -Name DataMover.HardwareSourceAndDest.Enable | Set-AdvancedSetting -Value 1 -Confirm:$false</code>
        /// <para>In this example, the DataMover.HardwareSourceAndDest.Enable setting is set to the value of 1. The -Confirm:$false parameter specifies that you are not prompted for a confirmation.</para>
        /// </example>
        [Parameter(ValueFromPipeline = true, Position = 1, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public AdvancedSetting[] AdvancedSetting
        {
            get
            {
                return this._advancedSetting;
            }
            set
            {
                this._advancedSetting = value;
            }
        }

        /// <summary>
        /// <para type="description">The new value of the setting.</para>
        /// </summary>
        /// <example>
        /// <code>PS C:\> Get-VMHost | Get-AdvancedSetting -Name DataMover.HardwareSourceAndDest.Enable | Set-AdvancedSetting -Value 1 -Confirm:$false</code>
        /// <para>In this example, the DataMover.HardwareSourceAndDest.Enable setting is set to the value of 1. The -Confirm:$false parameter specifies that you are not prompted for a confirmation.</para>
        /// </example>
        [Parameter(Position = 0, Mandatory = true)]
        [ValidateNotNull]
        public object Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        #endregion

        protected override System.Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isScalarCmdlet)
        {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_advancedSetting);
            parameterName = "AdvancedSetting";
            isScalarCmdlet = false;
        }

        protected override System.Collections.Generic.List<TaskInterop> DoWork(
            VIAutomation client,
            System.Collections.Generic.List<VIObjectCoreInterop> moList
        )
        {
            string actionCaption = Strings.Core_SetAdvancedSetting_DoWork_ActionCaption;

            // Pipeline and script values arrive wrapped in PSObject. The underlying object is sent
            // so that the server gets, for example, the integer 1 and not the wrapper.
            var value = _value is PSObject
                    ? ((PSObject) _value).BaseObject
                    : _value;

            foreach (AdvancedSettingInterop advSetting in moList)
            {
                string actionMessage = string.Format(
                    Strings.Core_SetAdvancedSetting_DoWork_ActionMessage,
                    advSetting.Name);

                // A setting the user declines is skipped without error. The remaining settings are
                // still processed.
                if (!ShouldProcess(actionMessage, actionMessage, actionCaption)) continue;

                AdvancedSetting updatedSetting = null;
                try
                {
                    updatedSetting = client.SystemManagementService.SetAdvancedSetting(advSetting, value);
                }
                catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
                {
                    _messageHelper.WriteNonTerminatingError(vimException);
                }

                // updatedSetting stays null after a failure, so only settings that were really
                // changed are written out.
                if (updatedSetting != null)
                {
                    // Passing true enumerates the result, so if the service returns a collection,
                    // each item goes to the pipeline on its own.
                    WriteObject(updatedSetting, true);
                }
            }

            return new System.Collections.Generic.List<TaskInterop>();
        }
    }
}
