/*
 * Resolves a user-given time zone, either a number or a name, to one of the numeric ids in a fixed
 * table of id/name pairs, and maps an id back to its display name. TryGetTimeZoneId is the entry
 * point: text that parses as an int is checked against the table's keys, and anything else is
 * matched against the table's names through the matchers from ps. Every lookup is a linear scan of
 * the same static table, which is read-only after type initialization, so callers need no setup.
 * Unknown ids, unmatched names and names matching more than one entry end in an exception with a
 * localized message.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Util
{
   using System;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Impl.Resources;
   using ps = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

   public class TimeZoneHelper
   {
      /// <summary>
      /// Id/name pairs in ascending id order. The ids are not contiguous (for example 5 through 9
      /// are absent), so an id must be looked up, not used as an index. Each id and each name
      /// appears once, so an id lookup finds at most one entry.
      /// </summary>
      private static readonly KeyValuePair<int, string>[] timeZoneList =
      {
         new KeyValuePair<int, string>(0, "Int'l Dateline"),
         new KeyValuePair<int, string>(1, "Samoa"),
         new KeyValuePair<int, string>(2, "Hawaii"),
         new KeyValuePair<int, string>(3, "Alaskan"),
         new KeyValuePair<int, string>(4, "Pacific"),
         new KeyValuePair<int, string>(10, "Mountain (U.S. and Canada)"),
         new KeyValuePair<int, string>(15, "U.S. Mountain: Arizona"),
         new KeyValuePair<int, string>(20, "Central (U.S. and Canada)"),
         new KeyValuePair<int, string>(25, "Canada Central"),
         new KeyValuePair<int, string>(30, "Mexico"),
         new KeyValuePair<int, string>(33, "Central America"),
         new KeyValuePair<int, string>(35, "Eastern (U.S. and Canada)"),
         new KeyValuePair<int, string>(40, "U.S. Eastern: Indiana (East)"),
         new KeyValuePair<int, string>(45, "S.A. Pacific"),
         new KeyValuePair<int, string>(50, "Atlantic (Canada)"),
         new KeyValuePair<int, string>(55, "S.A. Western"),
         new KeyValuePair<int, string>(56, "Pacific S.A."),
         new KeyValuePair<int, string>(60, "Newfoundland"),
         new KeyValuePair<int, string>(65, "E. South America"),
         new KeyValuePair<int, string>(70, "S.A. Eastern"),
         new KeyValuePair<int, string>(73, "Greenland"),
         new KeyValuePair<int, string>(75, "Mid-Atlantic"),
         new KeyValuePair<int, string>(80, "Azores"),
         new KeyValuePair<int, string>(83, "Cape Verde Islands"),
         new KeyValuePair<int, string>(85, "GMT (Greenwich Mean Time)"),
         new KeyValuePair<int, string>(90, "GMT Greenwich"),
         new KeyValuePair<int, string>(95, "Central Europe"),
         new KeyValuePair<int, string>(100, "Central European"),
         new KeyValuePair<int, string>(105, "Romance"),
         new KeyValuePair<int, string>(110, "W. Europe"),
         new KeyValuePair<int, string>(113, "W. Central Africa"),
         new KeyValuePair<int, string>(115, "E. Europe"),
         new KeyValuePair<int, string>(120, "Egypt"),
         new KeyValuePair<int, string>(125, "EET (Helsinki, Riga, Tallinn)"),
         new KeyValuePair<int, string>(130, "EET (Athens, Istanbul, Minsk)"),
         new KeyValuePair<int, string>(135, "Israel: Jerusalem"),
         new KeyValuePair<int, string>(140, "S. Africa: Harare, Pretoria"),
         new KeyValuePair<int, string>(145, "Russian"),
         new KeyValuePair<int, string>(150, "Arab"),
         new KeyValuePair<int, string>(155, "E. Africa"),
         new KeyValuePair<int, string>(160, "Iran"),
         new KeyValuePair<int, string>(165, "Arabian"),
         new KeyValuePair<int, string>(170, "Caucasus"),
         new KeyValuePair<int, string>(175, "Afghanistan"),
         new KeyValuePair<int, string>(180, "Russia Yekaterinburg"),
         new KeyValuePair<int, string>(185, "W. Asia"),
         new KeyValuePair<int, string>(190, "India"),
         new KeyValuePair<int, string>(193, "Nepal"),
         new KeyValuePair<int, string>(195, "Central Asia"),
         new KeyValuePair<int, string>(200, "Sri Lanka"),
         new KeyValuePair<int, string>(201, "N. Central Asia"),
         new KeyValuePair<int, string>(203, "Myanmar: Rangoon"),
         new KeyValuePair<int, string>(205, "S.E. Asia"),
         new KeyValuePair<int, string>(207, "N. Asia"),
         new KeyValuePair<int, string>(210, "China"),
         new KeyValuePair<int, string>(215, "Singapore"),
         new KeyValuePair<int, string>(220, "Taipei"),
         new KeyValuePair<int, string>(225, "W. Australia"),
         new KeyValuePair<int, string>(227, "N. Asia East"),
         new KeyValuePair<int, string>(230, "Korea: Seoul"),
         new KeyValuePair<int, string>(235, "Tokyo"),
         new KeyValuePair<int, string>(240, "Sakha Yakutsk"),
         new KeyValuePair<int, string>(245, "A.U.S. Central: Darwin"),
         new KeyValuePair<int, string>(250, "Central Australia"),
         new KeyValuePair<int, string>(255, "A.U.S. Eastern"),
         new KeyValuePair<int, string>(260, "E. Australia"),
         new KeyValuePair<int, string>(265, "Tasmania"),
         new KeyValuePair<int, string>(270, "Vladivostok"),
         new KeyValuePair<int, string>(275, "W. Pacific"),
         new KeyValuePair<int, string>(280, "Central Pacific"),
         new KeyValuePair<int, string>(285, "Fiji"),
         new KeyValuePair<int, string>(290, "New Zealand"),
         new KeyValuePair<int, string>(300, "Tonga"),
      };

      /// <summary>
      /// Returns a table id for either form of input or throws; it never returns a sentinel.
      /// Int32.TryParse decides the branch, so "4" and " 4" go to the id check and return 4, while
      /// "Pacific" goes to the name match.
      /// </summary>
      public static int TryGetTimeZoneId(string timeZone)
      {
         int timeZoneId;
         if (Int32.TryParse(timeZone, out timeZoneId))
         {
            timeZoneId = TryGetTimeZoneById(timeZoneId);
         }
         else
         {
            timeZoneId = TryGetTimeZoneByName(timeZone);
         }

         return timeZoneId;
      }

      /// <summary>
      /// Reverse lookup for display: returns the name of the first entry with this key, or null
      /// when the id is not in the table, so 2 gives "Hawaii" and 5 gives null. Unlike the id check
      /// below, it does not throw.
      /// </summary>
      public static string GetTimeZoneName(int timeZoneId)
      {
         string output = null;
         foreach (KeyValuePair<int, string> idName in timeZoneList)
         {
            if (idName.Key == timeZoneId)
            {
               output = idName.Value;
               break;
            }
         }

         return output;
      }

      /// <summary>
      /// Validates rather than converts: the id comes back unchanged when some entry has that key,
      /// so 35 returns 35. Otherwise it throws an exception naming the id, for example for 36.
      /// </summary>
      private static int TryGetTimeZoneById(int timeZoneId)
      {
         var validId = false;
         foreach (KeyValuePair<int, string> idName in timeZoneList)
         {
            if (idName.Key == timeZoneId)
            {
               validId = true;
               break;
            }
         }

         if (!validId)
         {
            var message = String.Format(Strings.Common_TimeZoneHelper_TryGetTimeZoneById_InvalidId, timeZoneId);
            throw new Exception(message);
         }

         return timeZoneId;
      }

      /// <summary>
      /// Collects every entry whose name the matchers built from the single given pattern accept,
      /// then decides by the number of hits. Exactly one hit yields its id, none throws a not-found
      /// error, and two or more throw an error listing all matched names so the caller can narrow
      /// the pattern.
      /// </summary>
      private static int TryGetTimeZoneByName(string timeZoneName)
      {
         int output;
         var matchingTimeZones = new List<KeyValuePair<int, string>>();
         // The matchers are built once and reused for every table entry.
         var nameMatchers = ps.CreateMatcher(new[] { timeZoneName });
         foreach (KeyValuePair<int, string> timeZoneFoo in timeZoneList)
         {
            if (ps.MatchAny(nameMatchers, timeZoneFoo.Value))
            {
               matchingTimeZones.Add(timeZoneFoo);
            }
         }

         if (matchingTimeZones.Count == 1)
         {
            output = matchingTimeZones[0].Key;
         }
         else if (matchingTimeZones.Count == 0)
         {
            var message = String.Format(Strings.Common_TimeZoneHelper_TryGetTimeZoneByName_TimeZoneNotFound, timeZoneName);
            throw new Exception(message);
         }
         else
         {
            // Matched names are joined in table order with ", ", giving "Pacific, Pacific S.A." if
            // a pattern matched those two entries.
            string matches = String.Join(", ", matchingTimeZones.ConvertAll(input => input.Value).ToArray());
            var message = String.Format(Strings.Common_TimeZoneHelper_TryGetTimeZoneByName_MultipleTimeZoneFound, timeZoneName, matches);
            throw new Exception(message);
         }

         return output;
      }

   }
}
