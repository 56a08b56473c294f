/*
 * Collects an error report's logs, writing only while a report runs. A report runs from
 * StartErrorReport, which sets the shared report directory, until StopErrorReport, which clears
 * it. The report directory is guarded by s_lock, and every WriteLog appends under that lock. Start
 * sets the directory before raising ErrorReportStarting, and Stop raises ErrorReportStopping
 * before clearing it, so handlers of either event can still write their logs. ToStringForLog turns
 * any object into text that a caller can pass to WriteLog.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Writes the logs of an error report: while a report runs, each entry goes to the file
   /// "&lt;category&gt;.log" in the report directory; outside a report nothing is written.
   /// </summary>
   public static class DiagnosticManager
   {
      private const string GeneralCategory = "General";
      private static readonly object s_lock = new object();
      private static DirectoryInfo s_reportDirectory;

      public static event EventHandler ErrorReportStarting;

      public static event EventHandler ErrorReportStopping;

      public static bool IsGeneratingErrorReport
      {
         // Read without the lock: non-null means a report is running.
         get { return s_reportDirectory != null; }
      }

      public static void StartErrorReport(DirectoryInfo reportDirectory)
      {
         lock (s_lock)
         {
            s_reportDirectory = reportDirectory;
         }
         // The event is copied to a local first, so the null check and the call see the same
         // handler list even if another thread unsubscribes in between.
         EventHandler handler = ErrorReportStarting;
         if (handler != null)
         {
            handler(null, EventArgs.Empty);
         }
      }

      public static void StopErrorReport()
      {
         // Handlers run while the directory is still set, so their last entries still reach the
         // report.
         EventHandler handler = ErrorReportStopping;
         if (handler != null)
         {
            handler(null, EventArgs.Empty);
         }
         lock (s_lock)
         {
            s_reportDirectory = null;
         }
      }

      public static void WriteLogGeneral(string title, string text)
      {
         WriteLog(title, text, new[] { GeneralCategory });
      }

      /// <summary>
      /// Appends an entry (time, title, text) to the log of each category (General when none).
      /// </summary>
      public static void WriteLog(string title, string text, string[] categories)
      {
         lock (s_lock)
         {
            // Outside a report the call returns at once, whatever the arguments.
            if (s_reportDirectory == null)
            {
               return;
            }
            // The entry is a bracketed millisecond timestamp, then a space and the trimmed title
            // when a title is given, a newline, the text, and two newlines, so a blank line
            // separates entries. With a null title the header is the timestamp alone.
            string entry = string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}]{1}{2}{3}{2}{2}", DateTime.Now,
               title == null ? string.Empty : " " + title.Trim(), Environment.NewLine, text);
            // Null or empty categories fall back to General; a category listed twice gets the
            // entry appended twice to the same file.
            foreach (string category in categories == null || categories.Length == 0 ? new[] { GeneralCategory } : categories)
            {
               // Appending inside the lock keeps writers from interleaving in one file; an I/O
               // exception from AppendAllText reaches the caller.
               File.AppendAllText(Path.Combine(s_reportDirectory.FullName, CommonUtil.GetSafeFileName(category) + ".log"), entry);
            }
         }
      }

      /// <summary>
      /// A readable form of an object for a log: the items of a collection, the full text of an
      /// exception, or the type and public properties of any other object.
      /// </summary>
      public static string ToStringForLog(object obj)
      {
         // Null becomes the text "<null>" rather than an empty string.
         if (obj == null)
         {
            return "<null>";
         }
         Type type = obj.GetType();
         // These types print through their own ToString; for an exception that gives its type,
         // message and stack trace.
         if (obj is string || obj is Exception || type.IsPrimitive || type.IsEnum || obj is decimal || obj is DateTime
            || obj is System.Management.Automation.PSObject)
         {
            return obj.ToString();
         }
         StringBuilder sb = new StringBuilder();
         // Dictionaries are tested before IEnumerable because every IDictionary is enumerable too;
         // values print by ToString only, without recursion.
         IDictionary dictionary = obj as IDictionary;
         if (dictionary != null)
         {
            foreach (DictionaryEntry entry in dictionary)
            {
               sb.AppendLine(string.Format("{0} = {1}", entry.Key, ValueToString(entry.Value)));
            }
            return sb.ToString();
         }
         IEnumerable items = obj as IEnumerable;
         if (items != null)
         {
            // Items recurse, so a list holding "a" and "b" gives the lines "[0] a" and "[1] b",
            // while a nested collection prints its own lines after its index.
            int index = 0;
            foreach (object item in items)
            {
               sb.AppendLine(string.Format("[{0}] {1}", index++, ToStringForLog(item)));
            }
            return sb.ToString();
         }
         sb.AppendLine(type.FullName);
         foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            // Indexers need arguments to read, so they are skipped.
            if (property.GetIndexParameters().Length > 0)
            {
               continue;
            }
            string value;
            try
            {
               value = ValueToString(property.GetValue(obj, null));
            }
            catch (Exception ex)
            {
               // A getter that throws reaches here wrapped by reflection, so the inner exception's
               // message is shown when there is one.
               value = "<" + (ex.InnerException ?? ex).Message + ">";
            }
            sb.AppendLine(string.Format("  {0}: {1}", property.Name, value));
         }
         return sb.ToString();
      }

      private static string ValueToString(object value)
      {
         return value == null ? "<null>" : value.ToString();
      }
   }
}
