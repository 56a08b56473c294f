/*
 * Wraps a stream in a Sha1Stream so the data passing through is hashed, and counts the bytes read
 * for ActualSize. It then either records the hash in an OvfManifest under its identifier or
 * compares it with the manifest's entry. The export containers use it both for items read from the
 * network and for the descriptor written to disk.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Creates a stream that transparently calculates the SHA1 hash of all data 
   /// passing through it.  This class is not meant for chunked hashing, for that.
   /// see the ChunkedStream class.
   /// </summary>
   internal class SimpleValidatingStream : ValidatingStream
   {
      public SimpleValidatingStream(Stream innerStream, string identifier)
         : base(identifier)
      {
         _identifier = identifier;
         _innerStream = new Sha1Stream(innerStream);
      }

      public string ActualChechsum
      {
         get { return _innerStream.Hash; }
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

      public override void Flush()
      {
         _innerStream.Flush();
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

      public override int Read(byte[] buffer, int offset, int count)
      {
         int result = _innerStream.Read(buffer, offset, count);
         // Only reads are counted; Write does not call OnBytesRead, so a stream used only for
         // writing reports ActualSize 0.
         OnBytesRead(result);
         return result;
      }

      public override long Seek(long offset, SeekOrigin origin)
      {
         return _innerStream.Seek(offset, origin);
      }

      public override void SetLength(long value)
      {
         _innerStream.SetLength(value);
      }

      public override void Write(byte[] buffer, int offset, int count)
      {
         _innerStream.Write(buffer, offset, count);
      }

      public override void Close()
      {
         // Repeat calls return early, which lets callers close explicitly and still dispose
         // through a using block.
         if (_closed)
         {
            return;
         }

         // The base class fixes ActualSize from the read count before the wrapped stream is
         // closed.
         base.Close();
         _innerStream.Close();
         _closed = true;
      }

      public override bool? IsCorrupt(OvfManifest manifest)
      {
         string actualHash = _innerStream.Hash;
         string expectedHash = manifest.GetHash(_identifier);
         // When the manifest has no entry, or an empty one, there is nothing to compare, so the
         // result is null rather than false.
         if (String.IsNullOrEmpty(expectedHash))
         {
            return null;
         }
         // The comparison ignores hex letter case, so 'ABCD' and 'abcd' count as matching.
         return !actualHash.Equals(expectedHash, StringComparison.OrdinalIgnoreCase);
      }

      public void AddToManifest(OvfManifest manifest)
      {
         string actualHash = _innerStream.Hash;
         manifest.AddHash(_identifier, actualHash);
      }

      private readonly string _identifier;
      private readonly Sha1Stream _innerStream;
      private bool _closed;
   }
}
