/*
 * Returns the SCSI controllers of virtual machines, templates or snapshots, and also of the
 * parents of piped hard disks. For each pipeline record, the cmdlet side groups the given disks by
 * parent. It adds each parent that is not already a target and keeps that parent's disks in a
 * shared list. CreateWorker builds a worker for a connection and its objects, handing over that
 * list and the Name and Id filters. The worker narrows the disks to its own VMs, queries the
 * device service and writes every controller it gets back.
 */
using System;
using System.Collections.Generic;

using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   [Cmdlet(VerbsCommon.Get, "ScsiController", ConfirmImpact = ConfirmImpact.None)]
   public class GetScsiController : VirtualDeviceGetter, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      /// <summary>
      /// Holds the disks of the parents added in the current record; each worker receives this same
      /// list instance, not a copy.
      /// </summary>
      private readonly List<HardDiskInterop> _hardDiskList = new List<HardDiskInterop>();
      private HardDisk[] _hardDisk;

      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = true)]
      public HardDisk[] HardDisk
      {
         get { return _hardDisk; }
         set { _hardDisk = value; }
      }

      /// <summary>
      /// Builds on the base target list and then appends the parents of the HardDisk values, so
      /// disks alone are enough to select VMs.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Each pipeline record works on its own disks.
         _hardDiskList.Clear();
         List<VIObjectCoreInterop> moListTemp = GetDispachableMoList();

         if (_hardDisk != null)
         {
            // Groups disks by parent so that each parent is added once, even when several of its
            // disks are piped.
            var hardDiskDictionary = new Dictionary<VIObjectCoreInterop, List<HardDiskInterop>>();

            foreach (HardDisk diskTemp in _hardDisk)
            {
               // This cast succeeds only when every HardDisk value is a HardDiskInterop.
               var disk = (HardDiskInterop)diskTemp;

               try
               {
                  // A NotAuthenticated failure while converting the parent skips only this disk;
                  // it is reported and the loop continues.
                  VIObjectCoreInterop parentObject = MoHelper.ConvertToVersion<VIObjectCoreInterop>(disk.Parent);
                  if (!hardDiskDictionary.ContainsKey(parentObject))
                  {
                     // The first disk of a parent starts its list; a disk already in its parent's
                     // list is skipped below.
                     hardDiskDictionary.Add(parentObject, new List<HardDiskInterop>(new[] { disk }));
                  }
                  else if (!hardDiskDictionary[parentObject].Contains(disk))
                  {
                     hardDiskDictionary[parentObject].Add(disk);
                  }
               }
               catch (NotAuthenticated exc)
               {
                  _messageHelper.WriteNonTerminatingError(exc);
               }
            }

            foreach (VIObjectCoreInterop parentObject in hardDiskDictionary.Keys)
            {
               // A parent that is already targeted through VM, Template or Snapshot is not added
               // again, and its disks are not recorded, so that parent is queried without a disk
               // filter.
               if (!moListTemp.Contains(parentObject))
               {
                  moListTemp.Add(parentObject);
                  _hardDiskList.AddRange(hardDiskDictionary[parentObject]);
               }
            }
         }

         // With no targets at all, the error names "HardDisk, VirtualMachine, Template or
         // Snapshot" as the required inputs.
         if (moListTemp.Count == 0)
         {
            throw ExceptionHelper.CreateClientSideException("Core_VirtualDeviceGetter_GetMoListFromCmdletParameter_InsufficientParameters", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null, this.GetMandatoryParameterList());
         }
         moList = moListTemp.ToArray();
         parameterName = "virtual device";
         isServerParameterObnOnly = true;   
      }

      protected override string GetMandatoryParameterList()
      {
         // Prefixes HardDisk to the base text, giving "HardDisk, VirtualMachine, Template or
         // Snapshot".
         return "HardDisk, " + base.GetMandatoryParameterList();
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The query runs only in GetScsiControllerWorker, so this path throws if reached.
         throw new NotImplementedException("The cmdlet logic is implemented in GetScsiControllerWorker class");
      }

      #region ParallelConnectionExecutor Interface Implementation

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Passes the cmdlet's Name and Id arrays as the worker's filters and downcasts the object
         // list to the ViCore interop type.
         return new GetScsiControllerWorker(outputSink, connectionId, CommonUtil.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList), this._hardDiskList, Name, Id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   /// <summary>
   /// Runs the controller query for the objects of one connection and writes the results to the
   /// shared output sink.
   /// </summary>
   public class GetScsiControllerWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      private readonly List<HardDiskInterop> _hardDiskList;

      public GetScsiControllerWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, List<HardDiskInterop> hardDiskList, string[] name, string[] id)
         : base(outputSink, connectionId, moList)
      {
         _hardDiskList = hardDiskList;
         _id = id;
         _name = name;
      }
      
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Collects the Uids of this connection's targets; they serve both as the query scope and
         // as prefixes for the disk filter.
         var virtualMachineList = new List<string>();

         foreach (VIObjectInterop o in moList)
         {
            virtualMachineList.Add(o.Uid);
         }

         try
         {
            // Only the disks of this connection's VMs (a disk's Uid starts with its VM's).
            List<HardDiskInterop> hardDiskList = _hardDiskList.FindAll(disk => virtualMachineList.Exists(uid => disk.Uid.StartsWith(uid)));
            // If no disk belongs to these VMs, null is passed instead of an empty list; a disk of
            // another connection's VM fails the prefix test and is left out.
            IEnumerable<ScsiControllerInterop> scsiControllerList = Client.VirtualDeviceService.GetScsiController(
               virtualMachineList, _id,
               hardDiskList.Count > 0 ? hardDiskList : null,
               null, _name);

            foreach (VirtualDeviceInterop scsiController in scsiControllerList)
            {
               WriteOutput(scsiController);
            }
         }
         catch (VimException exception)
         {
            // Only VimException is handed to the core error service; other exceptions leave
            // DoWork.
            EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
         }
         // No tasks are produced, because controllers are written out directly.
         return null; 
      }
   }
}
