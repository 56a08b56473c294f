/*
 * A static target of an iSCSI adapter: the IScsiHbaTargetImpl base takes the common data and the
 * raw vSphere static target as extension data, and this class adds the target's own iSCSI name
 * plus a typed reference to that raw object.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using vSphere = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class IScsiHbaStaticTargetImpl
      :IScsiHbaTargetImpl ,IScsiHbaStaticTargetInterop
   {
      /// <summary>
      /// The target's own iSCSI name, kept separate from the iScsiHbaName passed to the base.
      /// </summary>
      private readonly string _iScsiName;
      private readonly vSphere.HostInternetScsiHbaStaticTarget _staticTarget;

      internal IScsiHbaStaticTargetImpl(string address, int? port, string iScsiHbaKey, IScsiHbaAuthenticationProperties authenticationProperties, IScsiHbaTargetType type, string hostId, string hostStorageSystemId, string iScsiName, string iScsiHbaDevice, string iScsiHbaName, VIAutomation client, vSphere.HostInternetScsiHbaStaticTarget staticTarget) 
         : base(address, port, iScsiHbaKey, authenticationProperties, type, hostId, hostStorageSystemId, iScsiHbaDevice, iScsiHbaName, client, staticTarget)
      {
         _iScsiName = iScsiName;
         _staticTarget = staticTarget;
      }

      public string IScsiName
      {
         get { return _iScsiName; }
      }

      /// <summary>
      /// Same object as the base's ExtensionData, typed for internal use.
      /// </summary>
      internal vSphere.HostInternetScsiHbaStaticTarget StaticTarget
      {
         get { return _staticTarget; }
      }
   }
}
