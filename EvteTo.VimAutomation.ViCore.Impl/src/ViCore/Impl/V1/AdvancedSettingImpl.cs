/*
 * Represents one read-only advanced setting (name, value, description and optional type) tied to
 * the entity that owns it. The constructor builds the setting's Id from the type and name, and
 * nests its Uid under the owning entity's Uid. When the entity id equals the connection id, the
 * setting belongs to the server itself and the owner is resolved right away. Otherwise Entity
 * resolves the owner on first read: it parses the entity id as a managed object reference and
 * picks a lazy proxy for a cluster, datastore cluster, host or virtual machine.
 */
using System;
using System.Diagnostics;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.Vim;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;

using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   internal class AdvancedSettingImpl
      : VIObjectImpl, AdvancedSettingInterop, AdvancedSetting
   {
      #region Members

      private readonly string _id;
      private readonly string _uid;
      private readonly object _value;
      private readonly string _description;
      private readonly string _entityUId;
      private readonly string _entityId;
      private readonly AdvancedSettingType? _type = null;
      private VIObject _entity;

      public override string Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      #endregion

      #region Constructors

      internal AdvancedSettingImpl(
         String name,
         String description,
         Object value,
         String entityId,
         String entityUId,
         AdvancedSettingType? type,
         VIAutomation client)
         : base(client.ConnectionId, name, "AdvancedSetting", client)
      {
         // The Id joins the type and name, so a setting N of type T gets the Id "TSetting-N". The
         // Uid then appends that Id as an AdvancedSetting RDN under the entity Uid.
         _id = String.Format("{0}Setting-{1}", type.ToString(), name);
         _uid = DistinguishedName.AppendRdn(entityUId, "AdvancedSetting", _id);
         _name = name;
         _entityId = entityId;
         _entityUId = entityUId;
         _value = value;
         _description = description;
         _type = type;

         // Server-level settings use the connection id as their entity id. In that case the server
         // object comes from the client manager, and Entity never has to resolve it later.
         if (entityId == _connectionId)
         {
            _entity = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId);
         }
      }

      #endregion

      #region AdvancedSetting members

      public Object Value
      {
         [DebuggerStepThrough]
         get { return _value; }
      }

      public String Description
      {
         [DebuggerStepThrough]
         get { return _description; }
      }

      public AdvancedSettingType? Type
      {
         [DebuggerStepThrough]
         get { return _type; }
      }

      public VIObject Entity
      {
         get 
         {
            // InitializeEntity can leave the field null, for an empty entity id or an unrecognised
            // type. In that case each read retries the lookup and returns null.
            if (_entity == null)
            {
               InitializeEntity();
            }

            return _entity;
         }
      }
      #endregion

      #region VIObject members

      public override String Id
      {
         [DebuggerStepThrough]
         get { return _id; }
      }

      public override String ToString()
      {
         // Renders "name:value"; a null value gives just "name:".
         return String.Format("{0}:{1}", _name, _value != null ? _value.ToString() : String.Empty);
      }

      #endregion

      #region Private methods
      
      private void InitializeEntity()
      {
         if(!String.IsNullOrEmpty(_entityId))
         {
            ManagedObjectReference entityRef = new ManagedObjectReference(_entityId);
            // Only these four managed object types are mapped. The proxy is built from the stored
            // entity Uid; the parsed reference is used only to read the type.
            if (entityRef.Type == ClusterImpl.ClassInfo.TypeName)
            {
               _entity = MoServiceImpl.CreateSmartLazyMo<ClusterInterop>(_entityUId);
            }
            else if (entityRef.Type == DatastoreClusterImpl.ClassInfo.TypeName)
            {
               _entity = MoServiceImpl.CreateSmartLazyMo<DatastoreClusterInterop>(_entityUId);
            }
            else if (entityRef.Type == VMHostImpl.ClassInfo.TypeName)
            {
               _entity = MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(_entityUId);
            }
            else if (entityRef.Type == VirtualMachineImpl.ClassInfo.TypeName)
            {
               _entity = MoServiceImpl.CreateSmartLazyMo<VirtualMachineInterop>(_entityUId);
            }
         }
      }
      #endregion
   }
}
