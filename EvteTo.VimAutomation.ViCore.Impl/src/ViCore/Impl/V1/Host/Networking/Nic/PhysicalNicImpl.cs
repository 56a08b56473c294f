using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic
{
   /// <summary>
   ///    Physical nic implementation. Represents a physical nic
   /// </summary>
   public class PhysicalNicImpl : HostNicImpl, PhysicalNicInterop
   {
      #region Constructors

      /// <summary>
      ///    Constructor for PhysicalNicInterop class
      /// </summary>
      /// <param name="physicalNic">physical nic</param>
      /// <param name="hostId">Host id where this physical nic belongs</param>
      /// <param name="hostNetworkSystemId">Host network system id</param>
      ///<param name="client">API client</param>
      internal PhysicalNicImpl(EvteTo.Vim.PhysicalNic physicalNic, string hostId, string hostNetworkSystemId,
         VIAutomation client) : base(physicalNic.Key, "PhysicalNic",
         physicalNic.Device, physicalNic.Mac, physicalNic.Spec.Ip.Dhcp, physicalNic.Spec.Ip.IpAddress,
         physicalNic.Spec.Ip.SubnetMask, hostId, hostNetworkSystemId, client, physicalNic)
      {
         // With no link speed reported, the speed is 0 and duplex is false, so a down link cannot
         // be told apart from a zero-speed one. The value is SpeedMb as reported, despite the
         // property's name.
         _bitRatePerSec = (physicalNic.LinkSpeed != null) ? physicalNic.LinkSpeed.SpeedMb : 0;
         _fullDuplex = (physicalNic.LinkSpeed != null) ? physicalNic.LinkSpeed.Duplex : false;
         _wakeOnLanSupported = physicalNic.WakeOnLanSupported;
      }

      #endregion

      #region Properties

      private readonly long _bitRatePerSec;
      /// <summary>
      ///    Identifies the bit rate.
      /// </summary>
      public long BitRatePerSec
      {
            [DebuggerStepThrough]
            get { return _bitRatePerSec; }
      }

      private readonly bool _fullDuplex;
      /// <summary>
      ///    Identifies the full duplex property.
      /// </summary>
      public bool FullDuplex
      {
           [DebuggerStepThrough]
            get { return _fullDuplex; }
        }

      private readonly bool? _wakeOnLanSupported;
      /// <summary>
      ///    Identifies the wakeOnLanSupported property.
      /// </summary>
      public bool? WakeOnLanSupported
      {
            [DebuggerStepThrough]
            get { return _wakeOnLanSupported; }
      }

	   #endregion
   }
}
