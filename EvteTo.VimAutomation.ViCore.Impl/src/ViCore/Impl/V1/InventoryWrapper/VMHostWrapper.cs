/*
 * Wraps an existing host object. It copies all of that object's values into a fully initialized
 * VMHostImpl and keeps the original, so AsDefaultFormat can hand it back as VMHost.
 */
using System.Collections.Generic;

using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class VMHostWrapper : VMHostImpl, EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      private readonly InventoryItem _baseObject;

      /// <summary>
      /// Reading the item's properties triggers its Initialize if needed. The maintenance flag is
      /// derived from ConnectionState, which already holds Maintenance, so the base constructor
      /// keeps the state as is. item.MemoryUsageMB resolves to the public decimal property here,
      /// not the int interface one, so no rounding occurs. CustomFields must be a
      /// ReadOnlyDictionary, or the cast throws.
      /// </summary>
      public VMHostWrapper(VMHostImpl item) : base(item.Id, item.Name, item.ConnectionState,
                                                    item.ConnectionState == VMHostState.Maintenance, item.PowerState, (VimClient)((VIObjectCoreInterop)item).Client,
                                                    ((DatastoreUser)item).DatastoreIdList,
                                                    (Dictionary<string, string>)((ReadOnlyDictionary<string, string>)item.CustomFields).SourceDictionary,
                                                    item.VMSwapfilePolicy, 
                                                    item.VMSwapfileDatastoreId, item.ParentId, item.ParentComputeResourceId,
                                                    item.DatastoreSystemId, item.StorageSystemId,
                                                    item.Manufacturer, item.Model, item.CpuInfoCores, item.CpuInfoMhz, item.CpuUsageMhz,
                                                    item.MemorySizeB, item.MemoryUsageMB, item.ProcessorType, item.HyperthreadingActive,
                                                    item.TimeZone, item.Version, item.Build, item.ApiVersion, (HostSystem)item.ExtensionData)
      {
         _baseObject = item;
      }

      /// <summary>
      /// Returns the wrapped original, not this copy. The cast throws if that object does not
      /// implement VMHost.
      /// </summary>
      public VMHost AsDefaultFormat
      {
         get
         {
            return (VMHost)_baseObject;
         }
      }
   }
}
