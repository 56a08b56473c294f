/*
 * Base for inventory objects that carry custom fields, raw extension data and a link up the
 * inventory tree. An instance is built either complete from fetched data or from a
 * distinguished-name uid alone. In the second case, derived classes can load the rest in
 * Initialize, which Name, CustomFields and ExtensionData call before reading state. Parent lookup
 * builds a property collector query that climbs the "parent" path through the container types and
 * returns the first ancestor whose type is accepted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1;
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
    public abstract class InventoryItemImpl : VIObjectImpl, InventoryItemInterop, EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData
    {
        /// <summary>
        /// May be null; CustomFields then returns an empty dictionary instead.
        /// </summary>
        protected Dictionary<string, string> _customFields;
        protected object _extensionData;
        private bool _extensionDataUpdated;
        private bool _lock;

        #region Construction
        internal InventoryItemImpl(string id,
                                  string name,
                                  Dictionary<string, string> customFields,
                                  string distinguishedNameKey,
                                  VimClient client,
                                  object extensionData)
            : base(id, name, distinguishedNameKey, client)
        {
            _customFields = customFields;
            _extensionData = extensionData;
        }

        /// <summary>
        /// Splits the uid as a distinguished name: its RDN key and value become the base key and
        /// id, its connection part selects the client, and the name is left null.
        /// </summary>
        internal InventoryItemImpl(string uid)
            : base(Sdk.Types.V1.DistinguishedName.GetRdnValue(uid, Sdk.Types.V1.DistinguishedName.GetRdnKey(uid)), 
            null, 
            Sdk.Types.V1.DistinguishedName.GetRdnKey(uid), 
            EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(Sdk.Types.V1.DistinguishedName.GetConnectionDn(uid)))
        {
        }
        #endregion


        #region InventoryObject interface implementation members

        public override string Name
        {
            get
            {
                // Initialize runs first, so an instance built from a uid can fill in its name
                // before base.Name is read.
                Initialize();
                return base.Name;
            }
        }


        public virtual IDictionary<string, string> CustomFields
        {
            get
            {
                Initialize();
                // Wraps _customFields, or a fresh empty dictionary when none were loaded, so
                // callers never receive null.
                var customFields = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>());
                if (_customFields != null)
                {
                    customFields = new ReadOnlyDictionary<string, string>(_customFields);
                }
                return customFields;
            }
        }

        // builds the CustomFields dictionary
        protected static Dictionary<string, string> GetCustomFieldsDictionary(CustomFieldDef[] fieldDefs,
                                                                            CustomFieldValue[] fieldValues)
        {
            // Produces one entry per definition, keyed by name. For example, definitions (key 1
            // "Owner", key 2 "Env") with a single value (key 2 "prod") give Owner = "" and Env =
            // "prod". When two definitions share a name, the later one's value is kept.
            var CustomFields = new Dictionary<string, string>();

            foreach (CustomFieldDef def in fieldDefs)
            {
                string val = "";
                foreach (CustomFieldValue v in fieldValues)
                {
                    // Every value must be a CustomFieldStringValue, or the cast throws
                    // InvalidCastException; both arrays must be non-null for the loops to run.
                    var strVal = (CustomFieldStringValue) v;
                    if (strVal.Key == def.Key)
                    {
                        val = strVal.Value;
                        break;
                    }
                }

                CustomFields[def.Name] = val;
            }
            return CustomFields;
        }

        internal T GetNearestParentOfType<T>(string typeName, params string[] additionalTypeNameList) where T : class, InventoryItemInterop
        {
            // The accepted type names are typeName followed by the extra names; for example,
            // passing "ComputeResource" and "ClusterComputeResource" matches either.
            string[] validTypeNames = new string[additionalTypeNameList.Length + 1];
            validTypeNames[0] = typeName;
            additionalTypeNameList.CopyTo(validTypeNames, 1);

            T parent = null;

            // The first reference in the list whose type is accepted wins, so the result depends
            // on the list holding nearer parents first; when nothing matches, null is returned.
            List<ManagedObjectReference> parents = GetParentHierarchy(this);
            if (parents != null)
            {
                foreach (var p in parents)
                {
                    if (Array.IndexOf(validTypeNames, p.Type) != -1)
                    {
                        // The matched reference is converted to its string id form and resolved to
                        // T through the MO service.
                        parent = VimClient.MoService.GetMoById<T>(InteropHelper.ConvertToStringId(p));
                        break;
                    }
                }
            }

            return parent as T;
        }

        /// <summary>
        /// Builds one traversal spec per type, each following traversalPath and named as the type
        /// plus "TraversalSpec". Selection sets refer to those specs by the same names, which lets
        /// the collector chain hops. For example, from a VirtualMachine the VirtualMachine spec
        /// reaches a ResourcePool, whose spec names ResourcePoolTraversalSpec and
        /// ComputeResourceTraversalSpec to keep climbing.
        /// </summary>
        private static ObjectSpec CreateHierarchicalObjectSpec(ManagedObjectReference startObject, string[] typesToTraverse, String traversalPath,
                                                               Dictionary<string, string[]> selectionSets)
        {
            ObjectSpec oSpec = new ObjectSpec();
            oSpec.Obj = startObject;
            // With Skip false, the collector reports the starting object's own parent as well as
            // the parents of the objects reached by traversal.
            oSpec.Skip = false;

            oSpec.SelectSet = new SelectionSpec[typesToTraverse.Length];
            for (int i = 0; i < typesToTraverse.Length; i++)
            {
                var type = typesToTraverse[i];
                TraversalSpec tSpec = new TraversalSpec();
                tSpec.Name = type + "TraversalSpec";
                tSpec.Type = type;
                tSpec.Path = traversalPath;
                tSpec.Skip = false;

                // Types without an entry get no follow-on specs, so traversal stops after their
                // hop.
                if (selectionSets.ContainsKey(typesToTraverse[i]))
                {
                    var selectionSet = selectionSets[type];
                    tSpec.SelectSet = new SelectionSpec[selectionSet.Length];
                    for (int j = 0; j < selectionSet.Length; j++)
                    {
                        var rSpec = new SelectionSpec();
                        rSpec.Name = selectionSet[j] + "TraversalSpec";

                        tSpec.SelectSet[j] = rSpec;
                    }
                }

                oSpec.SelectSet[i] = tSpec;
            }
            return oSpec;
        }

        /// <summary>
        /// Traverses the "parent" path of the given VIObject, returning
        /// a list of ManagedObjectReferences.
        /// </summary>
        /// <param name="obj">Starting point for traversal.</param>
        /// <returns>List of references in traversal order.</returns>
        private List<ManagedObjectReference> GetParentHierarchy(VIObjectImpl obj)
        {
            var ret = new List<ManagedObjectReference>();

            var propSpec = new PropertySpec();
            propSpec.All = false;
            propSpec.PathSet = new[] { "parent" };
            // Only "parent" is requested; it is declared on ManagedEntity, so it applies to every
            // traversed type.
            propSpec.Type = "ManagedEntity";

            string[] typesToTraverse;
            // VirtualApp is traversed only when the server supports API 4.0 or later. On older
            // servers it is left out of both the types and the selection sets, so no spec names
            // it.
            if (VimClient.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                typesToTraverse = new[]
                                          {
                                              "ResourcePool", "VirtualApp", "ComputeResource", "Datacenter",
                                              "HostSystem", "Folder", "VirtualMachine"
                                          };
            }
            else
            {
                typesToTraverse = new[]
                                          {
                                              "ResourcePool", "ComputeResource", "Datacenter",
                                              "HostSystem", "Folder", "VirtualMachine"
                                          };
            }
            

            var selectionSets = new Dictionary<string, string[]>();
            selectionSets["ResourcePool"] = new[] { "ResourcePool", "ComputeResource" };
            if (VimClient.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                selectionSets["VirtualApp"] = new[] {"VirtualApp", "ResourcePool", "ComputeResource"};
            }
            selectionSets["ComputeResource"] = new[] { "Folder", "Datacenter" };
            selectionSets["Datacenter"] = new[] { "Folder" };
            selectionSets["HostSystem"] = new[] { "ComputeResource" };
            // Folder refers to itself, so nested folders are climbed one level per hop.
            selectionSets["Folder"] = new[] { "Datacenter", "Folder" };
            selectionSets["VirtualMachine"] = new[] { "ResourcePool", "HostSystem" };

            var oSpec = CreateHierarchicalObjectSpec(obj.MoRef, typesToTraverse, "parent", selectionSets);

            var pfSpec = new PropertyFilterSpec();
            pfSpec.ObjectSet = new[] { oSpec };
            pfSpec.PropSet = new[] { propSpec };

            var results = VimClient.QueryService.RetrieveProperties(new[] { pfSpec });
            if (results != null)
            {
                foreach (var r in results)
                {
                    if (r.PropSet != null)
                    {
                        foreach (var p in r.PropSet)
                        {
                            // Each returned object adds at most one reference, its parent value;
                            // objects reported without a parent property add nothing.
                            if (p.Name == "parent")
                            {
                                ret.Add((ManagedObjectReference)p.Val);
                                break;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        #endregion
        
        /// <summary>
        /// Should only be accessed by ViExtensionDataService
        /// </summary>
        public virtual object ExtensionData
        {
            get
            {
                // Initialize runs outside the monitor. The derived class's UpdateExtensionData
                // then runs at most once; while updates are locked the stored value is returned,
                // and a later unlocked read still refreshes.
                Initialize();
                lock (this)
                {
                    if (!_extensionDataUpdated && !_lock)
                    {
                        _extensionData = UpdateExtensionData();
                        _extensionDataUpdated = true;
                    }

                    return _extensionData;
                }
            }
        }

        // On the first access, _extensionData is updated. In the case continuous streaming
        // of events is happening and this is not desired behavior this method makes
        // sure there will be no additional updates as a result of a property access.

        void ExtensionData.LockUpdates()
        {
            // Uses the same monitor as ExtensionData, so the flag cannot change in the middle of a
            // refresh.
            lock (this)
            {
                _lock = true;
            }
        }

        void ExtensionData.UnlockUpdates()
        {
            lock (this)
            {
                _lock = false;
            }
        }
        
        /// <summary>
        /// Implemented by derived classes updates _extensionData
        /// </summary>
        /// <returns>The updated value for _extensionData</returns>
        protected abstract object UpdateExtensionData();

        /// <summary>
        /// Does nothing by default, which suits instances built with full data; derived types can
        /// override it to load state for instances built from a uid alone.
        /// </summary>
        protected virtual void Initialize()
        { }
    }
}
