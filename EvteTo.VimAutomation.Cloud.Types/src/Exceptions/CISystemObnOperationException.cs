using System;
using System.Collections.Generic;
using System.Text;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when given objects are not provider (system) objects.
    /// </summary>
    public class CISystemObnOperationException : CIException
    {
        /// <summary>
        /// Each item is quoted and followed by this separator; the trailing separator is trimmed
        /// afterwards.
        /// </summary>
        private const string ITEM_SEPARATOR = ", ";
        private readonly IList<string> _names;
        private readonly IList<Type> _types;

        /// <summary>
        /// Only names go into the message; types are kept only in the property. The lists are
        /// stored by reference.
        /// </summary>
        public CISystemObnOperationException(IList<string> names, IList<Type> types, string errorId, object targetObject, System.Exception innerException, string connectionId)
            : base(errorId, ErrorCategory.InvalidOperation,
            string.Format(VM.Core_Types_CloudSystemObnOperation_Unavailable, FormatList<string>(names)),
            VimExceptionSeverity.NonCritical, targetObject, innerException, 
            VM.Cloud_Types_InvalidOperationAction, connectionId)
        {
            _names = names;
            _types = types;
        }

        /// <summary>
        /// Names of the parameters that are not system objects.
        /// </summary>
        public IList<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Types of the parameters that are not system objects.
        /// </summary>
        public IList<Type> Types
        {
            get { return _types; }
        }


        /// <summary>
        /// Converts the input list objects of T to strings and joins them into one,
        /// separated by comma.
        /// </summary>
        /// <typeparam name="T">Element type of the given list.</typeparam>
        /// <param name="list">List to join into string.</param>
        /// <returns>A joined string of the given list.</returns>
        private static string FormatList<T>(IEnumerable<T> list)
        {
            // For example, ["a","b"] gives "'a', 'b'". An empty list gives "".
            StringBuilder sb = new StringBuilder();
            foreach (T o in list)
            {
                // Separate list items with "," .
                sb.AppendFormat("'{0}'{1}", o, ITEM_SEPARATOR);
            }
            // Remove last "," .
            if (sb.Length >= ITEM_SEPARATOR.Length)
            {
                // The guard is needed because an empty list leaves the builder shorter than the
                // separator.
                sb.Remove(sb.Length - ITEM_SEPARATOR.Length, ITEM_SEPARATOR.Length);
            }

            return sb.ToString();
        }
    }
}
