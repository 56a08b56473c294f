/*
 * Looks up cloud network pools, either by name with optional provider or organization VDC filters,
 * or by id. GetMoListFromCmdletParameter merges the ProviderVdc and OrgVdc inputs into one object
 * list. CreateWorker passes that list, together with Name, Id and the active parameter set, to a
 * GetNetworkPoolWorker for a connection. The worker splits the list back by type and queries the
 * client's network pool service. The cmdlet's own DoWork throws, so all querying goes through the
 * worker. After processing, requested ids or names that matched no pool are reported as errors.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// Gets references to all available cloud network pools.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "NetworkPool", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = DEFAULT_PARAMSET)]
   [OutputType(typeof(NetworkPool))]
   public class GetNetworkPool : CIBaseCmdlet, ParallelConnectionExecutor
   {
        #region Private Constants

        /// <summary>
        /// Parameter set name string for Get by Id queries
        /// </summary>
        private const String GET_BY_ID_PARAMSET = "GetById";

        /// <summary>
        /// Default parameter set name
        /// </summary>
        private const String DEFAULT_PARAMSET = "Default";

        #endregion

      #region Cmdlet parameters
      /// <summary>
      /// Get Network in Pool by ID
      /// </summary>
      [Parameter(ParameterSetName = GET_BY_ID_PARAMSET, Mandatory = true),
      ValidateNotNullOrEmpty]
      public String[] Id { get; set; }

      /// <summary>
      /// Name is positional at index 0 and belongs only to the default set. It cannot be combined
      /// with Id, which lives only in the GetById set.
      /// </summary>
      [Parameter(Position = 0, ParameterSetName = DEFAULT_PARAMSET),
       ValidateNotNullOrEmpty]
      public String[] Name { get; set; }

      /// <summary>
      /// ProviderVdc and OrgVdc both take pipeline input in the default set, and both use a
      /// critical ObnArgumentTransformation for their own type.
      /// </summary>
      [Parameter(ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAMSET),
      ValidateNotNullOrEmpty,
      ObnArgumentTransformation(typeof(ProviderVdc), Critical = true)]
      public ProviderVdc[] ProviderVdc { get; set; }

      [Parameter(ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAMSET),
      ValidateNotNullOrEmpty,
      ObnArgumentTransformation(typeof(OrgVdc), Critical = true)]
      public OrgVdc[] OrgVdc { get; set; }

      /// <summary>
      /// Server has no ParameterSetName, so it is available in both the Default and GetById sets.
      /// </summary>
      [Parameter(ValueFromPipeline = true),
      ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      #endregion

      #region Cmdlet logic

      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         var moListTemp = new List<VIObjectCoreInterop>();
         moList = null;
         var parameterNames = new List<string>();

         // ProviderVdc is checked before OrgVdc, so when both are given, parameterName becomes
         // "ProviderVdc,OrgVdc" and the list holds the provider VDCs first.
         if (!CommonUtil.IsEmpty(ProviderVdc))
         {
            parameterNames.Add("ProviderVdc");
            moListTemp.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(ProviderVdc));
         }

         if (!CommonUtil.IsEmpty(OrgVdc))
         {
            parameterNames.Add("OrgVdc");
            moListTemp.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgVdc));
         }

         // When neither filter is given, moList stays null rather than becoming an empty array.
         if (moListTemp.Count != 0)
         {
            moList = moListTemp.ToArray();
         }

         parameterName = string.Join(",", parameterNames.ToArray());
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         // This override throws on purpose, because the work is done by the worker built in
         // CreateWorker.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetNetworkPoolWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Compares the requested Id and Name values against the Id and Name properties of
         // VIObject to find entries that produced no output.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
         _outputHelper.ReportErrorIfNotFound(Name, typeof(VIObject).GetProperty("Name"));

         base.EndProcessingErrorHandled();
      }

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The parameter set name travels to the worker so that it can choose between the name
         // query and the id query. The list is downcast to CIObjectCoreInterop, which is the type
         // the worker base class expects.
         return new GetNetworkPoolWorker(ParameterSetName, outputSink, connectionId,
            CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), Name, Id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion

      #region Worker definition

      /// <summary>
      /// Runs the network pool query for one connection and writes each pool it finds to the shared
      /// output sink.
      /// </summary>
      public class GetNetworkPoolWorker : CICmdletWorker
      {
         private readonly string _parameterSetName;
         private readonly string[] _id;
         private readonly string[] _name;
         private readonly ProviderVdcInterop[] _providerVdc;
         private readonly OrgVdcInterop[] _organizationVdc;

         public GetNetworkPoolWorker(string parameterSetName, ThreadSafeList sink, string connectionId, List<CIObjectCoreInterop> moList, string[] name, string[] id)
            : base(sink, connectionId, moList)
         {
            _parameterSetName = parameterSetName;
            _id = id;
            _name = name;

            // Sorts the received objects back into provider VDCs and organization VDCs by their
            // runtime type. Objects of any other type are dropped.
            var providerVdc = new List<ProviderVdcInterop>();
            var orgVdc = new List<OrgVdcInterop>();
            if (!CommonUtil.IsEmpty(moList))
            {
               foreach (var mo in moList)
               {
                  if (mo is ProviderVdcInterop)
                  {
                     providerVdc.Add(mo as ProviderVdcInterop);
                  }
                  else if (mo is OrgVdcInterop)
                  {
                     orgVdc.Add(mo as OrgVdcInterop);
                  }
               }
            }

            // Both arrays are empty, not null, when no VDC filter was supplied.
            _providerVdc = providerVdc.ToArray();
            _organizationVdc = orgVdc.ToArray();
         }

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            IEnumerable<NetworkPoolInterop> result = null;
            // The default set passes names and both VDC filters together. The GetById set uses
            // only the ids and ignores any VDC objects.
            switch (_parameterSetName)
            {
               case DEFAULT_PARAMSET :
                  result = Client.NetworkPoolService.GetCloudNetworkPool(_name, _organizationVdc, _providerVdc);
                  break;
               case GET_BY_ID_PARAMSET :
                  result = Client.NetworkPoolService.GetCloudNetworkPoolById(_id);
                  break;
            }
            foreach (var np in result)
            {
               WriteOutput(np);
            }
            // The worker returns null because it only writes results and starts no tasks.
            return null;
         }
      }
      #endregion
   }
}
