using System.Collections;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Converts objects between their types and interop versions.
   /// </summary>
   public static class MoHelper
   {
      /// <summary>
      /// The object as T: through VersionedObjectInterop when it is one, else by cast. Null stays null.
      /// </summary>
      public static T ConvertToVersion<T>(object obj)
      {
         if (obj == null)
         {
            return default(T);
         }
         VersionedObjectInterop versioned = obj as VersionedObjectInterop;
         if (versioned != null && !(obj is T))
         {
            return versioned.ConvertToVersion<T>();
         }
         return (T)obj;
      }

      /// <summary>
      /// Every item converted as above (null for null).
      /// </summary>
      public static List<T> ConvertToVersion<T>(IEnumerable objList)
      {
         if (objList == null)
         {
            return null;
         }
         List<T> result = new List<T>();
         foreach (object obj in objList)
         {
            result.Add(ConvertToVersion<T>(obj));
         }
         return result;
      }
   }
}
