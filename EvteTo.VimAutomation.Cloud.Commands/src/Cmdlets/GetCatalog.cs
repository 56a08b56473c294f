/*
 * Retrieves vCloud catalogs and writes them to the pipeline, either by Id or by name, organization
 * and the MyOrgOnly switch. The cmdlet takes part in parallel execution across connections:
 * GetMoListFromCmdletParameter supplies any Org objects, CreateWorker builds one GetCatalogWorker
 * per connection with the bound values, and the worker's DoWork calls the catalog service for its
 * client. The parameter set name chosen by PowerShell is passed to each worker and decides which
 * service overload runs. After processing, requested Ids and Names are passed to the output helper
 * for not-found reporting.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Cloud.Views;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.Get, "Catalog", DefaultParameterSetName = DefaultParamSet, ConfirmImpact = ConfirmImpact.None)]
   [OutputType(typeof(Catalog))]
   public class GetCatalog : CIBaseCmdlet, ParallelConnectionExecutor
   {
      #region Constants

      /// <summary>
      /// These names are used both in the parameter attributes and in the worker's switch, so
      /// renaming one means changing it in both places.
      /// </summary>
      private const string GetByIdParamSet = "GetById";
      private const string DefaultParamSet = "Default";

      #endregion

      #region Members

      private string[] _name;
      private string[] _id;
      private CIServer[] _server;
      private Org[] _org;
      private SwitchParameter _myOrgOnly;

      #endregion

      #region Parameters and properties

      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = GetByIdParamSet, Mandatory = true)]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = DefaultParamSet, Position = 0)]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [ObnArgumentTransformation(typeof(Org), Critical = true)]
      [Parameter(ParameterSetName = DefaultParamSet, ValueFromPipeline = true)]
      public Org[] Org
      {
         get { return _org; }
         set { _org = value; }
      }

      [Parameter(ParameterSetName = DefaultParamSet)]
      public SwitchParameter MyOrgOnly
      {
         get { return _myOrgOnly; }
         set { _myOrgOnly = value; }
      }

      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      [Parameter]
      public CIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      #region Method overrides

      /// <summary>
      /// Throws if called; the catalog query runs in GetCatalogWorker.DoWork, which CreateWorker
      /// creates for each connection.
      /// </summary>
      protected override List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetCatalogWorker class");
      }

      /// <summary>
      /// Only Org objects form the managed-object list; when none are bound, moList stays null
      /// instead of being an empty array.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         List<VIObjectCoreInterop> list = new List<VIObjectCoreInterop>();
         moList = null;
         parameterName = "Org";
         if (!CommonUtil.IsEmpty(Org))
         {
            list.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
         }

         if (list.Count != 0)
         {
            moList = list.ToArray();
         }

         isServerParameterObnOnly = false;
      }

      #endregion

      #region ParallelConnectionExecutor implementation

      /// <summary>
      /// Called with one output sink and connection id at a time; the Org list is downcast to the
      /// cloud core type, and name, id and MyOrgOnly are copied into the worker.
      /// </summary>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink, String connectionId, List<VIObjectCoreInterop> moList)
      {
         return new GetCatalogWorker(this.ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), 
            _name, _id, _myOrgOnly);
      }

      /// <summary>
      /// Writes a single result object to the pipeline.
      /// </summary>
      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion

      /// <summary>
      /// Passes each requested Id and Name to the output helper, together with the VIObject
      /// property to match on, before normal end processing.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         this._outputHelper.ReportErrorIfNotFound(this.Id, typeof(VIObject).GetProperty("Id"));
         this._outputHelper.ReportErrorIfNotFound(this.Name, typeof(VIObject).GetProperty("Name"));
         base.EndProcessingErrorHandled();
      }

      #region Dispatchers

      /// <summary>
      /// Holds a snapshot of the bound parameters for one connection and runs the catalog query on
      /// that connection's client.
      /// </summary>
      public class GetCatalogWorker : CICmdletWorker
      {
         #region Members

         private readonly string _parameterSetName;
         private readonly string[] _id;
         private readonly string[] _name;
         private readonly Org[] _organization;
         private readonly SwitchParameter _myOrganizationOnly;

         #endregion

         #region Constructors

         public GetCatalogWorker(string parameterSetName, ThreadSafeList sink, string connectionId, List<CIObjectCoreInterop> moList, string[] name, string[] id, 
            SwitchParameter myOrganizationOnly)
            : base(sink, connectionId, moList)
         {
            _parameterSetName = parameterSetName;
            _id = id;
            _myOrganizationOnly = myOrganizationOnly;
            _name = name;
            // With no Org objects, _organization stays null and is passed that way to the service.
            if (!CommonUtil.IsEmpty(moList))
            {
               List<OrgInterop> list = CommonUtil.DowncastList<CIObjectCoreInterop, OrgInterop>(moList);
               _organization = list.ToArray();
            }
         }

         #endregion

         protected override List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            IEnumerable<CatalogInterop> catalogInterop = null;

            // Default uses name, organization and MyOrgOnly; GetById uses only the ids; any other
            // set name leaves catalogInterop null, so nothing is written.
            switch (_parameterSetName)
            {
               case DefaultParamSet:
                  catalogInterop = Client.CatalogService.GetCloudCatalog(_name, _organization, _myOrganizationOnly);
                  break;
               case GetByIdParamSet:
                  catalogInterop = Client.CatalogService.GetCloudCatalog(_id);
                  break;
            }
            
            // Each catalog the service returns goes to the worker's WriteOutput separately.
            if (catalogInterop != null)
            {
               foreach (CatalogInterop catalog in catalogInterop) 
               {
                  WriteOutput(catalog);
               }
            }

            // No tasks are produced, so return null 
            return null;
         }
      }

   }
   #endregion
}
