/*
 * Holds fixed relation strings as compile-time constants, so callers can use them in switch labels
 * and comparisons.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
    public static class CIRelationList
    {
        public const String CatalogItem = "catalogItem";
        /// <summary>
        /// The value is "alternate", not "alternative".
        /// </summary>
        public const String Alternative = "alternate";
        public const String NextPage = "nextPage";
        public const String PreviousPage = "previousPage";
        public const String FirstPage = "firstPage";
        public const String LastPage = "lastPage";
        public const String EntityResolver = "entityResolver";
        public const String Down = "down";
        public const String Up = "up";
    }
}
