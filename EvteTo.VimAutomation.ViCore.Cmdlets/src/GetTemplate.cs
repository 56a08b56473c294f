/*
 * Defines the Get-Template cmdlet, whose search scope comes from Location containers (folders,
 * hosts, datacenters) and from datastores or datastore clusters. GetMoListFromCmdletParameter lets
 * the base class collect the container objects and then appends the datastores, giving one
 * combined scope list and parameter name. CreateWorker hands that list, downcast, to
 * GetTemplateWorker together with the inherited _name, _id and _noRecursion values. The cmdlet's
 * own DoWork only throws, so templates are retrieved solely through the worker.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using System;
using System.Linq;
using EvteTo.VimAutomation.ViCore.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Gets templates for any specified container and/or datastore. The specified containers and datastores
   /// are used to set the scope of the retrieved templates.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "Template", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = "Default")]
   public class GetTemplate : ContainerCmdletBase, ParallelConnectionExecutor
   {
      #region Cmdlet Parameters

      /// <summary>
      /// Declared with new to hide the base Location and give it this cmdlet's own pipeline,
      /// parameter-set and transformation attributes. It still reads and writes the base class's
      /// _containers field.
      /// </summary>
      [ViParameter(Mandatory = false)]
      [Parameter(Mandatory = false, ValueFromPipeline = true, ParameterSetName = "Default")]
      [ProviderContext(SearchUp = false)]
      [ObnArgumentTransformation(new[] { typeof(Folder), typeof(VMHost), typeof(Datacenter) }, Critical = true)]
      public new VIContainer[] Location
      {
         get { return _containers; }
         set { _containers = value; }
      }

      [Parameter(ValueFromPipeline = true, ParameterSetName = "Default")]
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(Datastore), typeof(DatastoreCluster) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public StorageResource[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      #endregion

      /// <summary>
      /// Datastore from which templates should be retrieved.
      /// </summary>
      private StorageResource[] _datastore;

      protected override IEnumerable<Type> ValidLocationTypes
      {
         get
         {
            return new[] { typeof(Folder), typeof(VMHost), typeof(Datacenter) };
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
         out string parameterName, out bool isServerParameterObnOnly)
      {
         // The base class fills moList and parameterName from the containers first. The datastore
         // handling below only extends what it produced.
         base.GetMoListFromCmdletParameter(out moList, out parameterName, out isServerParameterObnOnly);

         var datastores = MoHelper.ConvertToVersion<StorageResourceInterop>(_datastore);
         // When no datastores are given, moList and parameterName stay exactly as the base set
         // them.
         if (!CommonUtil.IsEmpty(datastores))
         {
            if (moList == null)
            {
               // With no container list from the base class, the scope consists of the datastores
               // alone.
               moList = datastores.ToArray();
            }
            else
            {
               // The entries are copied into a new List instead of being added to moList in place.
               // moList may be a fixed-size array, as in the branch above, and Add on an array's
               // IList throws.
               var list = new List<VIObjectCoreInterop>(moList);
               foreach (var store in datastores)
               {
                  list.Add(store);
               }
               moList = list;
            }
            // Both parameters are named together, so "Location" becomes "Location,Datastore".
            parameterName = parameterName + ",Datastore";
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Always throws if called. Templates are retrieved only through the worker returned by
         // CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetTemplateWorker class");
      }

      #region ParallelConnectionExecutor Member

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The combined scope list is downcast to the ViCore interop type for the worker. The
         // name, id and recursion settings come from fields inherited from the base class.
         return new GetTemplateWorker(outputSink, connectionId,
            CommonUtil.DowncastList<VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList), _name, _id, _noRecursion);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }
}
