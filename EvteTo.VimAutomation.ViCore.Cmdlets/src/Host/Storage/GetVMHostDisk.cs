/*
 * Lists host disks and disk partitions through two cmdlets that hand their work to per-connection
 * workers made by ParallelConnectionExecutor.CreateWorker instead of running their own DoWork. For
 * Get-VMHostDisk, the worker starts from piped hosts or piped SCSI LUNs. When it gets no object
 * list, it starts from every host that is connected or in maintenance. For each LUN it asks the
 * storage service for the disks and filters them by the Id patterns. At end of processing, each
 * cmdlet passes its Id values to the output helper's not-found check.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   [Cmdlet(VerbsCommon.Get, "VMHostDisk", DefaultParameterSetName = VMHOST_PARAMETER_SET, ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostDisk : Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region Constants
      /// <summary>
      /// VMHOST_PARAMETER_SET is internal so that GetVMHostDiskWorker can compare the parameter set
      /// name it receives against it.
      /// </summary>
      internal const string VMHOST_PARAMETER_SET = "vmhost";
      private const string SCSI_LUN_PARAMETER_SET = "scsilun";
      internal const string ID_PARAMETER_SET = "byId";
      #endregion

      #region Constructors

      public GetVMHostDisk()
      {
         // Set in the constructor, so the setting is in place before any parameter binding or
         // processing happens.
         _uidDispatchHelper.SimplifyIds = false;
      }

      #endregion

      #region Fields

      private string[] _id;
      private ScsiLun[] _scsiLun;
      private ViCore.Types.V1.Inventory.VMHost[] _vmHost;
      private ViCore.Types.V1.VIServer[] _server;

      #endregion

      #region Parameters
      /// <summary>
      /// Id-s of the disks that will be retrieved.
      /// </summary>
      [Parameter(ParameterSetName = ID_PARAMETER_SET)]
      [ViParameter(Mandatory = true)]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      /// <summary>
      /// The Lun objects, for whitch the disks will be retrieved.
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = SCSI_LUN_PARAMETER_SET)]
      public ScsiLun[] ScsiLun
      {
         get { return _scsiLun; }
         set { _scsiLun = value; }
      }

      /// <summary>
      /// The vmHosts, for whitch the disks will be retrieved.
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = VMHOST_PARAMETER_SET)]
      [ObnArgumentTransformation(new[] { typeof(ViCore.Types.V1.Inventory.VMHost) }, Critical = true)]
      public ViCore.Types.V1.Inventory.VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// Specifies vCenter system(s) on which this cmdlet will be executed.
      /// </summary>
      [Parameter(ParameterSetName = VMHOST_PARAMETER_SET)]
      [ObnArgumentTransformation(new[] { typeof(ViCore.Types.V1.VIServer) }, Critical = true)]
      [Parameter(ParameterSetName = ID_PARAMETER_SET)]
      public ViCore.Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      
      #endregion

      #region BaseCmdlet Overridden Members
      protected override Type[] AffectedObjectTypes
      {
          get { return null; }
      }

       protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
          out bool isServerParameterObnOnly)
       {
          // Only the vmhost set uses hosts; the scsilun and byId sets both take this branch and
          // convert whatever LUNs were bound.
          if (ParameterSetName == VMHOST_PARAMETER_SET)
          {
             moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
             parameterName = "VMHost";
             isServerParameterObnOnly = false;
          }
          else
          {
             moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_scsiLun);
             parameterName = "ScsiLun";
             isServerParameterObnOnly = false;
          }
       }
          
       protected override List<Interop.V1.Task.TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         // The cmdlet's work runs in GetVMHostDiskWorker, built by CreateWorker below; this
         // override only throws.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostDiskWorker class");
      }
      #endregion

      #region Implementation of ParallelConnectionExecutor Interface
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The object list is narrowed from the Sdk interop type to the ViCore one. The Id
         // patterns and the parameter set name travel with it, so the worker can filter disks and
         // choose its branch.
         return new GetVMHostDiskWorker(outputSink, connectionId, CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList),
                                        _id, ParameterSetName);
      }
      #endregion

       #region Output Methods


       public void WriteOutput(object obj)
       {
          WriteObject(obj);
       }

       protected override void EndProcessingErrorHandled()
       {
          // Id is null outside the byId set; the Id property of VMHostDisk is the property handed
          // to the check, and base end processing runs after it.
          _outputHelper.ReportErrorIfNotFound(Id, typeof(VMHostDisk).GetProperty("Id"));
          base.EndProcessingErrorHandled();
       }
       #endregion
   }

   /// <summary>
   /// Runs the disk listing for one connection, using the inherited Client plus the Id patterns and
   /// parameter set name captured at construction.
   /// </summary>
   public class GetVMHostDiskWorker : Util10Ps.BaseCmdlet.CmdletWorker
   {
      private readonly string _parameterSetName;
      private readonly string[] _id;
      public GetVMHostDiskWorker(ThreadSafeList outputSink, string connectionId, List<ViCore.Interop.V1.VIObjectCoreInterop> moList, string[] id, string parameterSetName)
         : base(outputSink, connectionId, moList)
      {
         _id = id;
         _parameterSetName = parameterSetName;
      }

      protected override List<ViCore.Interop.V1.Task.TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // With no object list, every host returned by the inventory query is scanned instead.
         if (moList == null)
         {
            var vmHosts = Client.InventoryService.GetVMHost(null,null, null, true);
            foreach (var vmHost in vmHosts)
            {
               // Hosts in any state other than Connected or Maintenance are skipped before their
               // LUNs are queried; hosts given explicitly in the branch below get no such check.
               if(vmHost.State != ViCore.Types.V1.Host.VMHostState.Connected
                  && vmHost.State != ViCore.Types.V1.Host.VMHostState.Maintenance)
               {
                  continue;
               }

               var scsiLuns = Client.StorageService.GetScsiLun(vmHost);
               foreach (var scsiLun in scsiLuns)
               {
                  RetrieveAndWriteResult(Client, scsiLun);
               }
            }
         }
         else
         {
            // The parameter set name decides how the moList items are cast: as hosts in the vmhost
            // set, as SCSI LUNs otherwise.
            if (_parameterSetName == GetVMHostDisk.VMHOST_PARAMETER_SET)
            {
               foreach (var vmHost in moList)
               {
                  var scsiLuns = Client.StorageService.GetScsiLun((ViCore.Interop.V1.Inventory.VMHostInterop) vmHost);
                  foreach (var scsiLun in scsiLuns)
                  {
                     RetrieveAndWriteResult(Client, scsiLun);
                  }
               }
            }
            else
            {
               foreach (var scsiLun in moList)
               {
                  RetrieveAndWriteResult(Client, (ViCore.Interop.V1.Host.Storage.Scsi.ScsiLunInterop) scsiLun);
               }
            }
         }
         // Null, since disks are written as they are found rather than tracked as tasks.
         return null;
      }

      /// <summary>
      /// Fetches the disks behind one LUN and writes those that pass the Id filter, building a new
      /// matcher on each call. A VimException from this LUN goes to the core error service, so one
      /// failing LUN does not stop the remaining hosts or LUNs.
      /// </summary>
      private void RetrieveAndWriteResult(ViCore.Interop.V1.VIAutomation client, ViCore.Interop.V1.Host.Storage.Scsi.ScsiLunInterop scsiLun)
      {
         try
         {
            // When _id is null every disk is written out; otherwise a disk is written out if any
            // pattern matches either its Id or its Uid.
            var matcher = Sdk.Util10Ps.CommonUtil.CreateMatcher(_id);
            foreach (var result in client.StorageService.GetVMHostDisk(scsiLun))
            {
               // For example, if Id holds a pattern that matches a disk's Uid but not its Id, that
               // disk is still written, because either property may match.
               if (_id == null || Sdk.Util10Ps.CommonUtil.MatchAny(matcher,result.Id) || Sdk.Util10Ps.CommonUtil.MatchAny(matcher,result.Uid))
               {
                  WriteOutput(result);
               }
            }
         }
         catch (Sdk.Types.V1.ErrorHandling.VimException.VimException exc)
         {
            Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(exc);
         }
      }
   }

   /// <summary>
   /// Follows the same worker pattern for partitions: disks come from the pipeline in the default
   /// byVMHostDisk set, while byId takes mandatory Id patterns and Server.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostDiskPartition", DefaultParameterSetName = VMHOST_DISK_PARAM_SET, ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostDiskPartition : Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region Constants
      private const string ID_PARAM_SET = "byId";
      private const string VMHOST_DISK_PARAM_SET = "byVMHostDisk";
      #endregion

      #region Constructors

      public GetVMHostDiskPartition()
      {
         _uidDispatchHelper.SimplifyIds = false;
      }

      #endregion

      #region Fields

      private string[] _id;
      private VMHostDisk[] _vmHostDisk;
      private ViCore.Types.V1.VIServer[] _server;

      #endregion

      #region Parameters
      /// <summary>
      /// Id-s of the diskPartitions that will be retrieved.
      /// </summary>
      [Parameter(ParameterSetName = ID_PARAM_SET)]
      [ViParameter(Mandatory = true)]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      /// <summary>
      /// The VMHostDisk objects, for whitch the partitions will be retrieved.
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = VMHOST_DISK_PARAM_SET)]
      public VMHostDisk[] VMHostDisk
      {
         get { return _vmHostDisk; }
         set { _vmHostDisk = value; }
      }

      /// <summary>
      /// Specifies vCenter system(s) on which this cmdlet will be executed.
      /// </summary>
      [Parameter(ParameterSetName = ID_PARAM_SET)]
      [ObnArgumentTransformation(new[] { typeof(ViCore.Types.V1.VIServer) }, Critical = true)]
      public ViCore.Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      #region BaseCmdlet Overridden Members
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Only VMHostDisk feeds the object list; in the byId set it is unbound.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHostDisk);
         parameterName = "VMHostDisk";
         isServerParameterObnOnly = false;
      }

      protected override List<Interop.V1.Task.TaskInterop> DoWork(Interop.V1.VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostDiskPartitionWorker class");
      }
      #endregion

      #region Implementation of ParallelConnectionExecutor Interface
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Unlike the disk worker, the partition worker takes the Id patterns before the object
         // list and receives no parameter set name.
         return new GetVMHostDiskPartitionWorker(outputSink, connectionId, _id,
            CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }
      #endregion

      #region Output Methods

       public void WriteOutput(object obj)
       {
          WriteObject(obj);
       }

       protected override void EndProcessingErrorHandled()
       {
          // Passes the requested Id values and the Id property of VMHostDiskPartition to the
          // not-found check before base end processing.
          _outputHelper.ReportErrorIfNotFound(Id, typeof(VMHostDiskPartition).GetProperty("Id"));
          base.EndProcessingErrorHandled();
       }
       #endregion
   }
}
