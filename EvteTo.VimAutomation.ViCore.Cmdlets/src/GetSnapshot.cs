/*
 * Lists the snapshots of virtual machines, optionally filtered by snapshot name and id. The cmdlet
 * collects Name and Id, and CreateWorker hands them, with a connection's object list, to a
 * GetSnapshotWorker. The worker treats every object as a VM, asks the VM service for that VM's
 * snapshots and writes each VM's list to the output sink. A VimException for one VM goes to the
 * error service, and the loop moves on to the next VM. At the end, the requested names and ids go
 * to the output helper's not-found check.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using SnapshotInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VM.SnapshotInterop;
using Sdk = EvteTo.VimAutomation.Sdk;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   #region Cmdlets.GetSnapshot

   [Cmdlet(VerbsCommon.Get, "Snapshot", ConfirmImpact = ConfirmImpact.None)]
   public class GetSnapshot 
      : VMTaskBaseCmdlet, Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      #region Cmdlet parameters

      private string[] _name;
      private string[] _id;


      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }


      [Parameter(Position = 1, Mandatory = false)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      #endregion

      #region Methods

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetSnapshotWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Name is checked with the helper's default match and Id against the VIObject Id
         // property, both before the base end-of-processing runs.
         _outputHelper.ReportErrorIfNotFound(Name);
         _outputHelper.ReportErrorIfNotFound(Id, typeof(Sdk.Types.V1.VIObject).GetProperty("Id"));
         
         base.EndProcessingErrorHandled();
      }
      #endregion

      #region Multithreading support

      // Provides connection specific workers and writes output
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // This worker receives no recursion or container settings; its VMs arrive only through
         // moList.
         return new GetSnapshotWorker(outputSink, connectionId, Sdk.Util10.CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList),
            _name, _id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   public class GetSnapshotWorker
      : Util10Ps.BaseCmdlet.CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;

      public GetSnapshotWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList,
         string[] name, string[] id) : base(outputSink, connectionId, moList)
      {
         // Cmdlet parameters
         _name = name;
         _id = id;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // moList goes through NullToDefault before DowncastList retypes it to
         // VirtualMachineInterop, and ToArray gives the loop its own array.
         VirtualMachineInterop[] vmList = Sdk.Util10.CommonUtil.DowncastList<VIObjectCoreInterop, VirtualMachineInterop>(Sdk.Util10.CommonUtil.NullToDefault(moList)).ToArray();
         foreach (VirtualMachineInterop vm in vmList)
         {
            try
            {
               // The same Name and Id filters apply to each VM, and that VM's whole list is
               // written in one call.
               List<SnapshotInterop> snapshotIopList = Client.VmService.GetSnapshot(vm, null, _name, _id);
               WriteOutput(snapshotIopList, true);
            }
               // One error per VM
            catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // Only VimException is caught here, so each failing VM yields one error and the
               // remaining VMs still run. Other exception types leave the loop.
               EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }
         return null;
      }

   }
   #endregion
}
