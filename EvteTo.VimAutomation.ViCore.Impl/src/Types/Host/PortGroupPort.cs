/*
 * Port on a port group: key, type and its MAC addresses as an array.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   public interface PortGroupPort
   {
      string Key { get; }
      string[] Mac { get; }
      string Type { get; }
   }
}
