/*
 * Creates a cloud vApp from a vApp template or by cloning an existing vApp; the parameter set
 * decides which. GetMoListFromCmdletParameter wraps the single template or vApp argument in a
 * one-item list and names its parameter. DoWork walks a list of the matching interop type and
 * calls one of the two NewVApp overloads for each item. Each overload checks that an optional
 * OrgVdc shares the source's client, asks ShouldProcess, and calls the vApp service; DoWork keeps
 * the non-null tasks. RuntimeLease and StorageLease share one rule: a null assignment is stored as
 * a zero-tick lease.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.ParameterValidation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// New Cloud vApp.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "CIVApp", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(typeof(CIVApp))]
   public class NewCIVApp : CIBaseCmdlet
   {
      /// <summary>
      /// ParameterSetName is compared against these exact strings in both switch statements, and
      /// the parameter attributes use the same constants, so they stay in step.
      /// </summary>
      private const string CreateFromTemplateParamSet = "CreateFromTemplate";
      private const string CloneVAppParamSet = "CloneVApp";
      /// <summary>
      /// Tick count used when a lease is assigned null; new TimeSpan(0) equals TimeSpan.Zero.
      /// </summary>
      private const int UNLIMITED_LEASE = 0;

      #region Cmdlet Parameters

      [Parameter(Mandatory = true, Position = 0)]
      public string Name { get; set; }

      [Parameter]
      public string Description { get; set; }

      /// <summary>
      /// Optional target VDC; when it is not set, each NewVApp overload passes null as the VDC to
      /// the service.
      /// </summary>
      [Alias("Vdc")]
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(new Type[] { typeof(OrgVdc) }, Critical = true)]
      [ViParameter(Critical = true)]
      public OrgVdc OrgVdc { get; set; }

      [Parameter]
      public SwitchParameter RunAsync { get; set; }

      /// <summary>
      /// Backing field that stays null when RuntimeLease is never bound, which differs from an
      /// explicit null, stored as a zero TimeSpan.
      /// </summary>
      private TimeSpan? m_RuntimeLease;

      [Parameter]
      [ValidatePositive(true)]
      public TimeSpan? RuntimeLease
      {
         get { return m_RuntimeLease; }
         set
         {
            // A null value is replaced before it is stored, so an explicit null reaches the
            // service as a zero-tick TimeSpan rather than null; for example, -RuntimeLease $null
            // stores 00:00:00.
            if (value == null)
            {
               value = new TimeSpan(UNLIMITED_LEASE);
            }

            m_RuntimeLease = value;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(CIServer) }, Critical = true)]
      public CIServer[] Server { get; set; }

      private TimeSpan? m_StorageLease;

      [Parameter]
      [ValidatePositive(true)]
      public TimeSpan? StorageLease
      {
         get { return m_StorageLease; }
         set
         {
            // Same null-to-zero rule as RuntimeLease.
            if (value == null)
            {
               value = new TimeSpan(UNLIMITED_LEASE);
            }

            m_StorageLease = value;
         }
      }

      /// <summary>
      /// Mandatory only in its own set, so supplying this or VApp fixes ParameterSetName and with
      /// it the NewVApp overload that DoWork calls.
      /// </summary>
      [Alias("Template")]
      [Parameter(ParameterSetName = CreateFromTemplateParamSet,
         Mandatory = true, ValueFromPipeline = true)]
      [ObnArgumentTransformation(new Type[] { typeof(CIVAppTemplate) })]
      [ViParameter(ParameterSetName = CreateFromTemplateParamSet,
         Mandatory = true)]
      public CIVAppTemplate VAppTemplate { get; set; }

      [Parameter(ParameterSetName = CloneVAppParamSet,
         Mandatory = true, ValueFromPipeline = true)]
      [ObnArgumentTransformation(new Type[] { typeof(CIVApp) })]
      [ViParameter(ParameterSetName = CloneVAppParamSet,
         Mandatory = true)]
      public CIVApp VApp { get; set; }

      #endregion

      public NewCIVApp()
      {
         // These strings must match the lease property names exactly, because they are literals
         // and are not tied to the properties by the compiler.
         _parameterBackupHelper.SetPropertySkipList(new[] { "RuntimeLease", "StorageLease" });
      }

      #region CIBaseCmdlet Members

      /// <summary>
      /// SwitchParameter converts to bool, so this is true only when -RunAsync is given.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return RunAsync; }
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Every out parameter is assigned first because the switch has no default branch; for an
         // unmatched set, moList stays null.
         isServerParameterObnOnly = true;
         moList = null;
         parameterName = null;

         switch (ParameterSetName)
         {
            case CreateFromTemplateParamSet:
               // A one-item array holding the single template, converted to the common interop
               // base type.
               moList = new[] { MoHelper.ConvertToVersion<VIObjectCoreInterop>(VAppTemplate) };
               parameterName = "VAppTemplate";
               break;

            case CloneVAppParamSet:
               moList = new[] { MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp) };
               parameterName = "VApp";
               break;
         }
      }

      protected override List<TaskInterop> DoWork(CIClient client,
                                                  List<VIObjectCoreInterop> moList)
      {
         // Holds one task for each source object that the service returned a task for.
         var tasks = new List<TaskInterop>();

         switch (ParameterSetName)
         {
            case CreateFromTemplateParamSet:
               // The list must hold only template objects, because foreach casts each item, and
               // that cast runs outside the per-item try.
               foreach (CIVAppTemplateInterop vAppTemplate in moList)
               {
                  // Errors are caught per item and written as non-terminating, so one failure does
                  // not stop the rest; this includes the different-server VimException thrown by
                  // NewVApp.
                  try
                  {
                     TaskInterop task = NewVApp(client, vAppTemplate);

                     // A null task means ShouldProcess declined, for example under -WhatIf, so
                     // nothing is added.
                     if (task != null)
                     {
                        tasks.Add(task);
                     }
                  }
                  catch (VimException vEx)
                  {
                     // A VimException is written as is; any other exception is reported together
                     // with the client's ConnectionId.
                     MessageHelper.WriteNonTerminatingError(vEx);
                  }
                  catch (Exception ex)
                  {
                     MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                  }
               }
               break;
            case CloneVAppParamSet:
               // Same per-item pattern as the template branch, with each item cast to
               // CIVAppInterop.
               foreach (CIVAppInterop vApp in moList)
               {
                  try
                  {
                     TaskInterop task = NewVApp(client, vApp);

                     if (task != null)
                     {
                        tasks.Add(task);
                     }
                  }
                  catch (VimException vEx)
                  {
                     MessageHelper.WriteNonTerminatingError(vEx);
                  }
                  catch (Exception ex)
                  {
                     MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                  }
               }
               break;
         }


         // Empty when every item failed or was declined.
         return tasks;
      }

      #endregion

      #region new vApp from Template methods

      /// <summary>
      /// Returns the creation task, or null when ShouldProcess declines; throws VimException when
      /// the VDC belongs to a different client than the template.
      /// </summary>
      private TaskInterop NewVApp(CIClient client, CIVAppTemplateInterop vAppTemplate)
      {
         TaskInterop task = null;

         OrgVdcInterop orgVdcInterop = null;
         // Conversion happens only when OrgVdc is set, and a null orgVdcInterop also skips the
         // client check below.
         if (OrgVdc != null)
         {
            orgVdcInterop = MoHelper.ConvertToVersion<OrgVdcInterop>(OrgVdc);
         }

         // The VDC and the source must have equal clients; the exception thrown here is caught in
         // DoWork and written as a non-terminating error.
         if (orgVdcInterop != null && 
             !orgVdcInterop.Client.Equals(vAppTemplate.Client))
         {
            throw new VimException("Core_NewCIVApp_TryValidateParameterList_OnBeginProcessing_ParamsFromDifferentServer",
                                   ErrorCategory.InvalidArgument,
                                   Strings.Core_NewCIVApp_TryValidateParameterList_OnBeginProcessing_ParamsFromDifferentServer,
                                   VimExceptionSeverity.NonRecoverable
            );
         }

         // The template name fills the template-specific phrase, which in turn fills the generic
         // action format shown by -WhatIf and -Confirm.
         string actionText = string.Format(Strings.Core_NewCIVApp_Action, string.Format(Strings.Core_NewCIVApp_Action_Template, VAppTemplate.Name));
         string targetName = VAppTemplate.Name;


         if (ShouldProcess(targetName, actionText))
         {
            // Lease values pass through as stored: null when never bound, zero when bound to null.
            task = client.VAppService.NewVAppFromTemplate(Name, 
                                                         orgVdcInterop, 
                                                         vAppTemplate, 
                                                         Description, 
                                                         RuntimeLease, 
                                                         StorageLease);
         }

         return task;
      }

      #endregion

      #region new vApp from vApp methods

      /// <summary>
      /// Clone counterpart of the template overload, with the same VDC client check and the same
      /// null result when ShouldProcess declines.
      /// </summary>
      private TaskInterop NewVApp(CIClient client, CIVAppInterop vApp)
      {
         TaskInterop task = null;

         OrgVdcInterop orgVdcInterop = null;
         if (OrgVdc != null)
         {
            orgVdcInterop = MoHelper.ConvertToVersion<OrgVdcInterop>(OrgVdc);
         }

         if (orgVdcInterop != null &&
             !orgVdcInterop.Client.Equals(vApp.Client))
         {
            throw new VimException("Core_NewCIVApp_TryValidateParameterList_OnBeginProcessing_ParamsFromDifferentServer",
                                   ErrorCategory.InvalidArgument,
                                   Strings.Core_NewCIVApp_TryValidateParameterList_OnBeginProcessing_ParamsFromDifferentServer,
                                   VimExceptionSeverity.NonRecoverable
            );
         }

         // Builds the action text as in the template overload, but with the clone phrase and the
         // vApp name.
         string actionText = string.Format(Strings.Core_NewCIVApp_Action, string.Format(Strings.Core_NewCIVApp_Action_Clone, VApp.Name));
         string targetName = VApp.Name;

         if (ShouldProcess(targetName, actionText))
         {
            // The argument order differs from NewVAppFromTemplate: the source vApp comes first,
            // then the VDC, then Name.
            task = client.VAppService.CloneVApp(vApp, 
                                               orgVdcInterop, 
                                               Name, 
                                               Description, 
                                               RuntimeLease, 
                                               StorageLease);
         }

         return task;
      }

      #endregion
   }
}
