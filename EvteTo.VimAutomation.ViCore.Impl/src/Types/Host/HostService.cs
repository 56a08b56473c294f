/*
 * Host service state: key, label, policy, required, running and uninstallable flags, a ruleset
 * array and the owning host ID.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   public interface HostService : VIObjectCore
   {
      string Key { get; }
      string Label { get; }
      string Policy { get; }
      bool Required { get; }

      bool Running { get; }

      bool Uninstallable { get; }

      string[] Ruleset { get; }

      string VMHostId { get; }
   }
}
