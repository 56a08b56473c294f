using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Util10;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   /// <summary>
   /// <para type="synopsis">Returns the list of host bus adapters available on a host.</para>
   /// <para a="para">The Get-VMHostHba cmdlet returns a list of available iSCSI and FibreChannel host bus adapters (HBAs).
   /// The list of HBAs can be limited to a specific device name or type.</para>
   /// </summary>
   /// 
   /// <example>
   ///   <code>PS C:\> Get-VMHostHba -VMHost "1.2.3.4"</code>
   ///   <para type="output"></para>
   ///   <para a="output">
   ///   Device Type       Model            Status
   ///   ------ ----       -----            ------
   ///   vmhba1 BlockAdap?EvteTo Storage...    unknown
   ///   vmhba2 FibreChann? QLogic HBA           online
   ///   vmhba32 BlockAdap?EvteTo Storage...        unknown</para>
   ///   <para type="description">Retrieves the list of available host bus adapters on the host with IP address 1.2.3.4.</para>
   /// </example>
   /// 
   /// <example>
   ///   <code>PS C:\> Get-VMHostHba -VMHost (Get-VMHost) -Device "vmhba0"</code>
   ///   <para type="output"></para>
   ///   <para a="output">
   ///   Device Type       Model            Status
   ///   ------ ----       -----            ------
   ///   vmhba0 FibreChann? QLogic HBA           online
   ///   </para>
   ///   <para type="description">Retrieves information about the HBA with device name "vmhba0" on the host with IP address "1.2.3.4".</para>
   /// </example>
   /// 
   ///<example>
   ///<code>
   ///PS C:\> Get-VMHostHba -VMHost (Get-VMHost) -Type FibreChannel
   ///</code>
   ///<para type="output">
   ///Device Type       Model            Status
   ///------ ----       -----            ------
   ///vmhba0 FibreChann? QLogic HBA           online
   ///vmhba1 FibreChann? QLogic HBA           unbound
   ///</para>
   ///<para type="description">Returns a list of available FibreChannel host bus adapters.</para>
   ///</example>
   /// 
   /// <para type="inputType">
   ///   <item>
   ///      <name>The vCenter Server and ESX(i) Server objects</name>
   ///      <description>The Get-VMHostHba cmdlet accepts piped VMHost objects as input.</description>
   ///   </item>
   /// </para>
   /// 
   /// <para type="outputType">
   ///   <item>
   ///      <name>EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Hba</name>
   ///      <description>The output of this cmdlet is a connections of type Hba objects.</description>
   ///   </item>
   /// </para>
   /// <para type="related link">å[Get-VMHost](Get-VMHost.html)</para>
   /// <para type="related link">[Get-EsxCli](Get-EsxCli.html)</para>
   /// <para type="related link">[Get-VMHostStorage](Get-VMHostStorage.html)</para>
   /// <para type="related link">[New-IScsiHbaTarget](New-IScsiHbaTarget.html)</para>
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostHba")]
   public class GetVMHostHba : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Backing Fields

      /// <summary>
      /// This starts as a shared default instance rather than null, so when no host is bound the
      /// default host value still flows into the mo list.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      private string[] _device;

      private HbaType[] _type;

      private VIServer[] _server;

      #endregion

      #region Parameters

      /// <summary>
      /// <para type="description">
      /// The set of hosts for which to retrieve the HBAs. If no host is specified, the cmdlet searches for the HBA on all hosts.
      /// </para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VMHost), Critical = true), Alias("Host")]
      [ProviderContext, Parameter(Position = 1, ValueFromPipeline = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      /// <summary>
      /// Device filters by adapter name; after processing, any name that matched nothing is
      /// reported as an error.
      /// </summary>
      [Parameter(Position = 0)]
      public String[] Device
      {
         get { return _device; }
         set { _device = value; }
      }
      /// <summary>
      /// ValidateNotNullOrEmpty rejects an empty array, so a Type filter, once supplied, always
      /// holds at least one value.
      /// </summary>
      [Parameter, ValidateNotNullOrEmpty]
      public HbaType[] Type
      {
         get { return _type; }
         set { _type = value; }
      }
      /// <summary>
      /// <para type="description">The vCenter Server systems on which you want to run get this host bus adapter"</para>
      /// </summary>
      [Parameter, ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region BaseCmdlet Overrides

      /// <summary>
      /// The connections list from which the cmdlet should extract
      /// the objects to be processed.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      /// <summary>
      /// Defines the types of affected MOs that the cmdlet parameters could refer to.
      /// If the return value is null, the cmdlet will ignore the server parameter.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         // Returning null makes the base cmdlet ignore Server when it resolves affected objects;
         // Server is only used to choose the connections.
         get { return null; }
      }

      /// <summary>
      /// This method contains the cmdlet logic for the MO list to be processed.
      /// </summary>
      /// <param name="moList">The parsed moList.</param>
      /// <param name="parameterName">The name of the MO list parameter.</param>
      /// <param name="isServerParameterObnOnly">The "server" cmdlet parameter is performance-critical and if not specified,
      /// the cmdlet can disable processing of it and thus avoid the performance-expensive postprocessing.</param>
      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // The conversion may return null, which is kept as a null moList so the worker falls back
         // to querying without a host filter.
         var tmpList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         moList = (tmpList == null) ? null : tmpList.ToArray();
         parameterName = "VMHost";
         // False keeps the full server postprocessing on, because hosts can arrive from the
         // pipeline and must be matched to their connections.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Performance-critical work should not be invoked by this method. Instead it should create a worker class to execute this and 
      /// return it via CreateWorker().
      /// </summary>
      /// <param name="client">The client object to be used.</param>
      /// <param name="moList">The list of MORs as fetched in GetMoListFromCmdletParameter().</param>
      /// <returns>Should be null (actually - ignored).</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {            
         // Work is done by the worker from CreateWorker, so reaching this override means the
         // parallel execution path was bypassed.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostHbaWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // This runs at end of processing, after every worker has written output, so each Device
         // name that matched no Hba is reported once.
         _outputHelper.ReportErrorIfNotFound(Device, typeof(Hba).GetProperty("Device"));

         // The base call comes after the not-found report so that report is issued before the base
         // end-of-processing logic.
         base.EndProcessingErrorHandled();
      }

      #endregion

      #region ParallelConnectionExecutor Members

      /// <summary>
      /// Creates a worker object.
      /// </summary>
      /// <returns>A worker that should be executed in parallel by the execution engine.</returns>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The list is downcast to the ViCore interop type the worker expects; the device and type
         // filters are passed on unchanged.
         return new GetVMHostHbaWorker(
            outputSink,
            connectionId,
            CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList),
            _device,
            _type);
      }

      /// <summary>
      /// Writes objects to the output.
      /// </summary>
      /// <param name="obj">The object to be written.</param>
      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }
}
