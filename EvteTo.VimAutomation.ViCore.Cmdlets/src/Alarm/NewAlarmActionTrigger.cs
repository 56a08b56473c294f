/*
 * Creates one alarm action trigger for a single alarm action, which can be passed directly or
 * piped in, using a start and an end inventory status and an optional repeat switch.
 * GetMoListFromCmdletParameter wraps the one AlarmAction in a single-element list. DoWork casts
 * the first element it receives back to AlarmActionInterop, asks for confirmation, gets the
 * client's AlarmService and writes the returned trigger to the pipeline. Service errors of type
 * VimException become non-terminating errors, and no task objects are ever returned.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   [Cmdlet(VerbsCommon.New, "AlarmActionTrigger", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class NewAlarmActionTrigger : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private AlarmAction _alarmAction;
      private InventoryItemStatus _startStatus;
      private InventoryItemStatus _endStatus;
      private SwitchParameter _repeat;
      /// <summary>
      /// Used with List.ConvertAll. This is a direct cast, so an element that is not an
      /// AlarmActionInterop throws InvalidCastException instead of yielding null.
      /// </summary>
      private static System.Converter<VIObjectCoreInterop, AlarmActionInterop> _convertVIObjectCoreInteropToAlarmActionInterop = delegate(VIObjectCoreInterop coreInterop)
      {
         return (AlarmActionInterop)coreInterop;
      };

      [Parameter(Mandatory = true, Position = 0)]
      public InventoryItemStatus StartStatus
      {
         get { return _startStatus; }
         set { _startStatus = value; }
      }

      [Parameter(Mandatory = true, Position = 1)]
      public InventoryItemStatus EndStatus
      {
         get { return _endStatus; }
         set { _endStatus = value; }
      }

      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      public AlarmAction AlarmAction
      {
         get { return _alarmAction; }
         set { _alarmAction = value; }
      }

      [Parameter]
      public SwitchParameter Repeat
      {
         get { return _repeat; }
         set { _repeat = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Unlike the remove cmdlets, this parameter holds a single object, so it is wrapped in a
         // one-element array before conversion.
         moList = new EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop[]
                  {
                     MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_alarmAction)
                  };
         parameterName = "AlarmAction";
         isServerParameterObnOnly = false;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return new System.Type[0];
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         try
         {
            // Only index 0 is used. An empty list would throw ArgumentOutOfRangeException, which
            // the VimException handler below does not catch.
            AlarmActionInterop alarmAction = moList.ConvertAll(_convertVIObjectCoreInteropToAlarmActionInterop)[0];

            string description = string.Format(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_NewAlarmActionTrigger_OperationDescription, StartStatus, EndStatus, Repeat);
            // Under -WhatIf, or when the prompt is declined, nothing is created and nothing is
            // written.
            if (ShouldProcess(description))
            {
               AlarmService alarmService = (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(client, typeof(AlarmService));

               AlarmActionTriggerInterop alarmActionTrigger = alarmService.NewAlarmActionTrigger(alarmAction, StartStatus, EndStatus, Repeat);

               // A null trigger from the service is skipped instead of being written as $null.
               if (alarmActionTrigger != null)
               {
                  WriteObject(alarmActionTrigger);
               }
            }
         }
         catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
         {
            _messageHelper.WriteNonTerminatingError(exception);
         }

         return new System.Collections.Generic.List<TaskInterop>();
      }
   }
}
