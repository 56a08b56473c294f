using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization
{
   /// <summary>
   /// The non-persistent (session only) customization specs of this process, by name.
   /// </summary>
   internal static class ClientSideOSCustomizationSpecRegistry
   {
      private static readonly Dictionary<string, OSCustomizationSpecInterop> s_specList =
         new Dictionary<string, OSCustomizationSpecInterop>();

      public static Dictionary<string, OSCustomizationSpecInterop> OSCustomizationSpecList
      {
         get { return s_specList; }
      }
   }
}
