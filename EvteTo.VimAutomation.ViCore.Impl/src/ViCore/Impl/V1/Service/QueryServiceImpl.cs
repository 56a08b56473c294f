/*
 * Runs vSphere property-collector queries for one client session and turns the results into
 * inventory objects. CollectList picks one of three paths. The first is a direct lookup by full
 * ids. The second is a two-pass filter: it first fetches names and parents for all candidates,
 * then fetches full data only for the ones that match. The third is a plain traversal of every
 * object under the given roots. Each path builds filter specs with the Setup/Create helpers and
 * sends them through RetrieveProperties or RetrievePropertiesStream, which page the results when
 * the server supports API 4.1. The results then go to GetObjectListByObjectContent, which adds
 * custom fields, cluster DAS/DRS data and extension data before creating each object. The client,
 * the collector and the API version are read lazily from the connectivity service and cached in
 * fields, so the first query needs a live connection.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;

using VimManagedObjectReference = EvteTo.Vim.ManagedObjectReference;
using VimObjectContent = EvteTo.Vim.ObjectContent;
using VimObjectSpec = EvteTo.Vim.ObjectSpec;
using VimPropertyFilterSpec = EvteTo.Vim.PropertyFilterSpec;
using VimPropertySpec = EvteTo.Vim.PropertySpec;
using VimSelectionSpec = EvteTo.Vim.SelectionSpec;
using VimTraversalSpec = EvteTo.Vim.TraversalSpec;
using VimRetrieveOptions = EvteTo.Vim.RetrieveOptions;
using VimRetrieveResult = EvteTo.Vim.RetrieveResult;
using VimHostNetworkSystem = EvteTo.Vim.HostNetworkSystem;
using VimViewBase = EvteTo.Vim.ViewBase;
using VimCustomFieldDef = EvteTo.Vim.CustomFieldDef;
using VimCustomFieldValue = EvteTo.Vim.CustomFieldValue;
using VimCustomFieldStringValue = EvteTo.Vim.CustomFieldStringValue;
using VimDynamicProperty = EvteTo.Vim.DynamicProperty;
using VimClusterDasVmConfigInfo = EvteTo.Vim.ClusterDasVmConfigInfo;
using VimClusterDrsVmConfigInfo = EvteTo.Vim.ClusterDrsVmConfigInfo;
using VimHostPciPassthruInfo = EvteTo.Vim.HostPciPassthruInfo;
using VimHostPciDevice = EvteTo.Vim.HostPciDevice;
using VimPropertyFilter = EvteTo.Vim.PropertyFilter;
using VimDistributedVirtualPortgroupPortgroupType = EvteTo.Vim.DistributedVirtualPortgroupPortgroupType;
using VMHostImpl = EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VMHostImpl;

#endregion

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class QueryServiceImpl
    {
        #region Private members

        /// <summary>
        /// Low-level client and property collector. Both are filled lazily by the properties below
        /// on first use, and every later query of this instance reuses them.
        /// </summary>
        private EvteTo.Vim.VimClient _viNetClient;
        private EvteTo.Vim.PropertyCollector _viNetPropertyCollector;

        /// <summary>
        /// API version of the connection, read once from the connectivity service. ApiVersion.None
        /// marks it as not read yet.
        /// </summary>
        private ApiVersion _contentApiVersion;

        /// <summary>
        /// Batch size for objects that need extension data in GetObjectListByObjectContent. Zero
        /// means it has not been computed yet.
        /// </summary>
        private int _objectOutputChunkSize;
        /// <summary>
        /// RETRIEVE_PROPERTIES_CHUNK_SIZE is also sent as MaxObjects with RetrievePropertiesEx, so
        /// it sets the server page size.
        /// </summary>
        private const int RETRIEVE_PROPERTIES_CHUNK_SIZE = 100;
        private const int CLIENTSIZE_OUTPUT_CHUNK_SIZE = 200;

        /// <summary>
        /// Owning client. The connectivity, error, managed-object and virtual-network services used
        /// in this class are all reached through it.
        /// </summary>
        private readonly VimClient _client;

        private EvteTo.Vim.VimClient ViNetClient
        {
            get
            {
                // Resolved on first access only, so building this class does not touch the
                // connectivity service.
                if (null == _viNetClient)
                {
                    _viNetClient = _client.ConnectivityService.ViNetClient;
                }
                return _viNetClient;
            }
        }

        private EvteTo.Vim.PropertyCollector ViNetPropertyCollector
        {
            get
            {
                if (null == _viNetPropertyCollector)
                {
                    // Wraps the property collector reference from the server's service content.
                    // Every RetrieveProperties, CreateFilter and WaitForUpdates call below goes
                    // through this one wrapper.
                    _viNetPropertyCollector = new EvteTo.Vim.PropertyCollector(ViNetClient,
                        ViNetClient.ServiceContent.PropertyCollector);
                }
                return _viNetPropertyCollector;
            }
        }

        private ApiVersion ContentApiVersion
        {
            [DebuggerStepThrough]
            get
            {
                // None stands for "unknown". If the connectivity service itself reports None, the
                // lookup runs again on every access instead of being cached.
                if (_contentApiVersion == ApiVersion.None)
                {
                    _contentApiVersion = _client.ConnectivityService.ApiVersionSupported;

                }
                return _contentApiVersion;
            }
        }

        internal int ObjectOutputChunkSize
        {
            get
            {
                // Picks 100 when the server supports API 4.1 and 200 otherwise. For example, on a
                // server with 4.1 support the batch of objects needing extension data is flushed
                // once it holds more than 100 entries.
                if (_objectOutputChunkSize == 0)
                {
                    _objectOutputChunkSize = _client.ConnectivityService.IsApiVersionSupported(4, 1)
                        ? RETRIEVE_PROPERTIES_CHUNK_SIZE
                        : CLIENTSIZE_OUTPUT_CHUNK_SIZE;
                }
                return _objectOutputChunkSize;
            }
        }

        #endregion

        /// <summary>
        /// Only stores the client. Nothing is fetched from the server until a query runs.
        /// </summary>
        public QueryServiceImpl(VimClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Collects elements from the inventory.
        ///
        /// The method uses the type - property mapping of the requested 
        /// objects in order to determinate which properties 
        /// to be retrieved. The properties are retrieved via a filter. 
        /// </summary>
        /// <param name="typeMapping">the requested types and their class info</param>
        /// <param name="containers">container root element</param>
        /// <param name="recurse">indicate if the search for root is recursive</param>
        /// <param name="idList">the ids of the objects to search for</param>
        /// <param name="nameList">the names of the objects to search for</param>
        internal IEnumerable<VIObjectInterop> CollectList(Dictionary<Type, ManagedClassInfo> typeMapping,
            IList<VIObjectInterop> containers, bool recurse, ICollection<string> idList, ICollection<string> nameList)
        {
            IEnumerable<VIObjectInterop> resultList = null;

            // Full-id lookup is used only when there are no containers, because
            // CollectListByObjectFullId takes no container argument and could not limit results to
            // one.
            bool canRetriveByFullIds = MoServiceImpl.CanRetriveByFullIds(idList);
            bool returnAllResults = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty((object)containers);

            // Branch example: two full ids and no containers use the direct lookup. The same ids
            // with a folder container fall to the filtered branch. No ids and no names with a
            // folder container take the unfiltered branch, which also drops the folder itself from
            // the output.
            if (canRetriveByFullIds && returnAllResults)
            {
                resultList = CollectListByObjectFullId(idList, typeMapping);
            }
            else if ((idList != null && idList.Count > 0) || (nameList != null && nameList.Count > 0))
            {
                resultList = CollectFilteredList(typeMapping, containers, recurse, idList, nameList);
            }
            else
            {
                // filterRoots is true here, so the containers the caller passed are never returned
                // as their own children.
                resultList = CollectNonFilteredList(typeMapping, containers, recurse, true);
            }

            // The result can be null: the full-id path returns null when it receives an empty id
            // list, so callers must handle a null sequence.
            return resultList;
        }

        private IEnumerable<VIObjectInterop> CollectListByObjectFullId(ICollection<string> idList,
            Dictionary<Type, ManagedClassInfo> typeMapping)
        {
            IEnumerable<VIObjectInterop> resultList = null;

            // With no ids the method returns null rather than an empty sequence.
            if (idList.Count > 0)
            {
                // Get all the requested MoRefs first.
                var moRefList = new List<VimManagedObjectReference>();
                foreach (string objectId in idList)
                {
                    moRefList.Add(objectId.ConvertToMoRef());
                }

                // Retrieve the data for all the specified elements.
                IEnumerable<VimObjectContent> moList = RetrieveContentByMoRefList(moRefList,
                    ConvertTypeMappingToTypePropertyMapping(typeMapping));
                // RetrieveContentByMoRefList is an iterator, so this check always passes. The
                // server request runs only when the returned sequence is enumerated.
                if (moList != null)
                {
                    // No root list is passed here, so when VMs are requested the DAS/DRS lookup in
                    // GetObjectListByObjectContent covers the whole inventory.
                    resultList = GetObjectListByObjectContent(moList, typeMapping, null);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Single-type overload. It always recurses and always keeps the roots themselves in the
        /// result.
        /// </summary>
        internal IEnumerable<VimObjectContent> RetrieveContent(string typeName,
            Dictionary<string, ApiVersion> properties, List<VIObjectInterop> rootList)
        {
            var typeProperties = new Dictionary<string, Dictionary<string, ApiVersion>>();
            typeProperties[typeName] = properties;
            return RetrieveContent(typeProperties, rootList, true, false);
        }

        internal IEnumerable<VimObjectContent> RetrieveContent(
            Dictionary<string, Dictionary<string, ApiVersion>> typeProperties,
            IList<VIObjectInterop> rootList, bool recurse, bool filterRoots)
        {
            // Shared across all roots, so an object reachable from two roots is yielded only once,
            // in the order it is first seen.
            var resultOutputCache = new Dictionary<string, VimObjectContent>();
            if (rootList == null || rootList.Count == 0)
            {
                // A single null root stands for the whole inventory.
                rootList = new List<VIObjectInterop>(new VIObjectInterop[1]);
            }

            // Read once before the loop. It is used to pick the root folder out of a rootless,
            // non-recursive query.
            string rootFolderId = ViNetClient.ServiceContent.RootFolder.ConvertToStringId();
            foreach (VIObjectInterop root in rootList)
            {
                // Per-root pipeline: query the server under this root, then apply the host or
                // folder filtering for the root's kind.
                IEnumerable<VimObjectContent> objectContentList = CollectItemList(root, typeProperties, recurse);
                objectContentList = FilterContentByRoot(objectContentList, root, recurse);
                foreach (VimObjectContent objectContent in objectContentList)
                {
                    string objectId = objectContent.Obj.ConvertToStringId();
                    // Rootless, non-recursive case: only the root folder is wanted. Every other
                    // object is skipped, and the loop stops right after the root folder, or stops
                    // at once if an earlier root already produced it.
                    if (root == null && !recurse)
                    {
                        if (objectId != rootFolderId)
                        {
                            continue;
                        }
                        if (resultOutputCache.ContainsKey(objectId))
                        {
                            break;
                        }
                        resultOutputCache[objectId] = objectContent;
                        yield return objectContent;
                        break;
                    }

                    if (!resultOutputCache.ContainsKey(objectId))
                    {
                        // filterRoots drops the container itself. For example, folder F queried
                        // with filterRoots true yields its children but not F.
                        if (root == null || !filterRoots || objectId != root.Id)
                        {
                            resultOutputCache[objectId] = objectContent;
                            yield return objectContent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches listed objects with one filter spec per object, all sent in a single request.
        /// Objects whose type has no entry in typeProperties are dropped without notice. A repeated
        /// reference is requested once, because specs are keyed by the reference's string form.
        /// </summary>
        private IEnumerable<VimObjectContent> RetrieveContentByMoRefList(
            IEnumerable<VimManagedObjectReference> moRefList,
            IDictionary<string, Dictionary<string, ApiVersion>> typeProperties)
        {
            IEnumerable<VimObjectContent> contentList = null;
            if (moRefList != null)
            {
                var filterSpecs = new Dictionary<string, VimPropertyFilterSpec>();
                foreach (VimManagedObjectReference moRef in moRefList)
                {
                    if (typeProperties.ContainsKey(moRef.Type) && !filterSpecs.ContainsKey(moRef.ToString()))
                    {
                        filterSpecs.Add(moRef.ToString(),
                            SetupFilterSpecById(moRef, moRef.Type, typeProperties[moRef.Type]));
                    }
                }

                // Retry loop: each ManagedObjectNotFound removes one spec and resends the rest, so
                // N vanished objects cost N+1 requests. If every spec is removed, contentList
                // stays null and nothing is yielded.
                while (filterSpecs.Count > 0)
                {
                    try
                    {
                        VimPropertyFilterSpec[] specArray = new VimPropertyFilterSpec[filterSpecs.Count];
                        filterSpecs.Values.CopyTo(specArray, 0);
                        // RetrieveProperties returns a complete array, so on API 4.1 and later its
                        // error scope lets a missing-object error surface inside this try, before
                        // anything has been yielded.
                        contentList = RetrieveProperties(specArray);
                        break;
                    }
                    catch (ManagedObjectNotFound ex)
                    {
                        // Report the missing object and retry without it.
                        EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                        // ex.Obj must match the key form used above, the reference's string.
                        // Otherwise no spec is removed and the same request is sent again.
                        filterSpecs.Remove(ex.Obj);
                    }
                }

                if (contentList != null)
                {
                    foreach (VimObjectContent content in contentList)
                    {
                        yield return content;
                    }
                }
            }
        }

        /// <summary>
        /// Collects filtered elements from the inventory that match the criteria 
        /// specified by the user input.
        /// The method first retrieves a minimal set of properties, filters the objects
        /// and then retrieves all the data for the selected ones.
        /// </summary>
        /// <param name="typeMapping">the requested types and their class info</param>
        /// <param name="containerList">container root element</param>
        /// <param name="recurse">indicate if the search for root is recursive</param>
        /// <param name="idList">id of the objects</param>
        /// <param name="nameList">name of the objects</param>
        /// <returns></returns>
        private IEnumerable<VIObjectInterop> CollectFilteredList(IDictionary<Type, ManagedClassInfo> typeMapping,
            IList<VIObjectInterop> containerList, bool recurse, IEnumerable<string> idList, IEnumerable<string> nameList)
        {
           // Pass one fetches only name, parent and the few properties needed to decide the type
           // for every candidate. The containers themselves are excluded.
           IEnumerable<PartialObject> partialObjectList = RetrievePartialObjectsForFiltering(typeMapping,
               containerList, recurse);
            // Filter the PartialObjects by Id and Name
            IEnumerable<PartialObject> filteredPartialObjectList =
                EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(partialObjectList, idList, nameList);

            // Get all the requested object properties for the already selected objects.
           return RetrieveAllDataForPartialObjects(filteredPartialObjectList, typeMapping, containerList);
        }

        /// <summary>
        /// Collects all the inventory elements of the requested types - no
        /// filters are used.
        /// </summary>
        /// <param name="typeMapping">the requested types and their class info</param>
        /// <param name="rootList">container root element</param>
        /// <param name="recurse">indicate if the search for root is recursive</param>
        /// <param name="filterRoots">indicate if the roots themselves are left out of the result</param>
        /// <returns></returns>
        private IEnumerable<VIObjectInterop> CollectNonFilteredList(Dictionary<Type, ManagedClassInfo> typeMapping,
           IList<VIObjectInterop> rootList, bool recurse, bool filterRoots)
        {
            // Choose the container elements.
            IEnumerable<VimObjectContent> objectContentList = RetrieveContent(
                ConvertTypeMappingToTypePropertyMapping(typeMapping), rootList, recurse, filterRoots);

            // Convert MoRef to MedObjects.
            IEnumerable<VIObjectInterop> resultOutput = GetObjectListByObjectContent(
                objectContentList, typeMapping, rootList);
            return resultOutput;
        }

        // Gets objects from a collection of ObjectContents.
        private IEnumerable<VIObjectInterop> GetObjectListByObjectContent(
            IEnumerable<VimObjectContent> filteredItemList,
            IDictionary<Type, ManagedClassInfo> typeMapping, IList<VIObjectInterop> rootList)
        {
            // Cluster DAS/DRS data is fetched only when a VM type is requested, because only VM
            // objects receive it in CreateObjectByObjectContent.
            bool isVmTypePresent = IsVmTypePresentInTypeMapping(typeMapping);
            VimObjectContent[] resultCollection = null;
            // One extra query runs before any object is built. It fetches the custom field
            // definitions and, for VMs, the cluster configuration under the same roots. The spec
            // is null when there is no custom fields manager and no VM type.
            VimPropertyFilterSpec resultSpec = SetupObjectExtraFieldsFilterSpec(rootList, isVmTypePresent);
            if (resultSpec != null)
            {
                resultCollection = RetrieveProperties(resultSpec);
            }

            // Both lookups accept a null array and return empty results, so skipping the extra
            // query above causes no error.
            Dictionary<string, List<KeyValuePair<string, object>>> vmDasAndDrsPropertyData =
                GetVmDasAndDrsConfig(resultCollection);
            CustomFieldDefinition[] customFieldDefs = GetCustomFieldDefinitionsFromContent(resultCollection);

            List<VimObjectContent> templatesBatch = new List<VimObjectContent>();
            foreach (VimObjectContent inventoryItem in filteredItemList)
            {
                // Types with a customization hint path need extension data. That data is fetched
                // in bulk for a whole batch rather than once per object.
                Type moType = _client.MoService.GetTypeByMoRef(inventoryItem.Obj, true);
                if (CustomizationMetadataHelper.GetHintPathForType(moType) != null)
                {
                    // The MO needs extension data. To avoid a performance hit, save these MOs
                    // in a batch and retrieve the data for all of them at once.
                    templatesBatch.Add(inventoryItem);
                    continue;
                }

                // Objects built directly here get no extension data.
                object extData = null;
                VIObjectInterop viObject = CreateObjectByObjectContent(inventoryItem, typeMapping,
                    vmDasAndDrsPropertyData, customFieldDefs, extData);
                if (viObject != null)
                {
                    yield return viObject;
                }
                
                // This flush check runs only after an object that was not batched. A run of
                // consecutive batched objects therefore waits for the next unbatched object or for
                // the end. With a chunk size of 100, the next unbatched object after the 101st
                // held one triggers the flush. Batched objects come out later than their
                // neighbours, not in server order.
                if (templatesBatch.Count > ObjectOutputChunkSize)
                {
                    // Prepare ExtensionData for all templates in the template batch.
                    Dictionary<string, object> templatesExtensionData =
                        ExtensionDataHelper.GetExtensionDataByObjectContent(_client, templatesBatch.ToArray());
                    foreach (VimObjectContent template in templatesBatch)
                    {
                        // The helper's result is keyed by string id. Every batched object needs an
                        // entry there, or this indexer throws.
                        object extensionData = templatesExtensionData[template.Obj.ConvertToStringId()];

                        VIObjectInterop viTemplate = CreateObjectByObjectContent(template, typeMapping,
                            vmDasAndDrsPropertyData, customFieldDefs, extensionData);
                        if (viTemplate != null)
                        {
                            yield return viTemplate;
                        }
                    }
                    // Cleared so the same objects are not built again by the final flush after the
                    // loop.
                    templatesBatch.Clear();
                }
            }

            // Final flush for the objects still held when the input runs out.
            if (templatesBatch.Count > 0)
            {
                // Prepare ExtensionData for all templates in the template batch.
                Dictionary<string, object> templatesExtensionData =
                    ExtensionDataHelper.GetExtensionDataByObjectContent(_client, templatesBatch.ToArray());
                foreach (VimObjectContent template in templatesBatch)
                {
                    object extensionData = templatesExtensionData[template.Obj.ConvertToStringId()];

                    VIObjectInterop nestedPropertyTemplate = CreateObjectByObjectContent(template, typeMapping,
                        vmDasAndDrsPropertyData, customFieldDefs, extensionData);
                    if (nestedPropertyTemplate != null)
                    {
                        yield return nestedPropertyTemplate;
                    }
                }
            }
        }

        private VIObjectInterop CreateObjectByObjectContent(VimObjectContent inventoryItem,
            IDictionary<Type, ManagedClassInfo> typeMapping, Dictionary<string,
            List<KeyValuePair<string, object>>> vmDasAndDrsPropertyData, CustomFieldDefinition[] customFieldDefs,
            object extensionData)
        {
            // PropSet is flattened into a path-to-value dictionary. The type lookup, the DAS/DRS
            // merge and MoService.CreateMo all read from it.
            Dictionary<string, object> propsDict = MoGetterHelper.ExtractProperties(inventoryItem.PropSet);
            
			// extra fields retrival
            if (inventoryItem.Obj.Type == VirtualMachineImpl.ClassInfo.TypeName)
            {
                // For VMs, adds their cluster DAS/DRS entries and parentClusterId before creation,
                // so these become part of the object's property data.
                AppendVmDasAndDrsInfoProperties(inventoryItem.Obj.ConvertToStringId(), vmDasAndDrsPropertyData,
                    ref propsDict);
            }

            // Null when the server type or the template/VM choice is not in the requested mapping.
            // Callers skip null objects.
            var viObject = GetSingleViObject(typeMapping, inventoryItem, propsDict, customFieldDefs, extensionData);
            return viObject;
        }


        /// <summary>
        /// Retrieves the inventory elements with minimal properties data. 
        /// Retrieves All the data in one query (by one call on the server).
        /// </summary>
        /// <param name="typeMapping">the requested types and their class info</param>
        /// <param name="containers">container root element</param>
        /// <param name="recurse">indicate if the search for root is recursive</param>
        /// <returns></returns>
        internal IEnumerable<PartialObject> RetrievePartialObjectsForFiltering(
            IDictionary<Type, ManagedClassInfo> typeMapping, IEnumerable<VIObjectInterop> containers, bool recurse)
        {
            // One minimal property set per server type name. When several requested classes share
            // one server type name, only the first of them contributes.
            var typeProps = new Dictionary<string, Dictionary<string, ApiVersion>>();
            foreach (ManagedClassInfo classInfo in typeMapping.Values)
            {
                if (!typeProps.ContainsKey(classInfo.TypeName))
                {
                    var keyValueCollection = new Dictionary<string, ApiVersion>();
                    // Every requested class must declare "name", or this indexer throws.
                    keyValueCollection.Add("name", classInfo.Properties["name"]);
                    if (classInfo.Properties.ContainsKey("parent"))
                    {
                        keyValueCollection.Add("parent", classInfo.Properties["parent"]);
                    }
                    // We want to filter out the hosted VMs in this case.
                    if (classInfo.TypeName == VirtualMachineImpl.ClassInfo.TypeName)
                    {
                        // runtime.host lets ApplyHostFilter keep only the VMs that run on a host
                        // root.
                        keyValueCollection.Add("runtime.host", classInfo.Properties["runtime.host"]);
                    }
                    
                    // Needed to tell templates from virtual machines.
                    if (classInfo.Properties.ContainsKey("config.template"))
                    {
                        keyValueCollection.Add("config.template", classInfo.Properties["config.template"]);
                    }

                    typeProps.Add(classInfo.TypeName, keyValueCollection);
                }
            }
            // filterRoots is true, so the containers are never returned as matches. The container
            // sequence is copied into a list because RetrieveContent needs Count and indexing.
            IEnumerable<VimObjectContent> itemContentList =
                this.RetrieveContent(typeProps, containers == null ? null : new List<VIObjectInterop>(containers),
                                     recurse,
                                     true);

            foreach (VimObjectContent itemContent in itemContentList)
            {
                Dictionary<string, object> propertyList = MoGetterHelper.ExtractProperties(itemContent.PropSet);
                // Assumes the server always returns name as a string.
                string name = (string)propertyList["name"];
                // In case of ESX session, we must overwrite the vmHost name, as the RetrieveProperies call
                // returns "ha-host" for the name of the ESX host.

                if (itemContent.Obj.Type == VMHostImpl.ClassInfo.TypeName && _client.ConnectivityService.IsEsxSession())
                {
                    name = _client.ConnectivityService.ServerAddress;
                }
                // Uses config.template to tell templates from VMs, and drops objects whose
                // resolved type was not requested.
                Type objType = FindTypeByNameInRequestedTypeMapping(itemContent.Obj.Type, typeMapping, propertyList);
                if (objType != null)
                {
                    // A partial object holds only id, name and type. Its full data is fetched
                    // later by RetrieveAllDataForPartialObjects, after name and id filtering.
                    var obj = new PartialObjectImpl(itemContent.Obj.ConvertToStringId(), name, objType, _client);
                    yield return obj;
                }

            }
        }

        /// <summary>
        /// Retrieves all the data for the given partial objects.
        /// </summary>
        /// <param name="filteredObjectList"></param>
        /// <param name="typeMapping"></param>
        /// <param name="containerList"></param>
        internal IEnumerable<VIObjectInterop> RetrieveAllDataForPartialObjects(
            IEnumerable<PartialObject> filteredObjectList, IDictionary<Type, ManagedClassInfo> typeMapping, IList<VIObjectInterop> containerList)
        {
            IEnumerable<VIObjectInterop> resultList = null;

            // Turns the filtered partial objects back into references and fetches all requested
            // properties for those objects only. Objects that vanished in the meantime are dropped
            // by the retry loop.
            IEnumerable<VimObjectContent> moList = RetrieveContentByMoRefList(
                 GetIdListByObjectList<PartialObject>(filteredObjectList),
                 ConvertTypeMappingToTypePropertyMapping(typeMapping));

            // containerList limits the DAS/DRS lookup to the same roots used in pass one.
            resultList = GetObjectListByObjectContent(moList, typeMapping, containerList);

            return resultList;
        }

        /// <summary>
        /// Returns the object and its ancestors, each with its parent property. With recurse the
        /// walk climbs to the top of the tree; without it, only one level.
        /// </summary>
        internal VimObjectContent[] CollectParentList(VIObjectInterop obj, bool recurse)
        {
            return RetrieveProperties(SetupParentFilterSpec(obj, recurse));
        }

        internal static Dictionary<string, string> GetItemCustomFields(
            IEnumerable<CustomFieldDefinition> definitionList, VimObjectContent item)
        {
            // Every matching definition gets an entry, defaulting to an empty string when the
            // object has no value for it.
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (definitionList != null)
            {
                VimCustomFieldValue[] customValues = null;
                // Only the first customValue property found is read.
                foreach (VimDynamicProperty property in item.PropSet)
                {
                    if (property.Name.Equals("customValue"))
                    {
                        customValues = (VimCustomFieldValue[])property.Val;
                        break;
                    }
                }

                foreach (CustomFieldDefinition definition in definitionList)
                {
                    // A definition applies when it has no MoType, meaning it is global, or when
                    // its MoType ends with the object's type name. For example, MoType
                    // "VirtualMachine" matches a VirtualMachine item, and an empty MoType matches
                    // every item.
                    if (string.IsNullOrEmpty(definition.MoType) || definition.MoType.EndsWith(item.Obj.Type))
                    {
                        string fieldName = definition.Name;
                        int fieldKey = definition.Key;
                        result[fieldName] = "";
                        if (customValues != null)
                        {
                            foreach (VimCustomFieldValue customValue in customValues)
                            {
                                // Every custom value is cast to the string value type, so the code
                                // expects string values only.
                                VimCustomFieldStringValue stringValue = (VimCustomFieldStringValue)customValue;
                                // Example: a definition with key 5 named Owner and a value with
                                // key 5 and text "ops" give result["Owner"] = "ops". Without a
                                // key-5 value the entry stays empty.
                                if (fieldKey.Equals(stringValue.Key))
                                {
                                    result[fieldName] = stringValue.Value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lazy variant. On API 4.1 and later it returns the paged iterator without contacting the
        /// server yet. On older servers it runs one request now and, on VimException, reports the
        /// error and returns null, so callers must check for null.
        /// </summary>
        internal IEnumerable<VimObjectContent> RetrievePropertiesStream(params VimPropertyFilterSpec[] filterSpec)
        {
            IEnumerable<VimObjectContent> result = null;
            if (_client.ConnectivityService.IsApiVersionSupported(4, 1))
            {
                result = RetrievePropertiesByChunks(filterSpec);
            }
            else
            {
                try
                {
                    result = RetrievePropertiesSingleRequest(filterSpec);
                }
                catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                {
                    EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Eager variant that returns a complete array. On API 4.1 and later the pages are
        /// collected inside an error scope that makes ManagedObjectNotFound terminating. This is
        /// what lets RetrieveContentByMoRefList catch that error.
        /// </summary>
        internal VimObjectContent[] RetrieveProperties(params VimPropertyFilterSpec[] filterSpec)
        {
            VimObjectContent[] result;

            if (_client.ConnectivityService.IsApiVersionSupported(4, 1))
            {
                ErrorCallbackScope errorScope = new ErrorCallbackScope(new StandardErrorCallback()
                    .SetTerminatingType(typeof(ManagedObjectNotFound)));
                try
                {
                    result = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.CollectStreamToList(
                        RetrievePropertiesByChunks(filterSpec)).ToArray();
                }
                finally
                {
                    ((IDisposable)errorScope)?.Dispose();
                }
            }
            else
            {
                result = RetrievePropertiesSingleRequest(filterSpec);
            }

            return result;
        }

        private VimObjectContent[] RetrievePropertiesSingleRequest(VimPropertyFilterSpec[] filterSpec)
        {
            VimObjectContent[] result = null;
            try
            {
                // Single unpaged call, used when the server lacks API 4.1. Any failure is
                // converted to a ViError and thrown.
                result = ViNetPropertyCollector.RetrieveProperties(filterSpec);
            }
            catch (Exception ex)
            {
                ViError err = _client.ErrorService.ConvertRawServerException(
                    "Client20_QueryServiceImpl_RetrieveProperties_ViError", ex);

                throw err;
            }
            // A server can answer normally yet mark properties as missing with a NotAuthenticated
            // fault. This check turns that case into an exception.
            CheckForNotAuthenticatedException(result);

            return result;
        }

        /// <summary>
        /// Pages through RetrievePropertiesEx and ContinueRetrievePropertiesEx, yielding objects as
        /// each page arrives. It first validates that API 4.1 is supported.
        /// </summary>
        private IEnumerable<VimObjectContent> RetrievePropertiesByChunks(params VimPropertyFilterSpec[] filterSpec)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 1);
            VimRetrieveOptions options = new VimRetrieveOptions();
            // At most 100 objects per page. The server returns a token while more objects remain.
            options.MaxObjects = RETRIEVE_PROPERTIES_CHUNK_SIZE;

            VimRetrieveResult result = null;
            try
            {
                result = ViNetPropertyCollector.RetrievePropertiesEx(filterSpec, options);
            }
            catch (Exception ex)
            {
                ViError err = _client.ErrorService.ConvertRawServerException(
                    "Client20_QueryServiceImpl_RetrievePropertiesEx_ViError", ex);
                // The error is reported here rather than thrown. If reporting returns normally,
                // result stays null and the iterator yields nothing.
                EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(err);
            }

            if (result != null)
            {
                if (result.Objects != null)
                {
                    // The check runs per page, so objects from earlier pages have already reached
                    // the caller before an authentication error is thrown.
                    CheckForNotAuthenticatedException(result.Objects);

                    foreach (VimObjectContent item in result.Objects)
                    {
                        yield return item;
                    }
                }

                // Follows the continuation token page by page until the server returns a null or
                // empty token.
                while (!string.IsNullOrEmpty(result.Token))
                {
                    try
                    {
                        result = ViNetPropertyCollector.ContinueRetrievePropertiesEx(result.Token);
                    }
                    catch (Exception ex)
                    {
                        EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(
                            _client.ErrorService
                                .ConvertRawServerException("Client20_QueryServiceImpl_ContinueRetrievePropertiesEx_ViError", ex));
                    }

                    if (result.Objects != null)
                    {
                        CheckForNotAuthenticatedException(result.Objects);
                        foreach (VimObjectContent item in result.Objects)
                        {
                            yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a spec that walks from the root folder through folders, datacenters and compute
        /// resources to each host's storage system. It returns the host bus adapters and each
        /// host's storage system reference.
        /// </summary>
        public static VimPropertyFilterSpec SetupIScsiHbaFilterSpec(EvteTo.Vim.VimClient vimClient)
        {
            // The selection specs are name references. Each Name must equal the Name of a
            // traversal spec placed in the object spec's SelectSet, or the server cannot resolve
            // it.
            VimSelectionSpec fts = new VimSelectionSpec();
            fts.Name = "folderTSpec";
            VimSelectionSpec dts = new VimSelectionSpec();
            dts.Name = "datacenterTSpec";

            VimSelectionSpec crts = new VimSelectionSpec();
            crts.Name = "computeResourceTSpec";
            VimSelectionSpec hts = new VimSelectionSpec();
            hts.Name = "hostTSpec";

            VimTraversalSpec foldertspec = new VimTraversalSpec();
            foldertspec.Name = "folderTSpec";
            foldertspec.Path = "childEntity";
            foldertspec.Type = FolderImpl.ClassInfo.TypeName;
            foldertspec.Skip = false;
            // Folders continue into subfolders, datacenters and compute resources, so nested
            // folders at any depth are covered.
            foldertspec.SelectSet = new[] {fts, dts, crts};

            VimTraversalSpec datacentertspec = new VimTraversalSpec();
            datacentertspec.Name = "datacenterTSpec";
            datacentertspec.Path = "hostFolder";
            datacentertspec.Type = DatacenterImpl.ClassInfo.TypeName;
            datacentertspec.Skip = false;
            datacentertspec.SelectSet = new[] {fts};

            VimTraversalSpec crtspec = new VimTraversalSpec();
            crtspec.Name = "computeResourceTSpec";
            crtspec.Path = "host";
            crtspec.Type = ComputeResourceImpl.ClassInfo.TypeName;
            crtspec.Skip = false;
            crtspec.SelectSet = new[] {hts};

            VimTraversalSpec hosttspec = new VimTraversalSpec();
            hosttspec.Name = "hostTSpec";
            // This last hop has no SelectSet, so the walk ends at the storage system.
            hosttspec.Path = "configManager.storageSystem";
            hosttspec.Type = VMHostImpl.ClassInfo.TypeName;
            hosttspec.Skip = false;

            VimObjectSpec objSpec = new VimObjectSpec();
            objSpec.Obj = vimClient.ServiceContent.RootFolder;
            // Skip true leaves the root folder itself out of the result.
            objSpec.Skip = true;
            objSpec.SelectSet = new VimSelectionSpec[] {foldertspec, datacentertspec, crtspec, hosttspec};

            VimPropertySpec propspec = new VimPropertySpec();
            propspec.Type = VMHostStorageInfoImpl.ClassInfo.TypeName;
            propspec.PathSet = new[] {"storageDeviceInfo.hostBusAdapter"};

            VimPropertySpec propspecStorageSystem = new VimPropertySpec();
            propspecStorageSystem.Type = VMHostImpl.ClassInfo.TypeName;
            propspecStorageSystem.PathSet = new[] {"configManager.storageSystem"};

            VimPropertyFilterSpec spec = new VimPropertyFilterSpec();
            spec.ObjectSet = new[] {objSpec};
            spec.PropSet = new[] {propspec, propspecStorageSystem};
            return spec;
        }


        /// <summary>
        /// Spec for device data of the given parent objects, optionally with the distributed port
        /// groups their VMs are connected to.
        /// </summary>
        private VimPropertyFilterSpec GetVirtualDevicesFilterSpec(IEnumerable<string> parentIdList,
            bool includeDvsPortGroups)
        {
            // The VM-to-network hop is built only when port group data is wanted and the server
            // supports API 4.0.
            VimTraversalSpec networkActivationSpec = null;
            if (includeDvsPortGroups && _client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                networkActivationSpec = new VimTraversalSpec();
                networkActivationSpec.Type = VirtualMachineImpl.ClassInfo.TypeName;
                // Traverse from the VM to its networks.
                networkActivationSpec.Path = "network";
                networkActivationSpec.Skip = false;
            }

            List<VimObjectSpec> objectsSpec = new List<VimObjectSpec>();
            if (parentIdList != null)
            {
                foreach (string parentId in parentIdList)
                {
                    VimObjectSpec objSpec = new VimObjectSpec();
                    // Each parent id becomes a start object that is not skipped, so its own
                    // devices are returned. Only VM ids get the network hop.
                    objSpec.Obj = InteropHelper.ConvertToMoRef(parentId);
                    objSpec.Skip = false;

                    if (networkActivationSpec != null &&
                        objSpec.Obj.Type.Equals(VirtualMachineImpl.ClassInfo.TypeName))
                    {
                        objSpec.SelectSet = new VimSelectionSpec[] { networkActivationSpec };
                    }
                    objectsSpec.Add(objSpec);
                }
            }

            List<VimPropertySpec> propertiesSpec = new List<VimPropertySpec>();
            VimPropertySpec vmPropSpec = new VimPropertySpec();
            vmPropSpec.Type = VirtualMachineImpl.ClassInfo.TypeName;

            // Requests VM devices, networks and power state. Snapshots contribute their own device
            // lists through the second property spec.
            vmPropSpec.PathSet = new[] { "config.hardware.device", "network", "runtime.powerState" };
            propertiesSpec.Add(vmPropSpec);


            VimPropertySpec snapshotPropSpec = new VimPropertySpec();
            snapshotPropSpec.Type = SnapshotImpl.ClassInfo.TypeName;
            snapshotPropSpec.PathSet = new[] { "config.hardware.device" };
            propertiesSpec.Add(snapshotPropSpec);


            // Port group properties are requested under the same conditions as the network hop,
            // since that hop is how port groups are reached.
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                if (includeDvsPortGroups)
                {
                    VimPropertySpec dpgPropSpec = new VimPropertySpec();
                    dpgPropSpec.Type = DistributedPortGroupImpl.ClassInfo.TypeName;
                    dpgPropSpec.PathSet = DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(ContentApiVersion);
                    propertiesSpec.Add(dpgPropSpec);
                }
            }

            VimPropertyFilterSpec filterSpec = new VimPropertyFilterSpec();
            filterSpec.ObjectSet = objectsSpec.ToArray();
            filterSpec.PropSet = propertiesSpec.ToArray();

            return filterSpec;
        }

        /// <summary>
        /// Port-group-only spec reached through each VM's networks.
        /// </summary>
        private VimPropertyFilterSpec GetVirtualDevicesDvsFilterSpec(IEnumerable<string> parentIdList)
        {
            VimPropertyFilterSpec filterSpec = null;

            // A null parentIdList, or a list with no VM ids, gives a null spec.
            // GetDVPortgroupByVmId treats that as "no port groups".
            if (parentIdList != null)
            {
                // Add the dvs portgroup retrieve properties.
                VimTraversalSpec networkActivitationSpec = new VimTraversalSpec();
                networkActivitationSpec.Type = VirtualMachineImpl.ClassInfo.TypeName;
                // Traverse from the VM to its networks.
                networkActivitationSpec.Path = "network";
                networkActivitationSpec.Skip = false;

                List<VimObjectSpec> objectsSpec = new List<VimObjectSpec>();
                foreach (string parentId in parentIdList)
                {
                    VimManagedObjectReference moRef = parentId.ConvertToMoRef();
                    if (moRef.Type.Equals(VirtualMachineImpl.ClassInfo.TypeName))
                    {
                        VimObjectSpec objSpec = new VimObjectSpec();
                        objSpec.Obj = moRef;
                        // Skip true: only the port groups reached through the VM are returned, not
                        // the VM itself.
                        objSpec.Skip = true;
                        objSpec.SelectSet = new VimSelectionSpec[] { networkActivitationSpec };

                        objectsSpec.Add(objSpec);
                    }

                }

                VimPropertySpec dpgPropSpec = new VimPropertySpec();
                dpgPropSpec.Type = DistributedPortGroupImpl.ClassInfo.TypeName;
                dpgPropSpec.PathSet = DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(ContentApiVersion);

                if (objectsSpec.Count > 0)
                {
                    filterSpec = new VimPropertyFilterSpec();
                    filterSpec.ObjectSet = objectsSpec.ToArray();
                    filterSpec.PropSet = new VimPropertySpec[] { dpgPropSpec };
                    // For the edge cases where a VM has been deleted in the time between we retrieve the device
                    // and we retrieve the dvs.
                    filterSpec.ReportMissingObjectsInResults = true;
                }
            }
            return filterSpec;
        }

       

        /// <summary>
        /// Streams device content for the given parents. If an id turns out to be gone, it is
        /// removed from the caller's list, which is changed in place, and the query is rebuilt and
        /// run again without it.
        /// </summary>
        internal IEnumerable<VimObjectContent> GetVirtualDevice(List<string> parentIdList, bool retrieveDVPortgroupData)
       {
           bool retrieveCompleted = false;
           while (!retrieveCompleted)
           {
               retrieveCompleted = true;
               VimPropertyFilterSpec filterSpec = GetVirtualDevicesFilterSpec(parentIdList, retrieveDVPortgroupData);

               IEnumerable<VimObjectContent> contentList;
               if (retrieveDVPortgroupData)
               {
                   // With port group data the result is read eagerly through RetrieveProperties.
                   // Otherwise it is streamed through RetrievePropertiesStream, which can return
                   // null.
                   contentList = RetrieveProperties(filterSpec);
               }
               else
               {
                   contentList = RetrievePropertiesStream(filterSpec);
               }

               if (contentList != null)
               {
                   var contentEnumerator = contentList.GetEnumerator();
                   if (contentEnumerator != null)
                   {
                       while (true)
                       {
                           VimObjectContent objectContent = null;
                           try
                           {

                               // Each MoveNext runs inside a terminating error scope, so a
                               // vanished object arrives here as ManagedObjectNotFound instead of
                               // being reported and skipped.
                               using (ErrorCallbackScope.CreateTerminatingScope())
                               {
                                   if (contentEnumerator.MoveNext())
                                   {
                                       objectContent = contentEnumerator.Current;
                                   }
                               }

                           }
                           catch (ManagedObjectNotFound e)
                           {
                               EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);

                               // If the parentId list contains the removed element - remove it and retry.
                               if (parentIdList.Contains(e.Obj.ToString()))
                               {
                                   // Setting retrieveCompleted to false makes the outer loop
                                   // rebuild the spec from the shortened list. If the missing id
                                   // is not in the list, enumeration simply ends without a retry.
                                   retrieveCompleted = false;
                                   parentIdList.Remove(e.Obj.ToString());
                               }

                               break;
                           }
                           catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
                           {
                               // Other server errors are reported. objectContent stays null, so
                               // the break below ends the enumeration.
                               EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                           }
                           if (objectContent != null)
                           {
                               yield return objectContent;
                           }
                           else
                           {
                               break;
                           }
                       } // end while
                   } // end if (contentEnumerator != null)

               } // end if (contentList != null)
           }
           
          }
		 /// <summary>
		 /// Maps port group key to port group object for every port group reachable from the VMs in
		 /// parentIdList. The result is empty when there are none.
		 /// </summary>
		 internal Dictionary<string, DistributedPortGroupImpl> GetDVPortgroupByVmId(List<string> parentIdList)
         {
             Dictionary<string, DistributedPortGroupImpl> result = new Dictionary<string, DistributedPortGroupImpl>();
             // this method requires API 4.0
             VimPropertyFilterSpec filterSpec = GetVirtualDevicesDvsFilterSpec(parentIdList);
             if (filterSpec != null) // In case there are no VMs in the parentIdList.
             {
                 List<VimObjectContent> inventoryContent;
                 // The content is split into port groups and the rest; the rest is not used here.
                 VimObjectContent[] content = RetrieveProperties(filterSpec);
                 result = GetDVPortgroupFromContent(content, out inventoryContent);
             }
             return result;
         }

       /// <summary>
       /// Splits mixed content: port groups are built into objects keyed by their key, and all
       /// other content goes to inventoryContent in original order.
       /// </summary>
       internal Dictionary<string, DistributedPortGroupImpl> GetDVPortgroupFromContent(
         IEnumerable<VimObjectContent> contentList, out List<VimObjectContent> inventoryContent)
         {
             // Every content item lands in exactly one output.
             inventoryContent = new List<VimObjectContent>();
             Dictionary<string, DistributedPortGroupImpl> result =
                 new Dictionary<string, DistributedPortGroupImpl>();
             if (contentList != null)
             {
                 foreach (VimObjectContent content in contentList)
                 {
                     if (content.Obj.Type == DistributedPortGroupImpl.ClassInfo.TypeName)
                     {
                         Dictionary<string, object> propsDict = MoGetterHelper.ExtractProperties(content.PropSet);
                         // The config.type string is mapped to the port group type enum by name,
                         // then to a port binding by the virtual network service.
                         var portbinding = EvteTo.VimAutomation.Sdk.Util10.CommonUtil
                             .ConvertEnumNameBased<VimDistributedVirtualPortgroupPortgroupType>(
                                 (string)propsDict["config.type"]);
                         // config.description is optional. key, name, config.numPorts, config.type
                         // and config.distributedVirtualSwitch are read unconditionally, so their
                         // absence throws.
                         string description = propsDict.ContainsKey("config.description")
                                              ? (string)propsDict["config.description"]
                                              : null;

                         var portGroup = new DistributedPortGroupImpl(content.Obj.ToString(),
                                         (string)propsDict["key"],
                                         (string)propsDict["name"],
                                         (int)propsDict["config.numPorts"],
                                         ((VimManagedObjectReference)propsDict["config.distributedVirtualSwitch"]).ToString(),
                                          null,
                                         description,
                                         _client.VirtualNetworkService.GetPortBindingFromDistributedPortGroupType(portbinding),
                                         _client,
                                         null);

                         // Keyed by port group key; a repeated key throws from Add.
                         result.Add(portGroup.Key, portGroup);
                     }
                     else
                     {
                         // Save the non dvs result.
                         inventoryContent.Add(content);
                     }
                 }
             }
             return result;
         }

        /// <summary>
        /// The host itself is skipped. The spec returns its network system's networkInfo and, on
        /// API 4.0 and later, the port groups reached through the host's networks.
        /// </summary>
        internal VimPropertyFilterSpec GetVirtualNicFilterSpec(VimManagedObjectReference hostId)
        {
            VimTraversalSpec networkActivationSpec = null;
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                networkActivationSpec = new VimTraversalSpec();
                networkActivationSpec.Type = VMHostImpl.ClassInfo.TypeName;
                // Traverse from the host to its networks.
                networkActivationSpec.Path = "network";
                networkActivationSpec.Skip = false;
            }

            VimTraversalSpec systemToNetSpec = new VimTraversalSpec();
            systemToNetSpec.Type = "HostSystem";
            systemToNetSpec.Path = "configManager.networkSystem";
            systemToNetSpec.Skip = false;

            VimObjectSpec objSpec = new VimObjectSpec();
            objSpec.Obj = hostId;
            objSpec.Skip = true;
            if(networkActivationSpec != null) 
            {
                 objSpec.SelectSet = new VimSelectionSpec[] { systemToNetSpec, networkActivationSpec };
            } 
            else
            {
                 objSpec.SelectSet = new VimSelectionSpec[] { systemToNetSpec };
            }

            List<VimPropertySpec> propertiesSpec = new List<VimPropertySpec>();

            VimPropertySpec propSpec = new VimPropertySpec();
            propSpec.PathSet = new string[] { "networkInfo" };
            propSpec.Type = "HostNetworkSystem";
            propertiesSpec.Add(propSpec);

            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                VimPropertySpec dpgPropSpec = new VimPropertySpec();
                dpgPropSpec.Type = DistributedPortGroupImpl.ClassInfo.TypeName;
                dpgPropSpec.PathSet = DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(ContentApiVersion);
                propertiesSpec.Add(dpgPropSpec);
            }


            VimPropertyFilterSpec filterSpec = new VimPropertyFilterSpec();
            filterSpec.ObjectSet = new VimObjectSpec[] { objSpec };
            filterSpec.PropSet = propertiesSpec.ToArray();

            return filterSpec;
        }

        /// <summary>
        /// Starts at the switch and fans out to each member host, then to each host's network
        /// system and networks. It returns network info, port groups and each host's networkSystem
        /// reference.
        /// </summary>
        internal VimPropertyFilterSpec GetVirtualNicFilterSpecByDistributedSwitch(VimManagedObjectReference switchId)
        {
            VimTraversalSpec networkActivationSpec = null;
            networkActivationSpec = new VimTraversalSpec();
            networkActivationSpec.Type = VMHostImpl.ClassInfo.TypeName;
            // Traverse from the host to its networks.
            networkActivationSpec.Path = "network";
            networkActivationSpec.Skip = false;

            VimTraversalSpec systemToNetSpec = new VimTraversalSpec();
            systemToNetSpec.Type = VMHostImpl.ClassInfo.TypeName;
            systemToNetSpec.Path = "configManager.networkSystem";
            systemToNetSpec.Skip = false;

            VimTraversalSpec switchToHostMember = new VimTraversalSpec();
            switchToHostMember.Type = DistributedSwitchImpl.ClassInfo.TypeName;
            switchToHostMember.Path = "summary.hostMember";
            switchToHostMember.Skip = false;
            switchToHostMember.SelectSet = new VimSelectionSpec[] { systemToNetSpec, networkActivationSpec };

            VimObjectSpec objSpec = new VimObjectSpec();
            objSpec.Obj = switchId;
            objSpec.Skip = false;
            objSpec.SelectSet = new VimSelectionSpec[] { switchToHostMember };


            List<VimPropertySpec> propertiesSpec = new List<VimPropertySpec>();

            VimPropertySpec propSpec = new VimPropertySpec();
            propSpec.PathSet = new string[] { "networkInfo" };
            propSpec.Type = "HostNetworkSystem";
            propertiesSpec.Add(propSpec);

            VimPropertySpec dpgPropSpec = new VimPropertySpec();
            dpgPropSpec.Type = DistributedPortGroupImpl.ClassInfo.TypeName;
            dpgPropSpec.PathSet = DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(ContentApiVersion);
            propertiesSpec.Add(dpgPropSpec);

            VimPropertySpec hostSystemPropSpec = new VimPropertySpec();
            hostSystemPropSpec.Type = VMHostImpl.ClassInfo.TypeName;
            hostSystemPropSpec.PathSet = new string[] { "configManager.networkSystem" };
            propertiesSpec.Add(hostSystemPropSpec);

            VimPropertyFilterSpec filterSpec = new VimPropertyFilterSpec();
            filterSpec.ObjectSet = new VimObjectSpec[] { objSpec };
            filterSpec.PropSet = propertiesSpec.ToArray();
            

            return filterSpec;
        }

        /// <summary>
        /// Returns the host's network system view, or null if none is found, and passes out the
        /// port groups reachable from the host.
        /// </summary>
        internal VimHostNetworkSystem GetVMHostNetworkInfo(VimManagedObjectReference hostId,
            out Dictionary<string, DistributedPortGroupImpl> dvPortgroupList)
        {
            VimHostNetworkSystem networkSystem = null;
            VimPropertyFilterSpec filterSpec = GetVirtualNicFilterSpec(hostId);
            VimObjectContent[] contents = RetrieveProperties(filterSpec);
            List<VimObjectContent> inventory;
            // Goes through the client's QueryService rather than this instance. The content left
            // after port groups holds the network system.
            dvPortgroupList = _client.QueryService.GetDVPortgroupFromContent(contents, out inventory);
            // Views are built for the non-port-group content. The first HostNetworkSystem found
            // wins.
            List<VimViewBase> resultList = ViNetClient.GetViews(inventory.ToArray(), null);
            foreach (VimViewBase objectView in resultList)
            {
                if (objectView is VimHostNetworkSystem)
                {
                    networkSystem = (VimHostNetworkSystem)objectView;
                    break;
                }
            }

            return networkSystem;
        }

        /// <summary>
        /// Returns views for the non-port-group content reached from a distributed switch, together
        /// with its port groups. View failures become a ViError.
        /// </summary>
        internal List<VimViewBase> GetVMHostNetworkInfoByDistributedSwitch(string distributedSwitchId,
            out Dictionary<string, DistributedPortGroupImpl> dvPortgroupList)
        {
            VimPropertyFilterSpec filterSpec = GetVirtualNicFilterSpecByDistributedSwitch(distributedSwitchId.ConvertToMoRef());
            VimObjectContent[] contents = RetrieveProperties(filterSpec);
            List<VimObjectContent> inventory;
            dvPortgroupList = GetDVPortgroupFromContent(contents, out inventory);
            List<VimViewBase> resultList= new List<VimViewBase>();
            // GetDVPortgroupFromContent always assigns inventory, so views are requested for
            // whatever content remains.
            if (inventory != null)
            {
                try
                {
                    resultList = ViNetClient.GetViews(inventory.ToArray(), null);
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException(
                        "Client20_VirtualNetworkService_GetVMHostNetworkInfoByDistributedSwitch_ViError", ex);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Spec for one VM's snapshot layout plus each of its datastores, with name and browser.
        /// </summary>
        internal VimPropertyFilterSpec GetSnapshotLocationAndDatastoreTSpec(string vmId)
        {
            VimTraversalSpec vmToDatastore = new VimTraversalSpec();
            vmToDatastore.Type = VirtualMachineImpl.ClassInfo.TypeName;
            vmToDatastore.Path = "datastore";
            vmToDatastore.Skip = false;

            VimPropertySpec vmPropspec = new VimPropertySpec();
            vmPropspec.All = false;
            vmPropspec.PathSet = new string[] { "layout.snapshot" };
            vmPropspec.Type = VirtualMachineImpl.ClassInfo.TypeName;

            VimPropertySpec datastorepropspec = new VimPropertySpec();
            datastorepropspec.All = false;
            datastorepropspec.PathSet = new[] { "summary.name", "browser" };
            datastorepropspec.Type = DatastoreImpl.ClassInfo.TypeName;

            List<VimObjectSpec> objectSpecList = new List<VimObjectSpec>();

            VimObjectSpec vmObjSpec = new VimObjectSpec();
            vmObjSpec.Obj = vmId.ConvertToMoRef();
            vmObjSpec.Skip = false;
            vmObjSpec.SelectSet = new VimSelectionSpec[] { vmToDatastore };

            objectSpecList.Add(vmObjSpec);

            // set up the PropertyFilterSpec object
            VimPropertyFilterSpec propertyFilterSpec = new VimPropertyFilterSpec();
            propertyFilterSpec.ObjectSet = objectSpecList.ToArray();
            propertyFilterSpec.PropSet = new[] {vmPropspec, datastorepropspec};

            return propertyFilterSpec;
        }

        /// <summary>
        /// True when any requested class maps to the server VM type. The scan stops at the first
        /// match.
        /// </summary>
        private bool IsVmTypePresentInTypeMapping(IDictionary<Type, ManagedClassInfo> typeMapping)
        {
            bool isVmTypePresent = false;
            foreach (ManagedClassInfo classInfo in typeMapping.Values)
            {
                if (classInfo.TypeName == VirtualMachineImpl.ClassInfo.TypeName)
                {
                    isVmTypePresent = true;
                    break;
                }
            }

            return isVmTypePresent;
        }

        /// <summary>
        /// Object specs for the DAS/DRS lookup. Array slots follow the order of rootList.
        /// </summary>
        private VimObjectSpec[] SetupVmDasAndDrsObjectSpec(IList<VIObjectInterop> rootList)
        {
            // Need these traversal specs even if just one folder is requested.
            VimTraversalSpec hostToParent = new VimTraversalSpec();
            hostToParent.Type = VMHostImpl.ClassInfo.TypeName;
            hostToParent.Path = "parent";
            hostToParent.Skip = false;

            VimTraversalSpec vAppToParent = new VimTraversalSpec();
            vAppToParent.Type = ResourcePoolImpl.ClassInfo.TypeName;
            vAppToParent.Path = "parent";
            vAppToParent.Name = "RPParentTraversalSpec";
            vAppToParent.Skip = false;
            // vAppToParent names itself in its own SelectSet, so it keeps climbing parent links
            // through nested resource pools until it reaches a parent of another type, such as a
            // cluster.
            vAppToParent.SelectSet = new[] { new VimSelectionSpec() };
            vAppToParent.SelectSet[0].Name = "RPParentTraversalSpec";

            // Array of object specs.
            VimObjectSpec[] objectsSpec = new VimObjectSpec[rootList.Count];

            for (int i = 0; i < rootList.Count; i++)
            {
                // Check the root folder first - a special case for DRS/DAs.
                if (rootList[i] is FolderInterop && 
                    ((Folder)rootList[i]).ParentId == null)
                {
                    // For root folders' we must search all the Cr and hosts under the vCenter server.
                    objectsSpec = new VimObjectSpec[1];
                    // A root folder, one with no parent, overrides every other root: the array is
                    // replaced with one spec covering all hosts and clusters. Specs already built
                    // for earlier entries are discarded.
                    objectsSpec[0] = this.CreateRootDrsDasObjectSpec();

                    // No need to continue.
                    break;

                }
                else if (rootList[i] is DatacenterInterop || (rootList[i] is FolderInterop &&
                    ((Folder)rootList[i]).ParentId != null))
                {
                    // Datacenters and non-root folders use the full recursive inventory traversal.
                    objectsSpec[i] = this.CreateObjectSpec(rootList[i].Id.ConvertToMoRef(), true);
                }
                else
                {
                    // Other roots are skipped themselves and reach a cluster by climbing resource
                    // pool parents or a host's parent.
                    objectsSpec[i] = new VimObjectSpec();
                    objectsSpec[i].Obj = rootList[i].Id.ConvertToMoRef();
                    objectsSpec[i].Skip = true;
                    objectsSpec[i].SelectSet = new VimSelectionSpec[] { vAppToParent, hostToParent };
                }
            }

            return objectsSpec;
        }

        /// <summary>
        /// Spec for one VM: the VM's own properties, plus the DAS and DRS entries for that VM only
        /// from the cluster reached through runtime.host and the host's parent.
        /// </summary>
        internal VimPropertyFilterSpec GetVmTSpec(VimManagedObjectReference vmRef)
        {
            // Needed to travers the hosts.
            VimTraversalSpec hostToParent = new VimTraversalSpec();
            hostToParent.Type = VMHostImpl.ClassInfo.TypeName;
            hostToParent.Path = "parent";
            hostToParent.Skip = false;

            // VirtualMachines
            VimTraversalSpec vm = new VimTraversalSpec();
            vm.Type = VirtualMachineImpl.ClassInfo.TypeName;
            vm.Path = "runtime.host";
            vm.Skip = false;
            vm.SelectSet = new [] { hostToParent };

            // Add the VMs.
            VimObjectSpec vmSpec = new VimObjectSpec();
            vmSpec.Obj = vmRef;
            vmSpec.Skip = false;
            vmSpec.SelectSet = new VimSelectionSpec[] { vm };
            // List of PropertySpec.
            string propSpecPath = string.Format("{0}[\"{1}\"]", "configuration.dasVmConfig", vmRef.Value);
            // The paths index the cluster config arrays by VM key. For a VM reference with value
            // vm-42 they are configuration.dasVmConfig["vm-42"] and
            // configuration.drsVmConfig["vm-42"].
            string propSpecDrsPath = string.Format("{0}[\"{1}\"]", "configuration.drsVmConfig", vmRef.Value);
            VimPropertySpec propSpecDasDrs = new VimPropertySpec();
            propSpecDasDrs.All = false;

            propSpecDasDrs.Type = ClusterImpl.ClassInfo.TypeName;
            propSpecDasDrs.PathSet = new[] { propSpecPath, propSpecDrsPath };
            
            // Add the VM property spec.
            VimPropertySpec propSpecVM = new VimPropertySpec();
            propSpecVM.All = false;
            propSpecVM.Type = VirtualMachineImpl.ClassInfo.TypeName;
            propSpecVM.PathSet = VirtualMachineImpl.ClassInfo.GetPropertiesByApiVersion(ContentApiVersion);

            VimPropertyFilterSpec filterSpec = new VimPropertyFilterSpec();
            filterSpec.ObjectSet = new[] { vmSpec };
            filterSpec.PropSet = new[] { propSpecDasDrs, propSpecVM };
            return filterSpec;
        }

        /// <summary>
        /// Reads custom field definitions from the extra-fields query result. It returns an empty
        /// array for null input or when there is no custom fields manager.
        /// </summary>
        private CustomFieldDefinition[] GetCustomFieldDefinitionsFromContent(
            params VimObjectContent[] objectContentList)
        {
            List<CustomFieldDefinition> result = new List<CustomFieldDefinition>();
            if (objectContentList != null)
            {
                foreach (VimObjectContent item in objectContentList)
                {
                    // Only the first custom fields manager is read. Its first property is taken as
                    // the "field" array, the only path requested in
                    // SetupObjectExtraFieldsFilterSpec.
                    if (item.Obj.Type == "CustomFieldsManager")
                    {
                        VimCustomFieldDef[] resultContent = (VimCustomFieldDef[])item.PropSet[0].Val;
                        for (int i = 0; i < resultContent.Length; i++)
                        {
                            // The key is narrowed to int. ManagedObjectType may be empty, which
                            // GetItemCustomFields treats as a global definition.
                            result.Add(new CustomFieldDefinition((int)resultContent[i].Key,
                                resultContent[i].Name, resultContent[i].ManagedObjectType));
                        }
                        break;
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Builds one lookup keyed by string id. VM ids map to their dasVmConfig and drsVmConfig
        /// entries, and host ids map to ("parentClusterId", cluster id). Example: cluster C with
        /// host H and a DRS entry for VM V gives V -&gt; [(configuration.drsVmConfig, info)] and H
        /// -&gt; [(parentClusterId, C)].
        /// </summary>
        private static Dictionary<string, List<KeyValuePair<string, object>>> GetVmDasAndDrsConfig(
            params VimObjectContent[] objectContentList)
        {
            var resultDas = new Dictionary<string, List<KeyValuePair<string, object>>>();
            if (objectContentList != null)
            {
                foreach (VimObjectContent item in objectContentList)
                {
                    if (item.Obj.Type == ClusterImpl.ClassInfo.TypeName)
                    {
                        foreach (VimDynamicProperty prop in item.PropSet)
                        {
                            // Each VM config entry is stored under the name of the property it
                            // came from, so later readers can tell DAS entries from DRS entries.
                            if (prop.Name == "configuration.dasVmConfig")
                            {
                                VimClusterDasVmConfigInfo[] resultInfo = (VimClusterDasVmConfigInfo[])prop.Val;
                                foreach (VimClusterDasVmConfigInfo prInfo in resultInfo)
                                {
                                    string key = prInfo.Key.ConvertToStringId();
                                    if (!resultDas.ContainsKey(key))
                                    {
                                        resultDas.Add(key, new List<KeyValuePair<string, object>>());
                                    }
                                    resultDas[key].Add(new KeyValuePair<string, object>(prop.Name, prInfo));
                                }
                            }
                            else if(prop.Name == "configuration.drsVmConfig")
                            {
                                VimClusterDrsVmConfigInfo[] resultInfo = (VimClusterDrsVmConfigInfo[])prop.Val;
                                foreach (VimClusterDrsVmConfigInfo prInfo in resultInfo)
                                {
                                    string key = prInfo.Key.ConvertToStringId();
                                    if (!resultDas.ContainsKey(key))
                                    {
                                        resultDas.Add(key, new List<KeyValuePair<string, object>>());
                                    }
                                    resultDas[key].Add(new KeyValuePair<string, object>(prop.Name, prInfo));
                                }
                            }
                            else if (prop.Name == "host")
                            {
                                VimManagedObjectReference[] hostRefs = (VimManagedObjectReference[])prop.Val;
                                foreach (VimManagedObjectReference hostRef in hostRefs)
                                {
                                    string key = hostRef.ConvertToStringId();
                                    if (!resultDas.ContainsKey(key))
                                    {
                                        resultDas.Add(key, new List<KeyValuePair<string, object>>());
                                    }
                                    // A host listed by two clusters ends up with two entries.
                                    // AppendVmDasAndDrsInfoProperties reads only the first.
                                    resultDas[key].Add(new KeyValuePair<string, object>("parentClusterId", item.Obj.ConvertToStringId()));
                                }
                            }
                        }
                    }
                }
            }
            return resultDas;
        }

        /// <summary>
        /// Merges a VM's cluster entries into its property dictionary, then adds parentClusterId
        /// from the entry of the host the VM runs on.
        /// </summary>
        private static void AppendVmDasAndDrsInfoProperties(string vmId,
            Dictionary<string, List<KeyValuePair<string, object>>> vmDasAndDrsConfig,
            ref Dictionary<string, object> properties)
        {
            if (vmDasAndDrsConfig != null)
            {
                if (vmDasAndDrsConfig.ContainsKey(vmId))
                {
                    List<KeyValuePair<string, object>> tempList = vmDasAndDrsConfig[vmId];
                    foreach (var config in tempList)
                    {
                        // Dictionary.Add requires each entry name to be new in properties.
                        properties.Add(config.Key, config.Value);
                    }
                }
                 if(properties.ContainsKey("runtime.host"))
                 {
                    string hostId = ((VimManagedObjectReference)properties["runtime.host"]).ConvertToStringId();
                    if(vmDasAndDrsConfig.ContainsKey(hostId))
                    {
                        // Only the first pair of the host's list is copied. For host keys that
                        // pair is the parentClusterId entry.
                        properties.Add(vmDasAndDrsConfig[hostId][0].Key, vmDasAndDrsConfig[hostId][0].Value);
                    }
                 }
            }
        }

        /// <summary>
        /// Climbs from the host to its parent compute resource and returns its environmentBrowser.
        /// The collector is called directly, so errors are not converted, and an empty result
        /// throws when indexed.
        /// </summary>
        internal VimManagedObjectReference GetHostEnvironmentBrowser(VimManagedObjectReference hostMoref)
        {

            VimTraversalSpec parentTraversal = new VimTraversalSpec();
            parentTraversal.Type = VMHostImpl.ClassInfo.TypeName;
            parentTraversal.Path = "parent";
            parentTraversal.Skip = false;

            VimObjectSpec hostSpecs = new VimObjectSpec();
            hostSpecs.Obj = hostMoref;
            hostSpecs.Skip = true;
            hostSpecs.SelectSet = new VimSelectionSpec[] { parentTraversal };

            VimPropertySpec ppropSpec = new VimPropertySpec();
            ppropSpec.All = false;
            ppropSpec.Type = ComputeResourceImpl.ClassInfo.TypeName;
            ppropSpec.PathSet = new string[] { "environmentBrowser" };

            VimPropertyFilterSpec filterSpecs = new VimPropertyFilterSpec();
            filterSpecs.ObjectSet = new[] { hostSpecs };
            filterSpecs.PropSet = new[] { ppropSpec };

            VimObjectContent[] getContent = ViNetPropertyCollector.RetrieveProperties(new []{ filterSpecs });
            return (VimManagedObjectReference) getContent[0].PropSet[0].Val;            
        }

        

        /// <summary>
        /// Returns the host's PCI devices by id and its passthrough info in one query. Any failure
        /// yields an empty dictionary and null info.
        /// </summary>
        internal void GetVMHostPciPasstrhroughInfo(VimManagedObjectReference hostMoref,
            out VimHostPciPassthruInfo[] passthruInfoList, out Dictionary<string, VimHostPciDevice> hostPciDeviceList)
        {
            VimTraversalSpec hostToPassthruSystem = new VimTraversalSpec();
            hostToPassthruSystem.Type = VMHostImpl.ClassInfo.TypeName;
            hostToPassthruSystem.Path = "configManager.pciPassthruSystem";
            hostToPassthruSystem.Skip = false;

            VimObjectSpec hostSpecs = new VimObjectSpec();
            hostSpecs.Obj = hostMoref;
            hostSpecs.Skip = false;
            hostSpecs.SelectSet = new VimSelectionSpec[] { hostToPassthruSystem };

            VimPropertySpec passthruPropSpec = new VimPropertySpec();
            passthruPropSpec.All = false;
            passthruPropSpec.Type = "HostPciPassthruSystem";
            passthruPropSpec.PathSet = new string[] { "pciPassthruInfo" };

            VimPropertySpec pciPropSpec = new VimPropertySpec();
            pciPropSpec.All = false;
            pciPropSpec.Type = VMHostImpl.ClassInfo.TypeName;
            pciPropSpec.PathSet = new string[] { "hardware.pciDevice" };

            VimPropertyFilterSpec filterSpecs = new VimPropertyFilterSpec();
            filterSpecs.ObjectSet = new[] { hostSpecs };
            filterSpecs.PropSet = new[] { passthruPropSpec, pciPropSpec };

            try
            {
                VimObjectContent[] getContent = ViNetPropertyCollector.RetrieveProperties(new[] { filterSpecs });
                hostPciDeviceList = new Dictionary<string, VimHostPciDevice>();
                // Assumes this content order: the host first, carrying hardware.pciDevice, then
                // its passthrough system. A repeated device id throws and falls into the catch
                // below.
                foreach (VimHostPciDevice hpd in (VimHostPciDevice[])getContent[0].PropSet[0].Val)
                {
                    hostPciDeviceList.Add(hpd.Id, hpd);
                }

                // The second item of the content is the PassthruSystem.
                passthruInfoList = (VimHostPciPassthruInfo[])getContent[1].PropSet[0].Val;
            }
            catch (Exception)
            {
                hostPciDeviceList = new Dictionary<string, VimHostPciDevice>();
                passthruInfoList = null;
            }
        }

        // Methods related to the filtering mechanism.

        /// <summary>
        /// Creates a property filter on the server.
        /// </summary>
        /// <param name="type">The type of the ManageObjectReference query filter.</param>
        /// <param name="roots">The results' containers.</param>
        /// <param name="properties">The properties that will be commited in the filter.</param>
        /// <param name="partialUpdates">Indicator if the changes will be all at once or they will be added in part when a change is made.</param>
        /// <returns></returns>
        internal VimManagedObjectReference CreateFilter(string type, List<VIObjectInterop> roots, Dictionary<string, ApiVersion> properties, bool partialUpdates)
        {
            // Creates a server-side filter with full recursion under the roots. The filter stays
            // on the server until DestroyFilter is called with the returned reference.
            VimManagedObjectReference filter;
            try
            {
                filter = ViNetPropertyCollector.CreateFilter(SetupFilterSpec(type, properties, roots, true), partialUpdates);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_QueryServiceImpl_CreateFilter_ViError", e);
            }
            return filter;
        }

        internal void DestroyFilter(VimManagedObjectReference filterMoRef)
        {
            try
            {
                // Wraps the reference so DestroyPropertyFilter can be called on it.
                VimPropertyFilter filterObj = new EvteTo.Vim.PropertyFilter(ViNetClient, filterMoRef);
                filterObj.DestroyPropertyFilter();
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_QueryServiceImpl_DestroyFilter_ViError", e);
            }
        }

        /// <summary>
        /// Waits on the collector for changes seen by filters made with CreateFilter. The version
        /// string selects which changes count as new.
        /// </summary>
        internal EvteTo.Vim.UpdateSet WaitForUpdates(string version)
        {
            EvteTo.Vim.UpdateSet result = null;
            try
            {
                result = ViNetPropertyCollector.WaitForUpdates(version);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException(
                    "Client20_QueryServiceImpl_WaitForUpdates_ViError", e);
            }
            return result;
        }

        #region SetupFilter

        /// <summary>
        /// Builds the standard inventory traversal graph from obj. With recurse, traversal specs
        /// chain to each other by name, so the walk continues down through folders, datacenters,
        /// compute resources, pools, vApps and hosts. Without recurse most specs have no SelectSet
        /// and stop after one hop.
        /// </summary>
        private VimObjectSpec CreateObjectSpec(VimManagedObjectReference obj, bool recurse)
        {
            // The selection specs below are name references. Each Name must match a traversal spec
            // added to objspec.SelectSet at the end, or the server cannot resolve it.
            VimSelectionSpec rpts = new VimSelectionSpec();
            rpts.Name = "resourcePoolTraversalSpec";
            VimSelectionSpec rpvts = new VimSelectionSpec();
            rpvts.Name = "resourcePoolVmTraversalSpec";
            VimSelectionSpec fts = new VimSelectionSpec();
            fts.Name = "folderTraversalSpec";
            VimSelectionSpec cdts = new VimSelectionSpec();
            cdts.Name = "datacenterHostTraversalSpec";
            VimSelectionSpec dstsp = new VimSelectionSpec();
            dstsp.Name = "datacenterDatastoreTraversalSpec";
            VimSelectionSpec dvmts = new VimSelectionSpec();
            dvmts.Name = "datacenterVmTraversalSpec";
            VimSelectionSpec daspoints = new VimSelectionSpec();
            daspoints.Name = "datastoreVmTraversalSpec";
            VimSelectionSpec crpts = new VimSelectionSpec();
            crpts.Name = "computeResourceRpTraversalSpec";
            VimSelectionSpec crdts = new VimSelectionSpec();
            crdts.Name = "computeResourceHostTraversalSpec";
            VimSelectionSpec htvmts = new VimSelectionSpec();
            htvmts.Name = "hostVmTraversalSpec";
            VimSelectionSpec htrpts = new VimSelectionSpec();
            htrpts.Name = "hostRpTraversalSpec";
            VimSelectionSpec vascd = null;
            VimSelectionSpec vapoold = null;
            VimSelectionSpec vavmv = null;
            VimTraversalSpec vaspec = null;
            VimTraversalSpec vavspec = null;
            VimTraversalSpec dvstspec = null;
            VimTraversalSpec dvspspec = null;
            VimTraversalSpec dvshostspec = null;
            // vApp, datastore folder, network folder and distributed switch traversals are built
            // only with API 4.0. On older servers these stay null and are never added.
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                vascd = new VimSelectionSpec();
                vascd.Name = "vappTraversalSpec";
                vapoold = new VimSelectionSpec();
                vapoold.Name = "vappRpTraversalSpec";
                vavmv = new VimSelectionSpec();
                vavmv.Name = "vappVmTraversalSpec";
                vaspec = new VimTraversalSpec();
                vaspec.Name = "vappTraversalSpec";
                vaspec.Type = "VirtualApp";
                vaspec.Path = "resourcePool";
                vaspec.Skip = false;
                
                if (recurse)
                {
                    // vApps continue into nested vApps, pools and pool VMs.
                    vaspec.SelectSet = new VimSelectionSpec[]
                                   {
                                       vascd, rpts, rpvts
                                   };
                }
                vavspec = new VimTraversalSpec();
                vavspec.Name = "vappVmTraversalSpec";
                vavspec.Type = "VirtualApp";
                vavspec.Path = "vm";
                vavspec.Skip = false;

                dvstspec = new VimTraversalSpec();
                dvstspec.Name = "distributedSwitchVmTraversalSpec";
                dvstspec.Type = "DistributedVirtualSwitch";
                dvstspec.Path = "summary.vm";
                dvstspec.Skip = false;

                dvshostspec = new VimTraversalSpec();
                dvshostspec.Name = "distributedSwitchHostTraversalSpec";
                dvshostspec.Type = "DistributedVirtualSwitch";
                dvshostspec.Path = "summary.hostMember";
                dvshostspec.Skip = false;
            }
            VimTraversalSpec rptspec = new VimTraversalSpec();
            rptspec.Name = "resourcePoolTraversalSpec";
            rptspec.Type = "ResourcePool";
            rptspec.Path = "resourcePool";
            rptspec.Skip = false;
            if (recurse)
            {
                rptspec.SelectSet = new[] {rpts, rpvts};
            }
            VimTraversalSpec rpvtspec = new VimTraversalSpec();
            rpvtspec.Name = "resourcePoolVmTraversalSpec";
            rpvtspec.Type = "ResourcePool";
            rpvtspec.Path = "vm";
            rpvtspec.Skip = false;

            VimTraversalSpec dspvtspec = new VimTraversalSpec();
            dspvtspec.Name = "datastoreVmTraversalSpec";
            dspvtspec.Type = "Datastore";
            dspvtspec.Path = "vm";
            dspvtspec.Skip = false;

            VimTraversalSpec crptspec = new VimTraversalSpec();
            crptspec.Name = "computeResourceRpTraversalSpec";
            crptspec.Type = "ComputeResource";
            crptspec.Path = "resourcePool";
            crptspec.Skip = false;
            if (recurse)
            {
                var crpSpecs = new List<VimSelectionSpec> { rpts };
                if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
                {
                    crpSpecs.Add(vascd);
                }
                crptspec.SelectSet = crpSpecs.ToArray();
            }
            VimTraversalSpec crhostspec = new VimTraversalSpec();
            crhostspec.Name = "computeResourceHostTraversalSpec";
            crhostspec.Type = "ComputeResource";
            crhostspec.Path = "host";
            crhostspec.Skip = false;
            if (recurse)
            {
                crhostspec.SelectSet = new[] {htvmts};
            }
            VimTraversalSpec cdtspec = new VimTraversalSpec();
            cdtspec.Name = "datacenterHostTraversalSpec";
            cdtspec.Type = "Datacenter";
            cdtspec.Path = "hostFolder";
            cdtspec.Skip = false;
            if (recurse)
            {
                cdtspec.SelectSet = new[] {fts};
            }
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                dvspspec = new VimTraversalSpec();
                dvspspec.Name = "datacenterDatastoreTraversalSpec";
                dvspspec.Type = "Datacenter";
                dvspspec.Path = "datastoreFolder";
                dvspspec.Skip = false;
                if (recurse)
                {
                    dvspspec.SelectSet = new[] { fts };
                }
            }
            VimTraversalSpec dvmtspec = new VimTraversalSpec();
            dvmtspec.Name = "datacenterVmTraversalSpec";
            dvmtspec.Type = "Datacenter";
            dvmtspec.Path = "vmFolder";
            dvmtspec.Skip = false;
            if (recurse)
            {
                dvmtspec.SelectSet = new[] {fts};
            }
            VimTraversalSpec dvntspec = null;
            VimSelectionSpec dntspec = null;
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                dvntspec = new VimTraversalSpec();
                dvntspec.Name = "datacenterNetworkTraversalSpec";
                dvntspec.Type = "Datacenter";
                dvntspec.Path = "networkFolder";
                dvntspec.Skip = false;

                dntspec = new VimSelectionSpec();
                dntspec.Name = "datacenterNetworkTraversalSpec";
                if (recurse)
                {
                    dvntspec.SelectSet = new[] { fts };
                }
            }

            VimTraversalSpec htvmtspec = new VimTraversalSpec();
            htvmtspec.Name = "hostVmTraversalSpec";
            htvmtspec.Type = "HostSystem";
            htvmtspec.Path = "vm";
            htvmtspec.Skip = false;
            if (recurse)
            {
                htvmtspec.SelectSet = new[] {fts};
            }
            VimTraversalSpec htrptspec = new VimTraversalSpec();
            htrptspec.Name = "hostRpTraversalSpec";
            htrptspec.Type = "HostSystem";
            htrptspec.Path = "parent";
            htrptspec.Skip = false;
            // htrptspec always leads on to the compute resource's pools, whether or not recurse is
            // set.
            htrptspec.SelectSet = new VimSelectionSpec[] {crpts};
            VimTraversalSpec ftspec = new VimTraversalSpec();
            ftspec.Name = "folderTraversalSpec";
            ftspec.Type = "Folder";
            ftspec.Path = "childEntity";
            ftspec.Skip = false;
            if (recurse)
            {
                // The recursive folder walk links to every child kind, so any depth of nesting is
                // covered.
                var folderSpecs = new List<VimSelectionSpec>
                                {
                                    crpts,
                                    crdts,
                                    fts,
                                    cdts,
                                    htvmts,
                                    rpvts,
                                    htrpts,
                                    dvmts,
                                    daspoints
                                };
                if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
                {
                    folderSpecs.Add(dstsp);
                    folderSpecs.Add(vascd);
                    folderSpecs.Add(dntspec);
                }
                ftspec.SelectSet = folderSpecs.ToArray();
            }
            else
            {
                // Non-recursive folders only hop to compute resource hosts.
                ftspec.SelectSet = new VimSelectionSpec[] {crdts};
            }
            VimObjectSpec objspec = new VimObjectSpec();
            objspec.Obj = obj;
            // The start object is not skipped, so obj itself is in the result when its type has a
            // property spec.
            objspec.Skip = false;
            List<VimSelectionSpec> selectionSpecs = new List<VimSelectionSpec>
                                                  {
                                                      ftspec,
                                                      crhostspec,
                                                      crptspec,
                                                      cdtspec,
                                                      rptspec,
                                                      htvmtspec,
                                                      dvmtspec,
                                                      rpvtspec,
                                                      dspvtspec
                                                  };
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                selectionSpecs.Add(dvspspec);
                selectionSpecs.Add(vaspec);
                selectionSpecs.Add(vavspec);
                selectionSpecs.Add(dvshostspec);
                selectionSpecs.Add(dvstspec);
                selectionSpecs.Add(dvntspec);
            }
            selectionSpecs.Add(htrptspec);
            objspec.SelectSet = selectionSpecs.ToArray();
            return objspec;
        }

        /// <summary>
        /// Graph from the root folder that reaches every compute resource and host through folders
        /// and datacenter host folders. The root itself is skipped.
        /// </summary>
        private VimObjectSpec CreateRootDrsDasObjectSpec()
        {
                                             
            VimSelectionSpec fts = new VimSelectionSpec();
            fts.Name = "folderTraversalSpec";
            
            VimSelectionSpec cdts = new VimSelectionSpec();
            cdts.Name = "datacenterHostTraversalSpec";

            VimSelectionSpec crhsts = new VimSelectionSpec();
            crhsts.Name = "computeResourceHostTraversalSpec";

            VimTraversalSpec crhtspec = new VimTraversalSpec();
            crhtspec.Name = "computeResourceHostTraversalSpec";
            crhtspec.Type = "ComputeResource";
            crhtspec.Path = "host";
            crhtspec.Skip = false;
            
            VimTraversalSpec cdtspec = new VimTraversalSpec();
            cdtspec.Name = "datacenterHostTraversalSpec";
            cdtspec.Type = "Datacenter";
            cdtspec.Path = "hostFolder";
            cdtspec.Skip = false;
            cdtspec.SelectSet = new[] { fts };

            VimTraversalSpec ftspec = new VimTraversalSpec();
            ftspec.Name = "folderTraversalSpec";
            ftspec.Type = "Folder";
            ftspec.Path = "childEntity";
            ftspec.Skip = false;
            List<VimSelectionSpec> folderSpecs = new List<VimSelectionSpec>
                                {
                                    crhsts,
                                    fts,
                                    cdts
                                };
            ftspec.SelectSet = folderSpecs.ToArray();
            
            VimObjectSpec objspec = new VimObjectSpec();
            objspec.Obj = ViNetClient.ServiceContent.RootFolder;
            objspec.Skip = true;
            List<VimSelectionSpec> selectionSpecs = new List<VimSelectionSpec>
                                                  {
                                                      ftspec,
                                                      crhtspec,
                                                      cdtspec,
                                                  };
            objspec.SelectSet = selectionSpecs.ToArray();
            return objspec;
        }

        /// <summary>
        /// One property spec per server type, keeping only the properties whose version flags
        /// overlap the connection's. A null property map throws a client-side NotFound error.
        /// </summary>
        private VimPropertySpec[] CreatePropertySpec(
            IDictionary<string, Dictionary<string, ApiVersion>> typeProperties)
        {
            var propspecs = new List<VimPropertySpec>();
            foreach (string type in typeProperties.Keys)
            {
                Dictionary<string, ApiVersion> properties = typeProperties[type];
                if (properties == null)
                {
                    throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.
                    CreateClientSideException(
                        "Client20_QueryServiceImpl_CreatePropertySpec_InvalidProperties",
                        EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                        null,
                        null,
                        typeof(ViError),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId);
                }

                // Filtering: retrieve only the properties that exist in the content version.
                List<string> setProp = new List<string>();
                foreach (var prop in properties)
                {
                    // Bitwise test: flags 0b0110 against a connection of 0b0100 keep the property,
                    // while 0b0010 drops it.
                    if ((prop.Value & ContentApiVersion) != 0)
                    {
                        setProp.Add(prop.Key);
                    }
                }
 
                VimPropertySpec pspec = new VimPropertySpec();
                pspec.All = false;
                // Add the properties.
                pspec.PathSet = setProp.ToArray();
                pspec.Type = type;
                propspecs.Add(pspec);
            }

            return propspecs.ToArray();
        }

        /// <summary>
        /// Graph that climbs parent links upward from obj. With recurse, each type's parent hop
        /// chains to the others, so the walk reaches the top; without it, only one level is walked.
        /// </summary>
        private VimObjectSpec CreateParentObjectSpec(VimManagedObjectReference obj, bool recurse)
        {
            VimSelectionSpec rpts = new VimSelectionSpec();
            rpts.Name = "resourcePoolTraversalSpec";
            VimSelectionSpec fts = new VimSelectionSpec();
            fts.Name = "folderTraversalSpec";
            VimSelectionSpec cdts = new VimSelectionSpec();
            cdts.Name = "datacenterTraversalSpec";
            VimSelectionSpec crts = new VimSelectionSpec();
            crts.Name = "computeResourceTraversalSpec";
            VimSelectionSpec hsts = new VimSelectionSpec();
            hsts.Name = "hostTraversalSpec";
            VimSelectionSpec vmts = new VimSelectionSpec();
            vmts.Name = "virtualMachineTraversalSpec";
            VimSelectionSpec dsts = new VimSelectionSpec();
            dsts.Name = "datastoreTraversalSpec";
            VimSelectionSpec dscrts = new VimSelectionSpec();
            dscrts.Name = "datastoreClusterTraversalSpec";
            
            VimTraversalSpec rptspec = new VimTraversalSpec();
            rptspec.Name = rpts.Name;
            rptspec.Type = "ResourcePool";
            rptspec.Path = "parent";

            if (recurse)
            {
                rptspec.SelectSet = new[] {fts, cdts, crts, rpts, hsts, vmts};
            }

            VimTraversalSpec crtspec = new VimTraversalSpec();
            crtspec.Name = crts.Name;
            crtspec.Type = "ComputeResource";
            crtspec.Path = "parent";

            if (recurse)
            {
                crtspec.SelectSet = new[] { fts, cdts, crts, rpts, hsts, vmts };
            }

            VimTraversalSpec cdtspec = new VimTraversalSpec();
            cdtspec.Name = cdts.Name;
            cdtspec.Type = "Datacenter";
            cdtspec.Path = "parent";

            if (recurse)
            {
                cdtspec.SelectSet = new[] { fts, cdts, crts, rpts, hsts, vmts };
            }

            VimTraversalSpec hstspec = new VimTraversalSpec();
            hstspec.Name = hsts.Name;
            hstspec.Type = "HostSystem";
            hstspec.Path = "parent";

            if (recurse)
            {
                hstspec.SelectSet = new[] { fts, cdts, crts, rpts, hsts, vmts };
            }
            VimTraversalSpec fltspec = new VimTraversalSpec();
            fltspec.Name = fts.Name;
            fltspec.Type = "Folder";
            fltspec.Path = "parent";

            if (recurse)
            {
                fltspec.SelectSet = new[] { fts, cdts, crts, rpts, hsts, vmts };
            }

            VimTraversalSpec vmtspec = new VimTraversalSpec();
            vmtspec.Name = vmts.Name;
            vmtspec.Type = "VirtualMachine";
            vmtspec.Path = "parent";

            if (recurse)
            {
                vmtspec.SelectSet = new[] { fts, cdts, crts, rpts, hsts, vmts };
            }

            VimTraversalSpec dstspec = new VimTraversalSpec();
            dstspec.Name = dsts.Name;
            dstspec.Type = "Datastore";
            dstspec.Path = "parent";

            if (recurse)
            {
                List<VimSelectionSpec> selSecs = new List<VimSelectionSpec>();
                selSecs.Add(fts);
                selSecs.Add(cdts);

                // The storage pod hop is added only with API 5.0.
                if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
                {
                    selSecs.Add(dscrts);
                }

                dstspec.SelectSet = selSecs.ToArray();
            }

            VimTraversalSpec dscrtspec = new VimTraversalSpec();
            dscrtspec.Name = dscrts.Name;
            dscrtspec.Type = "StoragePod";
            dscrtspec.Path = "parent";

            if (recurse)
            {
                dscrtspec.SelectSet = new[] { fts, cdts };
            }

            VimObjectSpec objspec = new VimObjectSpec();
            objspec.Obj = obj;
            objspec.Skip = false;

            List<VimSelectionSpec> fullSelectionSpec = new List<VimSelectionSpec>();
            fullSelectionSpec.Add(fltspec);
            fullSelectionSpec.Add(cdtspec);
            fullSelectionSpec.Add(crtspec);
            fullSelectionSpec.Add(rptspec);
            fullSelectionSpec.Add(hstspec);
            fullSelectionSpec.Add(vmtspec);
            fullSelectionSpec.Add(dstspec);

            if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
            {
                fullSelectionSpec.Add(dscrtspec);
            }

            objspec.SelectSet = fullSelectionSpec.ToArray();
            return objspec;
        }

        /// <summary>
        /// Single-object spec with no traversal. The property list is filtered by version as in
        /// CreatePropertySpec.
        /// </summary>
        private VimPropertyFilterSpec SetupFilterSpecById(
            VimManagedObjectReference moRef,
            string moType,
            Dictionary<string, ApiVersion> properties)
        {
            var filterSpec = new VimPropertyFilterSpec();
            var propertySpec = new VimPropertySpec();
            propertySpec.All = false;
            List<string> setProp = new List<string>();

            // Filtering: retrieve only the properties that exist in the content version.
            foreach (var prop in properties)
            {
                if ((prop.Value & ContentApiVersion) != 0)
                {
                    setProp.Add(prop.Key);
                }
            }

            propertySpec.PathSet = setProp.ToArray();
            propertySpec.Type = moType;

            VimObjectSpec vimObjectSpec = new VimObjectSpec();
            vimObjectSpec.Obj = moRef;
            vimObjectSpec.Skip = false;
            // Empty SelectSet: only the object itself is visited.
            vimObjectSpec.SelectSet = new VimSelectionSpec[0];

            filterSpec.ObjectSet = new[] {vimObjectSpec};
            filterSpec.PropSet = new[] {propertySpec};

            return filterSpec;
        }

        private VimPropertyFilterSpec SetupFilterSpec(string type,
            Dictionary<string, ApiVersion> properties,
            IList<VIObjectInterop> roots, bool recurse)
        {
            Dictionary<string, Dictionary<string, ApiVersion>> typeProperties =
                new Dictionary<string, Dictionary<string, ApiVersion>>();
            typeProperties[type] = properties;
            return SetupFilterSpec(typeProperties, roots, recurse);
        }

        private VimPropertyFilterSpec SetupFilterSpec(
            IDictionary<string, Dictionary<string, ApiVersion>> typeProperties,
            IList<VIObjectInterop> rootList, bool recurse)
        {
            VimPropertyFilterSpec vimPropertyFilterSpec = new VimPropertyFilterSpec();
            
            // No roots means the whole inventory from the root folder.
            if (null == rootList || 0 == rootList.Count)
            {
                VimManagedObjectReference root = ViNetClient.ServiceContent.RootFolder;
                vimPropertyFilterSpec.ObjectSet = new[] { this.CreateObjectSpec(root, recurse) };
            }
            else
            {
                vimPropertyFilterSpec.ObjectSet = new VimObjectSpec[rootList.Count];
                for (int i = 0; i < rootList.Count; i++)
                {
                    vimPropertyFilterSpec.ObjectSet[i] = this.CreateObjectSpec(rootList[i].Id.ConvertToMoRef(), recurse);
                }
            }
            vimPropertyFilterSpec.PropSet = this.CreatePropertySpec(typeProperties);
            return vimPropertyFilterSpec;
        }

        /// <summary>
        /// Puts the custom field definitions and, for VMs, the cluster DAS/DRS data into one spec.
        /// Returns null when there is nothing to ask for.
        /// </summary>
        private VimPropertyFilterSpec SetupObjectExtraFieldsFilterSpec(IList<VIObjectInterop> rootList,
            bool includeVmExtraProperties)
        {
            var propertySpecList = new List<VimPropertySpec>();
            var objectSpecList = new List<VimObjectSpec>();

            // Add the CustomFieldsManager property spec for the CustomField properties.

            var customFieldsManagerRef = ViNetClient.ServiceContent.CustomFieldsManager;
            if (customFieldsManagerRef != null)
            {
                var cfmObjSpec = new VimObjectSpec();
                cfmObjSpec.Obj = customFieldsManagerRef;
                cfmObjSpec.Skip = false;
                objectSpecList.Add(cfmObjSpec);

                var cfmPropSpec = new VimPropertySpec();
                cfmPropSpec.All = false;
                cfmPropSpec.PathSet = new[] { "field" };
                cfmPropSpec.Type = "CustomFieldsManager";
                propertySpecList.Add(cfmPropSpec);
            }

            // Add the Cluster related for the DAS/DRS properties.
            if (includeVmExtraProperties)
            {

                if (rootList == null || rootList.Count == 0)
                {
                    // Select all the hosts and related clusters only.
                    objectSpecList.Add(this.CreateRootDrsDasObjectSpec());
                }
                else
                {
                    objectSpecList.AddRange(SetupVmDasAndDrsObjectSpec(rootList));
                }

                VimPropertySpec clusterPropSpec = new VimPropertySpec();
                clusterPropSpec.Type = ClusterImpl.ClassInfo.TypeName;
                clusterPropSpec.All = false;
                // Get all the DAS and DRS VmConfigs and the cluster hosts.
                clusterPropSpec.PathSet = new[] { "configuration.dasVmConfig",
                                                         "configuration.drsVmConfig",
                                                         "host" };

                propertySpecList.Add(clusterPropSpec);
            }

            VimPropertyFilterSpec filterSpec = null;
            // Construct the filter only if there is something to retrieve.
            if (objectSpecList.Count > 0)
            {
                filterSpec = new VimPropertyFilterSpec();
                // Missing objects are reported in the results instead of failing the whole
                // request.
                filterSpec.ReportMissingObjectsInResults = true;
                filterSpec.PropSet = propertySpecList.ToArray();
                filterSpec.ObjectSet = objectSpecList.ToArray();
            }
            return filterSpec;
        }

        /// <summary>
        /// Parent-walk spec used by CollectParentList, requesting parent-related properties for
        /// every type the walk can reach.
        /// </summary>
        internal VimPropertyFilterSpec SetupParentFilterSpec(VIObjectInterop obj, bool recurse)
        {
            VimPropertyFilterSpec vimPropertyFilterSpec = new VimPropertyFilterSpec();
            vimPropertyFilterSpec.ObjectSet = new[] { this.CreateParentObjectSpec(obj.Id.ConvertToMoRef(), recurse) };
            vimPropertyFilterSpec.PropSet = CreatePropertySpec(GetParentTypeProperties());
            return vimPropertyFilterSpec;
        }

        /// <summary>
        /// From a host, climbs its parent and then folder parents, which chain back to themselves
        /// by name. The compute resource reached is asked for its resourcePool.
        /// </summary>
        internal static VimPropertyFilterSpec SetupSystemResourcePoolRetrievalSpec(string vmhostId)
        {
            // Up traversal to the top most fodler if there is compute resource defined for the given host.
            VimSelectionSpec folderSelectionSpec = new VimSelectionSpec();
            folderSelectionSpec.Name = "folderTraversalSpec";

            // Start traversal with host as StartObject.
            VimTraversalSpec hostParent = new VimTraversalSpec();
            hostParent.Name = "hostParentTraversalSpec";
            hostParent.Type = "HostSystem";
            hostParent.Path = "parent";
            hostParent.Skip = false;
            hostParent.SelectSet = new[] {folderSelectionSpec};

            // Go up via parents, all the way to non-folder parent
            VimTraversalSpec folderParent = new VimTraversalSpec();
            folderParent.Name = "folderTraversalSpec";
            folderParent.Type = "Folder";
            folderParent.Path = "parent";
            folderParent.Skip = false;
            folderParent.SelectSet = new[] { folderSelectionSpec };

            VimObjectSpec objSpec = new VimObjectSpec();
            objSpec.Obj = vmhostId.ConvertToMoRef();
            objSpec.Skip = false;
            objSpec.SelectSet = new VimSelectionSpec[] {hostParent, folderParent};

            VimPropertySpec propSpec = new VimPropertySpec();
            propSpec.Type = ComputeResourceImpl.ClassInfo.TypeName;
            propSpec.PathSet = new[] {"resourcePool"};
            
            VimPropertyFilterSpec filter = new VimPropertyFilterSpec();
            filter.ObjectSet = new[] { objSpec };
            filter.PropSet = new[] { propSpec };

            return filter;
        }
        #endregion

        /// <summary>
        /// Lazy; a null list yields nothing.
        /// </summary>
        private static IEnumerable<VimManagedObjectReference> GetIdListByObjectList<T>(IEnumerable<T> objectList)
            where T : VIObjectInterop
        {
            if (objectList != null)
            {
                foreach (T item in objectList)
                {
                    yield return item.Id.ConvertToMoRef();
                }
            }
        }

        /// <summary>
        /// Resolves the class to build and its custom fields, then has MoService create the object.
        /// Returns null for types that were not requested.
        /// </summary>
        private VIObjectInterop GetSingleViObject(IDictionary<Type, ManagedClassInfo> typeMapping,
            VimObjectContent inventoryItem, Dictionary<string, object> propsDict,
            IEnumerable<CustomFieldDefinition> customFieldDefs, object extensionData)
        {
            VIObjectInterop viObject = null;

            // find which type have to be assigned 
            Type objType = FindTypeByNameInRequestedTypeMapping(inventoryItem.Obj.Type, typeMapping, propsDict);

            if (objType != null)
            {
                Dictionary<string, string> itemCustomFields = GetItemCustomFields(customFieldDefs, inventoryItem);

                viObject = _client.MoService.CreateMo(inventoryItem.Obj, propsDict, itemCustomFields, objType,
                    extensionData);
            }
            return viObject;
        }

        /// <summary>
        /// Method that find corresponding type name and requested type map.
        /// </summary>
        /// <param name="typeName"> The name of Server type. </param>
        /// <param name="typeMapping"> The type map to use. </param>
        /// <param name="propsDict"> The properties of the Server object.</param>
        /// <returns>C# type name or null if type is not found or not requested.</returns>
        private static Type FindTypeByNameInRequestedTypeMapping(string typeName,
            IDictionary<Type, ManagedClassInfo> typeMapping,
            IDictionary<string, object> propsDict)
        {
            Type objType = null;

            // The first class info with a matching server name decides the type. If
            // config.template was fetched, Template or VM is chosen from it and must also be in
            // the mapping: template true with only VirtualMachineImpl requested returns null.
            // Otherwise the class info's own type is used.
            foreach (ManagedClassInfo finfo in typeMapping.Values)
            {
                if (finfo.TypeName == typeName)
                {
                    if (propsDict.ContainsKey("config.template"))
                    {
                        objType = (bool)propsDict["config.template"]
                            ? typeof(TemplateImpl)
                            : typeof(VirtualMachineImpl);
                        if (typeMapping.ContainsKey(objType))
                        {
                            break;
                        }
                        objType = null;
                        break;
                    }
                    else
                    {
                        objType = finfo.Type;
                        break;
                    }
                }
            }

            return objType;
        }

        /// <summary>
        /// One query for a single root, or for the root folder when root is null.
        /// </summary>
        private IEnumerable<VimObjectContent> CollectItemList(VIObjectInterop root,
            IDictionary<string, Dictionary<string, ApiVersion>> typeProperties, bool recurse)
        {
            List<VIObjectInterop> rootList = new List<VIObjectInterop>();
            if(root != null)
            {
                rootList.Add(root);
            }
            IEnumerable<VimObjectContent> contentList = null;
            contentList = RetrievePropertiesStream(SetupFilterSpec(typeProperties, rootList, recurse));

            if (contentList != null)
            {
                foreach (var contentItem in contentList)
                {
                    // Without a root and without recursion only the root folder is returned.
                    if (root == null && !recurse && contentList != null)
                    {
                        // A rootless, non-recursive query keeps only the root folder and stops
                        // after it.
                        if (!contentItem.Obj.Equals(ViNetClient.ServiceContent.RootFolder))
                        {
                            continue;
                        }
                        else
                        {
                            yield return contentItem;
                            break;
                        }
                    }

                    yield return contentItem;
                }
            }
        }

        /// <summary>
        /// Host roots and non-recursive folder roots get client-side filtering; other roots pass
        /// through unchanged. The result is never null.
        /// </summary>
        private static IEnumerable<VimObjectContent> FilterContentByRoot(IEnumerable<VimObjectContent> contentList,
            VIObjectInterop root, bool recurse)
        {
            IEnumerable<VimObjectContent> resultList = null;

            if (root is VMHostInterop)
            {
                // A host root must be a VMHostImpl instance for this cast.
                resultList = ApplyHostFilter((VMHostImpl)root, contentList);
            }
            else if (root is FolderInterop && !recurse)
            {
                resultList = ApplyFolderCRFilter(contentList);
            }
            else
            {
                resultList = contentList;
            }

            return resultList ?? new VimObjectContent[0];

        }

        /// <summary>
        /// Keeps only objects that can sit under a host. It drops any type whose name contains
        /// "ComputeResource", keeps resource pools only for standalone hosts, and keeps VMs only
        /// when their runtime.host value equals the host's.
        /// </summary>
        private static IEnumerable<VimObjectContent> ApplyHostFilter(VMHostImpl vmHost,
            IEnumerable<VimObjectContent> itemList)
        {
            foreach (VimObjectContent content in itemList)
            {
                bool shouldAdd = false;
                const string crTypeName = "ComputeResource";

                if (!content.Obj.Type.Contains(crTypeName))
                {
                    // We want to exclude any other entities that cannot be inside a host.
                    if (vmHost.IsStandalone || content.Obj.Type != "ResourcePool")
                    {
                        shouldAdd = true;
                    }
                }

                if (shouldAdd && (content.Obj.Type == VirtualMachineImpl.ClassInfo.TypeName))
                {
                    var runtimeHostProperty =
                        Array.Find(content.PropSet, obj => { return obj.Name == "runtime.host"; });
                    // VMs without runtime.host are dropped.
                    if ((runtimeHostProperty != null) &&
                        ((VimManagedObjectReference)runtimeHostProperty.Val).Value ==
                        vmHost.Id.ConvertToMoRef().Value)
                    {
                        shouldAdd = true;
                    }
                    else
                    {
                        // NOT shouldAdd.
                        shouldAdd = false;
                    }
                }

                if (shouldAdd)
                {
                    yield return content;
                }
            }
        }

        /// <summary>
        /// Filter for a non-recursive folder listing. Compute resources are removed, and hosts are
        /// kept only when their parent is a plain ComputeResource, so hosts in clusters are hidden.
        /// Each host must carry a parent property, or the lookup below throws.
        /// </summary>
        private static IEnumerable<VimObjectContent> ApplyFolderCRFilter(IEnumerable<VimObjectContent> itemList)
        {
            foreach(VimObjectContent content in itemList)
            {
                if (content.Obj.Type == "HostSystem")
                {
                    VimManagedObjectReference parentRef =
                        (VimManagedObjectReference)
                            Array.Find(content.PropSet, obj => { return obj.Name == "parent"; }).Val;
                    if (parentRef.Type == "ComputeResource")
                    {
                        yield return content;
                    }
                    else
                    {
                        // Filter it out.
                        continue;
                    }
                }
                else if (content.Obj.Type != "ComputeResource")
                {
                    yield return content;
                }
                else
                {
                    // Filter it out.
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns the type mapping only for requesting the parent property.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, Dictionary<string, ApiVersion>> GetParentTypeProperties()
        {
            // Parent-related properties for each type a parent walk can reach.
            var propertyMap = new Dictionary<string, Dictionary<string, ApiVersion>>();
            propertyMap.Add(VMHostImpl.ClassInfo.TypeName,
                AppendParentProperty(VMHostImpl.ClassInfo.Properties));
            propertyMap.Add(ResourcePoolImpl.ClassInfo.TypeName,
                AppendParentProperty(ResourcePoolImpl.ClassInfo.Properties));
            propertyMap.Add(VirtualMachineImpl.ClassInfo.TypeName,
                AppendParentProperty(VirtualMachineImpl.ClassInfo.Properties));
            propertyMap.Add(DatacenterImpl.ClassInfo.TypeName,
                AppendParentProperty(DatacenterImpl.ClassInfo.Properties));
            propertyMap.Add(ClusterImpl.ClassInfo.TypeName,
                AppendParentProperty(ClusterImpl.ClassInfo.Properties));
            propertyMap.Add(FolderImpl.ClassInfo.TypeName,
                AppendParentProperty(FolderImpl.ClassInfo.Properties));
            // ComputeResource has no class info here, so it gets only parent.
            var crPropsDict = new Dictionary<string, EvteTo.VimAutomation.ViCore.Interop.V1.ApiVersion>();
            crPropsDict.Add("parent", ApiVersion.All);
            propertyMap.Add("ComputeResource", crPropsDict);
            return propertyMap;
        }


        private static Dictionary<string, ApiVersion> AppendParentProperty(
         IDictionary<string, ApiVersion> propertyList)
        {
            // Copied, so the class info's own map is never modified.
            Dictionary<string, ApiVersion> resultMap = new Dictionary<string, ApiVersion>(propertyList);
            // Add the parent property, not every entity has its own parent property in the Types.

            if (!resultMap.ContainsKey("parent"))
            {
                resultMap.Add("parent", ApiVersion.All);
            }
            return resultMap;
        }

        /// <summary>
        /// Converts the type mapping to a mapping of the server type names to their properties.
        /// </summary>
        /// <param name="typeMapping"></param>
        /// <returns></returns>
        private static Dictionary<string, Dictionary<string, ApiVersion>> ConvertTypeMappingToTypePropertyMapping(
            IDictionary<Type, ManagedClassInfo> typeMapping)
        {
            // The first class info per server type name wins; later ones with the same name are
            // ignored.
            var resultType = new Dictionary<string, Dictionary<string, ApiVersion>>();
            foreach (var classInfo in typeMapping.Values)
            {
                if (!resultType.ContainsKey(classInfo.TypeName))
                {
                    resultType.Add(classInfo.TypeName, classInfo.Properties);
                }
            }
            return resultType;
        }

        /// <summary>
        /// Spec for the name of every datastore cluster reachable from the related objects, or from
        /// the root folder when none are given.
        /// </summary>
        internal VimPropertyFilterSpec CreateDatastoreClusterIdNamePropertyFilterSpec(VIObjectInterop[] relatedObjects)
        {
            List<VimObjectSpec> objectSpecList = new List<VimObjectSpec>();
            if (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty((System.Collections.ICollection)relatedObjects))
            {
                VimManagedObjectReference rootFolder = _client.ConnectivityService.ViNetClient.ServiceContent.RootFolder;
                VimObjectSpec rootSpec = new VimObjectSpec();
                rootSpec.Skip = false;
                rootSpec.Obj = rootFolder;
                rootSpec.SelectSet = GetDatastoreClusterSelectionSpecByType(rootFolder.Type).ToArray();
                objectSpecList.Add(rootSpec);
            }
            else
            {
                foreach (VIObjectInterop relatedObject in relatedObjects)
                {
                    VimManagedObjectReference moRef = relatedObject.Id.ConvertToMoRef();
                    VimObjectSpec objSpec = new VimObjectSpec();
                    objSpec.Skip = false;
                    objSpec.Obj = moRef;
                    objSpec.SelectSet = GetDatastoreClusterSelectionSpecByType(moRef.Type).ToArray();
                    objectSpecList.Add(objSpec);
                }
            }

            VimPropertySpec propSpec = new VimPropertySpec();
            propSpec.PathSet = new[] { "name" };
            propSpec.Type = DatastoreClusterImpl.ClassInfo.TypeName;

            VimPropertyFilterSpec filterSpec = new VimPropertyFilterSpec();
            filterSpec.ObjectSet = objectSpecList.ToArray();
            filterSpec.PropSet = new[] { propSpec };
            return filterSpec;
        }

        /// <summary>
        /// Chooses selection specs by the start object's type, compared case-insensitively.
        /// Datacenters and folders walk down through datastore folders. Datastores climb to their
        /// parent. VMs hop to their datastores and then climb.
        /// </summary>
        private static List<VimSelectionSpec> GetDatastoreClusterSelectionSpecByType(string objType)
        {
            VimTraversalSpec folderToChild = new VimTraversalSpec();
            folderToChild.Name = "folderToChild";
            folderToChild.Type = FolderImpl.ClassInfo.TypeName;
            folderToChild.Path = "childEntity";
            folderToChild.Skip = false;
            VimSelectionSpec folderToChildSelection = new VimSelectionSpec();
            folderToChildSelection.Name = "folderToChild";

            VimTraversalSpec datacenterToDatastoreFolder = new VimTraversalSpec();
            datacenterToDatastoreFolder.Name = "datacenterToDatastoreFolder";
            datacenterToDatastoreFolder.Type = DatacenterImpl.ClassInfo.TypeName;
            datacenterToDatastoreFolder.Path = "datastoreFolder";
            datacenterToDatastoreFolder.Skip = false;
            VimSelectionSpec datacenterToDatastoreFolderSelection = new VimSelectionSpec();
            datacenterToDatastoreFolderSelection.Name = "datacenterToDatastoreFolder";

            VimTraversalSpec datastoreToDatastoreCluster = new VimTraversalSpec();
            datastoreToDatastoreCluster.Name = "datastoreToDatastoreCluster";
            datastoreToDatastoreCluster.Type = DatastoreImpl.ClassInfo.TypeName;
            datastoreToDatastoreCluster.Path = "parent";
            datastoreToDatastoreCluster.Skip = false;
            VimSelectionSpec datastoreToDatastoreClusterSelection = new VimSelectionSpec();
            datastoreToDatastoreClusterSelection.Name = "datastoreToDatastoreCluster";

            VimTraversalSpec vmToDatastore = new VimTraversalSpec();
            vmToDatastore.Name = "vmToDatastore";
            vmToDatastore.Type = VirtualMachineImpl.ClassInfo.TypeName;
            vmToDatastore.Path = "datastore";
            vmToDatastore.Skip = false;

            // These references by name must match the traversal names above, including the
            // self-reference on folderToChild that lets it recurse.
            datacenterToDatastoreFolder.SelectSet = new[] { folderToChildSelection };
            folderToChild.SelectSet = new[] { folderToChildSelection, datacenterToDatastoreFolderSelection };
            vmToDatastore.SelectSet = new[] { datastoreToDatastoreClusterSelection };

            List<VimSelectionSpec> result = new List<VimSelectionSpec>();
            // Lower-casing lets a type from a reference match regardless of case.
            string lowerType = objType.ToLower();
            if (lowerType == DatacenterImpl.ClassInfo.TypeName.ToLower() ||
                lowerType == FolderImpl.ClassInfo.TypeName.ToLower())
            {
                result.Add(datacenterToDatastoreFolder);
                result.Add(folderToChild);
            }
            if (lowerType == DatastoreImpl.ClassInfo.TypeName.ToLower() ||
                lowerType == VirtualMachineImpl.ClassInfo.TypeName.ToLower())
            {
                result.Add(datastoreToDatastoreCluster);
            }
            if (lowerType == VirtualMachineImpl.ClassInfo.TypeName.ToLower())
            {
                result.Add(vmToDatastore);
            }
            return result;
        }

        /// <summary>
        /// Throws when the server left out a property because the session is not authenticated.
        /// </summary>
        private void CheckForNotAuthenticatedException(IEnumerable<VimObjectContent> contentList)
        {
            if (contentList == null)
            {
                return;
            }
            // Throws on the first missing property whose fault is NotAuthenticated. Other
            // missing-property faults pass without notice.
            foreach (VimObjectContent content in contentList)
            {
                foreach (var missing in content.MissingSet ?? new EvteTo.Vim.MissingProperty[0])
                {
                    if (missing.Fault != null && missing.Fault.Fault is EvteTo.Vim.NotAuthenticated)
                    {
                        throw _client.ErrorService.ConvertRawServerException("Client20_QueryServiceImpl_RetrieveProperties_ViError",
                            new EvteTo.Vim.VimException(missing.Fault.LocalizedMessage, missing.Fault.Fault, null));
                    }
                }
            }
        }
    }
}
