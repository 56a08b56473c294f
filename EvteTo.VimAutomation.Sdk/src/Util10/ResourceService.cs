using System.Globalization;
using System.Reflection;
using System.Resources;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Reads the strings of one resource file of an assembly.
   /// </summary>
   public class ResourceService
   {
      private readonly ResourceManager _resourceManager;

      public ResourceService(string baseName, Assembly assembly)
      {
         _resourceManager = new ResourceManager(baseName, assembly);
      }

      /// <summary>
      /// The string of the key in the current UI culture; null when the key is missing.
      /// </summary>
      public string GetString(string key)
      {
         return _resourceManager.GetString(key, CultureInfo.CurrentUICulture);
      }
   }
}
