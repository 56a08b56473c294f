/*
 * Builds type-prefixed ids from entity URLs, and sorts mixed identifier lists into urn ids and
 * hrefs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Cloud.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
    internal static class IdUtil
    {
        #region Private Fields

        private const string CloudIdPrefix = "urn:";

        #endregion

        [DebuggerStepThrough]
        internal static string GetIdFromUrl(string entityUrl, string entityCloutTypeName)
        {
            // A null or empty argument returns null.
            string result = null;
            if (!string.IsNullOrEmpty(entityUrl) && !string.IsNullOrEmpty(entityCloutTypeName))
            {
                // Takes the text after the last slash; with no slash, LastIndexOf returns -1, so
                // the whole string is used.
                var guid = entityUrl.Substring(entityUrl.LastIndexOf('/') + 1);
                try
                {
                    // Constructing a Guid only checks the format: it throws for non-GUID text,
                    // which sends control to the catch.
                    new Guid(guid);
                    result = string.Format("{0}:{1}", entityCloutTypeName, guid);
                }
                catch // In Cloud 5.1 IDs are in format 'prefix'-guid otherwise it is a guid by its own.   
                {
                    // Drops everything up to the first hyphen, so a segment vm-X, with X a GUID,
                    // yields type:X. With no hyphen the segment is kept whole, and the result is
                    // not checked again.
                    guid = guid.Substring(guid.IndexOf('-') + 1);
                    result = string.Format("{0}:{1}", entityCloutTypeName, guid);
                }
                
            }
            return result;
        }

        /// <summary>
        /// Checks if a given string is a valid Cloud Object identifier (has the form urn:xxxx:xxxx).
        /// </summary>
        public static bool IsCloudId(string text)
        {
            // Null counts as empty, so it is never a cloud id.
            return (text ?? "").StartsWith(CloudIdPrefix);
        }

        public static void SeparateHrefsAndIds(IEnumerable<String> identifies, out string[] ids, out string[] hrefs)
        {
            List<string> idsList = new List<string>();
            List<string> hrefsList = new List<string>();
            // Every identifier lands in exactly one array, keeping input order; a null entry goes
            // to hrefs.
            foreach (string id in identifies)
            {
                if (IsCloudId(id))
                {
                    idsList.Add(id);
                }
                else
                {
                    hrefsList.Add(id);
                }
            }
            ids = idsList.ToArray();
            hrefs = hrefsList.ToArray();
        }

    }
}
