/*
 * Wraps a distributed switch managed object that is either fully built by Create from a fetched
 * config property or created from a uid alone and filled on demand. Key, NumPorts, Mtu, Notes,
 * Datacenter, Name and ExtensionData each call Initialize first. On an uninitialized instance,
 * Initialize fetches the complete object by id through the managed object service and copies its
 * fields. The datacenter is kept as an id and turned into an object on first read. ExtensionData
 * follows the same lock-aware, fetch-once refresh as the port group.
 */
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using Datacenter = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter;
using MoServiceImpl = EvteTo.VimAutomation.ViCore.Impl.V1.Service.MoServiceImpl;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking
{
   public class DistributedSwitchImpl : VIObjectImpl,
      DistributedSwitchInterop
   {
      /// <summary>
      /// The host or VM the switch was reached through (set by the service that lists it).
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop ContextObject { get; set; }

      #region Fields
      /// <summary>
      /// False only for instances made by the uid constructor, until Initialize copies in a fully
      /// built object.
      /// </summary>
      private bool _isInitialized;
      private string _key;
      private int _numPorts;
      private string _notes;
      /// <summary>
      /// Null when the server's config is not the extended config type that carries a maximum MTU.
      /// </summary>
      private int? _mtu;
      private Datacenter _datacenter;
      private string _datacenterId;

      /// <summary>
      /// Only the whole config property is fetched; Create extracts every value it needs from it.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo = new ManagedClassInfo(
         "DistributedVirtualSwitch",
         typeof(DistributedSwitchImpl), MoTypes.DistributedSwitch,
         new Dictionary<string, ApiVersion>());
      #endregion
      #region Construction

      static DistributedSwitchImpl()
      {
         s_classInfo.Properties.Add("config", ApiVersion.AllVersions);
      }

      internal static ManagedClassInfo ClassInfo
      {
         get { return s_classInfo; }
      }
      #endregion

      #region Public properties
      public virtual string Key
      {
         get
         {
            //runs Initialize
            Initialize();
            return _key;
         }
      }

      public virtual int NumPorts
      {
         get
         {
            Initialize();
            return _numPorts;
         }
      }

      public virtual int? Mtu
      {
         get
         {
            Initialize();
            return _mtu;
         }
      }

      public virtual string Notes
      {
         get
         {
            Initialize();
            return _notes;
         }
      }

      public virtual Datacenter Datacenter
      {
         get
         {
            Initialize();
            // Initialize has run by now, so _datacenterId is set before the uid is built. The
            // result is cached.
            if (_datacenter == null)
            {
               _datacenter = InitializeDatacenter();
            }
            return _datacenter;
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

      #endregion

      #region Internal static methods
      internal static DistributedSwitchImpl Create(ManagedObjectReference moRef, VimClient client, 
         Dictionary<string, object> propertyList, object extensionData)
      {
         string datacenterId = client.VirtualNetworkService.GetDatacenterIdByDistributedNetworkId(moRef);

         // Throws KeyNotFoundException if config is absent, and InvalidCastException if it is not
         // a DVSConfigInfo.
         DVSConfigInfo configInfo = (DVSConfigInfo)propertyList["config"];
         int? mtu = null;
         if (configInfo is EvteToDVSConfigInfo)
            mtu = ((EvteToDVSConfigInfo)configInfo).MaxMtu;
         
         // Key is the switch UUID from config, and the name passes through DecodeViName before it
         // is stored.
         return new DistributedSwitchImpl(
            client, 
            moRef.ToString(),
            configInfo.Uuid,
            MoServiceImpl.DecodeViName(configInfo.Name),
            configInfo.Description,
            mtu,
            configInfo.NumPorts,
            datacenterId,
            (DistributedVirtualSwitch)extensionData);
      }
      #endregion

      #region Constructors
      /// <summary>
      /// Id is the DistributedSwitch RDN value taken from the uid, and the client is the one
      /// registered for the uid's connection. Name is null, and the other fields stay unset until
      /// Initialize.
      /// </summary>
      internal DistributedSwitchImpl(string uid)
         : base(DistinguishedName.GetRdnValue(uid, MoTypes.DistributedSwitch), null, MoTypes.DistributedSwitch,
         ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(
         DistinguishedName.GetConnectionDn(uid)))
      {
         _isInitialized = false;
      }

      /// <summary>
      /// Instances from this constructor are complete, so Initialize never refetches them.
      /// </summary>
      internal DistributedSwitchImpl(VIAutomation client, string id, 
         string key, string name, string notes, int? mtu,
         int numPorts, string datacenterId, DistributedVirtualSwitch extensionData)
         : base(id, name, MoTypes.DistributedSwitch, client)
      {
         _key = key;
         _mtu = mtu;
         _notes = notes;
         _numPorts = numPorts;
         _datacenterId = datacenterId;
         _extensionData = extensionData;
         _isInitialized = true;
      }
      #endregion

      #region Private methods

      private Datacenter InitializeDatacenter()
      {
         string datacenterUid = DistinguishedName.AppendRdn(_connectionId, MoTypes.Datacenter, _datacenterId);
         return MoServiceImpl.CreateSmartLazyMo<DatacenterInterop>(datacenterUid);
      }
      #region ExtensionData
      DistributedVirtualSwitch _extensionData;
      bool _extensionDataUpdated;
      public virtual object ExtensionData
      {
         get
         {
            // Runs before the lock so a uid-built switch first receives the fetched object's
            // extension data as its seed.
            Initialize();
            lock (this)
            {
               // Even after Initialize copied in data, one refresh still happens on the first
               // unlocked read, because _extensionDataUpdated is not copied.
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
      /// Set by LockUpdates and cleared by UnlockUpdates; while true, ExtensionData keeps its
      /// current value.
      /// </summary>
      bool _lock;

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

      /// <summary>
      /// Creates a fresh view object on this switch's reference and fills it from the server.
      /// Failures are rethrown as the error service's converted error under this class's message
      /// key.
      /// </summary>
      protected DistributedVirtualSwitch UpdateExtensionData()
      {
         EvteTo.Vim.VimClient vimClient = VimClient.ConnectivityService.ViNetClient;
         DistributedVirtualSwitch obj = new DistributedVirtualSwitch(vimClient, MoRef);
         try
         {
            obj.UpdateViewData();
         }
         catch (System.Exception e)
         {
            throw VimClient.ErrorService.ConvertRawServerException("Client20_DistributedSwitchImpl_UpdateExtensionData_ViError", e);
         }
         return obj;
      }
      #endregion/ExtensionData

      /// <summary>
      /// Example: an instance built from a uid holds only Id. The first Key read fetches the object
      /// with that Id, which must be a DistributedSwitchImpl or the cast throws. It then copies
      /// key, MTU, notes, port count, datacenter id, extension data and name, and later reads skip
      /// the fetch. ContextObject is not copied.
      /// </summary>
      private void Initialize()
      {
         if (!_isInitialized)
         {
            DistributedSwitchImpl info =
               (DistributedSwitchImpl)VimClient.MoService.GetMoById(this.Id);
            _key = info._key;
            _mtu = info._mtu;
            _notes = info._notes;
            _numPorts = info._numPorts;
            _datacenterId = info._datacenterId;
            _extensionData = info._extensionData;
            _name = info._name;
            _isInitialized = true;
         }
      }
      #endregion
   }
}
