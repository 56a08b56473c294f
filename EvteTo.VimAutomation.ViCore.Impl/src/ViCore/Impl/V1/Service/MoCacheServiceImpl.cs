/*
 * Caches inventory objects in a dictionary keyed by managed object reference, taking a lock on the
 * dictionary for every read, write, clear and invalidation. Keys compare by MoRef type and value
 * through MoCacheEqualityComparer, and string ids are converted to MoRefs before use. Invalidating
 * by type drops entries whose object implements the named interface.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public class MoCacheServiceImpl : MoCacheService
   {
      #region Service methods
      
      public void ClearCache()
      {
          lock (_moCache)
          {
              _moCache.Clear();
          }
      }

      public void AddToCache(string id, VIObjectInterop item)
      {
          // The string id is converted to a MoRef and stored through the overload below.
          AddToCache(InteropHelper.ConvertToMoRef(id), item);
      }
      public void AddToCache(ManagedObjectReference moRef, VIObjectInterop item)
      {
         lock (_moCache)
         {
            // Adds a new entry or overwrites the existing one, so the last write for a key wins.
            if (!_moCache.ContainsKey(moRef))
             _moCache.Add(moRef, item);
            
            else
             _moCache[moRef] = item;
         }
      }
      public VIObjectInterop GetFromCache(string id)
      {
          VIObjectInterop objInCache;
          // This read takes the same lock as the writes to the dictionary.
          lock (_moCache)
          {
              // Leaves objInCache null when the id is not cached.
              _moCache.TryGetValue(InteropHelper.ConvertToMoRef(id), out objInCache);
          }
          return objInCache;
      }
      public VIObjectInterop GetFromCache(ManagedObjectReference moRef)
      {
         VIObjectInterop objInCache;
         lock (_moCache)
         {
            _moCache.TryGetValue(moRef, out objInCache);
         }
         return objInCache;
      }
      /// <summary>
      /// A null array is ignored; each type is invalidated separately, taking the lock once per
      /// type.
      /// </summary>
      public void InvalidateCacheByType(Type[] types)
      {
         if (types != null)
         {
            foreach (var t in types)
            {
               this.InvalidateCacheByType(t);
            }
         }
      }

      #endregion

      #region Initialization

      public MoCacheServiceImpl(VimClient client)
      {
         // With this comparer, distinct MoRef instances with the same type and value share one
         // entry.
         this._moCache = new Dictionary<ManagedObjectReference, VIObjectInterop>(new MoCacheEqualityComparer());
      }

      #endregion

      #region Private helper methods

        public void InvalidateCacheByType(Type type)
        {
            // Keys are collected first because removing entries while enumerating the dictionary
            // would throw.
            List<ManagedObjectReference> keyList = new List<ManagedObjectReference>();

            lock (_moCache)
            {
                foreach (var item in this._moCache)
                {
                    // Matches by the full name of an interface implemented by the cached object's
                    // runtime type.
                    if (item.Value.GetType().GetInterface(type.FullName) != null)
                    {
                        keyList.Add(item.Key);
                    }
                }

                // The removal runs under the same lock as the scan, so no other writer changes the
                // dictionary in between.
                foreach (var key in keyList)
                {
                    this._moCache.Remove(key);
                }
            }
        }
      #endregion

      #region Private class variables
      private readonly Dictionary<ManagedObjectReference, VIObjectInterop> _moCache;
      #endregion

   }
}
