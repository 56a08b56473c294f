/*
 * Get-Inventory cmdlet that, like GetFolder, builds on ContainerCmdletBase and hands the search to
 * a GetInventoryWorker created for each connection id through CreateWorker. Location accepts six
 * container types: folders, clusters, datacenters, hosts, resource pools and vApps. Unlike
 * GetFolder it has no type filter, declares ConfirmImpact.Low rather than None, and sets its
 * operation name from a literal. DoWork here is not used and throws; workers write results back
 * through WriteOutput.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Use this cmdlet to retrieve inventory items.
   /// Specify a container through the Location parameter.
   /// All the inventory items such as Folder, Cluster, Datacenter, VMHost, ResourcePool and vApp
   /// under the specified location are retrieved recursively unless NoRecursion parameter is given.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "Inventory", DefaultParameterSetName = DefaultParameterSet, ConfirmImpact = ConfirmImpact.Low)]
   public class GetInventory : ContainerCmdletBase, ParallelConnectionExecutor
   {
      /// <summary>
      /// Location is the only parameter this class adds. Name, id and recursion come from the base
      /// class and reach the worker through CreateWorker.
      /// </summary>
      [Parameter(Mandatory = false, ValueFromPipeline = true, ParameterSetName = DefaultParameterSet)]
      [ObnArgumentTransformation(typeof(Folder), typeof(Cluster), typeof(Datacenter), typeof(VMHost), typeof(ResourcePool), typeof(VApp), Critical = true)]
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = false)]
      public VIContainer[] Location
      {
         get { return _containers; }
         set { _containers = value; }
      }

      protected override IEnumerable<System.Type> ValidLocationTypes
      {
         get
         {
            // These are listed in a different order from the transformation attribute, but it is
            // the same set of six types.
            return new[] { typeof(Folder), typeof(Cluster), typeof(Datacenter), typeof(VMHost), typeof(VApp), typeof(ResourcePool) };
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      public GetInventory()
      {
         // This text is assigned directly rather than read from the resource service as GetFolder
         // does.
         _opName = "finding inventory items";
      }

      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetInventoryWorker class");
      }

      #region ParallelConnectionExecutor members

      /// <summary>
      /// Creates the worker object, which will be used in the parallel execution
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // No type filter is passed, since GetInventoryWorker's constructor takes none.
         return new GetInventoryWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _name, _id, _noRecursion);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      #endregion
   }
}
