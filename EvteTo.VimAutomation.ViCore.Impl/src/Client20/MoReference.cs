using EvteTo.Vim;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Provides a managed object reference.
   /// </summary>
   public interface MoReference
   {
      /// <summary>
      /// Gets a reference to the managed object.
      /// </summary>
      ManagedObjectReference MoRef { get; }
   }

}
