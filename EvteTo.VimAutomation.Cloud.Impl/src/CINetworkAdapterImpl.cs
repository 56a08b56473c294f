namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using System.Net;
   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Cloud.Views;

   internal class CINetworkAdapterImpl : CIObjectCoreImpl, CINetworkAdapterInterop
   {
      private readonly NetworkConnection _extensionData;
      private readonly CIClientImpl _client;

      private readonly string _name;

      private readonly string _macAddress;

      private readonly IPAddressAllocationMode _ipAddressAllocationMode;

      /// <summary>
      /// VAppNetwork This network adapter is connected to.
      /// </summary>
      private readonly CIVAppNetwork _vAppNetwork;

      private readonly bool _connected;
      private readonly int _index;
      private readonly bool _primary;
      private readonly CIVM _vm;
      private readonly IPAddress _ipAddress;
      private readonly IPAddress _externalIPAddress;
      private readonly string _id;

      public CINetworkAdapterImpl(string macAddress, IPAddressAllocationMode ipAddressAllocationMode, CIVAppNetwork vAppNetwork, bool connected, int index, bool primary, CIVM vm, IPAddress ipAddress, IPAddress externalIPAddress, NetworkConnection extensionData, CIClientImpl client)
         : base(client)
      {
         // The id is the VM id plus the adapter index, so adapter 2 of VM "vm-7" gets "vm-7-2".
         // This stays stable across reads as long as the index does not change.
         _id = string.Format("{0}-{1}", vm.Id, index);
         // Prefixing the connection id keeps adapters with equal ids on different connections from
         // sharing a Uid and comparing equal.
         _uid = DistinguishedName.AppendRdn(client.ConnectionId, "CINetworkAdapter", _id);
         // The display name is derived from the index, for example "Network adapter 0", and is
         // returned by ToString.
         _name = string.Format("Network adapter {0}", index);
         _macAddress = macAddress;
         _ipAddressAllocationMode = ipAddressAllocationMode;
         _vAppNetwork = vAppNetwork;
         _connected = connected;
         _index = index;
         _primary = primary;
         _vm = vm;
         _ipAddress = ipAddress;
         _externalIPAddress = externalIPAddress;
         // The raw network connection data is kept and exposed as ExtensionData.
         _extensionData = extensionData;
         _client = client;
      }

      /// <summary>
      /// Extension data.
      /// </summary>
      public object ExtensionData { get { return _extensionData; } }

      /// <summary>
      /// Gets the MAC address.
      /// </summary>
      public string MACAddress { get { return _macAddress;} }

      /// <summary>
      /// Gets the IP Address Allocation mode.
      /// </summary>
      public IPAddressAllocationMode IPAddressAllocationMode
      {
         get { return _ipAddressAllocationMode;}
      }

      /// <summary>
      /// Network to which this network adapter is mapped to.
      /// </summary>
      public CIVAppNetwork VAppNetwork
      {
         get { return _vAppNetwork; }
      }

      /// <summary>
      /// True if this nic is currently connected-on, otherwise false.
      /// </summary>
      public bool Connected
      {
         get { return _connected; }
      }

      /// <summary>
      /// The index of the network interface card.
      /// </summary>
      public int Index
      {
         get { return _index; }
      }

      /// <summary>
      /// True if this is the primary NIC otherwise false.
      /// </summary>
      public bool Primary
      {
         get { return _primary; }
      }

      /// <summary>
      /// Gets the VM object that encapsulates this network adapter.
      /// </summary>
      public CIVM VM
      {
         get { return _vm; }
      }

      /// <summary>
      /// Gets the IP Address of this Network Adapter.
      /// </summary>
      public IPAddress IPAddress
      {
         get { return _ipAddress; }
      }

      /// <summary>
      /// Gets the External IP Address of this Network Adapter.
      /// </summary>
      public IPAddress ExternalIPAddress
      {
         get { return _externalIPAddress; }
      }

      /// <summary>
      /// Human readable representation of this object.
      /// </summary>
      /// <returns>Human readable string.</returns>
      public override string ToString()
      {
         return _name;
      }
   }
}
