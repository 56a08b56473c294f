using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ViError = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

   /// <summary>
   /// Adds each given pass-through device to each given machine, so two machines and three devices
   /// make six attempts, each confirmed on its own through ShouldProcess.
   /// </summary>
   [Cmdlet("Add", "PassthroughDevice", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public class AddPassthroughDevice : BaseCmdlet
   {
      #region Cmdlet Parameters

      private VirtualMachine[] _vm;
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      private PassThroughDevice[] _passthroughDevice;
      [Parameter(ValueFromPipeline = true, Position = 1, Mandatory = true)]
      [Alias("Device")]
      [ValidateNotNullOrEmpty]
      public PassThroughDevice[] PassthroughDevice
      {
         get { return _passthroughDevice; }
         set { _passthroughDevice = value; }
      }

      private VIServer[] _server;
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Returning null names no affected object types for the base class to act on after the
            // work.
            return null; 
         }
      }

      /// <summary>
      /// Defines the behavior for selecting VI objects per connection.
      /// Each cmdlet has the ability to select VI objects from the cmdlet parameters or from the FromPipeline specified by the user. 
      /// The cmdlet class is coded in a way that allows the developer to specify precendence between the two. 
      /// If the cmdlet parameter is specified, the parameter will be selected. However, if the parameter is not specified and if the 
      /// pipeline is specified, the elements from the pipeline are selected.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // In case no Server Parametr contains multiple Servers we do not Perform cross products between the object and server lists.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vm); ;
         parameterName = "VM";
         // True means the Server parameter is used only to resolve names, so no cross product is
         // built between the machine list and the server list.
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Errors are reported per pair and never stop the loop, so one bad device or machine does
      /// not block the rest.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionMessage = Strings.Core_AddPassthroughDevice_DoWork_ActionMessage;
         string actionCaption = Strings.Core_AddPassthroughDevice_DoWork_ActionCaption;

         // Iterate over VM's
         foreach (VirtualMachineInterop vm in moList)
         {
            //// Iterate over passthroughDevices
            foreach (var passthroughDevice in MoHelper.ConvertToVersion<PassThroughDeviceInterop>(PassthroughDevice))
            {
               // The action message takes the device name first and the machine name second.
               string processMessage = string.Format(actionMessage, passthroughDevice.Name, vm.Name);
               if (ShouldProcess(processMessage, processMessage, actionCaption))
               {
                  // A device can be added only to a machine on the same host reached through the
                  // same connection; a device from another host or another server is reported as a
                  // non-terminating error and skipped.
                  if (passthroughDevice.VMHostId != vm.VMHostId || passthroughDevice.Client.ConnectionId != vm.Client.ConnectionId)
                  {
                     _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException(
                        "Core_AddPassthroughDevice_DoWork_ForeignHostDevice", ErrorCategory.InvalidOperation,
                        passthroughDevice,
                        null, typeof(ViError),
                        ResourceHelper.ResourceService, client.ConnectionId, passthroughDevice.Name, vm.Name,
                        passthroughDevice.VMHostId, vm.VMHostId));
                  }
                  else
                  {
                     try
                     {
                        // Passing true enumerates the returned collection, so each result goes to
                        // the pipeline as a separate object.
                        WriteObject(
                           client.VirtualDeviceService.AddPassthroughDevice(vm,
                                                                            passthroughDevice), true);
                     }
                     catch (VimException.VimException vex)
                     {
                        _messageHelper.WriteNonTerminatingError(vex);
                     }
                     catch (Exception ex)
                     {
                        _messageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
                     }
                  }
               }
            }
         }
         // Results are written as they come, so an empty task list is returned and the base class
         // has nothing to wait on.
         return new List<TaskInterop>();
      }
    }
}
