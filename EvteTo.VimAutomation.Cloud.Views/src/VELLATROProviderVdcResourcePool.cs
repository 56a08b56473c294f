/*
 * Resolves the resource pool to its vSphere view through InteropUtil.GetViewByRef on
 * ResourcePoolVimObjectRef. When that reference is unset, it returns null without making a lookup.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class VELLATROProviderVdcResourcePool : ViewBaseMirroredObject
   {
      object ViewBaseMirroredObject.GetVIView(string[] properties)
      {
         object vimObject = null;
         if (ResourcePoolVimObjectRef != null)
         {
            vimObject = InteropUtil.GetViewByRef(ResourcePoolVimObjectRef, this.Client, properties);
         }
         return vimObject;
      }
   }
}
