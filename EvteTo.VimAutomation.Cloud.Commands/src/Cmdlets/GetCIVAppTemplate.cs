using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    #region GetCIVAppTemplate

    /// <summary>
    /// Gets one or more vApp templates.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "CIVAppTemplate", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(CIVAppTemplate))]
    public class GetCIVAppTemplate : CIBaseCmdlet, Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
    {
        private const string GetByIdParamSet = "GetById";
        private const string DefaultParamSet = "Default";

        #region Params

        private string[] _id;

        private string[] _name;

        private Catalog[] _catalog;

        private CIServer[] _server;

        private CIUser[] _owner;

        /// <summary>
        /// Searches for a CIObject with the given ID.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(ParameterSetName = GetByIdParamSet, Mandatory = true)]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Specifies the name of virtual application template.
        /// </summary>
        /// <remarks>
        /// Get-CIVAppTemplate -Name templateName
        /// 
        /// Searches the virtual application templates named as templateName. 
        /// </remarks>  
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
        public string[] Name
        {
            get
            { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Specifies the Catalog where to perform the search.
        /// </summary>        
        [ValidateNotNullOrEmpty]
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformationAttribute(typeof(Catalog), Critical = true)]
        public Catalog[] Catalog
        {
            get { return _catalog; }
            set { _catalog = value; }
        }

        /// <summary>
        /// Specifies the owners of the vApp templates to retrieve.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformationAttribute(typeof(CIUser), Critical = true)]
        public CIUser[] Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Specifies the Cloud Server(s) on which to perform the operation.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformationAttribute(typeof(CIServer), Critical = true)]
        public CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        /// <summary>
        /// Checks that if both -Catalog and -Owner parameters are given they are from the same server.
        /// </summary>
        /// <returns>Always returns true because if this check fails an exception is thrown.</returns>
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // Only a Catalog and Owner pair from different connections fails here; with either
            // parameter empty no cross-server check is needed. Every catalog is compared with
            // every owner, so one mismatch anywhere stops the whole record.
            if (!CommonUtil.IsEmpty(Catalog) && !CommonUtil.IsEmpty(Owner))
            {
                foreach (var cat in Catalog)
                {
                    var catInterop = (CatalogInterop)cat;
                    foreach (var user in Owner)
                    {
                        var userInterop = (CIUserInterop)user;
                        // Reference comparison of the client objects: two parameters count as the
                        // same server only when they share the very same client instance.
                        if (catInterop.Client != userInterop.Client)
                        {
                            throw new InvalidArgument("Cmdlets_GetCloudVAppTemplate_TryValidateParameterList_OnProcessRecord_PraramsFromDifferentServer",
                                VimErrorCategory.InvalidArgument,
                                Resources.Strings.Cmdlets_GetCloudVAppTemplate_TryValidateParameterList_OnProcessRecord_PraramsFromDifferentServer,
                                VimExceptionSeverity.Error);
                        }
                    }
                }
            }            


            // Only ever reached when all pairs match, since a mismatch leaves by the exception
            // above.
            return true;
        }

        /// <overloads>Returns list of the given objects without duplicates on the same server with this object</overloads>
        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            var result = new List<VIObjectCoreInterop>();
            moList = null;
            parameterName = null;

            if (!CommonUtil.IsEmpty(Catalog))
            {
                // When both Catalog and Owner are given, the name ends up as ",Owner" because the
                // second assignment overwrites the first.
                parameterName = "Catalog";
                result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Catalog));
            }

            if (!CommonUtil.IsEmpty(Owner))
            {
                parameterName = ",Owner";
                result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Owner));
            }

            // An empty result leaves moList null rather than an empty array, which signals the
            // base to run server-wide logic with no objects.
            if (result.Count != 0)
            {
                moList = result.ToArray();
            }

            // False here means -Server is not limited to names resolved from objects.
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Not used because the DoWork logic is implemented in the worker class.
        /// See the CreateWorker method.
        /// </summary>        
        protected override List<Sdk.Interop.V1.Task.TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            // Reaching this throws; the per-server work runs in GetCIVAppTemplateWorker created by
            // CreateWorker.
            throw new NotImplementedException("The cmdlet logic is implemented in GetCatalogWorker class");
        }

        #region ParallelConnectionExecutor

        protected override void EndProcessingErrorHandled()
        {
            // Run after all workers have finished, so every requested Id and Name can be checked
            // against everything written; each one with no match is reported as not found.
            _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name, typeof(VIObject).GetProperty("Name"));

            // The base runs last so the not-found reports are raised before base end processing.
            base.EndProcessingErrorHandled();
        }

        /// <overloads>Creates an instance of a worker class that knows how to execute tasks on the given server.</overloads>
        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink,
                                                                 string connectionId, List<VIObjectCoreInterop> moList)
        {
            // Catalogs and owners travel inside moList, which the worker splits by type; names and
            // ids are passed as plain arrays.
            return new GetCIVAppTemplateWorker(ParameterSetName, outputSink, connectionId,
                                      CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), _name, _id);
        }

        #endregion       

        #region Helper Methods

        /// <summary>
        /// Writes the output object to pipeline.
        /// </summary>
        /// <param name="obj">The object to be written.</param>
        public void WriteOutput(object obj)
        {
            // Workers call this to send results to the pipeline.
            WriteObject(obj);
        }

        #endregion

        #region worker class
        /// <summary>
        /// Worker class used to do the actual processing of the cmdlet on a background thread.
        /// It gets the MO list from the cmdlet which contains all  objects from all servers 
        /// and narrows-down only to the ones relevant for its server. If the list of object is empty,
        /// it means execute only server-wide logic.
        /// </summary>
        /// <overloads>Constructs a worker instance</overloads>
        public class GetCIVAppTemplateWorker : Util.CICmdletWorker
        {
            /// <summary>
            /// The parameter set that is being called.
            /// </summary>
            private readonly string _parameterSetName;

            /// <summary>
            /// Parameter ID(s).
            /// </summary>
            private readonly string[] _id;

            private readonly string[] _name;

            private readonly CatalogInterop[] _catalog;

            private readonly CIUserInterop[] _owner;            

            /// <overloads>Constructs a worker instance</overloads>
            public GetCIVAppTemplateWorker(string parameterSetName, Sdk.Util10.ThreadSafeList sink,
                                           string connectionId, List<CIObjectCoreInterop> moList,                                             
                                           string[] name, string[] id)
                : base(sink, connectionId, moList)
            {
                _parameterSetName = parameterSetName;
                _id = id; 
                _name = name;                                

                var catList = new List<CatalogInterop>();
                var ownerList = new List<CIUserInterop>();

                // moList holds only the objects meant for this worker's server, so catalogs and
                // owners from other servers never reach this query.
                if (!CommonUtil.IsEmpty(moList))
                {
                    foreach (var ci in moList)
                    {
                        if (ci is CatalogInterop)
                        {
                            catList.Add((CatalogInterop)ci);
                        }
                        else if (ci is CIUserInterop)
                        {
                            ownerList.Add((CIUserInterop)ci);
                        }

                    }
                    // A list that stays empty leaves the field null, and null means no catalog or
                    // owner filter in DoWork.
                    if (!CommonUtil.IsEmpty(catList)) _catalog = catList.ToArray();
                    if (!CommonUtil.IsEmpty(ownerList)) _owner = ownerList.ToArray();
                }                
            }
            
            /// <summary>
            /// Implements the work that needs to be done with the list of MOs assigned to this worker.
            /// </summary>
            /// <param name="moList">The list of MOs that this worker needs to process.</param>
            /// <returns>A list of Tasks part of the complete operation of this worker.</returns>
            /// <remarks>
            /// If the <paramref name="moList"/> argument is empty it is up to the worker to decide if to perform a server-wide operation.
            /// </remarks>
            protected override List<Sdk.Interop.V1.Task.TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
            {                
                IEnumerable<CIVAppTemplateInterop> list = null;

                switch (_parameterSetName)
                {
                    case GetCIVAppTemplate.DefaultParamSet:
                        var serviceInstance = Client.VAppTemplateService;
                        var nameList = _name;
                        // Copies go to the service so it never holds the worker's own arrays; null
                        // passes through to mean no filter.
                        var catalogList = _catalog == null ? null : new List<CatalogInterop>(_catalog);
                        list = serviceInstance.GetCloudVAppTemplate(nameList, catalogList,  _owner == null? null: new List<CIUserInterop>(_owner));
                        break;                               
                    case GetCIVAppTemplate.GetByIdParamSet:
                        // In the by-id set only the ids are used; name, catalog and owner are
                        // ignored.
                        list = Client.VAppTemplateService.GetCloudVAppTemplate(_id);
                        break;
                }

                // Only the two known parameter sets are handled; any other set leaves list null
                // and this loop would throw.
                foreach (var item in list)
                {
                    WriteOutput(item);
                }

                // No tasks come back because results are written straight to the pipeline.
                return null;
            }
        }

        #endregion
    }
    #endregion
}
