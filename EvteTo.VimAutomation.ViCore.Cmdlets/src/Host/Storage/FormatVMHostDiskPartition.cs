/*
 * Cmdlet that formats host disk partitions, giving each the volume name supplied. The partitions
 * bound from the pipeline become the managed-object list. DoWork builds a confirmation message for
 * each partition and, if the user agrees, calls the storage service and writes the result at once.
 * A VimException on one partition becomes a non-terminating error, so the remaining partitions are
 * still handled, and no tasks are returned to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using ResourceStrings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   [Cmdlet(VerbsCommon.Format, "VMHostDiskPartition", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class FormatVMHostDiskPartition : BaseCmdlet
   {
      #region parameters
      private string _volumeName;

      /// <summary>
      /// ValidateNotNullOrEmpty rejects a null or empty volume name at binding time, before DoWork
      /// runs.
      /// </summary>
      [Parameter(Position = 0, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string VolumeName
      {
         get { return _volumeName; }
         set { _volumeName = value; }
      }

      private VMHostDiskPartition[] _vmHostDiskPartition;
      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VMHostDiskPartition[] VMHostDiskPartition
      {
         get { return _vmHostDiskPartition; }
         set { _vmHostDiskPartition = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Returns null, so this cmdlet lists no affected object types.
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName, out bool isServerParameterObnOnly)
      {
         // The bound partitions, converted to interop objects, become the list passed to DoWork;
         // the flag is false, unlike in VAppCmdletBase.
         moList = ((IEnumerable) _vmHostDiskPartition).ConvertToVersion<VIObjectCoreInterop>().ToArray();
         parameterName = "VMHostDiskPartition";
         isServerParameterObnOnly = false;
      }

      #endregion

      #region DoWork

      protected override List<TaskInterop> DoWork(VIAutomation client,
         List<VIObjectCoreInterop> moList)
      {
         // The action message takes the partition number as {0} and the disk's device name as {1},
         // as the format call below supplies them.
         string confirmationMsg = ResourceStrings.Core_FormatVMHostDiskPartition_DoWork_ActionMessage;
         string actionCaption = ResourceStrings.Core_FormatVMHostDiskPartition_DoWork_ActionCaption;

         // Each element must be a VMHostDiskPartitionInterop; the foreach cast runs before the try
         // block, so only VimException raised inside that block is caught.
         foreach (VMHostDiskPartitionInterop partition in moList)
         {
            try
            {
               // Casts the interop object to the public VMHostDiskPartition type to read its
               // number and disk; for partition 3 the message names 3 and that disk's device name.
               var actionMessage = string.Format(
                  confirmationMsg,
                  ((VMHostDiskPartition) partition).PartitionNumber,
                  ((VMHostDiskPartition) partition).VMHostDisk.DeviceName);
               // With ConfirmImpact High, PowerShell's default confirm preference triggers a
               // prompt for each partition; -WhatIf makes this return false, so nothing is
               // formatted.
               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  // Results are written here, one partition at a time, instead of being returned
                  // as tasks.
                  WriteObject(client.StorageService.FormatVMHostDiskPartition(VolumeName, partition));
               }
            }
            catch (VimException ex)
            {
               // Any exception will result in non-terminating error)
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }
         // An empty list tells the base class there are no tasks to wait on.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
