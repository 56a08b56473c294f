/*
 * Implements the Get-VMHost cmdlet, whose filter objects come from the Location, VM, ResourcePool,
 * Datastore and DistributedSwitch parameters, each tied to one or more of three parameter sets.
 * GetMoListFromCmdletParameter merges those objects into one list with no duplicates and converts
 * it to interop objects. CreateWorker passes that list, together with the name, id, recursion flag
 * and state filters, to a GetVMHostWorker for one connection id. The worker writes its results
 * back through WriteOutput. DoWork on the cmdlet itself only throws, so all lookup work must go
 * through the worker path.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "VMHost", DefaultParameterSetName = "Default",
      ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHost : ContainerCmdletBase, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      /// <summary>
      /// Of the parameters declared here, only Name and DistributedSwitch belong to this set.
      /// </summary>
      private const string VDS_PARAMSET_NAME = "DistributedSwitch";
      /// <summary>
      /// This set takes Name, NoRecursion, VM, ResourcePool, Datastore and Location, but not State.
      /// </summary>
      private const string SECONDARY_PARAMSET_NAME = "SecondaryParameterSet";

      /// <summary>
      /// List of Datastores against which to filter the result
      /// </summary>
      private StorageResource[] _datastore;
      /// <summary>
      /// List of ResourcePools against which to filter the result
      /// </summary>
      private ResourcePool[] _resourcePool;
      /// <summary>
      /// List of VMs against which to filter the result
      /// </summary>
      private VirtualMachine[] _vm;
      /// <summary>
      /// List of host states against which to filter the result
      /// </summary>
      private VMHostState[] _state;
      /// <summary>
      /// List of VDSs against which to filter the result
      /// </summary>
      private DistributedSwitch[] _distributedSwitch;

      #region ContainerCmdletBase Members

      /// <summary>
      /// Appends objects in a fixed order: Location, VM, ResourcePool, Datastore,
      /// DistributedSwitch. An object already present is skipped, so an object passed through two
      /// parameters appears once. parameterName lists every non-empty parameter, e.g. Location plus
      /// Datastore builds ", Location, Datastore", which is trimmed to "Location, Datastore". If
      /// all five parameters are null or empty, parameterName stays "" and moList is null.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                             out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "";


         // One list is shared across all parameters so that the Contains check removes duplicates
         // across parameters, not just within one.
         var serverObjIdentityList = new List<VIObjectCore>();



         // Location reads the base class field _containers, so this checks that field.
         if (Location != null && Location.Length > 0)
         {
            parameterName += ", Location";
            foreach (var serverObject in Location)
            {
               if (!serverObjIdentityList.Contains(serverObject))
               {
                  serverObjIdentityList.Add(serverObject);
               }
            }
         }
         if (_vm != null && _vm.Length > 0)
         {
            parameterName += ", VM";
            foreach (var serverObject in _vm)
            {
               if (!serverObjIdentityList.Contains(serverObject))
               {
                  serverObjIdentityList.Add(serverObject);
               }
            }
         }
         if (_resourcePool != null && _resourcePool.Length > 0)
         {
            parameterName += ", ResourcePool";
            foreach (var serverObject in _resourcePool)
            {
               if (!serverObjIdentityList.Contains(serverObject))
               {
                  serverObjIdentityList.Add(serverObject);
               }
            }
         }
         if (_datastore != null && _datastore.Length > 0)
         {
            parameterName += ", Datastore";
            foreach (var serverObject in _datastore)
            {
               if (!serverObjIdentityList.Contains(serverObject))
               {
                  serverObjIdentityList.Add(serverObject);
               }
            }
         }

         if (_distributedSwitch != null && _distributedSwitch.Length > 0)
         {
            parameterName += ", DistributedSwitch";
            foreach (var serverObject in _distributedSwitch)
            {
               if (!serverObjIdentityList.Contains(serverObject))
               {
                  serverObjIdentityList.Add(serverObject);
               }
            }
         }



         // Every name was appended with a leading ", ", so the separator in front of the first
         // name is removed here.
         parameterName = parameterName.TrimStart(',', ' ');


         // When there are no filter objects the result is null rather than an empty array.
         moList = serverObjIdentityList.Count != 0 ?
                  MoHelper.ConvertToVersion<VIObjectInterop>(serverObjIdentityList).ToArray():
                  null;

         // This command always reports false here.
         isServerParameterObnOnly = false;
      }

       #endregion
       #region Parameters

       /// <summary>
       /// Name is position 0 in all three sets, so it can be given without its name in any of them.
       /// </summary>
       [Parameter(Position = 0,ParameterSetName = "Default")]      
       [Parameter(Position = 0,ParameterSetName = "SecondaryParameterSet")]                    
       [ValidateNotNullOrEmpty]
       [Parameter(Position = 0, ParameterSetName = VDS_PARAMSET_NAME)]
       public override string[] Name
       {
         get { return base.Name; }
         set { base.Name = value; }
       }

       /// <summary>
       /// NoRecursion is not in the DistributedSwitch set; its value reaches the worker through
       /// _noRecursion in CreateWorker.
       /// </summary>
       [Parameter(ParameterSetName = SECONDARY_PARAMSET_NAME)]                      
       [Parameter(ParameterSetName = "Default")]                                                                
       public override SwitchParameter NoRecursion
       {
          get { return _noRecursion; }
          set { _noRecursion = value; }
       }

      /// <summary>
      /// VM takes pipeline input only in the secondary set, so piping VMs selects that set.
      /// </summary>
      [ObnArgumentTransformation(typeof(VirtualMachine), Critical = true)]
      [Parameter(ValueFromPipeline = true, ParameterSetName = SECONDARY_PARAMSET_NAME)]      
      [ValidateNotNullOrEmpty]                  
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }
      
      [Parameter(ParameterSetName = SECONDARY_PARAMSET_NAME)]
      [ObnArgumentTransformation(typeof(ResourcePool))]
      [ValidateNotNullOrEmpty]      
      public ResourcePool[] ResourcePool
      {
         get { return _resourcePool; }
         set { _resourcePool = value; }
      }

      /// <summary>
      /// The transformation accepts Datastore and DatastoreCluster types, which are stored as
      /// StorageResource; this parameter is valid in both the Default and secondary sets.
      /// </summary>
      [ObnArgumentTransformation(typeof(Datastore), typeof(DatastoreCluster), Critical = true)]
      [Parameter(ValueFromPipeline = true, ParameterSetName = SECONDARY_PARAMSET_NAME)]
      [Parameter(ValueFromPipeline = true, ParameterSetName = "Default")]                  
      [ValidateNotNullOrEmpty]            
      public StorageResource[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      /// <summary>
      /// State is never added to the object list; it goes to the worker as a separate filter, and
      /// only the Default set accepts it.
      /// </summary>
      [Parameter(ParameterSetName = "Default")]            
      public VMHostState[] State
      {
         get { return _state; }
         set { _state = value; }
      }

      /// <summary>
      /// Location is stored in the inherited _containers field, and it takes pipeline input in both
      /// the Default and secondary sets.
      /// </summary>
      [Parameter(Mandatory = false, ParameterSetName = SECONDARY_PARAMSET_NAME, 
                 ValueFromPipeline = true)]
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(typeof(Folder), typeof(Cluster), typeof(Datacenter), Critical = true)]      
      [Parameter(Mandatory = false, ParameterSetName = "Default", 
                 ValueFromPipeline = true)]      
      public VIContainer[] Location
      {
        get { return _containers; }
        set { _containers = value; }
      }

      [ObnArgumentTransformation(typeof(DistributedSwitch), Critical = true)]
      [Parameter(ValueFromPipeline = true, ParameterSetName = VDS_PARAMSET_NAME)]
      [ValidateNotNullOrEmpty]
      public DistributedSwitch[] DistributedSwitch
      {
         get { return _distributedSwitch; }
         set { _distributedSwitch = value; }
      }



      #endregion

      /// <summary>
      /// These are the same three types that the Location transformation accepts.
      /// </summary>
      protected override IEnumerable<Type> ValidLocationTypes
      {
         get
         {
            return new Type[] { typeof(Folder), typeof(Cluster), typeof(Datacenter) };
         }
      }

      

      /// <summary>
      /// Hiding the ContainerCmdletBase AffectedObjectTypes definitions
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }



      public GetVMHost()
         : base()
      {
         // The operation name is read from the resource strings when the cmdlet is created.
         _opName = EvteTo.VimAutomation.ViCore.Cmdlets.ResourceHelper.ResourceService.GetString("Core_GetVmHost_Ctor_OperationName");
      }

      /// <summary>
      /// Any call that reaches this method fails; results come only from the worker built in
      /// CreateWorker.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> refs)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostWorker class");
      }

      #region ParallelConnectionExecutor Members

      /// <summary>
      /// moList is downcast from the Sdk interop type to the ViCore interop type the worker
      /// expects. Name, id, recursion and state are passed as values, while the filter objects
      /// arrive only through moList.
      /// </summary>
      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId,                                                                                List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         return new GetVMHostWorker(outputSink, connectionId
             , CommonUtil.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList)
             , _name, _id, _noRecursion, _state);
      }

      /// <summary>
      /// Objects passed here go to the cmdlet's own WriteObject.
      /// </summary>
      public void WriteOutput(object obj)
      {
         base.WriteObject(obj);
      }
      #endregion
   }
}
