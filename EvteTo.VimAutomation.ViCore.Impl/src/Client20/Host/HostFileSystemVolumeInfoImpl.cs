/*
 * Read-only view of one host file-system volume; Capacity is a non-nullable long, while the other
 * four members are strings.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;

   public interface HostFileSystemVolumeInfoImpl : EvteTo.VimAutomation.Types.Host.HostFileSystemVolumeInfo
   {
      string AccessMode { get; }
      string Path { get; }
      long Capacity { get; }
      string Name { get; }
      string Type { get; }
   }
}
