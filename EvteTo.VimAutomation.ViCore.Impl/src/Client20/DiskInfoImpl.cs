using System;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>Client20 implementation class for Disk</summary>
   public interface  DiskInfoImpl
      : Types.DiskInfo
   {
      /// <summary>The Path</summary>
      String Path { get; }
    
      /// <summary>The Capacity</summary>
      System.Int64 Capacity { get; }
    
      /// <summary>The FreeSpace</summary>
      System.Int64 FreeSpace { get; }
   }
}
