namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// DiskMBs and DiskPaths are parallel arrays, and so are Networks and the VM's adapters.
   /// </summary>
   public interface VmVirtualHardware : VIObject
   {
      /// <summary>
      /// Virtual machine disk sizes (MB)
      /// </summary>
      long[] DiskMBs { get; }

      /// <summary>
      /// Virtual machine disk paths
      /// </summary>
      string[] DiskPaths { get; }

      /// <summary>
      /// Virtual machine memory amount (MB)
      /// <remarks>
      /// Note that VM memory will always be a multiple of 4.
      /// E.g. if amount of memory specified is 535 MB,
      /// it will be rounded up to the next multiple of 4: 536 MB.
      /// </remarks>
      /// </summary>
      long MemoryMB { get; }

      /// <summary>
      /// Number of virtual CPUs
      /// </summary>
      int NumCpu { get; }

      /// <summary>
      /// Flag indicating whether a floppy drive exists.
      /// </summary>
      /// <remarks>
      /// Note, this doesn't mean there is a floppy (.flp) in the floppy drive.
      /// </remarks>
      bool Floppy { get; }

      /// <summary>
      /// Flag indicating whether a CD drive exists.
      /// </summary>
      /// <remarks>
      /// Note, this property is supported only in Virtual machines with
      /// Hardware Version 8 or higher. Supported in PowerCLI 5.1 and higher.
      /// </remarks>      
      bool CD { get; }

      /// <summary>
      /// Guest OS Id
      /// </summary>
      string GuestId { get; }

      /// <summary>
      /// Networks array, depending on number of network adapters.
      /// </summary>
      /// <remarks>
      /// If there are configured network adapters,
      /// but the "connected" state of an adapter is set to false,
      /// Networks[i] will still contain the name of the network that the adapter is connected to.
      /// It's up to the user to evaluate the "connected" state of the respective nic.
      /// </remarks>
      string[] Networks { get; }
   }
}
