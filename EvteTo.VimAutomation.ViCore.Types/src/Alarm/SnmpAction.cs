namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// An action of an alarm definition that sends an SNMP notification; it has no settings of its own.
   /// </summary>
   public interface SnmpAction : AlarmAction
   {
   }
}
