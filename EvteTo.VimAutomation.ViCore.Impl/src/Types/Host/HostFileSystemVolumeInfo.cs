/*
 * File system volume on a host: name, type, path, access mode and capacity as a long.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   using Types = EvteTo.VimAutomation.ViCore.Types.V1;

   public interface HostFileSystemVolumeInfo
   {
      string AccessMode { get; }

      string Path { get; }

      long Capacity { get; }

      string Name { get; }

      string Type { get; }
   }
}
