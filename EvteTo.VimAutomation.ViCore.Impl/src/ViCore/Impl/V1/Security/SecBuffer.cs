using System;
using System.Runtime.InteropServices;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Security
{
   /// <summary>
   /// Laid out sequentially to match the native SSPI buffer structure. It owns unmanaged memory,
   /// which must be released through Dispose.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct SecBuffer : IDisposable
   {
      /// <summary>
      /// Specifies the size of the buffer, in bytes
      /// </summary>
      public int CbBuffer;
      /// <summary>
      /// Bit flags that indicate the type of buffer
      /// </summary>
      public int BufferType;
      /// <summary>
      /// Pointer to the buffer
      /// </summary>
      public IntPtr PvBuffer;

      /// <summary>
      /// Creates an empty SecBuffer object
      /// </summary>
      /// <param name="bufferSize"></param>
      public SecBuffer(int bufferSize)
      {
         CbBuffer = bufferSize;
         BufferType = (int) SecBufferType.SECBUFFER_TOKEN;
         // The memory from AllocHGlobal is not zeroed, so its contents are undefined until the
         // native call writes to it.
         PvBuffer = Marshal.AllocHGlobal(bufferSize);
      }

      /// <summary>
      /// Creates a new SecBuffer object
      /// </summary>
      /// <param name="secBufferBytes"></param>
      public SecBuffer(byte[] secBufferBytes)
      {
         CbBuffer = secBufferBytes.Length;
         BufferType = (int)SecBufferType.SECBUFFER_TOKEN;
         // Throws if the array is null. An empty array still allocates and gives a size of zero.
         PvBuffer = Marshal.AllocHGlobal(CbBuffer);
         Marshal.Copy(secBufferBytes, 0, PvBuffer, CbBuffer);
      }

      #region IDisposable Members

      public void Dispose()
      {
         // Resets the pointer so that calling Dispose twice on the same copy does not free it
         // twice. Copies of this struct still hold the old pointer.
         if (PvBuffer != IntPtr.Zero)
         {
            Marshal.FreeHGlobal(PvBuffer);
            PvBuffer = IntPtr.Zero;
         }
      }

      #endregion
   }
}
