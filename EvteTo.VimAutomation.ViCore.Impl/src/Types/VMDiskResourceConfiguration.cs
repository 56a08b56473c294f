namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Key matches the Key of the virtual disk it configures.
   /// </summary>
   public interface VMDiskResourceConfiguration
   {
      /// <summary>
      /// The virtual disk identification
      /// </summary>
      int Key { get; }

      /// <summary>
      /// The number of disk shares configured for the virtual disk based on the configured the shares level.
      /// </summary>
      int NumDiskShares { get; }

      /// <summary>
      /// The shares level that is configured for the virtual disk.
      /// </summary>
      ViCore.Types.V1.SharesLevel DiskSharesLevel { get; }
   }
}
