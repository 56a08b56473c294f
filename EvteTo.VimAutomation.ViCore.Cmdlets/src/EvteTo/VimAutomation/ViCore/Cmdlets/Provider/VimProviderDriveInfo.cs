using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    public abstract class VimProviderDriveInfo : PSDriveInfo
    {
        public VimProviderDriveInfo(string name, ProviderInfo provider,
            string root, string description, PSCredential credential)
            : base(name, provider, System.IO.Path.DirectorySeparatorChar == '/' && root != null ? root.Replace('\\', '/') : root, description, credential)
        { }

        /// <summary>
        /// The drive root with "\" separators, as the provider's paths have them. Where "/" is the
        /// system's separator PowerShell is given the root with "/" (a root starting with "\" would be
        /// taken for a file system path there).
        /// </summary>
        public new string Root
        {
            get { return base.Root.Replace('/', '\\'); }
        }

        /// <summary>
        /// The object at the path, or null when there is none.
        /// </summary>
        public abstract VIObjectCoreInterop GetItem(string path);

        /// <summary>
        /// The children of the object at the path, keyed by their paths.
        /// </summary>
        public abstract List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(string path, bool recurse, bool namesOnly);

        /// <summary>
        /// The children of the object (at path), keyed by their paths.
        /// </summary>
        public abstract List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(VIObjectCoreInterop root, string path, bool recurse, bool namesOnly);

        /// <summary>
        /// Whether the object at the path can hold others: a container or a server.
        /// </summary>
        public virtual bool IsItemContainer(string path)
        {
            VIObjectCoreInterop item = GetItem(path);
            return item != null && (item is VIContainerInterop || item is VIServerInterop);
        }

        /// <summary>
        /// Whether there is an object at the path.
        /// </summary>
        public virtual bool IsItemExists(string path)
        {
            return GetItem(path) != null;
        }

        /// <summary>
        /// Returns the path relative to Root, always with a leading backslash; a path equal to
        /// Root, ignoring case, gives "\".
        /// </summary>
        public string GetRelativePath(string path)
        {
            string relativePath = string.Empty;
            if (!path.Equals(Root, StringComparison.OrdinalIgnoreCase))
            {
                string foldersLayer = Root.TrimEnd('\\') + '\\';
                // The path is taken to start with Root; for Root "\a" and path "\a\b\c", the
                // result is "\b\c".
                relativePath = path.Substring(foldersLayer.Length).TrimStart('\\');
            }
            relativePath = '\\' + relativePath;
            return relativePath;
        }

        /// <summary>
        /// Drops the first segment of Root, so "\a\b\c" gives "\b\c" and a single-segment Root
        /// gives "\".
        /// </summary>
        protected string GetRootIventoryItemPath()
        {
            string rootSubPath = Root.TrimStart('\\');
            string[] subPaths = rootSubPath.Split('\\');
            string resultPath = '\\'.ToString();
            if (subPaths.Length > 0)
            {
                resultPath = '\\' + string.Join('\\'.ToString(), subPaths, 1, subPaths.Length - 1);
            }
            return resultPath;
        }
    }
}
