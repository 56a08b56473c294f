/*
 * Get-Folder cmdlet that adds the Location and Type parameters to ContainerCmdletBase, which
 * supplies the inherited containers, name, id and no-recursion fields. CreateWorker passes all of
 * these to a GetFolderWorker for the given connection, and the worker writes results back through
 * WriteOutput. Locations are limited to folders and datacenters both by the argument
 * transformation and by ValidLocationTypes. The class's own DoWork is not used and throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
   /// Retrieves folders from the inventory. All the
   /// inventory folders under specified location are retrieved automatically
   /// unless the NoRecursion parameter is specified.
   ///
   /// Name can be specified to retrieve folders with specific name.
   /// Type can be specified to retrieve only folders of specified types.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "Folder", DefaultParameterSetName = DefaultParameterSet, ConfirmImpact = ConfirmImpact.None)]
   public class GetFolder : ContainerCmdletBase, ParallelConnectionExecutor
   {
      /// <summary>
      /// Null when Type is not bound; it is passed to the worker and on to the folder query
      /// unchanged.
      /// </summary>
      private FolderType[] _typeFilter = null;

      /// <summary>
      /// Location reads and writes the inherited _containers field directly, the same field
      /// GetInventory's Location uses, so the base class sees the bound containers without a copy.
      /// </summary>
      [Parameter(Mandatory = false, ValueFromPipeline = true, ParameterSetName = DefaultParameterSet)]
      [ObnArgumentTransformation(typeof(Folder), typeof(Datacenter), Critical = true)]
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = false)]
      public VIContainer[] Location
      {
         get { return _containers; }
         set { _containers = value; }
      }
      
      /// <summary>
      /// Type belongs only to the Default parameter set, so it cannot be combined with parameters
      /// that exist solely in other sets.
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSet)]
      public FolderType[] Type
      {
         get { return _typeFilter; }
         set { _typeFilter = value; }
      }

      protected override IEnumerable<System.Type> ValidLocationTypes
      {
         get
         {
            // A new array is built on each read, listing the same two types the Location
            // transformation accepts.
            return new[] { typeof(Folder), typeof(Datacenter) };
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      public GetFolder()
      {
         // The inherited _opName is loaded from the resource service here, whereas GetInventory
         // assigns a literal string.
         _opName = ResourceHelper.ResourceService.GetString("Core_GetFolder_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> refs)
      {
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetFolderWorker class");
      }

      #region ParallelConnectionExecutor members

      /// <summary>
      /// Creates the worker object, which will be used in the parallel execution
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The worker uses _id in preference to the other filters whenever it is non-empty, so
         // name, location, recursion and type are then ignored.
         return new GetFolderWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _name, _id, _noRecursion, _typeFilter);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }
}
