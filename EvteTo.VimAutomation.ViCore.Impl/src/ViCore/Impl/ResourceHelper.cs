/*
 * Exposes one shared ResourceService, created once when the class initializes, that looks up
 * strings in the Strings resources embedded in this assembly.
 */
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl
{
   internal static class ResourceHelper
   {
      private static readonly ResourceService _resourceService = new ResourceService(
         "EvteTo.VimAutomation.ViCore.Impl.Resources.Strings", Assembly.GetExecutingAssembly());

      public static ResourceService ResourceService
      {
         get { return _resourceService; }
      }
   }
}
