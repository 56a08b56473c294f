using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using ObnAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// Lists organization virtual datacenters by Id, or by Name filtered by organization or provider
   /// datacenter, running one worker per connected server.
   /// </summary>
   [OutputType(typeof(OrgVdc))]
   [Cmdlet(VerbsCommon.Get, "OrgVdc", DefaultParameterSetName = DefaultParamSet, ConfirmImpact = ConfirmImpact.None)]
   public class GetOrgVdc : CIBaseCmdlet, BaseCmdlet.ParallelConnectionExecutor
   {
      #region Cmdlet Parameters

      /// <summary>
      /// The worker switches on these strings, so they must stay in step with the case labels in
      /// GetOrgVdcWorker.DoWork.
      /// </summary>
      private const string GetByIdParamSet = "GetById";
      private const string DefaultParamSet = "Default";
      private const string PARAMETER_ORGANIZATION_NAME = "Org";
      private const string PARAMETER_PROVIDERVDC_NAME = "ProviderVdc";
      /// <summary>
      /// Separates parameter names, for example "Org,ProviderVdc" when both are given.
      /// </summary>
      private const string PARAMETER_NAME_SEPARATOR = ",";

      private string[] _id;
      private string[] _name;
      private Org[] _org;
      private ProviderVdc[] _providerVdc;
      private CIServer[] _server;

      [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         [DebuggerStepThrough]
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         [DebuggerStepThrough]
         get { return _name; }
         set { _name = value; }
      }

      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
      [Obn(new Type[] { typeof(Org) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public Org[] Org
      {
         [DebuggerStepThrough]
         get { return _org; }
         set { _org = value; }
      }

      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
      [Obn(new Type[] { typeof(ProviderVdc) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public ProviderVdc[] ProviderVdc
      {
         [DebuggerStepThrough]
         get { return _providerVdc; }
         set { _providerVdc = value; }
      }

      [Parameter]
      [Obn(new Type[] { typeof(CIServer) }, Critical = true)]
      public CIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region CIBaseCmdlet implementation

      /// <summary>
      /// Gets the MO list from the appropriate cmdlet parameter.
      /// </summary>
      /// <param name="moList">MO list for which the execution would be completed in.</param>
      /// <param name="parameterName">Name of the parameter.</param>
      /// <param name="isServerParameterObnOnly">If true resolves the parameters in the execution block only when the -Server parameter is used. Otherwise parameters are resolved
      /// even if the -Server parameter is not used.</param>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // With neither filter given, the base class decides moList and the other outputs.
         if (CommonUtil.IsEmpty(Org) && CommonUtil.IsEmpty(ProviderVdc))
         {
            base.GetMoListFromCmdletParameter(out moList, out parameterName, out isServerParameterObnOnly);
            return;
         }

         List<VIObjectCoreInterop> moListAsObjects = new List<VIObjectCoreInterop>();
         moList = null;
         parameterName = String.Empty;
         StringBuilder nameBuilder = new StringBuilder();
         if (!CommonUtil.IsEmpty(Org))
         {
            nameBuilder.Append(PARAMETER_ORGANIZATION_NAME);
            moListAsObjects.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
         }
         if (!CommonUtil.IsEmpty(ProviderVdc))
         {
            // Writes the separator only when Org came first, so a ProviderVdc-only call yields
            // "ProviderVdc".
            if (nameBuilder.Length > 0)
            {
               nameBuilder.Append(PARAMETER_NAME_SEPARATOR);
            }
            nameBuilder.Append(PARAMETER_PROVIDERVDC_NAME);
            moListAsObjects.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(ProviderVdc));
         }
         if (moListAsObjects.Count != 0)
         {
            moList = moListAsObjects.ToArray();
         }
         parameterName = nameBuilder.ToString();
         // Filter objects are resolved even when -Server is not given.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Does the actual command execution.
      /// </summary>
      /// <param name="client">The client against which the command should be executed.</param>
      /// <param name="moList">MO list for which the execution would be completed in.</param>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         // Never reached; each connection runs a GetOrgVdcWorker created by CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetOrgVdcWorker class");
      }

      /// <summary>
      /// Report not found objects before ending the command.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Runs once after all workers, so a missing Id or Name is reported across all servers
         // together.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
         _outputHelper.ReportErrorIfNotFound(Name, typeof(VIObject).GetProperty("Name"));
         base.EndProcessingErrorHandled();
      }

      /// <summary>
      /// Factory method for creating IWorker instance for the specific Client type.
      /// </summary>
      /// <param name="outputSink">The sink to which to emit results.</param>
      /// <param name="connectionId">The ID of the connection to use.</param>
      /// <param name="moList">The managed objects to use.</param>
      /// <returns>A new instance of the appropriate IWorker type.</returns>
      public BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // Org and ProviderVdc objects travel only in moList; the worker sorts them by type
         // itself.
         return new GetOrgVdcWorker(ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), _name, _id);
      }

      /// <summary>
      /// Utilizes the implementation of the WriteObject.
      /// </summary>
      /// <param name="obj">The object to be written.</param>
      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion

      /// <summary>
      /// Worker class, which will find the organization virtual data centers in parallel.
      /// </summary>
      public class GetOrgVdcWorker : CICmdletWorker
      {
          private readonly string _parameterSetName;
         private readonly string[] _id;
         private readonly string[] _name;

         public GetOrgVdcWorker(string parameterSetName, ThreadSafeList sink, string connectionId, IList<CIObjectCoreInterop> moList, string[] name, string[] id) : base(sink, connectionId, moList)
         {
            _parameterSetName = parameterSetName;
            _id = id;
            _name = name;
         }

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            IList<OrgInterop> orgs = new List<OrgInterop>();
            IList<ProviderVdcInterop> providerVdcs = new List<ProviderVdcInterop>();
            // moList can be null; empty lists are then passed on, which means no filtering by
            // organization or provider datacenter.
            if (moList != null)
            {
               foreach (CIObjectCoreInterop mo in moList)
               {
                  // Objects of any other type in moList are silently ignored.
                  if (mo is OrgInterop)
                  {
                     orgs.Add((OrgInterop) mo);
                  }
                  else if (mo is ProviderVdcInterop)
                  {
                     providerVdcs.Add((ProviderVdcInterop) mo);
                  }
               }
            }
            IEnumerable<OrgVdcInterop> orgVdcs = null;
            // An unrecognised set name leaves orgVdcs null and the foreach below throws.
            switch (_parameterSetName)
            {
               case DefaultParamSet:
                  orgVdcs = Client.OrganizationVdcService.GetOrganizationVdc(_name, orgs, providerVdcs);
                  break;

               case GetByIdParamSet:
                  orgVdcs = Client.OrganizationVdcService.GetOrganizationVdc(_id);
                  break;
            }
            foreach (OrgVdcInterop orgVdc in orgVdcs)
            {
               WriteOutput(orgVdc);
            }
            // Output is written directly, so no tasks are returned.
            return null;
         }         
      }
   }
}
