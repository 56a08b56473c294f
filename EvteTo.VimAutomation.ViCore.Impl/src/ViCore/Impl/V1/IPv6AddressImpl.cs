/*
 * Represents an IPv6 address with a prefix length as a value that does not change after
 * construction. Parse validates the text and splits "address/prefix" into its two parts. Both
 * constructors end with the address and prefix fields set. ToString joins the two fields back
 * together with a slash.
 */
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using System;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   public class IPv6AddressImpl : VersionedObjectImpl, EvteTo.VimAutomation.ViCore.Interop.V1.IPv6AddressInterop, IPv6Address
   {
      private const int DEFAULT_PREFIX_LENGTH = 0;

      private readonly string _address;
      private readonly int _prefixLength;

      internal IPv6AddressImpl(string address, int prefixLength)
      {
         SharedParameterHelper.TryValidateIPv6Address(address, true, "address");

         _address = address;
         _prefixLength = prefixLength;
      }

      /// <summary>
      /// Goes through Parse so that a "/prefix" suffix is split off, then copies the fields of the
      /// temporary object Parse returns.
      /// </summary>
      internal IPv6AddressImpl(string address)
      {
         IPv6AddressInterop ipv6Address = Parse(address);
        
         _address = ipv6Address.Address;
         _prefixLength = ipv6Address.PrefixLength;
      }

      public string Address
      {
         get { return _address; }
      }

      public int PrefixLength
      {
         get { return _prefixLength; }
      }

      /// <summary>
      /// For "fe80::1/64" the parts are "fe80::1" and "64", giving prefix 64. For "fe80::1" there
      /// is no second part, so the prefix falls back to 0. int.Parse throws if the text after the
      /// slash is not a number.
      /// </summary>
      internal static IPv6AddressInterop Parse(string address)
      {
         SharedParameterHelper.TryValidateIPv6Address(address, true, "address");
         
         string[] parts = address.Split('/');
         int prefix = parts.Length > 1 ? int.Parse(parts[1]) : DEFAULT_PREFIX_LENGTH;

         return new IPv6AddressImpl(parts[0], prefix);
      }

      /// <summary>
      /// Always writes the prefix, so an address parsed without one prints as "fe80::1/0".
      /// </summary>
      public override string ToString()
      {
         return String.Format("{0}/{1}", _address, _prefixLength);
      }
   }
}
