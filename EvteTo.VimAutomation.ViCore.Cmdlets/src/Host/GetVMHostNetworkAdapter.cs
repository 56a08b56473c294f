/*
 * Defines the Get-VMHostNetworkAdapter cmdlet, which takes hosts or distributed switches plus
 * filters and hands the actual lookup to GetVMHostNetworkAdapterWorker. The base class asks
 * GetMoListFromCmdletParameter for the objects to work on. Through the ParallelConnectionExecutor
 * contract, it then calls CreateWorker with a connection id and an object list, and the filter
 * values are copied out of the parameter fields into the worker. The worker writes its results
 * back through WriteOutput. EndProcessingErrorHandled reports any Name or Id value that matched
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Retrieves the network adapters of an ESX host.</para>
   /// <para type="description">Retrieves the network adapters of an ESX host.</para>
   /// </summary>
   [Cmdlet("Get", "VMHostNetworkAdapter", SupportsShouldProcess = false, ConfirmImpact = System.Management.Automation.ConfirmImpact.None, DefaultParameterSetName = "Default")]
   public class GetVMHostNetworkAdapter : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// <para type="description">The VM host to operate on.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0, ParameterSetName = "Default")]
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(new Type[] { typeof(Types.V1.Inventory.VMHost) }, Critical = true)]
      [VmHostContextParameter]
      [ValidateNotNullOrEmpty]
      [Alias("Host")]
      [ProviderContext(SearchUp = true)]
      public Types.V1.Inventory.VMHost[] VMHost {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      /// <summary>
      /// Starts as DefaultVmHostValue.ArrayInstance rather than null when no host is bound.
      /// </summary>
      private Types.V1.Inventory.VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      /// <summary>
      /// <para type="description">The distributed switch from which to get the network adapters.</para>
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = "DistributedSwitch")]
      [ValidateNotNull]
      [ObnArgumentTransformation(new Type[] { typeof(Types.V1.Host.Networking.DistributedSwitch) }, Critical = true)]
      public Types.V1.Host.Networking.DistributedSwitch[] DistributedSwitch {
         get { return _distributedSwitch; }
         set { _distributedSwitch = value; }
      }
      /// <summary>
      /// Stays null unless the DistributedSwitch parameter set is bound; CreateWorker tests it
      /// against null to tell the worker whether its object list holds switches or hosts.
      /// </summary>
      private Types.V1.Host.Networking.DistributedSwitch[] _distributedSwitch;

      /// <summary>
      /// Physical, VMKernel and Console are kind filters: when none is given, the worker returns
      /// all three kinds, and when any is given, only the given kinds.
      /// </summary>
      [Parameter]
      public SwitchParameter Physical {
           get { return _physical; }
           set { _physical = value; }
        }
        private SwitchParameter _physical;

        [Parameter]
        public SwitchParameter VMKernel {
           get { return _vmKernel; }
           set { _vmKernel = value; }
        }
        private SwitchParameter _vmKernel;

        [Parameter]
        public SwitchParameter Console {
           get { return _console; }
           set { _console = value; }
        }
        private SwitchParameter _console;

        /// <summary>
        /// Passed unchanged to the worker as a name filter; a name that matches nothing is reported
        /// in EndProcessingErrorHandled.
        /// </summary>
        [Parameter(Position = 1)]
        public string[] Name {
           get { return _name; }
           set { _name = value; }
        }
        private string[] _name;

        /// <summary>
        /// Each Id is either a distinguished name, which the worker splits into a host and an
        /// adapter id and looks up on that host alone, or a plain id applied to every selected host
        /// or switch.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter]
        public string[] Id { get; set; }

        [Parameter]
        [ObnArgumentTransformation(new Type[] { typeof(Types.V1.VIServer) }, Critical = true)]
        public Types.V1.VIServer[] Server {
            get { return _server; }
            set { _server = value; }
        }
        private Types.V1.VIServer[] _server;

        /// <summary>
        /// Sets the operation name from resources and turns off id simplification in the dispatch
        /// helper.
        /// </summary>
        public GetVMHostNetworkAdapter()
        {
            _opName = Strings.Core_GetVMHostNetworkAdapter_OperationName;
            _uidDispatchHelper.SimplifyIds = false;
        }

        /// <summary>
        /// Takes the input objects from whichever parameter set is active: distributed switches as
        /// VIObjectInterop, or hosts as VIContainerInterop. The ?. leaves moList null when the
        /// source array is null, and Server is not OBN-only in either case.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            if (ParameterSetName == "DistributedSwitch")
            {
                moList = MoHelper.ConvertToVersion<VIObjectInterop>(_distributedSwitch)?.ToArray(); 
                parameterName = "VirtualSwitch";
            }
            else
            {
                moList = MoHelper.ConvertToVersion<VIContainerInterop>(_vmHost)?.ToArray();
                parameterName = nameof(VMHost);
            }
           isServerParameterObnOnly = false;
        }

      protected override Type[] AffectedObjectTypes => null;

      /// <summary>
      /// Always throws; the work for this cmdlet runs in the worker returned by CreateWorker.
      /// </summary>
      protected override List<Interop.V1.Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostNetworkAdapterWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Report errors for parameters designating the affected objects
         _outputHelper.ReportErrorIfNotFound(Name, null);
         // Id values are compared with the HostNic Id property, while Name is checked with no
         // property given.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic.HostNic).GetProperty("Id"));
         base.EndProcessingErrorHandled();
      }
      #endregion

      /// <summary>
      /// Downcasts the SDK-level object list to ViCore interop objects and passes the kind
      /// switches, Name, Id and a flag that is true only when distributed switches were bound.
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                    string connectionId,
                                    List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         return new GetVMHostNetworkAdapterWorker(outputSink,
                                    connectionId,
                                    CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList),
                                    _physical,
                                    _vmKernel,
                                    _console,
                                    _name,
                                    _distributedSwitch != null,
                                    this.Id);
      }
   
      /// <summary>
      /// Lets the worker emit objects to the pipeline through the cmdlet's WriteObject.
      /// </summary>
      public void WriteOutput(object obj)
      {
         base.WriteObject(obj);
      }
   }
}
