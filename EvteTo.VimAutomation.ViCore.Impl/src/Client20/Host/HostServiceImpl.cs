/*
 * Read-only view of one service on a host: key, label, start policy, ruleset names, the required,
 * running and uninstallable flags, and the owning host's identifier.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface HostServiceImpl : EvteTo.VimAutomation.Types.Host.HostService
   {
      [Description("The host service's key.")]
      string Key { get; }

      [Description("Description label for the host service.")]
      string Label { get; }

      /// <summary>
      /// Policy is a plain string, so the type does not restrict it to the values named in its
      /// description.
      /// </summary>
      [Description("The host service's security policy: automatic, off, or on.")]
      string Policy { get; }

      [Description("Whether the service is required to operate.")]
      bool Required { get; }

      [Description("Keywords of the ports opened by the service.")]
      string[] Ruleset { get; }

      [Description("Whether the service is running.")]
      bool Running { get; }

      [Description("Whether the service can be uninstalled.")]
      bool Uninstallable { get; }

      string VMHostId { get; }
   }
}
