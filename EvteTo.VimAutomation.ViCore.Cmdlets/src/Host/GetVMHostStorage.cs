using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para>
   /// <para>The Get-VMHostStorage cmdlet retrieves the storage information for the specified hosts. The information includes partitions created on the host and storage file systems available to the host.</para>
   /// </para>
   /// <para>
   /// <para>The cmdlet also takes the storage parameters for a specified host as input to back-up and recover a stateless ESX/ESXi host using thehost profile.</para>
   /// </para>
   /// </summary>
   ///
   /// <example>
   /// <code>
   /// PS> Get-VMHostStorage -Id *7*
   /// </code>
   /// <para>Gets the storage information for all hosts, including the host with ID *7*.</para>
   /// </example>
   /// <example>
   /// <code>
   /// PS> Get-VMHostStorage -Id *esx01* -Refresh -RescanAllHba -RescanVmfs
   /// </code>
   /// <para>Gets all storage resources configured on the host esx01.</para>
   /// </example>
   /// <example>
   /// <code>
   /// PS> $esxhost1 = Get-VMHost | Where {$_.Name -like "*esx01*"} $esxhost2 = Get-VMHost | Where {$_.Name -like "*esx02*"} Get-VMHostStorage $esxhost1, $esxhost2 | Where {$_.DeviceAttached -like "true"}
   /// </code>
   /// <para>Gets the attached storage for the hosts esx01 and esx02.</para>
   /// </example>
   /// <example>
   /// <code>
   /// PS> $esxhost = Get-VMHost | Where {$_.Name -like "*esx01*"} $profile = Get-VMHostStorage $esxhost
   /// </code>
   /// <para>Retrieves the storage information from host esx01</para>
   /// </example>
   /// <example>
   /// <code>
   /// PS> Set-VMHostProfile $esxhost $profile
   /// </code>
   /// <para>Uses the above-retrieved host storage information to back-up the host profile for host esx01. You can then apply the host profile to another host.</para>
   /// </example>
   /// <remarks>
   /// <para>
   /// You use the -Refresh option when the host is part of a cluster using VMFS-based HA.
   /// The file system that you use for making the heartbeats must be up-to-date.
   /// Use this option when a file system is used, but you cannot access the reservation fileson the file system because the underlying LUN is
   /// not mapped to the specified host.</para>
   /// <para>
   /// You use the -RescanAllHba option when a LUN's capacity is increased or conctraced. Do not use this option on a regular basis.
   /// </para>
   /// <para>
   /// You use the -RescanVmfs option when new VMFS volumes resignature might be used instead of force mounting. You might need to
   /// rescan the given file system on a host. Do not use this option on a regular basis.
   /// </para>
   /// </remarks>
   [Cmdlet(VerbsCommon.Get, "VMHostStorage", DefaultParameterSetName = DEFAULT_PARAMETER_SET)]
   public class GetVMHostStorage : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Parameter set used when storage is looked up by identifier; in it the host list is not
      /// bound, and refresh and rescan switches are not accepted.
      /// </summary>
      private const string BY_ID_PARAMETER_SET = "byId";
      private const string DEFAULT_PARAMETER_SET = "default";

      private string[] _id;
      /// <summary>
      /// Starts as the shared default host array rather than null, so the host list always holds
      /// something when no hosts are bound.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private bool _refresh;
      private bool _rescanAllHBA;
      private bool _rescanVMFS;
      private VIServer[] _server;

      /// <summary>
      /// <para type="description">Specifies the value of the unique identifier or the values of multiple unique identifiers for the storage elements.</para>
      /// </summary>
      [Parameter(ParameterSetName = BY_ID_PARAMETER_SET)]
      [ViParameterAttribute(Mandatory = true)]
      public string[] Id
      {
         get
         {
            return _id;
         }
         set
         {
            _id = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the value of a vCenter Server host for storage information.</para>
      /// </summary>
      [ProviderContext]
      [Alias("Host")]
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, Position = 0, ValueFromPipeline = true)]
      [ObnArgumentTransformation(new[] { typeof(VMHost) })]
      [ViParameterAttribute(Mandatory = true)]
      [VmHostContextParameter]
      public VMHost[] VMHost
      {
         get
         {
            return _vmHost;
         }
         set
         {
            _vmHost = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies whether the system updates the specified file system on the host. Use this option when a file system is used, but you cannot access the reservation files on the file system because the underlying LUN is not mapped to the host. Use only when needed, and not on a regular basis.</para>
      /// </summary>
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public SwitchParameter Refresh
      {
         get
         {
            return _refresh;
         }
         set
         {
            _refresh = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies whether the system rescans all HBA adapters. Use this option when an existing LUN's capacity is increased, or a LUN is dynamically added. Use only when needed and not on a regular basis.</para>
      /// </summary>
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public SwitchParameter RescanAllHba
      {
         get
         {
            return _rescanAllHBA;
         }
         set
         {
            _rescanAllHBA = value;
         }
      }

      /// <summary>
      /// <para type="description">This parameter is only applicable with ESXi hosts.Specifies whether to rescan all the configured VMFS volumes to discover volumes that were added recently. Use this option when new VMFS volumes resignature might be used instead of force mounting. You might need to rescan the given file system on a host. Use only when needed, and not on a regular basis.</para>
      /// </summary>
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public SwitchParameter RescanVmfs
      {
         get
         {
            return _rescanVMFS;
         }
         set
         {
            _rescanVMFS = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the vSphere servers to perform the operation on. If no server is specified, then EvteTo vSphere PowerCLI uses the default servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      protected override Type[] AffectedObjectTypes { get { return null; } }
      /// <summary>
      /// Supplies the hosts that the framework splits by connection and hands to each worker; the
      /// parameter name "Host" matches the alias on the VMHost property.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         parameterName = "Host";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// The framework calls CreateWorker for each connection instead, so this override exists only
      /// to satisfy the base class.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostStorageWorker class");
      }

      /// <summary>
      /// Called once per server connection; each worker gets only that connection's hosts plus
      /// copies of the identifier patterns and switch values.
      /// </summary>
      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         return new GetVMHostStorageWorker(outputSink, connectionId,
            CommonUtil.DowncastList<VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList), _id,
            _refresh, _rescanAllHBA, _rescanVMFS);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      /// <summary>
      /// After all workers finish, any identifier that matched no output object is reported as not
      /// found, keyed on the VIObject Id property.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         _outputHelper.ReportErrorIfNotFound(Id, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Id"));
         base.EndProcessingErrorHandled();
      }
   }

   /// <summary>
   /// Runs on one connection, possibly in parallel with others, writing to a shared thread-safe
   /// output list.
   /// </summary>
   public class GetVMHostStorageWorker : CmdletWorker
   {
      private readonly string[] _id;
      private readonly bool _refresh;
      private readonly bool _rescanAllHBA;
      private readonly bool _rescanVMFS;

      public GetVMHostStorageWorker(ThreadSafeList outputSink, string connectionId,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList, string[] id, bool refresh, bool rescanAllHBA, bool rescanVMFS)
         : base(outputSink, connectionId, moList)
      {
         _id = id;
         _refresh = refresh;
         _rescanVMFS = rescanVMFS;
         _rescanAllHBA = rescanAllHBA;
      }

      /// <summary>
      /// Returns null because this command starts no tasks to wait on.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // When the 'Id' parameter is specified
         if (!CommonUtil.IsEmpty(_id))
         {
            // Each identifier may carry wildcards, so "*7*" matches any storage whose Id or Uid
            // contains a 7.
            var matchers = Sdk.Util10Ps.CommonUtil.CreateMatcher(_id);
            // The bound host list is ignored in this branch; every host on the connection is
            // listed and searched.
            var vmHosts = Client.InventoryService.GetVMHostStream(null, null, null, true, (IList<EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement.DatastoreInterop>)null, null, null, null);
            foreach (VMHostInterop vmHost in vmHosts)
            {
               // Hosts in other states are skipped without an error, since their storage cannot be
               // queried.
               if (vmHost.State == VMHostState.Connected
                   || vmHost.State == VMHostState.Maintenance)
               {
                  try
                  {
                     // Refresh and rescans are forced off here, so an identifier lookup never
                     // triggers a rescan on every host.
                     var storage = (VMHostStorageInfoInterop)Client.StorageService.GetHostStorage(vmHost, false, false, false);
                     if (Sdk.Util10Ps.CommonUtil.MatchAny(matchers, storage.Id)
                        || Sdk.Util10Ps.CommonUtil.MatchAny(matchers, storage.Uid))
                     {
                        WriteOutput(storage);
                     }
                  }
                  catch (VimException vimException)
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        CreateHostSpecificException(vmHost.Name, vimException));
                  }
               }
            }
         }
         else // When VMHost is specified ('Id' parameter is not specified)
         {
            var vmHosts = CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, VMHostInterop>(moList);

            foreach (var vmHost in vmHosts)
            {
               try
               {
                  // The switches apply to each host in turn, so with several hosts each one is
                  // refreshed or rescanned separately.
                  var vmHostStorageInfo = Client.StorageService.GetHostStorage(vmHost, _refresh, _rescanAllHBA, _rescanVMFS);
                  WriteOutput(vmHostStorageInfo);
               }
               catch (VimException vimException)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(
                     CreateHostSpecificException(vmHost.Name, vimException));
               }
            }
         }
         return null;
      }

      /// <summary>
      /// Copies every field of the original error except the message, which is rebuilt from the
      /// host name and the original message, so the error id and category stay the same.
      /// </summary>
      private static VimException CreateHostSpecificException(string hostName, VimException ex)
      {
         var errorMessage = String.Format(Resources.Strings.Core_GetVMHostStorage_CreateHostSpecificException_HostSpecificErrorMessage,
            hostName, ex.Message);
         var hostSpecificException = new VimException(ex.ErrorId, ex.ErrorCategory, errorMessage, ex.Severity, ex.TargetObject, ex.InnerException, ex.RecommendedAction, ex.ConnectionId);
         return hostSpecificException;
      }
   }
}
