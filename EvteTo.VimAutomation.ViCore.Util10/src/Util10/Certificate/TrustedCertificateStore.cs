using System;
using System.IO;
using System.Linq;

namespace EvteTo.VimAutomation.ViCore.Util10.Certificate
{
   /// <summary>
   /// The server certificates the user accepted for good: "host thumbprint" lines in a file of the
   /// user's (or all users') config folder.
   /// </summary>
   public static class TrustedCertificateStore
   {
      private const string FileName = "trusted_certificates.txt";
      private static readonly object _sync = new object();

      public static bool HasCertificateException(string host, string thumbprint)
      {
         return Contains(Path.Combine(ConfigFolder.User, FileName), host, thumbprint) ||
                Contains(Path.Combine(ConfigFolder.AllUsers, FileName), host, thumbprint);
      }

      /// <summary>
      /// Trusts the certificate of the host from now on, for the user or for all users.
      /// </summary>
      public static void AddCertificateException(string host, string thumbprint, bool allUsers)
      {
         string file = Path.Combine(allUsers ? ConfigFolder.AllUsers : ConfigFolder.User, FileName);
         lock (_sync)
         {
            if (Contains(file, host, thumbprint))
            {
               return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.AppendAllLines(file, new[] { host + " " + thumbprint });
         }
      }

      private static bool Contains(string file, string host, string thumbprint)
      {
         lock (_sync)
         {
            return File.Exists(file) && File.ReadAllLines(file)
               .Select(line => line.Split(' '))
               .Any(parts => parts.Length == 2 && string.Equals(parts[0], host, StringComparison.OrdinalIgnoreCase) &&
                             string.Equals(parts[1], thumbprint, StringComparison.OrdinalIgnoreCase));
         }
      }
   }
}
