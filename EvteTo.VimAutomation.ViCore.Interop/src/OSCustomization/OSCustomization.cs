/*
 * Pairs customization specs, as named objects, and their NIC mappings, as core objects, with
 * interop interfaces.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization
{
   public interface OSCustomizationNicMappingInterop : OSCustomizationNicMapping, VIObjectCoreInterop
   {
   }

   public interface OSCustomizationSpecInterop : OSCustomizationSpec, NamedObjectInterop
   {
   }
}
