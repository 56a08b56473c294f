using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Util
{
   /// <summary>
   /// Read-only view of a dictionary that still gives its holder the dictionary it wraps.
   /// </summary>
   public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
   {
      private readonly Dictionary<TKey, TValue> _sourceDictionary;

      public ReadOnlyDictionary(Dictionary<TKey, TValue> dictionary)
         : base(dictionary)
      {
         _sourceDictionary = dictionary;
      }

      /// <summary>
      /// The wrapped dictionary.
      /// </summary>
      public Dictionary<TKey, TValue> SourceDictionary
      {
         get { return _sourceDictionary; }
      }
   }
}
