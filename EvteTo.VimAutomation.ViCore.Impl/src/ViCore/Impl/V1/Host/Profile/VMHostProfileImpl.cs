/*
 * Represents a host profile on a connected server. It is built either fully from a property
 * dictionary through Create, or as an id-only shell that fills itself on first use. The getters
 * for Name, Description, ReferenceHostId, ReferenceHost and ExtensionData call Initialize first,
 * so an id-only instance reaches the server only when one of them is read. ExtensionData is
 * refreshed from the server at most once per instance, and LockUpdates can hold that refresh off.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile
{
   public class VMHostProfileImpl : VIObjectImpl, VMHostProfileInterop, ExtensionData
   {
      #region Constructors

      /// <summary>
      /// Constructs an id-only instance of the HostProfile object.
      /// </summary>
      /// <param name="uid">Unique id</param>
      internal VMHostProfileImpl(string uid)
         : base(DistinguishedName.GetRdnValue(uid, "VMHostProfile"),
            null,
            "VMHostProfile",
            ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(uid)))
      {
         _isInitialized = false;
      }

      internal VMHostProfileImpl(
         ManagedObjectReference moRef, 
         string name,
         VIAutomation client,
         string description,
         string referenceHostId,
         HostProfile extensionData
      ) : base(moRef, name, "VMHostProfile", client)
      {
         _description = description;
         _referenceHostId = referenceHostId;
         _extensionData = extensionData;
         _isInitialized = true;
      }

      /// <summary>
      /// Copies the fetched properties into the full constructor and ignores any other keys. A
      /// missing key leaves the name and the reference host id as empty strings and the description
      /// as null. An empty reference host id makes ReferenceHost return null. The extension data is
      /// cast to HostProfile, so an object of any other type throws InvalidCastException.
      /// </summary>
      internal static VMHostProfileImpl Create(ManagedObjectReference moRef, VimClient client, Dictionary<string, object> propertyDict, object extensionData)
      {
         string localName = "";
         string description = null;
         string referenceHostId = "";
         foreach (KeyValuePair<string, object> prop in propertyDict)
         {
            switch (prop.Key)
            {
               case "name":
                  localName = (string)prop.Value;
                  break;
               case "config.annotation":
                  description = (string)prop.Value;
                  break;
               case "referenceHost":
                  // The reference host arrives as a managed object reference and is kept as its
                  // string id. The VMHost itself is looked up only when ReferenceHost is read.
                  referenceHostId = InteropHelper.ConvertToStringId((ManagedObjectReference)prop.Value);
                  break;
            }
         }
         return new VMHostProfileImpl(moRef, localName, client, description, referenceHostId, (HostProfile)extensionData);
      }

      #endregion Constructors




      #region Properties

      /// <summary>
      /// ServerId and Server do not call Initialize, so reading them on an id-only instance causes
      /// no fetch.
      /// </summary>
      public string ServerId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _connectionId; }
      }

      public VIServer Server
      {
         get
         {
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId);
         }
      }


      public string Description
      {
         get
         {
            Initialize();
            return _description;
         }
      }

      public string ReferenceHostId
      {
         get
         {
            Initialize();
            return _referenceHostId;
         }
      }

      public VMHost ReferenceHost
      {
         get
         {
            Initialize();
            // The host is cached after a lookup. When the id is empty the field stays null, and
            // the check runs again on every read.
            if (_referenceHost == null)
            {
               InitializeReferenceHost();
            }
            return _referenceHost;
         }
      }

      private void InitializeReferenceHost()
      {
         _referenceHost = null;
         if (!String.IsNullOrEmpty(_referenceHostId))
         {
            _referenceHost = VimClient.MoService.GetMoById<VMHostInterop>(_referenceHostId);
         }
      }

      public override string Name
      {
         get
         {
            Initialize();
            return base.Name;
         }
      }

      #endregion Properties




      #region IExtensionData

      static internal ManagedClassInfo ClassInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _classInfo; }
      }

      static VMHostProfileImpl()
      {
         // The property names registered here are the same keys that Create reads from its
         // dictionary.
         _classInfo = new ManagedClassInfo("HostProfile", typeof(VMHostProfileImpl), "VMHostProfile", new Dictionary<string, ApiVersion>());

         _classInfo.Properties.Add("name", ApiVersion.Vi40);
         _classInfo.Properties.Add("config.annotation", ApiVersion.Vi40);
         _classInfo.Properties.Add("referenceHost", ApiVersion.Vi40);
      }

      public object ExtensionData
      {
         get
         {
            Initialize();
            lock(this)
            {
               // The refresh happens once: after a successful UpdateExtensionData the flag stays
               // set, and later reads return the same object. While updates are locked, the value
               // from construction or Initialize is returned, and the refresh is tried on a later
               // unlocked read.
               if (!_extensionDataUpdated && !_lock)
               {
                  _extensionData = UpdateExtensionData();
                  _extensionDataUpdated = true;
               }

               return _extensionData;
            }
         }
      }

      void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates()
      {
         lock (this)
         {
            _lock = true;
         }
      }

      void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates()
      {
         lock (this)
         {
            _lock = false;
         }
      }

      private object UpdateExtensionData()
      {
         // Builds a fresh HostProfile view on the same managed object reference and fills it from
         // the server. A failure is converted by the client's error service and rethrown, which
         // leaves _extensionDataUpdated false.
         EvteTo.Vim.VimClient vim = ((ConnectivityServiceImpl)((VIObjectCoreInterop)this).Client.ConnectivityService).ViNetClient;
         HostProfile profile =  new HostProfile(vim, MoRef);
         try
         {
            profile.UpdateViewData();
         }
         catch (Exception ex)
         {
            throw ((VIObjectCoreInterop)this).Client.ErrorService.ConvertRawServerException("Client20_FolderImpl_UpdateExtensionData_ViError", ex);
         }
         return profile;
      }

      private bool _isInitialized;

      private void Initialize()
      {
         if (!_isInitialized)
         {
            // Fetches the complete object by id and copies its fields onto this one. The cast
            // assumes that MoService returns a VMHostProfileImpl for this id.
            VMHostProfileImpl newMo = (VMHostProfileImpl)VimClient.MoService.GetMoById(Id);
            _description = newMo._description;
            _referenceHostId = newMo._referenceHostId;
            _extensionData = newMo._extensionData;
            _name = newMo._name;
            _isInitialized = true;
         }
      }
      #endregion IExtensionData

      private string _description;
      private string _referenceHostId;
      private VMHost _referenceHost;

      static readonly private ManagedClassInfo _classInfo;
      private object _extensionData;
      private bool _extensionDataUpdated;
      private bool _lock;
   }
}
