using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Wraps a <seealso cref="ValidatingStream"/> in gzip decompression, allowing the resulting 
   /// stream to still be validated with the original stream's hash.  It is important to finish
   /// reading the entire generated stream in order to ensure a valid hash can be computed.
   /// </summary>
   /// <remarks>
   /// GZip streams do not verify preamble checksums (which for tape archive were the only way
   /// to detect corrupt or tempered with files).  For this reason, unlike DiskStreams, we need
   /// this special stream, which causes double hashing through the hashes specified in the 
   /// manifest.
   /// </remarks>
   internal class GzipValidatingStream : ValidatingStream
   {
      /// <summary>
      /// Decompresses on read, while the checksum stays that of the compressed bytes seen by the
      /// inner stream. The inner stream's hash is complete only if the whole gzip stream is read.
      /// </summary>
      public GzipValidatingStream(ValidatingStream innerStream)
         : base(innerStream.Identifier)
      {
         _innerStream = innerStream;
         _gzipStream = new GZipInputStream(innerStream);
      }

      public override bool CanRead
      {
         get { return _gzipStream.CanRead; }
      }

      public override bool CanSeek
      {
         get { return _gzipStream.CanSeek; }
      }

      public override bool CanWrite
      {
         get { return _gzipStream.CanWrite; }
      }

      public override void Flush()
      {
         _gzipStream.Flush();
      }

      public override long Length
      {
         get { return _gzipStream.Length; }
      }

      public override long Position
      {
         get { return _gzipStream.Position; }
         set { _gzipStream.Position = value; }
      }

      /// <summary>
      /// Bytes are not counted here; ActualSize is taken from the inner stream instead.
      /// </summary>
      public override int Read(byte[] buffer, int offset, int count)
      {
         return _gzipStream.Read(buffer, offset, count);
      }

      public override long Seek(long offset, SeekOrigin origin)
      {
         return _gzipStream.Seek(offset, origin);
      }

      public override void SetLength(long value)
      {
         _gzipStream.SetLength(value);
      }

      public override void Write(byte[] buffer, int offset, int count)
      {
         _gzipStream.Write(buffer, offset, count);
      }

      public override void Close()
      {
         _gzipStream.Close();
         _innerStream.Close();

         // Our parent class must come last, as its ActualSize being non-null 
         // no doubt allows attempts to retrieve hash information via 
         // IsCorrupt()
         base.Close();
      }

      public override bool? IsCorrupt(OvfManifest manifest)
      {
         return _innerStream.IsCorrupt(manifest);
      }

      /// <summary>
      /// This is the compressed size counted by the inner stream, not the decompressed length.
      /// </summary>
      public override long ActualSize
      {
         get { return _innerStream.ActualSize; }
      }

      private readonly ValidatingStream _innerStream;
      private readonly GZipInputStream _gzipStream;
   }
}
