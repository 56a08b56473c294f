/*
 * Static iSCSI target view that adds the target's iSCSI name to the members it inherits from
 * IScsiHbaTargetImpl.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   using System.ComponentModel;

   public interface IScsiHbaStaticTargetImpl : EvteTo.VimAutomation.Types.Host.Storage.IScsiHbaStaticTarget, IScsiHbaTargetImpl
   {
      [Description("World wide unique name of the iSCSI storage transport.")]
      string IScsiName { get; }
   }
}
