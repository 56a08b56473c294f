/*
 * Provides cmdlet noun strings as constants. The nested Cmdlets class holds more nouns under their
 * plain names.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Nouns of the cmdlets.
   /// </summary>
   internal static class Utils
   {
      public const string NOUN_DATASTORECLUSTER = "DatastoreCluster";
      public const string NOUN_VIPROPERTY = "VIProperty";
      public const string NOUN_VI_ACCOUNT = "VIAccount";
      public const string NOUN_VM_GUEST_ROUTE = "VMGuestRoute";

      internal static class Cmdlets
      {
         public const string ResourcePool = "ResourcePool";
         public const string Snapshot = "Snapshot";
      }
   }
}
