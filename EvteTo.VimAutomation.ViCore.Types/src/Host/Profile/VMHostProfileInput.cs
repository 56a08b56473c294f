/*
 * Host profile input: a key and whether it is required or inapplicable.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile
{
    public interface VMHostProfileInput
    {
        string Key { get; }
        VMHostProfileInputType Type { get; }
    }
}
