using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking
{
   /// <summary>
   ///    Represents the Nic Teaming Virtual Switch Policy GUI element
   /// </summary>
   internal class NicTeamingVirtualSwitchPolicyImpl : VersionedObjectImpl,
      NicTeamingVirtualSwitchPolicyInterop, EvteTo.VimAutomation.Types.VIObjectCore
   {
      #region Constructors

      /// <summary>
      ///    Constructor for NicTeamingVirtualSwitchPolicyInterop class
      /// </summary>
      /// <param name="vmHostId">The host id</param>
      internal NicTeamingVirtualSwitchPolicyImpl(VIAutomation client, string virtualSwitchId,
         string virtualSwitchUid, int? beaconInterval, LoadBalancingPolicy loadBalacingPolicy,
         NetworkFailoverDetectionPolicy networkFailoverDetectionPolicy, bool notifySwitches, bool failbackEnabled,
         string[] activeNic, string[] standbyNic, string[] unusedNic, bool checkBeacon, string vmHostId, EvteTo.Vim.HostNicTeamingPolicy extensionData)
      {
         _virtualSwitchId = virtualSwitchId;
         _virtualSwitchUId = virtualSwitchUid;

         _client = client;

         _beaconInterval = beaconInterval;
         _loadBalacingPolicy = loadBalacingPolicy;
         _networkFailoverDetectionPolicy = networkFailoverDetectionPolicy;
         _notifySwitches = notifySwitches;
         _failbackEnabled = failbackEnabled;
         _activeNic = activeNic;
         _standbyNic = standbyNic;
         _unusedNic = unusedNic;
         _checkBeacon = checkBeacon;
         _vmHostId = vmHostId;

         // The UID is the switch UID with a NicTeamingVirtualSwitchPolicy RDN appended under an
         // empty value, so every policy of the same switch gets the same UID.
         _uid = Sdk.Types.V1.DistinguishedName.AppendRdn(virtualSwitchUid, "NicTeamingVirtualSwitchPolicy", "");

         _extensionData = extensionData;
      }

      #endregion

      #region properties

      private readonly string _virtualSwitchId;
      /// <summary>
      ///    Virtual Switch ID
      /// </summary>
      public string VirtualSwitchId
      {
         get { return _virtualSwitchId; }
      }

      private readonly string _virtualSwitchUId;

      private VirtualSwitch _virtualSwitch;

      /// <summary>
      ///    Virtual Switch
      /// </summary>
      public VirtualSwitch VirtualSwitch
      {
         get
         {
            // Loaded lazily on first read. A null result is not cached, so each read repeats the
            // server calls until one succeeds.
            if(_virtualSwitch == null)
            {
               InitializeVirtualSwitch();
            }
            return _virtualSwitch;
         }
      }

      /// <summary>
      /// Looks the switch up on its own host only. If the host query does not return exactly one
      /// host, or no switch matches the UID, the field stays null and the next read of
      /// VirtualSwitch queries again.
      /// </summary>
      private void InitializeVirtualSwitch()
      {
         List<VMHostInterop> vmhosts = _client.InventoryService.GetVMHost(
            new[] { _vmHostId }, null, null, true, null, null, null, null, null);

         if(vmhosts.Count == 1)
         {
            VirtualSwitchBaseInterop[] vss = Sdk.Util10.CommonUtil.CollectStreamToArray(
               _client.VirtualNetworkService.GetVirtualSwitch(
                  null, new[] { _virtualSwitchUId },
                  Sdk.Util10.CommonUtil.CreateSingleElementList<VIObjectInterop>(vmhosts[0]), true, false));

            if(vss.Length > 0)
            {
               // Takes the first match and casts it to VirtualSwitchInterop. A result of another
               // VirtualSwitchBaseInterop type throws InvalidCastException here.
               _virtualSwitch = (VirtualSwitchInterop)vss[0];
            }
         }
      }

      private readonly int? _beaconInterval;
      /// <summary>
      ///   Beacon interval in seconds
      /// </summary>
      public int? BeaconInterval
      {
         get { return _beaconInterval; }
      }
      
      private readonly LoadBalancingPolicy _loadBalacingPolicy;
      /// <summary>
      ///    Load balancing policy
      /// </summary>
      public LoadBalancingPolicy LoadBalancingPolicy
      {
         get { return _loadBalacingPolicy; }
      }

      private readonly NetworkFailoverDetectionPolicy _networkFailoverDetectionPolicy;
      /// <summary>
      ///    Network failover detection policy
      /// </summary>
      public NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy
      {
         get { return _networkFailoverDetectionPolicy; }
      }
      
      private readonly bool _notifySwitches;
      /// <summary>
      ///    If 'true' then the switch needs to be notified
      /// </summary>
      public bool NotifySwitches
      {
         get { return _notifySwitches; }
      }

      private readonly bool _failbackEnabled;
      /// <summary>
      ///    True if failback is enabled
      /// </summary>
      public bool FailbackEnabled
      {
         get { return _failbackEnabled; }
      }

      /// <summary>
      /// The NIC name arrays are stored and returned as given, not copied, so changes a caller
      /// makes to them show through this object.
      /// </summary>
      private readonly string[] _activeNic;
      /// <summary>
      ///    Active NIC
      /// </summary>
      public string[] ActiveNic
      {
         get { return _activeNic; }
      }
      
      private readonly string[] _standbyNic;
      /// <summary>
      ///    Standby NIC
      /// </summary>
      public string[] StandbyNic
      {
         get { return _standbyNic; }
      }
      
      private readonly string[] _unusedNic;
      /// <summary>
      ///    Unused NIC
      /// </summary>
      public string[] UnusedNic
      {
         get { return _unusedNic; }
      }

      private readonly bool _checkBeacon;
      /// <summary>
      ///    True if beacon probes are sent
      /// </summary>
      public bool CheckBeacon
      {
         get { return _checkBeacon; }
      }

      /// <summary>
      ///    This element UID 
      /// </summary>
      private readonly string _uid;

      string Sdk.Types.V1.VIObjectCore.Uid
      {
         get { return _uid; }
      }

      string EvteTo.VimAutomation.Types.VIObjectCore.Uid
      {
         get { return _uid; }
      }

      private readonly VIAutomation _client;
      VIAutomation VIObjectCoreInterop.Client
      {
         get { return _client; }
      }

      private readonly string _vmHostId;
      /// <summary>
      ///    The host id where the associated virtual switch belongs to
      /// </summary>
      public string VmHostId
      {
         get { return _vmHostId; }
      }

      private readonly EvteTo.Vim.HostNicTeamingPolicy _extensionData;
      /// <summary>
      ///    Gets the extension data.
      /// </summary>
      public object ExtensionData
      {
         get { return _extensionData; }
      }

      /// <summary>
      ///    Locks updates for ExtensionData
      /// </summary>
      void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates()
      {
      }

      /// <summary>
      ///    Unlocks updates for ExtensionData
      /// </summary>
      void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates()
      {
      }
      #endregion

      #region Public methods

      /// <summary>
      ///    Returns the nic teaming policy in text form
      /// </summary>
      public override string ToString()
      {
         // Reading VirtualSwitch here can call the server, and the text shows an empty switch part
         // when the lookup finds nothing.
         return string.Format("NicTeamingPolicy:{0}", VirtualSwitch);
      }

      #endregion
   }
}
