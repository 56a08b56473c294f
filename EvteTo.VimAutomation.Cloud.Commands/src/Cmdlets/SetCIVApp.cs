using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.ParameterValidation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// The cmdlet enables:
   /// 1. Change name/description/owner of a vApp
   /// 2. Discard the suspended state of a vApp.
   /// 3. Renew/Update the lease of a vApp.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "CIVApp", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(typeof(CIVApp))]
   public class SetCIVApp : CIBaseCmdlet
   {
      /// <summary>
      /// Holds the runtime lease for the RenewLease set; stays null unless the parameter is bound,
      /// and a bound null becomes a zero-tick span.
      /// </summary>
      private TimeSpan? _RuntimeLease;

      /// <summary>
      /// The runtime lease.
      /// </summary>
      [Parameter(ParameterSetName = RenewLeaseParamSet)]
      [ValidatePositive(allowZero: true)]
      public TimeSpan? RuntimeLease
      {
         get
         {
            return _RuntimeLease;
         }
         set
         {
            // The null value for runtime lease stands for unlimited lease 
            // which is represented by 0 in CloudAPI
            if (value == null)
            {
               // Null is turned into TimeSpan(0) so the service receives the unlimited-lease
               // value, never null, once the parameter is given.
               value = new TimeSpan(UNLIMITED_LEASE);
            }
            _RuntimeLease = value;
         }
      }

      /// <summary>
      /// Same rule as the runtime lease: a bound null is stored as a zero-tick span meaning
      /// unlimited.
      /// </summary>
      private TimeSpan? _StorageLease;

      /// <summary>
      /// The storage lease.
      /// </summary>
      [Parameter(ParameterSetName = RenewLeaseParamSet)]
      [ValidatePositive(allowZero: true)]
      public TimeSpan? StorageLease
      {
         get
         {
            return _StorageLease;
         }
         set
         {
            // The null value for storage lease stands for unlimited lease 
            // which is represented by 0 in CloudAPI
            if (value == null)
            {
               // A zero-tick span here means unlimited storage lease; ValidatePositive allows zero
               // so a caller can also pass it directly.
               value = new TimeSpan(UNLIMITED_LEASE);
            }
            _StorageLease = value;
         }
      }
      /// <summary>
      /// Gets or sets the vApp objects.
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(CIVApp))]
      public CIVApp[] VApp { get; set; }

      /// <summary>
      /// Name for the vApp
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      /// <summary>
      /// Description for the vApp
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      [ValidateNotNull]
      public string Description { get; set; }

      /// <summary>
      /// The new owner. 
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(CIUser), Critical = true)]
      public CIUser Owner { get; set; }

      /// <summary>
      /// Gets or sets the server.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      /// <summary>
      /// Discard the suspended state of the vApp.
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = DiscardSuspendedStateParamSet)]
      [ViParameter(Mandatory = true, ParameterSetName = DiscardSuspendedStateParamSet)]
      public SwitchParameter DiscardSuspendedState { get; set; }

      /// <summary>
      /// Renew the lease of the vApp
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = RenewLeaseParamSet)]
      [ViParameter(Mandatory = true, ParameterSetName = RenewLeaseParamSet)]
      public SwitchParameter RenewLease { get; set; }

      /// <summary>
      /// Start operation in async mode.
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      [Parameter(ParameterSetName = DiscardSuspendedStateParamSet)]
      public SwitchParameter RunAsync { get; set; }
      /// <summary>
      /// Only the Default and DiscardSuspendedState sets expose RunAsync, so in the RenewLease set
      /// this is always false.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return RunAsync; }
      }
      #region Constants
      private const string DefaultParamSet = "Default";
      private const string DiscardSuspendedStateParamSet = "DiscardSuspendedState";
      private const string RenewLeaseParamSet = "RenewLease";
      /// <summary>
      /// CloudAPI encodes an unlimited lease as zero, so this value is converted into a TimeSpan of
      /// 0 ticks.
      /// </summary>
      private const int UNLIMITED_LEASE = 0;
      #endregion

      /// <summary>
      /// Constructs an instance of the SetCIVApp cmdlet and initializes the
      /// _parameterBackupHelper with parameters to skip
      /// </summary>
      public SetCIVApp()
      {
         // The lease setters rewrite null to a zero span, so these two properties are left out of
         // the parameter backup.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "RuntimeLease", "StorageLease" });
      }

      /// <summary>
      /// This method ensures that in the default parameter set at least one
      /// of the name, description or owner parameters is specified.
      /// </summary>
      /// <returns>always true</returns>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The base validation runs first; this override only adds the Default-set rule that
         // something must change.
         base.TryValidateParameterListEx_OnProcessRecord();
         switch (ParameterSetName)
         {
            case RenewLeaseParamSet:
               break;
            case DiscardSuspendedStateParamSet:
               break;
            case DefaultParamSet:
               // Description is tested for null, not empty, so an empty string counts as given and
               // can clear the description.
               if (string.IsNullOrEmpty(Name) && Description == null
                   && Owner == null)
               {
                  throw new VimException(
                     "Core_SetCIVApp_TryValidateParameterListEx_OnProcessRecord_ParamsMissing",
                     EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                     Strings.Core_SetCIVApp_TryValidateParameterListEx_OnProcessRecord_ParamsMissing,
                     VimExceptionSeverity.Error);
               }
               break;
            default:
               break;
         }
         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                     out bool isServerParameterObnOnly)
      {
         // isServerParameterObnOnly is true, so Server is used only for resolving VApp values
         // given by name.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp);
         parameterName = "VApp";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var result = new List<TaskInterop>();
         // Each vApp is handled on its own: a failure is written as a non-terminating error and
         // the loop moves on.
         foreach (CIVAppInterop resource in moList)
         {
            try
            {
               var targetName = resource.Name;
               TaskInterop taskInterop = null;
               switch (ParameterSetName)
               {
                  case DefaultParamSet:
                     // Owner may be unset here; the service receives a null owner in that case
                     // together with the other values.
                     var ownerInterop = MoHelper.ConvertToVersion<CIUserInterop>(Owner);
                     string actionDefault = string.Format(
                        Strings.Core_SetCIVApp_Action_Change, resource.Name);
                     if (!ShouldProcess(targetName, actionDefault))
                     {
                        // A declined confirmation skips only this vApp; the others in the list are
                        // still processed.
                        continue;
                     }
                     taskInterop = client.VAppService.ModifyVApp(resource, Name, Description, ownerInterop);
                     break;
                  case DiscardSuspendedStateParamSet:
                     string actionDiscardSuspend = string.Format(
                        Strings.Core_SetCIVApp_Action_Discard_Suspended_State,
                        resource.Name);
                     if (!ShouldProcess(targetName, actionDiscardSuspend))
                     {
                        continue;
                     }
                     taskInterop = client.VAppService.DiscardSuspendedState(resource);
                     break;
                  case RenewLeaseParamSet:
                     string actionRenewLease = string.Format(
                        Strings.Core_SetCIVApp_Action_Change, resource.Name);
                     if (ShouldProcess(targetName, actionRenewLease))
                     {
                        // Lease renewal writes the service result straight to the pipeline and
                        // leaves taskInterop null, so no task is added.
                        WriteObject(client.VAppService.ModifyLease(
                           resource,
                           RuntimeLease, StorageLease
                           ));
                     }
                     break;
                  default:
                     // An unknown parameter set skips the item without any output or error.
                     continue;
               }
               // taskInterop == null when the objects is updated inside
               // service call.
               if (taskInterop != null)
                  result.Add(taskInterop);
            }
            catch (VimException vimException)
            {
               // VimException is caught before the general Exception so it is reported without the
               // connection id.
               MessageHelper.WriteNonTerminatingError(vimException);
            }
            catch (Exception exc)
            {
               MessageHelper.WriteNonTerminatingError(exc, client.ConnectionId);
            }
         }
         return result;
      }
   }
}
