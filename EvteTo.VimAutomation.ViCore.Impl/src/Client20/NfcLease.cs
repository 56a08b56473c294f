using EvteTo.Vim;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Interface to NFC lease representations.
   /// </summary>
   public interface NfcLease
   {
      /// <summary>
      /// Gets a reference to the NFC lease.
      /// </summary>
      ManagedObjectReference NfcLeaseReference { get; }

      /// <summary>
      /// Gets a reference to the inventory entity on which the lease operates.
      /// </summary>
      ManagedObjectReference EntityReference { get; }
   }
}
