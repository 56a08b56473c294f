// Stand-in for the Vim server (in-process): reads and writes property paths such as "summary.runtime.powerState" by reflection, written from the callers in this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace EvteTo.Vim.Server
{
   /// <summary>Dotted property paths over view and data objects, matched without regard to case.</summary>
   internal static class PropertyPath
   {
      private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

      public static PropertyInfo Find(Type type, string name)
      {
         // A resource pool's child pools are "resourcePool" on the server; C# names the property apart from its class.
         if (typeof(ResourcePool).IsAssignableFrom(type) && name.Equals("resourcePool", StringComparison.OrdinalIgnoreCase)) name = "ChildResourcePool";
         try { return type.GetProperty(name, Flags); }
         catch (AmbiguousMatchException)
         {
            // A derived class may hide a base property of the same name: take the most derived one.
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
               if (p.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && p.DeclaringType == type) return p;
            }
            return Find(type.BaseType, name);
         }
      }


      /// <summary>The value at the path, or null when a step is unset or unknown.</summary>
      public static object GetValue(object obj, string path)
      {
         foreach (var step in path.Split('.'))
         {
            if (obj == null) return null;
            // A step "name[\"key\"]" picks the element of an array whose key is that (a reference's value).
            var open = step.IndexOf('[');
            var part = open < 0 ? step : step.Substring(0, open);
            var prop = Find(obj.GetType(), part);
            if (prop == null || prop.GetIndexParameters().Length > 0) return null;
            obj = prop.GetValue(obj);
            if (open >= 0) obj = ElementByKey(obj as IEnumerable, step.Substring(open + 1).TrimEnd(']').Trim('"'));
         }
         return obj;
      }

      private static object ElementByKey(IEnumerable items, string key)
      {
         if (items == null) return null;
         foreach (var item in items)
         {
            var k = item == null ? null : GetValue(item, "key");
            if (k != null && (k is ManagedObjectReference ? ((ManagedObjectReference)k).Value : k.ToString()) == key) return item;
         }
         return null;
      }

      /// <summary>Sets the value at the path, creating the objects on the way; a step or value the data classes cannot hold is left out.</summary>
      public static void SetValue(object obj, string path, object value)
      {
         var parts = path.Split('.');
         for (int i = 0; i < parts.Length; i++)
         {
            var prop = Find(obj.GetType(), parts[i]);
            if (prop == null) return;
            if (i == parts.Length - 1)
            {
               if (!prop.CanWrite) return;
               object converted;
               try { converted = Convert(value, prop.PropertyType); }
               catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException || e is OverflowException)
               {
                  return;
               }
               prop.SetValue(obj, converted);
               return;
            }
            var next = prop.GetValue(obj);
            if (next == null)
            {
               if (!prop.CanWrite || prop.PropertyType.IsAbstract || prop.PropertyType.GetConstructor(Type.EmptyTypes) == null) return;
               next = Activator.CreateInstance(prop.PropertyType);
               prop.SetValue(obj, next);
            }
            obj = next;
         }
      }

      private static object Convert(object value, Type type)
      {
         if (value == null || type.IsInstanceOfType(value)) return value;
         var under = Nullable.GetUnderlyingType(type) ?? type;
         if (under.IsInstanceOfType(value)) return value;
         if (type.IsArray && value is IEnumerable)
         {
            var list = new List<object>();
            foreach (var o in (IEnumerable)value) list.Add(o);
            var arr = Array.CreateInstance(type.GetElementType(), list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
            return arr;
         }
         if (under.IsEnum) return value is string ? Enum.Parse(under, (string)value, true) : Enum.ToObject(under, value);
         return System.Convert.ChangeType(value, under);
      }

      /// <summary>A deep copy of a data value, so that client and server never share objects.</summary>
      public static object Clone(object value)
      {
         if (value == null) return null;
         var type = value.GetType();
         if (type.IsPrimitive || type.IsEnum || value is string || value is DateTime || value is decimal || value is Type) return value;
         if (value is Array)
         {
            var src = (Array)value;
            var arr = Array.CreateInstance(type.GetElementType(), src.Length);
            for (int i = 0; i < src.Length; i++) arr.SetValue(Clone(src.GetValue(i)), i);
            return arr;
         }
         if (value is ViewBase || value is Exception || type.GetConstructor(Type.EmptyTypes) == null) return value;
         var copy = Activator.CreateInstance(type);
         foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) p.SetValue(copy, Clone(p.GetValue(value)));
         }
         foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
         {
            if (!f.IsInitOnly) f.SetValue(copy, Clone(f.GetValue(value)));
         }
         return copy;
      }

      /// <summary>The names of the properties an object of this view type carries (all but Client and MoRef).</summary>
      public static IEnumerable<PropertyInfo> ViewProperties(Type viewType)
      {
         foreach (var p in viewType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            if (p.Name == "Client" || p.Name == "MoRef" || !p.CanRead || p.GetIndexParameters().Length > 0) continue;
            if (p.DeclaringType == typeof(ViewBase)) continue;
            yield return p;
         }
      }
   }
}
