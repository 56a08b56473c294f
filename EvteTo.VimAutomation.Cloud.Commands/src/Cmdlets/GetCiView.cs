/*
 * Returns view objects for cloud objects, search results, or strings that are either ids or hrefs.
 * Before any work runs, TryValidateParameterList_OnBeginProcessing creates the shared output list
 * and TryValidateId sorts each Id string into an href list or an id list.
 * GetMoListFromCmdletParameter collects the piped objects, and CreateWorker hands these lists, the
 * optional view level and the same output list to a GetViewWorker for each connection.
 * EndProcessingErrorHandled then checks that list and reports every requested id or href that no
 * returned view matches.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using ProviderVdc = EvteTo.VimAutomation.Cloud.Types.V1.ProviderVdc;
using OrgNetwork = EvteTo.VimAutomation.Cloud.Types.V1.OrgNetwork;
using NetworkPool = EvteTo.VimAutomation.Cloud.Types.V1.NetworkPool;
using Media = EvteTo.VimAutomation.Cloud.Types.V1.Media;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;
using ExternalNetwork = EvteTo.VimAutomation.Cloud.Types.V1.ExternalNetwork;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;


namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    #region GetCiView

    /// <summary>
    /// Get-CIView Cmdlet retrieves the view for the specified object or href.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "CIView", DefaultParameterSetName = GET_BY_CIOBJECT_PSET)]
    [OutputType(typeof (SchemaConvertable))]    
    public class GetCiView : CIBaseCmdlet, Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
    {
        /// <summary>
        /// Names of the parameter sets used in the attributes below. ViewLevel is only offered in
        /// the GetById and query-record sets.
        /// </summary>
        private const string GET_BY_CIOBJECT_PSET = "GetByCIObject";
        private const string GET_BY_ID_PSET = "GetById";
        private const string GET_BY_QUERY_RESULT_PSET = "GetByQueryRecord";

        #region Params

        private string[] _id;
        private CIServer[] _server;
        private CIObject[] _ciObject;
        private CISearchResult[] _searchResult;
        /// <summary>
        /// Kept nullable so that an unset ViewLevel can be told apart from the enum's default
        /// value. TryValidateId and CreateWorker read this field rather than the property.
        /// </summary>
        private CIViewLevel? _viewLevel;

        /// <summary>
        /// Searches for a view with the given href or id
        /// </summary>
        ///<remarks>Objects could be either href or id.</remarks>
        [Parameter(Mandatory = true, ParameterSetName = GET_BY_ID_PSET)]
        [ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The view level to be used
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = GET_BY_ID_PSET)]
        [Parameter(ParameterSetName = GET_BY_QUERY_RESULT_PSET)]
        public CIViewLevel ViewLevel
        {
            // Returns the enum default when the parameter was not given. Code that must know
            // whether it was given reads _viewLevel instead.
            get { return _viewLevel.GetValueOrDefault(); }
            set { _viewLevel = value; }
        }

        /// <summary>
        /// The CIObject for that we need the view
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, Mandatory = true, ParameterSetName = GET_BY_CIOBJECT_PSET)]        
        [ViParameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformationAttribute(
            typeof(Catalog),
            typeof(ExternalNetwork),
            typeof(Org),            
            typeof(Media),
            typeof(OrgVdc),
            typeof(NetworkPool),
            typeof(OrgNetwork),
            typeof(CIVAppTemplate),
            typeof(CIVM),
            typeof(CIVApp),
            typeof(CIUser),
            typeof(ProviderVdc),
            typeof(CIRole)
            )]
        public CIObject[] CIObject
        {
            get { return _ciObject; }
            set { _ciObject = value; }
        }

        /// <summary>
        /// The search result for that we need the view
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = true, ParameterSetName = GET_BY_QUERY_RESULT_PSET)]
        [ValidateNotNullOrEmpty]
        public CISearchResult[] SearchResult
        {
            get { return _searchResult; }
            set { _searchResult = value; }
        }

        /// <summary>
        /// Specifies the Cloud Server(s) on which to perform the operation.
        /// </summary>
        [Parameter(ParameterSetName = GET_BY_CIOBJECT_PSET)]
        [Parameter(ParameterSetName = GET_BY_ID_PSET)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformationAttribute(typeof(CIServer), Critical = true)]
        public CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public GetCiView()
        {
            // Puts ViewLevel on the parameter backup helper's property skip list.
            _parameterBackupHelper.SetPropertySkipList("ViewLevel");
        }

        /// <overloads>Returns list of the given objects without duplicates on the same server with this object</overloads>
        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            var result = new List<VIObjectCoreInterop>();
            // parameterName starts empty rather than null. moList stays null unless objects are
            // collected below.
            moList = null; parameterName = "";
            isServerParameterObnOnly = false;

            // Objects from the CIObject parameter win. SearchResult is only read when CIObject is
            // empty.
            if (!CommonUtil.IsEmpty(CIObject))
            {
                result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(CIObject));
                parameterName = "CIObject";
            }
            else if (!CommonUtil.IsEmpty(SearchResult))
            {
                result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(SearchResult));
                parameterName = "SearchResult";
            }

            // For example, in the GetById set nothing is collected, so moList is left null instead
            // of becoming an empty array.
            if (result.Count != 0)
            {
                moList = result.ToArray();
            }
        }

        #region BaseCmdlet

        /// <summary>
        /// Initializes the view list before delegating execution to the worker.
        /// </summary>
        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            base.TryValidateParameterList_OnBeginProcessing();
            // Created here, before any worker exists, because CreateWorker passes this one
            // instance to every worker and EndProcessingErrorHandled reads it afterwards.
            // TryValidateId must also run now so the resolved lists are ready when workers are
            // created.
            _outputViewList = new List<SchemaConvertable>(); 
            TryValidateId();
        }

        /// <summary>
        /// Not used because the DoWork logic is implemented in GetViewWorker class. 
        /// See the CreateWorker method.
        /// </summary>        
        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            // The parallel executor path goes through CreateWorker, so reaching this override
            // raises an error.
            throw new NotImplementedException("The cmdlet logic is implemented in GetViewWorker class");
        }
        #endregion

        #region ParallelConnectionExecutor

        protected override void EndProcessingErrorHandled()
        {
            // Hrefs are checked against each view's href and plain ids against its Id. Each miss
            // is reported separately.
            ReportNotFound(_resolvedHrefList, IsMatchingHref);
            ReportNotFound(_resolvedIdList, IsMatchingId);

            base.EndProcessingErrorHandled();
        }

        /// <summary>
        /// Compares the whole href without regard to case. This is false when the object yields no
        /// href.
        /// </summary>
        private static bool IsMatchingHref(SchemaConvertable obj, string id)
        {
            bool result = false;
            var objHref = GetObjHref(obj);
            if (objHref != null) result = id.Equals(objHref, StringComparison.OrdinalIgnoreCase);

            return result;
        }

        private static bool IsMatchingId(SchemaConvertable obj, string id)
        {
            bool result;
            string objId;

            // Entity exposes Id directly; other types are read by reflection, and a missing or
            // null Id falls back to the href.
            if (obj is Entity)
            {                
                objId = ((Entity)obj).Id;
            }
            else
            {
                // Types without an Id property, or with a null value, end up with objId null and
                // take the href fallback below.
                var idProperty = (obj.GetType()).GetProperty("Id");
                var idValue = idProperty != null ? idProperty.GetValue(obj, null) : null;
                objId = idValue != null ? idValue.ToString() : null;
            }
            if (objId != null)
            {
                result = id.Equals(objId, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                // Fallback: takes the last path segment of the object's href and tests whether the
                // requested id contains it. For an href ending in /vapp-42 and the id "x:vapp-42",
                // the segment "vapp-42" is found, so this is a match.
                var href = GetObjHref(obj);
                var objUri = new Uri(href);
                result = id.Contains(objUri.Segments[objUri.Segments.Length - 1]);
            }

            return result;
        }

        /// <summary>
        /// Resource types expose Href directly. For other types the value is read by reflection
        /// from a property named Href.
        /// </summary>
        private static string GetObjHref(SchemaConvertable obj)
        {
            string href;

            if (obj is Resource)
            {
                href = ((Resource)obj).Href;
            }
            else
            {
                href = (obj.GetType()).GetProperty("Href").GetValue(obj, null).ToString();
            }

            return href;
        }

        /// <summary>
        /// Lets ReportNotFound run with either IsMatchingHref or IsMatchingId.
        /// </summary>
        private delegate bool IsMatch(SchemaConvertable obj, string id);

        /// <summary>
        /// For each requested string, scans the output views until the first match. A string that
        /// matches nothing is sent to the error service rather than thrown, so the remaining
        /// strings are still checked. A null list reports nothing.
        /// </summary>
        private void ReportNotFound(string[] idList, IsMatch isMatch)
        {
            if (idList != null)
            {
                bool isMatchingObget;                
                foreach(string id in idList)
                {  
                    // Reset for each id, so a match for an earlier id does not hide a miss for a
                    // later one.
                    isMatchingObget = false;
                    foreach(SchemaConvertable obj in _outputViewList)
                    {
                        isMatchingObget = isMatch(obj, id);
                        if(isMatchingObget) break;    
                    }                    
                    if(!isMatchingObget)
                    {
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(new CIException("Core_GetCloudView_ReportNotFound_IdNotFoud",
                            VimErrorCategory.InvalidArgument,
                            string.Format(Resources.Strings.Core_GetCloudView_ReportNotFound_IdNotFoud, id),
                            VimExceptionSeverity.Error));
                    }
                }
            }
        }

        /// <overloads>Creates an instance of a worker class that knows how to execute tasks on the given server.</overloads>
        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink,
                                                                 string connectionId, List<VIObjectCoreInterop> moList)
        {
            // The move list is downcast to cloud interop objects. The resolved id and href lists,
            // the nullable view level and the shared output list are passed by reference to the
            // worker.
            return new GetViewWorker(outputSink, connectionId,
                                      CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), _resolvedIdList, _resolvedHrefList, _viewLevel, _outputViewList);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Writes the output object to pipeline.
        /// </summary>
        /// <param name="obj">The object to be written.</param>
        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>
        /// Id strings that are not absolute http or https URIs; null when there are none.
        /// </summary>
        private string[] _resolvedIdList;
        /// <summary>
        /// Id strings that are absolute http or https URIs, given without a ViewLevel; null when
        /// there are none.
        /// </summary>
        private string[] _resolvedHrefList;
        /// <summary>
        /// One list shared by the cmdlet and all its workers, and used for the not-found checks.
        /// </summary>
        private List<SchemaConvertable> _outputViewList;

        /// <summary>
        /// Sorts each Id string by form. "abc" is not an absolute URI, so it goes to the id list.
        /// An absolute URI with a scheme other than http or https also goes to the id list. An
        /// absolute http or https URI goes to the href list.
        /// </summary>
        private void TryValidateId()
		{
            var idList = new List<string>();
            var hrefList = new List<string>();
            
            if (_id != null)
            {
                foreach (string id in _id)
                {
                    if (Uri.IsWellFormedUriString(id, UriKind.Absolute))
                    {
                        var uri = new Uri(id);
                        if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                        {
                           // An href given together with ViewLevel is sent to the error service
                           // and kept out of both lists. It is then neither fetched nor reported
                           // as not found.
                           if (_viewLevel == null)
                           {
                                hrefList.Add(id);
                           }
                           else
                           {
                               CoreServiceFactory.CoreService.ErrorService.ProcessError(new CIException("Core_GetCloudView_TryValidateViewLevel_HrefViewLevelSpecified", VimErrorCategory.InvalidArgument, string.Format(Resources.Strings.Core_GetCloudView_TryValidateViewLevel_HrefViewLevelSpecified, id), VimExceptionSeverity.Error));
                           }
                        }
                        else
                        {
                            idList.Add(id);
                        }
                    }
                    else
                    {
                        idList.Add(id);
                    }
                }
            }

            // Empty lists become null, and ReportNotFound skips null lists.
            _resolvedHrefList = hrefList.Count > 0 ? hrefList.ToArray() : null;
	        _resolvedIdList = idList.Count > 0 ? idList.ToArray() : null;
        }
        #endregion
    }
    #endregion
}
