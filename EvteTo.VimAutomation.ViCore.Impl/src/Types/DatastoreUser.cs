/*
 * IDs of datastores in use, implemented by both VMHost and VirtualMachine.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface DatastoreUser
   {
      string[] DatastoreIdList { get; }
   }
}
