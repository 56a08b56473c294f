using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Tar;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Tar
{
   /// <summary>
   /// Writes a tar archive (OVA) to a seekable stream. Entries are written one after the other;
   /// written entries can be patched in place (content of the same size, or the size in the header
   /// of the last entry), which needs the target stream to seek.
   /// </summary>
   internal class TarWriter : Stream
   {
      private const int BLOCK_SIZE = 512;

      public TarWriter(Stream output)
      {
         _output = output;
      }

      /// <summary>
      /// Starts an entry whose size is not known yet (see PatchLastEntrySize).
      /// </summary>
      public TarEntry PutNextEntry(string name)
      {
         return PutNextEntry(name, 0);
      }

      public TarEntry PutNextEntry(string name, long size)
      {
         TarEntry entry = TarEntry.CreateTarEntry(name);
         entry.Size = size;
         _lastEntry = entry;
         _headerPositions[entry] = _output.Position;
         WriteHeader(entry);
         _entryBytes = 0;
         return entry;
      }

      /// <summary>
      /// Pads the current entry's data to a whole block.
      /// </summary>
      public void CloseEntry()
      {
         long rest = _entryBytes % BLOCK_SIZE;
         if (rest != 0)
         {
            _output.Write(new byte[BLOCK_SIZE - rest], 0, (int)(BLOCK_SIZE - rest));
         }
         _entryBytes = 0;
      }

      /// <summary>
      /// Sets the size in the header of the last entry written.
      /// </summary>
      public void PatchLastEntrySize(long size)
      {
         long end = _output.Position;
         _lastEntry.Size = size;
         _output.Position = _headerPositions[_lastEntry];
         WriteHeader(_lastEntry);
         _output.Position = end;
      }

      /// <summary>
      /// Overwrites the data of a written entry; the content must not be longer than the entry.
      /// </summary>
      public void PatchEntry(TarEntry entry, byte[] content)
      {
         if (content.Length > entry.Size)
         {
            throw new ArgumentException("content");
         }
         long end = _output.Position;
         _output.Position = _headerPositions[entry] + BLOCK_SIZE;
         _output.Write(content, 0, content.Length);
         _output.Position = end;
      }

      /// <summary>
      /// Ends the archive (two zero blocks) and closes the target stream; a second call does
      /// nothing.
      /// </summary>
      public override void Close()
      {
         if (!_closed)
         {
            _closed = true;
            _output.Write(new byte[2 * BLOCK_SIZE], 0, 2 * BLOCK_SIZE);
            _output.Close();
         }
         base.Close();
      }

      public override void Write(byte[] buffer, int offset, int count)
      {
         _output.Write(buffer, offset, count);
         _entryBytes += count;
      }

      public override void Flush()
      {
         _output.Flush();
      }

      public override bool CanRead
      {
         get { return false; }
      }

      public override bool CanSeek
      {
         get { return false; }
      }

      public override bool CanWrite
      {
         get { return !_closed; }
      }

      public override long Length
      {
         get { throw new NotSupportedException(); }
      }

      public override long Position
      {
         get { throw new NotSupportedException(); }
         set { throw new NotSupportedException(); }
      }

      public override int Read(byte[] buffer, int offset, int count)
      {
         throw new NotSupportedException();
      }

      public override long Seek(long offset, SeekOrigin origin)
      {
         throw new NotSupportedException();
      }

      public override void SetLength(long value)
      {
         throw new NotSupportedException();
      }

      private void WriteHeader(TarEntry entry)
      {
         var header = new byte[BLOCK_SIZE];
         entry.WriteEntryHeader(header, Encoding.UTF8);
         _output.Write(header, 0, header.Length);
      }

      private readonly Stream _output;
      private readonly Dictionary<TarEntry, long> _headerPositions = new Dictionary<TarEntry, long>();
      private TarEntry _lastEntry;
      private long _entryBytes;
      private bool _closed;
   }
}
