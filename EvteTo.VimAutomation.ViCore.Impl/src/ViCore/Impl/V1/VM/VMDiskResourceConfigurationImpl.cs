/*
 * Holds the resource settings of one virtual disk as read-only values: the disk key, its share
 * count and share level, and an optional I/O-per-second limit, all set once by the constructor.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM
{
    using Strings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;

   public class VMDiskResourceConfigurationImpl : EvteTo.VimAutomation.ViCore.Types.V1.VM.VMDiskResourceConfiguration, Client20.VMDiskResourceConfigurationImpl
   {
      #region Fields

      private readonly int _key;
      private readonly int _numDiskShares;
      private readonly SharesLevel _diskSharesLevel;
      /// <summary>
      /// Nullable, so a configuration can carry no I/O limit at all rather than a numeric one.
      /// </summary>
      private readonly long? _diskLimitIOPerSecond;

      #endregion

      #region Properties

      public int Key
      {
         get { return _key; }
      }

      public int NumDiskShares
      {
         get { return _numDiskShares; }
      }

      public SharesLevel DiskSharesLevel
      {
         get { return _diskSharesLevel; }
      }

      public long? DiskLimitIOPerSecond
      {
         get { return _diskLimitIOPerSecond; }
      }
      #endregion

      #region Constructors

      /// <summary>
      /// The limit comes before the share level here, while the fields list them the other way
      /// round, so callers must follow this parameter order.
      /// </summary>
      internal VMDiskResourceConfigurationImpl(int key, int numDiskShares, long? diskLimitIOPerSecond, SharesLevel diskSharesLevel)
      {
         _key = key;
         _numDiskShares = numDiskShares;
         _diskSharesLevel = diskSharesLevel;
         _diskLimitIOPerSecond = diskLimitIOPerSecond;
      }

      /// <summary>
      /// Shows the level, then the share count, so a level L with 1000 shares prints as "L:1000".
      /// </summary>
      public override string ToString()
      {
          return string.Format("{0}:{1}", DiskSharesLevel, NumDiskShares);
      }

      #endregion       
   }
}
