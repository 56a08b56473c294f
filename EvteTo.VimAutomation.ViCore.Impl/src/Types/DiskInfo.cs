namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Capacity and FreeSpace are in bytes, unlike the MB and KB units used elsewhere.
   /// </summary>
   public interface DiskInfo
   {
      // VM absolute path of the disk.
      string Path { get; }

      // Full capacity of the disk in bytes.
      long Capacity { get; }

      // free Space of the disk in bytes.
      long FreeSpace { get; }
   }
}
