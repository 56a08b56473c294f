/*
 * Defines a PowerShell cmdlet that lists provider VDCs, either by Id or by name combined with
 * external network and org VDC filters. GetMoListFromCmdletParameter merges the ExternalNetwork
 * and OrgVdc arguments into one managed-object list. CreateWorker passes that list, the parameter
 * set name, Name and Id to a GetProviderVdcWorker. The worker's constructor splits the list back
 * by type, and its DoWork makes one ProviderVdcService call chosen by the parameter set, writing
 * each result out. EndProcessingErrorHandled reports unmatched Ids and Names before the base class
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.Get, "ProviderVdc", DefaultParameterSetName = DefaultParamSet, ConfirmImpact = ConfirmImpact.None)]
   [OutputType(new []{ typeof(ProviderVdc) })]
   public class GetProviderVdc : 
      CIBaseCmdlet, 
      BaseCmdlet.ParallelConnectionExecutor
   {
      // These strings serve as both the declared parameter set names and the worker's switch
      // labels, so the two always agree.
      private const string GetByIdParamSet = "GetById";
      private const string DefaultParamSet = "Default";

      private string[] _id;
      // Mandatory only in GetById, so supplying Id moves the call out of the Default set and away
      // from its Name and object filters.
      [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
      [ValidateNotNullOrEmpty]
      public string[] Name { get; set; }

      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
      [ObnArgumentTransformation(typeof(ExternalNetwork), Critical = true)]
      [ValidateNotNullOrEmpty]
      public ExternalNetwork[] ExternalNetwork { get; set; }

      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
      [ObnArgumentTransformation(typeof(OrgVdc), Critical = true)]
      [ValidateNotNullOrEmpty]
      public OrgVdc[] OrgVdc { get; set; }

      // Belongs to no named set, so it is accepted alongside either Id or the Default-set filters.
      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      protected override void GetMoListFromCmdletParameter(
                        out IList<VIObjectCoreInterop> moList,
                        out string parameterName,
                        out bool isServerParameterObnOnly)
      {     
         // Merges ExternalNetwork values, then OrgVdc values, into one list. With both bound,
         // parameterName is "ExternalNetwork,OrgVdc" and the networks come first; moList stays
         // null when neither is bound.
         var orgVdcMoList = new List<VIObjectCoreInterop>();
         var parametersUsed = new List<string>();
         moList = null;
         if (!CommonUtil.IsEmpty(ExternalNetwork))
         {
            parametersUsed.Add("ExternalNetwork");
            orgVdcMoList.AddRange(
               MoHelper.ConvertToVersion<VIObjectCoreInterop>(ExternalNetwork));
         }
         if (!CommonUtil.IsEmpty(OrgVdc))
         {
            parametersUsed.Add("OrgVdc");
            orgVdcMoList.AddRange(
               MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgVdc));
         }
         if (orgVdcMoList.Count > 0)
         {
            moList = orgVdcMoList.ToArray();
         }

         parameterName = string.Join(",", parametersUsed.ToArray());
         isServerParameterObnOnly = false;
      }     

      protected override List<TaskInterop> DoWork(
         CIClient client,
         List<VIObjectCoreInterop> moList)
      {
         // Always throws; the querying happens in GetProviderVdcWorker.DoWork.
         throw new NotImplementedException("The cmdlet logic is " +
                     "implemented in GetProviderVdcWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Reports requested Ids and Names that matched nothing, compared on the VIObject Id and
         // Name properties, before the base end step runs.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
         _outputHelper.ReportErrorIfNotFound(Name, typeof(VIObject).GetProperty("Name"));
         base.EndProcessingErrorHandled();
      }

      public BaseCmdlet.CmdletWorker CreateWorker(
                              ThreadSafeList outputSink,
                              string connectionId,
                              List<VIObjectCoreInterop> moList)
      {
         // Name is passed before Id to match the worker constructor's (name, id) order; swapping
         // them would send each array to the wrong query.
         return new GetProviderVdcWorker(ParameterSetName, outputSink, connectionId, 
                           CommonUtil.DowncastList<VIObjectCoreInterop, 
                           CIObjectCoreInterop>(moList), Name, Id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }


      public class GetProviderVdcWorker : Util.CICmdletWorker
      {
         private readonly string _parameterSetName;
         private readonly string[] _id;
         private readonly string[] _name;
         private readonly ExternalNetworkInterop[] _externalNetwork;
         private readonly OrgVdc[] _organizationVdc;

         public GetProviderVdcWorker(
            string parameterSetName,
            ThreadSafeList sink,
            string connectionId,
            List<CIObjectCoreInterop> moList,
            string[] name,
            string[] id)
            : base(sink, connectionId, moList)
         {
            _parameterSetName = parameterSetName;
            _id = id;
            _name = name;
            var externalNetworks = new List<ExternalNetworkInterop>();
            var organizationVdc = new List<OrgVdc>();
            // Sorts the merged list by type, testing ExternalNetworkInterop first and dropping
            // elements of any other type. Both arrays end up empty, not null, when nothing of that
            // type was passed.
            if (!CommonUtil.IsEmpty(moList))
            {
               foreach (var element in moList)
               {
                  if (element is ExternalNetworkInterop)
                  {
                     externalNetworks.Add((element as ExternalNetworkInterop));
                  }
                  else if (element is OrgVdcInterop)
                  {
                     organizationVdc.Add((element as OrgVdcInterop));
                  }
               }
            }
            _externalNetwork = externalNetworks.ToArray();
            _organizationVdc = organizationVdc.ToArray();
         }

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            IEnumerable<ProviderVdcInterop> vdcs = null;
            // Default runs the filtered query with names, external networks and org VDCs; GetById
            // queries by Id alone and ignores the typed arrays.
            switch (_parameterSetName)
            {
               case GetProviderVdc.DefaultParamSet:
                  vdcs = Client.ProviderVdcService.GetProviderVdc(
                              _name,
                              _externalNetwork,
                              _organizationVdc);
                  break;
               case GetProviderVdc.GetByIdParamSet:
                  vdcs = Client.ProviderVdcService.GetProviderVdc(_id);
                  break;
            }
            // Writes each provider VDC out in enumeration order, then returns null rather than a
            // task list.
            foreach (var vdc in vdcs)
            {
               WriteOutput(vdc);
            }
            return null;
         }
      }
   }
}
