using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
    /// <summary>
    /// Implements common utility methods
    /// </summary>
    static class CommonUtils
    {
        private static readonly char URL_DELIMITER = '/';

        /// <summary>
        /// Converts arrays of elements implementing SchemaConvertable interface
        /// to arrays of Schema objects.
        /// </summary>
        /// <typeparam name="TInputElement">
        /// Type of the input array elements
        /// </typeparam>
        /// <typeparam name="TOutputElement">
        /// Output type of the output array elements
        /// </typeparam>
        /// <param name="input">An actual array to be converted.</param>
        /// <returns>Array of Schema objects</returns>
        public static TOutputElement[] ConvertArrayToSchemaObject<TInputElement, TOutputElement>(TInputElement[] input)
            where TInputElement : SchemaConvertable
            where TOutputElement : class
        {
            // Null in gives null out. Null elements map to null through
            // ConvertSingleObjectToSchemaObject.
            if (input == null)
            {
                return null;
            }

            TOutputElement[] output = new TOutputElement[input.Length];

            for (int i = 0; i < input.Length; i++)
            {
                output[i] = ConvertSingleObjectToSchemaObject<TOutputElement>(input[i]);
            }

            return output;
        }

        /// <summary>
        /// Converts single object implementing SchemaConvertable interface
        /// to a Schema object.
        /// </summary>
        /// <typeparam name="TOutput">
        /// Type of the output Schema objects.
        /// </typeparam>
        /// <param name="input">A single object of the input type</param>
        /// <returns>A Schema objects</returns>
        public static TOutput ConvertSingleObjectToSchemaObject<TOutput>(
            SchemaConvertable input)
            where TOutput : class
        {
            if (input == null)
            {
                return default(TOutput);
            }
            return (TOutput)input.GetSchemaObject();
        }

        /// <summary>
        /// Appends relative path to a base URL
        /// </summary>
        /// <param name="baseUrl">Base URL</param>
        /// <param name="relativePath">Relative path to be appended</param>
        /// <returns>
        /// Complete URL which is composed off the base URL and the relative path.
        /// </returns>
        public static string BuildUrl(string baseUrl, string relativePath)
        {
            string url = baseUrl;

            if (!String.IsNullOrEmpty(url))
            {
                url = baseUrl.TrimEnd(URL_DELIMITER);
            }

            if (!String.IsNullOrEmpty(relativePath))
            {
                url = String.Concat(url, URL_DELIMITER, relativePath.TrimStart(URL_DELIMITER));
            }

            return url;
        }

        /// <summary>
        /// Converts the first letter of a string to a lower case.
        /// </summary>
        /// <param name="str">The string which first letter needs to be converted</param>
        /// <returns>Converted string</returns>
        public static string LowercaseFirst(string str)
        {
            // Throws on null and on an empty string, since index 0 must exist.
            char[] cArray = str.ToCharArray();
            cArray[0] = Char.ToLower(cArray[0]);
            return new String(cArray);
        }

        /// <summary>
        /// Generate an Operation href using the supplied object and operation hrefs.
        /// Resolves '{id}' placeholders by comparing paths of both supplied hrefs.
        /// </summary>
        /// <param name="serviceUrl">The base url for the service</param>
        /// <param name="objectHref">The object href that the specified operation will be performed against</param>
        /// <param name="operationHref">The href of the operation being performed by the supplied object</param>
        /// <returns></returns>
        public static string ComposeOperationHref(
            string serviceUrl,
            string objectHref,
            string operationHref)
        {
            // Resolve '{id}' placeholders within the operation href by comparing actual paths within the object href
            if (operationHref.Contains("{id}"))
            {
                // Walks objectHref and moves through the operation segments only when they match.
                // The objectHref segment found where the operation has "{id}" becomes the id. If
                // none is found, "{id}" is replaced with an empty string.
                string id = "";
                string[] objectSegments = objectHref.Split(URL_DELIMITER);
                string trimmedOperationHref = operationHref.TrimStart(URL_DELIMITER);
                string[] operationSegments = trimmedOperationHref.Split(URL_DELIMITER);
                int operationIndex = 0;
                for (int objectIndex = 0; objectIndex < objectSegments.Length; objectIndex++)
                {
                    // Indexing operationSegments[operationIndex] has no bounds check, so objectHref must
                    // not match past the end of the operation segments.
                    if (objectSegments[objectIndex] == operationSegments[operationIndex])
                        operationIndex++;
                    else if (operationSegments[operationIndex] == "{id}")
                    {
                        id = objectSegments[objectIndex];
                        break;
                    }
                }
                operationHref = operationHref.Replace("{id}", id);
            }
            string composedHref = BuildUrl(serviceUrl, operationHref);
            return composedHref;
        }

        /// <summary>
        /// Drops one empty segment at each end, left by a leading or trailing '/' in the split. For
        /// example, "/a/b/" becomes [a, b].
        /// </summary>
        private static void TrimUriSplit(
            List<string> split)
        {
            if (split.Count > 0)
            {
                if (split[0] == "")
                {
                    split.RemoveAt(0);
                }
                if (split[split.Count - 1] == "")
                {
                    split.RemoveAt(split.Count - 1);
                }
            }
        }
        
        /// <summary>
        /// Constructs href using sourceHref relation parameters stored in sourceMetaHref an copies them into targetMetaHref
        /// </summary>
        /// <param name="serviceUrl"></param>
        /// <param name="sourceHref"></param>
        /// <param name="sourceMetaHref"></param>
        /// <param name="targetMetaHref"></param>
        /// <returns></returns>
        public static string ComposeOperationHref(
            string serviceUrl,
            string sourceHref,
            string sourceMetaHref,
            string targetMetaHref)
        {
            // Strips only a trailing '/', and only from serviceUrl. The prefix test that follows
            // is case-sensitive.
            serviceUrl = serviceUrl.TrimEnd('/');
            if (!sourceHref.StartsWith(serviceUrl))
            {
                // This failure is reported as the returned href string, not as an exception.
                return "Internal errror: ComposeOperationHref() : serviceUrl is not prefix of sourceHref";
            }
            
            sourceHref = sourceHref.Substring(serviceUrl.Length);

            // associative array of dynamic values.
            var dict = GetDynamicValues(sourceHref, sourceMetaHref);
            string operationUri = targetMetaHref;
            
            // Iterate over associative values and replace
            // placeholders in operation URI with actual URI's values
            foreach (var item in dict)
            {
                // Every occurrence of each placeholder is replaced. A placeholder with no matching
                // segment is left in the URI as it is.
                operationUri = operationUri.Replace("{" + item.Key + "}", item.Value);
            }
            
            return operationUri;
        }


        /// <summary>
        /// Creates an associative array where keys are  dynamic values
        /// of meta href. E.g. for href /resource/{id}/{id2}/{id3}/{id4}
        /// and meta href /resource/{providerRef}/{view}/{id}/some_path
        /// providerRef = ...., view = ... id4 = ...
        /// </summary>
        /// <param name="sourceHref"></param>
        /// <param name="sourceMetaHref"></param>
        /// <returns></returns>
        private static Dictionary<string,string> GetDynamicValues(string sourceHref, string sourceMetaHref)
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();

            List<string> metaHrefOctets=new List<string> (sourceMetaHref.Split('/'));
            TrimUriSplit(metaHrefOctets);

            List<string> octets=new List<string>(sourceHref.Split('/'));
            TrimUriSplit(octets);

            /// Create Dictionary of dynamic values by iterating over
            /// both URIs at the same time. When a placeholder ({//}) is
            /// encountered in the meta Href add it as a key and the
            /// corresponding URI's value as its associated value.

            for (int i = 0; i < octets.Count && i < metaHrefOctets.Count; i++)
            {
                // Segments are paired by position after trimming the ends. For example, href
                // /vApp/42 with meta /vApp/{id} gives id = 42. Any segment starting with '{' is
                // taken as a placeholder, and its last character is dropped as the closing brace.
                if (!String.IsNullOrEmpty(metaHrefOctets[i]) && metaHrefOctets[i][0] == '{')
                {
                    string key = metaHrefOctets[i].Substring(1, metaHrefOctets[i].Length - 2);
                    retVal[key] = octets[i];
                }
            }
            return retVal;
        }

        /// <summary>
        /// Trims URN prefix from an URI
        /// </summary>
        /// <param name="uri">URI</param>
        /// <returns>Trimmed URI</returns>
        public static string TrimUriUrnPrefix(string uri)
        {
            int urnPrefixIndex = uri.LastIndexOf(":");
            if (urnPrefixIndex != -1)
            {
                uri = uri.Substring(urnPrefixIndex + 1);
            }
            return uri;
        }
    }
}
