/*
 * Handles removing inventory items and creating, renaming, removing, listing and assigning custom
 * field definitions (annotations) and their values on inventory objects. Most custom field methods
 * build a fresh Vim.CustomFieldsManager from the connection's ServiceContent and reject the call
 * when IsEsxSession is true. Raw server failures are wrapped by
 * ErrorService.ConvertRawServerException with a resource key. Definitions are found by name, and
 * where they are bound to a managed type, by comparing that type with the entity's type name. The
 * static and private helpers at the end filter sequences lazily, matching pools and other objects
 * by converted string id and hosts by state.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement;
    using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
    using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
    using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
    using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Types.V1.Host;
    using EvteTo.VimAutomation.ViCore.Util10Ps;

    public partial class InventoryServiceImpl : InventoryService
    {
        /// <summary>
        /// Dispatches on the runtime type of the item to the service that removes that kind of
        /// object and returns its task. The first matching check wins. VM, template, folder and
        /// vApp removals are called with false as their second argument.
        /// </summary>
        public TaskInterop RemoveInventory(InventoryItemInterop item, bool isRequestedAsync)
        {
            if (item is VirtualMachineInterop)
            {
                return _client.VmService.RemoveVM((VirtualMachineInterop)item, false, isRequestedAsync);
            }
            if (item is TemplateInterop)
            {
                return _client.VmService.RemoveTemplate((TemplateInterop)item, false, isRequestedAsync);
            }
            if (item is VMHostInterop)
            {
                return _client.ComputeResourceService.RemoveVmHost((VMHostInterop)item, isRequestedAsync);
            }
            if (item is ClusterInterop)
            {
                return _client.ComputeResourceService.RemoveCluster((ClusterInterop)item, isRequestedAsync);
            }
            if (item is DatacenterInterop)
            {
                return RemoveDatacenter((DatacenterInterop)item, isRequestedAsync);
            }
            if (item is FolderInterop)
            {
                return (TaskInterop)RemoveFolder((FolderInterop)item, false, isRequestedAsync);
            }
            if (item is ResourcePoolInterop)
            {
                return _client.ComputeResourceService.RemoveResourcePool((ResourcePoolInterop)item, isRequestedAsync);
            }
            if (item is Types.V1.Inventory.VApp)
            {
                return _client.VappService.RemoveVApp((VAppInterop)item, false, isRequestedAsync);
            }
            // Reached only when no check above matched. The message arguments are the item's name
            // and its runtime type name with "Impl" removed, so a type named FolderXImpl is
            // reported as FolderX.
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                "Client20_InventoryServiceImpl_RemoveInventory_UnsupportedItemType",
                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                item,
                null,
                typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                ResourceHelper.ResourceService,
                _client.ConnectionId,
                item.Name,
                item.GetType().Name.Replace("Impl", ""));
        }

        /// <summary>
        /// Public entry point that discards the server-assigned key returned by the private
        /// overload.
        /// </summary>
        public void CreateCustomField(InventoryItemInterop entity, string name, string value, bool global)
        {
            CreateCustomField(entity, name, value, global, false);
        }

        /// <summary>
        /// The extra bool only gives this overload a signature distinct from the public one; its
        /// value is never read. Returns the key the server assigned to the new definition, which
        /// SetCustomField then uses to set the value.
        /// </summary>
        private int CreateCustomField(InventoryItemInterop entity, string name, string value, bool global, bool dummy)
        {
            if (_client.ConnectivityService.IsEsxSession())
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_CreateCustomField_CVServerOnly",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
            // The manager is bound to the CustomFieldsManager reference in the connection's
            // ServiceContent, so definitions created here are visible to every later lookup
            // through Field or GetCustomFieldDefinitions.
            Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);

            int retKey;
            // From API 2.5 on, a definition can be bound to a managed type: a non-global field
            // takes the entity's type name, and a global one passes null so it is not bound to any
            // type. Older APIs always get an unbound definition.
            if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
                ManagedClassInfo classInfo = MoServiceImpl.GetClassInfoForMO(entity);
                Vim.CustomFieldDef field;

                try
                {
                    field = cfm.AddCustomFieldDef(name, global ? null : classInfo.TypeName, null, null);
                    // With a null value only the definition is created; nothing is written to the
                    // entity.
                    if (value != null)
                    {
                        cfm.SetField(InteropHelper.ConvertToMoRef(entity.Id), field.Key, value);
                    }
                }
                catch (Exception e)
                {
                    // Covers both steps: if AddCustomFieldDef succeeds but SetField fails, the new
                    // definition stays on the server and only the converted error reaches the
                    // caller.
                    throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_CreateCustomField_ViError", e);
                }
                retKey = field.Key;
            }
            else
            {
                Vim.CustomFieldDef field;

                try
                {
                    // Pre-2.5 path: the global flag and the entity's type are ignored, and the
                    // definition is always unbound.
                    field = cfm.AddCustomFieldDef(name, null, null, null);
                    if (value != null)
                    {
                        cfm.SetField(InteropHelper.ConvertToMoRef(entity.Id), field.Key, value);
                    }
                }
                catch (Exception e)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_CreateCustomField_ViError", e);
                }
                retKey = field.Key;
            }
            return retKey;
        }

        /// <summary>
        /// Writes a value into the named field on the entity, creating a non-global definition for
        /// the entity's type when no definition with that name exists yet.
        /// </summary>
        public void SetCustomField(InventoryItemInterop entity, string name, string value)
        {
            if (_client.ConnectivityService.IsEsxSession())
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_SetCustomField_CVServerOnly",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
            Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
            try
            {
                // Refreshes the manager's Field property from the server; without this Field would
                // not reflect the current definitions.
                cfm.UpdateViewData("field");
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_InventortyServiceImpl_SetCustomField_ViError", e);
            }

            // -1 marks "not found"; any key below zero after the search below causes a new
            // definition to be created.
            int cfKey = -1;
            if (cfm.Field == null)
            {
                cfKey = CreateCustomField(entity, name, value, false, false);
            }
            else
            {
                // The first definition whose name matches is used, whatever managed type it is
                // bound to. For Field = [{Key 5, "Owner"}] and name "Owner", cfKey becomes 5.
                foreach (Vim.CustomFieldDef custAttr in cfm.Field)
                {
                    if (custAttr.Name == name)
                    {
                        cfKey = custAttr.Key;
                        break;
                    }
                }
                if (cfKey < 0)
                {
                    cfKey = CreateCustomField(entity, name, value, false, false);
                }
            }
            try
            {
                // When the definition was just created with a non-null value, CreateCustomField
                // has already set it, so this call writes the same value a second time.
                cfm.SetField(InteropHelper.ConvertToMoRef(entity.Id), cfKey, value);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_InventortyServiceImpl_SetCustomField_ViError", e);
            }
        }

        /// <summary>
        /// Deletes the whole definition, not only this entity's value; the entity serves only to
        /// pick a definition bound to its type or to no type. Throws ObjectNotFound when no such
        /// definition exists.
        /// </summary>
        public void RemoveCustomField(InventoryItemInterop entity, string name)
        {
            if (_client.ConnectivityService.IsEsxSession())
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_RemoveCustomField_CVServerOnly",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }

            bool ret = RemoveCustomFieldApiNot20(entity, name);
            if (!ret)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_RemoveCustomField_NotFound",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
        }

        /// <summary>
        /// Removes the definition with the attribute's key; a key the server does not know ends in
        /// an ObjectNotFound client-side exception.
        /// </summary>
        public void RemoveAnnotation(CustomAttributeInterop customAttribute)
        {
            if (_client.ConnectivityService.IsEsxSession())
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_RemoveAnnotation_CVServerOnly",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
            bool ret = RemoveAnnotationApiNot20(customAttribute.Key);
            if (!ret)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_RemoveAnnotation_NotFound",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
        }

        /// <summary>
        /// Returns true after deleting the first definition whose name matches and that is either
        /// unbound (empty MoType) or bound to the entity's managed type. Returns false when none
        /// matches, including when GetCustomFieldDefinitions yields null.
        /// </summary>
        private bool RemoveCustomFieldApiNot20(InventoryItemInterop entity, string name)
        {
            // Get the list of definitions from all custom attributes.
            IEnumerable<CustomFieldDefinition> customFieldDefs = _client.MoService.GetCustomFieldDefinitions();
            ManagedClassInfo classInfo = MoServiceImpl.GetClassInfoForMO(entity);
            CustomFieldDefinition customField = null;
            if (customFieldDefs != null)
            {
                foreach (CustomFieldDefinition customFieldDef in customFieldDefs)
                {
                    if (customFieldDef.Name == name)
                    {
                        // An unbound definition with the same name earlier in the list wins over a
                        // type-bound one that comes later.
                        if (string.IsNullOrEmpty(customFieldDef.MoType) || customFieldDef.MoType == classInfo.TypeName)
                        {
                            customField = customFieldDef;
                            break;
                        }
                    }
                }
            }
            if (customField != null)
            {
                Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
                try
                {
                    cfm.RemoveCustomFieldDef(customField.Key);
                }
                catch (Exception e)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_RemoveCustomFieldApiNot20_ViError", e);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the server raises InvalidArgument for the key; any other
        /// exception propagates to the caller without conversion.
        /// </summary>
        private bool RemoveAnnotationApiNot20(int key)
        {
            bool ret = true;
            Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
            try
            {
                cfm.RemoveCustomFieldDef(key);
            }
            catch (Types.V1.ErrorHandling.InvalidArgument)
            {
                // Thrown if the attribute doesn't exist.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Creates one definition per requested target type, all sharing the given name, and
        /// returns a wrapper for each. For targetType = [VirtualMachine, VMHost] two definitions
        /// are created and two attributes returned.
        /// </summary>
        public CustomAttributeInterop[] NewAnnotation(string name, CustomAttributeTargetType[] targetType)
        {
            List<CustomAttributeInterop> custAttrs = new List<CustomAttributeInterop>();

            if (_client.ConnectivityService.IsEsxSession())
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_NewAnnotation_VCServerOnly",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
            Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
            if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
                // No target type means a single unbound definition whose attribute carries a null
                // target type.
                if (targetType == null || targetType.Length == 0)
                {
                    Vim.CustomFieldDef field;
                    try
                    {
                        field = cfm.AddCustomFieldDef(name, null, null, null);
                        custAttrs.Add(new CustomAttributeImpl(field.Key, field.Name, null, _client));
                    }
                    catch (Exception e)
                    {
                        throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_NewAnnotation", Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, e);
                    }

                }
                else
                {
                    // Several specific target types were specified.
                    foreach (CustomAttributeTargetType cat in targetType)
                    {
                        // Converts the enum name to the API's managed type name before the server
                        // sees it.
                        string apiTypeName = ToolkitToApiTypeName(cat.ToString());
                        Vim.CustomFieldDef field;
                        try
                        {
                            field = cfm.AddCustomFieldDef(name, apiTypeName, null, null);
                            // The returned target type is mapped back from the type the server
                            // reports, so it is null for any type outside the six that
                            // ApiToToolkitTypeName handles.
                            custAttrs.Add(new CustomAttributeImpl(field.Key, field.Name, ApiToToolkitTypeName(field.ManagedObjectType), _client));
                        }
                        catch (Exception e)
                        {
                            // A failure partway through the loop leaves the definitions created
                            // for earlier target types on the server.
                            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_NewAnnotation", Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, e);
                        }
                    }
                }
            }
            else
            {
                // Target type is not supported in service versions < 2.5.
                Vim.CustomFieldDef field = cfm.AddCustomFieldDef(name, null, null, null);
                custAttrs.Add(new CustomAttributeImpl(field.Key, field.Name, null, _client));
            }

            return custAttrs.ToArray();
        }

        /// <summary>
        /// Builds the assembly-qualified name of a type sitting beside
        /// Types.V1.Inventory.VirtualMachine by replacing every "VirtualMachine" in that name with
        /// the given name; for "VMHost" this names the VMHost type in the same namespace and
        /// assembly. The managed class info for that type supplies the API type name.
        /// </summary>
        private string ToolkitToApiTypeName(string toolkitTypeName)
        {
            System.Type toolkitType = Type.GetType(typeof(Types.V1.Inventory.VirtualMachine).AssemblyQualifiedName.Replace("VirtualMachine", toolkitTypeName));
            ManagedClassInfo classInfo = MoServiceImpl.GetClassInfoForType(toolkitType);
            return classInfo.TypeName;
        }

        /// <summary>
        /// Reverse of ToolkitToApiTypeName for six API type names; note that "HostSystem" maps to
        /// VMHost and "ClusterComputeResource" to Cluster. Any other name, including null (a switch
        /// on a null string takes the default case), yields null.
        /// </summary>
        private CustomAttributeTargetType? ApiToToolkitTypeName(string apiTypeName)
        {
            CustomAttributeTargetType? ret = null;
            switch (apiTypeName)
            {
                case "VirtualMachine":
                    ret = CustomAttributeTargetType.VirtualMachine;
                    break;
                case "ResourcePool":
                    ret = CustomAttributeTargetType.ResourcePool;
                    break;
                case "Folder":
                    ret = CustomAttributeTargetType.Folder;
                    break;
                case "HostSystem":
                    ret = CustomAttributeTargetType.VMHost;
                    break;
                case "ClusterComputeResource":
                    ret = CustomAttributeTargetType.Cluster;
                    break;
                case "Datacenter":
                    ret = CustomAttributeTargetType.Datacenter;
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// An iterator: nothing, including the session guard and the server refresh, runs until the
        /// caller starts enumerating. When IsEsxSession is true, defs stays null and the fixed
        /// placeholder list below is produced.
        /// </summary>
        public IEnumerable<CustomAttributeInterop> GetAnnotation(string[] name, string[] idFilter, CustomAttributeTargetType[] targetType, bool global)
        {
            Vim.CustomFieldDef[] defs = null;
            if (_client.ConnectivityService.IsEsxSession())
            {
                // For ESX, check there is no target type.
                if (targetType != null && targetType.Length != 0)
                {
                    // Target types cannot be checked when IsEsxSession is true, so any requested
                    // target type is rejected rather than ignored.
                    throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                        "Client20_InventoryServiceImpl_GetAnnotation_VCServerOnly",
                        Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                        null,
                        null,
                        typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId);
                }
            }
            else
            {
                Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
                try
                {
                    // Refreshes Field so the filters below see current server definitions.
                    cfm.UpdateViewData("field");
                }
                catch (Exception e)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetAnnotation_ViError", e);
                }

                defs = cfm.Field;
                // Keeps definitions whose ManagedObjectType equals one of the mapped type names. A
                // non-null but empty targetType array therefore removes every definition, because
                // Array.Find finds nothing in an empty array.
                if (targetType != null && defs != null)
                {
                    string[] tt = (from x in targetType select ToolkitToApiTypeName(x.ToString())).ToArray();
                    Predicate<Vim.CustomFieldDef> typeFilter = delegate(Vim.CustomFieldDef def) { return Array.Find(tt, element => (def.ManagedObjectType == element)) != null; };
                    defs = Array.FindAll(defs, typeFilter);
                }
                // Keeps only unbound definitions. It runs after the target-type filter, so when
                // both are given only definitions passing both remain.
                if (global && defs != null)
                {
                    Predicate<Vim.CustomFieldDef> typeFilter = delegate(Vim.CustomFieldDef def) 
                    {
                        return def.ManagedObjectType == null; 
                    };
                    defs = Array.FindAll(defs, typeFilter);
                }

            }

            List<CustomAttributeInterop> items = new List<CustomAttributeInterop>();
            // The placeholder list with keys 1 to 8 is used when IsEsxSession is true or when the
            // server's Field is null. Its target type is VirtualMachine except when IsEsxSession
            // is true, where it is null.
            if (defs == null)
            {
                CustomAttributeTargetType? defaultType = null;
                if (!_client.ConnectivityService.IsEsxSession())
                {
                    defaultType = CustomAttributeTargetType.VirtualMachine;
                }
                items.Add(new CustomAttributeImpl(1, "Notes", defaultType, _client));
                items.Add(new CustomAttributeImpl(2, "Owner", defaultType, _client));
                items.Add(new CustomAttributeImpl(3, "TestString", defaultType, _client));
                items.Add(new CustomAttributeImpl(4, "TestBoolean", defaultType, _client));
                items.Add(new CustomAttributeImpl(5, "TestFloat", defaultType, _client));
                items.Add(new CustomAttributeImpl(6, "TestDate", defaultType, _client));
                items.Add(new CustomAttributeImpl(7, "Connection State", defaultType, _client));
                items.Add(new CustomAttributeImpl(8, "Healthy", defaultType, _client));
            }
            else
            {
                foreach (Vim.CustomFieldDef def in defs)
                {
                    items.Add(new CustomAttributeImpl(def.Key, def.Name, ApiToToolkitTypeName(def.ManagedObjectType), _client));
                }
            }

            // An id is an attribute's key or its Uid.
            if (!Sdk.Util10.CommonUtil.IsEmpty(idFilter))
            {
                // Keeps an attribute if idFilter holds its key as a string or its Uid; for
                // idFilter = ["3"] the placeholder with key 3 survives.
                items = items.FindAll(item => idFilter.Contains(item.Key.ToString()) || idFilter.Contains(item.Uid));
            }

            if (!Sdk.Util10.CommonUtil.IsEmpty(name))
            {
                // If the name param isn't null or empty, return the matches from
                // the result set, otherwise raise an error after completion.
                foreach (CustomAttributeInterop item in CommonUtil.FilterStream(items, "Name", name, true))
                {
                    yield return item;
                }
                // Stops here so the unfiltered items below are not also yielded after the
                // name-filtered ones.
                yield break;
            }
            foreach (CustomAttributeInterop item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Gets the CustomAttribute object with the given key.
        /// </summary>
        /// <param name="key">The key of the CustomAttribute to retrieve</param>
        /// <returns>The matching CustomAttribute object, or null</returns>
        private CustomAttributeInterop GetAnnotationByKey(int key)
        {
            // Collects the full, unfiltered list so the key search sees every definition, or the
            // placeholders when IsEsxSession is true.
            CustomAttributeInterop[] items = Sdk.Util10.CommonUtil.CollectStreamToArray<CustomAttributeInterop>(GetAnnotation(null, null, null, false));
            return Array.Find(items, (delegate(CustomAttributeInterop obj) { return obj.Key == key; }));
        }

        /// <summary>
        /// Renames the definition with the attribute's key, then reads it back so the caller gets
        /// the server's current state. The result is null if no attribute with that key is listed
        /// afterwards.
        /// </summary>
        public CustomAttributeInterop SetAnnotation(CustomAttributeInterop customAttribute, string name)
        {
            Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
            int key = customAttribute.Key;
            try
            {
                cfm.RenameCustomFieldDef(key, name);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_SetAnnotation_ViError", e);
            }
            return GetAnnotationByKey(key);
        }

        /// <summary>
        /// Optionally narrows the entity's values to the given names; reportErrorIfNotFound is
        /// passed to FilterStream to decide how unmatched names are handled.
        /// </summary>
        public IEnumerable<AnnotationInterop> GetAnnotationValue(string[] name, InventoryItemInterop entity, bool reportErrorIfNotFound)
        {
            IEnumerable<AnnotationInterop> retAnn = GetAnnotationValue(entity);
            if (!Sdk.Util10.CommonUtil.IsEmpty(name))
            {
                retAnn = CommonUtil.FilterStream(retAnn, "Name", name, reportErrorIfNotFound);
            }

            return retAnn;
        }

        /// <summary>
        /// An iterator: on enumeration it reads the entity's customValue property, fetches all
        /// definitions, and lets GetItemCustomFields pair them into a name-to-value dictionary,
        /// yielding one annotation per entry.
        /// </summary>
        private IEnumerable<AnnotationInterop> GetAnnotationValue(InventoryItemInterop entity)
        {
            ManagedClassInfo classInfo = MoServiceImpl.GetClassInfoForMO(entity);
            Vim.ObjectContent[] customFieldData = _client.MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(entity.Id), classInfo.TypeName, new string[] { "customValue" });
            IEnumerable<CustomFieldDefinition> customFieldDefs = _client.MoService.GetCustomFieldDefinitions();

            // Only the first ObjectContent is used, since the property query names a single
            // object.
            Dictionary<string, string> customFields = QueryServiceImpl.GetItemCustomFields(customFieldDefs, customFieldData[0]);

            foreach (KeyValuePair<string, string> link in customFields)
            {
                yield return new AnnotationImpl(entity.Id, entity.Uid, link.Key, link.Value, _client);
            }
        }

        /// <summary>
        /// Unlike SetCustomField, this never creates a definition: an unknown name, or one bound
        /// only to a different type, ends in an InvalidData client-side exception. The session
        /// guard reuses the resource key of SetCustomField.
        /// </summary>
        public IEnumerable<AnnotationInterop> SetAnnotationValue(InventoryItemInterop entity, string name, string value)
        {
            if (_client.ConnectivityService.IsEsxSession())
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_SetCustomField_CVServerOnly",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId);
            }
            Vim.CustomFieldsManager cfm = new Vim.CustomFieldsManager(_client.ConnectivityService.ViNetClient, _client.ConnectivityService.ViNetClient.ServiceContent.CustomFieldsManager);
            try
            {
                cfm.UpdateViewData("field");
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_SetAnnotationValue_ViError", e);
            }

            int customFieldKey = -1;
            // A null Field means no definitions exist, so the name cannot be found.
            if (cfm.Field == null)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_SetAnnotationValue_AnnotationNotFound",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidData,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    name);
            }
            // The entity's type is taken from its converted managed object reference, not from
            // ManagedClassInfo as in the other lookups.
            string entityTypeName = InteropHelper.ConvertToMoRef(entity.Id).Type;
            foreach (Vim.CustomFieldDef custAttr in cfm.Field)
            {
                if (custAttr.Name == name)
                {
                    // The first same-named definition that is unbound or bound to this entity's
                    // type is used; a same-named definition bound to another type is skipped.
                    if (custAttr.ManagedObjectType == null || custAttr.ManagedObjectType == entityTypeName)
                    {
                        customFieldKey = custAttr.Key;
                        break;
                    }
                }
            }
            if (customFieldKey < 0)
            {
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_InventoryServiceImpl_SetAnnotationValue_AnnotationNotFound",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidData,
                    null,
                    null,
                    typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    name);
            }
            try
            {
                cfm.SetField(InteropHelper.ConvertToMoRef(entity.Id), customFieldKey, value);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_SetAnnotationValue_ViError", e);
            }

            // Returns the value just set, read back from the server. Because the private overload
            // is an iterator, that read happens only when the result is enumerated, and happens
            // again on each enumeration.
            return GetAnnotationValue(new string[] { name }, entity, false);
        }

        /// <summary>
        /// Filter a object list using a VMOM object list.
        /// both of object-list have to have ID field.
        /// </summary>
        /// <typeparam name="T">return type</typeparam>
        /// <param name="moRefList">filter definition</param>
        /// <param name="entityList">object list</param>
        /// <returns>filtered object list</returns>
        private static IEnumerable<T> ApplyFilter<T>(IEnumerable<Vim.ManagedObjectReference> moRefList, IEnumerable<T> entityList)
            where T : Interop.V1.VIObjectInterop
        {
            // Results follow the order of moRefList, and entityList is enumerated again for each
            // reference. An entity matching a reference that appears twice is therefore yielded
            // twice.
            foreach (Vim.ManagedObjectReference moRef in moRefList)
            {
                foreach (T entity in entityList)
                {
                    if (InteropHelper.ConvertToStringId(moRef) == (entity.Id))
                    {
                        yield return entity;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the pools that are the resourcePool of at least one VM belonging to this client;
        /// VMs from other clients are skipped.
        /// </summary>
        private IEnumerable<ResourcePoolInterop> ApplyVmFilter(IEnumerable<ResourcePoolInterop> poolList, IEnumerable<VirtualMachineInterop> vmList)
        {
            Dictionary<string, Vim.ManagedObjectReference> resourcePoolIDHash = new Dictionary<string, Vim.ManagedObjectReference>();
            foreach (VirtualMachineInterop vm in vmList)
            {
                if (vm.Client.Equals(_client))
                {
                    try
                    {
                        Vim.ManagedObjectReference rp = (Vim.ManagedObjectReference)_client.MoService.GetMoSingleProperty(InteropHelper.ConvertToMoRef(vm.Id), "resourcePool");
                        if (rp != null)
                        {
                            // Several VMs in the same pool add its reference only once, keyed by
                            // the reference's Value; VMs in pools "a", "a" and "b" leave two
                            // entries.
                            if (!resourcePoolIDHash.ContainsKey(rp.Value))
                            {
                                resourcePoolIDHash.Add(rp.Value, rp);
                            }
                        }
                    }
                    catch (Sdk.Types.V1.ErrorHandling.VimException.VimException vimEx)
                    {
                        // A failed property read for one VM is passed to the error service and the
                        // loop continues with the next VM.
                        Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(vimEx);
                    }
                }
            }

            return ApplyFilter(new List<Vim.ManagedObjectReference>(resourcePoolIDHash.Values), poolList);
        }

        /// <summary>
        /// Yields the hosts whose state appears in hostStateList, in source order. An empty list
        /// yields nothing.
        /// </summary>
        private static IEnumerable<VMHostInterop> ApplyHostStateFilter(IEnumerable<VMHostInterop> source, IList<VMHostState> hostStateList)
        {
            foreach (VMHostInterop vmHost in source)
            {
                VMHostState state = vmHost.State;
                foreach (VMHostState hostState in hostStateList)
                {
                    if (state == hostState)
                    {
                        yield return vmHost;
                        // The break stops a host from being yielded again when the same state
                        // appears twice in the list.
                        break;
                    }
                }
            }
        }
    }
}
