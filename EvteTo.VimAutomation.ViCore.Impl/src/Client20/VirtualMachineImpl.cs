/*
 * Read-only VM inventory item. It covers power state, description and notes, guest data, CPU
 * count, memory size and attached devices grouped by kind. It also gives host, folder, resource
 * pool and datastore references, plus the HA, DRS and swapfile settings. The host appears both as
 * the Host object and as the HostId and VMHostId strings.
 */
namespace EvteTo.VimAutomation.Client20
{
	using System;
	using System.ComponentModel;
	using EvteTo.VimAutomation.ViCore.Types.V1;
	using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
	using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
	using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
	using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

	// VirtualMachine Implementation
	public interface VirtualMachineImpl : EvteTo.VimAutomation.Types.VirtualMachine, InventoryItemImpl
	{
		[Description("Current power state of this virtual machine.")]
		PowerState PowerState { get; }

		[Description("Description or annotation attached to this virtual machine.")]
		string Description { get; }

		[Description("Notes attached to this virtual machine.")]
		string Notes { get; }

		[Description("Information about the guest (OS, IP address, status on hard drive, etc).")]
		VMGuest Guest { get; }

		[Description("Number of virtual CPUs on this virtual machine.")]
		int NumCpu { get; }

		/// <summary>
		/// An int count of megabytes, for example 4096 for a VM with 4 GB.
		/// </summary>
		[Description("Amount of RAM on this virtual machine.")]
		int MemoryMB { get; }

		/// <summary>
		/// Each device kind has its own array, so code that handles every attached device must walk
		/// all five arrays.
		/// </summary>
		[Description("Hard drives attached to this virtual machine.")]
		HardDisk[] HardDisks { get; }

		[Description("Network adapters attached to this virtual machine.")]
		NetworkAdapter[] NetworkAdapters { get; }

		[Description("USB devices (not online) attached to this virtual machine.")]
		UsbDevice[] UsbDevices { get; }

		[Description("CD/DVD drives attached to this virtual machine.")]
		CDDrive[] CDDrives { get; }

		[Description("Floppy drives attached to this virtual machine.")]
		FloppyDrive[] FloppyDrives { get; }

		[Description("Host system on which this virtual machine currently resides.")]
		VMHost Host { get; }

		[Description("ID of the host system on which this virtual machine currently resides.")]
		string HostId { get; }

		/// <summary>
		/// VMHostId, FolderId and ResourcePoolId are plain strings, unlike Host, which returns the
		/// object.
		/// </summary>
		string VMHostId { get; }
		string FolderId { get; }
		string ResourcePoolId { get; }

		/// <summary>
		/// An array, so a VM whose files sit on several datastores lists every datastore ID.
		/// </summary>
		[Description("ID's of the datastores used by this virtual machine.")]
		string[] DatastoreIdList { get; }

		/// <summary>
		/// The three cluster settings and the swapfile policy are nullable, so any of them may be
		/// null for this VM.
		/// </summary>
		[Description("The virtual machine's restart priority in an HA cluster.")]
		Nullable<HARestartPriority> HARestartPriority { get; }

		[Description("The virtual machine's isolation response in an HA cluster.")]
		Nullable<HAIsolationResponse> HAIsolationResponse { get; }

		[Description("The virtual machine's DRS automation level in a DRS cluster.")]
		Nullable<DrsAutomationLevel> DrsAutomationLevel { get; }

		[Description("The virtual machine's swapfile policy.")]
		Nullable<VMSwapfilePolicy> VMSwapfilePolicy { get; }
	}
}
