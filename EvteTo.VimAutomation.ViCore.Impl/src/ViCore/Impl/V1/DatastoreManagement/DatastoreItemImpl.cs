/*
 * Describes one file or folder on a datastore as a snapshot of its name, path, type and
 * modification time. The constructor derives two Uids from the connection and the datastore id.
 * The Datastore object is looked up on first access. FullName is filled in afterwards through the
 * DatastoreItem interface, and DatastoreFolderImpl only changes the declared type.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   using Interop;
   using Types;
   using Types.V1.DatastoreManagement;
   using System;
   using Client20;
   using Interop.V1;
   using Interop.V1.DatastoreManagement;
   using Types.V1;
   using Util10;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   public class DatastoreItemImpl : VersionedObjectImpl, DatastoreItemInterop, DatastoreItem
   {
      private string _name;
      private string _folderPath;
      private string _datastoreFullPath;
      private string _fullName;
      private DatastoreItemType _itemType;
      private DateTime? _modifiedTime;

      private readonly string _uid;
      private readonly string _datastoreUid;
      private readonly string _connectionId;
      private Datastore _datastore;
      private readonly VIAutomation _client;

      internal DatastoreItemImpl(VIAutomation client, string name, string folderPath, string datastoreFullPath, DatastoreItemType itemType, DateTime? modifiedTime, string datastoreId)
      {
         _client = client;
         _name = name;
         _connectionId = client.ConnectionId;
         _folderPath = folderPath;
         _datastoreFullPath = datastoreFullPath;
         _itemType = itemType;
         _modifiedTime = modifiedTime;
         // The datastore Uid nests a Datastore RDN holding the datastore id under the connection
         // id. The item Uid nests a DatastoreItem RDN holding the full datastore path under that,
         // so DatastoreId can later recover the id from the Uid.
         _datastoreUid = DistinguishedName.AppendRdn(client.ConnectionId,
            "Datastore", datastoreId);
         _uid = DistinguishedName.AppendRdn(_datastoreUid,
            "DatastoreItem", _datastoreFullPath);

      }

      #region VIObjectCoreInterop interface implementation

      VIAutomation VIObjectCoreInterop.Client
      {
         // Looked up from the connection id on each access, unlike the client kept in _client,
         // which the Datastore lookup uses.
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      #endregion

      #region DatastoreItem interface implementation

      public string DatastoreId
      {
         get { return DistinguishedName.GetRdnValue(_datastoreUid, "Datastore"); }
      }

      public Datastore Datastore
      {
         get
         {
            if (_datastore == null)
            {
               InitializeDatastore();
            }
            return _datastore;
         }
      }

      private void InitializeDatastore()
      {
         // Lists every datastore on the connection and keeps the one whose Uid matches. Array.Find
         // gives null when none matches, which leaves _datastore null, so the next read repeats
         // the lookup.
         DatastoreInterop[] dsList = _client.StorageService.GetDatastore(null, null, null, false);
         _datastore = Array.Find(dsList, interop => interop.Uid == _datastoreUid);
      }

      #endregion

      #region DatastoreItemInterop interface implementation

      public string Name
      {
         get { return _name; }
      }

      public string FolderPath
      {
         get { return _folderPath; }
      }

      public string DatastoreFullPath
      {
         get { return _datastoreFullPath; }
      }

      public string FullName
      {
         get { return _fullName; }
      }

      /// <summary>
      /// FullName and ToString return null until this has been called.
      /// </summary>
      void DatastoreItem.SetFullName(string value)
      {
         _fullName = value;
      }

      public DatastoreItemType ItemType
      {
         get { return _itemType; }
      }

      public DateTime? LastWriteTime
      {
         get { return _modifiedTime; }
      }

      public string Uid
      {
         get { return _uid; }
      }

      #endregion

      public override string ToString()
      {
         return _fullName;
      }
   }

   public class DatastoreFolderImpl : DatastoreItemImpl, DatastoreFolderInterop, DatastoreFolder
   {
      /// <summary>
      /// The fullName argument is passed as the item's datastore full path, so it also becomes the
      /// value in the folder's Uid.
      /// </summary>
      internal DatastoreFolderImpl(VIAutomation client, string name, string folderPath, string fullName, DatastoreItemType itemType, DateTime? modifiedTime, string datastoreId)
         : base(client, name, folderPath, fullName, itemType, modifiedTime, datastoreId)
      {
      }
   }
}
