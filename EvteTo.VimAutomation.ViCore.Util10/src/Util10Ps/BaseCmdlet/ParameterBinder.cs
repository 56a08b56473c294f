using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using VMHost = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Binds the object parameters the user did not give (those still holding a default value, or null for a mandatory one): a
   /// ProviderContext parameter takes the object at the current inventory provider location, a
   /// VmHostContextParameter the host above that location or else the hosts of the direct host
   /// connections the cmdlet works on; the others become null, which is an error for a mandatory
   /// ViParameter.
   /// </summary>
   public class ParameterBinder
   {
      private readonly ParameterHelper _parameterHelper;
      // The values bound for the last record: still held, they are bound anew (a -Server of the next record has other hosts).
      private readonly Dictionary<PropertyInfo, object> _bound = new Dictionary<PropertyInfo, object>();

      public ParameterBinder(ParameterHelper parameterHelper)
      {
         _parameterHelper = parameterHelper;
      }

      /// <summary>
      /// The cmdlet whose parameters are bound.
      /// </summary>
      public PSCmdlet Cmdlet { get; set; }

      protected ParameterHelper ParameterHelper
      {
         get { return _parameterHelper; }
      }

      /// <summary>
      /// Whether the VmHostContextParameter parameters are bound from the location.
      /// </summary>
      protected virtual bool ShouldBindHostContextParameter()
      {
         return true;
      }

      /// <summary>
      /// Whether the value is a default value (or an array of them).
      /// </summary>
      public static bool IsDefaultValue(object value)
      {
         if (IsDefaultValueItem(value))
         {
            return true;
         }
         IEnumerable items = value as IEnumerable;
         if (items == null || value is string)
         {
            return false;
         }
         object[] list = items.Cast<object>().ToArray();
         return list.Length > 0 && list.All(IsDefaultValueItem);
      }

      private static bool IsDefaultValueItem(object value)
      {
         return value is EvteTo.VimAutomation.Sdk.Util10.Surrogate.DefaultValue;
      }

      public void BindParameters()
      {
         foreach (PropertyInfo property in Cmdlet.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            // A mandatory parameter left null (it has no default value) is not given either; nor is a
            // host the cmdlet takes from its context only (a VmHostContextParameter that is no parameter).
            bool hostFromContext = !property.IsDefined(typeof(ParameterAttribute), true) && property.IsDefined(typeof(VmHostContextParameterAttribute), true);
            if (!(property.IsDefined(typeof(ParameterAttribute), true) || hostFromContext) || !property.CanRead || !property.CanWrite ||
                property.GetIndexParameters().Length > 0 || property.PropertyType.IsValueType ||
                !(IsDefaultValue(property.GetValue(Cmdlet, null)) || property.GetValue(Cmdlet, null) == null && (IsMandatory(property) || hostFromContext) ||
                  _bound.TryGetValue(property, out object bound) && ReferenceEquals(bound, property.GetValue(Cmdlet, null))))
            {
               continue;
            }
            object contextObject = null;
            ProviderContextAttribute context = property.GetCustomAttributes(typeof(ProviderContextAttribute), true)
               .OfType<ProviderContextAttribute>().FirstOrDefault();
            if (context != null)
            {
               contextObject = GetLocationObject(context.AcceptableType ?? GetElementType(property.PropertyType), context.SearchUp);
               // Without an acceptable type, the object must be one the parameter takes by name (a folder is no resource pool).
               ObnArgumentTransformationAttribute obn = property.GetCustomAttributes(typeof(ObnArgumentTransformationAttribute), true).OfType<ObnArgumentTransformationAttribute>().FirstOrDefault();
               contextObject = context.AcceptableType == null && obn != null && obn.Types.Length > 0 && !obn.Types.Any(t => t.IsInstanceOfType(contextObject)) ? null : contextObject;
            }
            if (contextObject == null && property.IsDefined(typeof(VmHostContextParameterAttribute), true) &&
                ShouldBindHostContextParameter())
            {
               contextObject = GetLocationObject(typeof(VMHost), true) ?? GetDirectConnectionHosts(IsMandatory(property) || hostFromContext);
            }
            object value = ToParameterValue(contextObject, property.PropertyType);
            if (value == null && IsMandatory(property))
            {
               throw new VimException("Core_ParameterBinder_BindParameters_MandatoryParameterMissing", ErrorCategory.InvalidArgument,
                  string.Format("Value cannot be found for the mandatory parameter {0}.", property.Name),
                  VimExceptionSeverity.Terminating, property.Name);
            }
            property.SetValue(Cmdlet, value, null);
            _bound[property] = value;
         }
      }

      /// <summary>
      /// Whether the ViParameter attribute of the current parameter set makes the parameter mandatory;
      /// a parameter outside the current parameter set never is.
      /// </summary>
      private bool IsMandatory(PropertyInfo property)
      {
         bool inParameterSet = property.GetCustomAttributes(typeof(ParameterAttribute), true).OfType<ParameterAttribute>()
            .Any(parameter => parameter.ParameterSetName == ParameterAttribute.AllParameterSets ||
                              parameter.ParameterSetName == Cmdlet.ParameterSetName);
         return inParameterSet && property.GetCustomAttributes(typeof(ViParameterAttribute), true).OfType<ViParameterAttribute>()
            .Any(attribute => attribute.Mandatory &&
                              (attribute.ParameterSetName == null || attribute.ParameterSetName == Cmdlet.ParameterSetName));
      }

      private static object ToParameterValue(object value, Type propertyType)
      {
         Array values = value as Array;
         if (values != null)
         {
            if (!propertyType.IsArray)
            {
               return values.Length == 1 ? ToParameterValue(values.GetValue(0), propertyType) : null;
            }
            Array all = Array.CreateInstance(propertyType.GetElementType(), values.Length);
            Array.Copy(values, all, values.Length);
            return all;
         }
         if (value == null || !propertyType.IsArray)
         {
            return value != null && propertyType.IsInstanceOfType(value) ? value : null;
         }
         Type elementType = propertyType.GetElementType();
         if (!elementType.IsInstanceOfType(value))
         {
            return null;
         }
         Array array = Array.CreateInstance(elementType, 1);
         array.SetValue(value, 0);
         return array;
      }

      /// <summary>
      /// The hosts of the direct host connections the cmdlet works on: those of its Server parameter
      /// (objects or names), else the default servers; null when there are none, or when a host not
      /// needed would keep the cmdlet off the other servers it works on.
      /// </summary>
      private VMHost[] GetDirectConnectionHosts(bool hostNeeded)
      {
         BaseCmdlet cmdlet = Cmdlet as BaseCmdlet;
         if (cmdlet == null)
         {
            return null;
         }
         List<VIConnection> connected = CoreServiceFactory.CoreService.ConnectionService.ConnectionList ?? new List<VIConnection>();
         List<EvteTo.VimAutomation.ViCore.Types.V1.VIServer> servers = (cmdlet.ConnectionListFromParameter ?? cmdlet.DefaultConnections)
            .Select(c => c is StringWrapper ? connected.FirstOrDefault(k => string.Equals(k.Name, ((StringWrapper)c).String, StringComparison.OrdinalIgnoreCase)) : c)
            .OfType<EvteTo.VimAutomation.ViCore.Types.V1.VIServer>().ToList();
         if (!hostNeeded && servers.Any(server => server.ProductLine != "embeddedEsx"))
         {
            return null;
         }
         VMHost[] hosts = servers.Where(server => server.ProductLine == "embeddedEsx")
            .Select(server => EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.TryGetClientByConnectionId(server.Id)).Where(client => client != null)
            .SelectMany(client => client.InventoryService.GetVMHost()).Cast<VMHost>().ToArray();
         return hosts.Length > 0 ? hosts : null;
      }

      private static Type GetElementType(Type type)
      {
         return type.IsArray ? type.GetElementType() : type;
      }

      /// <summary>
      /// The object of the type at the current location of the inventory provider (searchUp: at it
      /// or above it); null elsewhere.
      /// </summary>
      private object GetLocationObject(Type type, bool searchUp)
      {
         PathInfo location = Cmdlet.SessionState.Path.CurrentLocation;
         Type providerType = location.Provider.ImplementingType;
         if (providerType == null || providerType.Namespace == null ||
             !providerType.Namespace.StartsWith("EvteTo.VimAutomation.ViCore", StringComparison.Ordinal))
         {
            return null;
         }
         string path = location.Path;
         while (!string.IsNullOrEmpty(path))
         {
            Collection<PSObject> items;
            try
            {
               items = Cmdlet.InvokeProvider.Item.Get(path);
            }
            catch (Exception ex) when (ex is ProviderInvocationException || ex is ItemNotFoundException || ex is PSNotSupportedException)
            {
               return null;
            }
            object item = items.Select(i => i.BaseObject).FirstOrDefault();
            if (item != null && type.IsInstanceOfType(item))
            {
               return item;
            }
            if (!searchUp)
            {
               return null;
            }
            string parent = Cmdlet.SessionState.Path.ParseParent(path, null);
            if (string.IsNullOrEmpty(parent) || string.Equals(parent, path, StringComparison.OrdinalIgnoreCase) ||
                InventoryViewPath.Tokenize(parent).Length == InventoryViewPath.Tokenize(path).Length)
            {
               return null;
            }
            path = parent;
         }
         return null;
      }
   }
}
