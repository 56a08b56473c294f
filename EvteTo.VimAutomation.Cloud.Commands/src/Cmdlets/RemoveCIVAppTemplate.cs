/*
 * Deletes one or more vApp templates, asking for confirmation on each one, and returns the removal
 * tasks. The VAppTemplate array becomes a list of core objects reported under the parameter name
 * "VAppTemplate", with the server parameter flagged as name-only. DoWork then walks that list for
 * a client, and each confirmed template adds the task that the template service returns. RunAsync
 * feeds ShouldRunAsync.
 */
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Cloud.Commands.Resources;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.Remove, "CIVAppTemplate", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveCIVAppTemplate : CIBaseCmdlet
   {
      #region parameters

      /// <summary>
      /// Mandatory parameter for the CIVAppTemplate object.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Parameter(ValueFromPipeline=true, Position = 0)]
      [ObnArgumentTransformation(typeof(CIVAppTemplate))]
      public CIVAppTemplate[] VAppTemplate { get; set; }

      /// <summary>
      /// Async call, this call cannot be awaited
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync { get; set; }
      /// <summary>
      /// Parameter for EvteTo vCloud connection server.
      /// </summary>
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      [Parameter]
      public CIServer[] Server { get; set; }

      #endregion

      protected override bool ShouldRunAsync
      {
         get
         {
            // Casting the SwitchParameter to bool gives true only when -RunAsync is present on the
            // command line.
            return (bool)RunAsync;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VAppTemplate);
         parameterName = "VAppTemplate";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var returnTasks = new List<TaskInterop>();
         // Use localized string from the resource file
         string action = Strings.Core_RemoveVAppTemplate_Action;
         foreach(var item in moList) 
         {
            // Each item is cast to CIVAppTemplate, so an item of another type throws
            // InvalidCastException.
            var vappTemplate = (CIVAppTemplate)item;
            if (ShouldProcess(vappTemplate.Name, action))
            {
               // Exceptions from the service are not caught here, so a failure on one template
               // ends the loop and skips the templates after it.
               returnTasks.Add(client.VAppTemplateService.RemoveVAppTemplate(vappTemplate));
            }
         }
         // Templates the user declines leave no entry, and an empty moList yields an empty list.
         return returnTasks;
      }
   }
}
