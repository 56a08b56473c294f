/*
 * Adds interop interfaces for host profiles and their compliance results. The profile reaches
 * VIObjectInterop, while compliance entries and their elements reach only VIObjectCoreInterop. The
 * profile input has no interop base.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile
{
   public interface VMHostProfileIncomplianceElementInterop : VMHostProfileIncomplianceElement, VIObjectCoreInterop
   {
   }

   public interface VMHostProfileIncomplianceInterop : VMHostProfileIncompliance, VIObjectCoreInterop
   {
   }

   public interface VMHostProfileInputInterop : VMHostProfileInput
   {
   }

   public interface VMHostProfileInterop : VMHostProfile, VIObjectInterop
   {
   }
}
