/*
 * Builds case-insensitive wildcard matchers from name filters and tests strings against them; the
 * string overload of MatchAny builds new matchers on each call, while IsEmpty and DowncastList
 * pass straight through to the Util10 helpers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Sdk.Util10Ps
{
   /// <summary>
   /// PowerShell-side helpers: wildcard matching as the cmdlets' name filters use it.
   /// </summary>
   public static class CommonUtil
   {
      /// <summary>
      /// One case-insensitive wildcard pattern per string; null (no filter given) matches everything.
      /// </summary>
      public static List<WildcardPattern> CreateMatcher(IEnumerable<string> patterns)
      {
         List<WildcardPattern> result = new List<WildcardPattern>();
         // A null list means no filter, so a lone "*" matches any value; an empty list gives no
         // matchers, so nothing matches.
         if (patterns == null)
         {
            result.Add(new WildcardPattern("*"));
         }
         else
         {
            foreach (string pattern in patterns)
            {
               // Null entries are dropped rather than matched.
               if (pattern != null)
               {
                  result.Add(new WildcardPattern(pattern, WildcardOptions.IgnoreCase));
               }
            }
         }
         return result;
      }

      public static bool MatchAny(IEnumerable<WildcardPattern> matchers, string value)
      {
         // A null value never matches, even against "*".
         return value != null && matchers != null && matchers.Any(matcher => matcher.IsMatch(value));
      }

      public static bool MatchAny(IEnumerable<string> patterns, string value)
      {
         return MatchAny(CreateMatcher(patterns), value);
      }

      public static bool IsEmpty(object obj)
      {
         return Util10.CommonUtil.IsEmpty(obj);
      }

      public static List<TTo> DowncastList<TFrom, TTo>(IEnumerable<TFrom> list)
      {
         return Util10.CommonUtil.DowncastList<TFrom, TTo>(list);
      }
   }
}
