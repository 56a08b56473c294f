using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Commands.Util
{
    /// <summary>
    /// Class for managing the recently connected server entries 
    /// </summary>
    public class RecentServerManager
    {

        private const string CurrentMonthElementName = "CurrentMonth";
        private const int MaxDisplayableEntriesCount = 10; 
        private const string NameAttributeName = "Name";
        private const string PositionAttributeName = "Position";
        private const string ServerElementName = "Server";
        private const string ServerEntryXPath = "/ServerList/Server";
        private const string ServerListElementName = "ServerList";

        private readonly string _serversFileName;
        private readonly string _serversFilePath;

        /// <summary>
        /// Static and shared by all instances. Each public method sets it first so that every
        /// rating computed during one call uses the same month.
        /// </summary>
        private static DateTime _currentTime;

        /// <summary>
        /// Month names for creating and querying attributes in the XML
        /// </summary>
        private static readonly string[] MonthNames = new string[]{"January", "February", "March", 
                                        "April", "May", "June", "July", "August", "September", 
                                        "October", "November", "December"};

        /// <summary>
        /// Creates an instance of the RecentServerManager which will handle RecentServerList.xml file. The 
        /// module using it needs to have write permissions for the %APPDATA% directory
        /// </summary>
        public RecentServerManager() : this(null)
        {

        }

        /// <summary>
        /// Creates an instance of the RecentServerManager which will handle the servergroup.xml file. The 
        /// module using it needs to have write permissions for the %APPDATA% directory
        /// </summary>
        /// <param name="serverGroup">Server group identifier, used to generate the name of the file</param>
        public RecentServerManager(string serverGroup)
        {
            _serversFileName = GetServerGroupFileName(serverGroup);
            // When APPDATA is unset or empty, the file goes under the temporary folder instead, so
            // the list still persists for the session's machine user. The path is joined with the
            // platform's separator (TEMP and APPDATA are unset on Linux).
            string appData = Environment.GetEnvironmentVariable("appdata");
            _serversFilePath = Path.Combine(String.IsNullOrEmpty(appData) ? Path.GetTempPath() : appData,
                "EvteTo", "PowerCLI", _serversFileName);
        }

        /// <summary>
        /// Gets the file name that the servers specified within the serverGroup
        /// parameter will be stored.
        /// </summary>
        /// <param name="serverGroup">Server group identifier, used to generate the name of the file</param>
        /// <returns>A file name that is safe for a file system</returns>
        private static string GetServerGroupFileName(string serverGroup) 
        {
            // A null or empty group uses the shared default file name.
            string fileName = "RecentServerList.xml";
            if (!String.IsNullOrEmpty(serverGroup)) {
                fileName = serverGroup;
                foreach (char invalidChar in Path.GetInvalidFileNameChars()) {
                    fileName = fileName.Replace(invalidChar, '_');
                }
                // The sanitized group name is cut to at most 20 characters before ".xml" is
                // appended, so "a/b" becomes "a_b.xml" on Windows. Two groups that share their
                // first 20 characters after sanitizing map to the same file.
                fileName = fileName.Substring(0, Math.Min(fileName.Length, 20)) + ".xml";
            }
            return fileName;
        }

        /// <summary>
        /// Gets all recently connected server entries, sorted by their rating
        /// </summary>
        /// <returns>Server entries, sorted by their rating</returns>
        public string[] GetRecentServerList()
        {
            _currentTime = DateTime.Now;
            string[] list = null;
            if (File.Exists(_serversFilePath))
            {
                try
                {
                    List<ServerEntry> serverEntries = new List<ServerEntry>();
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched during Load.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(_serversFilePath);
                    XmlNodeList xmlServerEntries = xmlDocument.SelectNodes(ServerEntryXPath);

                    if (xmlServerEntries != null)
                    {
                        foreach (XmlNode node in xmlServerEntries)
                        {
                            // Only entries with a Position attribute are returned, which is at
                            // most the displayable count written by RegisterRecentServerHit.
                            if (node.Attributes[PositionAttributeName] != null)
                            {
                                ServerEntry serverEntry = new ServerEntry();
                                serverEntry.Name = node.Attributes[NameAttributeName].Value;
                                serverEntry.Position = Int32.Parse(node.Attributes[PositionAttributeName].Value);
                                serverEntries.Add(serverEntry);
                            }
                        }
                    }

                    // Entries are ordered by ascending Position, so slot 1 comes first.
                    serverEntries.Sort(delegate(ServerEntry entry1, ServerEntry entry2)
                    {
                        if (entry1.Position < entry2.Position)
                            return -1;
                        if (entry1.Position > entry2.Position)
                            return 1;

                        return 0;
                    });

                    list = serverEntries.ConvertAll<string>(
                        delegate(ServerEntry entry) { return entry.Name; }).ToArray();
                }
                catch (XmlException)
                {
                    // Only XmlException is converted into an ApplicationException that names the
                    // file. Parse errors in attribute values raise their own exception types.
                    throw new ApplicationException("Recent servers file is corrupt: " + _serversFilePath);
                }
            }

            // Returns null, not an empty array, when the file does not exist.
            return list;
        }

        /// <summary>
        /// Registers server usage - this function should be called on every successful operation 
        /// with the server. The registration/rating algorithm is as follows:
        /// 
        /// Each month has weight from 1 to 12 (depending on the month when it was hit; the current
        /// month has the highest weight - 12); the final rating of the server resource is the sum 
        /// of the montly hits multiplied by the weight. This algorithms insures that as time elapses, 
        /// older string hits which are not reinforced in some way are penalized versus rencently 
        /// used resources.
        /// </summary>
        /// <param name="server">The server string</param>
        public void RegisterRecentServerHit(string server)
        {
            _currentTime = DateTime.Now;
            // Zero-based month index (0 to 11), used to index MonthNames.
            var currentMonth = _currentTime.Month - 1;
            try
            {
                // The first hit creates the file with only the root and the CurrentMonth element,
                // so the lookup below finds that node.
                if (!File.Exists(_serversFilePath))
                {
                    InitializeXmlFile();
                }

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(_serversFilePath);

                var serverEntries = ReadServerEntries(xmlDocument);

                // check if the month has changed
                XmlNode currentMonthNode = xmlDocument.SelectSingleNode("/ServerList/CurrentMonth");
                // The stored month name marks the last month a hit was registered. When it
                // differs, the counter for the new current month still holds a count from the same
                // month a year or more ago, so it is reset before ratings are recomputed.
                if (currentMonthNode.InnerText != MonthNames[currentMonth])
                {
                    currentMonthNode.InnerText = MonthNames[currentMonth];

                    // recalculate server ratings
                    foreach(ServerEntry serverEntry in serverEntries)
                    {
                        serverEntry.MonthlyUsages[MonthNames[currentMonth]] = 0;
                        // Ratings must be recomputed here because the reset changes the sum.
                        serverEntry.Rating = CalculateEntryRating(serverEntry);
                    }
                }

                // check if the server entry exists
                ServerEntry entry = serverEntries.Find(delegate(ServerEntry serverEntry)
                {
                    // Names are matched case-insensitively, so "Host" and "host" share one entry
                    // and keep the first stored spelling.
                    return serverEntry.Name.ToLower() == server.ToLower(); 
                });

                if (entry == null)
                {
                    entry = new ServerEntry();
                    entry.Name = server;
                    entry.MonthlyUsages = new Dictionary<string, int>();

                    foreach (var month in MonthNames)
                    {
                        entry.MonthlyUsages[month] = 0;
                    }

                    // A new entry starts with one hit in the current month and zero in all others.
                    entry.MonthlyUsages[MonthNames[currentMonth]]++;

                    // if the list contains less than X entries, add the new server to 
                    // the end of it
                    if (serverEntries.Count < MaxDisplayableEntriesCount)
                    {
                        // Positions are 1-based. Only the first MaxDisplayableEntriesCount entries
                        // get a position outright. Later ones stay unpositioned and are kept in
                        // the file without being listed.
                        entry.Position = serverEntries.Count + 1;
                    }

                    serverEntries.Add(entry);
                }
                else
                {
                    entry.MonthlyUsages[MonthNames[currentMonth]]++;
                }

                // The rating is recomputed after the increment so the promotion pass below sees
                // the new hit.
                entry.Rating = CalculateEntryRating(entry);

                // Promotion pass. Each unpositioned entry takes over the slot of the lowest-rated
                // positioned entry, but only if its rating is strictly higher. The displaced entry
                // loses its position, so the number of positions never grows past the cap. On a
                // tie, the positioned entry keeps its slot.
                foreach (var serverEntry in serverEntries)
                {
                    if (serverEntry.Position == null)
                    {
                        ServerEntry serverEntryToReplace = null;
                        // Starting at Int32.MaxValue means the first positioned entry always
                        // becomes the candidate. The candidate stays null only when no entry has a
                        // position.
                        var minRating = Int32.MaxValue;

                        foreach(var serv in serverEntries)
                        {
                            if(serv.Position != null)
                            {
                                if(serv.Rating < minRating)
                                {
                                    serverEntryToReplace = serv;
                                    minRating = serv.Rating.Value;
                                }
                            }
                        }

                        if(serverEntryToReplace != null)
                        {
                            if(serverEntry.Rating > serverEntryToReplace.Rating)
                            {
                                serverEntry.Position = serverEntryToReplace.Position;
                                serverEntryToReplace.Position = null;
                            }
                        }
                    }
                }

                SaveServerEntries(xmlDocument, serverEntries);
            }
            catch (XmlException)
            {
                throw new ApplicationException("Recent servers file is corrupt: " + _serversFilePath);
            }
        }

        private void SaveServerEntries(
            XmlDocument xmlDocument, List<ServerEntry> serverEntries)
        {
            XmlNode serversNode = xmlDocument.SelectSingleNode("/" + ServerListElementName);

            XmlNodeList serverNodes = xmlDocument.SelectNodes(ServerEntryXPath);

            if (serverNodes != null)
            {
                foreach (XmlNode serverNode in serverNodes.Cast<XmlNode>().ToList())
                {
                    // Only Server elements are removed and rebuilt. The CurrentMonth element is
                    // left in place, so the month set above is saved.
                    serversNode.RemoveChild(serverNode);
                }
            }

            foreach (ServerEntry serverEntry in serverEntries)
            {
                XmlElement xmlServerEntry = xmlDocument.CreateElement(ServerElementName);
                XmlAttribute nameAttribute = xmlDocument.CreateAttribute(NameAttributeName);
                nameAttribute.Value = serverEntry.Name;
                xmlServerEntry.Attributes.Append(nameAttribute);

                foreach(var month in MonthNames)
                {
                    XmlAttribute monthAttribute = xmlDocument.CreateAttribute(month);
                    // Every month attribute is always written, because ReadServerEntries parses
                    // all twelve without checking for them.
                    monthAttribute.Value = serverEntry.MonthlyUsages[month].ToString();
                    xmlServerEntry.Attributes.Append(monthAttribute);
                }
                
                // Unpositioned entries are saved without a Position attribute. This is how they
                // are kept for later promotion but hidden from GetRecentServerList.
                if (serverEntry.Position != null)
                {
                    XmlAttribute positionAttribute = xmlDocument.CreateAttribute(PositionAttributeName);
                    positionAttribute.Value = serverEntry.Position.ToString();
                    xmlServerEntry.Attributes.Append(positionAttribute);
                }

                serversNode.AppendChild(xmlServerEntry);
            }

            // The whole document is rewritten on every registered hit.
            xmlDocument.Save(_serversFilePath);
        }

        private static List<ServerEntry> ReadServerEntries(XmlDocument xmlDocument)
        {
            List<ServerEntry> serverEntries = new List<ServerEntry>();
            XmlNodeList servers = xmlDocument.SelectNodes(ServerEntryXPath);
            if (servers != null)
            {
                foreach (XmlNode node in servers)
                {
                    ServerEntry serverEntry = new ServerEntry();
                    serverEntry.Name = node.Attributes[NameAttributeName].Value;

                    serverEntry.MonthlyUsages = new Dictionary<string, int>(12);
                    foreach (var month in MonthNames)
                    {
                        // Each of the twelve month attributes must be present and hold an integer.
                        serverEntry.MonthlyUsages[month] = Int32.Parse(node.Attributes[month].Value);
                    }

                    int position;
                    // Position is optional. A missing or non-numeric value leaves the entry
                    // unpositioned instead of failing.
                    if((node.Attributes[PositionAttributeName] != null) &&
                        Int32.TryParse(node.Attributes[PositionAttributeName].Value, out position))
                    {
                        serverEntry.Position = position;
                    }

                    // The rating uses the current _currentTime, so it must be set before this
                    // runs.
                    int entryRating = CalculateEntryRating(serverEntry);
                    serverEntry.Rating = entryRating;

                    serverEntries.Add(serverEntry);
                }
            }

            return serverEntries;
        }

        private static int CalculateEntryRating(ServerEntry serverEntry)
        {
            int entryRating = 0;

            int month = _currentTime.Month - 1;
            for (int currentRating = 12; currentRating >= 1; currentRating--)
            {
                // The current month weighs 12, the month before 11, and so on back to 1. For
                // example, 3 hits this month and 2 last month give 3*12 + 2*11 = 58.
                entryRating += serverEntry.MonthlyUsages[MonthNames[month]] * currentRating;
                month--;
                
                // Wraps from January back to December, so the twelve weights always cover the last
                // twelve months.
                if (month == -1)
                {
                    month = 11;
                }
            }

            return entryRating;
        }

        /// <summary>
        /// Creates the initial Xml file with current month header
        /// </summary>
        private void InitializeXmlFile()
        {
            XmlDocument xmlDocument = new XmlDocument();

            XmlElement serverList = xmlDocument.CreateElement(ServerListElementName);
            xmlDocument.AppendChild(serverList);

            XmlElement currentMonth = xmlDocument.CreateElement(CurrentMonthElementName);
            // Relies on _currentTime having been set by the calling public method.
            currentMonth.InnerText = MonthNames[_currentTime.Month - 1];
            serverList.AppendChild(currentMonth);

            // Creates the directory first, because Save does not create missing folders.
            var directoryInfo = new DirectoryInfo(Path.GetDirectoryName(_serversFilePath));
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            xmlDocument.Save(_serversFilePath);
        }

        /// <summary>
        /// Class encapsulating a server entry
        /// </summary>
        private class ServerEntry
        {
            private string _name;
            private Dictionary<string,int> _monthlyUsages;
            /// <summary>
            /// Null means the entry is stored but not among the displayed entries.
            /// </summary>
            private int? _position;
            /// <summary>
            /// Null until CalculateEntryRating has been applied. It is always set for every entry
            /// before the promotion pass compares ratings.
            /// </summary>
            private int? _rating;

            /// <summary>
            /// Server name and port strings
            /// </summary>
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public Dictionary<string, int> MonthlyUsages
            {
                get { return _monthlyUsages; }
                set { _monthlyUsages = value; }
            }

            /// <summary>
            /// Position when it has been already sorted
            /// </summary>
            public int? Position
            {
                get { return _position; }
                set { _position = value; }
            }

            public int? Rating
            {
                get { return _rating; }
                set { _rating = value; }
            }
        }
    }
}
