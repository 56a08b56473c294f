using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-CIDatastore command returns information about datastores.
    /// </summary>
    /// <example>
    ///   <code>Get-CIDatastore -ProviderVdc $providerVdc</code>
    ///   <para>Returns all the datastores part of the $providerVdc provider virtual data center.</para>
    /// </example>
    /// <example>
    ///   <code>Get-CIDatastore -Name "Datastore1"</code>
    ///   <para>Returns the datastore with the name "Datastore1".</para>
    /// </example>
    /// <example>
    ///   <code>Get-CIDatastore -Id "urn:vcloud:datastore:89c01444-c1b8-46f4-8e67-460986ccdd17"</code>
    ///   <para>Returns the datastore with the id "urn:vcloud:datastore:89c01444-c1b8-46f4-8e67-460986ccdd17".</para>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "CIDatastore", DefaultParameterSetName = DEFAULT_PARAMETER_SET)]
    [OutputType(typeof(CIDatastore))]
    public class GetCIDatastore : CIBaseCmdlet, ParallelConnectionExecutor
    {
        /// <summary>
        /// Id is the only parameter in the ById set, so Name and ProviderVdc are never bound with
        /// it.
        /// </summary>
        private const string ID_PARAMETER_SET = "ById";
        private const string DEFAULT_PARAMETER_SET = "Default";

        /// <summary>
        /// The id of the resource to search.
        /// </summary>
        [Parameter(Mandatory = true, ParameterSetName = ID_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string[] Id { get; set; }

        /// <summary>
        /// Servers used for processing the request.
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public CIServer[] Server { get; set; }

        /// <summary>
        /// Name of the resource to get.
        /// </summary>
        [Parameter(Position = 0, ParameterSetName = DEFAULT_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public string[] Name { get; set; }

        /// <summary>
        /// The provider vdcs whose datastores are to be retrieved.
        /// </summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(ProviderVdc), Critical = true)]
        public ProviderVdc[] ProviderVdc { get; set; }

        /// <summary>
        /// Gets the cmdlet parameters for this cmdlet.
        /// </summary>
        /// <param name="moList">The List of the Managed object.</param>
        /// <param name="parameterName">name of the parameter.</param>
        /// <param name="isServerParameterObnOnly"> session </param>
        protected override void GetMoListFromCmdletParameter(
            out IList<VIObjectCoreInterop> moList,
            out string parameterName,
            out bool isServerParameterObnOnly)
        {
            // When ProviderVdc is not bound this passes whatever the conversion returns for null,
            // with no empty-list check.
            moList = this.ProviderVdc.ConvertToVersion<VIObjectCoreInterop>();
            parameterName = "ProviderVdc";
            // False here, unlike the network adapter cmdlet, which passes true.
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Does the work for the cmdlet.
        /// </summary>
        /// <returns>True if the task has been initiated successfully, false otherwise.</returns>
        /// <param name="client">client to use</param>
        /// <param name="moList">List of the Managed object</param>
        protected override List<TaskInterop> DoWork(CIClient client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
        {
            // Work runs per connection through CreateWorker instead, so reaching this method
            // throws.
            throw new System.NotImplementedException("The cmdlet logic is implemented in GetCIDatastoreWorker class");
        }

        public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
        {
            // Id and Name go to every worker unsplit; only ProviderVdc objects are divided among
            // connections.
            return new GetCIDatastoreWorker(
                outputSink,
                connectionId,
                moList.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(),
                Id,
                Name);
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>
        /// Runs after all workers finish, so it can report Ids or Names that matched nothing on any
        /// server.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            _outputHelper.ReportErrorIfNotFound(Id,
                    typeof(VIObject).GetProperty("Id"));

            _outputHelper.ReportErrorIfNotFound(Name,
                    typeof(VIObject).GetProperty("Name"));

            // Called last so the not-found errors are reported before the base class finishes
            // processing.
            base.EndProcessingErrorHandled();
        }
    }

    /// <summary>
    /// Lookup order: Id if given, then provider VDCs if given, otherwise Name across the whole
    /// connection.
    /// </summary>
    public class GetCIDatastoreWorker : CICmdletWorker
    {
        private readonly string[] _id;
        private readonly string[] _name;

        public GetCIDatastoreWorker(ThreadSafeList outputSink,
            string connectionId,
            List<CIObjectCoreInterop> moList,
            string[] id,
            string[] name)
            : base(outputSink, connectionId, moList)
        {
            this._id = id;
            this._name = name;
        }

        protected override System.Collections.Generic.List<TaskInterop> DoWork(System.Collections.Generic.List<CIObjectCoreInterop> moList)
        {
            // Each Id is looked up separately, so one bad Id does not stop the rest.
            if (!_id.IsEmpty())
            {
                foreach (var id in _id)
                {
                    try
                    {
                        CIDatastoreInterop output = Client.DatastoreService.GetCIDatastore(id);
                        WriteOutput(output);
                    }
                    catch (CIEntityNotFoundException)
                    {
                    }
                    catch (InvalidIdFormatException ccex)
                    {
                        // A malformed Id is reported as a non-terminating error and the loop goes
                        // on.
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(ccex);
                    }
                }
            }
            else if (moList != null && moList.Count > 0)
            {

                // The name filter narrows the results within the given provider VDCs; a null name
                // returns all of their datastores.
                System.Collections.Generic.IEnumerable<CIDatastoreInterop> output = Client.DatastoreService.GetCIDatastoreStream(
                    moList.DowncastList<CIObjectCoreInterop, ProviderVdcInterop>(),
                    _name);
                WriteOutput(output, true);
            }
            else
            {

                    System.Collections.Generic.IEnumerable<CIDatastoreInterop> output = Client.DatastoreService.GetCIDatastoreStream(_name);
                    WriteOutput(output, true);
            }
            return null;
        }
    }

}
