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
   ///    Host VMKernel virtual nic implementation. Represents a host VMKernel virtual nic
   /// </summary>
   public class HostVMKernelVirtualNicImpl : HostVirtualNicImpl, HostVMKernelVirtualNicInterop
   {
      #region Constructors

      /// <summary>
      ///    Constructor for HostVMKernelVirtualNicInterop class
      /// </summary>
      /// <param name="virtualNic">Host virtual nic</param>
      /// <param name="hostId">Host id where this virtual nic belongs</param>
      /// <param name="hostNetworkSystemId">Host network system id</param>
      /// <param name="dvPortgroupList">The list of distributed portgroups</param>
      ///<param name="client">API client</param>
      internal HostVMKernelVirtualNicImpl(EvteTo.Vim.HostVirtualNic virtualNic, string hostId,
         string hostNetworkSystemId, Dictionary<string, DistributedPortGroupImpl> dvPortgroupList,
         VIAutomation client) : base(virtualNic, "HostVMKernelVirtualNic", hostId, hostNetworkSystemId,
         dvPortgroupList, client)
      {
         // Runs after the base constructor so that Id and Client are already usable. It makes a
         // server call during construction.
         InitVirtualNicTypeProperties(virtualNic, hostId);

         _mtu = virtualNic.Spec.Mtu;

         VirtualNetworkServiceImpl.InitIPv6Settings(virtualNic, out _ipv6Enabled, out _ipv6ThroughDhcp,
            out _automaticIPv6, out _ipv6);
      }

      private void InitVirtualNicTypeProperties(EvteTo.Vim.HostVirtualNic virtualNic, string hostId)
      {
         // Since vim.host.VirtualNicManager is 5.0 specific, 
         // we're using the extended to 5.0 version of the vim.VirtualNicManager API.
         // If the host is not 5.x then we will revert to using the 4.x API.
         Dictionary<EvteTo.Vim.HostVirtualNicManagerNicType, bool> virtualNicTypes = 
            ((VimClient) ((VIObjectCoreInterop)this).Client).VirtualNetworkService.GetVMHostVirtualNicSupportedTypes(this.Id, hostId);

         // Use the extended 5.0 API
         if (virtualNicTypes != null)
         {
            // A type missing from the dictionary leaves its flag at its default: null for FT and
            // management, false for vMotion.
            if (virtualNicTypes.ContainsKey(EvteTo.Vim.HostVirtualNicManagerNicType.faultToleranceLogging))
            {
               this._faultToleranceLoggingEnabled = virtualNicTypes[EvteTo.Vim.HostVirtualNicManagerNicType.faultToleranceLogging];
            }
            if (virtualNicTypes.ContainsKey(EvteTo.Vim.HostVirtualNicManagerNicType.vmotion))
            {
               this._vMotionEnabled = virtualNicTypes[EvteTo.Vim.HostVirtualNicManagerNicType.vmotion];
            }
            if (virtualNicTypes.ContainsKey(EvteTo.Vim.HostVirtualNicManagerNicType.management))
            {
               this._managementTrafficEnabled = virtualNicTypes[EvteTo.Vim.HostVirtualNicManagerNicType.management];
            }
            // Returning here keeps the older vMotion query from overwriting the value read above.
            return;
         }

         // Use in the 4.x API (unextended set)
         this._vMotionEnabled = ((VimClient)((VIObjectCoreInterop)this).Client).VirtualNetworkService.IsVirtualNicVMotionEnabled(virtualNic, hostId);
         // The 4.x API does not expose FT or management.
         
      }
      #endregion

      #region Properties

      /// <summary>
      ///    vMotion enabled flag
      /// </summary>
      private bool _vMotionEnabled;
      public bool VMotionEnabled
      {
            [DebuggerStepThrough]
            get { return _vMotionEnabled; }
      }
      
      /// <summary>
      ///    Fault tolerance enabled flag
      /// </summary>
      private bool? _faultToleranceLoggingEnabled = null;
      /// <summary>
      ///    True if fault tolerance semantics is enabled, False otherwise. 
      ///    Only available if the host is 5.x. Otherwise will return <c>null</c>.
      /// </summary>
      public bool? FaultToleranceLoggingEnabled { get { return _faultToleranceLoggingEnabled; } }

      /// <summary>
      ///    Management Traffic enabled flag. Only available if the host is 5.x. Otherwise will return <c>null</c>.
      /// </summary>
      private bool? _managementTrafficEnabled = null;
      /// <summary>
      ///    True if management semantics is enabled, False otherwise. 
      ///    Only available if the host is 5.x. Otherwise will return <c>null</c>.
      /// </summary>
      public bool? ManagementTrafficEnabled { get { return _managementTrafficEnabled; } }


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

      private readonly int? _mtu;
      /// <summary>
      ///    MTU value
      /// </summary>
      public int? Mtu
      {
         get { return _mtu; }
      }
        #endregion

      #region Public methods

      /// <summary>
      ///    Returns the host virtual nic in text form.
      /// </summary>
      /// <returns>The txt representation of the host virtual nic</returns>
      public override string ToString()
      {
            return Name;
        }
        #endregion
    }
}
