/*
 * Forms the host NIC hierarchy. Physical and virtual NICs are both HostNicInterop, and console and
 * VMkernel NICs specialise HostVirtualNicInterop. A parameter typed HostNicInterop therefore
 * accepts all four kinds.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic
{
   public interface HostConsoleVirtualNicInterop : HostConsoleVirtualNic, HostVirtualNicInterop
   {
   }

   public interface HostNicInterop : HostNic, ExtensionData, NamedObjectInterop
   {
   }

   public interface HostVirtualNicInterop : HostVirtualNic, HostNicInterop
   {
   }

   public interface HostVMKernelVirtualNicInterop : HostVMKernelVirtualNic, HostVirtualNicInterop
   {
   }

   public interface PhysicalNicInterop : PhysicalNic, HostNicInterop
   {
   }
}
