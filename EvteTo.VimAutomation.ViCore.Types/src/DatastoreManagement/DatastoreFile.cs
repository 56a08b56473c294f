using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
	/// <summary>
	/// Represents a file on a datastore
	/// </summary>
	public interface DatastoreFile : DatastoreItem
	{
		/// <summary>
		/// Length of the file in bytes
		/// </summary>
		long? Length { get;}
	}
}
