/*
 * Implements a PowerShell cmdlet that returns organization networks, looked up either by Id or by
 * Name together with any given Org, ExternalNetwork, VM and NetworkPool objects.
 * GetMoListFromCmdletParameter merges those object parameters into one managed-object list.
 * CreateWorker hands that list, the active parameter set, the names and the Ids to a
 * GetOrgNetworkWorker for a given connection and output sink. The worker splits the list back out
 * by runtime type, calls the organization network service and writes each result. The cmdlet's own
 * DoWork throws, and EndProcessingErrorHandled reports requested Ids and Names that were not
 * found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management.Automation;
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
   [OutputType(typeof(OrgNetwork))]
   [Cmdlet(VerbsCommon.Get, "OrgNetwork", DefaultParameterSetName = DefaultParamSet, ConfirmImpact = ConfirmImpact.None)]
   public class GetOrgNetwork : CIBaseCmdlet, BaseCmdlet.ParallelConnectionExecutor
   {
      #region Cmdlet Parameters

      /// <summary>
      /// These constants serve both as the ParameterSetName values in the attributes and as the
      /// case labels in the worker's switch, so renaming one changes both the binding and the query
      /// path.
      /// </summary>
      private const string GetByIdParamSet = "GetById";
      private const string DefaultParamSet = "Default";

      private string[] _name;
      private string[] _id;
      private CIServer[] _server;
      private ExternalNetwork[] _externalNetwork;
      private Org[] _org;
      private CIVM[] _vm;
      private NetworkPool[] _networkPool;

      /// <summary>
      /// Id is the only parameter in the GetById set, so none of the filter parameters can be
      /// combined with it.
      /// </summary>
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

      /// <summary>
      /// With ValueFromPipeline on several array parameters of different element types, PowerShell
      /// binds each piped object to the parameter whose type it matches.
      /// </summary>
      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
      [Obn(new Type[] { typeof(ExternalNetwork) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public ExternalNetwork[] ExternalNetwork
      {
         [DebuggerStepThrough]
         get { return _externalNetwork; }
         set { _externalNetwork = value; }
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
      [Obn(new Type[] { typeof(CIVM) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public CIVM[] VM
      {
         get { return _vm;}
         set { _vm = value;}
      }

      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
      [Obn(new Type[] { typeof(NetworkPool) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public NetworkPool[] NetworkPool
      {
         get { return _networkPool; }
         set { _networkPool = value; }
      }

      /// <summary>
      /// Server has no parameter set, so it can be used with both the Id and the Default form.
      /// </summary>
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
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Objects from every filter parameter go into this single list, and the worker later
         // separates them again by type.
         List<VIObjectCoreInterop> moListAsObjects = new List<VIObjectCoreInterop>();
         moList = null;
         List<string> parameterNames = new List<string>();
         // The parameters are checked in the order Org, ExternalNetwork, NetworkPool, VM, and
         // parameterNames follows that order. For example, passing -VM and -Org gives "Org,VM".
         if (!CommonUtil.IsEmpty(Org))
         {
            parameterNames.Add("Org");
            moListAsObjects.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
         }
         if (!CommonUtil.IsEmpty(ExternalNetwork))
         {
            parameterNames.Add("ExternalNetwork");
            moListAsObjects.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(ExternalNetwork));
         }
         if (!CommonUtil.IsEmpty(NetworkPool))
         {
            parameterNames.Add("NetworkPool");
            moListAsObjects.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(NetworkPool));
         }
         if (!CommonUtil.IsEmpty(VM))
         {
            parameterNames.Add("VM");
            moListAsObjects.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(VM));
         }
         // moList stays null when no object filter was given, as with -Id alone or -Name alone,
         // rather than being an empty array.
         if (moListAsObjects.Count != 0)
         {
            moList = moListAsObjects.ToArray();
         }
         parameterName = String.Join(",", parameterNames.ToArray());
         // False means these parameters are resolved even when -Server is not used, as the summary
         // above describes.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Does the actual command execution.
      /// </summary>
      /// <param name="client">The client against which the command should be executed.</param>
      /// <param name="moList">MO list for which the execution would be completed in.</param>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         // The work is done by GetOrgNetworkWorker through CreateWorker, so this override throws
         // if it is ever reached.
         throw new NotImplementedException("The cmdlet logic is implemented in GetOrgNetworkWorker class");
      }

      /// <summary>
      /// Report not found objects before ending the command.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Each requested Id and Name is passed with the VIObject property it corresponds to, so
         // that values with no matching result can be reported once processing ends.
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
         // Names and Ids are taken from the backing fields, not from moList. The list is downcast
         // to the CI object type the worker's constructor expects.
         return new GetOrgNetworkWorker(ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop,CIObjectCoreInterop>(moList), _name, _id);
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
      /// Worker class, which will find organization networks in parallel.
      /// </summary>
      public class GetOrgNetworkWorker : CICmdletWorker
      {
         private readonly string _parameterSetName;
         private readonly string[] _name;
         private readonly string[] _id;
         private readonly NetworkPoolInterop[] _netPool;
         private readonly CIVMInterop[] _vm;
         private readonly OrgInterop[] _org;
         private readonly ExternalNetworkInterop[] _externalNetwork;

         /// <summary>
         /// Stores the parameter set and filters, then sorts moList by runtime type into the four
         /// typed arrays that DoWork passes to the service.
         /// </summary>
         public GetOrgNetworkWorker(string parameterSetName, ThreadSafeList outputSink, string connectionId, IList<CIObjectCoreInterop> moList, string[] name, string[] id) : base(outputSink, connectionId, moList)
         {
            _parameterSetName = parameterSetName;
            _name = name;
            _id = id;

            List<CIVMInterop> vm = new List<CIVMInterop>();
            List<OrgInterop> org = new List<OrgInterop>();
            List<ExternalNetworkInterop> externalNetwork = new List<ExternalNetworkInterop>();
            List<NetworkPoolInterop> netPool = new List<NetworkPoolInterop>();
            // A null or empty moList leaves all four arrays empty but non-null, so the Default
            // query always receives arrays.
            if (!CommonUtil.IsEmpty(moList))
            {
               foreach (CIObjectCoreInterop mo in moList)
               {
                  // The type checks run in order and the first match wins. Objects of any other
                  // type are dropped without notice.
                  if (mo is CIVMInterop)
                  {
                     vm.Add(mo as CIVMInterop);
                  }
                  else if (mo is OrgInterop)
                  {
                     org.Add(mo as OrgInterop);
                  }
                  else if (mo is ExternalNetworkInterop)
                  {
                     externalNetwork.Add(mo as ExternalNetworkInterop);
                  }
                  else if (mo is NetworkPoolInterop)
                  {
                     netPool.Add(mo as NetworkPoolInterop);
                  }
               }
            }
            _vm = vm.ToArray();
            _externalNetwork = externalNetwork.ToArray();
            _org = org.ToArray();
            _netPool = netPool.ToArray();
         }

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            IEnumerable<OrgNetworkInterop> orgNetworks = null;
            switch (_parameterSetName)
            {
               case DefaultParamSet:
                  // The Default set sends the names and all four typed filters in a single service
                  // call. Unused filters arrive as empty arrays.
                  orgNetworks = Client.OrganizationNetworkService.GetCloudOrganizationNetwork(_name, _org, _externalNetwork, _vm, _netPool);
                  break;
               
               case GetByIdParamSet:                  
                  // The GetById set ignores names and object filters and queries only by the Ids.
                  orgNetworks = Client.OrganizationNetworkService.GetCloudOrganizationNetwork(_id);                  
                  break;
            }
            foreach (OrgNetworkInterop orgNetwork in orgNetworks)
            {
               // Each network is sent to the output sink as soon as it is enumerated, not
               // collected first.
               WriteOutput(orgNetwork);
            }
            // Returning null tells the caller that this lookup started no tasks.
            return null;
         }         
      }
   }
}
