using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// Represents an alarm definition.
   /// </summary>
   public interface AlarmDefinition : VIObject, ExtensionData
   {
      /// <summary>
      /// The vSphere object on which an alarm is defined. For example, if you create an 
      /// alarm that monitors CPU usage on a host, this property is the host 
      /// </summary>
      VIObject Entity { get; }
      
      /// <summary>
      /// The description of the alarm.
      /// </summary>
      string Description { get; }
      
      /// <summary>
      /// Value that enables or disables the alarm.
      /// </summary>
      bool Enabled { get; }

      /// <summary>
      /// The amount of time (in minutes) that must pass before the alarm definition is re-evaluated and a new notification
      /// is sent if the state has not changed. If this parameter is not set or if it is set to -1, the alarm is not 
      /// re-evaluated.
      /// </summary>
      int ActionRepeatMinutes { get; }
   }
}
