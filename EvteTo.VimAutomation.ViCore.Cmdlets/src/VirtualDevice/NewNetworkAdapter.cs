/*
 * Adds one network adapter to each virtual machine passed to the cmdlet. The adapter connects
 * either to a network by name (the "Default" parameter set) or to a distributed switch port (the
 * "Advanced" set). The parameters hold the MAC address, connection flags and adapter type, and
 * DoWork passes them unchanged to NewVirtualNetworkAdapter once per VM after a single
 * confirmation. A failure on one VM is usually written as a non-terminating error so the others
 * still get adapters. A VimException whose target is the given network name instead stops the
 * whole command.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   [Cmdlet(VerbsCommon.New, "NetworkAdapter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class NewNetworkAdapter : VirtualDeviceCreator
   {
      private string _macAddress;
      private string _networkName;
      private bool _startConnected;
      private bool _wakeOnLan;
      /// <summary>
      /// Left at the enum's default value when -Type is not supplied.
      /// </summary>
      private VirtualNetworkAdapterType _type;
      private string _portKey;
      private DistributedSwitch _distributedSwitch;

      [ValidateNotNull]
      [Parameter]
      public string MacAddress
      {
         get { return _macAddress; }
         // ValidateNotNull rejects null at binding time. The check in the setter also covers
         // direct assignment, and only non-null values go to TryValidateStaticMacAddress.
         set
         {
            if (value != null)
            {
               SharedParameterHelper.TryValidateStaticMacAddress(value);
            }
            _macAddress = value;
         }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = "Default", Mandatory = true)]
      public string NetworkName
      {
         get { return _networkName; }
         set { _networkName = value; }
      }

      [Parameter]
      public SwitchParameter StartConnected
      {
         get { return _startConnected; }
         set { _startConnected = value; }
      }

      [Parameter]
      public SwitchParameter WakeOnLan
      {
         get { return _wakeOnLan; }
         set { _wakeOnLan = value; }
      }

      [Parameter]
      public VirtualNetworkAdapterType Type
      {
         get { return _type; }
         set { _type = value; }
      }

      #region Parameters for VDS support

      /// <summary>
      /// PortKey makes the command select the "Advanced" set, where DistributedSwitch supplies the
      /// switch that owns the port.
      /// </summary>
      [Parameter(ParameterSetName = "Advanced", Mandatory = true)]
      [ValidateNotNull]
      public string PortKey
      {
         get { return _portKey; }
         set { _portKey = value; }
      }

      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(DistributedSwitch))]
      [Parameter(ParameterSetName = "Advanced")]
      [ValidateNotNull]
      public DistributedSwitch DistributedSwitch
      {
         get { return _distributedSwitch; }
         set { _distributedSwitch = value; }
      }

      #endregion

      protected override string CmdletName
      {
         // Returns the fixed cmdlet name to the VirtualDeviceCreator base class.
         get { return "New-NetworkAdapter"; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> taskList = new List<TaskInterop>();
         // moList holds the target virtual machines, not devices, and each entry is expected to be
         // a VirtualMachineInterop.
         List<VirtualMachineInterop> vmList = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualMachineInterop>((CommonUtil.NullToDefault(moList)));
         List<NamedObject> vmNameList = CommonUtil.UpcastList<VirtualMachineInterop, NamedObject>(vmList);

         // The message includes the VM names, MAC address, network name and both switch values, so
         // the prompt shows the full adapter settings.
         string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_NewNetworkAdapter_DoWork_ActionMessage"),
                                              FormattingHelper.NamesToString(vmNameList), _macAddress, _networkName, _startConnected,
                                              _wakeOnLan);

         // The same text fills the description, warning and caption of the three-argument
         // ShouldProcess overload. Declining adds no adapter.
         if (!ShouldProcess(actionMessage, actionMessage, actionMessage)) return taskList;

         foreach (var vm in vmList)
         {
            try
            {
               // One task per VM. The switch is converted to its interop version, and the string
               // and flag arguments go through unchanged.
               taskList.Add(client.VirtualDeviceService
                  .NewVirtualNetworkAdapter(vm, _macAddress, 
                           MoHelper.ConvertToVersion<DistributedSwitchInterop>(_distributedSwitch), _networkName,
                           _portKey, _startConnected, _wakeOnLan, _type, ShouldRunAsync));
            }
            catch (VimException ex)
            {
               // A VimException that targets the requested network name, for example NetworkName
               // "VM Network" with TargetObject "VM Network", is rethrown as a terminating error,
               // and the remaining VMs are skipped. Any other VimException is only written, and
               // the loop goes on.
               if (ex.TargetObject != null && ex.TargetObject.ToString() == _networkName)
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError(ex);
               }
               MessageHelper.WriteNonTerminatingError(ex);
            }
            catch (Exception ex)
            {
               // Errors that are not a VimException are reported with the connection id, and
               // processing continues with the next VM.
               MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
            }
         }
         return taskList;
      }
   }
}
