using System.Collections.Generic;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// A dictionary of lists: Add appends the value to the key's list.
   /// </summary>
   public class KeyToListMap<TKey, TValue>
   {
      private readonly Dictionary<TKey, List<TValue>> _dictionary = new Dictionary<TKey, List<TValue>>();

      public void Add(TKey key, TValue value)
      {
         List<TValue> list;
         if (!_dictionary.TryGetValue(key, out list))
         {
            list = new List<TValue>();
            _dictionary.Add(key, list);
         }
         list.Add(value);
      }

      public Dictionary<TKey, List<TValue>> InternalDictionary
      {
         get { return _dictionary; }
      }
   }
}
