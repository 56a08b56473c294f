/*
 * Represents a server folder as an inventory item holding its name, parent id and the child type
 * strings the server reports. It is built one of two ways: fully, through Create from a property
 * dictionary, or from an id alone. In the second case each accessor calls Initialize first, which
 * fetches the complete object by id through MoService and copies its fields. The parent item is
 * looked up through InventoryService only when first read, then cached. The child type list
 * decides Type, chosen by a fixed priority order, and also the deprecated IsChildType flags.
 */
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   using System;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using Task = System.Threading.Tasks.Task;

   /// <summary>
   /// Inherits id, name, custom fields and extension data handling from InventoryItemImpl, and
   /// overrides Initialize and UpdateExtensionData for the folder view.
   /// </summary>
   public class FolderImpl :
      InventoryItemImpl,
      FolderInterop
   {
      // Constants

      // These reflect the string values stored in the server
      // for child type tests.
      internal const string FOLDER_CHILD_TYPE_COMPUTE_RESOURCE = "ComputeResource";
      internal const string FOLDER_CHILD_TYPE_DATACENTER = "Datacenter";
      /// <summary>
      /// Besides being a child type value, this string is the type name given to ManagedClassInfo
      /// and to the base constructors.
      /// </summary>
      internal const string FOLDER_CHILD_TYPE_FOLDER = "Folder";
      internal const string FOLDER_CHILD_TYPE_VIRTUAL_MACHINE = "VirtualMachine";
      internal const string FOLDER_CHILD_TYPE_DATASTORE = "Datastore";
      internal const string FOLDER_CHILD_TYPE_NETWORK = "Network";

      #region Type members

      /// <summary>
      /// False only after the uid constructor; Initialize sets it once the full object has been
      /// copied in, so later accessors make no further fetch.
      /// </summary>
      bool _isInitialized;

      // The class info for this type.
      private static readonly ManagedClassInfo s_classInfo;
      /// <summary>
      /// Exact server strings such as "VirtualMachine"; List.Contains compares them by
      /// case-sensitive string equality against the constants above.
      /// </summary>
      private List<string> _childTypeList;
      /// <summary>
      /// Null when the server sent no "parent" property.
      /// </summary>
      private string _parentId;
      /// <summary>
      /// Cached result of InitializeParent; stays null while _parentId is null.
      /// </summary>
      private InventoryItem _parent;

      /// <summary>
      /// Internal access to the class information.
      /// </summary>
      internal static ManagedClassInfo ClassInfo => s_classInfo;
      #endregion

      #region Construction

      /// <summary>
      /// Registers each property with the API version from which it is known; Create reads only
      /// name, parent and childType and ignores any other key in props.
      /// </summary>
      static FolderImpl()
      {
         s_classInfo =
            new ManagedClassInfo(
               FOLDER_CHILD_TYPE_FOLDER,
               typeof (FolderImpl),
               FOLDER_CHILD_TYPE_FOLDER,
               new Dictionary<string, ApiVersion>());

         s_classInfo.Properties.Add("name", ApiVersion.V1);
         s_classInfo.Properties.Add("childType", ApiVersion.V1);
         s_classInfo.Properties.Add("parent", ApiVersion.V1);
         s_classInfo.Properties.Add("customValue", ApiVersion.V1);
      }

      /// <summary>
      /// Create a new, uninitialized Folder implementation.
      /// </summary>
      /// <param name="uid">Uid for the underlying managed object.</param>
      internal FolderImpl(string uid)
         : base(uid)
      {
         // Nothing but the id is known yet; the first accessor that calls Initialize pays for the
         // server fetch.
         this._isInitialized = false;
      }

      /// <summary>
      /// Create a new, fully-initialized Folder implementation.
      /// </summary>
      /// <remarks>
      /// All fields are initialized in-place. No lazy initialization will be used.
      /// </remarks>
      internal FolderImpl(string name,
         string parentId,
         List<string> childTypeList,
         ManagedObjectReference moRef,
         VimClient client,
         Dictionary<string, string> customFields,
         EvteTo.Vim.Folder extensionData)
         : base(
            InteropHelper.ConvertToStringId(moRef),
            name,
            customFields,
            FOLDER_CHILD_TYPE_FOLDER, // = ClassInfo.TypeName
            client,
            extensionData)
      {
         this._parentId = parentId;
         this._childTypeList = childTypeList;
         this._isInitialized = true;
      }

      /// <summary>
      /// Create a new, fully-initialized Folder implementation.
      /// </summary>
      /// <remarks>
      /// All fields are initialized in-place. No lazy initialization will be used.
      /// </remarks>
      internal FolderImpl(string name,
         string parentId,
         List<string> childTypeList,
         string id,
         VimClient client,
         Dictionary<string, string> customFields,
         object extensionData)
         : base(
            id,
            name,
            customFields,
            FOLDER_CHILD_TYPE_FOLDER, // = ClassInfo.TypeName
            client,
            extensionData)
      {
         // Unlike the moRef overload, this takes the string id as given and passes extensionData
         // on without casting it to the folder view type.
         this._parentId = parentId;
         this._childTypeList = childTypeList;
         this._isInitialized = true;
      }

      /// <summary>
      /// Factory method to create a new, fully-initialized Folder implementation.
      /// </summary>
      /// <remarks>
      /// All fields are initialized in-place. No lazy initialization will be used.
      /// </remarks>
      internal static FolderImpl Create(ManagedObjectReference moRef, VimClient client,
         Dictionary<string, object> props, Dictionary<string, string> customFields,
         object extensionData)
      {
         string name = null;
         string parentId = null;
         // Starts empty, so a props without "childType" gives an empty list, and Type then returns
         // default(FolderType).
         List<string> childTypeList = new List<string>();

         foreach (string propName in props.Keys)
         {
            object propValue = props[propName];
            // A value of the wrong runtime type throws InvalidCastException here; a missing "name"
            // leaves name null.
            switch (propName)
            {
               case "name":
                  name = (string)propValue;
                  break;
               case "parent":
                  parentId = InteropHelper.ConvertToStringId((ManagedObjectReference)propValue);
                  break;
               case "childType":
                  // The value is read as any string sequence; for example ["Folder",
                  // "VirtualMachine"] appends two entries in that order.
                  foreach (string str in (IEnumerable<string>)propValue)
                  {
                     childTypeList.Add(str);
                  }
                  break;
            }
         }

         // A null extensionData passes the cast; a non-null object that is not a folder view
         // throws InvalidCastException.
         return new FolderImpl(
            name,
            parentId,
            childTypeList,
            moRef,
            client,
            customFields,
            (EvteTo.Vim.Folder)extensionData);
      }
      #endregion
      #region Internal members

      /// <summary>
      /// Returns the field itself rather than a copy, so a caller that changes the list changes
      /// this folder's Type; FolderWrapper casts it back to List&lt;string&gt;.
      /// </summary>
      internal IList<string> ChildTypeList
      {
         get
         {
            // Ensure this object has been fully initialized.
            this.Initialize();
            return this._childTypeList;
         }
      }
      #endregion
#pragma warning disable 1591
      public virtual string ParentId
      {
         get
         {
            this.Initialize();
            return this._parentId;
         }
      }

       public virtual InventoryItem Parent
       {
          get
          {
             this.Initialize();
             // Only a null cache triggers the lookup, so with no parent id every read retries and
             // returns null.
             if (this._parent == null)
             {
                this.InitializeParent();
             }
             return this._parent;
          }
       }

       private void InitializeParent()
       {
          if (this._parentId != null)
          {
             // The inventory lookup result is cast, which throws if the item found is not an
             // InventoryItem.
             this._parent = (InventoryItem)this.VimClient.InventoryService.GetInventory(this._parentId);
          }
       }

      [Obsolete("Use Type instead.")]
      public virtual bool IsChildTypeVm
      {
         get
         {
            // The warning is written on every read, before Initialize, so it appears even if
            // initialization then fails.
            MessageHelper.WriteObsoleteWarning(string.Format(Impl.Resources.Strings.ViCore_FolderImpl_PropertyDeprecatedUseType, "IsChildTypeVm"), deprecated: true);
            // Ensure this object has been fully populated.
            this.Initialize();
            return this._childTypeList.Contains(FOLDER_CHILD_TYPE_VIRTUAL_MACHINE);

         }
      }

      [Obsolete("Use Type instead.")]
      public virtual bool IsChildTypeComputeResource
      {
         get
         {
            MessageHelper.WriteObsoleteWarning(string.Format(Impl.Resources.Strings.ViCore_FolderImpl_PropertyDeprecatedUseType, "IsChildTypeComputeResource"), deprecated: true);
            // Ensure this object has been fully populated.
            this.Initialize();
            return this._childTypeList.Contains(FOLDER_CHILD_TYPE_COMPUTE_RESOURCE);
         }
      }

      [Obsolete("Use Type instead.")]
      public virtual bool IsChildTypeDatacenter
      {
         get
         {
            MessageHelper.WriteObsoleteWarning(string.Format(Impl.Resources.Strings.ViCore_FolderImpl_PropertyDeprecatedUseType, "IsChildTypeDatacenter"), deprecated: true);
            // Ensure this object has been fully populated.
            this.Initialize();
            return this._childTypeList.Contains(FOLDER_CHILD_TYPE_DATACENTER);
         }
      }

      [Obsolete("Use Type instead.")]
      public virtual bool IsChildTypeDatastore
      {
         get
         {
            MessageHelper.WriteObsoleteWarning(string.Format(Impl.Resources.Strings.ViCore_FolderImpl_PropertyDeprecatedUseType, "IsChildTypeDatastore"), deprecated: true);
            // Ensure this object has been fully populated.
            this.Initialize();
            return this._childTypeList.Contains(FOLDER_CHILD_TYPE_DATASTORE);
         }
      }

      /// <summary>
      /// Replacement for the IsChildType flags; reduces the child type list to one FolderType
      /// value.
      /// </summary>
      public FolderType Type
      {
         get
         {
            this.Initialize();
            FolderType folderType;
            // Tested in a fixed priority order: ["Folder", "VirtualMachine"] gives VM, ["Folder",
            // "Datacenter"] gives Datacenter, and ["Folder"] alone gives default(FolderType), the
            // enum's zero value.
            if (this._childTypeList.Contains(FOLDER_CHILD_TYPE_VIRTUAL_MACHINE))
               folderType = FolderType.VM;
            else if (this._childTypeList.Contains(FOLDER_CHILD_TYPE_COMPUTE_RESOURCE))
               folderType = FolderType.HostAndCluster;
            else if (this._childTypeList.Contains(FOLDER_CHILD_TYPE_DATASTORE))
               folderType = FolderType.Datastore;
            else if (this._childTypeList.Contains(FOLDER_CHILD_TYPE_DATACENTER))
               folderType = FolderType.Datacenter;
            else if (this._childTypeList.Contains(FOLDER_CHILD_TYPE_NETWORK))
               folderType = FolderType.Network;
            else
               folderType = default(FolderType);
            return folderType;
         }
      }
#pragma warning restore 1591

      /// <summary>
      /// Update the underlying extension data from the server.
      /// </summary>
      protected override object UpdateExtensionData()
      {
         // Builds a new view object for this folder's moRef on the low-level client;
         // UpdateViewData then fetches its current data from the server.
         EvteTo.Vim.VimClient vimClient = this.VimClient.ConnectivityService.ViNetClient;
         ManagedObjectReference moRef = this.MoRef;

         EvteTo.Vim.Folder ed = new EvteTo.Vim.Folder(vimClient, moRef);

         try
         {
            ed.UpdateViewData();
         }
         catch (Exception e)
         {
            // Any failure is rethrown as the error service's converted exception tagged with this
            // resource key, so the raw exception is never passed on unwrapped.
            throw this.VimClient.ErrorService.ConvertRawServerException(
               "Client20_FolderImpl_UpdateExtensionData_ViError", e);
         }

         return ed;
      }

      /// <summary>
      /// Initialize the object from the stored Uid.
      /// </summary>
      protected override void Initialize()
      {
         if (false == this._isInitialized)
         {
            // The cast throws InvalidCastException if the object stored under this id is not a
            // FolderImpl.
            FolderImpl fldr = (FolderImpl)this.VimClient.MoService.GetMoById(this.Id);

            this._parentId = fldr._parentId;
            // Copies references, so this folder and the fetched one share the same child type list
            // and custom field dictionary.
            this._childTypeList = fldr._childTypeList;
            this._name = fldr._name;
            this._customFields = fldr._customFields;
            this._extensionData = fldr._extensionData;

            this._isInitialized = true;
         }
      }
   }
}
