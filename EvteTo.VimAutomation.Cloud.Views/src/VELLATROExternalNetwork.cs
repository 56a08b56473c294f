/*
 * Lets the external network resolve to its vSphere port group view through
 * InteropUtil.GetViewByType, and returns null without a lookup when no port group reference is
 * set.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class VELLATROExternalNetwork : ViewBaseMirroredObject
   {
      object ViewBaseMirroredObject.GetVIView(string[] properties)
      {
         object vimObject = null;

         if (VimPortGroupRef != null)
         {
            vimObject = InteropUtil.GetViewByType(VimPortGroupRef, this.Client, properties);
         }

         return vimObject;
      }
   }
}
