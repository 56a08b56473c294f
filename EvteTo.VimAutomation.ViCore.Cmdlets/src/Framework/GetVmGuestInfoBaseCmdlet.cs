/*
 * Merges the VMs passed directly and the VMs found from guest objects into one VM array before
 * each record is processed, then gives that array to the base cmdlet as its managed-object list.
 * Each guest is turned into its interop view and looked up by VmId through the client it came
 * from. A failed lookup is reported as a non-terminating error, so the other guests still resolve.
 * If nothing resolves, a mandatory-parameter error is written, but validation still returns true.
 * GetMoListFromCmdletParameter reads _vm as the validation step leaves it.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public abstract class GetVmGuestInfoBaseCmdlet : VmGuestNetworkBaseCmdlet
   {
      /// <summary>
      /// Starts as the bound VM parameter and is replaced by the merged array during record
      /// validation, so derived cmdlets read the resolved VMs here.
      /// </summary>
      protected VirtualMachine[] _vm;
      protected VMGuest[] _vmGuest;

      private VIServer[] _server;

      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      [Parameter(ValueFromPipeline = true)]
      public VMGuest[] VMGuest
      {
         get { return _vmGuest; }
         set { _vmGuest = value; }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Validate and cache VM parameter
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The base validation runs first, and its return value is not used.
         base.TryValidateParameterListEx_OnProcessRecord();
         var vmList = new List<VirtualMachine>();

         if (_vm != null)
         {
            vmList.AddRange(_vm);
         }

         if (_vmGuest != null)
         {
            // ConvertToVersion gives the interop view, which exposes the Client and VmId used for
            // the lookup.
            foreach (VMGuestInterop vmGuest in _vmGuest.ConvertToVersion<VMGuestInterop>())
            {
               try
               {
                  // Each guest is queried on its own client with a one-element id array, so guests
                  // from different connections resolve against their own server.
                  vmList.AddRange(vmGuest.Client.InventoryService.GetVM(new string[] { vmGuest.VmId }, null, null, null, true, null, null).ToArray());
               }
               catch (VimException vimException)
               {
                  // A lookup failure is non-terminating, so one bad guest does not stop the
                  // remaining guests or the directly given VMs.
                  this.WriteNonTerminatingEventToUi(vimException);
               }
            }
         }

         // Duplicates are kept. For example, 2 VMs plus a guest of one of them gives an array of 3
         // entries.
         _vm = vmList.ToArray();

         // Empty input only writes a non-terminating error, and processing goes on with an empty
         // array.
         if (_vm.Length < 1)
         {
            this.WriteNonTerminatingEventToUi(ExceptionHelper.CreateClientSideException(
                "Core_GetVmGuestInfoBaseCmdlet_ValidateParameters_MandatoryParameters",
                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                null,
                null,
                typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                ResourceHelper.ResourceService,
                null,
                new object[0]));
         }

         return true;
      }

      protected override void GetMoListFromCmdletParameter(
          out IList<VIObjectCoreInterop> moList,
          out string parameterName, out bool isScalarCmdlet)
      {
         moList = _vm.ConvertToVersion<VIObjectCoreInterop>();
         parameterName = "VM";
         // The list may hold several VMs, so the cmdlet is not flagged as scalar.
         isScalarCmdlet = false;
      }
   }
}
