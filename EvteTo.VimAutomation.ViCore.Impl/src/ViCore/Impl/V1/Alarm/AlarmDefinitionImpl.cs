/*
 * Wraps a server alarm definition together with its raw Alarm view. An instance is either
 * complete, built from a server view or through Create from an AlarmInfo property dictionary, or a
 * stub made from a Uid alone. The definition's getters call Initialize first, which fills a stub
 * by fetching the full object through the client's MoService and copying its fields. ExtensionData
 * returns the cached view, or pulls a fresh one from the server once if none is cached and updates
 * are not locked. The view-based constructor also registers a version for the definition's Uid,
 * which alarm actions read when they are built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.Vim;

using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Alarm
{
   /// <summary>
   /// Implementation of an alarm definition.
   /// </summary>
   public class AlarmDefinitionImpl
      : VIObjectImpl, AlarmDefinitionInterop, ExtensionData
   {
      #region AlarmDefinition Members

      public virtual VIObject Entity
      {
         get
         {
            Initialize();
            return _entity;
         }
      }

      public virtual string Description
      {
         get
         {
            Initialize();
            return _description;
         }
      }

      public virtual bool Enabled
      {
         get
         {
            Initialize();
            return _enabled;
         }
      }
      #endregion

      #region VIObject Members
      /// <summary>
      /// Initialize is needed here too, because a stub is constructed with a null name.
      /// </summary>
      public override string Name
      {
         get 
         { 
            Initialize();
            return base.Name;
         }
      }

      public virtual object ExtensionData
      {
         get
         {
            Initialize();
            // The lock makes the check-and-fetch atomic with respect to LockUpdates and
            // UnlockUpdates, which change _lock under the same monitor.
            lock (this)
            {
               // While updates are locked, the cached value is returned as is, which may be null.
               // Once a view is stored, it is never fetched again.
               if (!_extensionDataUpdated && !_lock)
               {
                  _extensionData = UpdateExtensionData();
                  _extensionDataUpdated = true;
               }
               return _extensionData;
            }
         }
      }
      /// <summary>
      /// Creates a new Alarm view bound to this MoRef and loads its data from the server. Any
      /// failure is rethrown as the error produced by the client's ErrorService.
      /// </summary>
      private object UpdateExtensionData()
      {
         EvteTo.Vim.VimClient client = this.VimClient.ConnectivityService.ViNetClient;
         ManagedObjectReference moRef = this.MoRef;
         EvteTo.Vim.Alarm view = new EvteTo.Vim.Alarm(client, moRef);
         try
         {
            view.UpdateViewData();
         }
         catch (Exception e)
         {
            throw this.VimClient.ErrorService.ConvertRawServerException("Client20_FolderImpl_UpdateExtensionData_ViError", e);
         }
         return view;
      }

      void ExtensionData.LockUpdates()
      {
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
      #endregion

      #region Other public members

      public virtual int ActionRepeatMinutes
      {
         get
         {
            Initialize();
            return _actionRepeatMinutes;
         }
      }
      #endregion

      #region Constructors
      /// <summary>
      /// Adds the "info" property, for all API versions, to the class info, whose property table
      /// starts empty.
      /// </summary>
      static AlarmDefinitionImpl()
      {
         s_classInfo.Properties.Add("info", ApiVersion.All);
      }

      /// <summary>
      /// Builds a stub: the Id comes from the Alarm RDN of the Uid and the client from its
      /// connection part. All other fields wait for Initialize.
      /// </summary>
      internal AlarmDefinitionImpl(string uid)
         : base(DistinguishedName.GetRdnValue(uid, "Alarm"), null, "Alarm", ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(uid)))
      {
         _isInitialized = false;
      }

      internal AlarmDefinitionImpl(ManagedObjectReference moRef,
                                   String name,
                                   VIAutomation client,
                                   VIObject entity,
                                   EvteTo.Vim.Alarm alarmView)
         : base(moRef, name, "Alarm", client)
      {
         // When no entity is supplied, the entity Uid is built from the alarm info: the connection
         // id, the DN key matching the entity's API type, and the entity's string id. That Uid is
         // then wrapped in a lazy proxy.
         if (entity == null)
         {
            string dnId = DistinguishedName.AppendRdn(
               client.ConnectionId, 
               AlarmServiceImpl.GetDnKeyListNameFropApiTypeName(alarmView.Info.Entity.Type), 
               InteropHelper.ConvertToStringId(alarmView.Info.Entity));
            _entity = MoServiceImpl.CreateSmartLazyMo(dnId);
         }
         else
         {
            _entity = entity;
         }
         _description = alarmView.Info.Description;
         _enabled = alarmView.Info.Enabled;
         _extensionData = alarmView;
         // ActionFrequency is in seconds and may be null. For example, 300 gives 5 minutes, 90
         // gives 1 because integer division truncates, and null gives -1.
         _actionRepeatMinutes = alarmView.Info.ActionFrequency / 60 ?? -1;
         _extensionDataUpdated = true;

         var defUid = DistinguishedName.AppendRdn(
                       _connectionId,
                       "Alarm",
                       InteropHelper.ConvertToStringId(moRef));
         // The version for this Uid is incremented only when it is not yet registered, so building
         // the same definition again does not bump it. Alarm actions read this version when they
         // are created.
         if (false == ObjectVersionService.IsRegistered(defUid))
         {
            ObjectVersionService.IncrementVersion(defUid);
         }
         _isInitialized = true;
      }

      internal AlarmDefinitionImpl(ManagedObjectReference moRef,
                                   String name,
                                   VIAutomation client,
                                   String entityUid,
                                   String description,
                                   Boolean enabled,
                                   int actionRepeatMinutes,
                                   EvteTo.Vim.Alarm extensionData)
         : base(moRef, name, "Alarm", client)
      {
         _description = description;
         _enabled = enabled;
         _actionRepeatMinutes = actionRepeatMinutes;
         _extensionData = extensionData;
         // When no view is supplied the flag stays false, so the first ExtensionData read fetches
         // one from the server.
         _extensionDataUpdated = (extensionData != null);
         _entity = MoServiceImpl.CreateSmartLazyMo(entityUid);
         _isInitialized = true;
      }

      #endregion

      #region Alarm

      internal static AlarmDefinitionImpl Create(ManagedObjectReference moRef,
         VimClient client,
         Dictionary<string, object> propertyDict,
         object extensionData)
      {
         // The dictionary must hold an AlarmInfo under "info"; a missing key throws.
         AlarmInfo info = (AlarmInfo)propertyDict["info"];

         // When no view is supplied, one is assembled locally from the already-fetched info as a
         // single "info" property, which avoids another round trip to the server.
         if (extensionData == null)
         {
            extensionData = new EvteTo.Vim.Alarm(client.ConnectivityService.ViNetClient, moRef);
            DynamicProperty prop = new DynamicProperty();
            prop.Name = "info";
            prop.Val = info;

            ObjectContent objContent = new ObjectContent();
            objContent.Obj = moRef;
            objContent.PropSet = new DynamicProperty[] { prop };
            ((EvteTo.Vim.Alarm)extensionData).SetViewData(objContent, new string[] { "info" });
         }

         string entityUid = DistinguishedName.AppendRdn(
            client.ConnectionId,
            AlarmServiceImpl.GetDnKeyListNameFropApiTypeName(info.Entity.Type),
            InteropHelper.ConvertToStringId(info.Entity));

         return new AlarmDefinitionImpl(moRef, info.Name, client, entityUid, info.Description, info.Enabled, info.ActionFrequency / 60 ?? -1, (EvteTo.Vim.Alarm)extensionData);
      }
   
      internal static ManagedClassInfo ClassInfo
      {
         [DebuggerStepThrough]
         get { return s_classInfo; }
      }

      private void Initialize()
      {
         if (!_isInitialized)
         {
            // Fetching by Id yields a complete instance built by one of the other constructors.
            // Its fields, including name and entity, are copied onto this object so that existing
            // references see the full data.
            AlarmDefinitionImpl fetched = (AlarmDefinitionImpl)this.VimClient.MoService.GetMoById(this.Id);
            this._description = fetched._description;
            this._enabled = fetched._enabled;
            this._actionRepeatMinutes = fetched._actionRepeatMinutes;
            this._extensionData = fetched._extensionData;
            this._extensionDataUpdated = (fetched._extensionData != null);
            this._entity = fetched._entity;
            this._name = fetched._name;
            this._isInitialized = true;
         }
      }
      /// <summary>
      /// False only for stubs made by the Uid constructor; set to true once Initialize has copied
      /// the fetched data.
      /// </summary>
      private bool _isInitialized;
      private VIObject _entity;
      private string _description;
      private bool _enabled;
      private object _extensionData;
      private int _actionRepeatMinutes;
      /// <summary>
      /// True once _extensionData holds a view, whether supplied or fetched; ExtensionData fetches
      /// only while this is false.
      /// </summary>
      private bool _extensionDataUpdated;
      private bool _lock;
      private static readonly ManagedClassInfo s_classInfo = new ManagedClassInfo(
            "Alarm",
            typeof(AlarmDefinitionImpl),
            "Alarm",
            new Dictionary<String, ApiVersion>());

      #endregion
   }
}
