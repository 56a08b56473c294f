using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// This impl interface defines additional Reflective nonpublic properties that are not part of the original NicInfo type
   /// </summary>
   public interface NicInfoImpl
      : Types.NicInfo
   {
      /// <summary>
      /// NIC information reported by the guest; IPAddress can hold several addresses.
      /// </summary>
      bool Connected { get; }

      NetworkAdapter Device { get; }

      /// <summary>
      /// A single NIC can report more than one address.
      /// </summary>
      string[] IPAddress { get; }

      string MacAddress { get; }

      string NetworkName { get; }
   }
}
