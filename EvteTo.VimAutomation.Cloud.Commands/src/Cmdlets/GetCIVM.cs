/*
 * Implements the Get-CIVM cmdlet, which looks up cloud VMs either by Id or by name and status
 * filters, optionally scoped to Org, OrgNetwork, OrgVdc and VApp objects.
 * GetMoListFromCmdletParameter merges the container parameters into one list of core interop
 * objects. CreateWorker passes that list, together with the name, Id and status filters, to a
 * GetCIVMWorker for a given connection. The worker sorts the list back into one array per type,
 * makes a single GetCloudVM query and writes each result out. At the end,
 * EndProcessingErrorHandled has the output helper report Ids and names that were not found.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Views;
using OrgNetwork = EvteTo.VimAutomation.Cloud.Types.V1.OrgNetwork;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// The default set filters by name, status and container objects, while the byId set takes Id;
   /// Server belongs to both sets.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "CIVM", DefaultParameterSetName = DefaulParamSet)]
   [OutputType(typeof(CIVM))]
   public class GetCIVM : CIBaseCmdlet,
                        ParallelConnectionExecutor
   {
      /// <summary>
      /// These constants are shared by the class attribute and the Parameter attributes, so a
      /// rename must keep them in step.
      /// </summary>
      private const string DefaulParamSet = "default";
      private const string ByIdParamSet = "byId";
      /// <summary>
      /// The cmdlet passes _id, _name and _status to the worker as they stand; the container arrays
      /// reach the worker only through the merged list.
      /// </summary>
      private string[] _id;
      private string[] _name;
      private Org[] _orgs;
      private OrgNetwork[] _orgNetworks;
      private OrgVdc[] _orgVdc;
      private CIVApp[] _vApps;
      private CIVAppStatus[] _status;
      private CIServer[] _server;

      /// <summary>
      /// Id is mandatory in its own set, so it cannot be combined with Name, Status or the
      /// container parameters.
      /// </summary>
      [Parameter(ParameterSetName = ByIdParamSet, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(ParameterSetName = DefaulParamSet, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [Parameter(ParameterSetName = DefaulParamSet, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(Org), Critical = true)]
      [ValidateNotNullOrEmpty]
      public Org[] Org
      {
         get { return _orgs; }
         set { _orgs = value; }
      }

      [Parameter(ParameterSetName = DefaulParamSet, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(OrgNetwork), Critical = true)]
      [ValidateNotNullOrEmpty]
      public OrgNetwork[] OrgNetwork
      {
         get { return _orgNetworks; }
         set { _orgNetworks = value; }
      }

      [Parameter(ParameterSetName = DefaulParamSet, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(OrgVdc), Critical = true)]
      [ValidateNotNullOrEmpty]
      public OrgVdc[] OrgVdc
      {
         get { return _orgVdc; }
         set { _orgVdc = value; }
      }

      [Parameter(ParameterSetName = DefaulParamSet,ValueFromPipeline = true)] 
      [ObnArgumentTransformation(typeof(CIVApp), Critical = true)]
      [ValidateNotNullOrEmpty]
      public CIVApp[] VApp
      {
         get { return _vApps; }
         set { _vApps = value; }
      }

      [Parameter(ParameterSetName = DefaulParamSet)]
      [ValidateNotNullOrEmpty]
      public CIVAppStatus[] Status
      {
         get { return _status; }
         set { _status = value; }
      }

      /// <summary>
      /// Two Parameter attributes place Server in both sets, so it can narrow either kind of
      /// lookup.
      /// </summary>
      [Parameter(ParameterSetName = ByIdParamSet), Parameter(ParameterSetName = DefaulParamSet)]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Every non-empty container parameter is appended to one list in the order Org, OrgNetwork,
      /// OrgVdc, VApp. moList stays null when none is given, for example with only -Name, and is an
      /// array otherwise. parameterName keeps the label of the last non-empty parameter, so with
      /// both Org and VApp it ends as ",VApp".
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         var result = new List<VIObjectCoreInterop>();         
         moList = null;
         parameterName = null;

         if (!CommonUtil.IsEmpty(Org))
         {
            result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
            parameterName = "Org";
         }

         if (!CommonUtil.IsEmpty(OrgNetwork))
         {
            result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgNetwork));
            parameterName = ",OrgNetwork";
         }

         if (!CommonUtil.IsEmpty(OrgVdc))
         {
            result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgVdc));
            parameterName = ",OrgVdc";
         }

         if (!CommonUtil.IsEmpty(VApp))
         {
            result.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp));
            parameterName = ",VApp";
         }

         if (result.Count != 0)
         {
            moList = result.ToArray();
         }

         // Out parameters must be assigned on every path, and this flag is always false here.
         isServerParameterObnOnly = false;
      }

      
      /// <summary>
      /// This override throws on every call; the VMs are listed by GetCIVMWorker.DoWork.
      /// </summary>
      protected override List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetMediaWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
        
         // Id and Name are checked before the base end-of-processing runs. Only the parameter set
         // in use has a value, because Id and Name belong to different sets.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
         _outputHelper.ReportErrorIfNotFound(Name, typeof(VIObject).GetProperty("Name"));

         base.EndProcessingErrorHandled();
      }

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The merged list is downcast to CIObjectCoreInterop for the worker. Filters that were
         // not given arrive as null arrays.
         return new GetCIVMWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, EvteTo.VimAutomation.Cloud.Interop.V1.CIObjectCoreInterop>(moList), _name, _id, _status);
      }      

      public void WriteOutput(object obj)
      {
         // Forwards to WriteObject so that objects reach the PowerShell pipeline.
         WriteObject(obj);
      }
      
      /// <summary>
      /// Retrieves the CI VMs of a single connection and writes them to the output.
      /// </summary>
      public class GetCIVMWorker : Util.CICmdletWorker
      {

         /// <summary>
         /// These filters are copied from the cmdlet; null means the filter was not given.
         /// </summary>
         private readonly string[] _id;

         private readonly string[] _name;

         private readonly CIVAppStatus[] _status;

         /// <summary>
         /// These container arrays are rebuilt from the mixed input list. Each one stays null
         /// unless at least one object of its type was present.
         /// </summary>
         private readonly OrgInterop[] _organization;

         private readonly OrgNetworkInterop[] _organizationNetwork;

         private readonly OrgVdcInterop[] _organizationVdc;

         private readonly CIVAppInterop[] _vapp;

         /// <summary>
         /// Initializes a new instance of the <see cref="GetCIVMWorker"/> class.
         /// </summary>
         /// <param name="sink">The sink.</param>
         /// <param name="connectionId">The connection id.</param>
         /// <param name="moList">The list of inputs.</param>
         /// <param name="name">The names of the virtual machines.</param>
         /// <param name="id">The Object Id.</param>
         /// <param name="status">Status of the vm.</param>
         public GetCIVMWorker(ThreadSafeList sink, string connectionId, List<CIObjectCoreInterop> moList, string[] name, string[] id, CIVAppStatus[] status) : base(sink, connectionId, moList)
         {
            // The filter arrays are stored by reference, without a copy.
            _id = id;
            _name = name;
            _status = status;

            var organization = new List<OrgInterop>();
            var organizationNetwork = new List<OrgNetworkInterop>();
            var organizationVdc = new List<OrgVdcInterop>();
            var vapp = new List<CIVAppInterop>();

            // Each object is tested against the four types in order and added to the first match;
            // objects of any other type are dropped.
            if (!CommonUtil.IsEmpty(moList))
            {
               foreach (var obj in moList)
               {
                  if (obj is OrgInterop)
                  {
                     organization.Add((OrgInterop)obj);
                  }
                  else if (obj is OrgNetworkInterop)
                  {
                     organizationNetwork.Add((OrgNetworkInterop)obj);
                  }
                  else if (obj is OrgVdcInterop)
                  {
                     organizationVdc.Add((OrgVdcInterop)obj);
                  }
                  else if (obj is CIVAppInterop)
                  {
                     vapp.Add((CIVAppInterop)obj);
                  }
               }

               // Only non-empty lists are stored, so a missing group stays null rather than
               // becoming a zero-length array.
               if (!CommonUtil.IsEmpty(organization))
               {
                  _organization = organization.ToArray();
               }

               if (!CommonUtil.IsEmpty(organizationNetwork))
               {
                  _organizationNetwork = organizationNetwork.ToArray();
               }            

               if (!CommonUtil.IsEmpty(organizationVdc))
               {
                  _organizationVdc = organizationVdc.ToArray();
               }

               if (!CommonUtil.IsEmpty(vapp))
               {
                  _vapp = vapp.ToArray();
               }
            }
         }

         /// <summary>
         /// Retrieves the VMs matching the filters and writes them to the output.
         /// </summary>
         /// <param name="moList">The list of inputs.</param>
         /// <returns>Null</returns>
         protected override List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            // One query carries all the filters. Each stored array is copied into a new List, and
            // null arrays are passed as null, so GetCloudVM can tell a missing filter apart.
            var vmList = Client.VMService.GetCloudVM(
               _id,
               _name,
               _status,
               _organization == null ? null : new List<OrgInterop>(_organization),
               _organizationNetwork == null ? null : new List<OrgNetworkInterop>(_organizationNetwork),
               _organizationVdc == null ? null : new List<OrgVdcInterop>(_organizationVdc),
               _vapp == null ? null : new List<CIVAppInterop>(_vapp)
               );

            // Each VM returned is written out on its own as it is enumerated.
            foreach (var vm in vmList)
            {
               WriteOutput(vm);               
            }               
            
            // This lookup starts no tasks, so there is no task list to return.
            return null;
         }
      }
   }
}
