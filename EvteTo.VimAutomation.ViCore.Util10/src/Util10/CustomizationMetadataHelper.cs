using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Util10Ps;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// What the services must read from the server for the extension properties of the session.
   /// </summary>
   public static class CustomizationMetadataHelper
   {
      /// <summary>
      /// The server property paths the extension properties of the type need; null when it has none.
      /// </summary>
      public static List<string> GetHintPathForType(Type type)
      {
         return CustomizationMetadataRepository.GetHintPaths(type);
      }
   }
}
