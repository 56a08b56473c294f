/*
 * IPv6 address string paired with its prefix length.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface IPv6Address
   {
      string Address { get; }
      int PrefixLength { get; }
   }
}
