using System.Collections.Generic;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// A list that several threads may add to while another takes the items out; the cmdlet workers
   /// put their output here and the cmdlet writes it on the pipeline thread.
   /// </summary>
   public class ThreadSafeList
   {
      private readonly List<object> _items = new List<object>();

      public void Add(object item)
      {
         lock (_items)
         {
            _items.Add(item);
         }
      }

      public int Count
      {
         get
         {
            lock (_items)
            {
               return _items.Count;
            }
         }
      }

      /// <summary>
      /// Removes and returns every item added so far, oldest first.
      /// </summary>
      public List<object> TakeAll()
      {
         lock (_items)
         {
            List<object> result = new List<object>(_items);
            _items.Clear();
            return result;
         }
      }
   }
}
