/*
 * A host patch, carrying its own identifier and its host's identifier.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   public interface VMHostPatchImpl : EvteTo.VimAutomation.Types.Host.VMHostPatch
   {
      string Id { get; }
      string VMHostId { get;}
   }
}
