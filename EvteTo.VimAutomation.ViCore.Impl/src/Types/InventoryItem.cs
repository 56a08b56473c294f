using System.Collections.Generic;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Custom attribute values keyed by attribute name.
   /// </summary>
   public interface InventoryItem : VIObject
   {
      // A map that stores the custom attributes
      IDictionary<string, string> CustomFields { get; }
   }
}
