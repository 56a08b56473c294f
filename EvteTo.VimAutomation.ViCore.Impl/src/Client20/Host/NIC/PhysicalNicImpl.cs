/*
 * Physical NIC view that adds bit rate, duplex mode and a nullable wake-on-LAN support flag to the
 * base NIC members.
 */
namespace EvteTo.VimAutomation.Client20.Host.NIC
{
   // PhysicalNic Implementation
   public interface PhysicalNicImpl : EvteTo.VimAutomation.Types.Host.NIC.PhysicalNic, HostNicImpl
   {
      long BitRatePerSec { get; }
      bool FullDuplex { get; }
      bool? WakeOnLanSupported { get; }
   }
}
