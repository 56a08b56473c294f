using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Objects found by name lookup, kept per connection, object type and context while the object
   /// cache is open.
   /// </summary>
   internal class ObnCache
   {
      private readonly Dictionary<string, List<NamedObjectInterop>> _cache = new Dictionary<string, List<NamedObjectInterop>>();

      public bool TryGetObjectList(VIAutomation client, Type type, object contextEntity, out List<NamedObjectInterop> result)
      {
         return _cache.TryGetValue(GetKey(client, type, contextEntity), out result);
      }

      public void InsertObjectList(VIAutomation client, Type type, object contextEntity, List<NamedObjectInterop> list)
      {
         _cache.Add(GetKey(client, type, contextEntity), list);
      }

      private static string GetKey(VIAutomation client, Type type, object contextEntity)
      {
         // A context object of the connection is known by its Uid; any other by its hash code.
         string contextId = client.ConnectionId;
         if (contextEntity is VIObjectCoreInterop)
         {
            contextId = ((VIObjectCoreInterop)contextEntity).Uid;
         }
         else if (contextEntity != null)
         {
            contextId = String.Format("{0}\\{1}", contextId, contextEntity.GetHashCode());
         }
         return String.Format("{0}::{1}", contextId, type.FullName);
      }
   }
}
