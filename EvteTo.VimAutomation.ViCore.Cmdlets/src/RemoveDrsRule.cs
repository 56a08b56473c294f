/*
 * Removes DRS rules from their clusters. The Rule array from the pipeline is turned into the
 * managed-object list the base class passes to DoWork. DoWork handles each rule on its own: it
 * builds a localized confirmation message with the rule's name, asks ShouldProcess, and calls the
 * compute resource service with the async flag. Each rule's work is wrapped in its own try block,
 * so an error is reported as non-terminating and the other rules are still processed. Tasks that
 * are not null are collected and returned.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Remove-DrsRule cmdlet removes the specified rule from the cluster's DRS rules collection.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "DrsRule",
      ConfirmImpact = ConfirmImpact.High,
      SupportsShouldProcess = true)]
   public class RemoveDrsRule : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Cmdlet Parameters

      /// <summary>
      /// The DRS rule to remove.
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public DrsRule[] Rule
      {
         get { return _rule; }
         set { _rule = value; }
      }

      /// <summary>
      /// Runs remove-drsrule as a separate task that does not block the shell.
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      #endregion

      #region cmdlet main logic implementation points

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override Type[] AffectedObjectTypes
      {
         // This cmdlet lists no affected object types and returns null to the base class.
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         parameterName = "Rule";
         // The Rule array is converted into the core interop list, and "Rule" is reported as the
         // parameter name to the base class.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_rule);
         isServerParameterObnOnly = false;
      }

      protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client,
                                                                System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         var returnValues = new System.Collections.Generic.List<TaskInterop>();

         // The caption is the same for every rule, so it is read once outside the loop.
         var actionCaption = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_RemoveDrsRule_DoWork_ActionCaption;

         foreach (DrsRuleInterop item in moList)
         {
            // The try block also covers the message formatting and ShouldProcess, so an exception
            // in any of these steps is caught for this rule alone.
            try
            {
               var actionMessage = string.Format(
                  EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_RemoveDrsRule_DoWork_ActionMessage,
                  EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_RemoveDrsRule_OperationName,
                  item.Name);

               // Each rule gets its own prompt. With three rules under -Confirm, the user is asked
               // three times and can skip any one of them.
               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  // ShouldRunAsync passes the -RunAsync switch through, and a null result is not
                  // added to the returned list.
                  var task = client.ComputeResourceService.RemoveDrsRule(item, ShouldRunAsync);
                  if (task != null)
                  {
                     returnValues.Add(task);
                  }
               }
            }
            catch (VimException vi_exc)
            {
               _messageHelper.WriteNonTerminatingError(vi_exc);
            }
            catch (Exception e)
            {
               // Exceptions other than VimException are also reported as non-terminating, tagged
               // with the connection's ConnectionId.
               MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
            }
         }

         return returnValues;
      }

      #endregion

      #region Backing Fields

      private DrsRule[] _rule;
      private bool _runAsync;

      #endregion
   }
}
