namespace EvteTo.VimAutomation.ViCore.Util10.Utils
{
   /// <summary>
   /// Nouns of the ViCore cmdlets.
   /// </summary>
   public static class Cmdlets
   {
      public const string ResourcePool = "ResourcePool";
      public const string Snapshot = "Snapshot";
      public const string StatInterval = "StatInterval";
   }
}
