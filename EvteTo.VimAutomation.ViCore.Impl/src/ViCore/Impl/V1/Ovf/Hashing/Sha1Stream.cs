using System;
using System.IO;
using System.Security.Cryptography;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Passes reads and writes through to the inner stream and hashes the bytes with SHA1.
   /// Hash is set when the stream is closed.
   /// </summary>
   internal class Sha1Stream : Stream
   {
      public Sha1Stream(Stream innerStream)
      {
         _innerStream = innerStream;
         _hasher = SHA1.Create();
      }

      /// <summary>
      /// Lower-case hex SHA1 of the bytes read or written; null until Close.
      /// </summary>
      public string Hash
      {
         get { return _hash; }
      }

      public override bool CanRead
      {
         get { return _innerStream.CanRead; }
      }

      public override bool CanSeek
      {
         get { return _innerStream.CanSeek; }
      }

      public override bool CanWrite
      {
         get { return _innerStream.CanWrite; }
      }

      public override long Length
      {
         get { return _innerStream.Length; }
      }

      public override long Position
      {
         get { return _innerStream.Position; }
         set { _innerStream.Position = value; }
      }

      public override void Flush()
      {
         _innerStream.Flush();
      }

      public override int Read(byte[] buffer, int offset, int count)
      {
         int read = _innerStream.Read(buffer, offset, count);
         if (read > 0)
         {
            _hasher.TransformBlock(buffer, offset, read, null, 0);
         }
         return read;
      }

      public override void Write(byte[] buffer, int offset, int count)
      {
         _innerStream.Write(buffer, offset, count);
         _hasher.TransformBlock(buffer, offset, count, null, 0);
      }

      public override long Seek(long offset, SeekOrigin origin)
      {
         return _innerStream.Seek(offset, origin);
      }

      public override void SetLength(long value)
      {
         _innerStream.SetLength(value);
      }

      /// <summary>
      /// Finishes the hash and closes the inner stream; a second call does nothing.
      /// </summary>
      public override void Close()
      {
         if (!_closed)
         {
            _closed = true;
            _hasher.TransformFinalBlock(new byte[0], 0, 0);
            _hash = HashUtilities.GetHexStringFromBytes(_hasher.Hash);
            _innerStream.Close();
         }
         base.Close();
      }

      private readonly Stream _innerStream;
      private readonly HashAlgorithm _hasher;
      private string _hash;
      private bool _closed;
   }
}
