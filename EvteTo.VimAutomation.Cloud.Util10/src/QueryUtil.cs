using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvteTo.VimAutomation.Cloud.Util10
{
    /// <summary>
    /// Builds query-service filter strings, where ';' joins clauses with AND and ',' with OR.
    /// </summary>
    public static class QueryUtil
    {
        public const char FILTER_OPERATOR_AND = ';';
        public const char FILTER_OPERATOR_OR = ',';
       
        /// <summary>
        /// Builds a query filter given an attribute key and a list of attribute values
        /// </summary>
        /// <param name="attributeKey">The field from the response we want to filter by</param>
        /// <param name="attributeValues">The possible attribute values that we want to filter in the set</param>
        /// <returns>The assembled query filter</returns>
        public static string BuildQueryFilter(string attributeKey, 
            IEnumerable<string> attributeValues)
        {
            return BuildQueryFilter(attributeKey, attributeValues, false);
        }

        /// <summary>
        /// Builds a query filter given an attribute key and a list of attribute values
        /// </summary>
        /// <param name="attributeKey">The field from the response we want to filter by</param>
        /// <param name="attributeValues">The possible attribute values that we want to filter in the set</param>
        /// <param name="handlePowerCliWildcards">If true, the attributeValue will be processed by ExpandQueryServiceChars.</param>
        /// <returns>The assembled query filter</returns>
        public static string BuildQueryFilter(string attributeKey,
            IEnumerable<string> attributeValues, bool handlePowerCliWildcards)
        {
            var attributeValueFilter = new StringBuilder();
            // The values are OR-joined and wrapped in parentheses. For example, keys "name" with
            // values ["a","b"] give "(name==a,name==b)", and an empty list gives "()".
            foreach (string value in attributeValues) 
            {
                if (attributeValueFilter.Length > 0)
                {
                    attributeValueFilter.Append(FILTER_OPERATOR_OR);
                }
                attributeValueFilter.Append(BuildQueryFilter(attributeKey, value, handlePowerCliWildcards));
            }
            return string.Format("({0})", attributeValueFilter);
        }

        /// <summary>
        /// Builds a query filter given an attribute key and a single attribute value.
        /// </summary>
        /// <param name="attributeKey">The attribute we're filtering by.</param>
        /// <param name="attributeValue">The value the attribute must be equal to.</param>
        /// <returns>A query filter of the form <paramref name="attributeKey"/>=<paramref name="attributeValue"/></returns>
        public static string BuildQueryFilter(String attributeKey, String attributeValue)
        {
            return BuildQueryFilter(attributeKey, attributeValue, false);
        }

        /// <summary>
        /// Builds a query filter given an attribute key and a single attribute value.
        /// </summary>
        /// <param name="attributeKey">The attribute we're filtering by.</param>
        /// <param name="attributeValue">The value the attribute must be equal to.</param>
        /// <param name="handlePowerCliWildcards">If true, the attributeValue will be processed by ExpandQueryServiceChars.</param>
        /// <returns>A query filter of the form <paramref name="attributeKey"/>=<paramref name="attributeValue"/></returns>
        public static string BuildQueryFilter(String attributeKey, 
            String attributeValue, bool handlePowerCliWildcards)
        {
            string filterValue;
            // With wildcard handling on, the value becomes a prefix match with filter characters
            // starred. Without it, the value is only URI-escaped and must match exactly.
            if (handlePowerCliWildcards)
            {
                filterValue = FilterUtil.ExpandQueryServiceChars(
                    FilterUtil.ExpandToCloudWildcard(attributeValue));
            }
            else
            {
                filterValue = Uri.EscapeDataString(attributeValue);
            }
            
            var attributeFilter = new StringBuilder();
            attributeFilter.AppendFormat("{0}=={1}", attributeKey, filterValue);

            return attributeFilter.ToString();
        }

        /// <summary>
        /// Splits a filter value list in smaller ones. This is used for providing splitted queries
        /// to avoid maximum filter length error from the Query Service.
        /// </summary>
        /// <param name="attributeValues">A list of attribute values</param>
        /// <param name="filterLength">The maximum filter length.</param>
        /// <param name="handlePowerCliWildcards">If true, will call ExpandQueryServiceChar on each attribute value.</param>
        /// <returns></returns>
        public static IEnumerable<string> BuildQueryFilterList(string attributeKey, 
            List<string> attributeValues, int filterMaxLength, bool handlePowerCliWildcards)
        {
            var returnList = new List<string>();

            if (attributeValues != null)
            {
                // i advances by the number of values placed in each chunk, so every value lands in
                // exactly one chunk and order is kept.
                for (int i = 0; i < attributeValues.Count; /* intentionally not incrementing i */)
                {
                    // how many values we want to take out from the attribute values starting from i
                    int rangeCount = attributeValues.Count - i;                  

                    // build a filter from this value
                    string currentFilter = QueryUtil.BuildQueryFilter(
                        attributeKey,
                        attributeValues.GetRange(i, rangeCount),
                        handlePowerCliWildcards);
                    
                    // if current filter is too big we shrink it down towards the limit
                    while (currentFilter.Length > filterMaxLength)
                    {
                        // The chunk shrinks one value at a time from the end and is rebuilt until
                        // it fits. Each pass rebuilds the whole string, so long lists cost
                        // quadratic time.
                        currentFilter = QueryUtil.BuildQueryFilter(
                            attributeKey,
                            // get only a subequent values from the attribute values starting from i
                            attributeValues.GetRange(i, --rangeCount),
                            handlePowerCliWildcards);
                    }

                    // continue the query
                    if (rangeCount > 0) 
                    {
                        returnList.Add(currentFilter);
                        i += rangeCount;
                    }
                    // an edge case when the values themselves have length above the maximum
                    // in this case we don't split
                    else
                    {
                        // A single value too long to fit replaces every chunk with one null entry.
                        // Callers must treat null as "run the query without this filter".
                        returnList.Clear();
                        returnList.Add(null);
                        break;
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Appends a query filter expression to an existing query.
        /// </summary>
        /// <param name="filter">The existing query.</param>
        /// <param name="attributeKey">The attribute we're filtering by.</param>
        /// <param name="attributeValues">The values the attribute should be equal to.</param>
        /// <returns></returns>
        public static String AppendQueryFilter(String filter, String attributeKey, IEnumerable<string> attributeValues)
        {
            return AppendQueryFilter(filter, attributeKey, attributeValues, false);
        }

        /// <summary>
        /// Appends a query filter expression to an existing query.
        /// </summary>
        /// <param name="filter">The existing query.</param>
        /// <param name="attributeKey">The attribute we're filtering by.</param>
        /// <param name="attributeValues">The values the attribute should be equal to.</param>
        /// <param name="handlePowerCliWildcards">If true, the values passed in attributeValues
        /// will be processed by ExpandQueryServiceChars</param>
        /// <returns></returns>
        public static String AppendQueryFilter(String filter, String attributeKey, 
            IEnumerable<string> attributeValues, bool handlePowerCliWildcards)
        {
            string returnFilter = filter;

            if (attributeValues != null)
            {
                string attributeValueFilter = BuildQueryFilter(attributeKey, attributeValues, handlePowerCliWildcards);

                if (String.IsNullOrEmpty(returnFilter))
                {
                    returnFilter = attributeValueFilter;
                }
                else
                {
                    // The new group is AND-ed onto the existing filter. For example, "a==1" plus
                    // ("b",["x"]) gives "a==1;(b==x)".
                    returnFilter += String.Format("{0}{1}", FILTER_OPERATOR_AND, attributeValueFilter);
                }
            }

            return returnFilter;
        }
    }
}
