using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// Represents a trigger of an alarm action.
   /// </summary>
   public interface AlarmActionTrigger : VIObjectCore
   {
      /// <summary>
      /// The health status of the alarmed entity before the alarm is trigerred.
      /// </summary>
      InventoryItemStatus StartStatus { get; }

      /// <summary>
      /// The health status of the alarmed entity after the alarm is trigerred.
      /// </summary>
      InventoryItemStatus EndStatus { get; }

      /// <summary>
      /// Controls if the operation is repeated when it fails.
      /// </summary>
      bool Repeat { get; }

      /// <summary>
      /// The action to which the trigger belongs.
      /// </summary>
      AlarmAction AlarmAction { get; }
   }
}
