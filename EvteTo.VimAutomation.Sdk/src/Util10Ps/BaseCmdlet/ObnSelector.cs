using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Resolves the names given for a cmdlet's object parameters (the string wrappers the
   /// ObnArgumentTransformation made) to the objects of those names on the cmdlet's connections.
   /// Connection parameters are resolved first, then parameters others depend on for context.
   /// </summary>
   public class ObnSelector
   {
      private readonly BaseCmdlet _cmdlet;

      public ObnSelector(BaseCmdlet cmdlet)
      {
         _cmdlet = cmdlet;
      }

      protected BaseCmdlet Cmdlet
      {
         get { return _cmdlet; }
      }

      /// <summary>
      /// The connections names are looked up on: those given with the cmdlet's server parameter;
      /// null when none were given.
      /// </summary>
      protected virtual List<VIConnection> GetConnectionListFromDispatchableParameters()
      {
         return _cmdlet.ConnectionListFromParameter;
      }

      /// <summary>
      /// Replaces every name wrapper in the cmdlet's parameters with the objects found for it.
      /// </summary>
      public void ResolveParameters()
      {
         List<KeyValuePair<PropertyInfo, ObnArgumentTransformationAttribute>> parameters =
            new List<KeyValuePair<PropertyInfo, ObnArgumentTransformationAttribute>>();
         foreach (PropertyInfo property in _cmdlet.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            ObnArgumentTransformationAttribute attribute = property.GetCustomAttributes(typeof(ObnArgumentTransformationAttribute), true)
               .OfType<ObnArgumentTransformationAttribute>().FirstOrDefault();
            if (attribute != null && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
            {
               parameters.Add(new KeyValuePair<PropertyInfo, ObnArgumentTransformationAttribute>(property, attribute));
            }
         }
         // Connections first, then parameters without context, then those looked up in another's objects.
         IEnumerable<KeyValuePair<PropertyInfo, ObnArgumentTransformationAttribute>> ordered = parameters
            .OrderBy(p => typeof(VIConnection).IsAssignableFrom(GetElementType(p.Key.PropertyType)) ? 0 : (p.Value.ContextPrincipalName == null ? 1 : 2));
         foreach (KeyValuePair<PropertyInfo, ObnArgumentTransformationAttribute> parameter in ordered)
         {
            ResolveParameter(parameter.Key, parameter.Value);
            if (typeof(VIConnection).IsAssignableFrom(GetElementType(parameter.Key.PropertyType)))
            {
               // Servers found by name stay resolved after the record (EndProcessing reads them).
               _cmdlet._parameterBackupHelper.SaveSingleProperty(parameter.Key);
            }
         }
      }

      private void ResolveParameter(PropertyInfo property, ObnArgumentTransformationAttribute attribute)
      {
         object value = property.GetValue(_cmdlet, null);
         if (value == null)
         {
            return;
         }
         bool isArray = property.PropertyType.IsArray;
         Type elementType = GetElementType(property.PropertyType);
         List<object> items = isArray ? ((IEnumerable)value).Cast<object>().ToList() : new List<object> { value };
         List<StringWrapper> wrappers = items.OfType<StringWrapper>().ToList();
         if (wrappers.Count == 0)
         {
            return;
         }

         IList<object> contextList = GetContext(attribute.ContextPrincipalName);
         // A name looked up beside context objects (or their Uids) is on their connections alone; bare ids
         // name no server, so then on those of the objects the cmdlet was given.
         List<string> connectionIds = ConnectionIdsOf(contextList ?? new List<object>());
         if (connectionIds.Count == 0 && contextList != null && contextList.Count > 0)
         {
            connectionIds = ConnectionIdsOf(_cmdlet.MyInvocation.BoundParameters.Values
               .SelectMany(v => v is IEnumerable && !(v is string) ? ((IEnumerable)v).Cast<object>() : new[] { v }));
         }
         connectionIds = connectionIds.Count > 0 ? connectionIds : GetLookupConnectionIds(elementType);
         List<string> names = wrappers.Select(w => w.String).ToList();
         Type[] types = attribute.Types != null && attribute.Types.Length > 0 ? attribute.Types : new[] { elementType };
         // With context objects on several connections, each connection is asked beside its own alone.
         List<string> contextConnectionIds = ConnectionIdsOf(contextList ?? new List<object>());
         List<NamedObjectInterop> found = contextConnectionIds.Count > 1
            ? contextConnectionIds.SelectMany(id => CoreServiceFactory.CoreService.GetObn(new List<string> { id }, names, types,
               contextList.Where(c => ConnectionIdsOf(new[] { c }).Contains(id)).ToList(), attribute.ContextRelationName)).ToList()
            : CoreServiceFactory.CoreService.GetObn(connectionIds, names, types, contextList, attribute.ContextRelationName);
         if (types.Contains(typeof(VIConnection)))
         {
            // No provider answers VIConnection itself: any connection of the name (a Vim or a CI server).
            found.AddRange(CoreServiceFactory.CoreService.ConnectionService.ConnectionList.OfType<NamedObjectInterop>());
         }

         List<object> result = new List<object>();
         foreach (object item in items)
         {
            StringWrapper wrapper = item as StringWrapper;
            if (wrapper == null)
            {
               result.Add(item);
               continue;
            }
            WildcardPattern pattern = new WildcardPattern(wrapper.String, WildcardOptions.IgnoreCase);
            List<object> matches = found.Where(obj => obj != null && pattern.IsMatch(obj.Name ?? string.Empty))
               .Select(obj => ConvertTo(obj, elementType)).Where(obj => obj != null).ToList();
            if (matches.Count == 0 && attribute.ContextOptional && contextList != null)
            {
               // Not in the context: the name is looked up outside it.
               matches = CoreServiceFactory.CoreService.GetObn(connectionIds, new List<string> { wrapper.String }, types, null, null)
                  .Where(obj => obj != null && pattern.IsMatch(obj.Name ?? string.Empty))
                  .Select(obj => ConvertTo(obj, elementType)).Where(obj => obj != null).ToList();
            }
            if (matches.Count == 0)
            {
               ReportNotFound(property, attribute, wrapper.String, elementType);
            }
            foreach (object match in matches)
            {
               if (!result.Contains(match))
               {
                  result.Add(match);
               }
            }
         }

         if (isArray)
         {
            Array array = Array.CreateInstance(elementType, result.Count);
            for (int i = 0; i < result.Count; i++)
            {
               array.SetValue(result[i], i);
            }
            property.SetValue(_cmdlet, array, null);
         }
         else if (result.Count == 1)
         {
            property.SetValue(_cmdlet, result[0], null);
         }
         else if (result.Count == 0)
         {
            property.SetValue(_cmdlet, null, null);
         }
         else
         {
            throw new VimException("Core_ObnSelector_SelectObjectByName_TooManyObjects", ErrorCategory.InvalidArgument,
               string.Format("The specified name '{0}' of parameter '{1}' matches more than one object ({2}). Specify a unique name.",
                  ((StringWrapper)value).String, property.Name, result.Count),
               VimExceptionSeverity.Terminating, value);
         }
      }

      /// <summary>
      /// Connection ids for the lookup: none for connection parameters (servers are found by name),
      /// else the dispatchable connections or, without those, the cmdlet's default connections.
      /// </summary>
      private List<string> GetLookupConnectionIds(Type elementType)
      {
         if (typeof(VIConnection).IsAssignableFrom(elementType))
         {
            return new List<string>();
         }
         List<VIConnection> connections = GetConnectionListFromDispatchableParameters();
         if (connections == null)
         {
            connections = _cmdlet.GetDefaultConnectionList();
         }
         return connections == null ? new List<string>() : connections.Where(c => c != null).Select(c => c.Id).ToList();
      }

      private static List<string> ConnectionIdsOf(IEnumerable<object> objects)
      {
         return objects.Select(c => c is PSObject ? ((PSObject)c).BaseObject : c).Select(c => c is VIObjectCore ? ((VIObjectCore)c).Uid : c as string)
            .Where(DistinguishedName.IsDistinguishedName).Select(uid => uid.GetConnectionDn()).Distinct().ToList();
      }

      private IList<object> GetContext(string contextPrincipalName)
      {
         if (contextPrincipalName == null)
         {
            return null;
         }
         PropertyInfo contextProperty = _cmdlet.GetType().GetProperty(contextPrincipalName, BindingFlags.Public | BindingFlags.Instance);
         object contextValue = contextProperty != null ? contextProperty.GetValue(_cmdlet, null) : null;
         // A placeholder default (the context parameter not given) is no context object.
         if (contextValue is EvteTo.VimAutomation.Sdk.Util10.Surrogate.DefaultValue || (contextValue is Array
            && ((IEnumerable)contextValue).Cast<object>().All(c => c is EvteTo.VimAutomation.Sdk.Util10.Surrogate.DefaultValue)))
         {
            contextValue = null;
         }
         if (contextValue == null)
         {
            // A context given but not found leaves no object to look the name up beside.
            return _cmdlet.MyInvocation.BoundParameters.ContainsKey(contextPrincipalName) ? new List<object>() : null;
         }
         if (contextValue is Array)
         {
            return ((IEnumerable)contextValue).Cast<object>().ToList();
         }
         return new List<object> { contextValue };
      }

      private void ReportNotFound(PropertyInfo property, ObnArgumentTransformationAttribute attribute, string name, Type elementType)
      {
         VimException error = new VimException("Core_ObnSelector_SelectObjectByNameCore_ObjectNotFound", ErrorCategory.ObjectNotFound,
            string.Format("Could not find {0} with name '{1}'.", elementType.Name, name),
            attribute.Critical ? VimExceptionSeverity.Terminating : VimExceptionSeverity.NonTerminating, name);
         CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
      }

      private static object ConvertTo(object obj, Type type)
      {
         if (type.IsInstanceOfType(obj))
         {
            return obj;
         }
         VersionedObjectInterop versioned = obj as VersionedObjectInterop;
         if (versioned != null && versioned.IsConvertableTo(type))
         {
            MethodInfo convert = typeof(VersionedObjectInterop).GetMethod("ConvertToVersion").MakeGenericMethod(type);
            return convert.Invoke(versioned, null);
         }
         return null;
      }

      internal static Type GetElementType(Type type)
      {
         return type.IsArray ? type.GetElementType() : type;
      }
   }
}
