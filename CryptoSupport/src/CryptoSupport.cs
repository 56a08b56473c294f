/*
 * Encrypts text with the RSA public key of a DER-encoded certificate and reports failures as
 * CryptException, whose message carries a hexadecimal error code and the system's text for it.
 * Encrypt loads the certificate, encrypts the UTF-8 bytes, reverses the cipher bytes and returns
 * Base64. Any CryptographicException is rewrapped with its HResult. The structs and Module declare
 * wincrypt.h layouts and native entry points with raw pointers, so the file needs unsafe
 * compilation.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CryptoSupport
{
    public partial class CryptException : ApplicationException
    {
        /// <summary>
        /// Reads the thread's last Win32 error, so this is only meaningful right after a native
        /// call declared with SetLastError; the unchecked cast keeps the int's bit pattern.
        /// </summary>
        public CryptException(string msg) : this(msg, unchecked((uint)Marshal.GetLastWin32Error()))
        {;}

        public CryptException(string msg, uint err) : base(AppendErrLookup(msg, err))
        {;}

        /// <summary>
        /// The message followed by the error code and the system's text for it.
        /// </summary>
        private static string AppendErrLookup(string msg, uint err)
        {
            // X8 pads to eight hex digits, so 5 becomes "00000005"; the code is cast back to int
            // for Win32Exception to look up its text.
            return msg + " (error 0x" + err.ToString("X8") + ": " + new Win32Exception(unchecked((int)err)).Message + ")";
        }
    };


    public class Encrypter
    {
        public Encrypter()
        {

        }

        /// <summary>
        /// Encrypts text with the RSA public key of the certificate given as DER bytes (the server's
        /// customization encryption key), PKCS #1 v1.5 padded. The cipher text is returned in Base64,
        /// least significant byte first as CryptoAPI's CryptEncrypt gives it.
        /// </summary>
        public static string Encrypt(byte[] key, string text)
        {
            try
            {
                // Both usings dispose the certificate and key even when encryption throws.
                using (X509Certificate2 certificate = X509CertificateLoader.LoadCertificate(key))
                using (RSA rsa = certificate.GetRSAPublicKey())
                {
                    // GetRSAPublicKey gives null when the certificate's key is not RSA, for
                    // example an elliptic-curve key.
                    if (rsa == null)
                    {
                        throw new CryptException("The encryption key holds no RSA public key", 0x80090005);
                    }
                    // PKCS #1 v1.5 allows at most the modulus size minus 11 bytes of plaintext, so
                    // a 2048-bit key takes 245 UTF-8 bytes; longer text throws and is rewrapped
                    // below.
                    byte[] cipher = rsa.Encrypt(Encoding.UTF8.GetBytes(text), RSAEncryptionPadding.Pkcs1);
                    // RSA.Encrypt yields big-endian bytes; reversing gives CryptoAPI's order, so a
                    // reader expecting that layout must not reverse again.
                    Array.Reverse(cipher);
                    return Convert.ToBase64String(cipher);
                }
            }
            catch (CryptographicException ex)
            {
                // The CryptException thrown above is not a CryptographicException, so it passes
                // this catch unchanged.
                throw new CryptException("Encryption with the given key failed: " + ex.Message, unchecked((uint)ex.HResult));
            }
        }
    }

    /// <summary>
    /// CERT_CONTEXT of wincrypt.h.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    unsafe struct _CERT_CONTEXT
    {
        public uint dwCertEncodingType;
        /// <summary>
        /// Points at the certificate's encoded bytes, cbCertEncoded long; field order must match
        /// the native struct because pointers to it are read directly.
        /// </summary>
        public byte* pbCertEncoded;
        public uint cbCertEncoded;
        public void* pCertInfo;
        public void* hCertStore;
    }

    /// <summary>
    /// CERT_PUBLIC_KEY_INFO of wincrypt.h: the algorithm (object id and parameters) and the key bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    unsafe struct _CERT_PUBLIC_KEY_INFO
    {
        public sbyte* AlgorithmObjId;
        public uint AlgorithmParametersLength;
        public byte* AlgorithmParameters;
        public uint PublicKeyLength;
        public byte* PublicKey;
        /// <summary>
        /// Counts the unused low bits in the last byte of the key's bit string.
        /// </summary>
        public uint PublicKeyUnusedBits;
    }

    /// <summary>
    /// Parameters are untyped pointers and integers, so callers must match each native signature
    /// themselves; every import sets SetLastError, which the one-argument CryptException
    /// constructor relies on.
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
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int CryptAcquireContextA(uint* p0, sbyte* p1, sbyte* p2, uint p3, uint p4);
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern uint CertGetPublicKeyLength(uint p0, _CERT_PUBLIC_KEY_INFO* p1);
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern _CERT_CONTEXT* CertCreateCertificateContext(uint p0, byte* p1, uint p2);
    }
}
