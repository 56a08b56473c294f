/*
 * Enables or disables software iSCSI on each host storage object passed in. The objects go to the
 * base cmdlet under the parameter name "VMHostStorage" and come back to DoWork as interop objects.
 * For each host, DoWork asks for confirmation, calls the storage service and writes its return
 * value to the pipeline. A VimException for one host is reported as a non-terminating error, so
 * the remaining hosts are still processed.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   using System;
   using System.Collections.Generic;

   using System.Management.Automation;

   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Util10;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

   [Cmdlet(VerbsCommon.Set, "VMHostStorage", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMHostStorage : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private VMHostStorageInfo[] _vmHostStorage;

      /// <summary>
      /// The one flag applied to every storage object in this call: true enables software iSCSI and
      /// false disables it.
      /// </summary>
      private bool _softwareIScsiEnabled;

      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      public VMHostStorageInfo[] VMHostStorage
      {
         get { return _vmHostStorage; }
         set { _vmHostStorage = value; }
      }

      [Parameter(Mandatory = true)]
      public bool SoftwareIScsiEnabled
      {
         get { return _softwareIScsiEnabled; }
         set { _softwareIScsiEnabled = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The foreach in DoWork casts each element to VMHostStorageInfoInterop, so any element of
         // another interop type would fail with an InvalidCastException at the loop.
         moList = _vmHostStorage.ConvertToVersion<VIObjectCoreInterop>().ToArray();
         parameterName = "VMHostStorage";
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         foreach (VMHostStorageInfoInterop vmHostStorageInterop in moList)
         {
            string caption = Resources.Strings.Core_SetVMHostStorage_DoWork_ActionCaption;
            // The word put into the message is "Enable" or "Disable", chosen from the flag,
            // followed by the host id.
            string message = string.Format(Resources.Strings.Core_SetVMHostStorage_DoWork_ActionMessage, _softwareIScsiEnabled ? "Enable" : "Disable", vmHostStorageInterop.VMHostId);

            // Under -WhatIf, or when the user declines, the host is skipped and the service is not
            // called.
            if (ShouldProcess(message, message, caption))
            {
               try
               {
                  WriteObject(client.StorageService.SetVMHostStorage(vmHostStorageInterop, _softwareIScsiEnabled));
               }
               catch (VimException vimException)
               {
                  // Only VimException is caught here; any other exception leaves DoWork and ends
                  // the loop.
                  this._messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // Results were already written inside the loop, so no tasks are handed back.
         return new List<TaskInterop>();
      }
   }
}
