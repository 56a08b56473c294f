/*
 * Gets resource pools either from related objects piped in or through a query for each connection.
 * In the RelatedObject parameter set, ProcessRecordErrorHandled converts each
 * ResourcePoolRelatedObject to pools and writes them directly; the other sets go to the base
 * processing. There, GetMoListFromCmdletParameter picks the objects to search from: Location
 * values go to the base logic, and VM values are used only when no Server is given. CreateWorker
 * then builds a GetResourcePoolWorker for a connection with the name, id and recursion settings.
 * The worker splits the objects into VMs and containers and streams matching pools from the
 * inventory service, by id when ids are given and by the other filters otherwise.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using Sdk = EvteTo.VimAutomation.Sdk;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   #region Cmdlets.GetResourcePool

   [Cmdlet(VerbsCommon.Get, "ResourcePool", DefaultParameterSetName = "Default", 
      ConfirmImpact = ConfirmImpact.None)]
   public class GetResourcePool
      : ContainerCmdletBase, Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      private const string RELATED_OBJECT_PARAM_SET = "RelatedObjectParamSet";

      private VirtualMachine[] _vm;

      #region Properties

      /// <summary>
      /// Chooses the object list by checking three cases in order: a non-empty Location, then an
      /// empty Server, then everything else. Every path assigns all three out values.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // If the user provided a location pass it to higher level code.
         if (this.Location != null && this.Location.Length > 0)
         {
            // With Location set, the VM values are not looked at here; the base implementation
            // decides the list and the parameter name.
            base.GetMoListFromCmdletParameter(out moList, out parameterName, out isServerParameterObnOnly);
            return;     
         }
            
         // If the user provided no server, the resource pools are searched by the given VMs.
         if (this.Server == null || (this.Server.Length == 0))
         {
            // Example: VM = [vm1, vm1, vm2] with no Server gives parameterName "VM" and moList
            // [vm1, vm2]. No VM values gives an empty parameterName and a null moList.
            parameterName = string.Empty;

            List<VIObjectCoreInterop> vmRefList = new List<VIObjectCoreInterop>();
            if (_vm != null && _vm.Length > 0)
            {
               parameterName += "VM";

               foreach (VirtualMachineInterop virtualMachine in Sdk.Util10.MoHelper.ConvertToVersion<VirtualMachineInterop>(_vm))
               {
                  // Duplicates are dropped through List.Contains, which uses the interop objects'
                  // Equals, so a VM given twice is searched once.
                  if (!vmRefList.Contains(virtualMachine))
                  {
                     vmRefList.Add(virtualMachine);
                  }
               }
            }

            // An empty result is passed on as null rather than as an empty array.
            moList = (vmRefList.Count > 0 ? vmRefList.ToArray() : null);
            isServerParameterObnOnly = false;
            return;
         }

         // Reached when Server has values and Location is empty. moList is null and parameterName
         // is empty, so this method puts no VM values in the list.
         isServerParameterObnOnly = false;
         parameterName = string.Empty;
         moList = null;
      }
      

      protected override IEnumerable<Type> ValidLocationTypes 
      {
         get
         {
            // These are the same six container types as in the Location argument transformation,
            // listed in a different order. Keep the two lists in step when changing either one.
            return new Type[] {
                                  typeof(Folder),
                                  typeof(Cluster),
                                  typeof(Datacenter),
                                  typeof(VMHost),
                                  typeof(VApp),
                                  typeof(ResourcePool)
                              };
         }
      }
      
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      // VM parameter
      [Parameter(
         ParameterSetName = "Default",
         ValueFromPipeline = true)]
      [ObnArgumentTransformation(new Type[] { typeof(VirtualMachine) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      // Location parameter
      [Parameter(
         ParameterSetName = "Default",
         ValueFromPipeline = true)]
      [Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(new Type[] { typeof(Folder),
                                                       typeof(Cluster),
                                                       typeof(Datacenter),
                                                       typeof(VMHost),
                                                       typeof(ResourcePool),
                                                       typeof(VApp)}, Critical = true)]
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = false)]
      public VIContainer[] Location
      {
         get { return _containers; }
         set { _containers = value; }
      }

      // Name parameter
      [Parameter(ParameterSetName = "Default",
                 Position = 0)]
      [ValidateNotNullOrEmpty]
      public override string[] Name
      {
         get { return base.Name; }
         set { base.Name = value; }
      }

      // Id parameter
      [Parameter(ParameterSetName = "ById",
                 Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public override string[] Id
      {
         get { return base.Id; }
         set { base.Id = value; }
      }

      // NoRecursion parameter
      [Parameter(ParameterSetName = "Default")]
      public override SwitchParameter NoRecursion
      {
         get { return base.NoRecursion; }
         set { base.NoRecursion = value; }
      }

      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      [Parameter(ParameterSetName = "ById")]
      [Parameter(ParameterSetName = "Default")]
      public override VIServer[] Server
      {
         get { return base.Server; }
         set { base.Server = value; }
      }
     
      [Parameter(ParameterSetName = RELATED_OBJECT_PARAM_SET, Mandatory = false, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]  
      [ViParameter(Mandatory = true)]
      public ResourcePoolRelatedObjectBase[] RelatedObject { get; set; }
      #endregion
      #region Constructor

      public GetResourcePool()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_GetResourcePool_Ctor_OperationName");
      }

      #endregion
      #region Cmdlet body

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> refs)
      {
         // The per-connection work runs in GetResourcePoolWorker through CreateWorker, so this
         // override only throws.
         throw new NotImplementedException("The cmdlet logic is implemented in GetResourcePoolWorker class");
      }

      #endregion

      #region Multithreading support
      // Provides connection specific workers
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // _name, _id and _noRecursion are inherited fields. VM and Location reach the worker only
         // through moList.
         return new GetResourcePoolWorker(outputSink, connectionId, Sdk.Util10.CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList), _name, _id, _noRecursion);
      }

      public void WriteOutput(object obj)
      {
         this.WriteObject(obj);
      }
      #endregion
      protected override void ProcessRecordErrorHandled()
      {
         // implement pipable Vm.ResourcePool get resource pool
         if (ParameterSetName == RELATED_OBJECT_PARAM_SET)
         {
            // One try covers the whole array. An exception ends the loop and goes to
            // ProcessException, so pools already written stay in the output and the remaining
            // items are not converted.
            try
            {
               foreach (var item in RelatedObject)
               {
                  // Items that are not a ResourcePoolRelatedObject are skipped without any output
                  // or error.
                  if (item is ResourcePoolRelatedObject)
                  {
                     foreach (var el in (item as ResourcePoolRelatedObject).ToResourcePool())
                     {
                        WriteObject(el);
                     }
                  }
               }
            }
            catch (Exception e)
            {
               ProcessException(e);
            }
         }
         else
         {
            base.ProcessRecordErrorHandled();
         }
      }
   }

   public class GetResourcePoolWorker
      : Util10Ps.BaseCmdlet.CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      private readonly bool _noRecursion;

      public GetResourcePoolWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, 
         string[] name, string[] id, bool noRecursion)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _noRecursion = noRecursion;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Sorts moList by type: VirtualMachineInterop objects feed the VM filter,
         // VIContainerInterop objects go to the container list, and objects of neither type are
         // dropped. The VM test comes first, so an object matching both types counts as a VM.
         List<VIContainerInterop> containerList = new List<VIContainerInterop>();
         List<VirtualMachineInterop> vmList = new List<VirtualMachineInterop>();
         if (moList != null)
         {
            foreach (VIObjectCoreInterop mo in moList)
            {
               if (mo is VirtualMachineInterop)
               {
                  vmList.Add((VirtualMachineInterop)mo);
               }
               else if (mo is VIContainerInterop)
               {
                  containerList.Add((VIContainerInterop)mo);
               }
            }
         }
         // Having no VMs gives a null array rather than an empty one.
         VirtualMachineInterop[] vmArray = (vmList.Count == 0 ? null : vmList.ToArray());

         if (!Sdk.Util10.CommonUtil.IsEmpty(_id))
         {
            // With ids given, the query ignores names, containers and VMs and passes true for
            // recursion. It runs inside an ErrorCallbackScope whose callback is set to collect
            // ManagedObjectNotFound errors, and the scope is disposed when streaming ends.
            using (new Sdk.Util10.ErrorHandling.ErrorCallbackScope(
               new Sdk.Util10.ErrorHandling.StandardErrorCallback().SetCollectedType(new Type[] { typeof(Types.V1.ErrorHandling.ManagedObjectNotFound) })))
            {
               var resourcePoolStream = Client.InventoryService.GetResourcePoolStream(_id, null, null, true, null);
               foreach (var resourcePool in resourcePoolStream)
               {
                  WriteOutput(resourcePool);
               }
            }
         }
         else
         {
            // Without ids, recursion is the inverse of NoRecursion, so omitting the switch gives
            // true. containerList is passed even when empty, while vmArray may be null.
            var resourcePoolStream = Client.InventoryService.GetResourcePoolStream(null, _name, containerList, !_noRecursion, vmArray);
            foreach (var resourcePool in resourcePoolStream)
            {
               WriteOutput(resourcePool);
            }
         }

         // No tasks are created, so null is returned.
         return null;
      }
   }
   #endregion
}
