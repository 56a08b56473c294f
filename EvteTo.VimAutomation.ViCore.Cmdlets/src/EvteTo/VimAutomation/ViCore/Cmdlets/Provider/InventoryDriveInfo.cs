using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    /// <summary>
    /// Provides the basic implementation of an inventory drive.
    /// </summary>
    public class InventoryDriveInfo : VimProviderDriveInfo
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the InventoryDriveInfo class.
        /// </summary>
        /// <param name="name"> 
        ///    The name of the new drive. Don't include a colon in the name. 
        /// </param>
        /// <param name="provider"> 
        ///    The provider that this drive uses. 
        /// </param>
        /// <param name="root"> 
        ///    The root path that is supplied to the New-PSDrive cmdlet. 
        /// </param>
        /// <param name="description"> 
        ///    A description of the new drive. 
        /// </param>
        /// <param name="credential"> 
        ///    The credential that is associated with the new drive. 
        /// </param>
        /// <param name="rootObject"> 
        ///    The root inventory object of the drive.
        /// </param>
        public InventoryDriveInfo(
            string name,
            ProviderInfo provider,
            string root,
            string description,
            PSCredential credential,
            VIObjectCoreInterop rootObject)
            : base(name, provider, root, description, credential)
        {
            this._rootItem = rootObject;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Get item from the specified path.
        ///  
        /// </summary>
        /// <param name="path">
        /// Path to item.
        /// </param>
        /// <returns>
        /// Inventory object.
        /// </returns>
        public override VIObjectCoreInterop GetItem(string path)
        {
            string relativePath;
            // A null root item means the drive lists all connected servers; GetRootItem then
            // resolves the first path segment as a server name.
            var rootItem = GetRootItem(path, out relativePath);

            if (rootItem != null)
            {
                // A relative path of only backslashes, such as "\\", names the root itself, so no
                // lookup is made and the root is returned.
                if (!string.IsNullOrEmpty(relativePath.TrimEnd('\\')))
                {
                    // The lookup starts from the root item's path, not the drive path, so the
                    // relative path must already have any server segment removed.
                    rootItem = GetItem((VIObjectInterop)rootItem, GetRootIventoryItemPath(), relativePath);
                }
            }
            return rootItem;
        }

        /// <summary>
        /// Gets child key value pairs (object path \ objects)
        /// for specified object path.
        ///  
        /// </summary>
        /// <param name="path">
        /// Object path.
        /// </param>
        /// <param name="recurse">
        /// Flag shows whether should looking child objects recursively.
        /// </param>
        /// <param name="namesOnly">
        /// Flag shows whether object properties should be populated.
        /// </param>
        /// <returns>
        /// List of key value pairs. Key will be the path and value will be the object referenced by the path.
        /// </returns> 
        public override List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(
            string path,
            bool recurse,
            bool namesOnly)
        {
            VIObjectCoreInterop item = GetItem(path);

            return GetChildItems(item, path, recurse, namesOnly);
        }

        /// <summary>
        /// Recursive function that gets child key value pairs (object path \ objects)
        /// for specified object path.
        ///  
        /// </summary>
        /// <param name="root">
        /// Root object.
        /// </param>
        /// <param name="path">
        /// Root object path.
        /// </param>
        /// <param name="recurse">
        /// Flag shows whether should looking child objects recursively.
        /// </param>
        /// <param name="namesOnly">
        /// Flag shows whether object properties should be populated.
        /// </param>
        /// <returns>
        /// List of key value pairs. Key will be the path and value will be the object referenced by the path.
        /// </returns> 
        public override List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(
            VIObjectCoreInterop root,
            string path,
            bool recurse,
            bool namesOnly)
        {
            List<KeyValuePair<string, VIObjectCoreInterop>> childs = new List<KeyValuePair<string, VIObjectCoreInterop>>();

            // With no root object the children are the connected servers themselves, keyed by
            // server name under the given path.
            if (root == null)
            {
                var viServerList = InventoryViewService.GetVIServerList();
                foreach (var viServer in viServerList)
                {
                    var fullpath = InventoryViewService.MakePath(path, viServer.Name);
                    childs.Add(new KeyValuePair<string, VIObjectCoreInterop>(fullpath, viServer));

                    if (recurse)
                    {
                        // Recursion goes back through the path-based overload, so each server is
                        // resolved again by name and then expanded from its root folder.
                        childs.AddRange(GetChildItems(fullpath, recurse, namesOnly));
                    }
                }
            }
            else
            {
                // If the current inventory item is a server, let's get its root folder,
                // since a server is not a valid path itself, while the root folder is.
                if (root is VIServerInterop)
                {
                    root = InventoryViewService.GetServerRootFolder((VIServerInterop)root);
                }

                // The single root is wrapped in a one-entry list so the level-by-level walk in the
                // list overload can be reused.
                var parent = new List<KeyValuePair<string, VIObjectCoreInterop>>();
                parent.Add(new KeyValuePair<string, VIObjectCoreInterop>(path, root));
                childs.AddRange(GetChildItems(parent, recurse, namesOnly));
            }
            return childs;
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Helping function that gets the root item for specified object path.
        ///  
        /// </summary>
        /// <param name="path">
        /// Object path.
        /// </param>
        /// <returns>
        /// Object that is the root for the specified path.
        /// </returns> 
        protected VIObjectCoreInterop GetRootItem(
            string path,
            out string relativePath)
        {
            VIObjectCoreInterop rootItem = _rootItem;
            // Default for an empty or all-backslash path: the relative path is just the root
            // separator.
            relativePath = '\\'.ToString();
            path = path.TrimEnd('\\');

            if (!String.IsNullOrEmpty(path))
            {
                // Set first for drives with a fixed root; replaced below when the first segment
                // names a server.
                relativePath = GetRelativePath(path);

                if (_rootItem == null)
                {
                    // Leading separators are trimmed so the first split element is the server
                    // name; for "\\srv\\dc\\vm" this gives "srv", "dc", "vm".
                    string[] splitPath = path.TrimStart('\\').Split('\\');

                    if (splitPath.Length > 0)
                    {
                        // May return null when no connected server has that name, in which case
                        // GetItem returns null too.
                        rootItem = InventoryViewService.TryGetVIServer(splitPath[0]);

                        // Rebuilds the rest without the server segment: "srv", "dc", "vm" becomes
                        // "\\dc\\vm"; a lone "srv" becomes "\\".
                        relativePath = String.Join("\\", splitPath, 1, splitPath.Length - 1);
                        relativePath = '\\' + relativePath;
                    }
                }
            }

            return rootItem;
        }


        /// <summary>
        /// Get item from the specified path.
        /// </summary>
        /// <param name="parent">Parent inventory object.</param>
        /// <param name="parentPath">Parent inventory item path.</param>
        /// <param name="itemRelativePath">Item relative path.</param>
        /// <returns>Inventory object.</returns>
        protected virtual VIObjectCoreInterop GetItem(VIObjectInterop parent, string parentPath, string itemRelativePath)
        {
            if (parent is VIServerInterop)
            {
                // A server is not itself a container of inventory paths, so lookups start at its
                // root folder.
                parent = InventoryViewService.GetServerRootFolder((VIServerInterop)parent);
            }

            return InventoryViewService.GetMo(parent.Uid, itemRelativePath, parentPath);
        }

        /// <summary>
        /// Get child items of the specified parent objects list.
        /// Recursive in case recurse argument is true.
        /// </summary>
        /// <param name="parentList">Parent items list.</param>
        /// <param name="recurse">Should recursively get child items of child objects.</param>
        /// <param name="namesOnly">Filter child properties to retrieve and leave only name property.</param>
        /// <returns>List of key value pairs of child paths and child objects.</returns>
        protected virtual List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(
            List<KeyValuePair<string, VIObjectCoreInterop>> parentList,
            bool recurse,
            bool namesOnly)
        {
            List<KeyValuePair<string, VIObjectCoreInterop>> childs = new List<KeyValuePair<string, VIObjectCoreInterop>>();
            List<KeyValuePair<string, VIObjectCoreInterop>> recurseItems = new List<KeyValuePair<string, VIObjectCoreInterop>>();

            foreach (var parent in parentList)
            {
                // Only containers have children; other items are kept in the result but add
                // nothing here.
                var parentInterops = new List<VIContainerInterop>();

                if (parent.Value is VIContainerInterop)
                    parentInterops.Add((VIContainerInterop)parent.Value);

                if (parentInterops.Count > 0)
                {
                    // All children of this level are collected first, and recursion runs once per
                    // level on the whole batch rather than per child.
                    var childList = InventoryViewService.GetMoChildList(parentInterops, false);

                    foreach (var child in childList)
                    {
                        var fullpath = InventoryViewService.MakePath(parent.Key, child.Name);

                        childs.Add(new KeyValuePair<string, VIObjectCoreInterop>(fullpath, child));

                        if (recurse)
                            recurseItems.Add(new KeyValuePair<string, VIObjectCoreInterop>(fullpath, child));
                    }
                }
            }

            // Recursion stops when a level adds no items, so a tree without containers below ends
            // the walk.
            if (recurseItems.Count > 0)
            {
                childs.AddRange(GetChildItems(recurseItems, recurse, namesOnly));
            }
            return childs;
        }

        #endregion

        #region Protected members

        protected VIObjectCoreInterop _rootItem;

        #endregion
    }
}
