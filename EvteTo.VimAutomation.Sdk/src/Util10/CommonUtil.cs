using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Helpers on collections, streams, enums, secure strings and wildcard filters.
   /// </summary>
   public static class CommonUtil
   {
      /// <summary>
      /// True for null, an empty string and an empty collection or sequence.
      /// </summary>
      public static bool IsEmpty(this object obj)
      {
         if (obj == null)
         {
            return true;
         }
         string text = obj as string;
         if (text != null)
         {
            return text.Length == 0;
         }
         ICollection collection = obj as ICollection;
         if (collection != null)
         {
            return collection.Count == 0;
         }
         IEnumerable enumerable = obj as IEnumerable;
         if (enumerable != null)
         {
            return !enumerable.GetEnumerator().MoveNext();
         }
         return false;
      }

      /// <summary>
      /// An empty list for null; else the list itself.
      /// </summary>
      public static List<T> NullToDefault<T>(this List<T> list)
      {
         return list ?? new List<T>();
      }

      public static T[] NullToDefault<T>(this T[] array)
      {
         return array ?? new T[0];
      }

      public static IList<T> NullToDefault<T>(this IList<T> list)
      {
         return list ?? new List<T>();
      }

      /// <summary>
      /// A new T for null; else the value itself.
      /// </summary>
      public static T NullToDefault<T>(T value) where T : class, new()
      {
         return value ?? new T();
      }

      /// <summary>
      /// Casts every item to TTo (null for null input).
      /// </summary>
      public static List<TTo> DowncastList<TFrom, TTo>(this IEnumerable<TFrom> list)
      {
         if (list == null)
         {
            return null;
         }
         List<TTo> result = new List<TTo>();
         foreach (TFrom item in list)
         {
            result.Add(item == null ? default(TTo) : (TTo)(object)item);
         }
         return result;
      }

      public static List<TTo> UpcastList<TFrom, TTo>(this IEnumerable<TFrom> list)
      {
         if (list == null)
         {
            return null;
         }
         List<TTo> result = new List<TTo>();
         foreach (TFrom item in list)
         {
            result.Add((TTo)(object)item);
         }
         return result;
      }

      public static IEnumerable<TTo> UpcastStream<TFrom, TTo>(this IEnumerable<TFrom> stream)
      {
         if (stream == null)
         {
            yield break;
         }
         foreach (TFrom item in stream)
         {
            yield return (TTo)(object)item;
         }
      }

      public static IEnumerable<TTo> DowncastStream<TFrom, TTo>(this IEnumerable<TFrom> stream)
      {
         if (stream == null)
         {
            yield break;
         }
         foreach (TFrom item in stream)
         {
            yield return item == null ? default(TTo) : (TTo)(object)item;
         }
      }

      public static T[] CollectStreamToArray<T>(this IEnumerable<T> stream)
      {
         return stream == null ? new T[0] : stream.ToArray();
      }

      public static List<T> CollectStreamToList<T>(this IEnumerable<T> stream)
      {
         return stream == null ? new List<T>() : stream.ToList();
      }

      public static IEnumerable<T> ConcatenateIterators<T>(params IEnumerable<T>[] streams)
      {
         foreach (IEnumerable<T> stream in streams)
         {
            if (stream == null)
            {
               continue;
            }
            foreach (T item in stream)
            {
               yield return item;
            }
         }
      }

      public static List<T> CreateSingleElementList<T>(this T element)
      {
         return new List<T> { element };
      }

      public static List<T> ConvertToList<T>(this IEnumerable<T> items)
      {
         return items == null ? new List<T>() : new List<T>(items);
      }

      /// <summary>
      /// The distinct items, in first-seen order.
      /// </summary>
      public static List<T> Unique<T>(this IEnumerable<T> items)
      {
         return items == null ? new List<T>() : items.Distinct().ToList();
      }

      /// <summary>
      /// The distinct items that both sequences hold (its caller, Set-VMHostAccount, asks whether a
      /// name is both assigned and unassigned).
      /// </summary>
      public static List<T> Union<T>(IEnumerable<T> first, IEnumerable<T> second)
      {
         return (first ?? new T[0]).Intersect(second ?? new T[0]).ToList();
      }

      /// <summary>
      /// The items of the first sequence that are also in the second.
      /// </summary>
      public static T[] Section<T>(IEnumerable<T> first, IEnumerable<T> second)
      {
         return Section(first, second, (x, y) => Equals(x, y));
      }

      public static T[] Section<T>(IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> equals)
      {
         if (first == null || second == null)
         {
            return new T[0];
         }
         List<T> others = second.ToList();
         return first.Where(x => others.Any(y => equals(x, y))).ToArray();
      }

      public static string[] ToArrayOfStrings<T>(IEnumerable<T> items)
      {
         return items == null ? new string[0] : items.Select(item => item == null ? null : item.ToString()).ToArray();
      }

      /// <summary>
      /// The enum value of T whose name equals the name of the given value (case ignored).
      /// </summary>
      public static T ConvertEnumNameBased<T>(this object value)
      {
         Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
         if (value == null)
         {
            return default(T);
         }
         return (T)Enum.Parse(type, value.ToString(), true);
      }

      public static bool IsNullable(Type type)
      {
         return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
      }

      /// <summary>
      /// The "major.minor" number at the start of a server API version ("4.1", "5.0 U1" ...).
      /// </summary>
      public static float ParseViApiVersion(string apiVersion)
      {
         Match match = Regex.Match(apiVersion ?? string.Empty, @"^\s*\d+(\.\d+)?");
         if (!match.Success)
         {
            throw new FormatException(string.Format("'{0}' is no API version.", apiVersion));
         }
         return float.Parse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
      }

      public static decimal ConvertMBToKB(this decimal megabytes)
      {
         return megabytes * 1024;
      }

      /// <summary>
      /// The allowed value equal to the given one (case ignored); null when none.
      /// </summary>
      public static string GetMatchingString(IEnumerable<string> allowedValues, string value)
      {
         return allowedValues.FirstOrDefault(allowed => string.Equals(allowed, value, StringComparison.OrdinalIgnoreCase));
      }

      public static string ConvertSecureStringToString(this SecureString secureString)
      {
         if (secureString == null)
         {
            return null;
         }
         IntPtr pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
         try
         {
            return Marshal.PtrToStringUni(pointer);
         }
         finally
         {
            Marshal.ZeroFreeGlobalAllocUnicode(pointer);
         }
      }

      public static SecureString ConvertStringToSecureString(string value)
      {
         if (value == null)
         {
            return null;
         }
         SecureString result = new SecureString();
         foreach (char c in value)
         {
            result.AppendChar(c);
         }
         result.MakeReadOnly();
         return result;
      }

      /// <summary>
      /// A one-way hash of the value that stays the same across restarts, so that usage reports
      /// never hold names (0 for null).
      /// </summary>
      public static int GetHashForUsageReporting(string value)
      {
         if (value == null)
         {
            return 0;
         }
         byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(value.ToLowerInvariant()));
         return BitConverter.ToInt32(hash, 0);
      }

      /// <summary>
      /// The name with every character that a file name may not hold replaced by '_'.
      /// </summary>
      public static string GetSafeFileName(string name)
      {
         char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { ':', '\\', '/', '*', '?', '"', '<', '>', '|' }).ToArray();
         StringBuilder result = new StringBuilder(name.Length);
         foreach (char c in name)
         {
            result.Append(invalid.Contains(c) ? '_' : c);
         }
         return result.ToString();
      }

      public static List<WildcardPattern> CreateMatcher(IEnumerable<string> patterns)
      {
         return Util10Ps.CommonUtil.CreateMatcher(patterns);
      }

      public static bool MatchAny(IEnumerable<WildcardPattern> matchers, string value)
      {
         return Util10Ps.CommonUtil.MatchAny(matchers, value);
      }

      public static bool MatchAny(this IEnumerable<string> patterns, string value)
      {
         return Util10Ps.CommonUtil.MatchAny(patterns, value);
      }

      /// <summary>
      /// The items whose named property matches any of the patterns (wildcards, case ignored);
      /// all items when no pattern is given.
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(this IEnumerable<T> stream, string propertyName, IEnumerable<string> patterns, bool exactMatch = false)
      {
         if (stream == null)
         {
            return new T[0];
         }
         if (IsEmpty(patterns))
         {
            return stream;
         }
         List<string> patternList = patterns.ToList();
         List<WildcardPattern> matchers = CreateMatcher(patternList);
         return stream.Where(item =>
         {
            object value = GetPropertyValue(item, propertyName);
            string text = value == null ? null : value.ToString();
            return exactMatch
               ? patternList.Any(p => string.Equals(p, text, StringComparison.OrdinalIgnoreCase))
               : MatchAny(matchers, text);
         }).ToList();
      }

      /// <summary>
      /// The items whose field matches any of the patterns; every pattern that matches nothing is
      /// reported as an error with the message notFoundMessage gives (when given).
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(this IEnumerable<T> stream, ItemFilterField<T> field, IEnumerable<string> patterns,
         Func<string, string> notFoundMessage = null)
      {
         List<T> items = stream == null ? new List<T>() : stream.ToList();
         if (IsEmpty(patterns))
         {
            return items;
         }
         List<T> result = new List<T>();
         foreach (string pattern in patterns)
         {
            WildcardPattern matcher = new WildcardPattern(pattern, WildcardOptions.IgnoreCase);
            List<T> matched = items.Where(item => matcher.IsMatch(field.GetValue(item) ?? string.Empty)).ToList();
            foreach (T item in matched)
            {
               if (!result.Contains(item))
               {
                  result.Add(item);
               }
            }
            if (matched.Count == 0 && notFoundMessage != null && !WildcardPattern.ContainsWildcardCharacters(pattern))
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(new VimException(
                  "Core_CommonUtil_FilterStream_ObjectNotFound", ErrorCategory.ObjectNotFound, notFoundMessage(pattern),
                  VimExceptionSeverity.NonTerminating, pattern));
            }
         }
         return result;
      }

      /// <summary>
      /// The items for which every field matches one of its patterns (fields without patterns
      /// match all).
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(this IEnumerable<T> stream, params ItemFilterField<T>[] fields)
      {
         List<T> items = stream == null ? new List<T>() : stream.ToList();
         foreach (ItemFilterField<T> field in fields)
         {
            if (IsEmpty(field.Patterns))
            {
               continue;
            }
            List<WildcardPattern> matchers = CreateMatcher(field.Patterns);
            items = items.Where(item => MatchAny(matchers, field.GetValue(item))).ToList();
         }
         return items;
      }

      /// <summary>
      /// Builds a T from each retrieved object content (Obj and PropSet) whose object is a T or of a
      /// type derived from it: the object reference goes to MoRef and each property value to the
      /// property of T at the same path (names case ignored). Null for a null list.
      /// </summary>
      public static List<T> DeserializeToBase<T>(IEnumerable contentList) where T : new()
      {
         if (contentList == null)
         {
            return null;
         }
         List<T> result = new List<T>();
         foreach (object content in contentList)
         {
            object moRef = GetPropertyValue(content, "Obj");
            string typeName = GetPropertyValue(moRef, "Type") as string;
            if (content == null || !IsOfType(typeof(T), typeName))
            {
               continue;
            }
            T item = new T();
            SetPropertyPath(item, "MoRef", moRef);
            IEnumerable propSet = GetPropertyValue(content, "PropSet") as IEnumerable;
            if (propSet != null)
            {
               foreach (object property in propSet)
               {
                  SetPropertyPath(item, GetPropertyValue(property, "Name") as string, GetPropertyValue(property, "Val"));
               }
            }
            result.Add(item);
         }
         return result;
      }

      private static bool IsOfType(Type baseType, string typeName)
      {
         if (string.IsNullOrEmpty(typeName))
         {
            return true;
         }
         Type type = baseType.Assembly.GetType(baseType.Namespace + "." + typeName, false, true);
         return type != null ? baseType.IsAssignableFrom(type) : string.Equals(baseType.Name, typeName, StringComparison.OrdinalIgnoreCase);
      }

      private static void SetPropertyPath(object target, string path, object value)
      {
         if (string.IsNullOrEmpty(path))
         {
            return;
         }
         string[] names = path.Split('.');
         for (int i = 0; target != null && i < names.Length; i++)
         {
            PropertyInfo property = target.GetType().GetProperty(names[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null || !property.CanWrite)
            {
               return;
            }
            if (i < names.Length - 1)
            {
               object next = property.GetValue(target, null);
               if (next == null && !property.PropertyType.IsAbstract && property.PropertyType.GetConstructor(Type.EmptyTypes) != null)
               {
                  next = Activator.CreateInstance(property.PropertyType);
                  property.SetValue(target, next, null);
               }
               target = next;
               continue;
            }
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value != null && !type.IsInstanceOfType(value))
            {
               value = type.IsEnum ? Enum.Parse(type, value.ToString(), true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            if (value != null || !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null)
            {
               property.SetValue(target, value, null);
            }
         }
      }

      private static object GetPropertyValue(object item, string propertyName)
      {
         if (item == null)
         {
            return null;
         }
         PropertyInfo property = item.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
         if (property == null)
         {
            foreach (Type type in item.GetType().GetInterfaces())
            {
               property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
               if (property != null)
               {
                  break;
               }
            }
         }
         return property == null ? null : property.GetValue(item, null);
      }

      /// <summary>
      /// A field of T to filter on: how to read it, its display name and the patterns it must match.
      /// </summary>
      public class ItemFilterField<T>
      {
         private readonly Func<T, string> _getter;
         private readonly string _name;
         private readonly IEnumerable<string> _patterns;

         public ItemFilterField(Func<T, string> getter, string name = null, IEnumerable<string> patterns = null)
         {
            _getter = getter;
            _name = name;
            _patterns = patterns;
         }

         public string Name { get { return _name; } }

         public IEnumerable<string> Patterns { get { return _patterns; } }

         public string GetValue(T item)
         {
            return _getter(item);
         }
      }
   }
}
