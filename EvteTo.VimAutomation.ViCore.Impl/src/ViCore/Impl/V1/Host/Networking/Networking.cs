/*
 * Models a host's virtual networking as three read-only objects: a port group, a virtual switch
 * and the host's overall network settings. Each is filled once through an internal constructor and
 * builds its Uid by appending distinguished-name parts to the host's Uid. The port group's Uid
 * chains on through the switch to the port group key. Related objects (the port group's switch,
 * the switch's or network info's host, and the host network system view) are fetched on first read
 * and cached in a field. The interop Client property looks the client up again by connection id on
 * each read. Obsolete properties write a runtime warning before returning their stored value.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using PhysicalNic = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic.PhysicalNic;
using HostVirtualNic = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic.HostVirtualNic;
using VirtualSwitch = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitch;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking
{
   /// <summary>
   /// Host port group object.
   /// </summary>
   public class VirtualPortGroupImpl : VersionedObjectImpl, VirtualPortGroupInterop
   {
      /// <summary>
      /// The connection id is kept separately from _client so the interop Client property can look
      /// up the client registered for this connection each time it is read.
      /// </summary>
      private readonly string _connectionId;
      private string _key;
      private string _name;
      private readonly string _networkSystemId;
      private readonly string _vmHostId;
      private readonly string _vmHostUid;
      private PortGroupPort[] _port;
      private string _virtualSwitchName;
      private int _vLanId;
      private readonly string _virtualSwitchId;
      private readonly string _virtualSwitchUid;
      private readonly string _uid;

      /// <summary>
      /// Cache for the VirtualSwitch property; it stays null until that property is first read.
      /// </summary>
      private VirtualSwitchBase _virtualSwitch;

      /// <summary>
      /// Used only for the lazy switch lookup; the interop Client property does not read this
      /// field.
      /// </summary>
      private VIAutomation _client;
      private readonly HostPortGroup _extensionData;

      #region public properties
      public string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      public string VirtualSwitchId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _virtualSwitchId; }
      }

      public string VirtualSwitchUid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _virtualSwitchUid; }
      }

      public VirtualSwitchBase VirtualSwitch
      {
         get
         {
            // A null field triggers the lookup, so if the service returns null the next read tries
            // the lookup again instead of caching the miss.
            if (_virtualSwitch == null)
            {
               InitializeVirtualSwitch();
            }
            return _virtualSwitch;
         }
      }

      private void InitializeVirtualSwitch()
      {
         // The lookup needs three ids (switch, host and network system) from the constructor, and
         // the cast means _client must be a VimClient or this throws InvalidCastException.
         _virtualSwitch =
            ((VimClient)_client).VirtualNetworkService.GetVirtualSwitch(_virtualSwitchId, _vmHostId, _networkSystemId);
      }

      public string Key
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _key; }
      }

      public PortGroupPort[] Port
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _port; }
      }

      public int VLanId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vLanId; }
      }

      public string VirtualSwitchName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _virtualSwitchName; }
      }

      /// <summary>
      /// The Obsolete attribute only warns at compile time; the getter also writes a runtime
      /// warning on every read before returning the id.
      /// </summary>
      [Obsolete("Access the host id through the VirtualSwitch property instead.")]
      public string VMHostId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            // Runs on every access, not once, so scripts that read this property in a loop get a
            // warning each time.
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VirtualPortGroupImpl_VMHostId_Obsolete, true);
            return _vmHostId;
         }
      }

      public string VMHostUid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostUid; }
      }

      #endregion


      /// <summary>
      /// constructor
      /// </summary>
      internal VirtualPortGroupImpl(string key,
         PortGroupPort[] port,
         int vLanId,
         string virtualSwitchName,
         string name,
         string networkSystemId,
         string vmHostId,
         string virtualSwitchId,
         VIAutomation client,
         HostPortGroup extensionData)
      {
         // The client is read for its ConnectionId in the Uid steps below, so a null client throws
         // a NullReferenceException during construction.
         _client = client;
         _key = key;
         _port = port;
         _vLanId = vLanId;
         _virtualSwitchName = virtualSwitchName;
         _name = name;
         _networkSystemId = networkSystemId;
         _vmHostId = vmHostId;
         // The three Uids must be built in this order because each appends to the previous one:
         // host Uid from the connection id and vmHostId, then switch Uid from that and
         // virtualSwitchId, then this port group's Uid from that and the key.
         _vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, StructuralType.VMHost.ToString(), vmHostId);
         _virtualSwitchId = virtualSwitchId;
         // The switch part uses virtualSwitchId, so this matches a VirtualSwitchImpl's Uid only
         // when that switch was built with the same host id and a key equal to this id.
         _virtualSwitchUid = DistinguishedName.AppendRdn(_vmHostUid, StructuralType.VirtualSwitch.ToString(), virtualSwitchId);
         _connectionId = client.ConnectionId;
         // Uses _key rather than _name, so renaming a port group does not change its Uid as long
         // as the key stays the same.
         _uid = DistinguishedName.AppendRdn(_virtualSwitchUid, StructuralType.VirtualPortGroup.ToString(), _key);
         _extensionData = extensionData;
      }

      /// <summary>
      /// Returns the name as given to the constructor, which may be null.
      /// </summary>
      public override string ToString()
      {
         return Name;
      }

      internal string NetworkSystemId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _networkSystemId; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return (VIAutomation)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      /// <summary>
      /// The underlying SDK object.
      /// </summary>
      public object ExtensionData
      {
         // Exposes the HostPortGroup passed to the constructor, typed as object; the lock and
         // unlock members below do nothing because nothing here refreshes it.
         get { return _extensionData; }
      }

      /// <summary>
      /// <see cref="EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates" />
      /// </summary>
      void ExtensionData.LockUpdates()
      {
      }

      /// <summary>
      /// <see cref="EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates" />
      /// </summary>
      void ExtensionData.UnlockUpdates()
      {
      }
   }

    /// <summary>
    /// virtual switch object.  A virtual switch is the basic object upon which Host virtual networking
    /// is constructed.  It is bridged with the underlying host's physical network.
    /// </summary>
    public class VirtualSwitchImpl : VersionedObjectImpl, VirtualSwitchInterop
    {
        /// <summary>
        /// The host or VM the switch was reached through (set by the service that lists it).
        /// </summary>
        public EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop ContextObject { get; set; }

        /// <summary>
        /// All fields except the host cache and client are readonly and set once in the
        /// constructor.
        /// </summary>
        private readonly string _connectionId;
        private readonly string _key;
        private readonly string _name;
        private readonly int _numPorts;
        private readonly int _numPortsAvailable;
        private readonly string _networkSystemId;
        private readonly string[] _nic;
        private readonly int? _mtu;
        private readonly string _uid;
        private readonly string _vmHostId;
        private readonly string _vmHostUid;
        /// <summary>
        /// Cache for the VMHost property; it stays null until that property is first read.
        /// </summary>
        private VMHost _vmHost;
        private VIAutomation _client;
        private readonly HostVirtualSwitch _extensionData;


        VIAutomation VIObjectCoreInterop.Client
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (VIAutomation)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        /// <summary>
        /// The ID of the virtual switch.
        /// </summary>
        public string Id
        {
            // Id and Key return the same value, the switch key.
            [System.Diagnostics.DebuggerStepThrough]
            get { return _key; }
        }

        /// <summary>
        /// key property
        /// </summary>
        public string Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _key; }
        }

        /// <summary>
        /// <see cref="VirtualSwitch.Name" />
        /// </summary>
        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _name; }
        }

        /// <summary>
        /// <see cref="VirtualSwitch.NumPorts" />
        /// </summary>
        public int NumPorts
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _numPorts; }
        }

        /// <summary>
        /// <see cref="VirtualSwitch.NumPortsAvailable" />
        /// </summary>
        public int NumPortsAvailable
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _numPortsAvailable; }
        }

        /// <summary>
        /// <see cref="VirtualSwitch.Nic" />
        /// </summary>
        public string[] Nic
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _nic; }
        }

        /// <summary>
        /// <see cref="VirtualSwitch.Mtu" />
        /// </summary>
        public int? Mtu
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _mtu; }
        }

        /// <summary>
        /// Id of the VMHost that contains this switch.
        /// </summary>
        public string VMHostId
        {
            get { return _vmHostId; }
        }

        /// <summary>
        /// VM host that contains this switch.
        /// </summary>
        public VMHost VMHost
        {
            get
            {
                // As with the port group's switch, a null result leaves the cache empty and the
                // next read builds the host again.
                if (_vmHost == null)
                {
                    InitializeVMHost();
                }
                return _vmHost;
            }
        }

        private void InitializeVMHost()
        {
            // Builds the host object from the host Uid composed in the constructor, not from the
            // bare host id.
            _vmHost = MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(_vmHostUid);
        }

        public string VMHostUid
        {
            get { return _vmHostUid; }
        }

        internal string NetworkSystemId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _networkSystemId; }
        }

        /// <summary>
        /// RFC1034-compliant identifier for this VI object.
        /// </summary>
        public string Uid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _uid; }
        }
        
        #region Constructor

        /// <summary>
        /// The client must not be null because its ConnectionId is read for both the connection id
        /// and the host Uid.
        /// </summary>
        internal VirtualSwitchImpl(VIAutomation client,
           string key,
           string name,
           int numPorts,
           int numPortsAvailable,
           string[] nic,
           string networkSystemId,
           int? mtu,
           string vmHostId,
           HostVirtualSwitch extensionData)
        {
            _client = client;
            _connectionId = client.ConnectionId;
            _key = key;
            _vmHostId = vmHostId;
            // The host Uid is built before the switch Uid because the switch Uid is appended to
            // it.
            _vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, StructuralType.VMHost.ToString(), vmHostId);
            _name = name;
            _numPorts = numPorts;
            _numPortsAvailable = numPortsAvailable;
            _nic = nic;
            _networkSystemId = networkSystemId;
            _mtu = mtu;
            // The switch Uid is the host Uid plus a VirtualSwitch part keyed by _key. A port group
            // built with the same host id and this key as its virtualSwitchId produces this same
            // string for its VirtualSwitchUid.
            _uid = DistinguishedName.AppendRdn(_vmHostUid, StructuralType.VirtualSwitch.ToString(), _key);
            _extensionData = extensionData;
        }
        #endregion

        public override string ToString()
        {
            // Returns the switch name, which may be null if the constructor received null.
            return Name;
        }

        #region ViExtensionData

        /// <summary>
        /// The underlying SDK object.
        /// </summary>
        public object ExtensionData
        {
            get { return _extensionData; }
        }

        /// <summary>
        /// <see cref="EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates" />
        /// </summary>
        void ExtensionData.LockUpdates()
        {
        }

        /// <summary>
        /// <see cref="EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates" />
        /// </summary>
        void ExtensionData.UnlockUpdates()
        {
        }
        #endregion
    }

        /// <summary>
   /// Physical characteristics of a VMHost's network.
   /// </summary>
   public class VMHostNetworkInfoImpl : VersionedObjectImpl, VMHostNetworkInfoInterop, EvteTo.VimAutomation.Types.VIObject
   {
      /// <summary>
      /// Apart from the host cache and client, every field is readonly and filled from the
      /// constructor arguments.
      /// </summary>
      private readonly string[] _dnsAddress;
      private readonly HostVirtualNic[] _consoleNIC;
      private readonly string _consoleGatewayDevice;
      private readonly string _consoleGateway;
      private readonly string _vmKernelGateway;
      private readonly string _vmKernelGatewayDevice;
      private readonly bool _dnsFromDhcp;
      private readonly string _domainName;
      // VMHostNetwork
      private readonly string _hostName;
      private readonly PhysicalNic[] _physicalNIC;
      private readonly string[] _searchDomain;

      private readonly HostVirtualNic[] _virtualNIC;

      private readonly VirtualSwitch[] _virtualSwitch;

      // Read-only properties of this object
      private readonly string _networkSystemId;
      private readonly string _connectionId;
     /// <summary>
     /// Reference to the host network system, converted from networkSystemId in the constructor.
     /// The VIObject Id and ExtensionData2 both use it, so they identify the network system rather
     /// than the host.
     /// </summary>
     private readonly EvteTo.Vim.ManagedObjectReference _moRef;
      private readonly string _name;
      /// <summary>
      /// Shared by all instances and filled once by the static constructor.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;
      private readonly string _uid;
      private readonly string _dnsDhcpDevice;
      private readonly string _vmHostId;
      private readonly bool? _ipv6Enabled;
      private readonly string _consoleV6Gateway;
      private readonly string _consoleV6GatewayDevice;
      private readonly string _vmKernelV6Gateway;
      private readonly string _vmKernelV6GatewayDevice;
      /// <summary>
      /// Cache for the VMHost property; it stays null until that property is first read.
      /// </summary>
      private VMHost _vmHost;
      private VIAutomation _client;
      private readonly HostNetworkInfo _extensionData;

      /// <summary>
      /// The ID of the host.
      /// </summary>
      /// <summary>
      /// The ID of the host.
      /// </summary>
      public string VMHostId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostId; }
      }

      /// <summary>
      /// VMHost object corresponding to this virtual network.
      /// </summary>
      /// <summary>
      /// VMHost object corresponding to this virtual network.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost VMHost
      {
         get
         {
            // The cache is filled only on the first read; later reads reuse the same host object.
            if (_vmHost == null)
            {
               InitializeVMHost();
            }
            return _vmHost;
         }
      }

      private void InitializeVMHost()
      {
         // Asks the inventory service for exactly one host id and takes the first result, so an
         // empty result makes the indexing throw instead of returning null.
         _vmHost = _client.InventoryService.GetVMHost(new List<string> { _vmHostId }, null, null, true, null, null, null, null, null)[0];
      }

      /// <summary>
      /// Gateway used by the host's VMkernel network interface(s).
      /// </summary>
      /// <summary>
      /// Gateway used by the host's VMkernel network interface(s).
      /// </summary>
      public string VMKernelGateway
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmKernelGateway; }
      }

      /// <summary>
      /// Device used by the host's VMkernel network interface(s).
      /// </summary>
      [Obsolete("VMKernelGatewayDevice property is deprecated and will be removed in a future release.")]
      public string VMKernelGatewayDevice
      {
          get
          {
              // Writes the obsolete warning on every read, then returns the stored device name.
              BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostNetworkInfoImpl_VMKernelGatewayDevice_Obsolete, true);
              return _vmKernelGatewayDevice;
          }
      }

      /// <summary>
      /// Gateway used by the host's console network interface(s).
      /// </summary>
      /// <summary>
      /// Gateway used by the host's console network interface(s).
      /// </summary>
      public string ConsoleGateway
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _consoleGateway; }
      }

      /// <summary>
      /// Device used by the host's console network interface(s).
      /// </summary>
      /// <summary>
      /// Device used by the host's console network interface(s).
      /// </summary>
      public string ConsoleGatewayDevice
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _consoleGatewayDevice; }
      }

      /// <summary>
      /// DNS IP addresses used by the host.
      /// </summary>
      /// <summary>
      /// DNS IP addresses used by the host.
      /// </summary>
      public string[] DnsAddress
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _dnsAddress; }
      }

      /// <summary>
      /// Value indicating whether the host uses DHCP to obtain
      /// its DNS configuration.
      /// </summary>
      /// <summary>
      /// Value indicating whether the host uses DHCP to obtain
      /// its DNS configuration.
      /// </summary>
      public bool DnsFromDhcp
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _dnsFromDhcp; }
      }

      /// <summary>
      /// The device that the host uses for its DHCP configuration.
      /// </summary>
      /// <summary>
      /// The device that the host uses for its DHCP configuration.
      /// </summary>
      public string DnsDhcpDevice
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _dnsDhcpDevice; }
      }

      /// <summary>
      /// Domain portion of the host's name.
      /// </summary>
      /// <summary>
      /// Domain portion of the host's name.
      /// </summary>
      public string DomainName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _domainName; }
      }

      /// <summary>
      /// Host portion of the name for this host.
      /// </summary>
      /// <summary>
      /// Host portion of the name for this host.
      /// </summary>
      public string HostName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _hostName; }
      }

      /// <summary>
      /// List of search domains for DNS entries that
      /// are used when resolving name entries.
      /// </summary>
      /// <summary>
      /// List of search domains for DNS entries that
      /// are used when resolving name entries.
      /// </summary>
      public string[] SearchDomain
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _searchDomain; }
      }

      /// <summary>
      /// List of virtual switches for network connections to virtual
      /// machines.
      /// </summary>
      /// <summary>
      /// List of virtual switches for network connections to virtual
      /// machines.
      /// </summary>
      [Obsolete("Use Get-VirtualSwitch cmdlet instead.")]
      public VirtualSwitch[] VirtualSwitch
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            // Each of the four obsolete collection properties below warns on every read and then
            // returns the array the constructor received.
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostNetworkInfoImpl_VirtualSwitch_Obsolete, true);
            return _virtualSwitch;
         }
      }

      /// <summary>
      /// Full configuration set for the physical network
      /// adapters.
      /// </summary>
      /// <summary>
      /// Full configuration set for the physical network
      /// adapters.
      /// </summary>
      [Obsolete("Use Get-VMHostNetworkAdapter cmdlet instead.")]
      public PhysicalNic[] PhysicalNic
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostNetworkInfoImpl_PhysicalNic_Obsolete, true);
            return _physicalNIC;
         }
      }

      /// <summary>
      /// Full configuration set for the VMKernel console interfaces.
      /// </summary>
      /// <summary>
      /// Full configuration set for the VMKernel console interfaces.
      /// </summary>
      [Obsolete("Use Get-VMHostNetworkAdapter cmdlet instead.")]
      public HostVirtualNic[] ConsoleNic
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostNetworkInfoImpl_ConsoleNic_Obsolete, true);
            return _consoleNIC;
         }
      }

      /// <summary>
      /// Full configuration set for the VMKernel virtual interfaces.
      /// </summary>
      /// <summary>
      /// Full configuration set for the VMKernel virtual interfaces.
      /// </summary>
      [Obsolete("Use Get-VMHostNetworkAdapter cmdlet instead.")]
      public HostVirtualNic[] VirtualNic
      {
         [System.Diagnostics.DebuggerStepThrough]
         get
         {
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostNetworkInfoImpl_VirtualNic_Obsolete, true);
            return _virtualNIC;
         }
      }



      /// <summary/>
      VIAutomation VIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return (VIAutomation)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      internal string NetworkSystemId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _networkSystemId; }
      }

      string EvteTo.VimAutomation.Sdk.Types.V1.VIObject.Id
      {
         // Converts the network system reference back to its string id, so this Id differs from
         // VMHostId.
         get { return InteropHelper.ConvertToStringId(_moRef); }
      }

      string EvteTo.VimAutomation.Types.VIObject.Id
      {
          // Forwards to the SDK interface's Id so both VIObject interfaces report the same value.
          get { return ((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)this).Id; }
      }

      string EvteTo.VimAutomation.Sdk.Types.V1.VIObject.Name
      {
         // The four Name implementations all return the same _name field.
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      string EvteTo.VimAutomation.Sdk.Types.V1.NamedObject.Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      string EvteTo.VimAutomation.Types.NamedObject.Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      string EvteTo.VimAutomation.Types.VIObject.Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      internal static ManagedClassInfo ClassInfo
      {
         // Exposes the static class metadata registered by the static constructor.
         get { return s_classInfo; }
      }

      public string Uid
      {
         // The Uid hangs off the host Uid supplied by the caller, not one rebuilt from the
         // connection id as in the two classes above.
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      /// <summary>
      /// Nullable, so false and "not reported" are different values.
      /// </summary>
      public bool? IPv6Enabled
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _ipv6Enabled; }
      }

      public string ConsoleV6Gateway
      {
         get { return _consoleV6Gateway; }
      }

      public string ConsoleV6GatewayDevice
      {
         get { return _consoleV6GatewayDevice; }
      }

      public string VMKernelV6Gateway
      {
         get { return _vmKernelV6Gateway; }
      }

      public string VMKernelV6GatewayDevice
      {
         get { return _vmKernelV6GatewayDevice; }
      }

      /// <summary/>
#region EMM Generated Constructors

       static VMHostNetworkInfoImpl()
       {
           // Registers the managed class this type maps to, the type itself and its structural
           // name, then adds each property path it reads, paired with an ApiVersion value.
           s_classInfo = new ManagedClassInfo("HostNetworkSystem", typeof(VMHostNetworkInfoImpl),"VMHostNetwork", new System.Collections.Generic.Dictionary<string, ApiVersion>());
           s_classInfo.Properties.Add("networkInfo", ApiVersion.Unknown);
           s_classInfo.Properties.Add("networkInfo.pnic", ApiVersion.Vi20to40);
           s_classInfo.Properties.Add("networkInfo.vswitch", ApiVersion.Vi20to40);
           s_classInfo.Properties.Add("networkInfo.ipV6Enabled", ApiVersion.Vi40);
       }

      internal VMHostNetworkInfoImpl(string vmHostId,
         string vmHostUid,
         string consoleGateway,
         string vmKernelGateway,
         string vmKernelGatewayDevice,
         string consoleGatewayDevice,
         string[] dnsAddress,
         bool dhcp,
         string dnsDhcpDevice,
         string domainName,
         string hostName,
         string[] searchDomain,
         VirtualSwitch[] virtualSwitch,
         PhysicalNic[] physicalNIC,
         HostVirtualNic[] consoleNIC,
         HostVirtualNic[] virtualNIC,
         string networkSystemId,
         bool? ipv6Enabled,
         string consoleV6Gateway,
         string consoleV6GatewayDevice,
         string vmKernelV6Gateway,
         string vmKernelV6GatewayDevice,
         VIAutomation client,
         HostNetworkInfo extensionData)
      {
         // The client must not be null because its ConnectionId is read further down.
         _client = client;
         _vmHostId = vmHostId;
         _vmKernelV6Gateway = vmKernelV6Gateway;
         _vmKernelV6GatewayDevice = vmKernelV6GatewayDevice;
         _consoleV6GatewayDevice = consoleV6GatewayDevice;
         _consoleV6Gateway = consoleV6Gateway;
         _consoleGateway = consoleGateway;
         _consoleGateway = consoleGateway;
         _vmKernelGateway = vmKernelGateway;
         _vmKernelGatewayDevice = vmKernelGatewayDevice;
         // The network system id is converted to a reference here. Changing how networkSystemId is
         // formatted therefore affects Id and the ExtensionData2 lookup, not just NetworkSystemId.
         _moRef = InteropHelper.ConvertToMoRef(networkSystemId);
         _consoleGatewayDevice = consoleGatewayDevice;
         _dnsAddress = dnsAddress;
         _dnsFromDhcp = dhcp;
        _dnsDhcpDevice = dnsDhcpDevice;
        _domainName = domainName;
        _hostName = hostName;
        _searchDomain = searchDomain;
         _virtualSwitch = virtualSwitch;
         _physicalNIC = physicalNIC;
         _consoleNIC = consoleNIC;
         _virtualNIC = virtualNIC;         
         _networkSystemId = networkSystemId;
         _connectionId = client.ConnectionId;
         _ipv6Enabled = ipv6Enabled;
         // Appends a VMHostNetwork part to the host Uid passed in, so callers must supply the same
         // vmHostUid the host itself uses for the two Uids to line up.
         _uid = DistinguishedName.AppendRdn(vmHostUid, StructuralType.VMHostNetwork.ToString(), ""); 
         _extensionData = extensionData;

      }
#endregion

#region EMM Generated Factory
      /// <summary>
      /// Factory that builds the object from a property dictionary. It requires a "networkInfo"
      /// entry holding a HostNetworkInfo; a missing key throws KeyNotFoundException and a value of
      /// another type throws InvalidCastException.
      /// </summary>
      internal static VMHostNetworkInfoImpl Create(EvteTo.Vim.ManagedObjectReference moRef, VimClient client, System.Collections.Generic.Dictionary<string, object> props, object extensionData)
      {
          var hostNetworkInfo = (HostNetworkInfo)props["networkInfo"];
          string networkSystemId = InteropHelper.ConvertToStringId(moRef);
          // The property set carries only the network system, so the host id is resolved through
          // the virtual network service before the object is built.
          string vmHostId = client.VirtualNetworkService.GetHostIdByNetworkSystemId(networkSystemId);
          // Building is delegated to the virtual network service, and its result is cast back to
          // this type, so that service must return a VMHostNetworkInfoImpl.
          return (VMHostNetworkInfoImpl)client.VirtualNetworkService.CreateVmHostNetworkInfo(vmHostId, networkSystemId, hostNetworkInfo, null);
      }
#endregion
       #region ViExtensionData

      /// <summary>
      /// The underlying SDK object.
      /// </summary>
      public object ExtensionData
      {
          get
          {
              // Writes the obsolete warning on every read, then returns the HostNetworkInfo passed
              // to the constructor.
              BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMHostNetworkInfoImpl_ExtensionData_Obsolete, true);
              return _extensionData;
          }
      }

      /// <summary>
      /// <see cref="EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates" />
      /// </summary>
      void ExtensionData.LockUpdates()
      { }

      /// <summary>
      /// <see cref="EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates" />
      /// </summary>
      void ExtensionData.UnlockUpdates()
      { }

       #endregion
        #region Managed Object extension data

        /// <summary>
        /// Lazily built view of the host network system, separate from the HostNetworkInfo held in
        /// _extensionData.
        /// </summary>
        private HostNetworkSystem _extensionData2;

        /// <summary>
        /// The flag is set only after a successful build, so a failed update leaves it false and
        /// the next read tries again.
        /// </summary>
        private bool _extensionData2Updated = false;

        /// <summary>
        /// The underlying SDK network system object.
        /// </summary>
        public object ExtensionData2
        {
            get
            {
                if (_extensionData2Updated == false)
                {
                    _extensionData2 = UpdateExtensionData2();
                    _extensionData2Updated = true;
                }
                return _extensionData2;
            }
        }

        private HostNetworkSystem UpdateExtensionData2()
        {
            // Creates the view from the connection's client and the network system reference, then
            // fills it with a server call. Each first read therefore costs one round trip.
            var extensionData = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, _moRef);
            try
            {
                extensionData.UpdateViewData();
            }
            catch (Exception ex)
            {
                // Any failure is turned into this client's error type under a fixed resource key
                // and thrown, so callers see that converted exception rather than the raw one.
                throw _client.ErrorService.ConvertRawServerException("Client20_VMHostNetworkInfoImpl_UpdateExtensionData2_ViError", ex);
            }

            return extensionData;
        }
        #endregion
        public override string ToString()
        {
            // Joins host name and domain with a colon; for HostName "esx01" and DomainName
            // "lab.local" this gives "esx01:lab.local", and a null part becomes an empty string.
            return string.Format("{0}:{1}", HostName, DomainName);
        }
    }
}
