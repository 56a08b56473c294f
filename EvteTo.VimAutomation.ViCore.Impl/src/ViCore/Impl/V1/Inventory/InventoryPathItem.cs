/*
 * An inventory object that also records the id of its parent, built either from a managed object
 * reference or from a string id converted through InteropHelper.ConvertToMoRef; both routes pass
 * InventoryPathItem as the type name to the base class.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Client20;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
    public class InventoryPathItem : VIObjectImpl, Client20.InventoryPathItem
    {
        private readonly string _parentId;

        internal InventoryPathItem(EvteTo.Vim.ManagedObjectReference moRef, string name, VIAutomation client, string parentId)
        : base(moRef, name, "InventoryPathItem", client)
        {
            _parentId = parentId;
        }

        internal InventoryPathItem(string id, string name, VIAutomation client, string parentId)
            : this(InteropHelper.ConvertToMoRef(id), name, client, parentId)
        {
        }

        public string ParentId
        {
            get { return _parentId; }
        }
    }
}
