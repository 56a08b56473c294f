/*
 * Get-AdvancedSetting cmdlet: reads advanced settings of the given entities, optionally filtered
 * by Name. DoWork does nothing useful here. As a ParallelConnectionExecutor, the cmdlet instead
 * builds a GetAdvancedSettingWorker from a connection id, that connection's managed objects and
 * the Name filter. Workers send their results back through WriteOutput, which writes to the
 * pipeline. Server picks the connections, and Entity supplies the managed-object list, accepting
 * clusters, servers, datastore clusters, hosts and VMs through ObnArgumentTransformationAttribute.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "AdvancedSetting",
      ConfirmImpact = ConfirmImpact.None)]
   public class GetAdvancedSetting : VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// Entity is mandatory and positional at 1, while Name sits at position 0. So
      /// `Get-AdvancedSetting X $vm` binds X to Name and $vm to Entity.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 1,
          ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformationAttribute(typeof(Cluster), typeof(VIServer),
          typeof(DatastoreCluster), typeof(VMHost), typeof(VirtualMachine))]
      [ProviderContext(SearchUp = false)]
      public VIObject[] Entity
      {
         get { return _entity; }
         set { _entity = value; }
      }
      private VIObject[] _entity;


      /// <summary>
      /// Name is optional. When it is omitted, _name stays null and goes to the worker as null.
      /// </summary>
      [Parameter(Mandatory = false, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string[] _name;

      /// <summary>
      /// Gets or sets the server.
      /// </summary>
      /// <value>The server.</value>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }


      #region BaseCmdlet overrides

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Which connections an unset Server gives is decided by
            // GetConnectionListFromParameter.
            return GetConnectionListFromParameter(this.Server);
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
         out string parameterName, out bool isScalarCmdlet)
      {
         // Entity is converted to the SDK interop type and reported under the parameter name
         // "Entity".
         moList = _entity.ConvertToVersion<VIObjectCoreInterop>();
         parameterName = "Entity";
         isScalarCmdlet = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // This always throws, so the cmdlet's work only runs through CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetAdvancedSettingWorker class");
      }
      #endregion

      #region ParallelConnectionExecutor implementation

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId,
         List<VIObjectCoreInterop> moList)
      {
         // The worker expects the ViCore interop type, so the SDK interop list is downcast. The
         // Name filter is passed as bound.
         return new GetAdvancedSettingWorker(outputSink, connectionId,
             moList.DowncastList<VIObjectCoreInterop, VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(),
             _name);
      }

      /// <summary>
      /// Worker methods should "transmit" their pipeline objects only via IWorker.WriteOutput
      /// </summary>
      public void WriteOutput(Object obj)
      {
         // Workers send output here, not straight to the pipeline, so WriteObject is called by the
         // cmdlet itself.
         base.WriteObject(obj);
      }
      #endregion
   }
}
