namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
	/// <summary>
	/// Represents a folder on a datastore
	/// </summary>
	public interface DatastoreFolder : DatastoreItem
	{
	}
}
