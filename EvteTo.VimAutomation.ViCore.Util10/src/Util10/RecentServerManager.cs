using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// The servers the user connected to, most used first, kept in "recent_servers.xml" of the
   /// user's config folder.
   /// </summary>
   public static class RecentServerManager
   {
      private const int MaxDisplayableEntriesCount = 10;
      private static readonly object _sync = new object();

      private static string FilePath
      {
         get { return Path.Combine(ConfigFolder.User, "recent_servers.xml"); }
      }

      /// <summary>
      /// The most used servers (at most ten), most used and then most recent first.
      /// </summary>
      public static string[] GetRecentServerList()
      {
         lock (_sync)
         {
            return Load().Root.Elements("Server")
               .OrderByDescending(e => (int)e.Attribute("Hits"))
               .ThenByDescending(e => (DateTime)e.Attribute("LastHit"))
               .Take(MaxDisplayableEntriesCount)
               .Select(e => (string)e.Attribute("Name"))
               .ToArray();
         }
      }

      /// <summary>
      /// Counts a connection to the server.
      /// </summary>
      public static void RegisterRecentServerHit(string server)
      {
         lock (_sync)
         {
            XDocument document = Load();
            XElement entry = document.Root.Elements("Server")
               .FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), server, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
            {
               entry = new XElement("Server", new XAttribute("Name", server), new XAttribute("Hits", 0));
               document.Root.Add(entry);
            }
            entry.SetAttributeValue("Hits", (int)entry.Attribute("Hits") + 1);
            entry.SetAttributeValue("LastHit", DateTime.UtcNow);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            document.Save(FilePath);
         }
      }

      private static XDocument Load()
      {
         return File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("RecentServers"));
      }
   }
}
