/*
 * Adds a route entry to the guest OS of each virtual machine in moList, using the client's
 * VmGuestService with the guest login info held by the base cmdlet. Each VM is confirmed
 * separately through ShouldProcess. A VimException for one VM is written as a non-terminating
 * error and the loop moves on to the next VM. The optional Interface value is resolved to a route
 * interface id before each call.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Net;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Create a new VM guest route entry
   /// </summary>
   [Cmdlet(VerbsCommon.New, Utils.NOUN_VM_GUEST_ROUTE, SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class NewVmGuestRoute : GetVmGuestInfoBaseCmdlet
   {
      #region Private members

      private IPAddress _destination;
      /// <summary>
      /// Netmask is optional. When it is not given, null is passed to the service.
      /// </summary>
      private string _netmask = null;
      private IPAddress _gateway = null;
      /// <summary>
      /// Accepts a VMGuestNetworkInterface, a string id, or a PSObject wrapping either. Any other
      /// type leaves the route interface id null.
      /// </summary>
      private object _interface = null;
		
      #endregion

      #region Parameters

      /// <summary>
      /// <para>Input vm objects </para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [Parameter(ValueFromPipeline = true)]
      public VirtualMachine[] VM
      {
         // Backs the _vm field from the base cmdlet.
         get { return _vm; }
         set { _vm = value; }
      }

      /// <summary>
      /// IP address of the network
      /// </summary>
      [Parameter(Position = 0, Mandatory = true)]
      public IPAddress Destination
      {
         // Converted with ToString when the route is created.
         get { return _destination; }
         set { _destination = value; }
      }

      /// <summary>
      /// Netmask
      /// </summary>
      [Parameter(Position = 1)]
      public String Netmask
      {
         get { return _netmask; }
         set { _netmask = value; }
      }

      /// <summary>
      /// Gateway
      /// </summary>
      [Parameter(Position = 2, Mandatory = true)]
      public IPAddress Gateway
      {
         // Mandatory, and also converted with ToString at call time.
         get { return _gateway; }
         set { _gateway = value; }
      }

      /// <summary>
      /// Network interface
      /// </summary>
      [Alias("VMGuestNetworkInterface")]
      [Parameter]
      public object Interface
      {
         get { return _interface; }
         set { _interface = value; }
      }

      #endregion

      #region Overrides

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Parameters are checked against the client before any VM is processed.
         TryValidateParameterListForClient(client);
         string actionMessage = Strings.Core_NewVmGuestRoute_DoWork_ActionMessage;
         string actionCaption = Strings.Core_NewVmGuestRoute_DoWork_ActionCaption;
         // The foreach casts each object to VirtualMachineInterop.
         foreach (VirtualMachineInterop vm in moList) {
            try {
               string target = string.Format(actionMessage, vm.Name);
               if (ShouldProcess(target, target, actionCaption)) {
                  string routeInterfaceId = null;
                  if (_interface != null)
                  {
                     // The field itself is overwritten with the unwrapped object, so later
                     // iterations see the base object directly.
                     if (_interface is PSObject) {
                        _interface = ((PSObject)_interface).BaseObject;
                     }
                     // A network interface supplies its RouteInterfaceId. A string is used as the
                     // id unchanged.
                     if (_interface is VMGuestNetworkInterface) {
                        routeInterfaceId = ((VMGuestNetworkInterface)_interface).RouteInterfaceId;
                     } else if (_interface is string) {
                        routeInterfaceId = (string) _interface;
                     }
                  }

                  // The returned entries are enumerated into the pipeline.
                  WriteObject(client.VmGuestService.NewVmGuestRoute(vm, _destination.ToString(), _netmask, _gateway.ToString(), routeInterfaceId, _vixLoginInfo),
                              true);
               }
            } catch (VimException ex) {
               // The error is non-terminating, so the remaining VMs are still processed.
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }

         // Returns an empty list rather than null.
         return new List<TaskInterop>();
      }
      #endregion
   }
}
