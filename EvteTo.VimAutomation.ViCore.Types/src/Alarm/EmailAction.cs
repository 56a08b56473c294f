namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// Represents an action that is performed by an alarm definition by sending 
   /// information by email.
   /// </summary>
   public interface EmailAction : AlarmAction
   {
      /// <summary>
      /// The body to be sent for this Email action.
      /// </summary>
      string Body { get; }
      
      /// <summary>
      /// The list of emails addresses to be copied in the alarm.
      /// </summary>
      string[] Cc { get; }
      
      /// <summary>
      /// The list of emails addresses to send the alarm to.
      /// </summary>
      string[] To { get; }
      
      /// <summary>
      /// The subject of the email.
      /// </summary>
      string Subject { get; }
   }
}
