using System;
using System.Runtime.InteropServices;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Security
{
   /// <summary>
   /// Native SSPI credential or context handle.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct SSPI_HANDLE
   {
      public IntPtr LowPart;
      public IntPtr HighPart;
   }

   /// <summary>
   /// Native SSPI time stamp (expiry).
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct SSPI_INTEGER
   {
      public uint LowPart;
      public int HighPart;
   }

   /// <summary>
   /// SSPI packages tried at login; the member names are the package names passed to SSPI.
   /// </summary>
   public enum SspiPackageType
   {
      Kerberos,
      NTLM
   }

   public enum SecBufferType
   {
      SECBUFFER_TOKEN = 2
   }

   public enum SecBufferDescVersion
   {
      SECBUFFER_VERSION = 0
   }
}
