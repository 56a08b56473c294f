using System.Diagnostics;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic
{
   /// <summary>
   ///    Host console virtual nic implementation. Represents a host console virtual nic
   /// </summary>
   public class HostConsoleVirtualNicImpl : HostVirtualNicImpl, HostConsoleVirtualNicInterop
   {
      #region Constructors

      /// <summary>
      ///    Constructor for HostConsoleVirtualNicInterop class
      /// </summary>
      /// <param name="virtualNic">Host virtual nic</param>
      /// <param name="hostId">Host id where this virtual nic belongs</param>
      /// <param name="hostNetworkSystemId">Host network system id</param>
      /// <param name="dvPortgroupList">The list of distributed portgroups</param>
      /// <param name="client">API client</param>
      internal HostConsoleVirtualNicImpl(EvteTo.Vim.HostVirtualNic virtualNic,
         string hostId, string hostNetworkSystemId, Dictionary<string, DistributedPortGroupImpl> dvPortgroupList,
         VIAutomation client) : base(virtualNic, "HostConsoleVirtualNic", hostId,
         hostNetworkSystemId, dvPortgroupList, client)
      {
         // All four IPv6 fields are filled only through this call's out parameters. Being
         // readonly, they cannot be set anywhere else.
         VirtualNetworkServiceImpl.InitIPv6Settings(virtualNic, out _ipv6Enabled, out _ipv6ThroughDhcp,
            out _automaticIPv6, out _ipv6);
      }

      #endregion

      #region Properties

      /// <summary>
      /// These IPv6 members repeat the ones on the kernel nic class because the shared base class
      /// does not hold them.
      /// </summary>
      private readonly EvteTo.VimAutomation.ViCore.Types.V1.IPv6Address[] _ipv6;
      /// <summary>
      ///    IPV6 configurations
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Types.V1.IPv6Address[] IPv6
      {
            [DebuggerStepThrough]
            get { return _ipv6; }
      }

      private readonly bool? _automaticIPv6;
      /// <summary>
      ///    True if the assignment of IPV6 addresses is automatic
      /// </summary>
      public bool? AutomaticIPv6
      {
            [DebuggerStepThrough]
            get { return _automaticIPv6; }
      }

      private readonly bool? _ipv6ThroughDhcp;
      /// <summary>
      ///    True if the assignment of IPV6 addresses is through DHCP
      /// </summary>
      public bool? IPv6ThroughDhcp
      {
            [DebuggerStepThrough]
            get { return _ipv6ThroughDhcp; }
      }

      private readonly bool? _ipv6Enabled;
      /// <summary>
      ///    True if IPV6 is enabled on this specific virtual nic
      /// </summary>
      public bool? IPv6Enabled
      {
            [DebuggerStepThrough]
            get { return _ipv6Enabled; }
        }
        #endregion

      #region Public methods

      /// <summary>
      ///    Returns the host console virtual nic in text form.
      /// </summary>
      /// <returns>The txt representation of the host virtual nic</returns>
      public override string ToString()
      {
            return Name;
        }
        #endregion
   }
}
