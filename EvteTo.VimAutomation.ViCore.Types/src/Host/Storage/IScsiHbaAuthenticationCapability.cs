/*
 * Authentication methods an iSCSI adapter supports; the mutual and target CHAP flags are nullable,
 * the rest plain booleans.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    public interface IScsiHbaAuthenticationCapability : VIObjectCore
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
