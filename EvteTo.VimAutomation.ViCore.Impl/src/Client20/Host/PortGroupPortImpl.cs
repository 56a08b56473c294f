/*
 * Read-only port of a port group: its key, its type and an array of MAC addresses.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;

   // PortGroupPort Implementation
   public interface PortGroupPortImpl : EvteTo.VimAutomation.Types.Host.PortGroupPort
   {
      string Key { get; }
      string[] Mac { get; }
      string Type { get; }
   }
}
