/*
 * Adds a SCSI controller for hard disks, with an optional controller type and bus sharing mode.
 * The piped disks become the object list. DoWork asks ShouldProcess for each disk, groups the
 * confirmed disks by parent ID and makes one device service call per VM with all of that VM's
 * disks. It collects the non-null tasks that come back. Nullable fields record whether Type and
 * BusSharingMode were given, which shapes the confirmation message. A failure for one VM is
 * written as a non-terminating error, and the other VMs are still processed.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   [Cmdlet(VerbsCommon.New, "ScsiController",
           SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class NewScsiController : BaseCmdlet
   {
      /// <summary>
      /// Nullable backing fields let JoinPassedParameters tell an omitted Type or BusSharingMode
      /// apart from one set to the enum's default value.
      /// </summary>
      private HardDisk[] _hardDisk;
      private ScsiControllerType? _type;
      private ScsiBusSharingMode? _busSharingMode;

      [Obsolete("Passing multiple values to this parameter is obsolete.")]
      [ValidateNotNull]
      [Parameter(ValueFromPipeline = true, Position = 0, Mandatory = true)]
      public HardDisk[] HardDisk
      {
         get
         {
            return _hardDisk;
         }

         set
         {
            // A warning is registered only for two or more disks; a single disk or null passes
            // silently.
            if (value != null && value.Length > 1)
            {
               this.RegisterObsoleteWarning(string.Format(Strings.Core_PassingMultipleValues_Obsolete, "HardDisk", "New-ScsiController"), true);
            }

            _hardDisk = value;
         }
      }

      [Parameter(Position = 1)]
      public ScsiControllerType Type
      {
         get
         {
            // An omitted Type yields the enum default, and that value is what DoWork passes to the
            // service.
            return _type ?? default(ScsiControllerType);
         }

         set
         {
            _type = value;
         }
      }

      [Parameter(Position = 2)]
      public ScsiBusSharingMode BusSharingMode
      {
         get
         {
            // An omitted BusSharingMode likewise falls back to the enum default when it is passed
            // to the service.
            return _busSharingMode ?? default(ScsiBusSharingMode);
         }

         set
         {
            _busSharingMode = value;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The disks themselves are the object list, so DoWork receives disks, not VMs.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_hardDisk);
         parameterName = "HardDisk";
         isServerParameterObnOnly = false;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(VirtualMachine) }; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> newScsiControllerTaskList = new List<TaskInterop>();

         string moName;
         // The message is built once for all disks, for example "Type: A, BusSharingMode: B" when
         // both were given, or empty when neither was.
         string setHardDiskActionMessage = String.Format(ResourceHelper.ResourceService.GetString("Core_NewScsiController_DoWork_ActionMessage"),  JoinPassedParameters(", "));
         List<HardDiskInterop> hardDiskItems = CommonUtil.DowncastList<VIObjectCoreInterop, HardDiskInterop>(CommonUtil.NullToDefault(moList));
         // Keyed by ParentId, so every disk of one VM lands in a single service call.
         Dictionary<string, List<HardDiskInterop>> virtualMachines = new Dictionary<string, List<HardDiskInterop>>();
         
         foreach (HardDiskInterop hardDiskItem in hardDiskItems)
         {
            moName = hardDiskItem.Name;

            // A disk that is declined is never grouped; if all disks of a VM are declined, that VM
            // gets no call.
            if (base.ShouldProcess(moName, setHardDiskActionMessage))
            {
               if (!virtualMachines.ContainsKey(hardDiskItem.ParentId))
               {
                  virtualMachines.Add(hardDiskItem.ParentId, new List<HardDiskInterop>());
               }
               // A disk passed twice is added only once to its VM's list.
               if (!virtualMachines[hardDiskItem.ParentId].Contains(hardDiskItem))
               {
                  virtualMachines[hardDiskItem.ParentId].Add(hardDiskItem);
               }
            }
         }

         foreach (KeyValuePair<string, List<HardDiskInterop>> kvp in virtualMachines)
         {
            // All disks in a group share a ParentId, so the first disk's Parent stands for the VM.
            var virtualMachine = kvp.Value[0].Parent as VirtualMachineInterop;
            try
            {
               // Makes one call per VM with the whole disk list; a null result adds no task.
               var workFlachItemTask = client.VirtualDeviceService.NewScsiController(virtualMachine, kvp.Value, Type, BusSharingMode, false, _messageHelper);
               if (workFlachItemTask != null)
               {
                  newScsiControllerTaskList.Add(workFlachItemTask);
               }
            }
            catch (VimException vimException)
            {
               // VimException goes through the instance helper; any other exception is written
               // with the connection ID so that the remaining VMs continue.
               _messageHelper.WriteNonTerminatingError(vimException);
            }
            catch (Exception movieFinancedException)
            {
               MessageHelper.WriteNonTerminatingError(movieFinancedException, client.ConnectionId);
            }
         }

         return newScsiControllerTaskList;
      }

      /// <summary>
      /// Lists only the parameters that were given, each followed by the separator, then trims the
      /// last separator.
      /// </summary>
      private String JoinPassedParameters(string separator)
      {
         StringBuilder result = new StringBuilder();

         if (_type.HasValue)
         {
            result.AppendFormat("Type: {0}{1}", Type, separator);
         }

         if (_busSharingMode.HasValue)
         {
            result.AppendFormat("BusSharingMode: {0}{1}", BusSharingMode, separator);
         }

         // With ", " and only Type given, "Type: A, " becomes "Type: A"; an empty builder is left
         // as is.
         if (result.Length > separator.Length)
         {
            result.Remove(result.Length - separator.Length, separator.Length);
         }

         return result.ToString();
      }
   }
}
