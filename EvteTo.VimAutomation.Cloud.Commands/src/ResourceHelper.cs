/*
 * Exposes a single static ResourceService bound to the Strings resources embedded in this
 * assembly.
 */
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Cloud.Commands
{
   using Resources;
   internal static class ResourceHelper
   {
      private static ResourceService _resourceService = new ResourceService("EvteTo.VimAutomation.Cloud.Commands.Resources.Strings",
            Assembly.GetExecutingAssembly());

      public static ResourceService ResourceService
      {
         get { return _resourceService; }
      }
   }
}
