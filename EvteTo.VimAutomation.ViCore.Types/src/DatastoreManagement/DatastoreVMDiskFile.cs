/*
 * Extends the datastore file contract with read-only disk capacity, controller type, disk type and
 * extents.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
	public interface DatastoreVMDiskFile : DatastoreFile
	{
		long? CapacityKb { get;}

		string ControllerType { get;}

		DiskType DiskType { get;}

		string[] DiskExtents { get;}
	}
}
