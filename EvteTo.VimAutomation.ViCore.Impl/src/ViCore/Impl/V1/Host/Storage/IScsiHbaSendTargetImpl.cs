/*
 * A send target of an iSCSI adapter: all common target data, including the raw vSphere send target
 * as extension data, goes to IScsiHbaTargetImpl, and a typed reference to the same object is kept
 * for internal callers.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using vSphere = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class IScsiHbaSendTargetImpl
      :IScsiHbaTargetImpl, IScsiHbaSendTargetInterop
   {
      private readonly vSphere.HostInternetScsiHbaSendTarget _sendTarget;

      /// <summary>
      /// Returns the same reference the base exposes as ExtensionData, but typed.
      /// </summary>
      internal vSphere.HostInternetScsiHbaSendTarget SendTarget
      {
         get { return _sendTarget; }
      }

      internal IScsiHbaSendTargetImpl(string address, int? port, string iScsiHbaKey, IScsiHbaAuthenticationProperties authenticationProperties, IScsiHbaTargetType type, string hostId, string hostStorageSystemId, string iScsiHbaDevice, string iScsiHbaName, VIAutomation client, vSphere.HostInternetScsiHbaSendTarget sendTarget) 
         : base(address, port, iScsiHbaKey, authenticationProperties, type, hostId, hostStorageSystemId, iScsiHbaDevice, iScsiHbaName, client, sendTarget)
      {
         _sendTarget = sendTarget;
      }
   }
}
