using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// The SHA1 hashes of an OVF package's files, in the manifest (.mf) format
   /// "SHA1(file name)= hex hash", one line a file. File names compare case-insensitively.
   /// </summary>
   internal class OvfManifest
   {
      /// <summary>
      /// An empty manifest for the package of the given name (file name "name.mf").
      /// </summary>
      public OvfManifest(string name)
      {
         _name = name + ".mf";
      }

      /// <summary>
      /// A manifest read from a file: its content, its file name and the SHA1 of the file.
      /// </summary>
      public OvfManifest(string content, string name, string checksum)
      {
         _name = name;
         _checksum = checksum;
         foreach (Match match in LineRegex.Matches(content))
         {
            AddHash(match.Groups["file"].Value.Trim(), match.Groups["hash"].Value.Trim());
         }
      }

      public string Name
      {
         get { return _name; }
      }

      /// <summary>
      /// SHA1 of the manifest file: the one read, or that of ToFileFormat for a new manifest.
      /// </summary>
      public string Checksum
      {
         get
         {
            if (_checksum != null)
            {
               return _checksum;
            }
            using (HashAlgorithm hasher = SHA1.Create())
            {
               return HashUtilities.GetHexStringFromBytes(hasher.ComputeHash(Encoding.UTF8.GetBytes(ToFileFormat())));
            }
         }
      }

      public void AddHash(string fileName, string hash)
      {
         if (!_hashes.ContainsKey(fileName))
         {
            _order.Add(fileName);
         }
         _hashes[fileName] = hash;
      }

      /// <summary>
      /// The hash of the file, or null when the manifest has none.
      /// </summary>
      public string GetHash(string fileName)
      {
         string hash;
         return fileName != null && _hashes.TryGetValue(fileName, out hash) ? hash : null;
      }

      public string ToFileFormat()
      {
         var builder = new StringBuilder();
         foreach (string fileName in _order)
         {
            builder.Append("SHA1(").Append(fileName).Append(")= ").Append(_hashes[fileName]).Append('\n');
         }
         return builder.ToString();
      }

      private static readonly Regex LineRegex =
         new Regex(@"^SHA1\((?<file>[^)]*)\)\s*=\s*(?<hash>[0-9a-fA-F]+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);

      private readonly string _name;
      private readonly string _checksum;
      private readonly Dictionary<string, string> _hashes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      private readonly List<string> _order = new List<string>();
   }
}
