/*
 * Looks up strings by name from the assembly's embedded Strings resources through one shared
 * ResourceManager.
 */
using System.Reflection;
using System.Resources;

namespace EvteTo.VimAutomation.License.Utils
{
    public class ResourceHelper
    {
        private static readonly ResourceManager _resourceManager = new ResourceManager("EvteTo.VimAutomation.License.Resources.Strings", Assembly.GetExecutingAssembly());

        public static string GetString(string name)
        {
            // Uses the current UI culture and returns null when no resource has that name.
            return _resourceManager.GetString(name);
        }
    }
}
