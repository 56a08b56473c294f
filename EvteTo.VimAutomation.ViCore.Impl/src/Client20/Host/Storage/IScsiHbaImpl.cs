/*
 * iSCSI adapter view that adds to the common adapter members. It adds the authentication
 * capability and properties, current and maximum speeds, the alias, the initiator name and a flag
 * for software-based adapters.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

   public interface IScsiHbaImpl: EvteTo.VimAutomation.Types.Host.Storage.IScsiHba, HbaImpl
   {
      [Description("Authentication capability for iSCSI HBA.")]
      IScsiHbaAuthenticationCapability AuthenticationCapability { get; }

      [Description("Authentication properties for an iSCSI HBA.")]
      IScsiHbaAuthenticationProperties AuthenticationProperties { get; }

      /// <summary>
      /// Both speeds are nullable ints in megabits per second, for example 1000 for one gigabit per
      /// second; either may be null when no figure is reported.
      /// </summary>
      [Description("Current speed in megabits per second.")]
      int? CurrentSpeedMb { get; }

      [Description("Alias which service the initiator is using.")]
      string IScsiAlias { get; }

      [Description("World wide unique name of the initiator.")]
      string IScsiName { get; }

      [Description("True if the host bus adapter is software based.")]
      bool IsSoftwareBased { get; }

      [Description("Maximum possible speed in megabits per second.")]
      int? MaxSpeedMb { get; }
   }
}
