using System.Collections;
using System.Collections.Generic;
using System;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Types.V1;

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
      public static T ConvertToVersion<T>(this object obj)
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
      public static List<T> ConvertToVersion<T>(this IEnumerable objList)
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

      /// <summary>
      /// Splits an object id of the form "Type-Value" at its first dash; an id without a dash is a
      /// bare value without a type (as InteropHelper writes a reference without a type back).
      /// </summary>
      public static void GetTypeAndValueById(string id, out string type, out string value)
      {
         int dash = id == null ? -1 : id.IndexOf('-');
         if (id != null && dash < 0)
         {
            type = null;
            value = id;
            return;
         }
         if (dash <= 0 || dash == id.Length - 1)
         {
            throw new ArgumentException(String.Format("'{0}' is not an object id of the form Type-Value.", id), "id");
         }
         type = id.Substring(0, dash);
         value = id.Substring(dash + 1);
      }

      /// <summary>
      /// Whether two objects come from the same connection (the connection part of their Uids).
      /// </summary>
      public static bool ClientEquals(object first, object second)
      {
         VIObjectCore a = first as VIObjectCore;
         VIObjectCore b = second as VIObjectCore;
         return a != null && b != null
            && String.Equals(DistinguishedName.GetConnectionDn(a.Uid), DistinguishedName.GetConnectionDn(b.Uid), StringComparison.OrdinalIgnoreCase);
      }
   }
}
