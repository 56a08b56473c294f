using System;
using System.Text;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Utilities for dealing with SHA1 hashes
   /// </summary>
   internal static class HashUtilities
   {
      /// <summary>
      /// Converts an array of bytes to their hex string format of lower-case hex letters, 
      /// no separators.
      /// </summary>
      /// <param name="bytes">Raw bytes to convert to a string</param>
      /// <returns>String version of the raw bytes</returns>
      public static string GetHexStringFromBytes(byte[] bytes)
      {
         // Each byte becomes two lowercase digits; for example, {0x0A, 0xFF} becomes "0aff".
         var sb = new StringBuilder();
         foreach (byte b in bytes)
         {
            sb.Append(b.ToString("x2"));
         }
         return sb.ToString();
      }

      /// <summary>
      /// Converts a hex string to an array of bytes.  This function assumes
      /// no separators in the hex string
      /// </summary>
      /// <param name="hexString">Hex string representation of the bytes</param>
      /// <returns>Raw bytes of the hex string</returns>
      public static byte[] GetBytesFromHexString(string hexString)
      {
         // An odd trailing digit is ignored, so "abc" yields {0xAB}. A non-hex character makes
         // Convert.ToByte throw.
         byte[] ret = new byte[hexString.Length >> 1];
         for (int i = 0; i < ret.Length; i++)
         {
            string byteString = hexString.Substring(i << 1, 2);
            ret[i] = Convert.ToByte(byteString, 16);
         }
         return ret;
      }
   }
}
