namespace EvteTo.VimAutomation.ViCore.Types.V1.Alarm
{
   /// <summary>
   /// Represents an action that is performed by an alarm definition by running a script on the server.
   /// </summary>
   public interface ScriptAction : AlarmAction
   {
      /// <summary>
      /// The local path of the script on the server.
      /// </summary>
      string ScriptFilePath { get; }
   }
}
