/*
 * Resolves the requested object type names to extendable types once before any record, then on
 * each record looks up the extension properties of those types, filtered by -Name and
 * -DeclaredOnly, writes them out and keeps a copy. At end processing it walks the resolved types
 * and writes a non-terminating object-not-found error for each type that no written property
 * refers to, unless a wildcard type name matched that type. The cache spans all records, so a type
 * counts as found if any record produced a property for it.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Get-VIProperty cmdlet is used to retrieve the properties of the PowerCLI types managed by the PowerCLI extension mechanism.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VIProperty", ConfirmImpact = ConfirmImpact.None)]
   public class GetVIProperty : ErrorCallbackCmdletBase
   {
      #region Members

      /// <summary>
      /// Filled once in BeginProcessing; while it is null, ProcessRecord writes nothing and no
      /// not-found errors are reported.
      /// </summary>
      private List<Type> _objectTypeList;                      // -ObjectType
      private readonly MessageHelper _messageHelper;
      private readonly ParameterBackupHelper _parameterBackupHelper;

      #endregion

      #region Parameters

      /// <summary>
      /// -Name parameter.
      /// </summary>
      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string[] _name;

      /// <summary>
      /// -ObjectType parameter
      /// </summary>
      [Parameter(Position = 1)]
      [ValidateNotNullOrEmpty]
      public string[] ObjectType 
      { 
          get { return _objectType;}
          set { _objectType = value;}
      }
      private string[] _objectType;

      /// <summary>
      /// -DeclaredOnly parameter
      /// </summary>
      [Parameter]
      public SwitchParameter DeclaredOnly
      {
          get { return _declaredOnly; }
          set { _declaredOnly = value; }
      }
      private bool _declaredOnly;

      #endregion

      /// <summary>
      /// The parameter backup helper is created first because the message helper is constructed
      /// with it.
      /// </summary>
      public GetVIProperty()
      {
         _parameterBackupHelper = new ParameterBackupHelper(this);
         _messageHelper = new MessageHelper(this, _parameterBackupHelper);
      }

      /// <summary>
      /// Holds every property written across all ProcessRecord calls; only ReportErrorIfNotFound
      /// reads it, after the last record.
      /// </summary>
      private List<VIProperty> _outputCache = new List<VIProperty>();

      /// <summary>
      /// Resolves the types whose properties are retrieved.
      /// </summary>  
      protected override void BeginProcessingErrorHandled()
      {
          // Runs once before any record, so every ProcessRecord call uses the same type list.
          _objectTypeList = CustomizationMetadataRepository.GetTypeListValidForExtending(_objectType);
      }

      protected override void ProcessRecordErrorHandled()
      {
         if (_objectTypeList != null)
         {
            List<VIProperty> properties = CustomizationMetadataRepository.GetExtensionProperty(_objectTypeList, _name, _declaredOnly);
            if (properties != null)
            {
               // true enumerates the list, so each property goes out as its own object.
               WriteObject(properties, true);
               _outputCache.AddRange(properties);
            }
         }     
      }

      /// <summary>
      /// Reports nothing when -ObjectType was not given or no types were resolved.
      /// </summary>
      private void ReportErrorIfNotFound()
      {
          if (_objectType != null && _objectTypeList != null)
              foreach (Type type in _objectTypeList)
              {
                  bool fromPattern = false;
                  foreach (string typeName in _objectType)
                  {
                      // Only names with wildcard characters are tried here, matched
                      // case-insensitively against the short or full type name; a type reached
                      // this way is exempt from the error, so "VM*" yields no error for an empty
                      // type, while an exact name does.
                      if (typeName != null && WildcardPattern.ContainsWildcardCharacters(typeName))
                      {
                          WildcardPattern pattern = new WildcardPattern(typeName, WildcardOptions.IgnoreCase);
                          if (pattern.IsMatch(type.Name) || (type.FullName != null && pattern.IsMatch(type.FullName)))
                          {
                              fromPattern = true;
                              break;
                          }
                      }
                  }
                  if (fromPattern)
                      continue;

                  bool found = false;
                  foreach (var p in _outputCache)
                  {
                      // With -DeclaredOnly a property counts only for the type that declares it,
                      // otherwise for the type it was retrieved for; only the short type name is
                      // compared, ignoring case.
                      string declType = _declaredOnly ? p.DeclaringType : p.RetrievingType;
                      if (type.Name.Equals(declType, StringComparison.OrdinalIgnoreCase))
                      {
                          found = true;
                          break;
                      }
                  }
                  // One error per unmatched type; its arguments name the compared property
                  // (DeclaringType or RetrievingType) and the type's short name.
                  if (!found)
                      _messageHelper.WriteNonTerminatingError(
                          ExceptionHelper.CreateClientSideException(
                            "Core_GetVIProperty_ReportErrorIfNotFound",
                            ErrorCategory.ObjectNotFound,
                            null,
                            null,
                            typeof(VimException),
                            ResourceHelper.ResourceService,
                            null,
                            new object[] { _declaredOnly ? "DeclaringType" : "RetrievingType", type.Name }));
              }
      }

      protected override void WriteNonTerminatingEventToUi(VimException ex)
      {
        _messageHelper.WriteNonTerminatingEventToUi(ex);
      }      
      
      protected override void EndProcessingErrorHandled()
      {
         // Runs before the base end processing, after every record has added to the cache.
         ReportErrorIfNotFound();
         base.EndProcessingErrorHandled();
      }

      protected override bool DisplayObsoleteWarnings { get { return SettingsManager.DisplayObsoleteWarnings; }}
   }
}
