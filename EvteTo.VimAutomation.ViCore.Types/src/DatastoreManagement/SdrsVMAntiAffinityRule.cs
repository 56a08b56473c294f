/*
 * Wraps a non-empty array of virtual machines as an advanced option. The constructor rejects null
 * or zero-length input, and VM returns the stored array, not a copy.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
   public class SdrsVMAntiAffinityRule : AdvancedOption
   {
      private readonly VirtualMachine[] _vm;

      public SdrsVMAntiAffinityRule(params VirtualMachine[] vm)
      {
         if (vm == null || vm.Length == 0)
         {
            throw new System.ArgumentException("vm cannot be empty.", nameof(vm));
         }
         _vm = vm;
      }

      public VirtualMachine[] VM => _vm;
   }
}
