using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Groups objects by the connection (client) their Uid belongs to.
   /// </summary>
   internal static class ClientMapper
   {
      /// <summary>
      /// The objects by connection id, each list in the order given.
      /// </summary>
      public static Dictionary<string, List<T>> GetMosByClient<T>(IEnumerable<T> mos) where T : VIObjectCore
      {
         var result = new Dictionary<string, List<T>>();
         foreach (T mo in mos)
         {
            string connectionId = DistinguishedName.GetConnectionDn(mo.Uid);
            List<T> list;
            if (!result.TryGetValue(connectionId, out list))
            {
               list = new List<T>();
               result.Add(connectionId, list);
            }
            list.Add(mo);
         }
         return result;
      }
   }
}
