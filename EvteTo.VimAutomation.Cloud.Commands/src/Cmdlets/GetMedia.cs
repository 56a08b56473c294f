using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;
using Media = EvteTo.VimAutomation.Cloud.Types.V1.Media;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System;
using System.Management.Automation;
using System.Collections;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Commands.Util;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-Media cmdlet retrieves one or more vCloud Media.
    /// 
    /// Use it without any parameters to get all available media.
    /// </summary>
    /// <since version="v1.0.0.1-beta"/>
    /// 
    /// <example>
    ///   <code>PS C:\> Get-Media</code>
    ///   <remarks>Gets all vCloud Media for all connections in the session.</remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Media -Name "Media01"</code>
    ///    <remarks>
    ///      Gets the vCloud Media with a name "Media01" for all connections in the session.
    ///      Wildcards are supported.
    ///      </remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Media -Id "urn:vcloud:media:07e4e7bb-88f0-40fb-ad38-2a43fd4af340"</code>
    ///    <remarks>Gets vCloud Media by a specified id for all connections in the session.</remarks>
    /// </example> 
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Media -Name "Media*" -Server $connection1,$connection2</code>
    ///    <remarks>Gets all vCloud Media starting with "Media" for connections $connection1 and $connection2.</remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Media -Catalog $catalog</code>
    ///    <remarks>Lists all media for specific catalog.</remarks>
    /// </example>
    /// <summary>Gets available media.</summary>
    [Cmdlet(VerbsCommon.Get, "Media", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(Media))]
    public class GetMedia : CIBaseCmdlet, ParallelConnectionExecutor
    {
        #region Parameter Sets

        /// <summary>ParameterSet2: Get by Id</summary>
        private const string GetByIdParamSet = "GetById";
        /// <summary>ParameterSet1: Get</summary>
        private const string DefaultParamSet = "Default";

        #endregion

        /// <summary>Ids of media to retrieve.</summary>
        private string[] _id;
        /// <summary>Names of media to retrieve.</summary>
        private string[] _name;
        /// <summary>Catalogs of the media to retrieve.</summary>
        private Catalog[] _catalog;
        /// <summary>
        /// Connections to query; when this is empty the base cmdlet decides which connections are
        /// used.
        /// </summary>
        private CIServer[] _server;
        /// <summary>
        /// Owners share one moList with catalogs and are split apart again by type inside the
        /// worker.
        /// </summary>
        private CIUser[] _owner;

        /// <summary>
        /// Runs the query against one connection; one worker is created per connection.
        /// </summary>
        public class GetMediaWorker : CICmdletWorker
        {
            /// <summary>Represents the used parameter set for the cmdlet.</summary>
            private readonly string _parameterSetName;
            /// <summary>Ids of media to retrieve.</summary>
            private readonly string[] _id;
            /// <summary>Names of media to retrieve.</summary>
            private readonly string[] _name;
            /// <summary>Catalogs expanded from the MO list.</summary>
            private readonly CatalogInterop[] _catalog;
            /// <summary>
            /// Owners for this connection, taken from moList by type.
            /// </summary>
            private readonly CIUserInterop[] _owner;

            /// <summary>
            /// The catalog argument is not stored; catalogs are taken from moList so each
            /// connection keeps only its own resolved objects.
            /// </summary>
            public GetMediaWorker(string parameterSetName,
                ThreadSafeList sink,
                string connectionId,
                List<CIObjectCoreInterop> moList,
                string[] name,
                string[] id,
                Catalog[] catalog)
                : base(sink, connectionId, moList)
            {
                _parameterSetName = parameterSetName;
                _id = id;
                _name = name;

                var catalogs = new List<CatalogInterop>();
                var users = new List<CIUserInterop>();

                // Each entry in moList is sorted by its runtime type. Anything that is neither a
                // catalog nor a user is dropped. A list with only catalogs leaves _owner null, and
                // one with only users leaves _catalog null.
                if (!CommonUtil.IsEmpty(moList))
                {
                    foreach (var mo in moList)
                    {
                        if (mo is CatalogInterop)
                        {
                            catalogs.Add((CatalogInterop)mo);
                            continue;
                        }
                        else if (mo is CIUserInterop)
                        {
                            users.Add((CIUserInterop)mo);
                            continue;
                        }
                    }

                    if (!CommonUtil.IsEmpty(catalogs))
                    {
                        _catalog = catalogs.ToArray();
                    }

                    if (!CommonUtil.IsEmpty(users))
                    {
                        _owner = users.ToArray();
                    }
                }
            }

            protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
            {
                IEnumerable<MediaInterop> mediaIops = null;
                // The switch has no default branch. With an unknown parameter set, mediaIops stays
                // null and the foreach throws.
                switch (_parameterSetName)
                {
                    case GetMedia.DefaultParamSet:
                        {
                            MediaService service = Client.MediaService;
                            string[] name = _name;
                            // Fresh lists are passed each call so the service gets its own copies;
                            // null means that filter is off.
                            List<CatalogInterop> catalogs = _catalog != null ? new List<CatalogInterop>(_catalog) : null;
                            mediaIops = service.GetCloudMedia(name, catalogs, _owner == null ? null : new List<CIUserInterop>(_owner));
                            break;
                        }
                    case GetMedia.GetByIdParamSet:
                        mediaIops = Client.MediaService.GetCloudMedia(_id);
                        break;
                }

                foreach (var mediaIop in mediaIops)
                {
                    WriteOutput(mediaIop);
                }

                return null;
            }
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>Ids of media to retrieve.</summary>
        [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>Names of media to retrieve.</summary>
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Catalogs of the media to retrieve.</summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(Catalog), Critical = true)]
        public Catalog[] Catalog
        {
            get { return _catalog; }
            set { _catalog = value; }
        }

        [Parameter]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>Owners of the media to retrieve.</summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(CIUser), Critical = true)]
        public CIUser[] Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        #region Method Overrides

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            List<VIObjectCoreInterop> moListFromParams = new List<VIObjectCoreInterop>();

            moList = null;
            // Set to "Catalog" first; when Owner is also given, it is replaced by ",Owner".
            parameterName = "Catalog";
            if (!CommonUtil.IsEmpty(Catalog))
            {
                moListFromParams.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Catalog));
            }

            // Owners are added after catalogs, so the resolved list keeps catalogs first. The
            // worker sorts by type, so this order does not affect filtering.
            if (! CommonUtil.IsEmpty(Owner))
            {
                parameterName = ",Owner";
                moListFromParams.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Owner));
            }

            if (moListFromParams.Count > 0)
            {
                // moList stays null when neither Catalog nor Owner was given, so the query runs on
                // the default or selected servers without object filtering.
                moList = moListFromParams.ToArray();
            }

            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Gets the available media by the specified filter --Name/Id.
        /// </summary>
        /// <param name="client">vCloud client</param>
        /// <param name="moList">Expanded list of the specified parameter.</param>
        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            // The parallel path always goes through CreateWorker, so this overload must not be
            // reached.
            throw new NotImplementedException("The cmdlet logic is implemented in GetMediaWorker class");
        }

        /// <summary>
        /// Runs after all workers, so a name or id found on none of the servers is reported only
        /// once.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            _outputHelper.ReportErrorIfNotFound(Id, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Name"));
            base.EndProcessingErrorHandled();
        }

        #endregion

        public CmdletWorker CreateWorker(ThreadSafeList outputSink,
            string connectionId,
            List<VIObjectCoreInterop> moList)
        {
            // _catalog and _owner are not given to the worker directly; it rebuilds both from the
            // downcast moList.
            return new GetMediaWorker(ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), _name, _id, _catalog);
        }
    }
}
