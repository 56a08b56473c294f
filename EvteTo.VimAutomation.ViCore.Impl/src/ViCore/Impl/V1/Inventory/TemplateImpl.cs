/*
 * Represents a virtual machine on the server that is marked as a template, exposing its host,
 * parent folder and datastore ids. Create reads the fetched properties and returns null unless
 * config.template is true, so an ordinary virtual machine yields no object. An instance can also
 * start as a promise that holds only a uid. Each getter calls Initialize, which loads the full
 * template once through the managed-object service and copies its fields, and UpdateExtensionData
 * reloads the raw virtual machine view.
 */
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

using EvteTo.Vim;
using Template = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Template;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   public class TemplateImpl : InventoryItemImpl, TemplateInterop
   {
      // Backing fields
      private bool _isInitialized;
      private static readonly ManagedClassInfo s_classInfo;
      private string _hostId;
      private string _folderId;
      private string[] _datastoreIdList;

      internal static ManagedClassInfo ClassInfo
      {
         [DebuggerStepThrough]
         get { return s_classInfo; }
      }

      #region Constructors

      static TemplateImpl()
      {
         // The template is registered under the virtual machine managed type, and config.template
         // is fetched so that Create can tell templates apart.
         s_classInfo = new ManagedClassInfo("VirtualMachine", typeof(TemplateImpl), "VirtualMachine", new Dictionary<string, ApiVersion>());
         s_classInfo.Properties.Add("name", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.template", ApiVersion.N0_0);
         s_classInfo.Properties.Add("parent", ApiVersion.N0_0);
         s_classInfo.Properties.Add("customValue", ApiVersion.N0_0);
         s_classInfo.Properties.Add("datastore", ApiVersion.N0_0);
         s_classInfo.Properties.Add("runtime.host", ApiVersion.N0_0);
      }

      internal TemplateImpl(string uid)
         : base(uid)
      {
         _isInitialized = false;
      }

      // Note: This does NOT request Client20 to create a template
      internal TemplateImpl(string id, string name, string hostId, string folderId, string[] datastoreIdList,
         VimClient client, Dictionary<string, string> customFields, Vim.VirtualMachine extensionData)
         : base(id, name, customFields, "VirtualMachine", client, extensionData)
      {
         _hostId = hostId;
         _folderId = folderId;
         _datastoreIdList = datastoreIdList;
         _isInitialized = true;
      }

      internal static TemplateImpl Create(ManagedObjectReference moRef, VimClient client,
         Dictionary<string, object> propertyDict, Dictionary<string, string> customFields, object extensionData)
      {
         // Properties missing from the dictionary keep their defaults: null ids, an empty
         // datastore list, and isTemplate false, which makes Create return null.
         string id = InteropHelper.ConvertToStringId(moRef);
         string name = null;
         bool isTemplate = false;
         string hostId = null;
         string folderId = null;
         List<string> datastoreIdList = new List<string>();

         foreach (KeyValuePair<string, object> field in propertyDict)
         {
            string fieldName = field.Key;
            object fieldValue = field.Value;
            switch (fieldName)
            {
               case "name":
                  name = (string)fieldValue;
                  break;

               case "config.template":
                  isTemplate = (bool)fieldValue;
                  break;

               case "parent":
                  // The parent reference becomes FolderId.
                  folderId = InteropHelper.ConvertToStringId((ManagedObjectReference)fieldValue);
                  break;

               case "datastore":
                  // Each datastore reference is converted to a string id, keeping the order the
                  // server gave.
                  foreach (Vim.ManagedObjectReference datastoreMoref in (Vim.ManagedObjectReference[])fieldValue)
                  {
                     datastoreIdList.Add(InteropHelper.ConvertToStringId(datastoreMoref));
                  }
                  break;

               case "runtime.host":
                  hostId = InteropHelper.ConvertToStringId((ManagedObjectReference)fieldValue);
                  break;

               case "parentClusterId":
                  // do nothing
                  break;
            }
         }

         // A machine that is not a template returns null, so callers of Create must expect null.
         if (!isTemplate)
         {
            return null;
         }
         return new TemplateImpl(id, name, hostId, folderId, datastoreIdList.ToArray(),
            client, customFields, (Vim.VirtualMachine)extensionData);
      }
      #endregion

      #region Properties

      /// <summary>
      /// Implemented explicitly, so HostId is reachable only through a TemplateInterop reference,
      /// which is how TemplateWrapper reads it.
      /// </summary>
      string TemplateInterop.HostId
      {
         get
         {
            Initialize();
            return _hostId;
         }

      }

      public string FolderId
      {
         get
         {
            Initialize();
            return _folderId;
         }
      }

      public virtual string[] DatastoreIdList
      {
         get
         {
            Initialize();
            return _datastoreIdList;
         }
      }

      #endregion

      protected override object UpdateExtensionData()
      {
         Vim.VimClient restClient = VimClient.ConnectivityService.ViNetClient;

         ManagedObjectReference templateMoRef = MoRef;
         Vim.VirtualMachine result = new Vim.VirtualMachine(restClient, templateMoRef);
         try
         {
            result.UpdateViewData();
         }
         catch (System.Exception ex)
         {
            // Server errors surface as the error service's converted exception under this message
            // key.
            throw VimClient.ErrorService.ConvertRawServerException("Client20_TemplateImpl_UpdateExtensionData_ViError", ex);
         }
         return result;
      }

      /// <summary>
      /// Follows the same promise pattern as ResourcePoolImpl: the flag is set only after every
      /// field has been copied from the fetched template, including the base-class name, custom
      /// fields and extension data.
      /// </summary>
      protected override void Initialize()
      {
         // update the view only if this is a promise
         if (!_isInitialized)
         {
            // Fetches the full object by Id; the cast assumes the result is a TemplateImpl.
            TemplateImpl templateFromServer = (TemplateImpl)VimClient.MoService.GetMoById(Id);

            _hostId = templateFromServer._hostId;
            _folderId = templateFromServer._folderId;
            _datastoreIdList = templateFromServer._datastoreIdList;

            _name = templateFromServer._name;
            _customFields = templateFromServer._customFields;
            _extensionData = templateFromServer._extensionData;

            _isInitialized = true;
         }
      }
   }
}
