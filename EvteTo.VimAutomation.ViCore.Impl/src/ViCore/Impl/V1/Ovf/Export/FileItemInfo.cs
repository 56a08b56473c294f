/*
 * Holds what the export code knows about one file of an exported appliance. The name, device key
 * and disk flag are fixed at construction. The checksum and the three nullable sizes start out
 * null and are filled in later; for instance, Size is set once a download has finished copying the
 * file's bytes.
 */
using System;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Export
{
   internal class FileItemInfo
   {
      #region Constructors

      public FileItemInfo(string name, string deviceKey, bool isDisk)
      {
         _name = name;
         _deviceKey = deviceKey;
         _isDisk = isDisk;
      }

      #endregion

      #region Public interface

      public bool IsDisk
      {
         get
         {
            return _isDisk;
         }
      }

      public String Checksum
      {
         get
         {
            return _checksum;
         }
         set
         {
            _checksum = value;
         }
      }

      public String DeviceKey
      {
         get
         {
            return _deviceKey;
         }
      }

      public String Name
      {
         get
         {
            return _name;
         }
      }

      /// <summary>
      /// Null until set; the export containers store here the byte count returned by the stream
      /// copy.
      /// </summary>
      public long? Size
      {
         get
         {
            return _size;
         }
         set
         {
            _size = value;
         }
      }

      public long? PopulatedSize
      {
         get
         {
            return _populatedSize;
         }
         set
         {
            _populatedSize = value;
         }
      }

      public long? Capacity
      {
         get
         {
            return _capacity;
         }
         set
         {
            _capacity = value;
         }
      }

      /// <summary>
      /// Orders items by Name using string.CompareTo, which is a culture-sensitive comparison, so
      /// it fits List.Sort as a Comparison delegate. A null Name on the first argument throws
      /// NullReferenceException.
      /// </summary>
      public static int CompareByName(FileItemInfo a, FileItemInfo b)
      {
         return a.Name.CompareTo(b.Name);
      }

      #endregion

      #region Private members

      private readonly string _name;
      private readonly string _deviceKey;
      private readonly bool _isDisk;
      private long? _size;
      private string _checksum;
      private long? _populatedSize;
      private long? _capacity;

      #endregion
   }
}
