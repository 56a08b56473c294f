using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Inventory
{
   /// <summary>
   /// An inventory object (a VM or a vApp) whose contents can be exported through an export lease.
   /// </summary>
   public interface ObtainExportLease : VIObjectInterop
   {
      /// <summary>
      /// Asks the server for an export lease on the object and returns the lease.
      /// </summary>
      ManagedObjectReference ObtainExportLease();
   }
}
