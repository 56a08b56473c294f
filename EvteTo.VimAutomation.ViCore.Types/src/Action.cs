using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents an action that is executed on an alarm state change.
   /// </summary>
   public interface Action : VIObjectCore
   {
      /// <summary>
      /// The type of the action.
      /// </summary>
      ActionType ActionType { get; }
   }
}
