namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents an IPv6 address.
   /// </summary>
   public interface IPv6Address
   {
      /// <summary>
      /// Gets the IP address of the current <see cref="IPv6Address"/>.
      /// </summary>
      string Address { get; }

      /// <summary>
      /// Gets the prefix length of the current <see cref="IPv6Address"/>.
      /// </summary>
      int PrefixLength { get; }
   }
}
