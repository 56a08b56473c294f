/*
 * Holds a read-only snapshot of one port group's NIC teaming policy, pairing each policy value
 * with a flag that says whether the value is inherited. The internal constructor receives every
 * value already worked out by its caller, stores it, and derives only the host Uid. The properties
 * then return the stored values unchanged, and the explicit interface members supply the client
 * and a Uid built from the port group Uid. The raw HostNicTeamingPolicy travels alongside and is
 * returned as ExtensionData.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking
{
   using ViCore.Interop.V1.Host.Networking;
   using VimType = EvteTo.Vim;
   using VersionedObjectImpl = EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl;
   using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;

   /// <summary>
   /// Snapshot of a port group's NIC teaming policy; each Is...Inherited flag says whether the
   /// matching value comes from the parent switch rather than being set on the port group.
   /// </summary>
   public class NicTeamingVirtualPortGroupPolicyImpl : 
      VersionedObjectImpl,
      NicTeamingVirtualPortGroupPolicyInterop, EvteTo.VimAutomation.Types.VIObjectCore
   {
      #region properties
      /// <summary>
      /// Id and Uid of the owning port group; the Uid is the base that this policy's own Uid is
      /// appended to.
      /// </summary>
      readonly string _virtualPortGroupId;
      readonly string _virtualPortGroupUid;
      /// <summary>
      /// The six inheritance flags are stored exactly as passed, and nothing here checks them
      /// against the values they describe.
      /// </summary>
      readonly bool _isLoadBalancingInherited;
      readonly bool _isNetworkFailoverDetectionInherited;
      readonly bool _isNotifySwitchesInherited;
      readonly bool _isFailbackInherited;
      readonly bool _isFailoverOrderInherited;
      readonly bool _isCheckBeaconInherited;
      /// <summary>
      /// Both policy enums are kept as given, with no default applied when a value is inherited.
      /// </summary>
      readonly LoadBalancingPolicy _loadBalancingPolicy;
      readonly NetworkFailoverDetectionPolicy _networkFailoverDetectionPolicy;
      readonly bool _notifySwitches;
      readonly bool _failbackEnabled;
      /// <summary>
      /// The three NIC arrays come straight from the caller and are exposed without copying.
      /// </summary>
      readonly string[] _activeNic;
      readonly string[] _standbyNic;
      readonly string[] _unusedNic;
      readonly bool _checkBeacon;
      /// <summary>
      /// Returned through VIObjectCoreInterop.Client, and its ConnectionId is read once in the
      /// constructor to build the host Uid.
      /// </summary>
      readonly VIAutomation _client;
      readonly string _vmHostId;
      readonly string _vmHostUid;

      /// <summary>
      /// Assigned only in the constructor; ToString reads it through the VirtualPortGroup property.
      /// </summary>
      VirtualPortGroup _virtualPortGroup;
      /// <summary>
      /// Typed as HostNicTeamingPolicy here but returned as a plain object by ExtensionData.
      /// </summary>
      readonly VimType.HostNicTeamingPolicy _extensionData;

      public string VirtualPortGroupId
      {
         get { return _virtualPortGroupId; }
      }

      public VirtualPortGroup VirtualPortGroup
      {
         get { return _virtualPortGroup; }
      }

      public string VirtualPortGroupUid
      {
         get { return _virtualPortGroupUid; }
      }

      public bool IsLoadBalancingInherited
      {
         get { return _isLoadBalancingInherited; }
      }

      public bool IsNetworkFailoverDetectionInherited
      {
         get { return _isNetworkFailoverDetectionInherited; }
      }

      public bool IsNotifySwitchesInherited
      {
         get { return _isNotifySwitchesInherited; }
      }

      public bool IsFailbackInherited
      {
         get { return _isFailbackInherited; }
      }

      public bool IsFailoverOrderInherited
      {
         get { return _isFailoverOrderInherited; }
      }

      public bool IsCheckBeaconInherited
      {
         get { return _isCheckBeaconInherited; }
      }

      public LoadBalancingPolicy LoadBalancingPolicy
      {
         get { return _loadBalancingPolicy; }
      }

      public NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy
      {
         get { return _networkFailoverDetectionPolicy; }
      }

      public bool NotifySwitches
      {
         get { return _notifySwitches; }
      }

      public bool FailbackEnabled
      {
         get { return _failbackEnabled; }
      }

      public string[] ActiveNic
      {
         get { return _activeNic; }
      }

      public string[] StandbyNic
      {
         get { return _standbyNic; }
      }

      public string[] UnusedNic
      {
         get { return _unusedNic; }
      }

      public bool CheckBeacon
      {
         get { return _checkBeacon; }
      }

      /// <summary>
      /// Explicit implementation, so the client can be read only through the interop interface and
      /// not through the class.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         get { return _client; }
      }

      string Sdk.Types.V1.VIObjectCore.Uid
      {
         get
         {
            // The policy has no id of its own, so its RDN uses an empty value and the Uid is
            // effectively the port group Uid plus a policy tag.
            return DistinguishedName.AppendRdn(
               _virtualPortGroupUid,
               "NicTeamingVirtualPortGroupPolicy",
               "");
         }
      }

      /// <summary>
      /// The older Uid interface forwards to the SDK one so both always agree.
      /// </summary>
      string global::EvteTo.VimAutomation.Types.VIObjectCore.Uid
      {
         get { return ((Sdk.Types.V1.VIObjectCore)this).Uid; }
      }

      /// <summary>
      /// The host id is public, while the Uid derived from it stays internal.
      /// </summary>
      public string VmHostId
      {
         get { return _vmHostId; }
      }

      internal string VmHostUid
      {
         get { return _vmHostUid; }
      }
      #endregion properties
 
      #region constructors
      /// <summary>
      /// Performs no validation: null ids, NIC arrays or extension data are stored as they are. The
      /// client must not be null, because its ConnectionId is read to build the host Uid. For
      /// example, vmHostId "host-9" yields a Uid formed from the connection id plus a "VMHost" RDN
      /// with value "host-9".
      /// </summary>
      internal NicTeamingVirtualPortGroupPolicyImpl(VIAutomation client,
         VirtualPortGroup virtualPortGroup, string virtualPortGroupId,
         string virtualPortGroupUid, bool isLoadBalancingInherited,
         bool isNetworkFailoverDetectionInherited, bool isNotifySwitchesInherited,
         bool isFailbackInherited, bool isFailoverOrderInherited,
         bool isCheckBeaconInherited, LoadBalancingPolicy loadBalancingPolicy,
         NetworkFailoverDetectionPolicy networkFailoverDetectionPolicy,
         bool notifySwitches, bool failbackEnabled,
         string[] activeNic, string[] standbyNic, string[] unusedNic,
         bool checkBeacon, string vmHostId, VimType.HostNicTeamingPolicy extensionData) 
      {
         _client = client;
         _virtualPortGroup = virtualPortGroup;
         _virtualPortGroupId = virtualPortGroupId;
         _virtualPortGroupUid = virtualPortGroupUid;
         _isLoadBalancingInherited = isLoadBalancingInherited;
         _isNetworkFailoverDetectionInherited = isNetworkFailoverDetectionInherited;
         _isNotifySwitchesInherited = isNotifySwitchesInherited;
         _isFailbackInherited = isFailbackInherited;
         _isFailoverOrderInherited = isFailoverOrderInherited;
         _isCheckBeaconInherited = isCheckBeaconInherited;
         _loadBalancingPolicy = loadBalancingPolicy;
         _networkFailoverDetectionPolicy = networkFailoverDetectionPolicy;
         _notifySwitches = notifySwitches;
         _failbackEnabled = failbackEnabled;
         // Only the references are stored, so the caller's arrays and this object share the same
         // contents.
         _activeNic = activeNic;
         _standbyNic = standbyNic;
         _unusedNic = unusedNic;
         _checkBeacon = checkBeacon;

         _vmHostId = vmHostId;
         // Derived from the client connection and host id, just as the service object derives it,
         // so both build the same host Uid.
         _vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);
         
         _extensionData = extensionData;
      }
      #endregion constructors

      #region ExtenstionData

      /// <summary>
      /// Callers must cast the result back to the HostNicTeamingPolicy type before using its
      /// members.
      /// </summary>
      public object ExtensionData 
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// Does nothing, because all fields are set only in the constructor and nothing here ever
      /// refreshes them.
      /// </summary>
      void Types.V1.ExtensionData.LockUpdates() 
      {
      }

      /// <summary>
      /// A matching no-op, so calls to lock and unlock stay balanced without any effect.
      /// </summary>
      void Types.V1.ExtensionData.UnlockUpdates() 
      {
      }
      #endregion ExtenstionData

      #region override methods

      /// <summary>
      /// Adds no host or policy values, so two policies on the same port group produce the same
      /// text.
      /// </summary>
      public override string ToString()
      {
         // Formats the port group through its own ToString; a null port group prints as
         // "NicTeamingPolicy:".
         return string.Format("NicTeamingPolicy:{0}", this.VirtualPortGroup);
      }
      #endregion override methods
   }
}
