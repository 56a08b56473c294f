/*
 * Provides the process-wide core service that components share: an error service, task and
 * connection services, a registry of object lookup providers, a registry of component services and
 * a map of wrapper types. OnAddSnapin loads a snap-in assembly and the EvteTo assemblies it
 * references. It creates each component, collects the services they provide, and gives the newly
 * loaded components the full service map before raising OnComponentLoaded for each. Object lookups
 * (GetObn, GetObjectById, cache creation) run over a copy of the provider list in registration
 * order. The _components lock guards components, services and snap-in names; _wrapperTypes and
 * _objectProviders each use their own lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Gives the single core service of the process.
   /// </summary>
   public static class CoreServiceFactory
   {
      /// <summary>
      /// Created once when CoreServiceFactory is first used, and returned by every call after that.
      /// </summary>
      private static readonly CoreService s_coreService = new CoreService();

      public static CoreService CoreService
      {
         get { return s_coreService; }
      }
   }

   public delegate void ComponentLoadedEventHandler(ComponentInterop component);

   /// <summary>
   /// The framework's services shared by all components: errors, tasks, connections, components and
   /// lookup of objects by name.
   /// </summary>
   public class CoreService
   {
      private readonly ErrorService _errorService = new ErrorService();
      private readonly TaskCoreService _taskService = new TaskCoreService();
      private readonly ConnectionCoreService _connectionService = new ConnectionCoreService();
      /// <summary>
      /// Registration order here is the order in which lookups ask providers.
      /// </summary>
      private readonly List<ObjectInteropCoreServiceProvider> _objectProviders = new List<ObjectInteropCoreServiceProvider>();
      /// <summary>
      /// One component per concrete type, so a type found again in a later snap-in is not created
      /// twice.
      /// </summary>
      private readonly Dictionary<Type, ComponentInterop> _components = new Dictionary<Type, ComponentInterop>();
      /// <summary>
      /// Keyed by service name; a later service with the same name replaces the earlier one.
      /// </summary>
      private readonly Dictionary<string, ComponentServiceInterop> _services = new Dictionary<string, ComponentServiceInterop>();
      /// <summary>
      /// Snap-in names compared case-insensitively; a name is added once and never removed.
      /// </summary>
      private readonly HashSet<string> _snapins = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      private readonly Dictionary<Type, Type> _wrapperTypes = new Dictionary<Type, Type>();

      /// <summary>
      /// Raised once per component loaded in an OnAddSnapin call, after the lock is released.
      /// </summary>
      public event ComponentLoadedEventHandler OnComponentLoaded;

      public ErrorService ErrorService
      {
         get { return _errorService; }
      }

      public TaskCoreService TaskService
      {
         get { return _taskService; }
      }

      public ConnectionCoreService ConnectionService
      {
         get { return _connectionService; }
      }

      /// <summary>
      /// Loads the components of the snap-in assembly and of the EvteTo assemblies it references:
      /// every public class implementing ComponentInterop is created once and initialized, then all
      /// new components get the services of every loaded component.
      /// </summary>
      public void OnAddSnapin(string snapinAssemblyName)
      {
         List<ComponentInterop> loaded = new List<ComponentInterop>();
         lock (_components)
         {
            // A name already added, in any letter case, returns at once without loading anything.
            if (!_snapins.Add(snapinAssemblyName))
            {
               return;
            }
            Assembly snapinAssembly = FindAssembly(snapinAssemblyName);
            List<Assembly> assemblies = new List<Assembly>();
            // Depth-first, snap-in first: if S references A and A references B, the list is S, A,
            // B, and after Reverse it is B, A, S.
            CollectAssemblies(snapinAssembly, assemblies);
            // Referenced assemblies first, so that services exist before the components using them.
            assemblies.Reverse();
            foreach (Assembly assembly in assemblies)
            {
               foreach (Type type in GetLoadableTypes(assembly))
               {
                  // Only public, non-abstract classes that implement ComponentInterop, are not yet
                  // loaded and have a public parameterless constructor are created.
                  if (type.IsClass && !type.IsAbstract && type.IsPublic &&
                      typeof(ComponentInterop).IsAssignableFrom(type) && !_components.ContainsKey(type) &&
                      type.GetConstructor(Type.EmptyTypes) != null)
                  {
                     ComponentInterop component = (ComponentInterop)Activator.CreateInstance(type);
                     // Initialize runs before the component's services are registered, so
                     // ProvidedServices can depend on it.
                     component.Initialize();
                     _components.Add(type, component);
                     if (component.ProvidedServices != null)
                     {
                        foreach (ComponentServiceInterop service in component.ProvidedServices)
                        {
                           _services[service.Name] = service;
                        }
                     }
                     loaded.Add(component);
                  }
               }
            }
            foreach (ComponentInterop component in loaded)
            {
               // Each new component gets its own copy of the service map, which already holds
               // every service loaded so far; components from earlier calls are not told about the
               // new services.
               component.OnComponentsInitialized(new Dictionary<string, ComponentServiceInterop>(_services));
            }
         }
         // The handler is copied to a local so that a subscriber leaving between the null check
         // and the call can't cause a null call.
         ComponentLoadedEventHandler handler = OnComponentLoaded;
         if (handler != null)
         {
            foreach (ComponentInterop component in loaded)
            {
               handler(component);
            }
         }
      }

      /// <summary>
      /// Versions of the snap-in assemblies added so far.
      /// </summary>
      public List<SnapinVersion> GetSnapinVersionList()
      {
         List<SnapinVersion> result = new List<SnapinVersion>();
         lock (_components)
         {
            // Assemblies are looked up again by name, so a name not yet loaded is loaded here.
            foreach (string name in _snapins)
            {
               Assembly assembly = FindAssembly(name);
               AssemblyName assemblyName = assembly.GetName();
               AssemblyDescriptionAttribute description = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>();
               result.Add(new SnapinVersionImpl(assemblyName.Name, description != null ? description.Description : null,
                  assemblyName.Version ?? new Version(0, 0, 0, 0)));
            }
         }
         return result;
      }

      /// <summary>
      /// Registers the class that wraps a name given for a parameter of the given interface type.
      /// </summary>
      public void RegisterWrapperType(Type wrappedInterfaceType, Type wrapperType)
      {
         lock (_wrapperTypes)
         {
            // A second registration for the same interface replaces the first.
            _wrapperTypes[wrappedInterfaceType] = wrapperType;
         }
      }

      /// <summary>
      /// The wrapper class registered for the interface type (orDerived: else one registered for an
      /// interface derived from it); null when none.
      /// </summary>
      public Type GetWrapperType(Type wrappedInterfaceType, bool orDerived = false)
      {
         lock (_wrapperTypes)
         {
            Type result;
            // An exact key wins. With orDerived, the fallback is whichever registered key is
            // assignable to the requested type comes first in dictionary enumeration. Without it,
            // a miss gives null.
            return _wrapperTypes.TryGetValue(wrappedInterfaceType, out result) ? result : !orDerived ? null
               : _wrapperTypes.Where(p => wrappedInterfaceType.IsAssignableFrom(p.Key)).Select(p => p.Value).FirstOrDefault();
         }
      }

      public void AddObjectInteropProvider(ObjectInteropCoreServiceProvider provider)
      {
         lock (_objectProviders)
         {
            _objectProviders.Add(provider);
         }
      }

      /// <summary>
      /// Starts a cache of looked-up objects in every provider that keeps one.
      /// </summary>
      public void CreateObnCache()
      {
         // Only providers that implement ObjectInteropCoreServiceProvider2 keep a cache; the
         // others are skipped.
         foreach (ObjectInteropCoreServiceProvider provider in GetObjectProviders())
         {
            ObjectInteropCoreServiceProvider2 provider2 = provider as ObjectInteropCoreServiceProvider2;
            if (provider2 != null)
            {
               provider2.CreateObjectCache();
            }
         }
      }

      /// <summary>
      /// Mirrors CreateObnCache, calling DestroyObjectCache on the same kind of providers.
      /// </summary>
      public void DestroyObnCache()
      {
         foreach (ObjectInteropCoreServiceProvider provider in GetObjectProviders())
         {
            ObjectInteropCoreServiceProvider2 provider2 = provider as ObjectInteropCoreServiceProvider2;
            if (provider2 != null)
            {
               provider2.DestroyObjectCache();
            }
         }
      }

      /// <summary>
      /// Objects of the given types with the given names (wildcards allowed) on the given connections,
      /// from every provider.
      /// </summary>
      public List<NamedObjectInterop> GetObn(IList<string> connectionIdList, IList<string> objectNameList,
         IList<Type> objectInterfaceTypeList, IList<object> contextList)
      {
         return GetObn(connectionIdList, objectNameList, objectInterfaceTypeList, contextList, null);
      }

      public List<NamedObjectInterop> GetObn(IList<string> connectionIdList, IList<string> objectNameList,
         IList<Type> objectInterfaceTypeList, IList<object> contextList, string contextRelationName)
      {
         List<NamedObjectInterop> result = new List<NamedObjectInterop>();
         foreach (ObjectInteropCoreServiceProvider provider in GetObjectProviders())
         {
            ObjectInteropCoreServiceProvider2 provider2 = provider as ObjectInteropCoreServiceProvider2;
            // The context relation name is used only by providers that implement
            // ObjectInteropCoreServiceProvider2; with a null name, every provider gets the
            // four-argument call.
            List<NamedObjectInterop> found = provider2 != null && contextRelationName != null
               ? provider2.GetObn(connectionIdList, objectNameList, objectInterfaceTypeList, contextList, contextRelationName)
               : provider.GetObn(connectionIdList, objectNameList, objectInterfaceTypeList, contextList);
            // A provider returning null adds nothing; results are appended in provider order with
            // no removal of duplicates.
            if (found != null)
            {
               result.AddRange(found);
            }
         }
         return result;
      }

      /// <summary>
      /// The object with the given Uid from the first provider that knows it; null when none does.
      /// </summary>
      public VIObjectCore GetObjectById(string id)
      {
         foreach (ObjectInteropCoreServiceProvider provider in GetObjectProviders())
         {
            // Providers are asked in registration order, and the first non-null answer wins.
            VIObjectCore result = provider.GetObjectById(id);
            if (result != null)
            {
               return result;
            }
         }
         return null;
      }

      /// <summary>
      /// The service a loaded component provides under the name; null when none does.
      /// </summary>
      public ComponentServiceInterop GetService(string name)
      {
         // Reads take the same lock as OnAddSnapin, so they never see a half-filled service map.
         lock (_components)
         {
            ComponentServiceInterop result;
            return _services.TryGetValue(name, out result) ? result : null;
         }
      }

      private List<ObjectInteropCoreServiceProvider> GetObjectProviders()
      {
         lock (_objectProviders)
         {
            // A copy is returned, so callers iterate without holding the lock while providers are
            // added.
            return new List<ObjectInteropCoreServiceProvider>(_objectProviders);
         }
      }

      private static Assembly FindAssembly(string name)
      {
         // An assembly already loaded in the domain is matched by simple name, ignoring case; only
         // otherwise is Assembly.Load called.
         Assembly assembly = AppDomain.CurrentDomain.GetAssemblies()
            .FirstOrDefault(a => string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
         return assembly ?? Assembly.Load(new AssemblyName(name));
      }

      private static void CollectAssemblies(Assembly assembly, List<Assembly> result)
      {
         // Stops revisiting, so shared references and cycles are collected once.
         if (result.Contains(assembly))
         {
            return;
         }
         result.Add(assembly);
         foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
         {
            // Only references whose names start with "EvteTo." are followed; the comparison is
            // case-sensitive.
            if (reference.Name.StartsWith("EvteTo.", StringComparison.Ordinal))
            {
               Assembly referenced;
               try
               {
                  referenced = Assembly.Load(reference);
               }
               catch (System.IO.IOException)
               {
                  // A reference that can't be loaded because of an IOException, such as a missing
                  // file, is skipped along with its own references.
                  continue;
               }
               CollectAssemblies(referenced, result);
            }
         }
      }

      private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
      {
         try
         {
            return assembly.GetTypes();
         }
         catch (ReflectionTypeLoadException ex)
         {
            // When some types fail to load, the array has null in their place; these are dropped
            // and the loadable types are kept.
            return ex.Types.Where(t => t != null);
         }
      }

      /// <summary>
      /// Fixed snapshot of a snap-in's name, description and version.
      /// </summary>
      private class SnapinVersionImpl : SnapinVersion
      {
         private readonly string _name;
         private readonly string _description;
         private readonly Version _version;

         public SnapinVersionImpl(string name, string description, Version version)
         {
            _name = name;
            _description = description;
            _version = version;
         }

         public string Name { get { return _name; } }
         public string Description { get { return _description; } }
         public int Major { get { return _version.Major; } }
         public int Minor { get { return _version.Minor; } }
         /// <summary>
         /// System.Version reports -1 for a build or revision not given, so both are clamped to 0:
         /// version 5.1 gives Build 0 and Revision 0.
         /// </summary>
         public int Build { get { return Math.Max(_version.Build, 0); } }
         public int Revision { get { return Math.Max(_version.Revision, 0); } }

         public string UserFriendlyVersion
         {
            get { return string.Format("{0} {1}.{2} build {3}", _name, Major, Minor, Build); }
         }

         public override string ToString()
         {
            return UserFriendlyVersion;
         }
      }
   }
}
