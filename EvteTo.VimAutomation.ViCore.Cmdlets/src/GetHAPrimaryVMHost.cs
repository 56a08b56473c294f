using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

using SdkInterop = EvteTo.VimAutomation.Sdk.Interop.V1;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Get-HAPrimaryVMHost cmdlet is used to retrieve the primary VM hosts of the specified clusters.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "HAPrimaryVMHost", ConfirmImpact = ConfirmImpact.None)]
   public class GetHAPrimaryVMHost : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// -Cluster
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster))]
      [ProviderContext(SearchUp = false)]
      [ValidateNotNullOrEmpty]
      public Cluster[] Cluster
      {
         get { return _cluster; }
         set { _cluster = value; }
      }
      private Cluster[] _cluster;

      /// <summary>
      /// -Server parameter.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      #endregion

      #region CmdletBase overrides

		/// <summary>
		/// List of connections used as input to the cmdlet.
		/// </summary>
		public override List<VIConnection> ConnectionListFromParameter
		{
			// An empty or null -Server is resolved by the shared helper.
			get { return GetConnectionListFromParameter(_server); }
		}

		/// <summary>
		/// Attempts to retrieve a list of managed objects from the cmdlet's object 
		/// reference parameter(s) as an IList.
		/// </summary>
		/// <param name="moList">A reference to a list, which will be populated with
		/// the MOs from the parameter.</param>
		/// <param name="parameterName">A reference to a string, which will contain
		/// the name of the parameter from which the MOs were retrieved.</param>
		/// <param name="isServerParameterObnOnly">true if the cmdlet's -Server
		/// parameter is optional and the MO references are VIObjectNameBase or 
		/// VIContainerNameBase objects;</param>
		protected override void GetMoListFromCmdletParameter(
			out IList<SdkInterop.VIObjectCoreInterop> moList,
			out string parameterName, out bool isServerParameterObnOnly)
		{
			parameterName = "Cluster";
			// Clusters are the object references; the flag set below tells the base that -Server
			// is optional and these may still be name objects to resolve.
			moList = _cluster.ConvertToVersion<SdkInterop.VIObjectCoreInterop>();
			isServerParameterObnOnly = true;
		}

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Do the cmdlet's work logic.
      /// </summary>
      /// <param name="client">>IAutomation interface to the VI API</param>
      /// <param name="moList">List of MO references passed to the cmdlet's -InputObject parameter</param>
      /// <returns>List of any PowerCLI tasks created.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, 
                                     List<VIObjectCoreInterop> moList)
      {
         // Work runs per connection through CreateWorker; this path is never meant to be reached.
         throw new NotImplementedException("The cmdlet logic is implemented in GetHAPrimaryVMHostWorker class");
      }

      #endregion

      #region ParallelConnectionExecutor implementation

      /// <summary>
      /// Creates worker object for the waiter.
      /// </summary>
      /// <param name="outputSink">An object used to store process output and exception.</param>
      /// <param name="connectionId">Connection id to the VI API.</param>
      /// <param name="moList">Object references passed to the cmdlet's -InputObject parameter.</param>
      /// <returns>CmdletWorkerBase object.</returns>
      public CmdletWorker CreateWorker(ThreadSafeList outputSink, 
         string connectionId, List<SdkInterop.VIObjectCoreInterop> moList)
      {
         return new GetHAPrimaryVMHostWorker(
            outputSink,
            connectionId,
            moList.DowncastList<SdkInterop.VIObjectCoreInterop, VIObjectCoreInterop>());
      }

       /// <summary>
       /// Use WriteObject instead of the default WritePsObject.
       /// The PSObject wrapping of dynamic types obscures some of their members.
       /// </summary>
       /// <param name="obj">Object to write out.</param>
       public void WriteOutput(object obj)
       {
           WriteObject(obj);
       }

      #endregion
   }

   /// <summary>
   /// Worker object for the Get-HAPrimaryVMHost cmdlet.
   /// </summary>
   public class GetHAPrimaryVMHostWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      #region Constructor

      /// <summary>
      /// Constructor of Get-HAPrimaryVMHostWorker.
      /// </summary>
      /// <param name="outputSink">Object used to gather output from multiple CmdletWorker objects.</param>
      /// <param name="connectionId">Connection Id.</param>
      /// <param name="moList">List of Mos whose corresponding VMHost will be retrieved.</param>
      public GetHAPrimaryVMHostWorker(ThreadSafeList outputSink,
         string connectionId, List<VIObjectCoreInterop> moList) : 
         base(outputSink, connectionId, moList)
      {
      }
      #endregion

      #region CmdletWorker overrides

      /// <summary>
      /// Writes each primary host as the stream yields it rather than collecting them first.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // A null list is passed on as a null cluster array rather than an empty one.
         ClusterInterop[] clusters = (moList != null) ? moList.DowncastList<VIObjectCoreInterop, ClusterInterop>().ToArray() : null;

         foreach (VMHost vmHost in Client.InventoryService.GetHAPrimaryVMHostInternal(clusters))
         {
             WriteOutput(vmHost);
         }

         return null;
      }

      #endregion
   }

}
