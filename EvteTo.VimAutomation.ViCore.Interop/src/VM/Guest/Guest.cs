/*
 * Ties the public guest types to the ViCore interop base, so each of these objects also exposes
 * the Client of its connection.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest
{
   /// <summary>
   /// Of the three, only the guest itself also carries ExtensionData.
   /// </summary>
   public interface VMGuestInterop : VMGuest, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VMGuestNetworkInterfaceInterop : VMGuestNetworkInterface, VIObjectCoreInterop
   {
   }

   public interface VMGuestRouteInterop : VMGuestRoute, VIObjectCoreInterop
   {
   }
}
