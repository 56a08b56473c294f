/*
 * Creates an organization VDC under a provider VDC using one of three allocation models, each
 * picked by a mandatory switch that fixes the parameter set.
 * TryValidateParameterList_OnBeginProcessing runs the base checks and then rejects non-positive
 * sizes for the chosen model. GetMoListFromCmdletParameter hands over the provider VDC as a
 * one-item list. DoWork converts Org and the optional NetworkPool, checks them against the client,
 * asks ShouldProcess and calls the service method for the model, returning at most one task.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.New, "OrgVdc", SupportsShouldProcess=true, ConfirmImpact=ConfirmImpact.Medium)]
   [OutputType(typeof(OrgVdc))]
   public class NewOrgVdc : CIBaseCmdlet
   {
      #region Parameter Sets

      /// <summary>
      /// Each set name is also the name of the switch that selects it, and ParameterSetName is
      /// compared against these strings in both switch statements.
      /// </summary>
      private const string AllocationPoolParamSet = "AllocationModelAllocationPool";
      private const string PayAsYouGoParamSet = "AllocationModelPayAsYouGo";
      private const string ReservationPoolParamSet = "AllocationModelReservationPool";

      #endregion

      #region Cmdlet parameters

      [Parameter(Mandatory = true, Position = 0)]
      public string Name { get; set; }

      /// <summary>
      /// Mandatory only within its own set, so giving this switch is what selects the
      /// allocation-pool set; the other two switches work the same way.
      /// </summary>
      [Parameter(ParameterSetName = AllocationPoolParamSet,
                 Mandatory = true)]
      [Alias("AllocationPoolModel")]
      public SwitchParameter AllocationModelAllocationPool { get; set; }

      [Parameter(ParameterSetName = PayAsYouGoParamSet,
                 Mandatory = true)]
      [Alias("PayAsYouGoModel")]
      public SwitchParameter AllocationModelPayAsYouGo { get; set; }

      [Parameter(ParameterSetName = ReservationPoolParamSet,
                 Mandatory = true)]
      [Alias("ReservationPoolModel")]
      public SwitchParameter AllocationModelReservationPool { get; set; }

      /// <summary>
      /// Required only in the allocation-pool and reservation-pool sets; in pay-as-you-go it keeps
      /// its default of 0 and is not passed to the service.
      /// </summary>
      [Parameter(ParameterSetName=ReservationPoolParamSet,
                 Mandatory = true)]
      [Parameter(ParameterSetName = AllocationPoolParamSet,
                 Mandatory = true)]
      public double CpuAllocationGHz { get; set; }

      [Parameter]
      public string Description { get; set; }

      /// <summary>
      /// Same sets as CpuAllocationGHz; validation requires it to be greater than 0.
      /// </summary>
      [Parameter(ParameterSetName = ReservationPoolParamSet,
         Mandatory = true)]
      [Parameter(ParameterSetName = AllocationPoolParamSet,
         Mandatory = true)]
      public decimal MemoryAllocationGB { get; set; }

      /// <summary>
      /// Optional; when the converted pool is null, DoWork skips its client check and passes null
      /// to the service.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new [] { typeof(NetworkPool) }, Critical = true)]
      [ValidateNotNull]
      public NetworkPool NetworkPool { get; set; }

      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      [ObnArgumentTransformation(new [] { typeof(Org) })]
      [ViParameter(Mandatory = true)]
      public Org Org { get; set; }

      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      [ObnArgumentTransformation(new[] { typeof(ProviderVdc) })]
      [ViParameter(Mandatory = true)]
      public ProviderVdc ProviderVdc { get; set; }

      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(CIServer) }, Critical = true)]
      public CIServer[] Server { get; set; }


      /// <summary>
      /// Nullable so that pay-as-you-go can omit it; in the two pool sets, validation requires a
      /// positive value, which lets the (decimal) casts in DoWork succeed.
      /// </summary>
      [Parameter(ParameterSetName = ReservationPoolParamSet, Mandatory = true)]
      [Parameter(ParameterSetName = AllocationPoolParamSet, Mandatory = true)]
      [Parameter(ParameterSetName = PayAsYouGoParamSet)]
      public decimal? StorageAllocationGB { get; set; }



      /// <summary>
      /// Used only by the pay-as-you-go set.
      /// </summary>
      [Parameter(ParameterSetName = PayAsYouGoParamSet,
                 Mandatory = true)]
      public long VMCpuCoreMHz { get; set; }

      #endregion

      #region CmdLet overrides

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Base validation runs before the model-specific checks below.
         base.TryValidateParameterList_OnBeginProcessing();

         switch (ParameterSetName)
         {
            case AllocationPoolParamSet:
            case ReservationPoolParamSet:
               // For example, -StorageAllocationGB 0 in the reservation-pool set fails here, and a
               // missing value also fails because HasValue is false.
               if (!StorageAllocationGB.HasValue || StorageAllocationGB <= 0)
               {
                  throw new VimException("Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_StorageAllocationGB",
                                         ErrorCategory.InvalidArgument,
                                         Strings.Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_StorageAllocationGB,
                                         VimExceptionSeverity.NonRecoverable
                                        );
               }

               // MemoryAllocationGB and CpuAllocationGHz are not nullable, so an unbound value
               // reads as 0 and is rejected by the same <= 0 test.
               if (MemoryAllocationGB <= 0)
               {
                  throw new VimException("Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_MemoryAllocationGB",
                                         ErrorCategory.InvalidArgument,
                                         Strings.Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_MemoryAllocationGB,
                                         VimExceptionSeverity.NonRecoverable
                                        );
               }

               if (CpuAllocationGHz <= 0)
               {
                  throw new VimException("Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_CpuAllocationGHz",
                                         ErrorCategory.InvalidArgument,
                                         Strings.Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_CpuAllocationGHz,
                                         VimExceptionSeverity.NonRecoverable
                                        );
               }
               break;
            case PayAsYouGoParamSet:
               // Pay-as-you-go needs a positive per-core MHz value, while storage is optional in
               // this set.
               if (VMCpuCoreMHz <= 0)
               {
                  throw new VimException("Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_VMCpuCoreMHz",
                                         ErrorCategory.InvalidArgument,
                                         Strings.Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_VMCpuCoreMHz,
                                         VimExceptionSeverity.NonRecoverable
                                        );
               }

               // Only a supplied storage value is checked: null passes and is forwarded as null,
               // while 0 or a negative number throws.
               if (StorageAllocationGB != null && StorageAllocationGB.Value <= 0)
               {
                  throw new VimException("Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_StorageAllocationGB",
                                         ErrorCategory.InvalidArgument,
                                         Strings.Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_StorageAllocationGB,
                                         VimExceptionSeverity.NonRecoverable
                                        );
               }
               break;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, 
                                                           out string parameterName, 
                                                           out bool isServerParameterObnOnly)
      {
         // The provider VDC is the only object placed in the list, so DoWork receives one item.
         moList = new[] { MoHelper.ConvertToVersion<ProviderVdcInterop>(ProviderVdc) };
         parameterName = "ProviderVdc";
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(CIClient client, 
                                                  List<VIObjectCoreInterop> moList)
      {
         TaskInterop task = null;
         // Only the first item is read, expected to be the provider VDC from the one-item list;
         // the as operator yields null for any other type.
         var providerVdc = moList[0] as ProviderVdcInterop;
         var networkPool = MoHelper.ConvertToVersion<NetworkPoolInterop>(NetworkPool);
         OrgInterop org = MoHelper.ConvertToVersion<OrgInterop>(Org);

         // Org is checked against the client before any service call; NetworkPool is checked only
         // when a converted pool exists.
         AssertSameClient(new[] { "ProviderVdc", "Org" }, client, org);
         if (networkPool != null)
         {
            AssertSameClient(new[] { "ProviderVdc", "NetworkPool" }, client, networkPool);
         }

         // A format string with one placeholder filled with the model name; for example,
         // OrgVdcAllocationModel.PayAsYouGo.ToString() gives PayAsYouGo. The target shown is the
         // provider VDC's name.
         string actionText = Strings.Core_NewOrgVdc_Action;
         string targetName = providerVdc.Name;

         string actionTextToSend;

         // There is no default branch, so an unmatched set leaves task null and an empty list is
         // returned.
         switch (ParameterSetName)
         {
            case AllocationPoolParamSet:
               actionTextToSend = string.Format(actionText, OrgVdcAllocationModel.AllocationPool.ToString());
               if (ShouldProcess(targetName, actionTextToSend))
               {
                  // The (decimal) cast unwraps StorageAllocationGB, which validation has already
                  // required to be present and positive in this set.
                  task = client.OrganizationVdcService.NewAllocationPoolVdc(Name,
                                                                   CpuAllocationGHz,
                                                                   Description,
                                                                   MemoryAllocationGB,
                                                                   networkPool,
                                                                   org,
                                                                   providerVdc,
                                                                   (decimal)StorageAllocationGB
                                                                  );
               }
               break;
            case PayAsYouGoParamSet:
               actionTextToSend = string.Format(actionText, OrgVdcAllocationModel.PayAsYouGo.ToString());
               if (ShouldProcess(targetName, actionTextToSend))
               {
                  // Storage is passed as the nullable value, so an omitted size reaches the
                  // service as null; CPU and memory totals are not passed in this model.
                  task = client.OrganizationVdcService.NewPayAsYouGoVdc(Name,
                                                                        Description,
                                                                        networkPool,
                                                                        org,
                                                                        providerVdc,
                                                                        StorageAllocationGB,
                                                                        VMCpuCoreMHz);
               }
               break;
            case ReservationPoolParamSet:
               actionTextToSend = string.Format(actionText, OrgVdcAllocationModel.ReservationPool.ToString());
               if (ShouldProcess(targetName, actionTextToSend))
               {
                  // Takes the same arguments in the same order as the allocation-pool call; only
                  // the service method differs.
                  task = client.OrganizationVdcService.NewReservationPoolVdc(
                                                                   Name,
                                                                   CpuAllocationGHz,
                                                                   Description,
                                                                   MemoryAllocationGB,
                                                                   networkPool,
                                                                   org,
                                                                   providerVdc,
                                                                   (decimal)StorageAllocationGB
                                                                  );
               }
               break;
         }

         // Holds zero tasks when ShouldProcess declined and one otherwise.
         var tasks = new List<TaskInterop>();
         if (task != null)
         {
            tasks.Add(task);
         }

         return tasks;
      }
      #endregion
   }
}
