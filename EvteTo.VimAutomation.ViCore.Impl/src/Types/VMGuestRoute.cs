namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Persistent is null when the guest does not report it.
   /// </summary>
   public interface VMGuestRoute : VIObjectCore
   {
      // Destination 
      string Destination { get; }

      // Subnet mask for IP address
      string Netmask { get; }

      // Default gateway for this guest route
      string Gateway { get; }

      // The interface index of the route
      string Interface { get; }

      // Virtual machine unique identifier.
      string VMId { get; }

      // Whether this route is persistent or not
      bool? Persistent { get; }
   }
}
