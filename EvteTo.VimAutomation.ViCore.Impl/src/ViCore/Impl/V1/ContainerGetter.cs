/*
 * Finds inventory objects of type T, either by querying containers or by walking up an object's
 * parent chain. Get hands all filters to the query service and downcasts the results to T. Both
 * parent methods fetch the object's ancestry with CollectParentList, pick one entry, fetch that
 * entry's extension data and build the object through GetViObjectByContentAndType. Compute
 * resources are treated specially: they are never returned as parents, and for resource pools and
 * vApps the host is read from the compute resource's host property.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    using System.Collections.Generic;
    using Sdk.Util10;

    using Vim = EvteTo.Vim;

    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Service;

    public class ContainerGetter<T> where T : class, VIObjectInterop
    {
        /// <summary>
        /// All filtering (containers, recursion, ids, names, type mapping) happens in CollectList;
        /// this method only narrows the element type to T.
        /// </summary>
        internal IEnumerable<T> Get(VimClient client, IList<VIObjectInterop> containers, bool recurse,
                        IList<string> idList, IList<string> nameList,
                        Dictionary<System.Type, ManagedClassInfo> typeMapping)
        {
           IEnumerable<T> results = client.QueryService.CollectList(typeMapping, containers, recurse, idList, nameList)
                  .DowncastStream<VIObjectInterop, T>();
            return results;
        }

        /// <summary>
        /// Returns the first ancestor, in parent-list order, whose type equals T's implementing
        /// type, excluding the object itself; returns null when none matches.
        /// </summary>
        internal static T GetMoParentByType(VIObjectInterop viObject)
        {
            VIObjectInterop returnObj = null;
            VimClient client = (VimClient)((VIObjectCoreInterop)viObject).Client;
            // T is mapped to its implementing class so it can be compared with the types derived
            // from each object content.
            System.Type objType = MoServiceImpl.GetImplementingType(typeof(T));
            // A null parent list is treated as empty, in which case the method returns null.
            IEnumerable<Vim.ObjectContent> parentList = client.QueryService.CollectParentList(viObject, true) ??
                                            new Vim.ObjectContent[0];
            foreach (Vim.ObjectContent content in parentList)
            {
                string contentStringId = InteropHelper.ConvertToStringId(content.Obj);
                System.Type type = null;
                // A compute resource entry gets no type, so it can never match in the type check
                // below.
                if (content.Obj.Type != "ComputeResource")
                {
                    type = MoServiceImpl.GetTypeByObjectContent(content);
                }
                else if (viObject is ResourcePool || viObject is VApp)
                {
                    // When a resource pool or vApp is asked for its host, the first reference in
                    // the compute resource's host list is resolved and returned directly.
                    if (objType == typeof(VMHostImpl))
                    {
                        var hosts = (Vim.ManagedObjectReference[])client.MoService.GetMoSingleProperty(
                                                                                                content.Obj, "host");
                        returnObj = client.MoService.GetMoById(InteropHelper.ConvertToStringId(hosts[0]));
                        break;  //there can be only one host in the hosts parameter                        
                    }
                }

                // The id check stops the object from matching itself, because the parent list can
                // contain the starting object, as GetMoParent relies on.
                if (contentStringId != viObject.Id && type == objType)
                {
                    var extensionData = ExtensionDataHelper.GetExtensionDataByObjectContent(client, new[] { content });
                    returnObj = GetViObjectByContentAndType(content, type, client, extensionData[InteropHelper.ConvertToStringId(content.Obj)]);
                    break;
                }
            }
            return (T)returnObj;
        }

        /// <summary>
        /// Returns the immediate parent by reading the object's own parent property from the list;
        /// returns null when that parent is not in the list.
        /// </summary>
        internal static VIObjectInterop GetMoParent(VIObjectInterop viObject)
        {
            VIObjectInterop returnObj = null;
            VimClient client = (VimClient)((VIObjectCoreInterop)viObject).Client;
            Vim.ObjectContent[] parentList = client.QueryService.CollectParentList(viObject, true);
            Vim.ObjectContent content = System.Array.Find(parentList,
                                                      obj =>
                                                      InteropHelper.ConvertToStringId(obj.Obj) == viObject.Id);
            Vim.ObjectContent directParent = GetDirectParentOfObject(content, parentList);
            if (directParent != null)
            {
                // A compute resource is never returned as the parent; the entry one level further
                // up is used instead.
                if (directParent.Obj.Type == "ComputeResource")
                {
                    directParent = GetDirectParentOfObject(directParent, parentList);
                }
                var type = MoServiceImpl.GetTypeByObjectContent(directParent);
                var extensionData = ExtensionDataHelper.GetExtensionDataByObjectContent(client, new[] { directParent });
                // The extension data is keyed by the parent's id, and is passed
                // through to build the parent object.
                returnObj = GetViObjectByContentAndType(directParent, type, client, extensionData[InteropHelper.ConvertToStringId(directParent.Obj)]);
            }
            return returnObj;
        }

        private static VIObjectInterop GetViObjectByContentAndType(Vim.ObjectContent content, System.Type objType, VimClient client, object extensionData)
        {
            // Custom field values are resolved against the server's field definitions before the
            // object is created from the content's properties.
            VIObjectInterop returnObj;
            Dictionary<string, string> customFileds =
                    QueryServiceImpl.GetItemCustomFields(client.MoService.GetCustomFieldDefinitions(), content);
            returnObj = client.MoService.CreateMo(content.Obj,
                                                  MoGetterHelper.ExtractProperties(content.PropSet),
                                                  customFileds,
                                                  objType ,extensionData);
            return returnObj;
        }

        /// <summary>
        /// Reads the root's "parent" property as a managed object reference and returns the
        /// matching entry of parentList, or null when that parent is not in the list.
        /// </summary>
        private static Vim.ObjectContent GetDirectParentOfObject(Vim.ObjectContent root, Vim.ObjectContent[] parentList)
        {
            Vim.DynamicProperty rootProperties = System.Array.Find(root.PropSet,
                                                              property => property.Name == "parent");
            string directParentId = InteropHelper.ConvertToStringId((Vim.ManagedObjectReference)rootProperties.Val);
            Vim.ObjectContent directParent = System.Array.Find(parentList,
                                                          obj =>
                                                          InteropHelper.ConvertToStringId(obj.Obj) == directParentId);
            return directParent;
        }
    }
}
