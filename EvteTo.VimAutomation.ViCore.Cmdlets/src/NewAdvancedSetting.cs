/*
 * New-AdvancedSetting cmdlet. It creates a named advanced setting with a given value on clusters,
 * servers, datastore clusters, hosts or virtual machines. The Entity values become the
 * managed-object list. For each entity, DoWork unwraps a PSObject value, validates the entity,
 * asks for confirmation, calls SystemManagementService.NewAdvancedSetting and writes any result.
 * Type is stored as a nullable value so that "not given" can be told apart from the enum's
 * default, and the constructor keeps Type out of the parameter backup.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

using ResourceStrings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.New, "AdvancedSetting", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class NewAdvancedSetting
      : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region CmdLet Parameters

      private string _name;

      [Parameter(Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Typed as object so that any value can be passed; ValidateNotNull rejects only null.
      /// </summary>
      private object _value;

      [Parameter(Position = 1, Mandatory = true)]
      [ValidateNotNull]
      public object Value
      {
         get { return _value; }
         set { _value = value; }
      }

      private Sdk.Types.V1.VIObject[] _entity;

      /// <summary>
      /// VIObject list
      /// </summary>
      [Obsolete("This parameter no longer accepts multiple values.")]
      [Parameter(Position = 2, ValueFromPipeline = true)]
      [ObnArgumentTransformation(
         typeof(Cluster),
         typeof(VIServer),
         typeof(EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreCluster),
         typeof(VMHost),
         typeof(VirtualMachine))]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      public Sdk.Types.V1.VIObject[] Entity
      {
         get { return _entity; }
         set
         {
            // Only a warning is registered: the whole array is still stored, so every value is
            // still processed in DoWork.
            if (value != null && value.Length > 1)
            {
               // The message names the parameter "Entity" and the cmdlet "New-AdvancedSetting".
               this.RegisterObsoleteWarning(string.Format(ResourceStrings.Core_PassingMultipleValues_Obsolete,
                                                          "Entity", "New-AdvancedSetting"), true);
            }
            _entity = value;
         }
      }

      /// <summary>
      /// Null means the user gave no Type; DoWork and TryValidateParameters read this field, not
      /// the property.
      /// </summary>
      private AdvancedSettingType? _type = null;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public AdvancedSettingType Type
      {
         // When unset, the getter returns the enum's default, so reading the Type property cannot
         // show that no Type was given.
         get { return _type ?? default(AdvancedSettingType); }
         set { _type = value; }
      }

      /// <summary>
      /// Passed unchanged to the service call in DoWork.
      /// </summary>
      private bool _force = false;

      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;
      [ObnArgumentTransformation(
      typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer),
      Critical = true)]
      [Parameter]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #region ParameterHandler override

      public NewAdvancedSetting()
         : base()
      {
         // The Type property is left out of the parameter backup helper's property list.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Type" });
      }

      #endregion

      #endregion

      #region implement abstract members

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Returns null, so this cmdlet lists no affected object types.
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(
          out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
          out string parameterName,
          out bool isScalarCmdlet)
      {
         // The Entity values, converted to interop objects, become the list passed to DoWork,
         // under the parameter name "Entity".
         moList = _entity.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>();
         parameterName = "Entity";
         // This is the same third out flag that other cmdlets call isServerParameterObnOnly; it is
         // false here.
         isScalarCmdlet = false;
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<VIObjectCoreInterop> moList)
      {
         string actionCaption = ResourceStrings.Core_NewAdvancedSetting_DoWork_ActionCaption;
         // A value bound to an object parameter can arrive wrapped in a PSObject; unwrapping it
         // gives the service the underlying object, such as an int, instead of the wrapper.
         object value = (_value is PSObject) ? ((PSObject)_value).BaseObject : _value;

         // Each item is cast to VIObjectInterop so that its Name is available for the message.
         foreach (VIObjectInterop item in moList)
         {
            // The message is formatted with the setting name first and the entity's name second.
            string actionMessage = string.Format(ResourceStrings.Core_NewAdvancedSetting_DoWork_ActionMessage, _name, item.Name);
            // This runs outside the try block below, so a validation exception leaves DoWork and
            // no later entities are handled.
            TryValidateParameters(item);

            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               // Stays null if the service throws, so the check after the catch writes nothing in
               // that case.
               AdvancedSetting result = null;
               try
               {
                  // The nullable _type is passed as it is, so the service can tell that no Type
                  // was given.
                  result = client.SystemManagementService.NewAdvancedSetting(
                     _name,
                     value,
                     item, 
                     _type, 
                     _force);
               }
               catch (Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
               {
                  // Any exception will result in non-terminating error
                  _messageHelper.WriteNonTerminatingError(exception);
               }
               if (result != null)
               {
                  // Passing true writes the result enumerated, so a returned collection goes out
                  // one item at a time.
                  WriteObject(result, true);
               }
            }
         }
         // Results are already written, so no tasks are returned.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Checks one entity in order: a cluster with no Type fails first, then any entity type
      /// outside the five allowed ones fails. A VMHost with no Type passes both checks.
      /// </summary>
      private void TryValidateParameters(VIObjectInterop item)
      {
         // Type is mandatory when we have a cluster target - both a datastore cluster and
         // and actual cluster are targets, so get neither type.
         if (!_type.HasValue && item is ClusterInterop)
         {
            // Thrown as a plain client-side exception, not wrapped as a distributed terminating
            // error the way AnnotationCmdletBase does it.
            throw ExceptionHelper.CreateClientSideException(
               "Core_NewAdvancedSetting_TryValidateTypeParameter_TypeNotSpecifiedForCluster",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
               null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
               ResourceHelper.ResourceService, null);
         }

         // If we don't have a valid parameter for param set "System" or "Cluster" - throw 
         // exception
         if (!((item is ClusterInterop)
            || (item is VIServerInterop)
            || (item is EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreClusterInterop)
            || (item is VMHostInterop)
            || (item is VirtualMachineInterop)))
         {
            // The allowed types match those listed on the Entity parameter's transformation
            // attribute.
            throw ExceptionHelper.CreateClientSideException(
               "Core_NewAdvancedSetting_TryValidateTypeParameter_InvalidEntityType",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
               null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
               ResourceHelper.ResourceService, null);
         }
      }
      #endregion
   }
}
