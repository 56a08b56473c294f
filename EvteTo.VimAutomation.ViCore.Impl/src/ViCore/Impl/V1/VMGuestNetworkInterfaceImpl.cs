using System;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Read-only snapshot of one guest network interface; the VM and network adapter are looked up
   /// on first access rather than when the object is built.
   /// </summary>
   public class VMGuestNetworkInterfaceImpl : VersionedObjectImpl, VMGuestNetworkInterfaceInterop
   {
      #region Constructors

      internal VMGuestNetworkInterfaceImpl(string defaultGateway,
            DhcpPolicy? dnsPolicy, string[] dns, DhcpPolicy? winsPolicy, string[] wins, string ip, DhcpPolicy ipPolicy,
            string name, string networkAdapterId, string subnetMask, string description, string vmId,
            string mac, string routeInterfaceId, VIAutomation client)
      {
         _defaultGateway = defaultGateway;
         _dnsPolicy = dnsPolicy;
         _dns = dns;
         _winsPolicy = winsPolicy;
         _wins = wins;
         _ip = ip;
         _ipPolicy = ipPolicy;
         _name = name;
         _networkAdapterId = networkAdapterId;
         _subnetMask = subnetMask;
         _description = description;
         _vmId = vmId;
         _mac = mac;
         _routeInterfaceId = routeInterfaceId;
         _client = client;
      }

      #endregion

      #region VMGuestNetworkInterface members

      /// <summary>
      /// Gets the reference to the virtual machine the guest network interface belongs to.
      /// </summary>
      public string VMId
      {
         get
         {
            return _vmId;
         }
      }

      /// <summary>
      /// Gets the virtual machine the guest network interface belongs to.
      /// </summary>
      public Types.V1.Inventory.VirtualMachine VM
      {
         get
         {
            // Nothing records that a lookup was made, so a lookup that returns null is repeated on
            // every read.
            if (_vm == null)
            {
               InitializeVM();
            }

            return _vm;
         }
      }

      /// <summary>
      /// Initializes the VM property if that hasn't been initialized.
      /// </summary>
      private void InitializeVM()
      {
         // Takes the first result and assumes the inventory returns at least one VM for this id;
         // an empty result throws instead of giving null.
         _vm = _client.InventoryService.GetVM(new string[] { _vmId }, null, null, null, false, null)[0];
      }

      /// <summary>
       /// Gets the network adapter the guest network interface belongs to.
      /// </summary>
      public NetworkAdapter NetworkAdapter
      {
         get
         {
            if (!_networkAdapterInitialized)
            {
               // The flag is set before the lookup so that a missing match is remembered and the
               // lookup is not repeated; NetworkAdapter then stays null. If the lookup throws, the
               // flag is already set and later reads return null without retrying.
               _networkAdapterInitialized = true;
               InitializeNetworkAdapter();
            }
            return _networkAdapter;
         }
      }

      /// <summary>
      /// Initializes the NetworkAdapter property if that hasn't been initialized.
      /// </summary>
      private void InitializeNetworkAdapter()
      {
         // get the list of network adapters
         var virtualNetworkAdapters = _client.VirtualDeviceService.GetVirtualNetworkAdapter(new[] {VM.Uid}, null, null, null);

         // select the one that matches the criteria
         foreach (NetworkAdapter networkAdapter in virtualNetworkAdapters)
         {
            // compare based on the guest network interface id
            if (networkAdapter.Id == NetworkAdapterId)
            {
               // Adapters are matched by exact Id string equality, and the first match wins.
               _networkAdapter = networkAdapter;
               break;
            }
         }
      }

      /// <summary>
      /// Gets the subnet mask of the guest network interface.
      /// </summary>
      public string SubnetMask
      {
         get
         {
            return _subnetMask;
         }
      }

      /// <summary>
      /// Gets the reference to the network adapter for which the guest network interface belongs to.
      /// </summary>
      [Obsolete("Use NetworkAdapterId instead", false)]
      public string NicId
      {
         get
         {
            // Every read writes the obsolete warning, so it goes on being shown for as long as
            // callers use this property.
            EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(Resources.Strings.Client20_VMGuestNetworkInterface_NicId_Obsolete, true);
            return _networkAdapterId;
         }
      }

      /// <summary>
      /// Gets the reference to the network adapter for which the guest network interface belongs to.
      /// </summary>
      public string NetworkAdapterId
      {
         get
         {
            return _networkAdapterId;
         }
      }

      /// <summary>
      /// Gets the name of the guest network interface.
      /// </summary>
      public string Name
      {
         get
         {
            return _name;
         }
      }

      /// <summary>
      /// Gets the IP policy of the guest network interface.
      /// </summary>
      public DhcpPolicy IPPolicy
      {
         get
         {
            return _ipPolicy;
         }
      }

      /// <summary>
      /// Gets the IP address of the guest network interface.
      /// </summary>
      public string Ip
      {
         get
         {
            return _ip;
         }
      }

      /// <summary>
      /// Gets the IP addresses of the DNS servers for the guest network interface.
      /// </summary>
      public string[] Dns
      {
         get
         {
            return _dns;
         }
      }

      /// <summary>
      /// Gets the IP address of the default gateway for the guest network interface.
      /// </summary>
      public string DefaultGateway
      {
         get
         {
            return _defaultGateway;
         }
      }

      /// <summary>
      /// Gets the description of the guest network interface.
      /// </summary>
      public string Description
      {
         get
         {
            return _description;
         }
      }

      /// <summary>
      /// Gets the MAC address of the guest network interface.
      /// </summary>
      /// <remarks>
      /// MAC address is a 'colon'-separated name-value map. MAC addresses are obtained from all the network adapter guest network interfaces.
      /// </remarks>
      public string Mac
      {
         get
         {
            return _mac;
         }
      }

      /// <summary>
      /// Gets the Route interface reference for which the guest network interface belongs to.
      /// </summary>
      /// <remarks>
      /// The Route Interface reference is the format of "&lt;&lt;the object ID of the NetworkAdapter that created the interface&gt;&gt;-route". 
      /// This is obtained from only those network adapter guest network interfaces for which routes could be determined. 
      /// </remarks>
      public string RouteInterfaceId
      {
         get
         {
            return _routeInterfaceId;
         }
      }

      /// <summary>
      /// Gets the DNS network policy for the guest network interface.
      /// </summary>
      public DhcpPolicy? DnsPolicy
      {
         get
         {
            return _dnsPolicy;
         }
      }

      /// <summary>
      /// Gets the WINS network policy for the guest network interface.
      /// </summary>
      public DhcpPolicy? WinsPolicy
      {
         get
         {
            return _winsPolicy;
         }
      }

      /// <summary>
      /// Gets the IP addresses of the WINS servers for the guest network interface.
      /// </summary>
      public string[] Wins
      {
         get
         {
            return _wins;
         }
      }

      #endregion

      #region VIObjectCore members

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
            return _client;
         }
      }

      public string Uid
      {
         get
         {
            // The uid is rebuilt on every read from the connection, VM id and interface name, so
            // two interfaces with the same name on one VM get the same uid.
            return EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(
               _client.ConnectionId,
               "VMGuestNetworkInterface",
               string.Format("{0}-{1}", VMId, Name));
         }
      }
      #endregion

      #region Object members

      /// <summary>
      /// Returns a string that represents the current VMGuestNetworkInterface.
      /// </summary>
      public override string ToString()
      {
         return Name;
      }

      #endregion

      #region Private members

      private readonly string _defaultGateway;
      private readonly string _description;
      private readonly DhcpPolicy? _dnsPolicy;
      private readonly string[] _dns;
      private readonly DhcpPolicy? _winsPolicy;
      private readonly string[] _wins;
      private readonly string _ip;
      private readonly DhcpPolicy _ipPolicy;
      private readonly string _name;
      private readonly string _networkAdapterId;
      private readonly string _subnetMask;

      private readonly string _vmId;
      private readonly VIAutomation _client;

      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine _vm;

      private NetworkAdapter _networkAdapter;
      /// <summary>
      /// Kept apart from the adapter field because null is a valid result once the lookup has run.
      /// </summary>
      private bool _networkAdapterInitialized;

      private readonly string _mac;
      private readonly string _routeInterfaceId;
      #endregion
   }
}
