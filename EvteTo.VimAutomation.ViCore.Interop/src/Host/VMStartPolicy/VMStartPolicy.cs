/*
 * Adds interop interfaces for host-wide and per-VM start policies. Each exposes the host id it
 * belongs to as a string, and the per-VM policy also exposes the VM's name.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy
{
   public interface VMHostStartPolicyInterop : VMHostStartPolicy, ExtensionData, VIObjectCoreInterop
   {
      string VMHostId { get; }
   }

   /// <summary>
   /// The full name is needed because, within this namespace, VMStartPolicy resolves to the
   /// enclosing namespace.
   /// </summary>
   public interface VMStartPolicyInterop : EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy.VMStartPolicy, ExtensionData, VIObjectCoreInterop
   {
      string VirtualMachineName { get; }
      string VmHostId { get; }
   }
}
