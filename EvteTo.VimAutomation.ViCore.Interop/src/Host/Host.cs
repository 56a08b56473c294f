/*
 * Declares interop interfaces for host-level objects such as services, firmware, firewall
 * settings, patches, routes, SNMP and time zones, and none adds members. They differ only in their
 * bases. Most combine ExtensionData with VIObjectCoreInterop. VMHostAuthenticationInterop reaches
 * the fuller VIObjectInterop, the time zone is a NamedObjectInterop, and the firmware bundle and
 * trap target have no interop base at all. Which base an interface has decides which service
 * parameters typed on those bases will accept it.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host
{
   public interface HostFirmwareBundleInterop : HostFirmwareBundle
   {
   }

   public interface HostFirmwareInterop : HostFirmware, ExtensionData
   {
   }

   public interface HostServiceInterop : HostService, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface TrapTargetInterop : TrapTarget
   {
   }

   public interface VMHostAuthenticationInterop : VMHostAuthentication, VIObjectInterop
   {
   }

   public interface VMHostDiagnosticPartitionInterop : VMHostDiagnosticPartition, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VMHostFirewallDefaultPolicyInterop : VMHostFirewallDefaultPolicy, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VMHostFirewallExceptionInterop : VMHostFirewallException, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VmHostModuleInterop : VmHostModule, VIObjectCoreInterop
   {
   }

   public interface VMHostPatchInterop : VMHostPatch, VIObjectCoreInterop
   {
   }

   public interface VMHostPatchResultInterop : VMHostPatchResult, VIObjectCoreInterop
   {
   }

   public interface VMHostRouteInterop : VMHostRoute, VIObjectCoreInterop
   {
   }

   public interface VmHostSnmpInterop : VmHostSnmp, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface VMHostTimeZoneInterop : VMHostTimeZone, NamedObjectInterop
   {
   }
}
