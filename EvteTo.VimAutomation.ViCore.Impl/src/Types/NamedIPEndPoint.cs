namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Port is null when none was given.
   /// </summary>
   public interface NamedIPEndPoint
   {
      // Address
      string Host { get; }

      // Number of port for TCP
      int? Port { get; }
   }
}
