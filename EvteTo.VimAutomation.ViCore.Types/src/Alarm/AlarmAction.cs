using System;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// Represents an action that is executed on alarm state change.
   /// </summary>
   public interface AlarmAction : Action
   {
      /// <summary>
      /// The alarm definition to which the action belongs.
      /// </summary>
      AlarmDefinition AlarmDefinition { get; }

      /// <summary>
      /// The state triggers that execute the action.
      /// </summary>
      AlarmActionTrigger[] Trigger { get; }
   }
}
