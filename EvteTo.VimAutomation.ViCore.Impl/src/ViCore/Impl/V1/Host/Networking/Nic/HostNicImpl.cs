using System.Diagnostics;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic
{
   /// <summary>
   /// Representation of a host nic
   /// </summary>
   public class HostNicImpl : VersionedObjectImpl, HostNicInterop
   {
      #region Constructors

      /// <summary>
      /// Constructor for HostNicInterop class
      /// </summary>
      /// <param name="id">Host nic id</param>
      /// <param name="uidDistinguishedNameKey">HostNic distinguished name</param>
      /// <param name="deviceName">Host nic name</param>
      /// <param name="mac">MAC address</param>
      /// <param name="dhcpEnabled">True if DHCP is enabled</param>
      /// <param name="ip">IP address</param>
      /// <param name="subnetMask">Subnet mask</param>
      /// <param name="hostId">Host id where this nic belongs</param>
      /// <param name="hostNetworkSystemId">Host network system id</param>
      /// <param name="client">API client</param>
      ///<param name="extensionData">host nic neighbors information</param>
      internal HostNicImpl(string id, string uidDistinguishedNameKey, string deviceName, string mac, bool dhcpEnabled,
         string ip, string subnetMask, string hostId, string hostNetworkSystemId, VIAutomation client,
         object extensionData)
      {
         _client = client;

         _id = id;

         _vmHostId = hostId;
         // The host UID is built from the connection id and the host id. The nic UID at the end of
         // the constructor depends on it, so it must be set first.
         _vmHostUid = Sdk.Types.V1.DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", hostId);
         _deviceName = deviceName;
         _ip = ip;
         _mac = mac;
         _subnetMask = subnetMask;
         _dhcpEnabled = dhcpEnabled;
         _hostNetworkSystemId = hostNetworkSystemId;
         _connectionId = client.ConnectionId;

         // The nic UID nests under the host UID with the subclass's key as the RDN type. Console,
         // kernel and physical nics with the same id therefore get different UIDs.
         _uid = Sdk.Types.V1.DistinguishedName.AppendRdn(_vmHostUid, uidDistinguishedNameKey, id);

         _extensionData = extensionData;
      }

      #endregion

      #region Properties

      private readonly VIAutomation _client;

      /// <summary>
      /// The connection id is kept so the Client property can look the client up again through the
      /// client manager, rather than returning the client passed in.
      /// </summary>
      private readonly string _connectionId;

      private readonly object _extensionData;

      private readonly string _id;
      /// <summary>
      /// Host nic id
      /// </summary>
      public string Id
      {
            [DebuggerStepThrough]
            get { return _id; }
      }

      private readonly string _vmHostId;

      /// <summary>
      /// VMHost ID
      /// </summary>
      public string VMHostId
      {
            [DebuggerStepThrough]
            get { return _vmHostId; }
      }

      private VMHost _vmHost; // host

      /// <summary>
      /// VM host
      /// </summary>
      public VMHost VMHost
      {
          get
            {
                // Loaded lazily and cached once set. Reading it costs a server call the first
                // time.
                if (_vmHost == null)
                {
                     InitializeVMHost(); 
                }                
                return _vmHost;
            }
      }

      private readonly string _vmHostUid;

      /// <summary>
      /// VMHost uid
      /// </summary>
      public string VMHostUid
      {
            [DebuggerStepThrough]
            get { return _vmHostUid; }
      }

      private readonly string _deviceName;

      /// <summary>
      /// Host nic device name
      /// </summary>
      public string DeviceName
        {
            [DebuggerStepThrough]
            get { return _deviceName; }
      }

      private readonly string _mac;

      /// <summary>
      /// MAC address
      /// </summary>
      public string Mac
        {
            [DebuggerStepThrough]
            get { return _mac; }
      }

      private readonly bool _dhcpEnabled;

      /// <summary>
      /// DHCP enabled flag
      /// </summary>
      public bool DhcpEnabled
        {
            [DebuggerStepThrough]
            get { return _dhcpEnabled; }
      }

      private readonly string _ip;

      /// <summary>
      /// IP address
      /// </summary>
      public string IP
        {
            [DebuggerStepThrough]
            get { return _ip; }
      }

      private readonly string _subnetMask;

      /// <summary>
      /// Subnet mask
      /// </summary>
      public string SubnetMask
        {
            [DebuggerStepThrough]
            get { return _subnetMask; }
      }

      private readonly string _hostNetworkSystemId;

      /// <summary>
      /// Host network system id
      /// </summary>
      internal string HostNetworkSystemId
      {
            [DebuggerStepThrough]
            get { return _hostNetworkSystemId; }
        }

      /// <summary>
      /// MoRef to Host network system
      /// </summary>
      internal EvteTo.Vim.ManagedObjectReference HostNetworkSystemMoRef
        {
            // Converts on every read. No MoRef is cached.
            [DebuggerStepThrough]
            get { return InteropHelper.ConvertToMoRef(_hostNetworkSystemId); }
      }

      /// <summary>
      /// Host nic UID
      /// </summary>
      private readonly string _uid;
      /// <summary>
      /// The object UID
      /// </summary>
      public virtual string Uid
      {
            [DebuggerStepThrough]
            get { return _uid; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         [DebuggerStepThrough]
         get {
             // return the client from its ConnectionId
             return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }
      
      /// <summary>
      /// Nic name
      /// </summary>
      public string Name
      {
         get { return DeviceName; }
      }
      
      private void InitializeVMHost()
      {
         // Indexes the first result directly. An empty result throws instead of leaving the host
         // null.
         _vmHost = _client.InventoryService.GetVMHost(new List<string>(new string[] { VMHostId }), null,null,true,null,null,null,null,null)[0];
      }
        /// <summary>
        /// Gets the extension data.
        /// </summary>
        public object ExtensionData
        {
            get { return _extensionData; }
        }

        /// <summary>
        /// Locks updates for ExtensionData
        /// </summary>
        void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates()
        {
        }

        /// <summary>
        /// Unlocks updates for ExtensionData
        /// </summary>
        void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates()
        {
        }
        #endregion

      #region Public methods

      /// <summary>
      /// Returns the host nic name in text form.
      /// </summary>
      /// <returns>The host nic name</returns>
      public override string ToString()
      {
         return Name;
      }

      #endregion
     }
}
