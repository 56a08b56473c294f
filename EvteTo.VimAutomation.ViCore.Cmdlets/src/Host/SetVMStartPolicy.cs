/*
 * Sets start policies one pipeline record at a time. Binding stores each value together with its
 * "specified" flag. The stop action, stop delay, heartbeat and start delay values and flags are
 * inherited from VMStartPolicyBaseCmdlet. TryValidateParameterListEx_OnProcessRecord throws on any
 * conflicting pair of settings. GetMoListFromCmdletParameter converts StartPolicy into interop
 * objects, and DoWork asks ShouldProcess for each one, builds nullable arguments and calls
 * VmService.SetVmStartPolicy, writing each result to the pipeline.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy;

using EvteTo.VimAutomation.ViCore.Util10;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;

using VMStartPolicy = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy.VMStartPolicy;
using VMStartPolicyInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy.VMStartPolicyInterop;
using SdkExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// Changes the start and stop settings of each given VM start policy; only the settings the
   /// caller supplied are sent.
   /// </summary>
   [Cmdlet("Set", "VMStartPolicy", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMStartPolicy : VMStartPolicyBaseCmdlet
   {
      private VMStartPolicy[] _startPolicy;
      /// <summary>
      /// Meaningful only while _startActionSpecified is true; otherwise DoWork sends null instead
      /// of this default.
      /// </summary>
      private VmStartAction _startAction;
      /// <summary>
      /// The "specified" flags let the service call tell a setting that was left out, and so passed
      /// as null, apart from a zero or default value.
      /// </summary>
      private bool _startActionSpecified;
      /// <summary>
      /// -1 is a legal value that the validation exempts from both start-order conflicts.
      /// </summary>
      private int _startOrder;
      private bool _startOrderSpecified;
       /// <summary>
       /// These five switches reach the service as plain booleans, so an absent switch is sent as
       /// false, never as null.
       /// </summary>
       private bool _inheritStopActionFromHost;
       private bool _inheritStopDelayFromHost;
       private bool _ihheritWaitForHeartbeatFromHost;
       private bool _inheritStartDelayFromHost;
       private bool _unspecifiedStartOrder;

      #region Parameters

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VMStartPolicy[] StartPolicy
      {
         get { return _startPolicy; }
         set { _startPolicy = value; }
      }

       [Parameter]
       public VmStartAction StartAction
      {
         [DebuggerStepThrough]
         get { return _startAction; }
         // Binding calls this setter only when the parameter is given, which is what makes the
         // flag mean "supplied". Setting the property from code marks it too.
         set
         {
            _startAction = value;
            _startActionSpecified = true;
         }
      }

       [Parameter]
       [ValidateNotNullOrEmpty]
       public int StartOrder
      {
         [DebuggerStepThrough]
         get { return _startOrder; }
         // Same pattern as StartAction: assigning any value, zero included, marks the order as
         // specified.
         set
         {
            _startOrder = value;
            _startOrderSpecified = true;
         }
      }

       [Parameter]
       public SwitchParameter InheritStopActionFromHost
      {
           get { return _inheritStopActionFromHost; }
           set { _inheritStopActionFromHost = value; }
      }

       [Parameter]
       public SwitchParameter InheritStopDelayFromHost
      {
           get { return _inheritStopDelayFromHost; }
           set { _inheritStopDelayFromHost = value; }
      }

       [Parameter]
       public SwitchParameter InheritWaitForHeartbeatFromHost
      {
           get { return _ihheritWaitForHeartbeatFromHost; }
           set { _ihheritWaitForHeartbeatFromHost = value; }
      }

       [Parameter]
       public SwitchParameter InheritStartDelayFromHost
      {
           get { return _inheritStartDelayFromHost; }
           set { _inheritStartDelayFromHost = value; }
      }

       /// <summary>
       /// Validation forbids this switch together with an explicit start order other than -1.
       /// </summary>
       [Parameter]
       public SwitchParameter UnspecifiedStartOrder
      {
           get { return _unspecifiedStartOrder; }
           set { _unspecifiedStartOrder = value; }
      }

      #endregion

      #region Overrides

      /// <summary>
      /// Returns true only when no pair conflicts. Every conflict throws instead of returning
      /// false, giving the resource key and the name of the explicit parameter.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
       {
           // Each Inherit...FromHost switch conflicts with an explicit value for the same setting,
           // so the two are never given together.
           if (_stopActionSpecified && InheritStopActionFromHost)
           {
               // Giving both StopAction and InheritStopActionFromHost stops here, with StopAction
               // named as the invalid argument.
               throw SdkExceptionHelper.NewInvalidArgument("Core_SetVMStartPolicy_TryValidateParameterList_StopAction", "StopAction");
           }

           if (_stopDelaySpecified && InheritStopDelayFromHost)
           {
               throw SdkExceptionHelper.NewInvalidArgument("Core_SetVMStartPolicy_TryValidateParameterList_StopDelay", "StopDelay");
           }

           if (_waitForHeartBeatSpecified && InheritWaitForHeartbeatFromHost)
           {
               throw SdkExceptionHelper.NewInvalidArgument("Core_SetVMStartPolicy_TryValidateParameterList_WaitForHeartBeat", "WaitForHeartBeat");
           }

           if (_startDelaySpecified && InheritStartDelayFromHost)
           {
               throw SdkExceptionHelper.NewInvalidArgument("Core_SetVMStartPolicy_TryValidateParameterList_StartDelay", "StartDelay");
           }

           // A real start order conflicts with StartAction none; -1 is exempt here, so that value
           // can still be combined with none.
           if (_startOrderSpecified 
               && _startOrder != -1
               && _startActionSpecified
               && StartAction == VmStartAction.None)
           {
               // StartOrder 3 with StartAction None throws here. StartOrder -1 with None, or 3
               // with StartAction left out, passes.
               throw SdkExceptionHelper.NewInvalidArgument("Core_SetVMStartPolicy_TryValidateParameterList_StartOrder", "StartOrder");
           }

           // An explicit start order other than -1 cannot be combined with UnspecifiedStartOrder.
           if (_startOrderSpecified 
               && _startOrder != -1
               && _unspecifiedStartOrder)
           {
               // StartOrder -1 with UnspecifiedStartOrder passes and is sent to the service as -1
               // with the switch set to true.
               throw SdkExceptionHelper.NewInvalidArgument("Core_SetVMStartPolicy_TryValidateParameterList_StartOrder_UnspecifiedStartOrderCollision", "UnspecifiedStartOrder");
           }

           return true;
       }

       public SetVMStartPolicy()
      {
         // _opName is the first argument of the ShouldProcess message built in DoWork.
         _opName = Strings.Core_SetVMStartPolicy_Ctor_OperationName;
         // The start order, start delay and start action are not restored from the parameter
         // backup, which keeps one record's values from reaching the next.
         _parameterBackupHelper.SetPropertySkipList("StartOrder", "StartDelay", "StartAction");
      }

      /// <summary>
      /// Reports StartPolicy as the parameter holding the objects to change. Each policy is
      /// converted by MoHelper.ConvertToVersion to VMStartPolicyInterop.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "StartPolicy";
         moList = VimAutomation.Sdk.Util10.MoHelper
            .ConvertToVersion<VMStartPolicyInterop>(_startPolicy)
            .ToArray();

         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // moList is typed as VIObjectCoreInterop, so each element is cast in the foreach; an
         // element of another type throws InvalidCastException.
         foreach (VMStartPolicyInterop policy in moList)
         {
            var actionMessage = string.Format(Strings.Core_SetVMStartPolicy_DoWork_ActionMessage,
                                              _opName,
                                              policy.VMId);

            // When ShouldProcess returns false (WhatIf, or a declined confirmation), the policy is
            // skipped and nothing is written for it.
            if (ShouldProcess(actionMessage, actionMessage, Strings.Core_SetVMStartPolicy_DoWork_ActionCaption))
            {
                VmService vmService = client.VmService;
                VMStartPolicyInterop vmStartPolicyInterop = policy;
                // Settings that were not specified become null, so the service leaves them out of
                // the change.
                VmStartAction? startAction = _startActionSpecified ? (VmStartAction?)_startAction : null;
                int? startOrder = _startOrderSpecified ? (int?)_startOrder : null;
                bool unspecifiedStartOrder = _unspecifiedStartOrder;
                // _startDelay and its flag, like StopAction, StopDelay and WaitForHeartBeat with
                // theirs, come from the base class.
                int? startDelay = _startDelaySpecified ? (int?)_startDelay : null;
                VmStopAction? stopAction = _stopActionSpecified ? (VmStopAction?)StopAction : null;
                int? stopDelay = _stopDelaySpecified ? (int?)StopDelay : null;
                bool? waitForHeartbeat = _waitForHeartBeatSpecified ? (bool?)WaitForHeartBeat : null;
                var inheritStopActionFromHost = _inheritStopActionFromHost;
                var inheritStopDelayFromHost = _inheritStopDelayFromHost;
                var inheritHeartbeatFromHost = _ihheritWaitForHeartbeatFromHost;
                var inheritStartDelayFromHost = _inheritStartDelayFromHost;
                // Any exception from this call is not caught here, so it ends processing of the
                // remaining policies.
                var noNeedToInheritHelpVariable = vmService.SetVmStartPolicy(vmStartPolicyInterop, startAction,
                    startOrder, unspecifiedStartOrder, startDelay,
                    stopAction, stopDelay, waitForHeartbeat, inheritStopActionFromHost, inheritStopDelayFromHost,
                    inheritHeartbeatFromHost, inheritStartDelayFromHost);
                // One result is written per processed policy, in the order the policies arrived.
                WriteObject(noNeedToInheritHelpVariable);
            }
         }

         // Always an empty list rather than null; the results have already gone out through
         // WriteObject.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
