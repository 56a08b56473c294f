namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   /// <summary>
   /// Host profile tied to the reference host it was taken from.
   /// </summary>
   public interface VMHostProfileImpl : EvteTo.VimAutomation.Types.Host.VMHostProfile
   {
      /// <summary>
      /// ServerId of the current Vim server.
      /// </summary>
      string ServerId { get; }
      string Description { get; }
      string ReferenceHostId { get; }
   }
}
