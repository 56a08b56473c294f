/*
 * Implements Get-VApp on top of ContainerCmdletBase, with Location storing the containers to
 * search in the inherited _containers field. ValidLocationTypes lists the six container types a
 * location may be. CreateWorker packages a connection's managed-object list with the inherited
 * name, id and recursion settings into a GetVAppWorker. DoWork only throws, and results reach the
 * pipeline through WriteOutput.
 */
#region

using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
   /// <summary>
   /// Cmdlet to retrieve vApp object(s).
   /// Returns one vApps or all vApps that are assigned to a given location which can be a folder, datacenter, host, cluster, resourcepool or another vApp.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VApp", DefaultParameterSetName = "Default")]
   public class GetVApp : ContainerCmdletBase, ParallelConnectionExecutor {
      #region Parameters

      /// <summary>
      /// The location from where this cmdlet is invoked.
      /// This paramenter can be a folder, datacenter, host, cluster, resourcepool or vapp.
      /// </summary>
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(Folder), typeof(Datacenter), typeof(VMHost), typeof(Cluster), typeof(ResourcePool), typeof(VApp) }, Critical = true)]
      [Parameter(ValueFromPipeline = true, ParameterSetName = "Default", Mandatory = false)]
      [ProviderContext(SearchUp = false)]
      public VIContainer[] Location {
         // Reads and writes the inherited _containers field, so the bound locations are held by
         // the base class.
         get { return _containers; }
         set { _containers = value; }
      }

      #endregion

      protected override IEnumerable<Type> ValidLocationTypes {
         get {
            // Builds a new array on each read. Its six types match those in the argument
            // transformation attribute on Location.
            return new Type[] {
                        typeof(Datacenter),
                        typeof(Folder),
                        typeof(Cluster),
                        typeof(VMHost),
                        typeof(ResourcePool),
                        typeof(VApp),
                    };
         }
      }

      protected override Type[] AffectedObjectTypes {
         get {
            // No affected object types are reported for this cmdlet.
            return null;
         }
      }

      #region Constructor

      public GetVApp() {
         // The operation name is looked up from resources at construction.
         _opName = ResourceHelper.ResourceService.GetString("Core_GetVApp_Ctor_OperationName");
      }

      #endregion

      #region Task
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> refs) {
         // Always throws, because the vApps are retrieved by the GetVAppWorker built in
         // CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVAppWorker class");
      }
      #endregion

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Downcasts the list to the ViCore interop type and passes the inherited _name, _id and
         // _noRecursion values as they are when the worker is created.
         return new GetVAppWorker(outputSink, connectionId, CommonUtil.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList), _name, _id, _noRecursion);
      }

      public void WriteOutput(object obj)
      {
         // Forwards each object to the PowerShell pipeline via WriteObject.
         WriteObject(obj);
      }
   }
}
