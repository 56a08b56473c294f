using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   using System;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using Task = System.Threading.Tasks.Task;

   /// <summary>
   /// Datacenter inventory item whose folder IDs are either filled at construction or copied from a
   /// fully loaded instance on first access.
   /// </summary>
   public class DatacenterImpl :
      InventoryItemImpl,
      DatacenterInterop
   {
      /// <summary>
      /// False only for objects built from a bare uid; every accessor calls Initialize first so
      /// fields are never read before they are copied in.
      /// </summary>
      private bool _isInitialized;

      // The class info for this type.
      private static readonly ManagedClassInfo s_classInfo;

      // The host folder (VMHost management)
      private FolderInterop _hostFolder;

      // The VM/Template folder
      private FolderInterop _vmFolder;

      // The host folder ID
      private string _hostFolderId;

      // The vm folder ID
      private string _vmFolderId;

      // The parent ID
      private string _parentFolderId;

      // The parent folder
      private Folder _folder;

      // The datastore folder ID
      private string _datastoreFolderId;

      /// <summary>
      /// Internal access to the class information.
      /// </summary>
      internal static ManagedClassInfo ClassInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return s_classInfo; }
      }

      #region Construction

      static DatacenterImpl()
      {
         // Registers the server properties fetched for this type; the same names are the keys
         // Create looks for in its property map.
         s_classInfo =
            new ManagedClassInfo(
               "Datacenter",
               typeof(DatacenterImpl),
               "Datacenter",
               new Dictionary<string, ApiVersion>());

         s_classInfo.Properties.Add("name", ApiVersion.V1);
         s_classInfo.Properties.Add("parent", ApiVersion.V1);
         s_classInfo.Properties.Add("hostFolder", ApiVersion.V1);
         s_classInfo.Properties.Add("vmFolder", ApiVersion.V1);
         // Unlike the other properties, this one is read only from API 5.0 on.
         s_classInfo.Properties.Add("datastoreFolder", ApiVersion.ClassicAgentRemoval);
         s_classInfo.Properties.Add("customValue", ApiVersion.V1);
      }

      /// <summary>
      /// Create a new, uninitialized Datacenter implementation.
      /// </summary>
      /// <param name="uid">Uid for the underlying managed object.</param>
      internal DatacenterImpl(string uid)
         : base(uid)
      {
         // Leaves every folder ID null until Initialize copies them from the instance returned by
         // the managed object service.
         this._isInitialized = false;
      }

      /// <summary>
      /// Create a new, fully-initialized Datacenter implementation.
      /// </summary>
      /// <remarks>
      /// All fields are initialized in-place. No lazy initialization will be used.
      /// </remarks>
      internal DatacenterImpl(string name, ManagedObjectReference moRef,
         string hostFolderId, string vmFolderId, string parentFolderId, string datastoreFolderId,
         VimClient client,
         Dictionary<string, string> customFields,
         EvteTo.Vim.Datacenter extensionData)
         : base(
            InteropHelper.ConvertToStringId(moRef),
            name,
            customFields,
            "Datacenter", // = ClassInfo.TypeName
            client,
            extensionData)
      {
         this._hostFolderId = hostFolderId;
         this._vmFolderId = vmFolderId;
         this._parentFolderId = parentFolderId;
         this._datastoreFolderId = datastoreFolderId;
         // Marking initialized here keeps Initialize from replacing values passed in, so a null
         // folder ID stays null rather than being fetched.
         this._isInitialized = true;
      }

      /// <summary>
      /// Factory method to create a new, fully-initialized Datacenter implementation.
      /// </summary>
      /// <remarks>
      /// All fields are initialized in-place. No lazy initialization will be used.
      /// </remarks>
      internal static DatacenterImpl Create(ManagedObjectReference moRef, VimClient client,
         Dictionary<string, object> props, Dictionary<string, string> customFields,
         object extensionData)
      {
         string name = null;
         string hostFolderId = null;
         string vmFolderId = null;
         string parentFolderId = null;
         string datastoreFolderId = null;

         // Unrecognised keys are ignored, and any expected key that is absent leaves its ID null,
         // so a partial property fetch still produces an instance marked initialized.
         foreach (string propName in props.Keys)
         {
            object propValue = props[propName];
            if (propName.Equals("name"))
            {
               name = (string)propValue;
            }
            else if (propName.Equals("hostFolder"))
            {
               // The cast throws InvalidCastException if the value is not a
               // ManagedObjectReference.
               hostFolderId = InteropHelper.ConvertToStringId((ManagedObjectReference)propValue);
            }
            else if (propName.Equals("vmFolder"))
            {
               vmFolderId = InteropHelper.ConvertToStringId((ManagedObjectReference)propValue);
            }
            else if (propName.Equals("parent"))
            {
               parentFolderId = InteropHelper.ConvertToStringId((ManagedObjectReference)propValue);
            }
            else if (propName.Equals("datastoreFolder"))
            {
               datastoreFolderId = InteropHelper.ConvertToStringId((ManagedObjectReference)propValue);
            }
         }

         return new DatacenterImpl(
            name, moRef,
            hostFolderId,
            vmFolderId,
            parentFolderId,
            datastoreFolderId,
            client,
            customFields,
            (EvteTo.Vim.Datacenter)extensionData);
      }

      #endregion

      /// <summary>
      /// Get the host folder. Use a lazily-populated _hostFolder to
      /// return the appropriate folder, initializing it if needed.
      /// </summary>
      FolderInterop DatacenterInterop.GetHostFolder()
      {
         // Ensure this object has been fully populated.
         Initialize();
         // The folder object is cached after the first lookup, so later calls reuse it even if the
         // server-side folder changes.
         if (null == this._hostFolder)
         {
            this._hostFolder = this.VimClient.MoService.GetMoById<FolderInterop>(this._hostFolderId);
         }
         return this._hostFolder;
      }

      /// <summary>
      /// This API is used to get the VmFolder.
      /// </summary>
      FolderInterop DatacenterInterop.GetVmFolder()
      {
         // Ensure this object has been fully populated.
         Initialize();
         // Same caching rule as the host folder: fetched once, then reused for the life of this
         // object.
         if (null == this._vmFolder)
         {
            this._vmFolder = this.VimClient.MoService.GetMoById<FolderInterop>(this._vmFolderId);
         }
         return this._vmFolder;
      }

