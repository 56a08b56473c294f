/*
 * Virtual device view with its parent's identifier and its connection information.
 */
namespace EvteTo.VimAutomation.Client20
{
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

   public interface VirtualDeviceImpl : EvteTo.VimAutomation.Types.VirtualDevice, EvteTo.VimAutomation.Types.VIObject
   {
      string ParentId { get; }

      ConnectInfo ConnectionState { get; }
   }
}
