/*
 * Deletes one or more vApps, asking for confirmation on each one, and returns the removal tasks.
 * The VApp array becomes a list of core objects reported under the parameter name "VApp", with the
 * server parameter flagged as name-only. DoWork goes through that list for a client. Each
 * confirmed vApp adds the task that the vApp service returns. A failure on one vApp is reported as
 * a non-terminating error, and the loop moves on to the rest.
 */
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.Remove, "CIVApp",SupportsShouldProcess=true, ConfirmImpact=ConfirmImpact.High)]      
   public class RemoveCIVapp : CIBaseCmdlet
   {
      #region parameters

      /// <summary>
      /// Manadatory parameter for the CIVapp object.
      /// </summary>
      [ObnArgumentTransformation(typeof(CIVApp))]
      [ViParameter(Mandatory = true)]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      public CIVApp[] VApp { get; set; }

      /// <summary>
      /// Parameter for EvteTo vCloud connection server.
      /// </summary>
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      [Parameter]
      public CIServer[] Server { get; set; }

      /// <summary>
      /// Asynch call this call cannot be awaited
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync { get; set; }
      #endregion

      protected override bool ShouldRunAsync
      {
         get
         {
            // Gives true only when -RunAsync is present, because a missing switch converts to
            // false.
            return (bool)RunAsync;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp);
         parameterName = "VApp";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var returnTasks = new List<TaskInterop>();
         // Use localized string from the resource file
         string action = Strings.Core_RemoveVApp_Action;
         foreach(var item in moList) 
         {
            // The cast assumes every item is a CIVApp, and any other type throws
            // InvalidCastException.
            var vapp = (CIVApp)item;
            if (ShouldProcess(vapp.Name, action))
            {
               // The try covers only the removal call, so a failure adds no task for this vApp and
               // the loop carries on.
               try
               {
                  var task = client.VAppService.RemoveVApp(vapp);
                  returnTasks.Add(task);
               }
               catch (VimException handledException)
               {
                  // VimException is caught before the general Exception, so it is reported without
                  // the connection id.
                  MessageHelper.WriteNonTerminatingError(handledException);
               }
               catch (Exception unhandledException)
               {
                  // Any other exception is reported together with this client's connection id,
                  // which ties the error to its server.
                  MessageHelper.WriteNonTerminatingError(unhandledException, client.ConnectionId);
               }
            }
         }
         // Holds one task per vApp that was confirmed and removed without error. For example,
         // three vApps where one is declined and one fails give one task.
         return returnTasks;
      }
   }
}
