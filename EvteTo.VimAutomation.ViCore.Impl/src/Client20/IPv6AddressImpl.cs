using System;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>Client20 implementation class for IPv6Address</summary>
   public interface  IPv6AddressImpl
      : Types.IPv6Address
   {
      /// <summary>The Address</summary>
      String Address { get; }
    
      /// <summary>The PrefixLength</summary>
      System.Int32 PrefixLength { get; }
   }
}
