/*
 * Caches lists of named objects under a string key built from the connection or context entity,
 * the type's name and the name filter. Callers look up with TryGetObjectList and, on a miss, store
 * the fetched list with InsertObjectList, passing the same arguments so both build the same key.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    internal class ObnCache
    {
        private readonly Dictionary<string, List<NamedObjectInterop>> _cache = new Dictionary<string, List<NamedObjectInterop>>();

        public bool TryGetObjectList(CIClient client, Type type, object contextEntity, string[] nameFilter, out List<NamedObjectInterop> result)
        {
            var key = GetKey(client, type, contextEntity, nameFilter);
            return _cache.TryGetValue(key, out result);
        }
 
        public void InsertObjectList(CIClient client, Type type, object contextEntity, string[] nameFilter, List <NamedObjectInterop> list)
        {
            var key = GetKey(client, type, contextEntity, nameFilter);
            // Dictionary.Add throws ArgumentException on an existing key, so each key can be
            // inserted only once.
            _cache.Add(key, list);
        }

        private static string GetKey(CIClient client, Type type, object contextEntity, string[] nameFilter)
        {
            string ctxtID = client.ConnectivityService.ServiceUri;
            if (contextEntity != null)
            {
                // A CIObjectCore context is keyed by its Uid alone; other contexts append their
                // hash code to the service URI.
                if (contextEntity is CIObjectCore)
                    ctxtID = ((CIObjectCore) contextEntity).Uid;
                else
                    ctxtID = String.Format("{0}\\{1}", ctxtID, contextEntity.GetHashCode());
            }

            string nameFilterStr = string.Empty;
            if (!CommonUtil.IsEmpty(nameFilter))
            {
                // Sorting a copy leaves the caller's array untouched, and the summed hash ignores
                // order, so {"b","a"} and {"a","b"} give the same key.
                var sortedNameFilter = new string[nameFilter.Length];
                Array.Copy(nameFilter, sortedNameFilter, sortedNameFilter.Length);
                Array.Sort(sortedNameFilter);

                int nameFilterHash = 0;
                foreach (var name in nameFilter)
                    nameFilterHash += name.GetHashCode();

                nameFilterStr = String.Join(",", sortedNameFilter) + ":" + nameFilterHash.ToString("X");
            }

            return String.Format("{0}::{1}::({2})", ctxtID, type.Name, nameFilterStr);
        }
    }
}
