using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10;
using ViCommon = EvteTo.VimAutomation.ViCore.Util10.Common;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
   /// <summary>
   /// An implementation of the DiskInfo type interface.
   /// </summary>
   public class DiskInfoImpl : DiskInfo
   {
      /// <summary>
      /// Sizes are stored in bytes; the GB properties convert them on every read.
      /// </summary>
      private readonly long _capacity;
      private readonly long _freeSpace;
      private readonly string _path;

      /// <summary>
      /// Initializes a new instance of the <see cref="DiskInfoImpl"/> class.
      /// </summary>
      /// <param name="path">The path.</param>
      /// <param name="capacity">The capacity.</param>
      /// <param name="freeSpace">The free space.</param>
      internal DiskInfoImpl(string path, long capacity, long freeSpace)
      {
         // Nothing checks that free space is at most capacity or that either size is non-negative.
         _path = path;
         _capacity = capacity;
         _freeSpace = freeSpace;
      }

      #region DiskInfo Members

      /// <summary>
      /// Gets the path.
      /// </summary>
      /// <value>The path.</value>
      public string Path
      {
         [DebuggerStepThrough]
         get { return _path; }
      }

      /// <summary>
      /// Gets the capacity in bytes.
      /// </summary>
      /// <value>The capacity.</value>
      public long Capacity
      {
         [DebuggerStepThrough]
         get { return _capacity; }
      }

      /// <summary>
      /// Gets the capacity in gigabytes.
      /// </summary>
      /// <value>The capacity in gigabytes.</value>
      public decimal CapacityGB
      {
         [DebuggerStepThrough]
         get { return ViCommon.UnitConverter.ConvertByteToGB(Capacity); }
      }

      /// <summary>
      /// Gets the free space in bytes.
      /// </summary>
      /// <value>The free space.</value>
      public long FreeSpace
      {
         [DebuggerStepThrough]
         get { return _freeSpace; }
      }

      /// <summary>
      /// Gets the free space in gigabytes.
      /// </summary>
      /// <value>The free space in gigabytes.</value>
      public decimal FreeSpaceGB
      {
         [DebuggerStepThrough]
         get { return ViCommon.UnitConverter.ConvertByteToGB(FreeSpace); }
      }

      #endregion

      public override string ToString()
      {
         // Prints bytes, not GB, and a null path prints as empty.
         return string.Format("Capacity:{0}, FreeSpace:{1}, Path:{2}", Capacity, FreeSpace, Path);
      }
   }
}
