/*
 * A host module with its name, its options string and a server identifier, plus the VIObjectCore
 * members.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   // VmHostModule Implementation
   public interface VmHostModuleImpl : EvteTo.VimAutomation.Types.Host.VmHostModule, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string ServerId { get; }

      [Description("Name of the module.")]
      string Name { get; }

      [Description("Module options string.")]
      string Options { get; }
   }
}
