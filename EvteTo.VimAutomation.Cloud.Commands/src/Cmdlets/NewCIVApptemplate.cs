/*
 * Creates a vCloud vApp template by capturing an existing vApp, with optional target organization
 * VDC, catalog, description, customization flag and storage lease. The base class receives the
 * VApp parameter as the single managed object and calls DoWork with the client for it. DoWork runs
 * NewVAppTemplate for each vApp and turns any failure into a non-terminating error.
 * NewVAppTemplate checks that the VDC belongs to the same server as the vApp, asks for
 * confirmation, and starts the template service call, returning its task; RunAsync decides how the
 * base class treats that task.
 */
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.ParameterValidation;

using CIV1 = EvteTo.VimAutomation.Cloud.Interop.V1;
using VE = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.New, "CIVAppTemplate", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   [OutputType(typeof(CIVAppTemplate))]
   public class NewCIVAppTemplate : CIBaseCmdlet
   {
      #region Constants

      private const string CaptureVAppParamSet = "CaptureVApp";
      /// <summary>
      /// Number of seconds used for the storage lease when null is assigned to StorageLease.
      /// </summary>
      private const int UNLIMITED_LEASE = 0;

      #endregion

      #region Members

      private TimeSpan? _StorageLease;

      #endregion

      #region Constructors

      /// <summary>
      /// StorageLease is placed on the parameter backup helper's skip list.
      /// </summary>
      public NewCIVAppTemplate()
      {
         _parameterBackupHelper.SetPropertySkipList("StorageLease");
      }

      #endregion

      #region Properties

      [Parameter(Mandatory = true, Position = 0)]
      public string Name 
      { get; set; }

      [ViParameter(ParameterSetName = CaptureVAppParamSet, Mandatory = true)]
      [ObnArgumentTransformation(typeof(CIVApp))]
      [Parameter(ParameterSetName = CaptureVAppParamSet, Mandatory = true, ValueFromPipeline = true, Position = 1)]
      public CIVApp VApp
      { get; set; }

      [ViParameter(Critical = true)]
      [ObnArgumentTransformation(typeof(OrgVdc), Critical = true)]
      [Alias("Vdc")]
      [Parameter(Position = 2)]
      public OrgVdc OrgVdc
      { get; set; }

      [ObnArgumentTransformation(typeof(Catalog))]
      [Parameter]
      public Catalog Catalog
      { get; set; }

      [Parameter]
      public string Description
      { get; set; }

      [Parameter]
      public SwitchParameter RunAsync
      { get; set; }

      [Parameter]
      public SwitchParameter CustomizeOnInstantiate
      { get; set; }

      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      [Parameter]
      public CIServer[] Server
      { get; set; }

      [ValidatePositive(true)]
      [Parameter]
      public TimeSpan? StorageLease { 
         get 
         {
            return _StorageLease;
         }
         set 
         {
            if (value == null)
               value = TimeSpan.FromSeconds(UNLIMITED_LEASE);

            _StorageLease = value;
         }
      }

      /// <summary>
      /// The base class reads this to decide whether to wait for the returned tasks; it simply
      /// mirrors the RunAsync switch.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get
         {
            return RunAsync;
         }
      }

      protected bool ShouldCustomizeOnInstantiate
      {
         get
         {
            return CustomizeOnInstantiate;
         }
      }

      #endregion

      #region Protected members

      /// <summary>
      /// Wraps the single VApp in a one-element array; VApp is named as the parameter that
      /// identifies the target server.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = new VIObjectCoreInterop[] { MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp) };
         parameterName = "VApp";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// A failure on one vApp is reported without stopping the rest; null tasks, for example when
      /// ShouldProcess declines, are left out of the result.
      /// </summary>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();


         foreach (CIVAppInterop vAppInterop in moList)
         {
            try
            {
               TaskInterop operationTask = NewVAppTemplate(client, vAppInterop);
               if (operationTask != null)
               {
                  result.Add(operationTask);
               }
            }
            catch (VimException vException)
            {
               MessageHelper.WriteNonTerminatingError(vException);
            }
            catch (Exception exception)
            {
               // Exceptions that are not VimException are reported with the client's connection id
               // attached.
               MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
            }

         }

         return result;
      }
      
      /// <summary>
      /// Only the CaptureVApp parameter set does any work; for any other set the method returns
      /// null.
      /// </summary>
      private TaskInterop NewVAppTemplate(CIClient client, CIVAppInterop vApp)
      {
         TaskInterop operationTask = null;

         switch (ParameterSetName)
         {
         case CaptureVAppParamSet:
            // Create new vApp template by copying an existing virtual app.
            // Validations
            CIV1.OrgVdcInterop orgVdcInterop = null;
            // OrgVdc is optional; when it is absent, orgVdcInterop stays null and is passed on
            // that way.
            if (OrgVdc != null)
            {
               orgVdcInterop = MoHelper.ConvertToVersion<CIV1.OrgVdcInterop>(OrgVdc);
            }

            CIV1.CatalogInterop catalogInterop = MoHelper.ConvertToVersion<CIV1.CatalogInterop>(Catalog);

            // A VDC from a different server than the vApp is rejected; DoWork catches the
            // exception and reports it as a non-terminating error.
            if (orgVdcInterop != null && !orgVdcInterop.Client.Equals(vApp.Client))
            {
               throw new VimException("Core_NewCIVApp_TryValidateParameterList_OnBeginProcessing_ParamsFromDifferentServer",
                  VE.ErrorCategory.InvalidArgument, Strings.Core_NewCIVApp_TryValidateParameterList_OnBeginProcessing_ParamsFromDifferentServer,
                  VE.VimExceptionSeverity.SystemError);
            }
            
            string operationName = string.Format(Strings.Core_NewCIVAppTemplate_Action, this.VApp.Name);
            string targetName = this.VApp.Name;
            // The bound VApp's name is used for confirmation, while the converted vApp interop
            // object is what the service receives.
            if (ShouldProcess(targetName, operationName))
            {
               operationTask = client.VAppTemplateService.NewTemplateFromVApp(this.Name, vApp, 
                  orgVdcInterop, catalogInterop, ShouldCustomizeOnInstantiate, Description, StorageLease);
            }

            break;
         }

         return operationTask;
      }

      #endregion
   }
}
