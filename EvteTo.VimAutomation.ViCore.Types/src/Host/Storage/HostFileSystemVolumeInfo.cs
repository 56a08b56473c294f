using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
	/// <summary>
	/// A file system volume mounted on the host.
	/// </summary>
	public interface HostFileSystemVolumeInfo : VIObjectCore
	{
        string AccessMode { get;}
        
        /// <summary>
		/// The absolute path on the host
		/// </summary>
		string Path { get;}

        /// <summary>
        /// Capacity in bytes
        /// </summary>
		long Capacity { get;}

        /// <summary>
        /// Capacity in GB
        /// </summary>
        decimal CapacityGB { get; }

		string Name { get;}
		string Type { get;}
	}
}
