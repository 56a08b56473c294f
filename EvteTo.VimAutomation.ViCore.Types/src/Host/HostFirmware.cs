using System;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
	/// <summary>
	/// Firmware backup and restore endpoint for a host.
	/// </summary>
	public interface HostFirmware : ExtensionData
	{
		string UploadUrl { get;}

        /// <summary>
        /// Obsolete alias of VMHost, kept so existing callers still compile.
        /// </summary>
        [Obsolete("Use VMHost instead.")]
        VMHost Host { get; }

        /// <summary>
        /// The id of the VMHost on which the firmware object is associated.
        /// </summary>
        string VMHostId { get; }

        /// <summary>
        /// The VMHost on which the firmware object is associated.
        /// </summary>
        VMHost VMHost { get; }

        /// <summary>
        /// HostID+"_"+Url.
        /// </summary>
		string Uid { get;}
	}
}
