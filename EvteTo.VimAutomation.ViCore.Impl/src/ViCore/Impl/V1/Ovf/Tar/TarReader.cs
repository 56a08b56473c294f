using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Tar;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Tar
{
   /// <summary>
   /// Reads the entries of a tar archive (OVA) one after the other.
   /// </summary>
   internal class TarReader
   {
      public TarReader(FileInfo tarFile)
      {
         _input = new TarInputStream(tarFile.OpenRead(), Encoding.UTF8);
      }

      /// <summary>
      /// The entry moved to last; null before the first move and after the last entry.
      /// </summary>
      public CustomTarEntry Current
      {
         get { return _current; }
      }

      /// <summary>
      /// Moves to the next entry (skipping the rest of the current one); false at the end. An entry that
      /// was only looked at (its data neither read nor skipped with ProcessEntry) stays the current one,
      /// e.g. the entry after the descriptor when it is no manifest.
      /// </summary>
      public bool MoveNextEntry()
      {
         if (_current != null && !_current.Taken)
         {
            _current.Taken = true;
            return true;
         }
         TarEntry entry = _input.GetNextEntry();
         _current = entry == null ? null : new CustomTarEntry(entry, _input);
         return _current != null;
      }

      /// <summary>
      /// Reads past the data of an entry that is not needed.
      /// </summary>
      public void ProcessEntry(CustomTarEntry entry)
      {
         if (entry != _current)
         {
            return;
         }
         entry.Taken = true;
         var buffer = new byte[64 * 1024];
         while (_input.Read(buffer, 0, buffer.Length) > 0)
         {
         }
      }

      public void Close()
      {
         _input.Close();
      }

      private readonly TarInputStream _input;
      private CustomTarEntry _current;
   }

   /// <summary>
   /// An entry of a TarReader; its stream reads the entry's data from the archive.
   /// </summary>
   internal class CustomTarEntry
   {
      internal CustomTarEntry(TarEntry entry, TarInputStream input)
      {
         _entry = entry;
         _input = input;
      }

      public string Name
      {
         get { return _entry.Name; }
      }

      public long Size
      {
         get { return _entry.Size; }
      }

      public bool IsDirectory
      {
         get { return _entry.IsDirectory; }
      }

      /// <summary>
      /// Whether the entry's data was read or skipped, or the entry was moved to again.
      /// </summary>
      internal bool Taken { get; set; }

      /// <summary>
      /// The entry's data; closing it leaves the archive open.
      /// </summary>
      public Stream GetStream()
      {
         Taken = true;
         return new EntryStream(_input, _entry.Size);
      }

      private class EntryStream : Stream
      {
         public EntryStream(TarInputStream input, long length)
         {
            _input = input;
            _length = length;
         }

         public override int Read(byte[] buffer, int offset, int count)
         {
            int read = _input.Read(buffer, offset, count);
            _position += read;
            return read;
         }

         public override bool CanRead
         {
            get { return true; }
         }

         public override bool CanSeek
         {
            get { return false; }
         }

         public override bool CanWrite
         {
            get { return false; }
         }

         public override long Length
         {
            get { return _length; }
         }

         public override long Position
         {
            get { return _position; }
            set { throw new NotSupportedException(); }
         }

         public override void Flush()
         {
         }

         public override long Seek(long offset, SeekOrigin origin)
         {
            throw new NotSupportedException();
         }

         public override void SetLength(long value)
         {
            throw new NotSupportedException();
         }

         public override void Write(byte[] buffer, int offset, int count)
         {
            throw new NotSupportedException();
         }

         private readonly TarInputStream _input;
         private readonly long _length;
         private long _position;
      }

      private readonly TarEntry _entry;
      private readonly TarInputStream _input;
   }
}
