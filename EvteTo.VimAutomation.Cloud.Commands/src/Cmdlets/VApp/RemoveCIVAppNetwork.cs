/*
 * Deletes vApp networks. The VAppNetwork argument becomes the object list. DoWork casts that list
 * to vApp network objects and removes every network the user declines at the confirmation prompt.
 * The remaining networks are sent to the vApp network service in a single delete call. The
 * returned cloud tasks are upcast to the general task type and returned. RunAsync is exposed
 * through ShouldRunAsync.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{
   /// <summary>
   /// ConfirmImpact is High because this cmdlet removes networks.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "CIVAppNetwork", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveCiVAppNetwork : CIBaseCmdlet
   {
      #region Cmdlet Parameters

      [Parameter(Mandatory = true, Position = 1, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty()]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(CIVAppNetwork))]
      public CIVAppNetwork[] VAppNetwork { get; set; }

      /// <summary>
      /// CIServer to run the cmdlet against.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      /// <summary>
      /// Execute cmdlet asynchronously
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync { get; set; }

      /// <summary>
      /// Executes the cmdlet asynchronously?
      /// </summary>
      protected override bool ShouldRunAsync { get { return RunAsync; } }

      #endregion

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, 
         out bool isServerParameterObnOnly)
      {
         // Each CIVAppNetwork argument becomes one entry that DoWork later casts to
         // CIVAppNetworkInterop.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(this.VAppNetwork);
         parameterName = "CIVAppNetwork";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Perform the actual task.
      /// </summary>
      /// <param name="client">CloudCLient instance.</param>
      /// <param name="moList">The mo list for the current Server.</param>
      /// <returns>The result from the cmdlet.</returns>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         List<CIVAppNetworkInterop> ciVAppNetworks = CommonUtil.DowncastList<VIObjectCoreInterop, CIVAppNetworkInterop>(
            CommonUtil.NullToDefault(moList));
         for (int index = 0; index < ciVAppNetworks.Count; index++)
         {
            // Each network is offered for confirmation by its name, before any delete request is
            // made.
            if (!ShouldProcess(string.Format(Strings.Cloud_CiVAppNetwork_OperationTarget, ciVAppNetworks[index].Name),
               Strings.Cloud_RemoveCiVAppNetwork_ActionMessage))
            {
               // The post-decrement means the loop's increment returns to the same index, which
               // now holds the next element. For example, with [A,B,C], declining A at index 0
               // leaves [B,C] and index goes to -1 and then back to 0, so B is checked next.
               ciVAppNetworks.RemoveAt(index--);
            }
         }
         // All confirmed networks go in one call. If every network was declined, an empty list is
         // still passed to DeleteVAppNetwork.
         return CommonUtil.UpcastList<CITaskInterop, TaskInterop>(
            new List<CITaskInterop>(client.VAppNetworkService.DeleteVAppNetwork(ciVAppNetworks)));
      }
   }
}
