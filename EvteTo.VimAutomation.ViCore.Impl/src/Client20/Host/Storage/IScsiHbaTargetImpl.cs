/*
 * Read-only contract for an iSCSI HBA target: address, an optional port, the owning HBA's key and
 * name, authentication properties and target type.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   using Types = EvteTo.VimAutomation.Types;

   public interface IScsiHbaTargetImpl : Types.Host.Storage.IScsiHbaTarget
   {
      string Address { get; }
      int? Port { get; }
      string IScsiHbaKey { get; }
      ViCore.Types.V1.Host.Storage.IScsiHbaAuthenticationProperties AuthenticationProperties { get; }
      ViCore.Types.V1.Host.Storage.IScsiHbaTargetType Type { get; }
      string IScsiHbaName { get; }
   }
}
