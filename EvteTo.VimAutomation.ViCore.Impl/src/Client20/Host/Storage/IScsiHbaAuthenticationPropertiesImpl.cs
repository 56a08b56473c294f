/*
 * Current CHAP settings of an iSCSI adapter. The names are strings, and the type and all four
 * flags are nullable, so each may be unset.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

   public interface IScsiHbaAuthenticationPropertiesImpl : EvteTo.VimAutomation.Types.Host.Storage.IScsiHbaAuthenticationProperties
   {
      ChapType? ChapType { get; }

      bool? ChapInherited { get; }

      string ChapName { get; }

      bool? MutualChapEnabled { get; }

      bool? MutualChapInherited { get; }

      string MutualChapName { get; }
   }
}
