/*
 * Links one host and one host profile by identifier and lists the non-compliant elements found for
 * that pair.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;

   public interface VMHostProfileIncomplianceImpl : EvteTo.VimAutomation.Types.Host.VMHostProfileIncompliance
   {
      string VMHostId { get; }
      string VMHostProfileId { get; }
      VMHostProfileIncomplianceElement[] IncomplianceElementList { get; }
   }
}
