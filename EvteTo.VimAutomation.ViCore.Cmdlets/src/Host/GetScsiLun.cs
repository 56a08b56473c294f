/*
 * Implements a Get-ScsiLun command that lists SCSI logical units, either for the hosts, HBAs or
 * datastores it is given or, when -Id is set, from every connected or maintenance-mode host. The
 * cmdlet class only collects parameters. GetMoListFromCmdletParameter hands the given objects to
 * the base class, and CreateWorker builds a GetScsiLunWorker for a connection id with the Key,
 * CanonicalName, LunType and Id filters. The worker's DoWork calls the storage service and writes
 * results to the shared output sink, passing each VimException to the error service so the
 * remaining objects are still processed. EndProcessingErrorHandled then hands every filter array
 * to the output helper's not-found reporting before the base class finishes.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using SdkCmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using SdkVIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using CommonUtilPs = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using Datastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.Get,
   "ScsiLun",
   ConfirmImpact = ConfirmImpact.None,
   DefaultParameterSetName = HOST_PARAMETER_SET)]
   public class GetScsiLun : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Constants

      /// <summary>
      /// Parameter set names; HOST_PARAMETER_SET is the default set, so a call that names none of
      /// Hba, Datastore or Id binds to the host set.
      /// </summary>
      private const string HOST_PARAMETER_SET = "HostParameterSet";
      private const string HBA_PARAMETER_SET = "HbaParameterSet";
      private const string DATASTORE_PARAMETER_SET = "DatastoreParameterSet";
      private const string ID_PARAMETER_SET = "IdParameterSet";

      #endregion
      
      #region Cmdlet Parameters

      /// <summary>
      /// VmHost, Hba and Datastore all take pipeline input at position 1 in separate sets, so
      /// PowerShell picks the set from the type of the piped object.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 1, ParameterSetName = HOST_PARAMETER_SET)]
      [ViParameter(Mandatory = true)]
      [Alias("Host")]
      [ValidateNotNullOrEmpty]
      [VmHostContextParameter]
      [ObnArgumentTransformation(typeof(VMHost))]
      [ProviderContext(SearchUp = true)]
      public VMHost[] VmHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      private VMHost[] _vmHost = null;

      /// <summary>
      /// Id belongs only to its own set, so it cannot be combined with CanonicalName, Key or
      /// LunType; in that case the worker receives those filters as null.
      /// </summary>
      [Parameter(ParameterSetName = ID_PARAMETER_SET)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }
      private string[] _id = null;

      /// <summary>
      /// CanonicalName is positional in the host, HBA and datastore sets, so a bare first argument
      /// is taken as a name filter.
      /// </summary>
      [Parameter(ParameterSetName = HOST_PARAMETER_SET, Position = 0)]
      [Parameter(ParameterSetName = HBA_PARAMETER_SET, Position = 0)]
      [Parameter(ParameterSetName = DATASTORE_PARAMETER_SET, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] CanonicalName
      {
         get { return _canonicalName; }
         set { _canonicalName = value; }
      }
      private string[] _canonicalName = null;

      [Parameter(ValueFromPipeline = true, Position = 1, ParameterSetName = HBA_PARAMETER_SET)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Hba))]
      public Hba[] Hba
      {
         get { return _hba; }
         set { _hba = value; }
      }
      private Hba[] _hba = null;

      [Parameter(ValueFromPipeline = true, Position = 1, ParameterSetName = DATASTORE_PARAMETER_SET)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Datastore))]
      public Datastore[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }
      private Datastore[] _datastore = null;

      /// <summary>
      /// ValidateSet rejects any LUN type outside this list before the worker runs.
      /// </summary>
      [Parameter(ParameterSetName = HOST_PARAMETER_SET)]
      [Parameter(ParameterSetName = HBA_PARAMETER_SET)]
      [Parameter(ParameterSetName = DATASTORE_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      [ValidateSet("cdrom", "communications", "disk", "enclosure", "mediaChanger", "opticalDevice", "printer", "processor", "scanner", "storageArrayController", "tape", "unknown", "worm")]
      public string[] LunType
      {
         get { return _lunType; }
         set { _lunType = value; }
      }
      private string[] _lunType = null;

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server = null;
      
      #endregion

      #region Constructor

      public GetScsiLun()
      {
         _uidDispatchHelper.SimplifyIds = false;
      }

      #endregion

      private string[] _key = null;
      
      /// <summary>
      /// Key is declared in the host, HBA and datastore sets only, so it is null whenever Id is
      /// used.
      /// </summary>
      [Parameter(ParameterSetName = HOST_PARAMETER_SET)]
      [Parameter(ParameterSetName = HBA_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = DATASTORE_PARAMETER_SET)]
      public string[] Key
      {
         get { return _key; }
         set { _key = value; }
      }

      #region Overrides
      
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Only one of the three arrays is bound in a given parameter set, so parameterName ends up
      /// naming that one. With Id alone, nothing is added, and isServerParameterObnOnly is always
      /// reported as true.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<SdkVIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         List<SdkVIObjectCoreInterop> list = new List<SdkVIObjectCoreInterop>();
         parameterName = "";
         if (_vmHost != null)
         {
            list.AddRange(MoHelper.ConvertToVersion<SdkVIObjectCoreInterop>(_vmHost));
            parameterName = "VMHost";
         }
         if (_hba != null)
         {
            list.AddRange(MoHelper.ConvertToVersion<SdkVIObjectCoreInterop>(_hba));
            parameterName = "Hba";
         }
         if (_datastore != null)
         {
            list.AddRange(MoHelper.ConvertToVersion<SdkVIObjectCoreInterop>(_datastore));
            parameterName = "Datastore";
         }
         // An empty list becomes null rather than an empty list; for example, a call with only -Id
         // yields moList null and parameterName "".
         moList = (list.Count > 0) ? list : null;
         isServerParameterObnOnly = true;
      }
      
      /// <summary>
      /// Never used for real work: CreateWorker supplies a GetScsiLunWorker instead, and calling
      /// this throws.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetScsiLunWorker class");
      }

      #endregion

      #region ParallelConnectionExecutor

      /// <summary>
      /// Downcasts the SDK interop list to the ViCore interop type and passes the same filter
      /// arrays the cmdlet holds to the new worker.
      /// </summary>
      public SdkCmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<SdkVIObjectCoreInterop> moList)
      {
         return new GetScsiLunWorker(outputSink, connectionId,
            CommonUtil.DowncastList<SdkVIObjectCoreInterop, VIObjectCoreInterop>(moList), _id, _key, _canonicalName, _lunType);
      }
      
      public void WriteOutput(object obj)
      {
         this.WriteObject(obj);
      }

      #endregion

      #region EndProcessingErrorHandled

      /// <summary>
      /// Each filter array is paired with the ScsiLun property it corresponds to, and this runs
      /// before base.EndProcessingErrorHandled.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         this._outputHelper.ReportErrorIfNotFound(this.CanonicalName, typeof(ScsiLun).GetProperty("CanonicalName"));
         this._outputHelper.ReportErrorIfNotFound(this.Id, typeof(ScsiLun).GetProperty("Id"));
         this._outputHelper.ReportErrorIfNotFound(this.Key, typeof(ScsiLun).GetProperty("Key"));
         this._outputHelper.ReportErrorIfNotFound(this.LunType, typeof(ScsiLun).GetProperty("LunType"));
         base.EndProcessingErrorHandled();
      }

      #endregion
   }

   /// <summary>
   /// Does the per-connection work for Get-ScsiLun, holding the filters passed in by
   /// GetScsiLun.CreateWorker.
   /// </summary>
   public class GetScsiLunWorker : CmdletWorker
   {
      #region Private members

      private readonly string[] _id;
      private readonly string[] _key;
      private readonly string[] _canonicalName;
      private readonly string[] _lunType;

      #endregion

      #region Constructor

      public GetScsiLunWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] id, string[] key, string[] canonicalName, string[] lunType) : base(outputSink, connectionId, moList)
      {
         this._id = id;
         this._key = key;
         this._lunType = lunType;
         this._canonicalName = canonicalName;
      }

      #endregion

      #region CmdletWorker implementation

      /// <summary>
      /// Works in one of two modes: with no Id, it fetches LUNs for each object in moList by type;
      /// with Id, it ignores moList, scans every suitable host on the connection, and filters by Id
      /// or Uid.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Covers both a null and an empty Id array, so both take the per-object branch.
         if (CommonUtil.IsEmpty(this._id))
         {
            // -Id parameter is not set. Proceed with getting Scsi luns by vmhost|hba|datastore.
            foreach (var mo in moList)
            {
               // The try is per object, so a VimException for one host, HBA or datastore does not
               // stop the others.
               try
               {
                  // Handle getting scsi luns by vmhost
                  var vmHost = mo as VMHostInterop;
                  // Types are tested in host, HBA, datastore order, and continue skips the later
                  // tests once one matches. An object of none of these types writes nothing.
                  if (vmHost != null)
                  {
                     this.WriteOutput(Client.StorageService.GetScsiLun(vmHost, _key, _canonicalName, _lunType), true);
                     continue;
                  }

                  // Handle getting scsi luns by hba
                  var hba = mo as HbaInterop;
                  if (hba != null)
                  {
                     this.WriteOutput(Client.StorageService.GetScsiLun(hba, _key, _canonicalName, _lunType), true);
                     continue;
                  }

                  // Handle getting scsi luns by datastore
                  var datastore = mo as DatastoreInterop;
                  if (datastore != null)
                  {
                     this.WriteOutput(Client.StorageService.GetScsiLun(datastore, _key, _canonicalName, _lunType), true);
                  }
               }
               catch (VimException.VimException vimException)
               {
                  // The error is handed to the shared error service and the loop moves on to the
                  // next object.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }
         else
         {
            // -Id paramter is set. Get all vmhosts that are connected or in maintenance mode and retrieve Scsi luns
            // just in them since by specifing Id parameter we assume that we are dealing with shared luns.
            var wherePatterns = CommonUtilPs.CreateMatcher(_id);
            // With every filter null and recurse true, the stream covers all hosts on this
            // connection.
            var hosts = Client.InventoryService.GetVMHostStream(
               id: null,
               name: null,
               containers: null,
               recurse: true,
               storageResourcesList: null,
               hostStateList: null,
               poolList: null,
               vmList: null);

               // Get stream of vmhosts
            foreach (var vmHostInter in hosts)
            {
               // Get vmhost from stream
               var vmHost = (VMHost) vmHostInter;
               // Filter out only those that are connected or in maintenance mode
               if (vmHost.State == VMHostState.Connected || vmHost.State == VMHostState.Maintenance)
               {
                  // The try is per host, so a failure on one host still lets the others be
                  // scanned.
                  try
                  {
                     // Retrieve all Scsi luns and filter them by the -Id parameter
                     foreach (var scsiLun in Client.StorageService.GetScsiLun(vmHostInter, _key, _canonicalName, _lunType))
                     {
                        // A LUN is written if any Id pattern matches either its Id or its Uid; the
                        // || means it is written once even when both match. A LUN visible from two
                        // hosts is written once per host.
                        if (CommonUtilPs.MatchAny(wherePatterns, ((ScsiLun) scsiLun).Id) || CommonUtilPs.MatchAny(wherePatterns, scsiLun.Uid))
                        {
                           // Matches are written one at a time, unlike the collection writes in
                           // the per-object branch.
                           this.WriteOutput(scsiLun);
                        }
                     }
                  }
                  catch (VimException.VimException vimException)
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                  }
               }
            }
         }
         
         // No tasks are produced; results only go to the output sink.
         return null;
      }

      #endregion
   }
}
