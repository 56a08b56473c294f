/*
 * Lazily yields the string ids of datastore-cluster objects found by a property query scoped to
 * the given related objects. When a name filter is given, only clusters whose name matches one of
 * its wildcard patterns are kept. Also declares a nested enum of datastore kinds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using CommonUtilV10 = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using CommonUtilV10Ps = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class StorageServiceImpl : StorageService
    {
        /// <summary>
        /// As an iterator, nothing here runs until the result is enumerated, and each new
        /// enumeration repeats the query.
        /// </summary>
        private IEnumerable<string> GetDatastoreClusterIds(string[] nameFilter, VIObjectInterop[] relatedObject)
        {
            PropertyFilterSpec filterSpec = _client.QueryService.CreateDatastoreClusterIdNamePropertyFilterSpec(relatedObject);
            IEnumerable<ObjectContent> contents = _client.QueryService.RetrievePropertiesStream(new PropertyFilterSpec[] { filterSpec });
            List<WildcardPattern> matchers = CommonUtilV10Ps.CreateMatcher(nameFilter);
            if (contents == null)
            {
                yield break;
            }

            foreach (ObjectContent content in contents)
            {
                // Results of any other object type are skipped, so only cluster ids are yielded.
                if (content.Obj.Type != DatastoreClusterImpl.ClassInfo.TypeName)
                {
                    continue;
                }

                string id = InteropHelper.ConvertToStringId(content.Obj);
                // With an empty filter, every cluster id is yielded without reading its name.
                if (CommonUtilV10.IsEmpty((ICollection)nameFilter))
                {
                    yield return id;
                    continue;
                }

                // The property name is lower-cased before comparing, so "Name" and "NAME" both
                // match.
                string name = (string)Array.Find(content.PropSet, property => property.Name.ToLower() == "name").Val;
                if (CommonUtilV10Ps.MatchAny(matchers, name))
                {
                    yield return id;
                }
            }
        }

        #region Nested types

        internal enum DatastoreType
        {
            Unknown,
            Nas,
            Vmfs
        }

        #endregion
    }
}
