/*
 * Three compliance outcomes for a host profile, including Unknown.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile
{
    public enum VMHostProfileComplianceStatus
    {
        Compliant,
        NonCompliant,
        Unknown
    }
}
