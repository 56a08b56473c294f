/*
 * Share allocation for one virtual disk of a VM, identified by its device key, with a share count
 * and the level those shares come from.
 */
namespace EvteTo.VimAutomation.Client20 {
	using System.ComponentModel;
	using EvteTo.VimAutomation.ViCore.Types.V1;

	public interface VMDiskResourceConfigurationImpl : EvteTo.VimAutomation.Types.VMDiskResourceConfiguration
	{
		[Description("The unique device key on the VM this VMDiskResourceConfiguration is for.")]
		int Key { get; }

		/// <summary>
		/// Shares are relative: under contention, a disk with 2000 shares gets twice the proportion
		/// of a disk with 1000.
		/// </summary>
		[Description("The number of allocated shares the device has, for proportional allocation of VM disk shares.")]
		int NumDiskShares { get; }

		[Description("Indicates whether there are custom disk shares associated with the device or whether it uses shares based on the virtual machine shares value. The default value is none, so the disk devices of VM will not inherit shares from their parent VM.")]
		SharesLevel DiskSharesLevel { get; }
   }
}
