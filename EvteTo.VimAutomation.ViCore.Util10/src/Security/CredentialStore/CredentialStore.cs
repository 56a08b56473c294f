/*
 * Keeps host, user and password entries in an XML document that is loaded once when the store is
 * built and written back to disk after each AddPassword. CredentialStoreFactory only chooses the
 * file and the read-only flag. Each password is encrypted with AES-CBC under a 32-byte key, which
 * is read from a key file beside the store or created there on first use. Close only sets a flag,
 * after which every public call throws ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace EvteTo.Security.CredentialStore
{
   /// <summary>
   /// Stored passwords of users of servers.
   /// </summary>
   public interface ICredentialStore
   {
      /// <summary>
      /// Stores (or replaces) the password of the user of the host; true when it was new.
      /// </summary>
      bool AddPassword(string host, string username, char[] password);

      /// <summary>
      /// The stored password; null when there is none.
      /// </summary>
      char[] GetPassword(string host, string username);

      IEnumerable<string> GetUsernames(string host);

      void Close();
   }

   /// <summary>
   /// Opens the credential store file: the given file, else "credstore.xml" in the user's config
   /// folder.
   /// </summary>
   public static class CredentialStoreFactory
   {
      public static ICredentialStore CreateCredentialStore()
      {
         // The cast selects the FileInfo overload, so this opens the default file for writing.
         return CreateCredentialStore((FileInfo)null);
      }

      public static ICredentialStore CreateCredentialStore(bool readOnly)
      {
         // Read-only mode is only available for the default file.
         return new FileCredentialStore(DefaultFile, readOnly);
      }

      public static ICredentialStore CreateCredentialStore(FileInfo file)
      {
         return new FileCredentialStore(file ?? DefaultFile, false);
      }

      private static FileInfo DefaultFile
      {
         get { return new FileInfo(Path.Combine(VimAutomation.ViCore.Util10.ConfigFolder.User, "credstore.xml")); }
      }
   }

   /// <summary>
   /// An XML file of host, user and password entries. Passwords are encrypted with AES under a key
   /// kept in a key file next to the store that only the user may read.
   /// </summary>
   internal class FileCredentialStore : ICredentialStore
   {
      private const string KeyFileName = "credstore.key";

      private readonly FileInfo _file;
      private readonly bool _readOnly;
      private readonly XDocument _document;
      private bool _closed;

      public FileCredentialStore(FileInfo file, bool readOnly)
      {
         _file = file;
         _readOnly = readOnly;
         // Changes made to the file by others after this load are not seen. A missing file gives
         // an empty root in memory that reaches disk only on the first Save.
         _document = file.Exists ? XDocument.Load(file.FullName) : new XDocument(new XElement("CredentialStore"));
      }

      public bool AddPassword(string host, string username, char[] password)
      {
         AssertOpen();
         if (_readOnly)
         {
            throw new InvalidOperationException("The credential store is open for reading only.");
         }
         XElement entry = FindEntry(host, username);
         // The result is true for a new entry and false when an existing password is replaced.
         bool added = entry == null;
         if (added)
         {
            entry = new XElement("Entry", new XAttribute("Host", host), new XAttribute("User", username));
            _document.Root.Add(entry);
         }
         // A null password is stored as the encryption of an empty string, so GetPassword later
         // returns an empty array rather than null.
         entry.SetAttributeValue("Password", Encrypt(new string(password ?? new char[0])));
         Save();
         return added;
      }

      public char[] GetPassword(string host, string username)
      {
         AssertOpen();
         XElement entry = FindEntry(host, username);
         return entry == null ? null : Decrypt((string)entry.Attribute("Password")).ToCharArray();
      }

      public IEnumerable<string> GetUsernames(string host)
      {
         AssertOpen();
         // ToList copies the names now. Because user names compare by case, "Admin" and "admin"
         // are both listed.
         return Entries.Where(e => string.Equals((string)e.Attribute("Host"), host, StringComparison.OrdinalIgnoreCase))
            .Select(e => (string)e.Attribute("User")).ToList();
      }

      public void Close()
      {
         // Nothing is saved or released here, since no file stays open between calls.
         _closed = true;
      }

      private IEnumerable<XElement> Entries
      {
         get { return _document.Root.Elements("Entry"); }
      }

      private XElement FindEntry(string host, string username)
      {
         // The host compares without case and the user with case, so one host can hold separate
         // entries for "Admin" and "admin".
         return Entries.FirstOrDefault(e =>
            string.Equals((string)e.Attribute("Host"), host, StringComparison.OrdinalIgnoreCase) &&
            string.Equals((string)e.Attribute("User"), username, StringComparison.Ordinal));
      }

      private void AssertOpen()
      {
         if (_closed)
         {
            throw new ObjectDisposedException("CredentialStore");
         }
      }

      private void Save()
      {
         // Creating the folder first lets the first save into a new config folder succeed.
         Directory.CreateDirectory(_file.DirectoryName);
         _document.Save(_file.FullName);
      }

      private string Encrypt(string text)
      {
         using (Aes aes = Aes.Create())
         {
            aes.Key = GetKey();
            aes.GenerateIV();
            // A new IV is drawn for each call, so saving the same password twice gives different
            // text.
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            // The stored layout is the 16-byte IV followed by the cipher text, in Base64. A 5-byte
            // password pads to 16 bytes, which makes 32 bytes in all, or 44 characters.
            return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
         }
      }

      private string Decrypt(string data)
      {
         byte[] bytes = Convert.FromBase64String(data);
         using (Aes aes = Aes.Create())
         {
            aes.Key = GetKey();
            // The first 16 bytes are taken as the IV, matching the layout that Encrypt writes.
            byte[] iv = bytes.Take(16).ToArray();
            return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.Skip(16).ToArray(), iv));
         }
      }

      /// <summary>
      /// The key of the store's folder, made on first use with access for the user only.
      /// </summary>
      private byte[] GetKey()
      {
         // Every store file in the same folder shares this one key file.
         string keyFile = Path.Combine(_file.DirectoryName, KeyFileName);
         if (File.Exists(keyFile))
         {
            return File.ReadAllBytes(keyFile);
         }
         Directory.CreateDirectory(_file.DirectoryName);
         byte[] key = RandomNumberGenerator.GetBytes(32);
         // CreateNew throws if the key file appeared after the Exists check.
         FileStreamOptions options = new FileStreamOptions { Mode = FileMode.CreateNew, Access = FileAccess.Write };
         if (!OperatingSystem.IsWindows())
         {
            // Outside Windows the key file gets mode 0600; on Windows no access rule is set here.
            options.UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite;
         }
         using (FileStream stream = new FileStream(keyFile, options))
         {
            stream.Write(key, 0, key.Length);
         }
         return key;
      }
   }
}
