/*
 * Removes the CD drives given in -CD or through the pipeline from their virtual machines.
 * GetMoListFromCmdletParameter gives the drives to the BaseCmdlet base class as a core interop
 * list, and DoWork receives that list back. DoWork asks for confirmation once for the whole set
 * and then removes all the drives in a single RemoveVirtualDevice call.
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
   /// ConfirmImpact.High means PowerShell prompts under the default $ConfirmPreference unless
   /// -Confirm:$false is passed.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "CDDrive", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveCDDrive : BaseCmdlet
   {
      private CDDrive[] _cds;

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public CDDrive[] CD
      {
         get { return _cds; }
         set { _cds = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(CD);
         parameterName = "CD";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         // The affected type is VirtualMachine rather than CDDrive, and a new array is built on
         // each read.
         get { return new[] { typeof(VirtualMachine) }; }
      }

      public RemoveCDDrive()
      {
         // The localized operation name is used as the action text of the ShouldProcess prompt in
         // DoWork.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveCDDrive_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();
         var operandsList = CommonUtil.DowncastList<VIObjectCoreInterop, CDDriveInterop>(
                                                   (CommonUtil.NullToDefault(moList)));

         List<NamedObject> operands = CommonUtil.UpcastList<CDDriveInterop, NamedObject>(operandsList);

         // One prompt names every drive. Declining returns the empty list, so nothing is removed
         // and no task is returned.
         if (!ShouldProcess(FormattingHelper.NamesToString(operands), _opName)) return taskList;

         // All drives go into one service call, so an exception from it is not caught here and is
         // not handled per drive.
         taskList.AddRange(client.VirtualDeviceService.RemoveVirtualDevice(operandsList.ToArray(), ShouldRunAsync));

         return taskList;
      }
   }
}
