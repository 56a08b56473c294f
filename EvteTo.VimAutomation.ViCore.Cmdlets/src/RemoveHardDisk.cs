/*
 * Removes the hard disks given in -HardDisk or through the pipeline from their virtual machines,
 * and passes the -DeletePermanently switch on to the device service. The disks reach DoWork
 * through the GetMoListFromCmdletParameter hook as a core interop list. After one confirmation for
 * the whole set, each disk is removed in its own RemoveVirtualDevice call. A failure on one disk
 * is written as a non-terminating error, and the remaining disks are still processed.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Remove, "HardDisk", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveHardDisk : BaseCmdlet
   {
      private HardDisk[] _hardDiskList;
      /// <summary>
      /// The switch is false unless -DeletePermanently is given. DoWork passes it to
      /// RemoveVirtualDevice for every disk.
      /// </summary>
      private SwitchParameter _deletePermanently;

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public HardDisk[] HardDisk
      {
         get { return _hardDiskList; }
         set { _hardDiskList = value; }
      }

      [Parameter]
      public SwitchParameter DeletePermanently
      {
         get { return _deletePermanently; }
         set { _deletePermanently = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(HardDisk);
         parameterName = "HardDisk";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(VirtualMachine) }; }
      }

      public RemoveHardDisk()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveHardDisk_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();
         List<HardDiskInterop> operandsList = CommonUtil.DowncastList<VIObjectCoreInterop, HardDiskInterop>((CommonUtil.NullToDefault(moList)));
         List<NamedObject> operands = CommonUtil.UpcastList<HardDiskInterop, NamedObject>(operandsList);

         // One prompt lists all disk names. Declining returns the empty list before any disk is
         // processed.
         if (!ShouldProcess(FormattingHelper.NamesToString(operands), _opName)) return taskList;

         // Each disk is handled separately, so with three disks where the second fails, the first
         // and third are still removed and their tasks are returned.
         foreach (var operand in operandsList)
         {
            try
            {
               // The single-element array limits each service call, and any failure in it, to one
               // disk.
               taskList.AddRange(client.VirtualDeviceService.RemoveVirtualDevice(new[] { operand }, _deletePermanently, ShouldRunAsync));
            }
            catch (VimException ex)
            {
               // VimException is reported without the connection id, unlike the general catch
               // below.
               MessageHelper.WriteNonTerminatingError(ex);
            }
            catch (Exception ex)
            {
               // Any other exception is reported with client.ConnectionId, and the loop continues
               // with the next disk.
               MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
            }
         }
         return taskList;
      }
   }
}
