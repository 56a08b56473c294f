using System;
using System.IO;
using EvteTo.VimAutomation.ViCore.Impl.Resources;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Base stream class for streams that validate the checksum of their contents.
   /// This class provides for the offical stream validation nomenclatures, and 
   /// keeps track of its own size
   /// </summary>
   internal abstract class ValidatingStream : Stream
   {
      private readonly string _identifier;
      private long? _actualSize;
      private long _bytesRead;

      protected ValidatingStream(string identifier)
      {
         _identifier = identifier;
         _bytesRead = 0;
      }

      public string Identifier
      {
         get { return _identifier; }
      }

      public virtual long ActualSize
      {
         get
         {
            if (!_actualSize.HasValue)
            {
               throw new InvalidOperationException(Strings.ViCore_ValidatingStream_SizeNotAvailable);
            }
            return _actualSize.Value;
         }
      }

      /// <summary>
      /// Overrides do not call the base Stream.Close here, so derived classes close their own inner
      /// streams.
      /// </summary>
      public override void Close()
      {
         _actualSize = _bytesRead;
      }

      public abstract bool? IsCorrupt(OvfManifest manifest);

      protected void OnBytesRead(int bytesRead)
      {
         _bytesRead += bytesRead;
      }
   }
}
