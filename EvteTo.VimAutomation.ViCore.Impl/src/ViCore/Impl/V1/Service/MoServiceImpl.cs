/*
 * Resolves inventory paths, string ids and managed object references to interop objects, creates
 * those objects by reflection and caches them, and checks which objects still exist on the server.
 * Two static tables drive most lookups: one maps server type names to implementation classes, and
 * the other maps public types and interop interfaces to the same classes. A locked static cache
 * holds class info by short type name. GetMoByPath and GetMoByMoRef both lead into GetMoById,
 * which tries the client's object cache before querying the server and building the object through
 * CreateMo, which caches it in turn. The other methods fetch raw views and single properties,
 * validate view property paths, start destroy tasks, and retry list operations after pruning
 * objects that the server no longer finds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using System.Text.RegularExpressions;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using TaskImpl = EvteTo.VimAutomation.ViCore.Impl.V1.Task.TaskImpl;

using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using SdkTaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using SdkTask = EvteTo.VimAutomation.Sdk.Types.V1.Task;
using CoreTypes = EvteTo.VimAutomation.ViCore.Types.V1;
using VimErrorHandling = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;
using ErrorHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using InventoryWrapper = EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper;
   /// <summary>
   /// Each instance works through the VimClient passed to it, while the type tables and the class
   /// info cache are static and shared by all instances.
   /// </summary>
   public class MoServiceImpl : MoService
   {
      /// <summary>
      /// Supplies the connection, object cache, query, error and task services used by most
      /// instance methods.
      /// </summary>
      private readonly VimClient _client;
      /// <summary>
      /// Fetches object data for the generic branch of GetMoById; it receives this service in its
      /// constructor.
      /// </summary>
      private readonly MoGetterHelper _moGetterHelper;
      /// <summary>
      /// Maps public types and interop interfaces to their implementation classes; read by
      /// GetImplementingType and GetClassInfoForType.
      /// </summary>
      private static readonly Dictionary<Type, Type> s_typeMapping;
      /// <summary>
      /// Class info keyed by short type name, filled lazily under a lock in GetClassInfoForType;
      /// one entry can be stored under several names.
      /// </summary>
      private static readonly Dictionary<string, ManagedClassInfo> s_classInfoCache;
      /// <summary>
      /// Maps server type names, compared case-insensitively, to implementation classes; an
      /// unmapped type makes GetMoById return null and CanRetriveByFullIds return false.
      /// </summary>
      private static readonly Dictionary<string, Type> s_apiTypeMapping;

      /// <summary>
      /// Fills the three static tables once; Dictionary.Add throws on a repeated key, so each key
      /// may appear only once per table, and a repeat would fail the type initializer and every
      /// later use of the class.
      /// </summary>
      static MoServiceImpl()
      {
         // Type mapping between service types and interop types
         s_typeMapping = new Dictionary<Type, Type>();
         // Public service types come first; the interop interfaces below map to the same
         // implementation classes, so either kind resolves to one class.
         s_typeMapping.Add(typeof(ClientSideTask), typeof(ClientSideTaskImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.Cluster), typeof(ClusterImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.Datacenter), typeof(DatacenterImpl));
         s_typeMapping.Add(typeof(CoreTypes.DatastoreManagement.DatastoreCluster), typeof(DatastoreClusterImpl));
         s_typeMapping.Add(typeof(CoreTypes.Description), typeof(DescriptionImpl));
         s_typeMapping.Add(typeof(CoreTypes.DiagnosticBundle), typeof(DiagnosticBundleImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.Folder), typeof(FolderImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.InventoryItem), typeof(InventoryItemImpl));
         s_typeMapping.Add(typeof(CoreTypes.Log), typeof(LogImpl));
         s_typeMapping.Add(typeof(CoreTypes.LogDescriptor), typeof(LogDescriptorImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.ResourcePool), typeof(ResourcePoolImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.VApp), typeof(VAppImpl));
         s_typeMapping.Add(typeof(CoreTypes.VM.Snapshot), typeof(SnapshotImpl));
         s_typeMapping.Add(typeof(SdkTask), typeof(TaskImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.Template), typeof(TemplateImpl));
         s_typeMapping.Add(typeof(VIObject), typeof(VIObjectImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.VirtualMachine), typeof(VirtualMachineImpl));
         s_typeMapping.Add(typeof(CoreTypes.Inventory.VMHost), typeof(VMHostImpl));
         s_typeMapping.Add(typeof(CoreTypes.Host.Profile.VMHostProfile), typeof(VMHostProfileImpl));
         s_typeMapping.Add(typeof(CoreTypes.Host.VMHostAuthentication), typeof(VMHostAuthenticationImpl));

         s_typeMapping.Add(typeof(ClientSideTaskInterop), typeof(ClientSideTaskImpl));
         s_typeMapping.Add(typeof(ClusterInterop), typeof(ClusterImpl));
         s_typeMapping.Add(typeof(DatacenterInterop), typeof(DatacenterImpl));
         s_typeMapping.Add(typeof(DescriptionInterop), typeof(DescriptionImpl));
         s_typeMapping.Add(typeof(DiagnosticBundleInterop), typeof(DiagnosticBundleImpl));
         s_typeMapping.Add(typeof(FolderInterop), typeof(FolderImpl));
         s_typeMapping.Add(typeof(InventoryItemInterop), typeof(InventoryItemImpl));
         s_typeMapping.Add(typeof(LogInterop), typeof(LogImpl));
         s_typeMapping.Add(typeof(LogDescriptorInterop), typeof(LogDescriptorImpl));
         s_typeMapping.Add(typeof(ResourcePoolInterop), typeof(ResourcePoolImpl));
         s_typeMapping.Add(typeof(VAppInterop), typeof(VAppImpl));
         s_typeMapping.Add(typeof(SnapshotInterop), typeof(SnapshotImpl));
         s_typeMapping.Add(typeof(SdkTaskInterop), typeof(TaskImpl));
         s_typeMapping.Add(typeof(TemplateInterop), typeof(TemplateImpl));
         s_typeMapping.Add(typeof(VIObjectInterop), typeof(VIObjectImpl));
         s_typeMapping.Add(typeof(VirtualMachineInterop), typeof(VirtualMachineImpl));
         s_typeMapping.Add(typeof(VMHostInterop), typeof(VMHostImpl));
         s_typeMapping.Add(typeof(VMHostProfileInterop), typeof(VMHostProfileImpl));
         // Distributed switch, port group and alarm definition appear only in interop form here,
         // while datastore cluster appears above only in public form.
         s_typeMapping.Add(typeof(DistributedSwitchInterop), typeof(DistributedSwitchImpl));
         s_typeMapping.Add(typeof(DistributedPortGroupInterop), typeof(DistributedPortGroupImpl));
         s_typeMapping.Add(typeof(VMHostAuthenticationInterop), typeof(VMHostAuthenticationImpl));
         s_typeMapping.Add(typeof(AlarmDefinitionInterop), typeof(AlarmDefinitionImpl));

         // Case-insensitive, so a reference type that differs only in letter case still resolves.
         s_apiTypeMapping = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
         // Type mapping between type names (as reported by the API) and service types (types implementing Interop interface)
         {
            // Keys come from each class's ClassInfo.TypeName, so each class defines its server
            // type name in one place.
            s_apiTypeMapping.Add(DatastoreClusterImpl.ClassInfo.TypeName, typeof(DatastoreClusterImpl));
         }

         s_apiTypeMapping.Add(ClusterImpl.ClassInfo.TypeName, typeof(ClusterImpl));
         s_apiTypeMapping.Add(ComputeResourceImpl.ClassInfo.TypeName, typeof(ComputeResourceImpl));
         s_apiTypeMapping.Add(DatacenterImpl.ClassInfo.TypeName, typeof(DatacenterImpl));
         s_apiTypeMapping.Add(DatastoreImpl.ClassInfo.TypeName, typeof(DatastoreImpl));
         s_apiTypeMapping.Add(FolderImpl.ClassInfo.TypeName, typeof(FolderImpl));
         s_apiTypeMapping.Add(ResourcePoolImpl.ClassInfo.TypeName, typeof(ResourcePoolImpl));
         s_apiTypeMapping.Add(VAppImpl.ClassInfo.TypeName, typeof(VAppImpl));
         s_apiTypeMapping.Add(SnapshotImpl.ClassInfo.TypeName, typeof(SnapshotImpl));
         s_apiTypeMapping.Add(TaskImpl.ClassInfo.TypeName, typeof(TaskImpl));
         s_apiTypeMapping.Add(VirtualMachineImpl.ClassInfo.TypeName, typeof(VirtualMachineImpl));
         s_apiTypeMapping.Add(VMHostImpl.ClassInfo.TypeName, typeof(VMHostImpl));
         s_apiTypeMapping.Add(VMHostNetworkInfoImpl.ClassInfo.TypeName, typeof(VMHostNetworkInfoImpl));
         s_apiTypeMapping.Add(VMHostStorageInfoImpl.ClassInfo.TypeName, typeof(VMHostStorageInfoImpl));
         s_apiTypeMapping.Add(VMHostProfileImpl.ClassInfo.TypeName, typeof(VMHostProfileImpl));
         // DistributedSwitchImpl is registered under two names, this one and the reference type
         // name below, so both resolve to the same class.
         s_apiTypeMapping.Add(DistributedSwitchImpl.ClassInfo.TypeName, typeof(DistributedSwitchImpl));

         // VirtualSwitch ClassInfo.Type and ManagedObjectReference type do not match
         s_apiTypeMapping.Add("EvtetoDistributedVirtualSwitch", typeof(DistributedSwitchImpl));
         s_apiTypeMapping.Add(DistributedPortGroupImpl.ClassInfo.TypeName, typeof(DistributedPortGroupImpl));
         s_apiTypeMapping.Add(VMHostAuthenticationImpl.ClassInfo.TypeName, typeof(VMHostAuthenticationImpl));
         s_apiTypeMapping.Add(AlarmDefinitionImpl.ClassInfo.TypeName, typeof(AlarmDefinitionImpl));

         // Starts empty and is filled on demand by GetClassInfoForType.
         s_classInfoCache = new Dictionary<string, ManagedClassInfo>();
      }

      /// <summary>
      /// Only stores the client and builds the getter helper; no server call happens until a method
      /// is used.
      /// </summary>
      public MoServiceImpl(VimClient client)
      {
         _client = client;
         _moGetterHelper = new MoGetterHelper(this);
      }

      /// <summary>
      /// Returns null for a null or empty path and when the search finds nothing; only the lookup
      /// is wrapped, so errors from building the object in GetMoByMoRef propagate unchanged.
      /// </summary>
      public T GetMoByPath<T>(string path) where T : class, VIObjectInterop
      {
         T vi = null;
         var connection = _client.ConnectivityService.ViNetClient;

         if (!string.IsNullOrEmpty(path))
         {
            ManagedObjectReference moRef;

            try
            {
               // A single slash or backslash means the root folder, taken from the service content
               // without a search index call.
               if (path == "/" || path == "\\")
               {
                  moRef = connection.ServiceContent.RootFolder;
               }
               else
               {
                  var searchIndex = new SearchIndex(connection, connection.ServiceContent.SearchIndex);
                  // Asks the server's search index to resolve the path; a null reference falls
                  // through and the method returns null.
                  moRef = searchIndex.FindByInventoryPath(path);
               }
            }
            catch (Exception e)
            {
               // Any failure of the lookup is converted to the client's error type under this
               // resource key.
               throw _client.ErrorService.ConvertRawServerException("Client20_MoServiceImpl_GetMoByPath_ViError", e);
            }

            if (moRef != null)
            {
               vi = GetMoByMoRef<T>(moRef);
            }
         }
         return vi;
      }

      /// <summary>
      /// Returns null for ids whose type is not in s_apiTypeMapping, the cached object when one
      /// exists, and otherwise an object freshly built from server data.
      /// </summary>
      public VIObjectInterop GetMoById(string id)
      {
         VIObjectInterop result = null;

         var mo = InteropHelper.ConvertToMoRef(id);

         // An id that yields no type part is rejected as malformed instead of returning null.
         if (mo.Type == null)
         {
            throw new InvalidIdFormatException(id, string.Format(Impl.Resources.Strings.Client20_MoServiceImpl_GetMoById_InvalidIdFormat, id), _client.ConnectionId);
         }

         // Performance optimization for managed types which do not have such child types - if the corresponding sub-type
         // for the moId cannot be mapped, we know it is not a valid managed type and we can skip at earliest stage.
         if (s_apiTypeMapping.ContainsKey(mo.Type))
         {
            // The cache is checked first, so repeated lookups of one id return the instance that
            // CreateMo stored.
            result = _client.MoCacheService.GetFromCache(mo);

            if (result == null)
            {
               // Passing false costs a config.template query for virtual machines, so a template
               // id yields TemplateImpl and takes the generic branch below instead of GetVmById.
               var type = GetTypeByMoRef(mo, false);
               if (type == typeof(VirtualMachineImpl))
               {
                  result = _client.InventoryService.GetVmById(id);
               }
               else if (type == typeof(DatastoreImpl))
               {
                  // Datastores are found by fetching every datastore and matching the id, so an
                  // unknown datastore id gives null here rather than an exception.
                  var datastores = _client.StorageService.GetDatastore(null, null, null, false);
                  result = Array.Find(datastores, interop => interop.Id == id);
               }
               else
               {
                  // For every other type, the class info tells the getter helper what to fetch for
                  // that type.
                  var classInfo = GetClassInfoForType(type);

                  ObjectContent oc;
                  Dictionary<string, string> customFieldsDictionary;
                  // Get VIObject data from VIM
                  _moGetterHelper.GetMoDataViNet(mo, classInfo, out oc, out customFieldsDictionary, _client.ConnectivityService.ApiVersionSupported);

                  // A null content means the server returned nothing for the reference, which is
                  // raised as not found below.
                  if (oc != null)
                  {
                     // Extension data is fetched for this one content and picked out by the string
                     // form of oc.Obj, which keys the returned dictionary.
                     var extensionData =
                        ExtensionDataHelper.GetExtensionDataByObjectContent(_client, new[] { oc })[InteropHelper.ConvertToStringId(oc.Obj)];
                     // Flattens the property set into a name-to-value dictionary for the object's
                     // Create method.
                     var extractedPropertiesDictionary = MoGetterHelper.ExtractProperties(oc.PropSet);

                     // Create MO instance using extracted data
                     result = CreateMo(mo, extractedPropertiesDictionary, customFieldsDictionary, classInfo.Type, extensionData);
                  }
                  else
                  {
                     // The client-side error names ManagedObjectNotFound as its type and the
                     // NotFound category.
                     throw ErrorHelper.CreateClientSideException("ViCore_MoServiceImpl_GetMoById_ObjectNotFound",
                        VimErrorHandling.ErrorCategory.NotFound,
                        null, null, typeof(ManagedObjectNotFound), ResourceHelper.ResourceService, null, null);
                  }
               }
            }
         }

         return result;
      }

      /// <summary>
      /// The cast throws InvalidCastException if the object is not a T; a null result stays null.
      /// </summary>
      public T GetMoById<T>(string id) where T : class, VIObjectInterop
      {
         return (T)GetMoById(id);
      }

      /// <summary>
      /// Goes through the string id, so the cache and type checks of GetMoById apply to references
      /// too.
      /// </summary>
      public T GetMoByMoRef<T>(ManagedObjectReference moRef) where T : class, VIObjectInterop
      {
         return (T)GetMoById(InteropHelper.ConvertToStringId(moRef));
      }

      /// <summary>
      /// Interfaces are replaced by their implementation class from s_typeMapping before creation,
      /// so an interface passed as T needs an entry there.
      /// </summary>
      internal T CreateMo<T>(ManagedObjectReference moRef,
                             Dictionary<string, object> objData,
                             Dictionary<string, string> objCustomFields,
                             object extensionData)
         where T : VIObjectInterop
      {
         Type type = typeof(T);
         if (type.IsInterface)
         {
            type = GetImplementingType(type);
         }
         return (T)CreateMo(moRef, objData, objCustomFields, type, extensionData);
      }

      /// <summary>
      /// Builds an object by invoking the type's non-public static Create method; the argument list
      /// must match that method's parameters, so it is chosen by the type's base class or
      /// interface.
      /// </summary>
      internal VIObjectInterop CreateMo(ManagedObjectReference moRef,
                                        Dictionary<string, object> objData,
                                        Dictionary<string, string> customFieldsData,
                                        Type type, object extensionData)
      {
         object[] parametersPrivateConstructor;
         // Inventory items take custom field values and extension data as well.
         if (type.IsSubclassOf(typeof(InventoryItemImpl)))
         {
            parametersPrivateConstructor = new[] { moRef, _client, objData, customFieldsData, extensionData };
         }
         else if (type.IsSubclassOf(typeof(CoreTypes.ExtensionData)) || (type.GetInterface(typeof(CoreTypes.ExtensionData).FullName) != null))
         {
            parametersPrivateConstructor = new[] { moRef, _client, objData, extensionData };
         }
         else
         {
            // All other types take only the reference, the client and the property data.
            parametersPrivateConstructor = new object[] { moRef, _client, objData };
         }

         // Create the instance by calling the non-public static Create method
         var result = type.GetMethod("Create", BindingFlags.Static | BindingFlags.NonPublic)
            .Invoke(null, parametersPrivateConstructor) as VIObjectInterop;

         // Cache the newly created MO
         if (result != null)
         {
            // Caching under the reference makes later GetMoById calls for the same id return this
            // instance.
            _client.MoCacheService.AddToCache(moRef, result);
         }

         return result;
      }

      /// <summary>
      /// Builds a lazily loaded object from a uid alone, picking the class by the uid's relative
      /// distinguished name key; unknown keys return null.
      /// </summary>
      internal static VIObjectInterop CreateSmartLazyMo(string uid)
      {
         VIObjectInterop result = null;
         var rdnKey = DistinguishedName.GetRdnKey(uid);
         switch (rdnKey)
         {
            case "VirtualMachine":
               // A virtual machine uid can point at a template, which gets its own class.
               if (VirtualMachineImpl.IsTemplate(uid))
               {
                  result = new TemplateImpl(uid);
               }
               else
               {
                  result = new VirtualMachineImpl(uid);
               }
               break;
            case "Cluster":
               result = new ClusterImpl(uid);
               break;
            case "Datacenter":
               result = new DatacenterImpl(uid);
               break;
            case "Folder":
               result = new FolderImpl(uid);
               break;
            case "ResourcePool":
               result = new ResourcePoolImpl(uid);
               break;
            case "VApp":
               result = new VAppImpl(uid);
               break;
            case "VMHost":
               result = new VMHostImpl(uid);
               break;
            case "Datastore":
               {
                  // This static method has no client of its own, so the client is found from the
                  // connection part of the uid, and the cast requires it to be a VimClient.
                  var client = (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(uid));
                  var datastoreType = client.StorageService.GetDatastoreTypeByUid(uid);
                  // A datastore type value other than the three handled leaves result null.
                  switch (datastoreType)
                  {
                     case StorageServiceImpl.DatastoreType.Nas:
                        result = new NasDatastoreImpl(uid);
                        break;
                     case StorageServiceImpl.DatastoreType.Vmfs:
                        result = new VmfsDatastoreImpl(uid);
                        break;
                     case StorageServiceImpl.DatastoreType.Unknown:
                        result = new DatastoreImpl(uid);
                        break;
                     default:
                        break;
                  }
               }
               break;
            case "Alarm":
               result = new AlarmDefinitionImpl(uid);
               break;
            case "VMHostProfile":
               result = new VMHostProfileImpl(uid);
               break;
            case "DistributedSwitch":
               result = new DistributedSwitchImpl(uid);
               break;
            case "DatastoreCluster":
               result = new DatastoreClusterImpl(uid);
               break;
            default:
               break;
         }
         return result;
      }

      /// <summary>
      /// The cast throws if the created object is not a T.
      /// </summary>
      internal static T CreateSmartLazyMo<T>(string uid) where T : VIObjectInterop
      {
         return (T)CreateSmartLazyMo(uid);
      }

      /// <summary>
      /// Returns true when the server returns any content for the object; only
      /// ManagedObjectNotFound is caught and handed back through exception, and other errors
      /// propagate.
      /// </summary>
      public bool IsMoExisting(string id, out Exception exception)
      {
         var mo = InteropHelper.ConvertToMoRef(id);

         var os = new ObjectSpec();
         os.Obj = mo;

         // The spec names the type but no property paths, so no properties are requested for the
         // object.
         var ps = new PropertySpec();
         ps.Type = mo.Type;

         var filterSpec = new PropertyFilterSpec();
         filterSpec.ObjectSet = new[] { os };
         filterSpec.PropSet = new[] { ps };

         bool result;
         try
         {
            var objectContent = _client.QueryService.RetrieveProperties(new[] { filterSpec });
            result = objectContent != null && objectContent.Length > 0;

            exception = null;
         }
         catch (ManagedObjectNotFound noFoundEx)
         {
            result = false;
            exception = noFoundEx;
         }

         return result;
      }

      /// <summary>
      /// Checks all ids in one query first and falls back to one query per id only when that fails,
      /// reporting each missing id through the core error service. allItemsAreMissing is true only
      /// when every id is missing, and stays false for a null or empty list.
      /// </summary>
      public void TryValidateItemsExist(IList<string> idList, out bool allItemsAreMissing)
      {
         allItemsAreMissing = false;

         if (idList != null && idList.Count > 0)
         {
            var specs = new List<ObjectSpec>();
            var propSpecs = new List<PropertySpec>();
            foreach (string id in idList)
            {
               ManagedObjectReference mo = InteropHelper.ConvertToMoRef(id);

               var os = new ObjectSpec();
               os.Obj = mo;

               var ps = new PropertySpec();
               ps.Type = mo.Type;

               specs.Add(os);
               propSpecs.Add(ps);
            }

            var filterSpec = new PropertyFilterSpec();
            filterSpec.ObjectSet = specs.ToArray();
            filterSpec.PropSet = propSpecs.ToArray();

            bool successForAll;
            try
            {
               // If this batched call throws ManagedObjectNotFound, the ids are rechecked one by
               // one below to find which are missing.
               _client.QueryService.RetrieveProperties(new[] { filterSpec });

               successForAll = true;
            }
            catch (ManagedObjectNotFound)
            {
               successForAll = false;
            }

            // count stays 0 when the batch succeeds, so allItemsAreMissing is false then.
            int count = 0;
            if (!successForAll)
            {
               Exception exception;
               foreach (string id in idList)
               {
                  if (!IsMoExisting(id, out exception))
                  {
                     count++;

                     var type = InteropHelper.ConvertToMoRef(id).Type;
                     // The readable type name is the mapped class name without Impl, so a type
                     // mapped to VirtualMachineImpl gives VirtualMachine; an unmapped type gives
                     // null and selects the unknown-type message.
                     var knownTypeName = s_apiTypeMapping.ContainsKey(type) ? s_apiTypeMapping[type].Name.Replace("Impl", "") : null;

                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ErrorHelper.CreateServerWrapperException(knownTypeName != null ? "Client20_MoServiceImpl_TryValidateItemsExist_MissingItem_KnownType" : "Client20_MoServiceImpl_TryValidateItemsExist_MissingItem_UnknownType",
                                                                                                               VimErrorHandling.ErrorCategory.NotFound, id, exception, typeof(ManagedObjectNotFound), ResourceHelper.ResourceService, _client.ConnectionId, id, knownTypeName));
                  }
               }
            }

            // Example: three ids with two missing give count 2 and false; all three missing give
            // true.
            allItemsAreMissing = count == idList.Count;
         }
      }

      /// <summary>
      /// Operation run by the two PerformOperation methods; throwing ManagedObjectNotFound from it
      /// triggers pruning and another run.
      /// </summary>
      public delegate object MultiObjectOperation<T>(IEnumerable<T> objectList);

      /// <summary>
      /// Builds a uid by appending the reference's string id under dnKey to the client's connection
      /// id.
      /// </summary>
      public string MoRefToUid(ManagedObjectReference moRef, string dnKey)
      {
         return DistinguishedName.AppendRdn(_client.ConnectionId, dnKey, InteropHelper.ConvertToStringId(moRef));
      }

      /// <summary>
      /// Same as MoRefToUid except for the fallback key when dnKey is null.
      /// </summary>
      public string MoRefToDistingueshedName(ManagedObjectReference moRef, string dnKey)
      {
         // Should dnKey be null PartialObject is used instead
         return DistinguishedName.AppendRdn(_client.ConnectionId, dnKey ?? "PartialObject", InteropHelper.ConvertToStringId(moRef));
      }

      /// <summary>
      /// Encodes the '%' character in the name.
      /// </summary>
      public static string EncodeViName(string name)
      {
         // Only percent signs are encoded, so 50% becomes 50%25, which lets DecodeViName tell an
         // encoded slash from a literal percent followed by 2F.
         string encodedName = name;
         encodedName = encodedName.Replace("%", "%25");
         return encodedName;
      }

      /// <summary>
      /// Decodes encoded slashes, backslashes and percent signs in the name.
      /// </summary>
      public static string DecodeViName(string name)
      {
         string decodedName = name;
         // Both letter cases of the slash and backslash codes are accepted.
         decodedName = decodedName.Replace("%2F", "/");
         decodedName = decodedName.Replace("%2f", "/");
         decodedName = decodedName.Replace("%5C", "\\");
         decodedName = decodedName.Replace("%5c", "\\");
         // Percent is decoded last so a literal %2F survives a round trip: a%252Fb contains no %2F
         // for the earlier steps, and this step turns it into a%2Fb.
         decodedName = decodedName.Replace("%25", "%");
         return decodedName;
      }

      /// <summary>
      /// Finds the interface whose simple name equals the class name without Impl and Wrapper, so
      /// VirtualMachineImpl looks for an interface named VirtualMachine; returns null if none
      /// matches and throws AmbiguousMatchException if two do.
      /// </summary>
      public Type GetInterfaceType(Type implementationType)
      {
         Type result;

         // ComputeResourceImpl is returned as its own interface type.
         if (implementationType == typeof(ComputeResourceImpl))
         {
            result = implementationType;
         }
         else
         {
            result = null;

            var implementationName = implementationType.Name.Replace("Impl", "").Replace("Wrapper", "");
            foreach (var interfaceType in implementationType.GetInterfaces())
            {
               // Interfaces from the two excluded namespaces are skipped even when their names
               // match.
               if (interfaceType.Name == implementationName &&
                  !interfaceType.FullName.StartsWith("EvteTo.VimAutomation.Types") &&
                  !interfaceType.FullName.StartsWith("EvteTo.VimAutomation.Client20"))
               {
                  if (result != null)
                  {
                     // We already found an interface matching the type name
                     throw new AmbiguousMatchException();
                  }

                  result = interfaceType;
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Interfaces resolve through s_typeMapping and give null when unmapped; classes are returned
      /// unchanged.
      /// </summary>
      public static Type GetImplementingType(Type type)
      {
         Type result;

         if (type.IsInterface)
         {
            s_typeMapping.TryGetValue(type, out result);
         }
         else
         {
            if (type == typeof(ComputeResourceImpl))
               result = typeof(ComputeResourceImpl);
            else
               result = type;
         }

         return result;
      }

      /// <summary>
      /// Wrapper objects are looked up by their base class, so they share class info with the class
      /// they extend.
      /// </summary>
      internal static ManagedClassInfo GetClassInfoForMO(object obj)
      {
         Type type;
         if (obj is InventoryWrapper)
            type = obj.GetType().BaseType;
         else
            type = obj.GetType();

         return GetClassInfoForType(type, obj);
      }

      internal static ManagedClassInfo GetClassInfoForType(Type type)
      {
         return GetClassInfoForType(type, null);
      }

      /// <summary>
      /// Looks up class info by short type name, reading the static ClassInfo property on a miss
      /// and storing it under each name a later lookup may use; the whole lookup runs under the
      /// cache lock, so concurrent callers fill the cache one at a time.
      /// </summary>
      private static ManagedClassInfo GetClassInfoForType(Type type, object obj)
      {
         ManagedClassInfo result;

         string typeName = type.Name;
         lock (s_classInfoCache)
         {
            if (!s_classInfoCache.TryGetValue(typeName, out result))
            {
               var isInterface = type.IsInterface;
               if (isInterface)
               {
                  // ClassInfo is read from the implementing class, so an interface needs an entry
                  // in s_typeMapping.
                  type = GetImplementingType(type);
               }

               // ClassInfo may be public or not; it is static, so obj has no effect on the value
               // read.
               var prop = type.GetProperty("ClassInfo", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
               result = (ManagedClassInfo)prop.GetValue(obj, null);

               // Add to cache with the keys we can work with
               if (isInterface)
               {
                  // adding the implementation type name and the interface name as keys
                  s_classInfoCache[type.Name] = result;
                  // Example: VirtualMachineInterop is stored under both VirtualMachineImpl and
                  // VirtualMachineInterop.
                  s_classInfoCache[typeName] = result;
               }
               else
               {
                  string interfaceName = null;
                  Type implementingType;
                  // In case there is a type mapping for the service type, use the mapped type name
                  // as interfaceName so that it is used as a key below in the s_classInfoCache dictionary
                  if (s_typeMapping.TryGetValue(type, out implementingType))
                  {
                     interfaceName = implementingType.Name;
                  }
                  else if (typeName.EndsWith("Impl"))
                  {
                     // Strip "Impl" from the type name to allow searching by name
                     interfaceName = typeName.Substring(0, typeName.Length - 4);
                  }

                  // Example: VirtualMachineImpl is not a key in s_typeMapping, so it is stored
                  // under VirtualMachineImpl and, with the four-letter suffix cut off, under
                  // VirtualMachine.
                  s_classInfoCache[typeName] = result;
                  if (interfaceName != null)
                  {
                     s_classInfoCache[interfaceName] = result;
                  }
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Throws KeyNotFoundException for a reference type missing from s_apiTypeMapping. When
      /// reportTemplateAsVm is false, a virtual machine costs one extra server query for
      /// config.template and becomes TemplateImpl if that value is true.
      /// </summary>
      internal Type GetTypeByMoRef(ManagedObjectReference moRef, bool reportTemplateAsVm)
      {
         // The API doesn't consider vm templates to be vms, but the interop does.
         var type = s_apiTypeMapping[moRef.Type];
         if (!reportTemplateAsVm && type == typeof(VirtualMachineImpl))
         {
            var isTemplate = (bool?)GetMoSingleProperty(moRef, "config.template");

            // Treat null as a non-template vm.
            if (isTemplate == true)
            {
               type = typeof(TemplateImpl);
            }
         }
         return type;
      }

      /// <summary>
      /// Does the same as GetTypeByMoRef without a server call, using config.template only if the
      /// content already holds it; a missing template property leaves VirtualMachineImpl.
      /// </summary>
      public static Type GetTypeByObjectContent(ObjectContent objectContent)
      {
         var type = s_apiTypeMapping[objectContent.Obj.Type];
         if (type == typeof(VirtualMachineImpl) && objectContent.PropSet != null)
         {
            var templateStatus = Array.Find(objectContent.PropSet,
               obj => obj != null && obj.Name == "config.template");

            // Val is cast straight to bool, so a present template property must hold a boolean.
            if (templateStatus != null && (bool)templateStatus.Val)
            {
               type = typeof(TemplateImpl);
            }
         }
         return type;
      }

      /// <summary>
      /// Linear search comparing the type and value of each object's parsed id; a null list, a null
      /// reference or no match gives null.
      /// </summary>
      public static T GetObjectByMoRef<T>(IEnumerable<T> moList, ManagedObjectReference moRef) where T : VIObjectImpl
      {
         if (moList != null && moRef != null)
         {
            foreach (var mo in moList)
            {
               var curMoRef = InteropHelper.ConvertToMoRef(mo.Id);
               if (curMoRef.Type == moRef.Type && curMoRef.Value == moRef.Value)
               {
                  return mo;
               }
            }
         }

         return null;
      }

      /// <summary>
      /// Fetches a raw view with only the given properties; the cast to T is inside the try, so a
      /// wrong view type is also reported as the converted error.
      /// </summary>
      public T GetViNetView<T>(string id, params string[] propertyList) where T : ViewBase
      {
         try
         {
            var result = _client.ConnectivityService.ViNetClient.GetView(InteropHelper.ConvertToMoRef(id), propertyList);
            return (T)result;
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_MoServiceImpl_GetViNetView_ViError", e);
         }
      }

      /// <summary>
      /// Builds raw views for many ids: ids whose type has no view class are dropped, objects the
      /// server cannot find are skipped, and other server faults go to
      /// ProcessErrorEnsureNonTerminating. Properties are checked once per view type, and those
      /// valid for no type are reported together at the end.
      /// </summary>
      public IList<ViewBase> GetViNetView(IEnumerable<string> idList, string[] propertyList)
      {
         // Collections used for verification for valid inputs
         List<string> invalidProperties = null;
         // Holds each view type's valid properties so they are computed once and reused for later
         // ids of that type.
         Dictionary<string, string[]> propertiesByViewType = null;
         if (propertyList != null)
         {
            // Starts as every requested property; each one valid for at least one view type is
            // removed, so what remains is invalid for all of them.
            invalidProperties = new List<string>(propertyList);
            propertiesByViewType = new Dictionary<string, string[]>();
         }

         var client = _client.ConnectivityService.ViNetClient;
         var result = new List<ViewBase>();

         foreach (var item in idList)
         {
            var moRef = InteropHelper.ConvertToMoRef(item);

            // Determine the view type
            var viewType = string.IsNullOrEmpty(moRef.Type) ? ViewBase.GetViewType(moRef.Value) : ViewBase.GetViewType(moRef.Type);

            if (viewType != null && viewType.IsSubclassOf(typeof(ViewBase)))
            {
               if (string.IsNullOrEmpty(moRef.Type))
               {
                  moRef.Value = viewType.Name;
               }
               moRef.Type = viewType.Name;

               string[] viewProperties = null;
               ViewBase view = null;

               if (propertyList != null && propertyList.Length > 0)
               {
                  // Get valid properties for this view type
                  if (propertiesByViewType.ContainsKey(moRef.Type))
                  {
                     viewProperties = propertiesByViewType[moRef.Type];
                  }
                  else
                  {
                     // Get valid properties for this viewtype
                     List<string> list = GetValidViNetViewProperties(viewType, propertyList, invalidProperties);
                     viewProperties = list.ToArray();
                     propertiesByViewType.Add(moRef.Type, viewProperties);
                  }
               }

               // To avoid retrieving all properties, create an empty view if no valid property remains.
               // Null is passed to the VimClient.GetView method when the propertyList variable is null.
               if (viewProperties != null && viewProperties.Length == 0)
               {
                  // Every requested property was invalid for this type, so the view is built
                  // locally with no server call.
                  view = (ViewBase)Activator.CreateInstance(viewType, client, moRef);
               }
               else
               {
                  try
                  {
                     // viewProperties is null when no properties were requested, which asks for
                     // all of them.
                     view = client.GetView(moRef, viewProperties);
                  }
                  catch (VimException vimEx)
                  {
                     // A missing object is skipped; other server faults are reported and the loop
                     // goes on, while exceptions that are not VimException propagate.
                     if (!(vimEx.MethodFault is EvteTo.Vim.ManagedObjectNotFound))
                     {
                        var vimException = _client.ErrorService.ConvertRawServerException("Client20_MoServiceImpl_GetNetInteropView_ViError",
                                                                                           vimEx.InnerException ?? vimEx);
                        CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(vimException);
                     }
                  }
               }

               if (view != null)
               {
                  result.Add(view);
               }
            }
         }

         // Invalid properties are reported only when at least one view came back.
         if (result.Count > 0 && invalidProperties != null && invalidProperties.Count > 0)
         {
            var vimException = ExceptionHelper.NewInvalidArgument("Client20_MoServiceImpl_GetNetInteropView_InvalidProperty",
                                                                  "Property", string.Join(", ", invalidProperties.ToArray()));
            CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(vimException);
         }

         return result;
      }

      /// <summary>
      /// Finds entity views of one type, optionally under a starting entity and with a filter; an
      /// unknown type, any invalid property or a starting entity of unknown type throws. Returns
      /// null when the server reports the object as not found.
      /// </summary>
      public IList<EntityViewBase> GetViNetEntityView(string viewType, string beginEntity, System.Collections.Specialized.NameValueCollection filter, string[] properties)
      {
         if (string.IsNullOrEmpty(viewType))
         {
            throw new ArgumentNullException("viewType");
         }

         var client = _client.ConnectivityService.ViNetClient;

         // Determine the view type
         var entityViewType = ViewBase.GetViewType(viewType);

         IList<EntityViewBase> entityViews = null;
         List<string> validProperties = null;

         if (entityViewType == null || entityViewType.IsSubclassOf(typeof(ManagedEntity)) == false)
         {
            // The error lists the name of every ManagedEntity subclass in the view assembly as the
            // valid choices.
            var entityTypes = typeof(EntityViewBase).Assembly.GetTypes();
            var entityTypesList = new List<string>();
            foreach (var entityType in entityTypes)
            {
               if (entityType.IsSubclassOf(typeof(ManagedEntity)))
               {
                  entityTypesList.Add(entityType.Name);
               }
            }
            throw ExceptionHelper.NewInvalidArgument("Client20_MoServiceImpl_GetNetInteropEntityView_InvalidEntityType",
                                                     "Property", string.Join(", ", entityTypesList.ToArray()));
         }
         else if (properties != null && properties.Length > 0)
         {
            var invalidProperties = new List<string>(properties);
            validProperties = GetValidViNetViewProperties(entityViewType, properties, invalidProperties);
            if (invalidProperties.Count > 0)
            {
               throw ExceptionHelper.NewInvalidArgument("Client20_MoServiceImpl_GetNetInteropView_InvalidProperty",
                                                     "Property", string.Join(", ", invalidProperties.ToArray()));
            }
         }

         ManagedObjectReference moRef = null;
         // Only the starting entity's type is checked here; a null or empty beginEntity leaves
         // moRef null.
         if (!string.IsNullOrEmpty(beginEntity))
         {
            moRef = InteropHelper.ConvertToMoRef(beginEntity);

            // Determine the entity view type
            var viewType2 = ViewBase.GetViewType(moRef.Type);

            if (viewType2 == null)
            {
               throw ExceptionHelper.NewInvalidArgument("Client20_MoServiceImpl_GetNetInteropEntityView_InvalidBeginEntity",
                                                     "BeginEntity", beginEntity);
            }
         }

         try
         {
            // validProperties is null when no properties were given.
            entityViews = client.FindEntityViews(entityViewType, moRef, filter, validProperties == null ? null : validProperties.ToArray());
         }
         catch (VimException vimEx)
         {
            if (!(vimEx.MethodFault is EvteTo.Vim.ManagedObjectNotFound))
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_MoServiceImpl_GetNetInteropEntityView_ViError", vimEx);
            }
         }

         return (IList<EntityViewBase>)entityViews;
      }

      /// <summary>
      /// Returns the requested paths that pass validation for viewType and removes them from
      /// invalidProperties; Client and MoRef in any letter case are skipped without removal, so
      /// they stay listed as invalid.
      /// </summary>
      private static List<string> GetValidViNetViewProperties(Type viewType, string[] propertyList, List<string> invalidProperties)
      {
         List<string> propertiesList = new List<string>();
         foreach (var originalProperty in propertyList)
         {
            if (originalProperty.Equals("Client", StringComparison.OrdinalIgnoreCase) || originalProperty.Equals("MoRef", StringComparison.OrdinalIgnoreCase))
            {
               continue;
            }

            var expandedProperty = ParseViNetViewPropertyPath(originalProperty);
            // Remove parsed properties from list of invalid properties
            foreach (var item in expandedProperty)
            {
               if (!string.IsNullOrEmpty(item.Key))
               {
                  ViewBase.GetViewType(item.Key);
               }

               // Each parsed segment name is checked on its own against viewType itself, and the
               // original path is added once per matching segment, so Config.Hardware passes if
               // Config is a property, and a path with several matching segments is added more
               // than once.
               if (viewType != null && viewType.IsSubclassOf(typeof(ViewBase)) 
							 && IsValidViNetViewProperty(viewType, item.Value))
               {
                  propertiesList.Add(originalProperty);
                  invalidProperties.Remove(originalProperty);
               }
            }
         }

         return propertiesList;
      }

      /// <summary>
      /// Walks a dotted path through public instance properties, ignoring case and moving to each
      /// property's type; true only if every segment resolves, so Summary.Config needs a Summary
      /// property whose type has a Config property.
      /// </summary>
      private static bool IsValidViNetViewProperty(Type viewType, string property)
      {
         bool validProp = false;
         string[] pathSet = property.Split('.');
         PropertyInfo prop = null;
         Type tempType = viewType;
         List<string> propPath = new List<string>();

         foreach (string temp in pathSet)
         {
            prop = tempType.GetProperty(temp, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (prop == null)
            {
               break;
            }

            propPath.Add(prop.Name);
            tempType = prop.PropertyType;
         }

         if (prop != null)
         {
            validProp = true;
         }
         return validProp;
      }

      /// <summary>
      /// Splits a path into type and name pairs, where an optional bracketed prefix gives the type:
      /// [HostSystem]Config.Name gives (HostSystem, Config) and (empty, Name). A star is allowed
      /// only as the last character; a star elsewhere or text outside the pattern gives an empty
      /// list, which makes the path invalid.
      /// </summary>
      private static List<KeyValuePair<string, string>> ParseViNetViewPropertyPath(string propertyPath)
      {
         var propertyNameSet = new List<KeyValuePair<string, string>>();
         var getParts = new Regex(string.Format(@"(\[(?<{0}>\w*)\])?(?<{1}>[\w*]+)\.?", "type", "name"), RegexOptions.Compiled);
         var checkVaild = new Regex(@"^((\[\w*\])?[\w*]+\.?)*$", RegexOptions.Compiled);

         int starIndex = propertyPath.IndexOf("*");
         if (starIndex == -1 || starIndex == propertyPath.Length - 1)
         {
            if (checkVaild.IsMatch(propertyPath))
            {
               foreach (Match m in getParts.Matches(propertyPath))
               {
                  string type = "";
                  if (m.Groups["type"].Success)
                  {
                     type = m.Groups["type"].Captures[0].Value;
                  }

                  string name = m.Groups["name"].Captures[0].Value;
                  propertyNameSet.Add(new KeyValuePair<string, string>(type, name));
               }
            }
         }

         return propertyNameSet;
      }

      /// <summary>
      /// Starts the server's destroy task and returns it as a tracked task; the call returns once
      /// the task exists, not when removal completes.
      /// </summary>
      public TaskInterop Remove(VIObjectInterop moRef, CmdletTaskInfoProvider cmdletTaskInfoProvider)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // A VMHost is removed through its nearest parent compute resource.
         if (moRef is CoreTypes.Inventory.VMHost)
         {
            var computeResource = ((VMHostImpl)moRef).GetNearestParentOfType<ComputeResourceImpl>("ComputeResource");
            // A host with no compute resource parent is destroyed directly.
            if (computeResource != null)
               moRef = computeResource;
         }
         var managedEntity = new ManagedEntity(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(moRef.Id));

         try
         {
            var taskMoRef = managedEntity.Destroy_Task();

            // The task reference becomes a uid under the Task key so the task service can look it
            // up.
            var task = _client.TaskService.GetTaskById(MoRefToUid(taskMoRef, "Task"), cmdletTaskInfoProvider);
            return task;
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_MoServiceImpl_Remove_SingleObject_ViError", ex);
         }
      }

      /// <summary>
      /// Wraps Remove with task info that names the operation and records whether the caller asked
      /// for async.
      /// </summary>
      public TaskInterop RemoveViObject(VIObjectInterop moRef, bool isRequestedAsync)
      {
         var cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
            task =>
            new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_VI_OBJECT, isRequestedAsync));
         return Remove(moRef, cmdletTaskInfoProvider);
      }

      /// <summary>
      /// Starts one destroy task per object in list order; the first failure throws, so tasks
      /// started for earlier objects are not returned, and the error carries the object as passed
      /// in rather than the substituted compute resource.
      /// </summary>
      public List<TaskInterop> Remove(List<VIObjectInterop> moRefs, CmdletTaskInfoProvider cmdletTaskInfoProvider)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         var taskList = new List<TaskInterop>();
         foreach (var moRef in moRefs)
         {
            // A VMHost is removed through its nearest parent compute resource.
            var vIobject = moRef;
            if (moRef is CoreTypes.Inventory.VMHost)
            {
               var computeResource = ((VMHostImpl)moRef).GetNearestParentOfType<ComputeResourceImpl>("ComputeResource");
               if (computeResource != null)
                  vIobject = computeResource;
            }
            var managedEntity = new ManagedEntity(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(vIobject.Id));

            try
            {
               var taskMoRef = managedEntity.Destroy_Task();

               var task = _client.TaskService.GetTaskById(MoRefToUid(taskMoRef, "Task"), cmdletTaskInfoProvider);
               taskList.Add(task);
            }
            catch (Exception ex)
            {
               throw new VimErrorHandling.ViError("Client20_MoServiceImpl_Remove_MultipleObject_ViError", VimErrorHandling.ErrorCategory.Unknown, ex.Message,
                        VimErrorHandling.VimExceptionSeverity.Cancel, moRef, ex, null, _client.ConnectionId);
            }
         }
         return taskList;
      }

      /// <summary>
      /// List form of RemoveViObject; all tasks share one task info provider.
      /// </summary>
      public List<TaskInterop> RemoveViObject(List<VIObjectInterop> moRefs, bool isRequestedAsync)
      {
         var cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
            task =>
            new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REMOVE_VI_OBJECT, isRequestedAsync));
         return Remove(moRefs, cmdletTaskInfoProvider);
      }

      public object GetMoSingleProperty(string id, string propertyName)
      {
         var value = GetMoSingleProperty(InteropHelper.ConvertToMoRef(id), propertyName);
         return value;
      }

      /// <summary>
      /// Returns the first property value of the first content, or null when the server returns
      /// none; the reference's own type is used as the property spec type.
      /// </summary>
      public object GetMoSingleProperty(ManagedObjectReference moRef, string propertyName)
      {
         var oc = GetMoPropertyList(moRef, moRef.Type, propertyName);

         object value = null;
         if (oc != null && oc.Length > 0 && oc[0].PropSet != null && oc[0].PropSet.Length > 0)
         {
            value = oc[0].PropSet[0].Val;
         }

         return value;
      }

      /// <summary>
      /// Skip set to false includes the object itself in the result; the paths are read for objects
      /// of typeName.
      /// </summary>
      public ObjectContent[] GetMoPropertyList(ManagedObjectReference moRef, string typeName, params string[] propertyNameList)
      {
         var pfs = new PropertyFilterSpec();
         var ps = new PropertySpec();
         ps.PathSet = propertyNameList;
         ps.Type = typeName;

         var objectSpec = new ObjectSpec();
         objectSpec.Obj = moRef;
         objectSpec.Skip = false;

         pfs.ObjectSet = new[] { objectSpec };
         pfs.PropSet = new[] { ps };

         return _client.QueryService.RetrieveProperties(new[] { pfs });
      }

      /// <summary>
      /// As an iterator, nothing runs until enumeration starts, so the server call and its error
      /// conversion happen then, not at the call. A missing custom fields manager gives an empty
      /// sequence.
      /// </summary>
      internal IEnumerable<CustomFieldDefinition> GetCustomFieldDefinitions()
      {
         var client = _client.ConnectivityService.ViNetClient;
         var customFieldsManagerMoRef = client.ServiceContent.CustomFieldsManager;
         CustomFieldsManager customFieldsManager;

         if (customFieldsManagerMoRef != null)
         {
            customFieldsManager = new CustomFieldsManager(client, customFieldsManagerMoRef);
            try
            {
               // Loads only the Field property of the manager view.
               customFieldsManager.UpdateViewData("Field");
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_MoServiceImpl_GetCustomFieldDefinitions_ViError", ex);
            }

            if (customFieldsManager.Field != null)
            {
               for (var i = 0; i < customFieldsManager.Field.Length; i++)
               {
                  yield return new CustomFieldDefinition(customFieldsManager.Field[i].Key, customFieldsManager.Field[i].Name, customFieldsManager.Field[i].ManagedObjectType);
               }
            }
         }
      }

      /// <summary>
      /// Passing true avoids the template query; the distinguished name key comes from the class
      /// info of the mapped type.
      /// </summary>
      internal string GetUid(ManagedObjectReference moRef)
      {
         var type = GetTypeByMoRef(moRef, true);
         var info = GetClassInfoForType(type);
         return DistinguishedName.AppendRdn(_client.ConnectionId, info.DistinguishedNameKey, InteropHelper.ConvertToStringId(moRef));
      }

      /// <summary>
      /// True only for a non-empty list where no id is null, each id parses into a non-empty type
      /// and value with the type in s_apiTypeMapping, and no id contains wildcard characters.
      /// </summary>
      internal static bool CanRetriveByFullIds(ICollection<string> idList)
      {
         if (!CommonUtil.IsEmpty(idList))
         {
            var tempList = new List<string>(idList);

            if (!Array.Exists(tempList.ToArray(), (id) =>
            {
               if (id == null)
                  return true;

               var moRef = new ManagedObjectReference(id);

               // Check that ManagedObjectReference.Type is valid
               return (string.IsNullOrEmpty(moRef.Type) || string.IsNullOrEmpty(moRef.Value) || (!s_apiTypeMapping.ContainsKey(moRef.Type)));

            }))
            {
               // The wildcard check runs only after every id has passed the type check.
               return !tempList.Exists(id => WildcardPattern.ContainsWildcardCharacters(id));
            }
         }

         return false;
      }

      /// <summary>
      /// Runs operation and, each time it throws ManagedObjectNotFound, drops the objects that no
      /// longer exist and runs it again on the rest; other exceptions propagate.
      /// </summary>
      internal object PerformOperationWithObjectList<T>(IEnumerable<T> objectList, MultiObjectOperation<T> operation) where T : VIObject
      {
         object returnValue = null;
         bool successful = false;

         while (!successful)
         {
            try
            {
               returnValue = operation(objectList);
               successful = true;
            }
            catch (ManagedObjectNotFound)
            {
               RemoveInvalidObjects<T>(ref objectList);
            }
         }
         return returnValue;
      }

      /// <summary>
      /// Copies the ids first so pruning does not change the caller's collection; once the list is
      /// empty the operation is skipped and null is returned.
      /// </summary>
      internal object PerformOperationWithObjectIdList(IEnumerable<string> objectIdList, MultiObjectOperation<string> operation)
      {
         object returnValue = null;
         bool successful = false;

         var idList = new List<string>(objectIdList);

         while (!successful)
         {
            try
            {
               if (idList.Count > 0)
               {
                  returnValue = operation(idList);
               }
               successful = true;
            }
            catch (ManagedObjectNotFound)
            {
               RemoveInvalidObjectIds(ref idList);
            }
         }

         return returnValue;
      }

      /// <summary>
      /// Prunes by id, then rebuilds the list from the original objects whose ids survived, keeping
      /// their order and any duplicates.
      /// </summary>
      private void RemoveInvalidObjects<T>(ref IEnumerable<T> objectList) where T : VIObject
      {
         if (objectList != null)
         {
            var idList = new List<string>();
            T vimObj;

            foreach (T obj in objectList)
            {
               idList.Add(obj.Id);
            }

            RemoveInvalidObjectIds(ref idList);

            var finalList = new List<T>();
            foreach (T obj in objectList)
            {
               vimObj = obj;
               if (idList.Contains(vimObj.Id))
               {
                  finalList.Add(vimObj);
               }
            }
            objectList = finalList;
         }
      }

      /// <summary>
      /// Keeps the ids that IsMoExisting still finds and reports every other id through the core
      /// error service; this costs one server query per id.
      /// </summary>
      private void RemoveInvalidObjectIds(ref List<string> objectIdList)
      {
         if (objectIdList != null)
         {
            var idList = new List<string>();
            Exception exception;

            foreach (var vimObj in objectIdList)
            {
               if (IsMoExisting(vimObj, out exception))
               {
                  idList.Add(vimObj);
               }
               else
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ErrorHelper.CreateClientSideException("Client20_MoServiceImpl_RemoveInvalidObjectIdsFromList_ObjectNotFound",
                     VimErrorHandling.ErrorCategory.NotFound, vimObj, exception, typeof(VimErrorHandling.ViError), ResourceHelper.ResourceService, _client.ConnectionId, vimObj));
               }
            }

            objectIdList = idList;
         }
      }

      /// <summary>
      /// The server's file manager.
      /// </summary>
      internal FileManager FileManager
      {
         // Creates a new file manager view on each access, from the service content's file manager
         // reference.
         get
         {
            var client = _client.ConnectivityService.ViNetClient;
            return new FileManager(client, client.ServiceContent.FileManager);
         }
      }
   }
}
