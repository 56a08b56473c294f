using System.Diagnostics.CodeAnalysis;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// Represents an action that can be put in an alarm definition.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1717", Justification = "Used by other modules.")]
   public enum ActionType
   {
      /// <summary>
      /// An action that sends an notification email
      /// </summary>
      SendEmail,
      /// <summary>
      /// An action that executes a script.
      /// </summary>
      ExecuteScript,
      /// <summary>
      /// An action that report a condition through a simple network management protocol (SNMP) trap.
      /// </summary>
      SendSNMP
   }
}
