using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>Client20 interface class for InventoryPathItem</summary>
   public interface InventoryPathItem
       : Types.VIObject
   {
      /// <summary>
      /// The parent id for the item
      /// </summary>
      String ParentId { get; }
   }
}
