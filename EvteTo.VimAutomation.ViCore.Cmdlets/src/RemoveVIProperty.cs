using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using System.Collections.Generic;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Removes extension properties from PowerCLI objects.</para>
    /// <para type="description">The Remove-VIProperty cmdlet removes extension properties from PowerCLI object types.</para>
    /// <para type="description">Specify the names of the extension properties and the object types from which to remove them.</para>
    /// <para type="description">There is also a "VIProperty" parameter set, which accepts multiple pipeline inputs of extension properties.</para>
    /// </summary>
    /// <example>
    /// <code>PS C:\> Remove-VIProperty -Name CfgStatsLevel –ObjectType VcStats</code>
    /// <para>In this example we are removing the CfgStatsLevel extension property from VcStats VI Object type.</para>
    /// </example>
    [Cmdlet(VerbsCommon.Remove, "VIProperty", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true, DefaultParameterSetName = PARAM_SET_VIPROPERTY)]
    public class RemoveVIProperty : ErrorCallbackCmdletBase
    {
        #region Runtime Parameters

        /// <summary>
        /// These helpers are created in the constructor because this class does not come from
        /// BaseCmdlet, which would otherwise supply _messageHelper.
        /// </summary>
        private readonly ParameterBackupHelper _parameterBackupHelper;
        
        private readonly MessageHelper _messageHelper;

        private const string PARAM_SET_VIPROPERTY = "VIProperty";
        private const string PARAM_SET_DEFAULT = "Default";

        /// <summary>
        /// <para type="description">Specifies the name of the property extension to be removed.</para>
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ParameterSetName = PARAM_SET_DEFAULT)]
        [ValidateNotNullOrEmpty]
        public string[] Name { get; set; }

        /// <summary>
        /// <para type="description">Specifies the object type from which to remove the extension property.</para>
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ParameterSetName = PARAM_SET_DEFAULT)]
        [ValidateNotNullOrEmpty]
        public string[] ObjectType { get; set; }

        /// <summary>
        /// <para type="description">Specifies the extension properties to be removed.</para>
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, Mandatory = true, ParameterSetName = PARAM_SET_VIPROPERTY)]
        [ValidateNotNullOrEmpty]
        public VIProperty[] VIProperty { get; set; }

        #endregion

        public RemoveVIProperty()
        {
            _parameterBackupHelper = new ParameterBackupHelper(this);
            _messageHelper = new MessageHelper(this, _parameterBackupHelper);
        }

        protected override void ProcessRecordErrorHandled()
        {
            string actionCaption = Strings.Core_RemoveVIObjectExtensionProperty_ProcessRecordErrorHandled_ActionCaption;
            string actionMessage;

            if (VIProperty != null)
            {
                // Pipeline properties are grouped by their retrieving type. Each type then gets a
                // single confirmation and a single removal call for all its property names.
                var retrievingTypesProperties = new Dictionary<string, List<string>>();
                foreach (VIProperty viProperty in VIProperty)
                {
                    // The key is added the first time its type is seen. After that, names are
                    // appended, so duplicate names for one type are passed through unchanged.
                    if (!retrievingTypesProperties.ContainsKey(viProperty.RetrievingType))
                    {
                        retrievingTypesProperties[viProperty.RetrievingType] = new List<string>();
                    }
                    retrievingTypesProperties[viProperty.RetrievingType].Add(viProperty.Name);
                }

                foreach (KeyValuePair<string, List<string>> item in retrievingTypesProperties)
                {
                    actionMessage = string.Format(Strings.Core_RemoveVIObjectExtensionProperty_ProcessRecordErrorHandled_ActionMessage, string.Join(", ", item.Value.ToArray()), item.Key);
                    if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                    {
                        // The type list is built from one type name, so the removal affects only
                        // the type these properties were retrieved for.
                        CustomizationMetadataRepository.RemoveExtensionProperty(CustomizationMetadataRepository.GetExtendedTypeList(new[] { item.Key }), item.Value.ToArray());
                    }
                }
            }
            else
            {
                // In the Default set every name is removed from every listed type in one call. For
                // example, Name A,B with ObjectType X,Y removes both names from both types.
                actionMessage = string.Format(Strings.Core_RemoveVIObjectExtensionProperty_ProcessRecordErrorHandled_ActionMessage, string.Join(", ", Name), string.Join(", ", ObjectType));
                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    CustomizationMetadataRepository.RemoveExtensionProperty(CustomizationMetadataRepository.GetExtendedTypeList(ObjectType), Name);
                }
            }
        }

        protected override void WriteNonTerminatingEventToUi(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
        {
            // Non-terminating errors from the error-handling base class are sent through the local
            // message helper so that they reach the user.
            _messageHelper.WriteNonTerminatingEventToUi(ex);
        }

        protected override bool DisplayObsoleteWarnings
        {
            get { return ViCore.Util10.SettingsManager.DisplayObsoleteWarnings; }
        }
    }
}
