/*
 * Changes the start and stop settings of existing vApp start rules. Each settable property records
 * a flag when it is bound, and validation rejects a call in which no flag was set. DoWork converts
 * each rule, asks ShouldProcess using the rule's VM name, and calls SetStartPolicy with nullable
 * arguments, so settings the caller did not specify are passed as null. The returned tasks are
 * collected. A failure on one rule is written as a non-terminating error and the loop moves on to
 * the next rule.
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
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{
   [Cmdlet(VerbsCommon.Set, "CIVAppStartRule", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(typeof(CIVAppStartRule))]
   public class SetCIVAppStartRule : CIBaseCmdlet
   {
      #region Cmdlet parameters

      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0), ViParameter(Mandatory = true)]
      public CIVAppStartRule[] StartRule { get; set; }

      /// <summary>
      /// Each setter marks its value as specified. This is needed because 0 is a valid Group or
      /// delay and could not otherwise be told apart from "not given". The ValidateRange covers the
      /// whole UInt16 range.
      /// </summary>
      [Parameter]
      [ValidateRange(0, UInt16.MaxValue)]
      public UInt16 Group
      {
         get { return _group; }
         set { _groupSpecified = true; _group = value; }
      }

      [Parameter]
      public CIVMStartAction StartAction
      {
         get { return _startAction; }
         set { _startActionSpecified = true; _startAction = value; }
      }

      [Parameter]
      [ValidateRange(0, UInt16.MaxValue)]
      public UInt16 StartDelaySeconds
      {
         get { return _startDelaySecs; }
         set { _startDelaySecsSpecified = true; _startDelaySecs = value; }
      }

      [Parameter]
      public CIVMStopAction StopAction
      {
         get { return _stopAction; }
         set { _stopActionSpecified = true; _stopAction = value; }
      }

      [Parameter]
      [ValidateRange(0, UInt16.MaxValue)]
      public UInt16 StopDelaySeconds
      {
         get { return _stopDelaySecs; }
         set { _stopDelaySecsSpecified = true; _stopDelaySecs = value; }
      }

      #endregion

      #region Cmdlet logic

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         base.TryValidateParameterListEx_OnProcessRecord();

         // For example, passing only StartRule with no setting leaves all five flags false, and
         // the call fails here with an InvalidArgument VimException.
         if (!_groupSpecified && !_startActionSpecified && !_startDelaySecsSpecified && !_stopActionSpecified && !_stopDelaySecsSpecified)
            throw new VimException(
               "Core_SetCIVAppStartPolicy_TryValidateParameterListEx_OnProcessRecord_ParamsMissing",
               VimErrorCategory.InvalidArgument,
               Strings.Core_SetCIVAppStartPolicy_TryValidateParameterListEx_OnProcessRecord_ParamsMissing,
               VimExceptionSeverity.Error,
               null,
               null,
               null,
               null);

         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The start rules themselves form the object list, so DoWork receives one entry per rule.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(StartRule);
         parameterName = "StartRule";
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var tasks = new List<TaskInterop>();
         foreach (var instance in moList)
         {
            var interopInstance = MoHelper.ConvertToVersion<CIVAppStartRuleInterop>(instance);
            try
            {
               // The VM name of the rule serves as the ShouldProcess target and as the argument of
               // the action message.
               var itemName = interopInstance.VMName;

               TaskInterop task = null;
               var message = string.Format(Strings.Core_SetCIVAppStartPolicy_Action, itemName);
               // Under -WhatIf or a declined confirmation, task stays null and the rule adds
               // nothing to the result.
               if (ShouldProcess(itemName, message))
               {
                  // Unspecified settings become null. For example, passing only -Group 2 and
                  // -StopAction sends (2, null, null, StopAction, null).
                  task = client.VAppService.SetStartPolicy(interopInstance,
                   _groupSpecified ? new UInt16?(Group) : null,
                   _startActionSpecified ? new CIVMStartAction?(StartAction) : null,
                   _startDelaySecsSpecified ? new UInt16?(StartDelaySeconds) : null,
                   _stopActionSpecified ? new CIVMStopAction?(StopAction) : null,
                   _stopDelaySecsSpecified ? new UInt16?(StopDelaySeconds) : null);
               }
               if (task != null)
               {
                  tasks.Add(task);
               }
            }
            catch (VimException e)
            {
               // A VimException is written as is. Any other exception is written together with the
               // client's connection id.
               MessageHelper.WriteNonTerminatingError(e);
            }
            catch (System.Exception e)
            {
               MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
            }
         }

         // The list holds one task for each rule that was processed and whose call returned a
         // task.
         return tasks;
      }

      #endregion

      #region Cmdlet field members

      /// <summary>
      /// These flags are set only by the property setters and are read by validation and by DoWork.
      /// </summary>
      private bool _groupSpecified;
      private bool _startActionSpecified;
      private bool _startDelaySecsSpecified;
      private bool _stopActionSpecified;
      private bool _stopDelaySecsSpecified;
      private UInt16 _group;
      private CIVMStartAction _startAction;
      private UInt16 _startDelaySecs;
      private CIVMStopAction _stopAction;
      private UInt16 _stopDelaySecs;

      #endregion
   }
}
