/*
 * Read-only view of a log descriptor: source entity id, creator, file name, format, key, MIME type
 * and a Description as Info.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface LogDescriptorImpl
      : Types.LogDescriptor
   {
      string SourceEntityId { get; }

      string Creator { get; }

      string Filename { get; }

      string Format { get; }

      Description Info { get; }

      string Key { get; }

      string MimeType { get; }
   }
}
