using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// A view that remembers the address it was retrieved from (set by CloudClient.GetView).
   /// </summary>
   public interface IOriginalHref
   {
      String OriginalHref { get; set; }
   }
}
