/*
 * Implements a Get-ScsiLunPath command that lists the paths of the ScsiLun objects it receives,
 * optionally filtered by path name. The cmdlet hands the LUNs to the base class under the
 * parameter name "ScsiLun", and CreateWorker builds a GetScsiLunPathWorker holding the Name
 * filter. The worker asks the storage service for each LUN's paths and writes them to the shared
 * sink, passing each VimException to the error service so the remaining LUNs still run.
 * EndProcessingErrorHandled passes Name to the output helper's not-found reporting.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using SdkCmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using SdkVIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.Get,
   "ScsiLunPath",
   ConfirmImpact = ConfirmImpact.None)]
   public class GetScsiLunPath : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Cmdlet Parameters

      /// <summary>
      /// This is the only source of objects for the worker; each element becomes one entry of
      /// moList.
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 1)]
      public ScsiLun[] ScsiLun
      {
         get { return _scsiLun; }
         set { _scsiLun = value; }
      }
      private ScsiLun[] _scsiLun = null;

      /// <summary>
      /// Optional path name filter, passed unchanged to the storage service; null means no
      /// filtering.
      /// </summary>
      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string[] _name = null;
      
      #endregion
      
      #region Overrides

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Unlike GetScsiLun, the object list is always set from ScsiLun, and
      /// isServerParameterObnOnly is reported as false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<SdkVIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<SdkVIObjectCoreInterop>(_scsiLun);
         parameterName = "ScsiLun";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Never used for real work: CreateWorker supplies a GetScsiLunPathWorker instead, and
      /// calling this throws.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetScsiLunPathWorker class");
      }
      
      /// <summary>
      /// Unlike GetScsiLun, Name is reported without naming a ScsiLun property.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         this._outputHelper.ReportErrorIfNotFound(this.Name);
         base.EndProcessingErrorHandled();
      }
      
      /// <summary>
      /// Downcasts the SDK interop list to the ViCore interop type and gives the worker the same
      /// Name array the cmdlet holds.
      /// </summary>
      public SdkCmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<SdkVIObjectCoreInterop> moList)
      {
         return new GetScsiLunPathWorker(outputSink, connectionId,
            CommonUtil.DowncastList<SdkVIObjectCoreInterop, VIObjectCoreInterop>(moList), _name);
      }

      public void WriteOutput(object obj)
      {
         this.WriteObject(obj);
      }

      #endregion
   }

   /// <summary>
   /// Does the per-connection work for Get-ScsiLunPath.
   /// </summary>
   public class GetScsiLunPathWorker : CmdletWorker
   {
      private readonly string[] _name;

      public GetScsiLunPathWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name) : base(outputSink, connectionId, moList)
      {
         this._name = name;
      }

      /// <summary>
      /// Processes each LUN independently and writes its paths as a collection.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         foreach (var mo in moList)
         {
            try
            {
               // moList comes only from the ScsiLun parameter, so the cast is expected to hold.
               // Only VimException is caught below, so any other exception leaves the loop.
               this.WriteOutput(Client.StorageService.GetScsiLunPath((ScsiLunInterop)mo, _name), true);
            }
            catch (VimException.VimException vimException)
            {
               // The error is handed to the shared error service and the loop continues with the
               // next LUN.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
            }
         }
         // No tasks are produced; results only go to the output sink.
         return null;
      }
   }
}
