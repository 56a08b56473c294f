using System.Diagnostics;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic
{
   /// <summary>
   ///    Host virtual nic implementation. Represents a host virtual nic
   /// </summary>
   public class HostVirtualNicImpl : HostNicImpl, HostVirtualNicInterop
   {
      #region Constructors

      /// <summary>
      ///    Constructor for HostVirtualNicInterop class
      /// </summary>
      /// <param name="virtualNic">Host virtual nic</param>
      /// <param name="uidDistninguishedNameKey">UID Distinguishe name key</param>
      /// <param name="hostId">Host id where this virtual nic belongs</param>
      /// <param name="hostNetworkSystemId">Host network system id</param>
      /// <param name="dvPortgroupList">The list of distributed portgroups</param>
      /// <param name="client">API client</param>
      internal HostVirtualNicImpl(EvteTo.Vim.HostVirtualNic virtualNic, string uidDistninguishedNameKey,
         string hostId, string hostNetworkSystemId, Dictionary<string, DistributedPortGroupImpl> dvPortgroupList,
         VIAutomation client) : base(virtualNic.Key, uidDistninguishedNameKey, virtualNic.Device,
         virtualNic.Spec.Mac, virtualNic.Spec.Ip.Dhcp, virtualNic.Spec.Ip.IpAddress,
         virtualNic.Spec.Ip.SubnetMask, hostId, hostNetworkSystemId, client, virtualNic)
      {
         // A standard port group name is kept unless the nic sits on a distributed port.
         _portGroupName = virtualNic.Portgroup;

         if (virtualNic.Spec.DistributedVirtualPort != null)
         {
            // For a distributed port, the portgroup key is used first. It is replaced by the port
            // group's display name when the dictionary has that key, so PortGroupName can hold
            // either a key or a name.
            _portGroupName = virtualNic.Spec.DistributedVirtualPort.PortgroupKey;

            if (dvPortgroupList != null)
            {
               DistributedPortGroupImpl dvPortGroupImpl;
               // TryGetValue leaves the out value null on a miss, which the next check relies on.
               // A null key would throw here.
               dvPortgroupList.TryGetValue(_portGroupName, out dvPortGroupImpl);

               if(dvPortGroupImpl != null)
               {
                  _portGroupName = dvPortGroupImpl.Name;
               }
            }
         }
      }

      #endregion
    
      #region Properties
        
      private readonly string _portGroupName;
      /// <summary>
      ///    Port group name
      /// </summary>
      public string PortGroupName
      {
            [DebuggerStepThrough]
            get { return _portGroupName; }
      }

      #endregion
   }
}
