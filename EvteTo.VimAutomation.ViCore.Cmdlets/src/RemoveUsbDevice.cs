/*
 * Removes the USB devices given in -UsbDevice or through the pipeline from their virtual machines.
 * GetMoListFromCmdletParameter passes the devices to the BaseCmdlet base class, and DoWork
 * receives them back as core interop objects. DoWork confirms once for all of them and then
 * removes them in a single RemoveVirtualDevice call, honoring ShouldRunAsync.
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
   /// ConfirmImpact.High means PowerShell prompts before removing the devices under the default
   /// $ConfirmPreference.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "UsbDevice", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveUsbDevice : BaseCmdlet
   {
      private UsbDevice[] _usbDevices;

      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      public UsbDevice[] UsbDevice
      {
         get { return _usbDevices; }
         set { _usbDevices = value; }
      }
    
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(UsbDevice);
         parameterName = "UsbDevices";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         // VirtualMachine is reported as the affected type, since the devices belong to virtual
         // machines.
         get { return new[] { typeof(VirtualMachine) }; }
      }

      public RemoveUsbDevice()
      {
         // The operation name loaded from resources becomes the action text of the confirmation
         // prompt.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveUsbDevice_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();
         // The downcast expects USB device interop objects only. A null moList is turned into an
         // empty list first.
         List<UsbDeviceInterop> operandsList = CommonUtil.DowncastList<VIObjectCoreInterop, UsbDeviceInterop>((CommonUtil.NullToDefault(moList)));
         List<NamedObject> namedObjects = CommonUtil.UpcastList<UsbDeviceInterop, NamedObject>(CommonUtil.NullToDefault(operandsList));

         // A single prompt covers every device. Declining returns the empty list, so nothing is
         // removed.
         if (!ShouldProcess(FormattingHelper.NamesToString(namedObjects), _opName)) return taskList;

         // The whole set is removed in one call. A failure there is not caught, so it leaves this
         // method.
         taskList.AddRange(client.VirtualDeviceService.RemoveVirtualDevice(operandsList.ToArray(), ShouldRunAsync));

         return taskList;
      }
   }
}
