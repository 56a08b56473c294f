/*
 * Wraps a distributed port group managed object as an inventory object. Create reads a property
 * list fetched with the property names registered in the static constructor. It also asks the
 * virtual network service for the owning datacenter id and for the port binding matching the
 * group's type, then hands everything to the constructor. The switch and datacenter are kept as
 * ids and become objects only when first read. ExtensionData starts from the object given to
 * Create and, unless updates are locked, is replaced once by a fresh server fetch on first read.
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
   public class DistributedPortGroupImpl : VIObjectImpl,
      DistributedPortGroupInterop
   {
      #region Fields

      private string _key;
      /// <summary>
      /// Kept as text; InitializeVirtualSwitch joins it with the connection id to form the switch
      /// uid.
      /// </summary>
      private readonly string _virtualSwitchId;
      private readonly int _numPorts;
      private readonly string _notes;
      private Datacenter _datacenter;
      private readonly string _datacenterId;

      private VirtualSwitchBase _virtualSwitch;

      private DistributedPortGroupPortBinding _portBinding;

      /// <summary>
      /// Names the server type, the implementing class and the inventory type. Its property list
      /// starts empty and is filled by the static constructor with the same six properties Create
      /// reads.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo = new ManagedClassInfo(
                                              "DistributedVirtualPortgroup",
                                              typeof(DistributedPortGroupImpl), MoTypes.DistributedPortgroup,
                                              new Dictionary<string, ApiVersion>());

      #endregion

      #region Construction

      static DistributedPortGroupImpl()
      {
         s_classInfo.Properties.Add("key", ApiVersion.AllVersions);
         s_classInfo.Properties.Add("name", ApiVersion.AllVersions);
         s_classInfo.Properties.Add("config.type", ApiVersion.AllVersions);
         s_classInfo.Properties.Add("config.numPorts", ApiVersion.AllVersions);
         s_classInfo.Properties.Add("config.description", ApiVersion.AllVersions);
         s_classInfo.Properties.Add("config.distributedVirtualSwitch", ApiVersion.AllVersions);
      }

      internal static ManagedClassInfo ClassInfo
      {
         get { return s_classInfo; }
      }

      #endregion

      #region Public propeties

      public VirtualSwitchBase VirtualSwitch
      {
         get 
         {
            // Built on first read and cached, so later reads return the same object.
            if (_virtualSwitch == null)
            {
               InitializeVirtualSwitch();
            }

            return _virtualSwitch;
         }
      }

      public string Key { get { return _key; } }
      public string Notes { get { return _notes; } }
      public int NumPorts { get { return _numPorts; } }

      public Datacenter Datacenter
      {
         get
         {
            if (_datacenter == null)
            {
               InitializeDatacenter();
            }

            return _datacenter;

         }
      }
      
      public DistributedPortGroupPortBinding PortBinding { get { return _portBinding; } }
      #endregion

      #region Internal static methods
      internal static DistributedPortGroupImpl Create(ManagedObjectReference moRef, VimClient client,
         Dictionary<string, object> propertyList, object extensionData)
      {
         // The datacenter id is looked up separately because it is not among the fetched
         // properties.
         string datacenterId = client.VirtualNetworkService.GetDatacenterIdByDistributedNetworkId(moRef);

         // Reading by indexer throws KeyNotFoundException if config.type, key, name,
         // config.numPorts or config.distributedVirtualSwitch is absent. Only config.description
         // is optional; when it is missing, Notes is null.
         DistributedVirtualPortgroupPortgroupType type = 
            CommonUtil.ConvertEnumNameBased<DistributedVirtualPortgroupPortgroupType>(propertyList["config.type"]);
         string notes = propertyList.ContainsKey("config.description") 
            ? (string) propertyList["config.description"] 
            : null;

         // Key and name must be strings and config.numPorts a boxed int, or the casts throw.
         // extensionData must be a DistributedVirtualPortgroup or null.
         return new DistributedPortGroupImpl(
            moRef.ToString(),
            (string) propertyList["key"],
            (string) propertyList["name"],
            (int) propertyList["config.numPorts"],
            propertyList["config.distributedVirtualSwitch"].ToString(),
            datacenterId,
            notes,
            client.VirtualNetworkService.GetPortBindingFromDistributedPortGroupType(type),
            client,
            (DistributedVirtualPortgroup) extensionData);
      }
      #endregion

      #region Constructors

      internal DistributedPortGroupImpl(string id, string key, string name, int numPorts, string virtualSwitchId, 
         string datacenterId, string notes, DistributedPortGroupPortBinding portBinding,
         VIAutomation client, DistributedVirtualPortgroup extensionData)
         : base(id, name, MoTypes.DistributedPortgroup, client)
      {
         _key = key;
         _virtualSwitchId = virtualSwitchId;
         _datacenterId = datacenterId;
         _notes = notes;
         _numPorts = numPorts;
         _portBinding = portBinding;
         _extensionData = extensionData;
      }

      #endregion

      #region Private methods

      private void InitializeDatacenter()
      {    
         // The uid joins the connection id with a Datacenter RDN carrying _datacenterId. The
         // datacenter object is created from that uid alone, and no datacenter data is read here.
         string datacenterUid = DistinguishedName.AppendRdn(_connectionId, MoTypes.Datacenter, _datacenterId);
         _datacenter = MoServiceImpl.CreateSmartLazyMo<DatacenterInterop>(datacenterUid);
      }

      private void InitializeVirtualSwitch()
      {
         string virtualSwitchUid = DistinguishedName.AppendRdn(_connectionId, MoTypes.DistributedSwitch, _virtualSwitchId);
         _virtualSwitch = MoServiceImpl.CreateSmartLazyMo<DistributedSwitchInterop>(virtualSwitchUid);
      }

      #region ExtensionData
      
      /// <summary>
      /// Seeded by the constructor. _extensionDataUpdated records that the one server refresh has
      /// replaced it.
      /// </summary>
      DistributedVirtualPortgroup _extensionData;
      bool _extensionDataUpdated;

      public object ExtensionData
      {
         get
         {
            // Locking on the instance makes check, fetch and set atomic with LockUpdates and
            // UnlockUpdates, so two readers cannot both fetch.
            lock (this)
            {
               // While updates are locked, the seeded object is returned unchanged and the refresh
               // waits for a later unlocked read.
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
      /// Set by LockUpdates and cleared by UnlockUpdates; while true, ExtensionData does not
      /// contact the server.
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
      /// Builds a new view object on the same managed object reference and fills it from the
      /// server. Any failure is rethrown as the error the error service converts under this class's
      /// message key, so callers see that error instead of the raw exception.
      /// </summary>
      protected DistributedVirtualPortgroup UpdateExtensionData()
      {
         EvteTo.Vim.VimClient vimClient = VimClient.ConnectivityService.ViNetClient;
         DistributedVirtualPortgroup obj = new DistributedVirtualPortgroup(vimClient, MoRef);
         try
         {
            obj.UpdateViewData();
         }
         catch (System.Exception e)
         {
            throw VimClient.ErrorService.ConvertRawServerException("Client20_DistributedPortGroupImpl_UpdateExtensionData_ViError", e);
         }
         return obj;
      }
      #endregion/ExtensionData

      #endregion
   }
}
