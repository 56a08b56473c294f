using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Inventory
{
    /// <summary>
    /// A virtual machine marked as a template.
    /// </summary>
    public interface Template : InventoryItem, VIObject, ExtensionData, DatastoreManagement.DatastoreUser
    {
        string FolderId { get; }
    }
}
