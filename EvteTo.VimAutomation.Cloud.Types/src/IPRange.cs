using System.Net;
using System;
using System.Net.Sockets;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1
{
    /// <summary>
    /// Represents a range of IP addresses.
    /// </summary>
    /// <example>
    /// VIM uses a convention for formatting IP address ranges in string format.
    /// For example, an IPv4 range should be formatted as: 203.0.113.100-203.0.113.210
    /// </example>
    public class IPRange
    {
        /// <summary>
        /// First IP Address in range
        /// </summary>
        /// <value>The first IP address.</value>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">is thrown if the specified IP Address is an IPv6 address</exception>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">The first IP address is not valid according to IP address versus IP address range logic</exception>
        public IPAddress FirstAddress
        {
            // No check here; a range built with the parameterless constructor returns null until
            // both ends are assigned.
            get { return _firstAddress; }
            set
            {
                // Validation runs before the store, so a rejected value leaves the previous first
                // address unchanged.
                TryValidateFirstAddress(value);
                _firstAddress = value;
            }
        }

        /// <summary>
        /// Last IP Address in range
        /// </summary>
        /// <value>The last IP address.</value>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">is thrown if the specified IP Address is an IPv6 address</exception>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">The last IP address is not valid according to IP address versus IP address range logic</exception>
        public IPAddress LastAddress
        {
            get { return _lastAddress; }
            set
            {
                // The check compares against the current first address, so the order in which the
                // two ends are assigned matters.
                TryValidateLastAddress(value);
                _lastAddress = value;
            }
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">is thrown if the either IP Address is an IPv6 address</exception>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">when lastAddress is less than firstAddress</exception>
        public IPRange(IPAddress firstAddress, IPAddress lastAddress)
        {
            // FirstAddress is set while LastAddress is still null, so only the family check runs
            // here; the ordering check happens when LastAddress is assigned.
            FirstAddress = firstAddress;
            LastAddress  = lastAddress;
        }

        /// <summary>
        /// Constructor for creating an IPRange with only one IP available.
        /// </summary>
        /// <param name="ipAddress">an IP Address</param>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">is thrown if the specified IP Address is an IPv6 address</exception>
        public IPRange(IPAddress ipAddress)
        {
            // With both ends equal, the ordering checks pass and the range holds exactly one
            // address.
            FirstAddress = ipAddress;
            LastAddress = ipAddress;
        }

        /// <summary>
        /// Constructor
        /// </summary>        
        /// <remarks>
        /// FirstAddress and LastAddress must be set in order for the resulting IPRange 
        /// to be valid.
        /// </remarks>
        public IPRange()
        {
        }

        /// <summary>
        /// Creates an IP range from string data. This method tries to create an IP
        /// range from the string data. In the string, an IP range starts at an IPv4
        /// address, specifies a "-" character, and ends at another IPv4 address. If only
        /// an IPv4 address is specified, the last IP address is the same as the first
        /// one. This method can also specify a single IP address instead of a full
        /// IP range.
        /// If the specified string is null or a blank string, an empty
        /// IP range is created.
        /// </summary>
        /// <example>
        /// <code>
        /// IPRange myIPRange = "203.0.113.111-203.0.113.123";
        /// </code>
        /// </example>
        /// <param name="ipRange">
        /// string-based representation of an IP address or an IP range in VIM convention
        /// format
        /// </param>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">if either IP Address specified in the range is actually an IPv6 address</exception>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">
        /// The specified string can not be converted into an IP 
        /// range, because of a missing IP address or an invalid operator, or the resulting
        /// IP range object is not logical</exception>
        public IPRange(string ipRange)
        {
            // A null or empty string leaves both ends null, which gives an empty range and not an
            // error.
            if (!String.IsNullOrEmpty(ipRange))
            {
                String[] tokens = ipRange.Split(new char[] { '-' });

                // More than one '-' means more than two parts, for example "a-b-c", and that is
                // rejected.
                if (tokens.Length > 2)
                {
                    throw new InvalidArgument("CloudImpl_IPRangeImpl_Ctor_InvalidValue", String.Format(VM.Cloud_IPRange_Ctor_InvalidValue, ipRange), "ipRange", null);
                }

                // The first token is parsed into lastAddress so that a single-address string ends
                // with both ends equal to it.
                IPAddress lastAddress;
                try
                {
                    lastAddress = IPAddress.Parse(tokens[0].Trim());
                }
                catch (Exception ex)
                {
                    throw new InvalidArgument("CloudImpl_IPRangeImpl_Ctor_InvalidValue", String.Format(VM.Cloud_IPRange_Ctor_InvalidValue, ipRange), "ipRange", ex, null);
                }
                // The first end is assigned before the second token is parsed, so the family check
                // on it runs first.
                FirstAddress = lastAddress;

                // This holds only when a '-' was present; otherwise lastAddress still holds the
                // first token.
                if (tokens.Length > 1)
                {
                    try
                    {
                        lastAddress = IPAddress.Parse(tokens[1].Trim());
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidArgument("CloudImpl_IPRangeImpl_Ctor_InvalidValue", String.Format(VM.Cloud_IPRange_Ctor_InvalidValue, ipRange), "ipRange", ex, null);
                    }
                }

                LastAddress = lastAddress;
            }
        }

        /// <summary>
        /// Creates an IP range from a string representation
        /// </summary>
        /// <param name="ipRange">string-based representation of an IP address or an IP range in VIM convention format</param>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">if either IP Address specified in the range is actually an IPv6 address</exception>
        /// <exception cref="EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.InvalidArgument">
        /// The specified string can not be converted into an IP 
        /// range, because of a missing IP address or an invalid operator, or the resulting
        /// IP range object is not logical</exception>
        public static implicit operator IPRange(string ipRange)
        {
            return new IPRange(ipRange);
        }

        /// <summary>
        /// Checks whether the specified IP address is contained within the IP range 
        /// this object represents.
        /// </summary>
        /// <param name="ip">IP address to check for containment</param>
        /// <returns><c>true</c> if the IP address is within the range, otherwise <c>false</c></returns>
        public bool Contains(IPAddress ip)
        {
            bool contained = false;
            // Null and IPv6 inputs always give false and never throw.
            if (ip != null && ip.AddressFamily != AddressFamily.InterNetworkV6)
            {
                // If an end is null it converts to 0, so an unset range is checked against 0 at
                // that end.
                uint long_ip = IPAddressToLong(ip);
                contained = (long_ip >= IPAddressToLong(_firstAddress) && long_ip <= IPAddressToLong(_lastAddress));
            }

            return contained;
        }

        /// <summary>
        /// Checks if another IPRange object is equal to this one.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            bool res = false;
            IPRange other = obj as IPRange;
            if (other != null)
            {
                // Two ranges whose ends are all null count as equal.
                res = CompareIPAddress(other.FirstAddress, _firstAddress) &&
                      CompareIPAddress(other.LastAddress, _lastAddress);
            }

            return res;
        }

        /// <summary>
        /// Gets the hash code of an IPRange object.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            uint hash1 = IPAddressToLong(_firstAddress);
            uint hash2 =  IPAddressToLong(_lastAddress);
            return (int)hash1 ^ (int) ((hash2 >> 16) | (hash2 << 16));
        }

        /// <summary>
        /// Converts this instance into its equivalent, string-based representation.
        /// </summary>
        /// <returns>
        /// A string containing the first and the last IP address in this class 
        /// separated by " - " token.
        /// </returns>
        public override string ToString()
        {
            // The " - " separator appears only when both ends are set. The parsing constructor
            // trims tokens, so this output can be parsed back.
            return String.Format("{0}{1}{2}", _firstAddress != null ? _firstAddress.ToString() : "", (_firstAddress != null && _lastAddress != null) ? " - " : "", _lastAddress != null ? _lastAddress.ToString() : "");
        }

        // try to validate the ip address of first address
        private void TryValidateFirstAddress(IPAddress ipAddress)
        {
            // Null is allowed, which lets an end be cleared.
            if (ipAddress != null)
            {
                TryValidateAddressFamily(ipAddress, "FirstAddress");
                // The order check is skipped while the other end is unset.
                if (_lastAddress != null && IPAddressToLong(ipAddress) > IPAddressToLong(_lastAddress))
                {
                    throw new InvalidArgument("Cloud_IPRange_FirstAddress_InvalidValue", String.Format(VM.Cloud_IPRange_FirstAddress_InvalidValue, ipAddress, _lastAddress), "FirstAddress", null);
                }
            }
        }

        void TryValidateLastAddress(IPAddress ipAddress)
        {
            if (ipAddress != null)
            {
                TryValidateAddressFamily(ipAddress, "LastAddress");
                if (_firstAddress != null && IPAddressToLong(ipAddress) < IPAddressToLong(_firstAddress))
                {
                    throw new InvalidArgument("Cloud_IPRange_LastAddress_InvalidValue", String.Format(VM.Cloud_IPRange_LastAddress_InvalidValue, ipAddress, _firstAddress), "LastAddress", null);
                }
            }
        }

        static void TryValidateAddressFamily(IPAddress ipAddress, string parameterName)
        {
            if (ipAddress != null)
            {
                // The address family and the protocol family are compared through their names,
                // because they are different enum types.
                if (ipAddress.AddressFamily.ToString() == ProtocolFamily.InterNetworkV6.ToString())
                {
                    throw new InvalidArgument("Cloud_IPRange_IPv6NotSupported", VM.Cloud_IPRange_IPv6NotSupported, parameterName, null);
                }
            }
        }
        
        static uint IPAddressToLong(IPAddress ipAddress)
        {
            uint ipLong = 0;
            if (ipAddress != null)
            {
                if (ipAddress.AddressFamily.ToString() != ProtocolFamily.InterNetworkV6.ToString())
                {
                    byte[] ipBytes = ipAddress.GetAddressBytes();
                    ipLong = ((uint)ipBytes[0] << 24);
                    ipLong |= ((uint)ipBytes[1] << 16);
                    ipLong |= ((uint)ipBytes[2] << 8);
                    ipLong |= ipBytes[3];
                }
                //else: IPv6 not supported
            }


            return ipLong;
        }

        static bool CompareIPAddress(IPAddress ipAddressA, IPAddress ipAddressB)
        {
            // A null first argument is equal only to another null.
            if (ipAddressA == null)
                return (ipAddressB == null);

            return ipAddressA.Equals(ipAddressB);
        }

        IPAddress _firstAddress;
        IPAddress _lastAddress;
    }
}
