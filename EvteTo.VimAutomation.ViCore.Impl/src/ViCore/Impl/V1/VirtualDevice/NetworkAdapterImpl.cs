/*
 * Builds a network adapter view from a virtual Ethernet card. The constructor reads the card's
 * backing to find a network name. For a distributed port backing it turns the portgroup key into a
 * readable portgroup name through a lookup dictionary. Wake-on-LAN, MAC address and adapter type
 * come straight from the card or a shared service, and the base class supplies the device name
 * used by ToString.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   /// <summary>
   /// NetworkAdapter property implementation.
   /// </summary>
   internal class NetworkAdapterImpl : VirtualDeviceImpl, NetworkAdapterInterop
   {
      readonly string _macAddress;
      readonly bool _wakeOnLanEnabled;
      /// <summary>
      /// Standard backings give their device name here. Distributed backings give the portgroup
      /// name when the lookup succeeds, else the raw portgroup key. Any other backing, or a
      /// distributed one with no port or key, leaves this null.
      /// </summary>
      readonly string _networkName;
      readonly VirtualNetworkAdapterType _type;

      public string MacAddress
      {
         [DebuggerStepThrough]
         get { return _macAddress; }
      }

      public bool WakeOnLanEnabled
      {
         [DebuggerStepThrough]
         get { return _wakeOnLanEnabled; }
      }

      public string NetworkName
      {
         [DebuggerStepThrough]
         get { return _networkName; }
      }

      public VirtualNetworkAdapterType Type
      {
         [DebuggerStepThrough]
         get { return _type; }
      }

      /// <summary>
      /// The dictionary is keyed by portgroup key and may be null, in which case keys are kept as
      /// names.
      /// </summary>
      internal NetworkAdapterImpl(VirtualEthernetCard nic, Dictionary<string, DistributedPortGroupImpl> dvPortgroupList, string parentId, VimClient client)
         : base(nic, parentId, "NetworkAdapter", client)
      {
         var backing = nic.Backing;
         if (backing is VirtualEthernetCardNetworkBackingInfo)
         {
            _networkName = ((VirtualEthernetCardNetworkBackingInfo)backing).DeviceName;
         }
         else if (backing is VirtualEthernetCardDistributedVirtualPortBackingInfo &&
            ((VirtualEthernetCardDistributedVirtualPortBackingInfo)backing).Port != null &&
            ((VirtualEthernetCardDistributedVirtualPortBackingInfo)backing).Port.PortgroupKey != null)
         {
            _networkName = ((VirtualEthernetCardDistributedVirtualPortBackingInfo)backing).Port.PortgroupKey;
            // A null dictionary or an empty key skips the lookup. For example, if key K maps to a
            // portgroup, the name becomes that portgroup's Name; if K is absent, K itself stays
            // the name.
            if (dvPortgroupList != null && !string.IsNullOrEmpty(_networkName))
            {
               DistributedPortGroupImpl dvPortgroup;
               // TryGetValue sets dvPortgroup to null when the key is absent, so the null check
               // below handles a missing key.
               dvPortgroupList.TryGetValue(_networkName, out dvPortgroup);
               if (dvPortgroup != null)
               {
                  _networkName = dvPortgroup.Name;
               }
            }
         }

         // A missing flag on the card counts as disabled.
         _wakeOnLanEnabled = nic.WakeOnLanEnabled ?? false;
         _macAddress = nic.MacAddress;
         _type = VirtualDeviceServiceImpl.GetNetworkAdapterType(nic);
      }

      /// <summary>
      /// Name is supplied by the base class.
      /// </summary>
      public override string ToString()
      {
         return Name;
      }
   }
}
