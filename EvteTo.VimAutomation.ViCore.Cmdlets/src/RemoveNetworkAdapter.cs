/*
 * Removes the network adapters given in -NetworkAdapter or through the pipeline from their virtual
 * machines. The adapters are handed to the BaseCmdlet base class by GetMoListFromCmdletParameter
 * and come back to DoWork as a core interop list. There they are downcast, named in a single
 * confirmation prompt and removed together in one RemoveVirtualDevice call.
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
   /// ConfirmImpact.High makes PowerShell prompt by default before the removal runs.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "NetworkAdapter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveNetworkAdapter : BaseCmdlet
   {
      private NetworkAdapter[] _nics;

      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      public NetworkAdapter[] NetworkAdapter
      {
         get { return _nics; }
         set { _nics = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(NetworkAdapter);
         parameterName = "NetworkAdapter";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         // VirtualMachine is the affected object type, not NetworkAdapter.
         get { return new[] { typeof(VirtualMachine) }; }
      }

      public RemoveNetworkAdapter()
      {
         // The operation name comes from a resource string and is shown as the action text when
         // confirmation is requested.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveNetworkAdapter_Ctor_OperationName");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();
         // The downcast assumes every entry in moList is a NetworkAdapterInterop. A null list
         // becomes empty through NullToDefault.
         var operandsList = CommonUtil.DowncastList<VIObjectCoreInterop, NetworkAdapterInterop>(
                                                  (CommonUtil.NullToDefault(moList)));
         List<NamedObject> operands = CommonUtil.UpcastList<NetworkAdapterInterop, NamedObject>(operandsList);

         // Declining the prompt returns the empty list, so no adapter is removed.
         if (!ShouldProcess(FormattingHelper.NamesToString(operands), _opName)) return taskList;

         // All adapters are removed in one batch call, and no exception is caught here.
         taskList.AddRange(client.VirtualDeviceService.RemoveVirtualDevice(operandsList.ToArray(), ShouldRunAsync));

         return taskList;
      }
   }
}
