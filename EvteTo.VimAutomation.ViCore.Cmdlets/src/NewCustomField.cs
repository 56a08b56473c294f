/*
 * Defines the obsolete New-CustomField cmdlet, which creates a custom field on an inventory item
 * and then writes that item as freshly read back from the inventory service.
 * GetMoListFromCmdletParameter turns Entity into the single managed object that DoWork receives as
 * moList[0]. BeginProcessingErrorHandled registers the deprecation warning before the base
 * processing runs.
 */
using System ;
using System.Collections.Generic ;
using System.Management.Automation ;
using System.Text ;
using EvteTo.VimAutomation.Sdk.Interop.V1 ;
using EvteTo.VimAutomation.Sdk.Util10 ;
using EvteTo.VimAutomation.ViCore.Interop.V1 ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task ;
using EvteTo.VimAutomation.ViCore.Types.V1 ;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory ;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    [Obsolete("Please use New-CustomAttribute cmdlet.")]
    [Cmdlet(VerbsCommon.New, "CustomField", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    public class NewCustomField : BaseCmdlet
    {
        #region Parameters

        /// <summary>
        /// Object for which to change the custom field
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
        [ValidateNotNull]
        public InventoryItem Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        /// <summary>
        /// Name of the field to change
        /// </summary>
        [Parameter(Position = 1, Mandatory = true)]
        [ValidateNotNull]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Value to assign to the field
        /// </summary>
        [Parameter(Position = 2, Mandatory = false)]
        [ValidateNotNull]
        public string Value
        {
            // Optional: when omitted, the field stays null, and null is what DoWork passes to
            // CreateCustomField as the value.
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Designates that the custom field is global, not object-specific.
        /// </summary>
        [Parameter]
        public SwitchParameter Global
        {
            get { return _global; }
            set { _global = value; }
        }

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                // Lists InventoryItem as the affected type for the base class's permission check.
                return new Type[] { typeof(InventoryItem) };
            }
        }

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // The entity is the single entry in moList; DoWork casts it to InventoryItemInterop
            // for the create call.
            moList = new Sdk.Interop.V1.VIObjectCoreInterop[]{MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(Entity)};
            parameterName = "Entity";
            isServerParameterObnOnly = false;
        }

        #endregion

        #region Internal data

        InventoryItem _entity;
        bool _global;
        string _name;
        string _value;

        #endregion

        #region Implementation

        protected override List<TaskInterop> DoWork(VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
        {
            // The confirmation text embeds every parameter value through GetSpecifiedParameters;
            // the second argument, the warning text, is empty.
            if (ShouldProcess(string.Format(ResourceHelper.ResourceService.GetString("Core_NewCustomField_DoWork_ActionMessage"), GetSpecifiedParameters()), "",
                 ResourceHelper.ResourceService.GetString("Core_NewCustomField_DoWork_ActionCaption")))
            {
                client.InventoryService.CreateCustomField((InventoryItemInterop)moList[0], Name, Value, Global);
                // Re-reads the entity by its Id after creation so the written object includes the
                // new field, taking the first element of the result.
                var newCf = (InventoryItem)client.InventoryService.GetInventory(new string[] { Entity.Id }, null, null, true)[0];

                WriteObject(newCf);
            }

            // Returns an empty list whether or not the action was confirmed.
            return new List<TaskInterop>();
        }

        private string GetSpecifiedParameters()
        {
            // Builds text such as "Entity: <entity text>, Name: Owner, Value: , Global: False, "
            // when Value was omitted, because a null argument formats as empty; every pair ends
            // with a comma and a space, including the last.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: {1}, ", "Entity", Entity);
            sb.AppendFormat("{0}: {1}, ", "Name", Name);
            sb.AppendFormat("{0}: {1}, ", "Value", Value);
            sb.AppendFormat("{0}: {1}, ", "Global", Global);

            return sb.ToString();
        }

        protected override void BeginProcessingErrorHandled()
        {
            // The warning is registered before base.BeginProcessingErrorHandled continues the
            // normal start-up.
            RegisterObsoleteWarning(Cmdlets.Resources.Strings.Core_NewCustomField_Obsolete, false);
            base.BeginProcessingErrorHandled();
        }

        #endregion
    }
}
