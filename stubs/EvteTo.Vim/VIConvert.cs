// Stand-in for the EvteTo.Vim client library: converts between its data objects and those of the generated internal API proxies, written from its callers in this project.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace EvteTo.Vim
{
   /// <summary>Copies an object into the class of the same name in another API namespace, property by property (names matched without case).</summary>
   public static class VIConvert
   {
      /// <summary>The EvteTo.Vim object matching a proxy object.</summary>
      public static object ToVim(object value)
      {
         return Convert(value, "EvteTo.Vim");
      }

      /// <summary>The InternalVimApi_50 proxy object matching an EvteTo.Vim object (the callers' InternalVimApi_50 is InternalVimApi_51).</summary>
      public static object ToVim50(object value)
      {
         return Convert(value, "InternalVimApi_51");
      }

      private static Type Find(string ns, string name)
      {
         var full = ns + "." + name;
         foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
         {
            var t = asm.GetType(full, false);
            if (t != null) return t;
         }
         return null;
      }

      private static object Convert(object value, string ns)
      {
         if (value == null) return null;
         var type = value.GetType();
         if (type.IsPrimitive || value is string || value is DateTime || value is decimal) return value;
         if (type.IsEnum)
         {
            var target = Find(ns, type.Name);
            return target != null && target.IsEnum ? Enum.Parse(target, value.ToString(), true) : value;
         }
         if (value is Array)
         {
            var src = (Array)value;
            var elementType = Find(ns, type.GetElementType().Name) ?? type.GetElementType();
            var arr = Array.CreateInstance(elementType, src.Length);
            for (int i = 0; i < src.Length; i++) arr.SetValue(Convert(src.GetValue(i), ns), i);
            return arr;
         }
         var to = Find(ns, type.Name);
         if (to == null || to.IsAbstract || to.GetConstructor(Type.EmptyTypes) == null) return value;
         var result = Activator.CreateInstance(to);
         var targets = to.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
         foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
            var target = targets.FirstOrDefault(t => t.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
            if (target == null) continue;
            var v = Convert(p.GetValue(value), ns);
            if (v == null || target.PropertyType.IsInstanceOfType(v)) target.SetValue(result, v);
            else if ((Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType).IsInstanceOfType(v)) target.SetValue(result, v);
         }
         return result;
      }
   }
}
