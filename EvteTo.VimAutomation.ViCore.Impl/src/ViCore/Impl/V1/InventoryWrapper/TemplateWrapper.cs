/*
 * Wraps a template in a new, fully loaded TemplateImpl whose values come from the item's
 * properties, and keeps the original item for AsDefaultFormat.
 */
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using ManagedObjectReference = EvteTo.Vim.ManagedObjectReference;
using Template = EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.TemplateImpl;
using TemplateWrapperDefaultImpl = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Template;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class TemplateWrapper : Template, Interop.V1.InventoryWrapper
   {
      private readonly InventoryItem _baseObject;
      /// <summary>
      /// Takes TemplateInterop so that the explicitly implemented HostId is reachable. The other
      /// values come from casting the same item to the object, datastore user, inventory item and
      /// extension data interfaces, so it must implement each of them.
      /// </summary>
      public TemplateWrapper(TemplateInterop item)
         : base(((Sdk.Types.V1.VIObject)item).Id, ((Sdk.Types.V1.VIObject)item).Name, item.HostId, item.FolderId, ((Types.V1.DatastoreManagement.DatastoreUser)item).DatastoreIdList,
         (VimClient)((VIObjectCoreInterop)item).Client, (Dictionary<string, string>)((Util.ReadOnlyDictionary<string, string>)((InventoryItem)item).CustomFields).SourceDictionary, (Vim.VirtualMachine)((Types.V1.ExtensionData)item).ExtensionData) 
      {
         _baseObject = item;
      }

      /// <summary>
      /// Returns the original item, not this wrapper, cast to the public Template type.
      /// </summary>
      public TemplateWrapperDefaultImpl AsDefaultFormat { [DebuggerStepThrough] get { return (TemplateWrapperDefaultImpl)_baseObject; } }
   }
}
