/*
 * Lists the authentication methods an iSCSI adapter supports; the three mutual and target CHAP
 * flags are nullable and may be unknown.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   public interface IScsiHbaAuthenticationCapabilityImpl : EvteTo.VimAutomation.Types.Host.Storage.IScsiHbaAuthenticationCapability
   {
      bool Chap { get; }
      bool Krb5 { get; }
      bool? MutualChap { get; }
      bool Spkm { get; }
      bool Srp { get; }
      bool? TargetChap { get; }
      bool? TargetMutualChap { get; }
   }
}
