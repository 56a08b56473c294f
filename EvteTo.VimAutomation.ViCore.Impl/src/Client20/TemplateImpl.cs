using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface TemplateImpl
      : Types.Template, InventoryItemImpl
   {
      /// <summary>
      /// Id of the folder that holds the template.
      /// </summary>
      string FolderId { get; }

      /// <summary>
      /// The ids for the Datastores used by this entity.
      /// </summary>
      string[] DatastoreIdList { get; }
   }
}
