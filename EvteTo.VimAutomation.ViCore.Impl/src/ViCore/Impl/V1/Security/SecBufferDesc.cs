using System;
using System.Runtime.InteropServices;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Security
{
   /// <summary>
   /// Describes exactly one token buffer. The native buffer struct is copied into separately
   /// allocated memory that this descriptor owns.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct SecBufferDesc : IDisposable
   {
      /// <summary>
      /// Version number. 
      /// </summary>
      public int UlVersion;
      /// <summary>
      /// Number of buffers
      /// </summary>
      public int CBuffers;
      /// <summary>
      /// Pointer to an array of SecBuffer structures. Each element of the buffer describes a buffer used with a function call.
      /// </summary>
      public IntPtr PBuffers;

      /// <summary>
      /// Creates an empty SecBufferDesc object
      /// </summary>
      /// <param name="bufferSize"></param>
      public SecBufferDesc(int bufferSize)
      {
         UlVersion = (int)SecBufferDescVersion.SECBUFFER_VERSION;
         CBuffers = 1;

         // This local copy is not disposed here. Its memory is freed later through the copy
         // written to PBuffers, in Dispose.
         SecBuffer secBuffer = new SecBuffer(bufferSize);

         int secBufferSize = Marshal.SizeOf(secBuffer);
         PBuffers = Marshal.AllocHGlobal(secBufferSize);
         // false means no earlier struct at PBuffers is released, which is right because this
         // memory was just allocated.
         Marshal.StructureToPtr(secBuffer, PBuffers, false);
      }

      /// <summary>
      /// Creates a new SecBufferDesc object
      /// </summary>
      /// <param name="secBufferBytes"></param>
      public SecBufferDesc(byte[] secBufferBytes)
      {
         UlVersion = (int)SecBufferDescVersion.SECBUFFER_VERSION;
         CBuffers = 1;

         SecBuffer secBuffer = new SecBuffer(secBufferBytes);

         int secBufferSize = Marshal.SizeOf(secBuffer);
         PBuffers = Marshal.AllocHGlobal(secBufferSize);
         Marshal.StructureToPtr(secBuffer, PBuffers, false);
      }



      #region IDisposable Members

      public void Dispose()
      {
         if (PBuffers != IntPtr.Zero)
         {
            // Reads the buffer struct back from unmanaged memory so its token memory is freed
            // before the array holding it.
            SecBuffer secBuffer = (SecBuffer)Marshal.PtrToStructure(PBuffers, typeof(SecBuffer));
            secBuffer.Dispose();

            Marshal.FreeHGlobal(PBuffers);
            PBuffers = IntPtr.Zero;
         }
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Copies the current token out of unmanaged memory. A size of zero returns null, not an
      /// empty array.
      /// </summary>
      public Byte[] GetSecBufferByteArray()
      {
         Byte[] secBufferBytes = null;

         if (PBuffers == IntPtr.Zero)
         {
            throw new ObjectDisposedException("Object already disposed.");
         }

         // Reads the struct again so the size written by the native call is the one used.
         SecBuffer secBuffer = (SecBuffer)Marshal.PtrToStructure(PBuffers, typeof(SecBuffer));
         if (secBuffer.CbBuffer > 0)
         {
            secBufferBytes = new byte[secBuffer.CbBuffer];
            Marshal.Copy(secBuffer.PvBuffer, secBufferBytes, 0, secBuffer.CbBuffer);
         }
         return secBufferBytes;
      }

      #endregion
   }
}
