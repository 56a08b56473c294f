using System;
using System.Runtime.InteropServices;

namespace CryptoSupport
{
    public partial class CryptException : ApplicationException
    {
        /// <summary>
        /// Reads the last OS error code at construction, so create this right after the failing
        /// call, before any other Windows call can replace that code.
        /// </summary>
        public CryptException(string msg) : this(msg, Module.GetLastError())
        {;}

        /// <summary>
        /// The message passed to the base class is built from both msg and err.
        /// </summary>
        public CryptException(string msg, uint err) : base(AppendErrLookup(msg, err))
        {;}
    };


    public class Encrypter
    {
        public Encrypter()
        {

        }
    }

    /// <summary>
    /// Skips the runtime's per-call stack walk for unmanaged-code permission, so any caller
    /// reaching these members can invoke the native functions.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    unsafe class Module
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern void* LocalFree(void* p0);
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, ushort* p4, uint p5, sbyte** p6);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetLastError();
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptDestroyKey(uint p0);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptEncrypt(uint p0, uint p1, int p2, uint p3, byte* p4, uint* p5, uint p6);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptReleaseContext(uint p0, uint p1);
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CryptImportPublicKeyInfo(uint p0, uint p1, _CERT_PUBLIC_KEY_INFO* p2, uint* p3);
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern int CertFreeCertificateContext(_CERT_CONTEXT* p0);
        /// <summary>
        /// ANSI entry point, so container and provider names are passed as single-byte sbyte
        /// strings.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptAcquireContextA(uint* p0, sbyte* p1, sbyte* p2, uint p3, uint p4);
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern uint CertGetPublicKeyLength(uint p0, _CERT_PUBLIC_KEY_INFO* p1);
        /// <summary>
        /// Returns a pointer that is later passed to CertFreeCertificateContext.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern _CERT_CONTEXT* CertCreateCertificateContext(uint p0, byte* p1, uint p2);
    }
}
