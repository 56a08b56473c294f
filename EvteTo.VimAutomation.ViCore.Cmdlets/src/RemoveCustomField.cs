/*
 * Unregisters a named custom attribute field through the inventory service, starting from a single
 * entity on which it is defined. The cmdlet carries the Obsolete attribute and registers an
 * obsolete warning before base processing begins. The base class receives a one-element
 * managed-object list built from Entity. DoWork asks for confirmation once, using a message built
 * from the two parameter values. If the user confirms, it removes the field, fetches the entity
 * again by Id and writes that fresh copy to the pipeline. No tasks are ever returned.
 */
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Remove-CustomField cmdlet unregisters a name for a custom attribute field from all objects on which it is defined.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "CustomField", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   [System.Obsolete("Please use Remove-CustomAttribute cmdlet.")]
   public class RemoveCustomField : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Extended PowerCLI cmdlet infrastructure

      protected override void BeginProcessingErrorHandled()
      {
         // The obsolete warning is registered before the base BeginProcessingErrorHandled runs, so
         // it is in place ahead of the framework's own begin-processing work.
         RegisterObsoleteWarning(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_RemoveCustomField_Obsolete, false);
         base.BeginProcessingErrorHandled();
      }

      #endregion

      #region cmdlet parameters

      /// <summary>
      /// The object from whose corresponding custom attribute field the name is to be removed.
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNull]
      public InventoryItem Entity
      {
         get { return _entity; }
         set { _entity = value; }
      }
      private InventoryItem _entity;

      /// <summary>
      /// The name of the custom attribute field that is to be unregistered.
      /// </summary>
      [Parameter(Position = 1, Mandatory = true)]
      [ValidateNotNull]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string _name;

      #endregion

      #region cmdlet main logic implementation points

      protected override System.Type[] AffectedObjectTypes
      {
          get { return new[] { typeof(InventoryItem) }; }
      }

       protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                            out bool isServerParameterObnOnly)
      {
          // Entity is a single object, so it is wrapped in a one-element array. DoWork relies on
          // this when it reads moList[0].
          moList = new[] { MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Entity) };
         parameterName = "Entity";
         isServerParameterObnOnly = false;
      }

       protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client,
                                                                 System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The action message is the localized template filled with the parameter summary from
         // GetSpecifiedParameters.
         string actionMessage = string.Format(
                                  ResourceHelper.ResourceService.GetString("Core_RemoveCustomField_DoWork_ActionMessage"),
                                  GetSpecifiedParameters());
         string actionCaption =
            ResourceHelper.ResourceService.GetString("Core_RemoveCustomField_DoWork_ActionCaption");

         // One ShouldProcess call covers the whole operation. If the user declines or runs
         // -WhatIf, nothing is removed or written, and DoWork still returns an empty task list.
         if (ShouldProcess(actionMessage, "", actionCaption))
         {
            // moList[0] is the interop form of Entity produced by GetMoListFromCmdletParameter.
            // The cast assumes it is an InventoryItemInterop.
            client.InventoryService.RemoveCustomField((InventoryItemInterop) moList[0], Name);

            // The entity is retrieved again since the object in the pipeline is out of sync now.
            InventoryItem entity = null;
            // The lookup uses Entity.Id, not the pipeline object's state, and takes the first
            // result from GetInventory, so a single match is expected.
            entity = (InventoryItem)client.InventoryService.GetInventory(
                           new[] { Entity.Id },
                           null, null, true)[0];
            WriteObject(entity);
         }

         // The removal is a direct service call rather than a task, so the base class always
         // receives an empty list from this cmdlet.
         return new System.Collections.Generic.List<TaskInterop>();
      }

      private string GetSpecifiedParameters()
      {
         var param_list = new StringBuilder();
         // Each parameter is appended as "label: value, ". For Name "Owner", the result reads
         // "Entity: <entity text>, Name: Owner, ", where the entity text is whatever its ToString
         // yields.
         param_list.AppendFormat("{0}: {1}, ", "Entity", Entity);
         param_list.AppendFormat("{0}: {1}, ", "Name", Name);
         return param_list.ToString();
      }

      #endregion
   }
}