#pragma warning disable 1591
      public virtual string ParentFolderId
      {
         get
         {
            this.Initialize();
            return this._parentFolderId;
         }
      }

      public virtual Folder ParentFolder
      {
         get
         {
            this.Initialize();
            // Only a null result triggers a lookup, so a lookup that returns null is repeated on
            // every access.
            if (this._folder == null)
            {
               this.InitializeFolder();
            }
            return this._folder;
         }
      }

      private void InitializeFolder()
      {
         this._folder = this.VimClient.MoService.GetMoById<FolderInterop>(this._parentFolderId);
      }

      /// <summary>
      /// This API is used to get the DataStore folder ID.
      /// </summary>
      string DatacenterInterop.DatastoreFolderId
      {
         get
         {
            // Ensure this object has been fully populated.
            this.Initialize();
            return this._datastoreFolderId;
         }
      }
#pragma warning restore 1591

      /// <summary>
      /// Update the underlying extension data from the server.
      /// </summary>
      protected override object UpdateExtensionData()
      {
         EvteTo.Vim.VimClient vimClient = this.VimClient.ConnectivityService.ViNetClient;
         ManagedObjectReference moRef = this.MoRef;

         // A new view is built from the current connection each time, so each call returns a fresh
         // server snapshot rather than mutating the cached one.
         EvteTo.Vim.Datacenter ed = new EvteTo.Vim.Datacenter(vimClient, moRef);

         try
         {
            ed.UpdateViewData();
         }
         catch (Exception e)
         {
            // Any failure, not only server faults, is converted through the error service with
            // this resource key.
            throw this.VimClient.ErrorService.ConvertRawServerException(
               "Client20_DatacenterImpl_UpdateExtensionData_ViError", e);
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
            // The cast assumes the managed object service returns a DatacenterImpl for this Id;
            // any other type throws InvalidCastException.
            DatacenterImpl dc = (DatacenterImpl)this.VimClient.MoService.GetMoById(this.Id);

            this._hostFolderId = dc._hostFolderId;
            this._vmFolderId = dc._vmFolderId;
            this._parentFolderId = dc._parentFolderId;
            this._datastoreFolderId = dc._datastoreFolderId;
            this._name = dc._name;
            this._customFields = dc._customFields;
            this._extensionData = dc._extensionData;

            // Set only after all fields are copied, so an exception from the lookup leaves the
            // object uninitialized and the next access retries.
            this._isInitialized = true;
         }
      }
   }
}
