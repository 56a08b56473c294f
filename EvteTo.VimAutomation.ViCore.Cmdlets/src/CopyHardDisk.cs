/*
 * Implements a PowerShell cmdlet that copies each given hard disk to a destination path,
 * optionally converting it to another storage format. The storage format keeps a separate
 * "specified" flag, because an enum field cannot express "not given"; when the flag is false the
 * copy call receives null. At begin processing, an explicitly given Unknown format is rejected.
 * DoWork then asks ShouldProcess for each disk, calls the device service copy, and collects the
 * returned tasks. An invalid-destination-path error is rethrown as terminating, and any other
 * VimException is rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using InteropTask = EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using ViCoreUtil10 = EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
using CmdletResources = EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using SdkInterop = EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// SupportsShouldProcess enables -WhatIf and -Confirm, which DoWork consults through
   /// ShouldProcess; with Low impact, PowerShell prompts automatically only when $ConfirmPreference
   /// is Low.
   /// </summary>
   [ Cmdlet(VerbsCommon.Copy, "HardDisk", SupportsShouldProcess = true,
         ConfirmImpact = ConfirmImpact.Low)]
   public class CopyHardDisk : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      private EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.HardDisk[] _hardDisk;
      /// <summary>
      /// Mandatory and accepted from the pipeline; it sits at position 1 behind DestinationPath at
      /// position 0, so the first positional argument is the path and the second is the disks.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Mandatory = true,
         Position = 1,
         ValueFromPipeline = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.HardDisk[] HardDisk
      {
         get { return _hardDisk; }
         set { _hardDisk = value; }
      }

      private string _destinationPath;
      [Parameter(Position = 0, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string DestinationPath
      {
         get { return _destinationPath; }
         set { _destinationPath = value; }
      }

      /// <summary>
      /// Only meaningful while _destinationStorageFormatSpecified is true; otherwise DoWork ignores
      /// it and passes null.
      /// </summary>
      private VirtualDiskStorageFormat _destinationStorageFormat;
      private bool _destinationStorageFormatSpecified;
      [Parameter]
      [ValidateNotNull]
      public VirtualDiskStorageFormat DestinationStorageFormat
      {
         get { return _destinationStorageFormat; }
         set
         {
            _destinationStorageFormat = value;
            // Set on every assignment, including an explicit Unknown, so the begin-processing
            // check can tell "given as Unknown" apart from "not given".
            _destinationStorageFormatSpecified = true;
         }
      }

      private bool _force;
      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      private bool _runAsync;
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      #endregion
      public CopyHardDisk()
      {
         // DestinationStorageFormat should not default to Unknown
         _parameterBackupHelper.SetPropertySkipList(nameof(DestinationStorageFormat));
      }

      /// <summary>
      /// Mirrors -RunAsync and is forwarded to the copy call for each disk.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<SdkInterop.VIObjectCoreInterop> moList,
         out string parameterName, out bool isServerParameterObnOnly)
      {
         // The disks are handed to the base cmdlet as SDK interop objects and reported under the
         // parameter name "HardDisk".
         moList =
            MoHelper.ConvertToVersion<SdkInterop.VIObjectCoreInterop>(HardDisk);
         parameterName = "HardDisk";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[]
            {
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.HardDisk),
            }; }
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Only an explicit Unknown is rejected; when the parameter is omitted the flag is false
         // and the field is never checked.
         if (_destinationStorageFormatSpecified && _destinationStorageFormat == VirtualDiskStorageFormat.Unknown)
         {
            throw ViCoreUtil10.ExceptionHelper.NewInvalidArgument("Core_CopyHardDisk_TryValidateParameterList_OnBeginProcessing_DestinationStorageFormat",
               nameof(DestinationStorageFormat));
         }
      }

      protected override List<InteropTask.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var result = new List<InteropTask.TaskInterop>();
         string actionName = CmdletResources.Strings.Core_CopyHardDisk_DoWork_ActionCaption;
         // The foreach performs an explicit cast, so any list item that is not a HardDiskInterop
         // throws InvalidCastException.
         foreach (HardDiskInterop currentHardDisk in moList)
         {
            // The same text serves as both the description and the warning for ShouldProcess,
            // combining the operation name with the disk's name.
            string target = string.Format(CmdletResources.Strings.Core_CopyHardDisk_DoWork_ActionMessage,
               CmdletResources.Strings.Core_CopyHardDisk_OperationName, currentHardDisk.Name);
            // With -WhatIf, or when the user declines the prompt, this is false, the disk is
            // skipped and no task is added for it.
            if (ShouldProcess(target, target, actionName))
            {
               InteropTask.TaskInterop task = null;
               try
               {
                  // The format is wrapped as a nullable, so an unset format reaches the service as
                  // null rather than as the enum's default value.
                  task = client.VirtualDeviceService.CopyVirtualHardDisk(currentHardDisk, _destinationPath,
                     (_destinationStorageFormatSpecified ? new VirtualDiskStorageFormat?(_destinationStorageFormat) : null),
                     _force,
                     ShouldRunAsync);
               }
               catch (VimException e)
               {
                  // Only this error id becomes a distributed terminating error, which stops the
                  // remaining disks as well. Every other VimException is rethrown with "throw;",
                  // which keeps its stack trace.
                  if (e.ErrorId == "Client20_VirtualDeviceServiceImpl_CopyVirtualHardDisk_InvalidDestinationPath")
                  {
                     // If the error is InvalidDestinationPath, make this terminating
                     throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<VimException>(e);
                  }
                  else throw;
               }
               // A null task is dropped, so the returned list can be empty, for example when every
               // disk was skipped by ShouldProcess.
               if (task != null) result.Add(task);
            }
         }
         return result;
      }
   }
}
