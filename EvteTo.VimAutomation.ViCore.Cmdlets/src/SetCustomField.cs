namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using System.Text;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using System.Management.Automation.Runspaces;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10.Utils;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;


   /// <summary>
   /// <para type="synopsis">
   /// Changes the value of an existing custom attribute.
   /// </para>
   /// <para type="description">
   /// The Set-CustomField cmdlet changes the value of the specified custom attribute.
   /// </para>
   /// </summary>
   [Obsolete("Use Set-CustomAttribute cmdlet.")]
   [Cmdlet(VerbsCommon.Set, "CustomField", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetCustomField : BaseCmdlet
   {
      #region Constructors
      /// <summary>
      /// <para type="description">Initializes a new instance of the SetCustomField cmdlet class.</para>
      /// </summary>
      public SetCustomField()
      {
      }
      #endregion



      #region Parameters
      /// <summary>
      /// <para type="description">
      /// Specifies the inventory item for which to change the custom attribute value.
      /// </para>
      /// </summary>
      [ObnArgumentTransformation(
         typeof(VirtualMachine),
         typeof(Template),
         typeof(VMHost),
         typeof(Cluster),
         typeof(ResourcePool),
         typeof(Datacenter),
         typeof(Folder),
         Critical = true)]
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNull]
      public InventoryItem Entity
      {
         get
         {
            return _entity;
         }
         set
         {
            _entity = value;
         }
      }
      private InventoryItem _entity;
      /// <summary>
      /// <para type="description">
      /// Specifies the name of the custom attribute to change the value for.
      /// </para>
      /// </summary>
      [Parameter(Position = 1, Mandatory = true)]
      [ValidateNotNull]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }
      private string _name;
      /// <summary>
      /// <para type="description">
      /// Specifies the value you want applied on the inventory item.
      /// </para>
      /// </summary>
      [Parameter(Position = 2, Mandatory = false)]
      [ValidateNotNull]
      public string Value
      {
         get
         {
            return _value;
         }
         set
         {
            _value = value;
         }
      }
      private string _value;
      #endregion



      #region Overrides
      /// <summary>
      /// <para type="description">
      /// Info message that provides affected object types.
      /// </para>
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[] { typeof(InventoryItem) };
         }
      }

      /// <summary>
      /// <para type="description">
      /// Returns list of MoInterop objects from input cmdlet parameter.
      /// </para>
      /// </summary>
      /// <param name="moList">List of managed objects returned from input cmdlet parameter.</param>
      /// <param name="parameterName">Parameter name to which cmdlet input was set.</param>
      /// <param name="isServerParameterObnOnly"></param>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Only one entity is accepted per record; each pipeline input arrives as a separate call,
         // so the list always has exactly one element.
         moList = new Sdk.Interop.V1.VIObjectCoreInterop[] { MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(Entity) };
         parameterName = "Entity";
         // Unlike Set-Cluster, the Server parameter is not limited to name resolution for this
         // cmdlet.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// <para type="description">
      /// Performs updated operation by calling client.DoWork(m).
      /// </para>
      /// </summary>
      /// <param name="client">Will be used to make a call to server.</param>
      /// <param name="moList">Input cmdlet parameter converted to list of managed objects.</param>
      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         var parameters = GetSpecifiedParameters();
         var caption = ResourceHelper.ResourceService.GetString("Core_SetCustomField_DoWork_ActionCaption");
         var message = string.Format(ResourceHelper.ResourceService.GetString("Core_SetCustomField_DoWork_ActionMessage"), parameters);
         // An empty string is passed as the verbose description, so only the warning and caption
         // carry the parameter summary.
         if (ShouldProcess(message, string.Empty, caption))
         {
            // A null Value is passed through as it stands when the optional parameter is omitted;
            // ValidateNotNull applies only when the parameter is bound.
            client.InventoryService.SetCustomField((InventoryItemInterop)moList[0], Name, Value);
            // The entity is read back from the server after the change so the output shows the new
            // attribute value rather than the stale pipeline object.
            var entityFromServer = (InventoryItem)client.InventoryService.GetInventory(new[] { Entity.Id }, null, null, true)[0];
            WriteObject(entityFromServer);
         }
         // The change is made synchronously, so no tasks are returned for the base class to track.
         return new List<TaskInterop>();
      }

      private string GetSpecifiedParameters()
      {
         var result = new StringBuilder();
         // Entity is formatted through its own string form, so the prompt text depends on that
         // type's ToString.
         result.AppendFormat("{0}: {1}, ", "Entity", Entity);
         result.AppendFormat("{0}: {1}, ", "Name", Name);
         result.AppendFormat("{0}: {1}, ", "Value", Value);
         return result.ToString();
      }

      protected override void BeginProcessingErrorHandled()
      {
         // The deprecation warning is registered once at the start rather than per pipeline
         // record; the base processing runs after it is registered.
         RegisterObsoleteWarning(Strings.Core_SetCustomField_Obsolete, false);
         base.BeginProcessingErrorHandled();
      }
      #endregion
   }
}
