using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// ParentId points to the owning VM.
   /// </summary>
   public interface VirtualDevice : VIObject
   {
      // Id of the parent
      string ParentId { get; }

      // Device connection status
      ViCore.Types.V1.VirtualDevice.ConnectInfo ConnectionState { get; }
   }
}
