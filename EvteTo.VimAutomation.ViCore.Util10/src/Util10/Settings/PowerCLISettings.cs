/*
 * Keeps one XML settings file as a case-insensitive map of names to text values. The map is loaded
 * from the file the first time Values is read, every read and write takes the same lock, and
 * nothing reaches disk until Save writes the whole map back. Typed access converts through
 * invariant-culture text, so a saved file reads the same under any culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace EvteTo.VimAutomation.ViCore.Util10.Settings
{
   /// <summary>
   /// One settings file: named values kept as text in an XML file, read when first used and
   /// written by Save.
   /// </summary>
   public class PowerCLISettings
   {
      private readonly string _filePath;
      private readonly object _sync = new object();
      /// <summary>
      /// Null until Values first loads it; access it only through Values.
      /// </summary>
      private Dictionary<string, string> _values;

      public PowerCLISettings(string filePath)
      {
         _filePath = filePath;
      }

      public string FilePath
      {
         get { return _filePath; }
      }

      /// <summary>
      /// The value of the setting; default(T) (null for nullable types) when it is not stored.
      /// </summary>
      public T GetSetting<T>(string name)
      {
         string text;
         lock (_sync)
         {
            if (!Values.TryGetValue(name, out text))
            {
               return default(T);
            }
         }
         // Parsing runs outside the lock because the text is already copied out. An int? becomes
         // int here: a stored "5" converts to int 5, which then unboxes into int?; enums parse by
         // name, ignoring case.
         Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
         object value = type.IsEnum
            ? Enum.Parse(type, text, true)
            : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
         return (T)value;
      }

      public void AddSetting<T>(string name, T value)
      {
         lock (_sync)
         {
            // Storing null removes the setting, so GetSetting then returns default(T).
            if (value == null)
            {
               Values.Remove(name);
            }
            else
            {
               Values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
         }
      }

      public void RemoveSetting(string name)
      {
         lock (_sync)
         {
            Values.Remove(name);
         }
      }

      public void Save()
      {
         lock (_sync)
         {
            XElement root = new XElement("Settings");
            foreach (KeyValuePair<string, string> pair in Values)
            {
               root.Add(new XElement("Setting", new XAttribute("Name", pair.Key), new XAttribute("Value", pair.Value)));
            }
            // Creates the folder first, since XDocument.Save does not create missing directories.
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            new XDocument(root).Save(_filePath);
         }
      }

      private Dictionary<string, string> Values
      {
         get
         {
            if (_values == null)
            {
               _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
               if (File.Exists(_filePath))
               {
                  // Loaded only once, so later changes to the file made elsewhere are not seen,
                  // and Save overwrites them.
                  foreach (XElement setting in XDocument.Load(_filePath).Root.Elements("Setting"))
                  {
                     _values[(string)setting.Attribute("Name")] = (string)setting.Attribute("Value");
                  }
               }
            }
            return _values;
         }
      }
   }
}
