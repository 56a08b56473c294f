/*
 * Looks up cloud views for three kinds of input and writes each view to the worker's output as it
 * is found. The objects in the list handed to DoWork are each resolved on their own: full objects
 * are looked up directly, and search results are first reduced to the record Id stored in their
 * property list. Lookups by the stored id and href arrays follow the list. Only views from those
 * two lookups are also collected into the caller's shared output list, under a lock on that list.
 * No task objects are produced.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Cloud.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    public class GetViewWorker : CICmdletWorker
    {
        #region private fields

        /// <summary>
        /// Ids to look up after the object list; the lookup is skipped when the array is empty
        /// according to CommonUtil.IsEmpty.
        /// </summary>
        private readonly string[] _id;
        private readonly string[] _href;
        private readonly CIViewLevel? _viewLevel;
        /// <summary>
        /// Supplied by the caller and filled from this worker, so every add is made while holding
        /// its lock.
        /// </summary>
        private List<SchemaConvertable> _outputViewList;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GetViewWorker"/> class.
        /// </summary>
        /// <param name="sink">The sink where the thread result is stored.</param>
        /// <param name="connectionId">The connection id.</param>
        /// <param name="moList">The mo list</param>
        /// <param name="id">The id</param>
        /// <param name="href">The href</param>
        /// <param name="viewLevel">The view level</param>
        /// <param name="outputViewList">The output view list</param>
        public GetViewWorker(ThreadSafeList sink, string connectionId, List<CIObjectCoreInterop> moList,
            string[] id, string[] href, CIViewLevel? viewLevel, List<SchemaConvertable> outputViewList)
            : base(sink, connectionId, moList)
        {
            _id = id;
            _href = href;
            _viewLevel = viewLevel;
            _outputViewList = outputViewList;
        }

        #endregion

        protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
        {
            // Holds the views from the most recent lookup; WriteResultStream ignores it while it
            // is still null.
            IEnumerable<SchemaConvertable> result = null;

            if (moList != null)
            {
                foreach (CIObjectCoreInterop moObject in moList)
                {
                    if (moObject is CIObjectInterop)
                    {
                        result = Client.ViewService.GetCiView(CommonUtil.CreateSingleElementList((CIObjectInterop)moObject));
                    }
                    else if (moObject is CISearchResultInterop)
                    {
                        // Search results do not carry a full object, so only the Id pulled from
                        // their properties can be passed to the view service.
                        var moSearchId = GetCloudSearchRecordId((CISearchResultInterop)moObject);
                        if (!string.IsNullOrEmpty(moSearchId))
                        {
                            // Unlike the full-object branch, this lookup passes the requested view
                            // level.
                            result = Client.ViewService.GetCiView(new[] { moSearchId }, _viewLevel);
                        }
                    }
                    
                    // Views for the object list are written out but not added to the shared output
                    // list.
                    WriteResultStream(result, false);
                }
            }

            if (!CommonUtil.IsEmpty(_id))
            {
                result = Client.ViewService.GetCiView(_id, _viewLevel);
                // Passing true makes these views go to the shared output list as well as the
                // output stream.
                WriteResultStream(result, true);
            }

            if (!CommonUtil.IsEmpty(_href))
            {
                // Href lookups pass no view level.
                result = Client.ViewService.GetCiView(_href);
                WriteResultStream(result, true);
            }

            // Nothing is returned because every view is written from inside DoWork.
            return null;
        }

        private void WriteResultStream(IEnumerable<SchemaConvertable> objList, bool saveOutput)
        {
            if (objList != null)
            {
                foreach (var item in objList)
                {
                    WriteOutput(item);
                    if (saveOutput)
                    {
                        // Locking the list itself lets other holders of the same list guard their
                        // access with the same lock.
                        lock (_outputViewList)
                        {
                            _outputViewList.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null result and for one whose property list has no non-null "Id"
        /// entry; the missing-Id case is also passed to the core error service.
        /// </summary>
        private static string GetCloudSearchRecordId(CISearchResultInterop obj)
        {
            object recordId = null;
            if (obj != null)
            {
                // check for meta data, first.
                if (obj.PropertyList.ContainsKey("Id"))
                {
                    recordId = obj.PropertyList["Id"];
                }

                // since this should always be valid, throw error here if we are missing it
                if (null == recordId)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        new CIException(
                            "Core_GetCloudView_GetCloudSearchRecordId_MissingId",
                            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                            Resources.Strings.Core_GetCloudView_GetCloudSearchRecordId_MissingId));
                }
            }

            // If we could not resolve the return value, we may as well return a null ID
            if (recordId == null)
            {
                return null;
            }
            else
            {
                // Converts whatever type is stored under "Id" into its string form for the view
                // lookup.
                return recordId.ToString();
            }
        }
    }
}
