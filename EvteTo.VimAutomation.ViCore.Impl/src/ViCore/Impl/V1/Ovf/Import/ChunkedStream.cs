/*
 * Presents a series of part streams, supplied one at a time by a subclass through GetNextStream,
 * as one forward-only, read-only stream. While reading, it hashes the whole sequence with one SHA1
 * instance and passes each part through its own Sha1Stream wrapper. When a part runs out, its hash
 * is recorded, keyed by the base path plus a nine-digit part number. After Close, IsCorrupt checks
 * these hashes against an OvfManifest, the whole sequence first and then each part.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using EvteTo.VimAutomation.ViCore.Impl.Resources;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Import
{
   /// <summary>
   /// Base class for streams that can read from multiple parts of an OVA/OVF,
   /// which are split into separate files.  The ChunkedStream has intimate 
   /// knowledge of how to present these files as a single uninterrupted stream,
   /// allowing them to be uploaded to a server, etc.
   /// </summary>
   internal abstract class ChunkedStream : ValidatingStream
   {
      /// <summary>
      /// A null result ends the sequence; Index already holds the number of the part being
      /// requested, starting at 0.
      /// </summary>
      protected abstract Stream GetNextStream();

      protected int Index
      {
         get { return _currentIndex; }
      }

      protected void MoveToNextStream()
      {
         // A part's hash is stored only here, after a read on it has returned 0, so a part not
         // read to its end before Close never gets an entry.
         _currentStream.Close();

         string actualChecksum = _currentStream.Hash;
         _actualChecksums[GetPathForChunk(_basePath, _currentIndex)] = actualChecksum;

         ++_currentIndex;
         Stream nextStream = GetNextStream();
         if (nextStream == null)
         {
            _currentStream = null;
         }
         else
         {
            _currentStream = new Sha1Stream(nextStream);
         }
      }

      protected string BasePath
      {
         get { return _basePath; }
      }

      protected ChunkedStream(string basePath)
         : base(basePath)
      {
         _actualChecksums = new Dictionary<string, string>();
         _basePath = basePath;
         _globalPosition = 0;
         _currentIndex = 0;

         _hasher = SHA1.Create();
      }

      public override int Read(byte[] buffer, int offset, int count)
      {
         if (_closed)
         {
            return 0;
         }

         if (!_initialized)
         {
            // The first part is opened on the first Read, not in the constructor, so GetNextStream
            // is first called from here.
            _currentStream = new Sha1Stream(GetNextStream());
            _initialized = true;
         }

         int totalRead = 0;
         // Keeps reading across part boundaries until count bytes are gathered or the parts run
         // out, so a single call may return bytes from two parts.
         while (totalRead < count)
         {
            if (_currentStream == null)
            {
               //End of stream
               break;
            }

            int read = _currentStream.Read(buffer, offset + totalRead,
               count - totalRead);
            // Feeds the same bytes into the whole-sequence hash, in place, before the end-of-part
            // check.
            _hasher.TransformBlock(buffer, offset + totalRead, read, buffer,
               offset + totalRead);
            if (read > 0)
            {
               totalRead += read;
            }
            else
            {
               MoveToNextStream();
            }
         }

         // Position is the running total of bytes returned, and it cannot be set.
         _globalPosition += totalRead;
         OnBytesRead(totalRead);
         return totalRead;
      }

      public override void Close()
      {
         if (_closed)
         {
            return;
         }

         base.Close();

         // Finalising with an empty block fixes the whole-sequence hash; reads after this return
         // 0.
         _hasher.TransformFinalBlock(new byte[0], 0, 0);
         _actualGlobalHash = HashUtilities.GetHexStringFromBytes(_hasher.Hash);

         if (_currentStream != null)
         {
            _currentStream.Close();
         }

         _closed = true;
      }

      protected static string GetPathForChunk(string basePath, int chunkNumber)
      {
         // Example: base path 'disk.vmdk' and part 3 give 'disk.vmdk.000000003'.
         return string.Format("{0}.{1:D9}", basePath, chunkNumber);
      }

      public override bool? IsCorrupt(OvfManifest manifest)
      {
         if (!_closed)
         {
            throw new System.InvalidOperationException(Strings.ViCore_ChunkedStream_CorruptNotAvailable);
         }

         // Returns true on the first mismatch found. If the manifest has no entry for the whole
         // sequence or any part, the result is null; otherwise it is false. For instance, a
         // matching whole hash with no part entries yields false.
         bool? retValue = null;
         string expectedGlobalHash = manifest.GetHash(_basePath);
         if (expectedGlobalHash != null)
         {
            retValue = !expectedGlobalHash.Equals(_actualGlobalHash, System.StringComparison.OrdinalIgnoreCase);
            if (retValue.Value)
            {
               return true;
            }
         }

         foreach (KeyValuePair<string, string> actualChecksum in _actualChecksums)
         {
            string expectedChecksum = manifest.GetHash(actualChecksum.Key);
            if (expectedChecksum != null)
            {
               retValue = !expectedChecksum.Equals(actualChecksum.Value,
                  System.StringComparison.OrdinalIgnoreCase);
               if (retValue.Value)
               {
                  return true;
               }
            }
         }
         return retValue;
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

      public override void Flush()
      {
      }

      public override long Length
      {
         get { throw new System.NotSupportedException("The stream does not support seeking."); }
      }

      public override long Position
      {
         get
         {
            return _globalPosition;
         }
         set
         {
            throw new System.NotSupportedException("The stream does not support seeking.");
         }
      }

      public override long Seek(long offset, SeekOrigin origin)
      {
         throw new System.NotSupportedException("The stream does not support seeking.");
      }

      public override void SetLength(long value)
      {
         throw new System.NotSupportedException("The stream does not support seeking and writing.");
      }

      public override void Write(byte[] buffer, int offset, int count)
      {
         throw new System.NotSupportedException("The stream does not support writing.");
      }

      private readonly string _basePath;
      private readonly Dictionary<string, string> _actualChecksums;
      private Sha1Stream _currentStream;
      private long _globalPosition;
      private int _currentIndex;
      private string _actualGlobalHash;
      private readonly HashAlgorithm _hasher;
      private bool _closed;
      private bool _initialized;
   }
}
