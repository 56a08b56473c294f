/*
 * Applies a new name and description, or a storage lease, to each vApp template passed in,
 * choosing the operation from the active parameter set. The base cmdlet gets the template list
 * through GetMoListFromCmdletParameter, then passes the converted objects and a client to DoWork.
 * DoWork asks ShouldProcess for each template, calls the template service and writes each returned
 * object straight to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.ParameterValidation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// Updates the properties of a vApp template
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "CIVAppTemplate", SupportsShouldProcess = true, DefaultParameterSetName = DEFAULT_PARAMETERSET_NAME, ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(typeof(CIVAppTemplate))]
   public class SetCIVAppTemplate : CIBaseCmdlet
   {
      #region Constants

      /// <summary>
      /// The cmdlet attribute names this as DefaultParameterSetName, so a call that gives neither
      /// Name, Description nor StorageLease binds to this set.
      /// </summary>
      private const string DEFAULT_PARAMETERSET_NAME = "Default";
      private const string STORAGE_LEASE_PARAMETERSET_NAME = "StorageLease";

      #endregion

      #region Parameters

      /// <summary>
      /// PowerShell binding does not require this parameter, but the ViParameter attribute marks it
      /// Mandatory.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(CIVAppTemplate))]
      public CIVAppTemplate[] VAppTemplate
      {
         get; set;
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server
      {
         get; set;
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETERSET_NAME)]
      public string Name
      {
         get; set;
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETERSET_NAME)]
      public string Description
      {
         get; set;
      }

      TimeSpan? _storageLease;
      [Parameter(ParameterSetName = STORAGE_LEASE_PARAMETERSET_NAME)]
      [ValidatePositive(allowZero: true)]
      public TimeSpan? StorageLease
      {
         get
         {
            return _storageLease;
         }
         set
         {
            _storageLease = value;
            // Recording that the setter ran lets UpdateVAppTemplateStorageLease tell an explicit
            // null lease from an omitted one, since _storageLease is null in both cases.
            _isStorageLeaseSpecified = true;
         }
      }
      bool _isStorageLeaseSpecified;

      #endregion

      #region Overriden methods

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                     out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VAppTemplate);
         parameterName = "VAppTemplate";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var actionDescription = Strings.Core_SetVAppTemplate_Action;
         foreach (CIVAppTemplate vAppTemplate in moList)
         {
            // A template the user declines under -WhatIf or -Confirm is skipped, and the loop
            // moves on to the next one.
            if (!ShouldProcess(vAppTemplate.Name, actionDescription))
            {
               continue;
            }
            // Name and Description are not validated, so either may be null when not given;
            // ModifyVAppTemplate receives them as they are.
            if (ParameterSetName == DEFAULT_PARAMETERSET_NAME)
            {
               WriteObject(client.VAppTemplateService.ModifyVAppTemplate(vAppTemplate, Name, Description));
            }
            else if (ParameterSetName == STORAGE_LEASE_PARAMETERSET_NAME)
            {
               WriteObject(client.VAppTemplateService.UpdateVAppTemplateStorageLease(vAppTemplate, StorageLease, _isStorageLeaseSpecified));
            }
         }

         // Each result has already been written by WriteObject, so no task list is handed back.
         return null;
      }
      #endregion
   }
}
