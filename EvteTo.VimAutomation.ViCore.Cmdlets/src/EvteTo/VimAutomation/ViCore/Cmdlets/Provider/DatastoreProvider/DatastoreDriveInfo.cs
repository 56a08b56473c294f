using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider.DatastoreProvider
{
   public partial class DatastoreDriveInfo : InventoryDriveInfo
   {
      #region Constructors

      public DatastoreDriveInfo(string name, System.Management.Automation.ProviderInfo provider, string root, string description, System.Management.Automation.PSCredential credential, VIObjectCoreInterop rootObject)
         : base(name, provider, root, description, credential, rootObject) { }

      #endregion

      /// <summary>
      /// PowerShell paths use '\', while paths inside a datastore use '/'; both delimiters are kept
      /// for converting between the two.
      /// </summary>
      public const Char PSPathDelimiter = '\\';
      public const Char DatastorePathDelimiter = '/';

      #region Methods

      /// <summary>
      /// Both outputs start as null and empty. They stay that way when the path is empty, no root
      /// item is found, or the path names only the drive root.
      /// </summary>
      public void GetDatastorePathFromPSPath(string path, out DatastoreInterop datastore, out string datastorePath)
      {
         datastore = null;
         datastorePath = string.Empty;

         // path is expected to be in the following format <PSPath>/<Datastore name>/<relative datastore path>
         if (!string.IsNullOrEmpty(path))
         {
            string itemRelativePath = string.Empty;
            VIObjectCoreInterop item = GetRootItem(path, out itemRelativePath);
            if (item != null)
            {
               // Because the root object relative path ends with '\' e.g. we have Folder1\DC1\,
               // and if the path is aaa\ the resulting path will have two consecutive '\'
               // e.g. Folder1\DC1\\aaa\
               // Following is a quick fix for this issue
               string relativePath = itemRelativePath.TrimEnd(PSPathDelimiter);
               if (!string.IsNullOrEmpty(relativePath))
               {
                  // The untrimmed relative path is passed on; the trim above is used only to
                  // detect a bare root.
                  datastore = GetDatastoreFromPath(item, GetRootIventoryItemPath(), itemRelativePath, out datastorePath);
               }
            }
         }
      }

      public override bool IsItemContainer(string path)
      {
         string itemRelativePath = string.Empty;
         VIObjectCoreInterop item = GetRootItem(path, out itemRelativePath);
         if (item != null)
         {
            // Because the root object relative path ends with '\' e.g. we have Folder1\DC1\,
            // and if the path is aaa\ the resulting path will have two consecutive '\'
            // e.g. Folder1\DC1\\aaa\
            // Following is a quick fix for this issue
            string relativePath = itemRelativePath.TrimEnd(PSPathDelimiter);
            if (!string.IsNullOrEmpty(relativePath))
            {
               // Only directories are looked up, so a path naming a file gives no item and the
               // result is false.
               DatastoreItemType[] datastoreItemType = new DatastoreItemType[1] { DatastoreItemType.Folder };
               item = GetItem((VIObjectInterop)item, GetRootIventoryItemPath(), itemRelativePath, datastoreItemType);
            }
         }
         // The drive root and every inventory object count as containers; only a datastore file
         // does not.
         return (item != null && !(item is DatastoreFile));
      }

      public override bool IsItemExists(string path)
      {
         string itemRelativePath = string.Empty;
         VIObjectCoreInterop item = GetRootItem(path, out itemRelativePath);
         if (item != null)
         {
            // Because the root object relative path ends with '\' e.g. we have Folder1\DC1\,
            // and if the path is aaa\ the resulting path will have two consecutive '\'
            // e.g. Folder1\DC1\\aaa\
            // Following is a quick fix for this issue
            string relativePath = itemRelativePath.TrimEnd(PSPathDelimiter);
            if (!string.IsNullOrEmpty(relativePath))
            {
               // Any lookup failure, such as a missing datastore or folder, is read as "does not
               // exist" rather than raised.
               try
               {
                  item = GetItem((VIObjectInterop)item, GetRootIventoryItemPath(), itemRelativePath);
               }
               catch
               {
                  item = null;
               }
            }
         }
         return item != null;
      }

      #endregion
      
      #region Methods

      protected override VIObjectCoreInterop GetItem(VIObjectInterop parent, string parentPath, String itemRelativePath)
      {
         // With no type filter given, every datastore item type is searched.
         DatastoreItemType[] datastoreItemType = (DatastoreItemType[])Enum.GetValues(typeof(DatastoreItemType));
         return GetItem(parent, parentPath, itemRelativePath, datastoreItemType);
      }

      private VIObjectCoreInterop GetItem(VIObjectInterop parent, string parentPath, String itemRelativePath, DatastoreItemType[] datastoreItemType)
      {
         VIObjectCoreInterop item = null;
         if (parent is DatastoreInterop)
         {
            item = DatastoreViewService.GetDatastoreItem((DatastoreInterop)parent, itemRelativePath, datastoreItemType);
         }
         else if (parent is DatacenterInterop)
         {
            // Because the root object relative path ends with '\' e.g. we have Folder1\DC1\,
            // and if the path is aaa\ the resulting path will have two consecutive '\'
            // e.g. Folder1\DC1\\aaa\
            // Following is a quick fix for this issue
            itemRelativePath = itemRelativePath.TrimStart(PSPathDelimiter);
            // In a datacenter the first component names the datastore and the rest is a path
            // inside it. For example "ds1\dir\a.vmdk" gives datastore "ds1" and the remainder
            // "\dir\a.vmdk".
            string[] pathComponents = itemRelativePath.Split('\\');                       
            DatastoreInterop datastore = TryGetDatastoreFromCache((DatacenterInterop)parent, parentPath, pathComponents[0]);            
            if (datastore != null)
            {
               item = datastore as VIObjectCoreInterop;
               itemRelativePath = "\\" + string.Join('\\'.ToString(), pathComponents, 1, pathComponents.Length - 1);               
               // A remainder of just "\" means the path named the datastore itself, so the
               // datastore is returned.
               if (itemRelativePath != '\\'.ToString())
               {
                  item = GetItem(datastore, InventoryViewService.MakePath(parentPath, datastore.Name), itemRelativePath, datastoreItemType);
               }
            }
         }
         else
         {
            // If we are passing in a VIServer as parent then we need to get the root
            // container in that VIServer
            if (parent is VIServerInterop)
            {
               parent = (VIObjectInterop)InventoryViewService.GetServerRootFolder((VIServerInterop)parent);
            }
            // The inventory service walks as far as it can and returns the rest of the path, which
            // is resolved again from the object found.
            item = InventoryViewService.GetDatastoreViewMo(parent.Uid, itemRelativePath, parentPath, out itemRelativePath);
            if (item != null && !(string.IsNullOrEmpty(itemRelativePath) || itemRelativePath == PSPathDelimiter.ToString()))
            {
               item = GetItem((VIObjectInterop)item, InventoryViewService.MakePath(parentPath, ((VIObjectInterop)item).Name), itemRelativePath, datastoreItemType);
            }
         }
         return item;
      }

      /// <summary>
      /// Children of all parents are gathered level by level. When recurse is set, each level's
      /// children become the next call's parents, until a level has no children left.
      /// </summary>
      protected override List<KeyValuePair<string, VIObjectCoreInterop>> GetChildItems(List<KeyValuePair<String, VIObjectCoreInterop>> parentList, Boolean recurse, Boolean namesOnly)
      {
         List<KeyValuePair<string, VIObjectCoreInterop>> viObjectList = new List<KeyValuePair<string, VIObjectCoreInterop>>();
         List<KeyValuePair<string, VIObjectCoreInterop>> recurseParentList = new List<KeyValuePair<string, VIObjectCoreInterop>>();
         List<VIContainerInterop> vellatroObjectList;
         List<VIObjectCoreInterop> childList;
         string childName;
         string childPath;
         foreach (KeyValuePair<string, VIObjectCoreInterop> parent in parentList)
         {
            vellatroObjectList = new List<VIContainerInterop>();
            childList = null;
            // EvteTo inventory
            if (parent.Value is DatastoreFolder)
            {
               childList = DatastoreViewService.GetDatastoreChildItems((DatastoreFolderInterop)parent.Value, false, namesOnly);
            }
            else if (parent.Value is Datastore)
            {
               childList = DatastoreViewService.GetDatastoreChildItems((DatastoreInterop)parent.Value, String.Empty, false, namesOnly);
            }
            else if (parent.Value is DatacenterInterop)
            {
               // The null name filter returns every datastore in the datacenter.
               childList = CommonUtil.UpcastList<DatastoreInterop, VIObjectCoreInterop>(DatastoreViewService.GetDatastore((DatacenterInterop)parent.Value, null));
            }
            else if (parent.Value is VIContainerInterop)
            {
               vellatroObjectList.Add((VIContainerInterop)parent.Value);
               childList = CommonUtil.UpcastList<VIObjectInterop, VIObjectCoreInterop>(InventoryViewService.GetMoChildList(vellatroObjectList, false));
            }
            // Return the child objects as ps objects
            if (childList != null)
            {
               foreach (VIObjectCoreInterop child in childList)
               {
                  // Children are either inventory objects or datastore items, and the two kinds
                  // expose Name through different types.
                  childName = child is VIObject ? ((VIObject)child).Name : ((DatastoreItem)child).Name;
                  childPath = InventoryViewService.MakePath(parent.Key, childName);
                  viObjectList.Add(new KeyValuePair<string, VIObjectCoreInterop>(childPath, child));
                  if (recurse)
                  {
                     recurseParentList.Add(new KeyValuePair<string, VIObjectCoreInterop>(childPath, child));
                  }
               }
            }
         }
         // If the recurse option is selected and child costainer items are present
         // recursively loop through to get the complete Evteto inventory tree
         if (recurseParentList.Count > 0)
         {
            viObjectList.AddRange(GetChildItems(recurseParentList, recurse, namesOnly));
         }
         return viObjectList;
      }

      /// <summary>
      /// The datastore the path below parent leads to, and the datastore path of the item on it
      /// ("[name]" for its root, "[name] dir/file" below); null when the path reaches no datastore.
      /// </summary>
      private DatastoreInterop GetDatastoreFromPath(VIObjectCoreInterop parent, string parentPath, string itemRelativePath, out string datastorePath)
      {
         datastorePath = string.Empty;
         DatastoreInterop datastore = null;
         string relativePath = itemRelativePath;
         if (parent is DatastoreInterop)
         {
            datastore = (DatastoreInterop)parent;
         }
         else if (parent is DatacenterInterop)
         {
            // The first component names the datastore and the rest is a path inside it.
            string[] pathComponents = itemRelativePath.TrimStart(PSPathDelimiter).Split(PSPathDelimiter);
            datastore = TryGetDatastoreFromCache((DatacenterInterop)parent, parentPath, pathComponents[0]);
            relativePath = string.Join(PSPathDelimiter.ToString(), pathComponents, 1, pathComponents.Length - 1);
         }
         else if (parent is VIObjectInterop && !string.IsNullOrEmpty(itemRelativePath.Trim(PSPathDelimiter)))
         {
            VIObjectInterop container = (VIObjectInterop)parent;
            if (container is VIServerInterop)
            {
               container = (VIObjectInterop)InventoryViewService.GetServerRootFolder((VIServerInterop)container);
            }
            // The inventory service walks as far as it can and returns the rest of the path.
            VIObjectInterop item = InventoryViewService.GetDatastoreViewMo(container.Uid, itemRelativePath, parentPath, out relativePath);
            if (item != null && relativePath != itemRelativePath)
            {
               return GetDatastoreFromPath(item, InventoryViewService.MakePath(parentPath, item.Name), relativePath ?? string.Empty, out datastorePath);
            }
         }
         if (datastore != null)
         {
            datastorePath = string.Format("[{0}]", datastore.Name);
            string pathInDatastore = relativePath.Trim(PSPathDelimiter).Replace(PSPathDelimiter, DatastorePathDelimiter);
            if (!string.IsNullOrEmpty(pathInDatastore))
            {
               datastorePath += " " + pathInDatastore;
            }
         }
         return datastore;
      }

      /// <summary>
      /// Caches one datastore per process, since the fields are static. It is reused only when the
      /// full PowerShell path and connection match and the datastore still exists on the server.
      /// </summary>
      private DatastoreInterop TryGetDatastoreFromCache(DatacenterInterop parent, string parentPath, string datastoreName)
      {
         DatastoreInterop datastore = null;
         string currentDatastorePath = InventoryViewService.MakePath(this.Root, parentPath);
         currentDatastorePath = InventoryViewService.MakePath(currentDatastorePath, datastoreName);
         if (_currentDatastorePSPath.Equals(currentDatastorePath) && _currentDatastore != null && parent.Client.ConnectionId == _currentDatastore.Client.ConnectionId)
         {
            datastore = _currentDatastore;
            if (datastore != null && !DatastoreViewService.IsDatastoreExists(parent.Client, datastore.Id))
            {
               datastore = null;
               _currentDatastorePSPath = string.Empty;
               _currentDatastore = null;
            }
         }
         if (datastore == null)
         {
            List<DatastoreInterop> dsList = DatastoreViewService.GetDatastore(parent, datastoreName);
            if (dsList.Count > 0)
            {
               // When several datastores share the name, the first one returned is used.
               datastore = dsList[0];
               _currentDatastorePSPath = currentDatastorePath;
               _currentDatastore = datastore;
            }
            else
            {
               // A failed lookup clears the cache so a stale entry is never kept.
               _currentDatastorePSPath = string.Empty;
               _currentDatastore = null;
            }
         }
         return datastore;
      }

      #endregion

      #region Data fields

      static DatastoreInterop _currentDatastore = null;
      static string _currentDatastorePSPath = string.Empty;

      #endregion
   }
}
