/*
 * Ties the public snapshot and VM question types to the ViCore interop interfaces; none of these
 * interfaces adds members of its own.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.VM
{
   public interface SnapshotInterop : Snapshot, VIObjectInterop, ExtensionData
   {
   }

   public interface VMQuestionInterop : VMQuestion, ExtensionData, VIObjectCoreInterop
   {
   }

   /// <summary>
   /// The question option alone is not tied to a connection object.
   /// </summary>
   public interface VMQuestionOptionInterop : VMQuestionOption
   {
   }

   public interface VMResourceConfigurationInterop : VMResourceConfiguration, VIObjectCoreInterop
   {
   }
}
