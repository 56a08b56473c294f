using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Cloud.Util10
{
    /// <summary>
    /// Utility class to handle naming conventions and format
    /// and other aspects of the -Filter parameter in PowerCLI.
    /// </summary>
    public static class FilterUtil
    {
        /// <summary>
        /// A wildcard which can be used with the -Filter parameter when using
        /// ContentBackend cmdlets.
        /// </summary>
        public const string CloudStar = "*";

        /// <summary>
        /// These are the characters with meaning in query-service filter syntax, so they must not
        /// appear literally in a value.
        /// </summary>
        public const string QueryServiceCharsRegex = @"[=()!;,]";

        /// <summary>
        /// Checks wheter the -Filter parameter of a ContentBackend cmdlet contains a certain 
        /// object.
        /// </summary>
        /// <param name="objectId">The -Id of the object to check for</param>
        /// <param name="objectFilter">The -Filter parameter of a ContentBackend cmdlet</param>
        /// <returns>true if the filter was not specified or contains the object, false otherwise</returns>
        public static bool FilterContainsEntry(string objectId, 
            CIObjectInterop[] objectFilter)
        {
            // An empty or null filter means no restriction, so every object passes.
            return (Sdk.Util10.CommonUtil.IsEmpty(objectFilter) || Array.Exists(objectFilter,
                element => element.Id == objectId));
        }

        /// <summary>
        /// Checks wheter a Id filter for a  ContentBackend query cmdlets contains a certain 
        /// object.
        /// </summary>
        /// <param name="objectId">The Id of the object to check for</param>
        /// <param name="idFilter">The Idfilter of a ContentBackend cmdlet</param>
        /// <returns>true if the filter was not specified or contains the object, false otherwise</returns>
        internal static bool FilterContainsEntry(string objectId, 
            string[] idFilter)
        {
            return (Sdk.Util10.CommonUtil.IsEmpty(idFilter) || Array.Exists(idFilter, 
                element => element == objectId));
        }

        /// <summary>
        /// Verifies that the user name passed as argument matches to one of the users passed as arguments
        /// in the user filter.
        /// </summary>
        /// <param name="userName">The user name which is going to be verified.</param>
        /// <param name="userFilter">The user filter against which the user name is going to be verified.</param>
        /// <returns>True if the user name complies with the user filter, and false otherwise.</returns>
        public static bool UserFilter(string userName, string orgId,
            CIUserInterop[] userFilter)
        {
            // A user matches only when it belongs to the same org and its name equals userName
            // ignoring case. Each element is cast to CIUser, so other implementations throw
            // InvalidCastException.
            return (Sdk.Util10.CommonUtil.IsEmpty(userFilter) || Array.Exists(userFilter, 
                element => ((CIUser)element).Org != null && 
                    ((CIUser)element).Org.Id == orgId &&
                    userName.Equals(element.Name, StringComparison.OrdinalIgnoreCase)));
        }
        

        public static bool CheckNameFilter(string name, string[] nameFilter)
        {
            // An empty filter accepts every name. Otherwise the name must match at least one
            // pattern.
            return Sdk.Util10.CommonUtil.IsEmpty(nameFilter) || Sdk.Util10Ps.CommonUtil.MatchAny(nameFilter, name);
        }

        /// <summary>
        /// Produces one "field==id" clause per object, in the same order as the array. Ids are not
        /// escaped, and a null array throws.
        /// </summary>
        public static List<string> CreateQueryServiceFilterById(
            string fieldName, CIObjectInterop[] objectFilter)
        {
            var filterList = new List<string>(objectFilter.Length);
            foreach (var objectReference in objectFilter)
            {
                filterList.Add(string.Format("{0}=={1}",
                    fieldName, objectReference.Id));
            }
            return filterList;
        }

        /// <summary>
        /// Creates a filter (expanded to Cloud wildcards) from a PowerCLI wildcard.
        /// </summary>
        /// <param name="psWildcard">The PowerCLI wildcard.</param>
        /// <returns>The Cloud wildcard.</returns>
        public static string ExpandToCloudWildcard(string psWildcard)
        { 
            // PowerCLI uses wildcard matching capable of matching any character, character in ranges ([a-c]) or whole
            // groups of characters such as [kqm] or combinations of all of those, as well as with backtick it allows
            // escaping the PowerCLI-specific characters i.e. `?
            // Cloud API only uses the asterisk as a wildcard

            char[] tokens = {'[', ']', '`', '?'};
            // The service only understands '*', so any bracket, backtick or '?' widens the filter
            // to match everything. The exact match has to be done client-side afterwards.
            if (psWildcard.IndexOfAny(tokens) >= 0)
            {
                // If there are any PowerCLI wildcards we must match by all characters
                return "*";
            }

            // Matches any string starting with psWildcard e.g: psWildcard* 
            return psWildcard + "*";
        }

        /// <summary>
        /// Encodes special Query Service characters.
        /// </summary>
        /// <param name="cloudWildcard">The filter.</param>
        /// <returns>A filter with the special characters encoded.</returns>
        public static string ExpandQueryServiceChars(string cloudWildcard)
        {
            // Replace the special filter characters with a cloud wild character.
            // The special characters are:
            // ( ) ; , = !
            string withoutSpecialChars = Regex.Replace(cloudWildcard, QueryServiceCharsRegex, "*");

            // Escaping happens after the special characters become '*', so the star itself is
            // escaped. For example, "a(b" becomes "a*b" and then "a%2Ab".
            return Uri.EscapeDataString(withoutSpecialChars);
        }
    }
}
