using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// To be used with SetOSCustomizationSpec method. During deployment determines which settings are applied to which VM nic.
   /// </summary>
   public interface OSCustomizationNicMappingImpl
      : Types.OSCustomizationNicMapping, Versionable
   {
      /// <summary>
      /// DNS and WINS servers set for this NIC mapping.
      /// </summary>
      string[] Dns { get; }

      string[] Wins { get; }

      /// <summary>
      /// Internal id of the OSCustomizationSpec to which this object belongs.
      /// </summary>
      string SpecId { get; }

      /// <summary>
      /// Specification type of the spec to which this object belongs. Defines which derived 
      /// object to cast to: OSCustomizationGuiUnattendedSpec, OSCustomizationSysprepTextSpec, or OSCustomizationLinuxSpec.
      /// </summary>
      OSCustomizationSpecType SpecType { get; }

      /// <summary>
      /// MAC address of the adapter that this mapping targets.
      /// </summary>
      string NetworkAdapterMac { get; }

      /// <summary>
      /// Current position of the object in its parent's collection within the parent spec.
      /// </summary>
      int Position { get; }

      /// <summary>
      /// IPMode decides which of the address fields below are used.
      /// </summary>
      OSCustomizationIPMode IPMode { get; }

      string IPAddress { get; }

      string SubnetMask { get; }

      string DefaultGateway { get; }

      string AlternateGateway { get; }

      /// <summary>
      /// Argument passed to the vCenter application when it produces the IP.
      /// </summary>
      string VCApplicationArgument { get; }

      /// <summary>
      /// Id of this mapping inside its spec.
      /// </summary>
      string Id { get; }
   }
}
