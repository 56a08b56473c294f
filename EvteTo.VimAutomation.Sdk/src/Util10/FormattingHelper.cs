using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Text forms of object lists for messages.
   /// </summary>
   public static class FormattingHelper
   {
      /// <summary>
      /// The names joined with ", ".
      /// </summary>
      public static string NamesToString(IEnumerable<NamedObject> namedObjects)
      {
         return namedObjects == null ? string.Empty : string.Join(", ", namedObjects.Where(o => o != null).Select(o => o.Name));
      }

      /// <summary>
      /// The items' text forms joined with ", ".
      /// </summary>
      public static string EnumerableToString(this IEnumerable items)
      {
         return items == null ? string.Empty : string.Join(", ", items.Cast<object>().Select(o => o == null ? string.Empty : o.ToString()));
      }

      /// <summary>
      /// The datastore name in volume form, "[name]", as datastore paths start with it.
      /// </summary>
      public static string GetVolumeName(string datastoreName)
      {
         return datastoreName == null ? null : "[" + datastoreName + "]";
      }
   }
}
