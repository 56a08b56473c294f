/*
 * Keeps a process-wide table of extension properties, keyed by object interface type and then by
 * property name, guarded by one lock. Registration checks the names against the exported
 * interfaces of the VIServer assembly and stores either a script block or a path into the object's
 * ExtensionData. Lookups merge each type's own properties with those of its base types and
 * interfaces, and the most derived declaration wins. WrapObject applies the merged set to an
 * outgoing object. GetHintPaths turns the stored hint paths into lower-camel server property
 * paths. Each public method takes the lock itself; the private GetProperties relies on its caller
 * to hold it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Util10Ps
{
   /// <summary>
   /// The extension properties of the session (New/Get/Remove-VIProperty): a property registered on
   /// an object type has its value from a script block or from a path into the object's extension
   /// data (with Min, Max or Avg segments over collections); objects of an extended type are written
   /// wrapped with these properties.
   /// </summary>
   public static class CustomizationMetadataRepository
   {
      /// <summary>
      /// Path segments with these names, case ignored, are treated as reductions, not as property
      /// names.
      /// </summary>
      private static readonly string[] AggregatingFunctions = { "Min", "Max", "Avg" };

      /// <summary>
      /// Guards _properties. Every read or write of the table happens inside lock(_sync).
      /// </summary>
      private static readonly object _sync = new object();

      /// <summary>
      /// Declaring type → property name → definition.
      /// </summary>
      private static readonly Dictionary<Type, Dictionary<string, ExtensionProperty>> _properties =
         new Dictionary<Type, Dictionary<string, ExtensionProperty>>();

      /// <summary>
      /// The object types of the names (simple or full names, wildcards allowed); all of them when no
      /// names are given.
      /// </summary>
      public static List<Type> GetTypeListValidForExtending(IEnumerable<string> objectTypeNames)
      {
         // Only public interfaces of that assembly can be extended; classes are never candidates.
         List<Type> candidates = typeof(VIServer).Assembly.GetExportedTypes().Where(type => type.IsInterface).ToList();
         List<Type> result = new List<Type>();
         // A null list counts as "*", so every candidate is returned.
         foreach (string name in objectTypeNames ?? new[] { "*" })
         {
            List<Type> found = MatchTypes(candidates, name);
            if (found.Count == 0)
            {
               // One name that matches nothing aborts the call, even if earlier names matched.
               throw new VimException("Core_CustomizationMetadataRepository_GetTypeListValidForExtending_InvalidType",
                  ErrorCategory.InvalidArgument, string.Format("'{0}' is not an object type that can be extended.", name),
                  VimExceptionSeverity.Error, name);
            }
            // A type already added through an earlier name is skipped, so the result has no
            // duplicates and keeps first-seen order.
            result.AddRange(found.Where(type => !result.Contains(type)));
         }
         return result;
      }

      /// <summary>
      /// The extended object types of the names (simple or full names, wildcards allowed).
      /// </summary>
      public static List<Type> GetExtendedTypeList(IEnumerable<string> objectTypeNames)
      {
         List<Type> extended;
         lock (_sync)
         {
            // The snapshot is taken under the lock, and matching runs after it is released. A type
            // whose properties were all removed still has an empty dictionary, which Count > 0
            // leaves out.
            extended = _properties.Where(pair => pair.Value.Count > 0).Select(pair => pair.Key).ToList();
         }
         // Unlike GetTypeListValidForExtending, a null name list yields an empty list, not every
         // type.
         return (objectTypeNames ?? new string[0]).SelectMany(name => MatchTypes(extended, name)).Distinct().ToList();
      }

      public static VIProperty[] RegisterExtensionProperty(List<Type> typeList, string name, ScriptBlock value, string[] hintPath, bool force)
      {
         // The script's text becomes the shown value; a null script gives null text.
         return Register(typeList, name, value, value == null ? null : value.ToString(), hintPath, force);
      }

      public static VIProperty[] RegisterExtensionProperty(List<Type> typeList, string name, string valueFromExtensionProperty, string[] hintPath, bool force)
      {
         // For a path property, the stored value and the shown text are the same string.
         return Register(typeList, name, valueFromExtensionProperty, valueFromExtensionProperty, hintPath, force);
      }

      private static VIProperty[] Register(List<Type> typeList, string name, object value, string valueText, string[] hintPath, bool force)
      {
         List<VIProperty> result = new List<VIProperty>();
         lock (_sync)
         {
            foreach (Type type in typeList)
            {
               Dictionary<string, ExtensionProperty> properties;
               // Each type's dictionary is created on first use and ignores case, so "Size" and
               // "size" are the same property.
               if (!_properties.TryGetValue(type, out properties))
               {
                  properties = new Dictionary<string, ExtensionProperty>(StringComparer.OrdinalIgnoreCase);
                  _properties.Add(type, properties);
               }
               // Without force, an existing name throws. Types earlier in typeList have already
               // been updated at that point and stay updated.
               if (properties.ContainsKey(name) && !force)
               {
                  throw new VimException("Core_CustomizationMetadataRepository_RegisterExtensionProperty_Exists",
                     ErrorCategory.ResourceExists,
                     string.Format("The property '{0}' of the type '{1}' exists already; use Force to replace it.", name, type.Name),
                     VimExceptionSeverity.Error, name);
               }
               properties[name] = new ExtensionProperty(name, value, valueText, hintPath);
               // The returned VIProperty names the type as both the target and the declaring type.
               result.Add(ViCoreServiceFactory.ViCoreService.CreateVIProperty(name, type.Name, type.Name, valueText));
            }
         }
         return result.ToArray();
      }

      /// <summary>
      /// The properties of the types matching the names (all when there are none): those declared on
      /// each type and, unless declaredOnly, those inherited from its base types.
      /// </summary>
      public static List<VIProperty> GetExtensionProperty(IEnumerable<Type> typeList, string[] name, bool declaredOnly)
      {
         List<VIProperty> result = new List<VIProperty>();
         lock (_sync)
         {
            foreach (Type type in typeList ?? new Type[0])
            {
               // Unless declaredOnly is set, inherited properties come back too, with pair.Key as
               // their declaring type.
               foreach (KeyValuePair<Type, ExtensionProperty> pair in GetProperties(type, declaredOnly))
               {
                  // A null or empty name array selects every property; otherwise
                  // CommonUtil.MatchAny decides.
                  if (name == null || name.Length == 0 || Sdk.Util10.CommonUtil.MatchAny(name, pair.Value.Name))
                  {
                     result.Add(ViCoreServiceFactory.ViCoreService.CreateVIProperty(pair.Value.Name, type.Name, pair.Key.Name, pair.Value.ValueText));
                  }
               }
            }
         }
         return result;
      }

      public static void RemoveExtensionProperty(IEnumerable<Type> typeList, IEnumerable<string> name)
      {
         lock (_sync)
         {
            foreach (Type type in typeList ?? new Type[0])
            {
               Dictionary<string, ExtensionProperty> properties;
               if (_properties.TryGetValue(type, out properties))
               {
                  // Only properties declared directly on the given type are removed; properties
                  // inherited from a base type stay. ToList copies the keys first, because
                  // removing from a Dictionary while enumerating its keys throws.
                  foreach (string propertyName in properties.Keys.Where(key => Sdk.Util10.CommonUtil.MatchAny(name, key)).ToList())
                  {
                     properties.Remove(propertyName);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Removes the aggregating function segments (Min, Max, Avg) from the extension data path.
      /// </summary>
      public static void ExtractAggregatingFunction(ref string projection)
      {
         if (projection == null)
         {
            return;
         }
         // Case is ignored. For example, "Runtime.Items.Size.Avg" becomes "Runtime.Items.Size",
         // and a Min, Max or Avg segment in the middle is dropped as well.
         projection = string.Join(".", projection.Split('.').Where(segment => !IsAggregatingFunction(segment)));
      }

      public static bool IsTypeExtended(Type type)
      {
         lock (_sync)
         {
            // Properties inherited from interfaces or base types count, so a type with none
            // declared can still be extended.
            return GetProperties(type, false).Any();
         }
      }

      /// <summary>
      /// The object with its extension properties: script properties, and values read from its
      /// extension data.
      /// </summary>
      public static PSObject WrapObject(object obj)
      {
         // The object is wrapped before the properties are added, so the returned PSObject carries
         // the extension members.
         PSObject wrapped = PSObject.AsPSObject(obj);
         List<ExtensionProperty> properties;
         lock (_sync)
         {
            // Properties are looked up for the runtime type of the object and copied out, so the
            // script and path work below runs outside the lock.
            properties = GetProperties(obj.GetType(), false).Select(pair => pair.Value).ToList();
         }
         foreach (ExtensionProperty property in properties)
         {
            if (wrapped.Properties[property.Name] != null)
            {
               // An existing member of the same name is removed first; adding a second member with
               // that name would fail.
               wrapped.Properties.Remove(property.Name);
            }
            // A script property runs its script every time it is read. A path property is read
            // once, here, and stored as a fixed note value.
            ScriptBlock script = property.Value as ScriptBlock;
            wrapped.Properties.Add(script != null
               // The script gets the object as $args[0] (as New-VIProperty says).
               ? (PSPropertyInfo)new PSScriptProperty(property.Name, ScriptBlock.Create("& {" + script + "} $this"))
               : new PSNoteProperty(property.Name, GetExtensionDataValue(obj, (string)property.Value)));
         }
         return wrapped;
      }

      /// <summary>
      /// The hint paths of the properties of the type (server property paths); null when none.
      /// </summary>
      internal static List<string> GetHintPaths(Type type)
      {
         lock (_sync)
         {
            // Each segment's first letter is lower-cased, so "Config.Hardware" becomes
            // "config.hardware". Distinct compares with case, and empty paths are skipped.
            List<string> paths = GetProperties(type, false)
               .SelectMany(pair => pair.Value.HintPath ?? new string[0])
               .Where(path => !string.IsNullOrEmpty(path))
               .Select(path => string.Join(".", path.Split('.').Select(segment =>
                  segment.Length == 0 ? segment : char.ToLowerInvariant(segment[0]) + segment.Substring(1))))
               .Distinct()
               .ToList();
            // Returns null rather than an empty list when there are no hint paths.
            return paths.Count == 0 ? null : paths;
         }
      }

      /// <summary>
      /// Callers must hold _sync, because this enumerates the shared table. The result is keyed by
      /// property name, case ignored.
      /// </summary>
      private static IEnumerable<KeyValuePair<Type, ExtensionProperty>> GetProperties(Type type, bool declaredOnly)
      {
         Dictionary<string, KeyValuePair<Type, ExtensionProperty>> result = new Dictionary<string, KeyValuePair<Type, ExtensionProperty>>(StringComparer.OrdinalIgnoreCase);
         foreach (KeyValuePair<Type, Dictionary<string, ExtensionProperty>> pair in _properties)
         {
            // IsAssignableFrom makes the type itself, its base classes and its interfaces all
            // apply.
            bool applies = declaredOnly ? pair.Key == type : pair.Key.IsAssignableFrom(type);
            if (!applies)
            {
               continue;
            }
            foreach (ExtensionProperty property in pair.Value.Values)
            {
               // For example, if "Size" is declared on IA and on IB, where IB derives from IA,
               // IB's definition is kept whatever order the table yields. For two unrelated
               // declaring types, the one enumerated first stays.
               KeyValuePair<Type, ExtensionProperty> existing;
               // The property of the most derived declaring type wins.
               if (!result.TryGetValue(property.Name, out existing) || existing.Key.IsAssignableFrom(pair.Key))
               {
                  result[property.Name] = new KeyValuePair<Type, ExtensionProperty>(pair.Key, property);
               }
            }
         }
         return result.Values;
      }

      private static List<Type> MatchTypes(IEnumerable<Type> types, string name)
      {
         // Case is ignored, and both the simple and the full name are tried, so "Cluster" matches
         // a type named Cluster in any namespace.
         WildcardPattern pattern = new WildcardPattern(name, WildcardOptions.IgnoreCase);
         return types.Where(type => pattern.IsMatch(type.Name) || pattern.IsMatch(type.FullName)).ToList();
      }

      private static bool IsAggregatingFunction(string segment)
      {
         return AggregatingFunctions.Contains(segment, StringComparer.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Follows the path through the object's extension data; a collection yields the values of
      /// its items, and Min, Max or Avg reduce them to one.
      /// </summary>
      private static object GetExtensionDataValue(object obj, string path)
      {
         ExtensionData extensible = obj as ExtensionData;
         // An object that does not implement ExtensionData starts from null, so any non-empty path
         // gives null.
         object current = extensible != null ? extensible.ExtensionData : null;
         bool isCollection = false;
         // Empty segments are skipped, so "A..B" reads like "A.B", and an empty path returns the
         // ExtensionData itself.
         foreach (string segment in path.Split('.').Where(s => s.Length > 0))
         {
            if (current == null)
            {
               return null;
            }
            if (IsAggregatingFunction(segment))
            {
               // Reducing a single value wraps it as a one-item list. The result is a single
               // number, so later segments read members of that number.
               current = Aggregate(segment, isCollection ? ((IEnumerable)current).Cast<object>() : new[] { current });
               isCollection = false;
               continue;
            }
            if (isCollection)
            {
               // Reads the segment from every item, drops nulls and flattens nested collections.
               // For example, Disks → [d1, d2] then Capacity → [10, 30]. The result is a list even
               // when it is empty, so the null check above does not stop it, and an empty list
               // later aggregates to null.
               current = ((IEnumerable)current).Cast<object>().Select(item => GetMember(item, segment)).Where(v => v != null)
                  .SelectMany(v => v is IEnumerable && !(v is string) ? ((IEnumerable)v).Cast<object>() : new[] { v }).ToList();
            }
            else
            {
               current = GetMember(current, segment);
               // From here on, every following segment is mapped over the items until an
               // aggregating segment reduces them.
               isCollection = current is IEnumerable && !(current is string);
            }
         }
         return current;
      }

      private static object GetMember(object obj, string name)
      {
         if (obj == null)
         {
            return null;
         }
         // Only public instance properties are read, with case ignored; fields are not. A missing
         // property gives null.
         PropertyInfo property = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
         return property != null ? property.GetValue(obj, null) : null;
      }

      private static object Aggregate(string function, IEnumerable<object> values)
      {
         List<double> numbers = values.Where(v => v != null).Select(v => Convert.ToDouble(v)).ToList();
         if (numbers.Count == 0)
         {
            // No values gives null, not zero.
            return null;
         }
         switch (function.ToLowerInvariant())
         {
            case "min":
               return numbers.Min();
            case "max":
               return numbers.Max();
            // Only "avg" reaches this branch, because callers pass only the three names checked by
            // IsAggregatingFunction.
            default:
               return numbers.Average();
         }
      }

      /// <summary>
      /// Value holds a ScriptBlock or a path string, and WrapObject picks the kind by its runtime
      /// type. ValueText is the text shown in VIProperty output.
      /// </summary>
      private class ExtensionProperty
      {
         public ExtensionProperty(string name, object value, string valueText, string[] hintPath)
         {
            Name = name;
            Value = value;
            ValueText = valueText;
            HintPath = hintPath;
         }

         public string Name { get; private set; }

         public object Value { get; private set; }

         public string ValueText { get; private set; }

         public string[] HintPath { get; private set; }
      }
   }
}
