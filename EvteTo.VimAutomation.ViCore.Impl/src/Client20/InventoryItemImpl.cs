using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using VMInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VM;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// InventoryItemImpl defines the common properties of all objects in the vSphere inventory.
   /// </summary>
   public interface InventoryItemImpl
      : Types.InventoryItem
   {
      /// <summary>
      /// A dictionary of string key-value pairs representing
      /// all the custom fields set for this object
      /// </summary>
      IDictionary<string, string> CustomFields { get; }
   }
}
