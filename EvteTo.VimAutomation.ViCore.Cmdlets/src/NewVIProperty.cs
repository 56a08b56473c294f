using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text.RegularExpressions;

using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Creates a new property on specified extendable objects.
   /// PowerCLI allows extending existing objects by means of new properties defined
   /// using script blocks as value resolvers. This extensions can be used like any
   /// other objects properties and can be displayed in various ways.
   /// </summary>
   [Cmdlet(
      VerbsCommon.New,
      Utils.NOUN_VIPROPERTY,
      ConfirmImpact = ConfirmImpact.Low,
      SupportsShouldProcess = true)]
   public class NewVIProperty : ErrorCallbackCmdletBase
   {
      #region Constants
      /// <summary>
      /// Property names must start with a letter or underscore and contain only letters, digits and
      /// underscores; "1abc" and "my-prop" are rejected.
      /// </summary>
      private const string PROPERTY_NAME_REGEX = "^[_a-zA-Z][_a-zA-Z0-9]*$";
      /// <summary>
      /// Script blocks get the object as $args[0]; a use of $_ only causes a warning, it does not
      /// stop registration.
      /// </summary>
      private const string PIPELINE_VARIABLE_NAME = "$_";
      private const string ARGS_VARIABLE_NAME = "$args[0]";
      private const string VALUE_FROM_SCRIPT_BLOCK_PSET = "ValueFromScriptBlock";
      private const string VALUE_FROM_EXTENSION_PROPERTY_PSET = "ValueFromExtensionProperty";
      #endregion

      #region Private fields
      private string[] _objectType;
      private string _name;
      private ScriptBlock _value;
      private SwitchParameter _force;
      private string _valueFromExtensionProperty;
      private string[] _hintPath;
      private readonly MessageHelper _messageHelper;
      private readonly ParameterBackupHelper _parameterBackupHelper;
      #endregion

      #region Parameters

      /// <summary>
      /// Name of the new extension property.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Types of the objects on which the new extension property will be available.
      /// </summary>
      [Parameter(Mandatory = true, Position = 1)]
      [ValidateNotNullOrEmpty]
      public string[] ObjectType
      {
         get { return _objectType; }
         set { _objectType = value; }
      }

      /// <summary>
      /// Value is computed by this script block.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 2, Mandatory = true, ParameterSetName = VALUE_FROM_SCRIPT_BLOCK_PSET)]
      public ScriptBlock Value
      {
         get { return _value; }
         set { _value = value; }
      }

      /// <summary>
      /// Specifies whether to override an existing extension property.
      /// </summary>
      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      /// <summary>
      /// Value is taken from an existing property of the specified object type
      /// possibly traversed via aggregating functions Min, Max and Avg (for
      /// collection-typed properties only).
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Mandatory = true, Position = 2, ParameterSetName = VALUE_FROM_EXTENSION_PROPERTY_PSET)]
      public string ValueFromExtensionProperty
      {
         get { return _valueFromExtensionProperty; }
         set { _valueFromExtensionProperty = value; }
      }

      /// <summary>
      /// Specifies a hint path to extension property which values are an 
      /// intermediate result for the expression that defines a property's value.
      /// This parameter is useful when the property value is calculated based on
      /// other properties.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = VALUE_FROM_SCRIPT_BLOCK_PSET)]
      public string[] BasedOnExtensionProperty
      {
         get { return _hintPath; }
         set { _hintPath = value; }
      }

      #endregion

      #region Constructors

      public NewVIProperty()
      {
         _parameterBackupHelper = new ParameterBackupHelper(this);
         _messageHelper = new MessageHelper(this, _parameterBackupHelper);
      }

      #endregion


      #region Cmdlet methods

      protected override void ProcessRecordErrorHandled()
      {
         // The name is checked before any type lookup, so an invalid name fails without
         // registering anything on any type.
         TryValidatePropertyName();

         List<Type> typeList = CustomizationMetadataRepository.GetTypeListValidForExtending(_objectType);

         string affectedObjectTypes = 
            String.Join(", ", typeList.ConvertAll<string>(input => input.Name).ToArray());
         string actionMessage = String.Format(
            Cmdlets.Resources.Strings.Core_NewVIObjectExtensionProperty_ProcessRecordErrorHandled_ActionMessage, 
            _name, 
            affectedObjectTypes);
         string actionCaption = Cmdlets.Resources.Strings.Core_NewVIObjectExtensionProperty_ProcessRecordErrorHandled_ActionCaption;
         
         if (ShouldProcess(actionMessage, actionMessage, actionCaption)) {
            // The check for VMHostNetworkInfo should be done before the check for the common cases
            // because the valueFromExtensionProperty has a different structure then the rest.
            CheckCustomCaseForVMHostNetworkInfoType(typeList);

            VIProperty[] newVIProperties = null;
            if (ParameterSetName == NewVIProperty.VALUE_FROM_SCRIPT_BLOCK_PSET) {
               TryValidateCorrectScriptBlock();
               // Hint paths are optional for script blocks; only when they are given must every
               // type expose ExtensionData.
               if (_hintPath != null && _hintPath.Length > 0) {
                  typeList = TryValidateExtensionDataExists(typeList);
               }
               newVIProperties = CustomizationMetadataRepository.RegisterExtensionProperty(
                  typeList, 
                  _name, 
                  _value, 
                  _hintPath, 
                  _force.IsPresent);
            } else {
               // Types without ExtensionData are reported as non-terminating errors and removed,
               // so the list can end up empty.
               typeList = TryValidateExtensionDataExists(typeList);
               string projection = _valueFromExtensionProperty;
               // Only the local copy has its aggregating function removed and is passed as the
               // hint path; the full original string, with Min, Max or Avg, is still registered as
               // the value.
               CustomizationMetadataRepository.ExtractAggregatingFunction(ref projection);
               // If every type was filtered out nothing is registered and nothing is written.
               if (typeList.Count > 0) {
                  newVIProperties = CustomizationMetadataRepository.RegisterExtensionProperty(
                     typeList, 
                     _name, 
                     _valueFromExtensionProperty, 
                     new[] {projection}, 
                     _force.IsPresent);
               }
            }
            if(newVIProperties != null) {
               // Each registered property is written to the pipeline as a separate object.
               WriteObject(newVIProperties, true);
            }
         }
      }

      protected override bool DisplayObsoleteWarnings
      {
         get { return SettingsManager.DisplayObsoleteWarnings; }
      }

      #endregion

      #region Message helper methods
      
      protected override void WriteNonTerminatingEventToUi(VimException ex)
      {
         _messageHelper.WriteNonTerminatingEventToUi(ex);
      }

      #endregion

      #region Private methods

      private void TryValidatePropertyName()
      {
         if(!Regex.IsMatch(_name, PROPERTY_NAME_REGEX)) {
            throw  ExceptionHelper.CreateClientSideException(
               "Core_VIObjectExtensionProperty_TryValidatePropertyName_InvalidPropertyName",
               ErrorCategory.InvalidArgument,
               _name,
               null,
               typeof (VimException), 
               ResourceHelper.ResourceService, 
               null, 
               _name);
         }
      }

      private void TryValidateCorrectScriptBlock()
      {
         // This is a plain text search, so "$_" inside a string literal or a comment also triggers
         // the warning.
         if (_value.ToString().Contains(PIPELINE_VARIABLE_NAME)) {
            VimException error = ExceptionHelper.CreateClientSideException(
               "Core_NewVIObjectExtensionProperty_TryValidateCorrectScriptBlock_IncorrectVariableUsed",
               ErrorCategory.InvalidArgument,
               _valueFromExtensionProperty,
               null,
               typeof (VimException),
               ResourceHelper.ResourceService,
               null,
               NewVIProperty.PIPELINE_VARIABLE_NAME, NewVIProperty.ARGS_VARIABLE_NAME);
            // Downgraded to a warning so processing goes on after the error service reports it.
            error.Severity = VimExceptionSeverity.Warning;
            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
         }
      }

      /// <summary>
      /// Handles the special case of VMHostNetworkInfo extension properties.
      /// Registers and displays an ObsoleteValue warning if the request has to do with a VMHostNetworkInfo extension property.
      /// Modifies the valueFromExtensionProperty to remove the VMHostNetworkInfo specific part as they are backward incompatible.
      /// </summary>
      /// <param name="typeList">List of types on which the new extension property will be available</param>
      private void CheckCustomCaseForVMHostNetworkInfoType(List<Type> typeList)
      {
         // Applies only when VMHostNetworkInfo is one of the target types; otherwise the
         // parameters are left as they are.
         if (!typeList.Contains(typeof(VMHostNetworkInfo)))
         {
            return;
         }

         switch (ParameterSetName)
         {
            case VALUE_FROM_EXTENSION_PROPERTY_PSET:
               // The prefix check ignores case. A value without "networkinfo." triggers the
               // obsolete warning and is kept unchanged; a value with it has the prefix removed,
               // so "NetworkInfo.HostName" becomes "HostName".
               if (!_valueFromExtensionProperty.ToLower().StartsWith("networkinfo."))
               {
                  WriteWarningForVMHostNetworkInfoType(VALUE_FROM_EXTENSION_PROPERTY_PSET);
               }
               else
               {
                  _valueFromExtensionProperty = _valueFromExtensionProperty.Remove(0, "networkinfo.".Length);
               }
               break;
            case VALUE_FROM_SCRIPT_BLOCK_PSET:
               if (_hintPath != null)
               {
                  // One hint path without the prefix is enough to warn, but every path that has
                  // the prefix is still stripped.
                  bool shouldWarn = Array.Find(_hintPath, obj => !obj.ToLower().StartsWith("networkinfo.")) != null;
                  if (shouldWarn)
                  {
                     WriteWarningForVMHostNetworkInfoType("BasedOnExtensionProperty");
                  }
                  List<String> valueList = new List<String>();
                  foreach (string val in _hintPath) {
                     if (val.ToLower().StartsWith("networkinfo.")) {
                        valueList.Add(val.Remove(0, "networkinfo.".Length));
                     } else {
                        valueList.Add(val);
                     }
                  }
                  _hintPath = valueList.ToArray();
               }
               break;
         }
      }

      private void WriteWarningForVMHostNetworkInfoType(string parameter)
      {
         RegisterObsoleteWarning(
            String.Format(
               EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_NewVIProperty_WriteWarningForVMHostNetworkInfoType_ObsoleteValue,
               parameter),
            false);
      }

      /// <summary>
      /// Throws error if a type in the list does not implement ExtensionData or does not derive from it, 
      /// if the ExtensionData type is specified in the type list then no error is thrown.
      /// </summary>
      /// <param name="typeList">A list of types</param>
      /// <returns>A list of types which all implement or inherit ExtensionData</returns>
      private static List<Type> TryValidateExtensionDataExists(IEnumerable<Type> typeList)
      {
         List<Type> tmpList = new List<Type>();
         foreach (Type type in typeList) {
            // The interface is looked up by its simple name, and the ExtensionData type itself is
            // accepted directly.
            if (type != typeof (ExtensionData) && type.GetInterface(typeof (ExtensionData).Name) == null) {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  ExceptionHelper.CreateClientSideException(
                     "Core_NewVIObjectExtensionProperty_TryValidateExtensionDataExists_ExtensionDataMissing",
                     ErrorCategory.InvalidArgument,
                     type,
                     null,
                     typeof (VimException),
                     ResourceHelper.ResourceService,
                     null,
                     type.Name));
            } else {
               tmpList.Add(type);
            }
         }
         return tmpList;
      }

      #endregion
   }
}
