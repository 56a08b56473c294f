/*
 * Read-only contract exposing the ids of datastores an object uses.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
    public interface DatastoreUser
    {
        string[] DatastoreIdList { get; }
    }
}
