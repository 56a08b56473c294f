/*
 * Removes the floppy drives given in -Floppy or through the pipeline from their virtual machines.
 * The drives go to the BaseCmdlet base class through GetMoListFromCmdletParameter and come back to
 * DoWork as a core interop list. DoWork asks for confirmation once for all of them and then makes
 * one RemoveVirtualDevice call, passing ShouldRunAsync through.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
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
   /// <summary>
   /// With ConfirmImpact.High, PowerShell prompts by default before the removal unless
   /// -Confirm:$false is given.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "FloppyDrive", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveFloppyDrive : BaseCmdlet
   {
      private FloppyDrive[] _floppies;

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public FloppyDrive[] Floppy
      {
         get { return _floppies; }
         set { _floppies = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Floppy);
         parameterName = "Floppy";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         // Reports VirtualMachine as the only affected object type, because the floppy drives
         // being removed belong to virtual machines.
         get { return new[] { typeof(VirtualMachine) }; }
      }

      public RemoveFloppyDrive()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveFloppyDrive_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // NullToDefault lets a null moList pass through the downcast, so the cmdlet reaches the
         // prompt with an empty operand list instead of failing.
         List<FloppyDriveInterop> operandsList = CommonUtil.DowncastList<VIObjectCoreInterop, FloppyDriveInterop>((CommonUtil.NullToDefault(moList)));
         List<NamedObject> namedObjects = CommonUtil.UpcastList<FloppyDriveInterop, NamedObject>(operandsList);

         var taskList = new List<TaskInterop>();

         // Declining the single prompt returns the still-empty task list, so no drive is touched.
         if (!ShouldProcess(FormattingHelper.NamesToString(namedObjects), _opName)) return taskList;

         // Every floppy drive is removed in one call. No try block surrounds it, so a failure
         // affects the whole batch.
         taskList.AddRange(client.VirtualDeviceService.RemoveVirtualDevice(operandsList.ToArray(), ShouldRunAsync));

         return taskList;
      }
   }
}
