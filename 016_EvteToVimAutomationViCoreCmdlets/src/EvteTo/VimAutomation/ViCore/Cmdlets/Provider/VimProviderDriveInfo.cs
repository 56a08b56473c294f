using System;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    public class VimProviderDriveInfo : PSDriveInfo
    {
        public VimProviderDriveInfo(string name, ProviderInfo provider,
            string root, string description, PSCredential credential)
            : base(name, provider, root, description, credential)
        { }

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
