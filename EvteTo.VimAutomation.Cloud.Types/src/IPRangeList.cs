using System;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvteTo.VimAutomation.Cloud.Types.V1
{
    /// <summary>
    /// Represents a list of IP ranges.
    /// </summary>
    /// 
    public class IPRangeList : IList<IPRange>
    {
        ///<summary>
        /// Initializes a new instance of the IPRangeList class.
        ///</summary>
        public IPRangeList()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the IPRangeList class using a list of ipranges.
        /// </summary>
        /// <param name="ipRangeList">The list of ip ranges.</param>
        public IPRangeList(IList<IPRange> ipRangeList)
        {
            // The items are copied into the internal list, so later changes to the source list are
            // not reflected.
            _list.AddRange(ipRangeList);
        }

        /// <summary>
        /// Initializes a new instance of the IPRangeList class using a string representation of an ip range, where the ip ranges are delimited by commas.
        /// For example, 192.168.0.100-192.168.0.200, 192.168.1.1-192.168.1.254.
        /// </summary>
        /// <param name="ipRangeList">The ip range list in string format.</param>
        public IPRangeList(string ipRangeList)
        {
            // A null or empty string gives an empty list.
            if (!String.IsNullOrEmpty(ipRangeList))
            {
                // Each comma-separated token is parsed separately. A blank token, as in "a,,b",
                // becomes an empty range and does not throw.
                String[] tokens = ipRangeList.Split(new char[] { ',' });
                foreach (string addressRange in tokens)
                {
                    // An invalid token throws, and ranges parsed before it are left in the partly
                    // built list.
                    _list.Add(new IPRange(addressRange));
                }
            }
        }
        /// <summary>
        /// Initializes a new instance of the IPRangeList class using an array of string representations of an ip range, for example, 192.168.0.100-192.168.0.200, 192.168.1.1-192.168.1.254.
        /// </summary>
        /// <param name="ipRangeList">The array of ip ranges in string form.</param>
        public IPRangeList(params string[] ipRangeList)
        {
            // A null array reference would throw here; null or empty elements are skipped.
            foreach (string range in ipRangeList)
            {
                if (!String.IsNullOrEmpty(range))
                {
                    // Each element may itself hold a comma-separated list, which is flattened into
                    // this list.
                    _list.AddRange(new IPRangeList(range));
                }
            }
        }

        /// <summary>
        /// Adds an IP range to the class.
        /// </summary>
        /// <param name="ipRange">The IP range to add.</param>
        public void Add(IPRange ipRange)
        {
            _list.Add(ipRange);
        }

        /// <summary>
        /// Adds an IP range to the class from a string.
        /// </summary>
        /// <param name="ipRange">The ipRange to add.</param>
        public void Add(string ipRange)
        {
            _list.Add(new IPRange(ipRange));
        }

        /// <summary>
        /// Removes the specified IP range from this class.
        /// </summary>
        /// <param name="ipRange">The IP range to remove.</param>
        /// <returns>True if the specified IP range is removed, otherwise false.</returns>
        public bool Remove(IPRange ipRange)
        {
            return _list.Remove(ipRange);
        }

        /// <summary>
        /// Checks if the specified IP address is within any of the IP ranges contained in this class.
        /// </summary>
        /// <param name="ipAddress">The IP Address to check.</param>
        /// <returns>True if the IP address is in this class, otherwise false.</returns>
        public bool ContainsIP(IPAddress ipAddress)
        {
            bool result = false;

            foreach (IPRange range in _list)
            {
                // Ranges are checked in order and the loop stops at the first match. Unset ranges
                // can match address 0.
                if (range.Contains(ipAddress))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a string representing this class, wioth the ipranges delimited by commas.
        /// </summary>
        /// <returns>A string of the Ip Ranges</returns>
        public override string ToString()
        {
            StringBuilder asString = new StringBuilder();
            if (_list.Count > 0)
            {
                // Every element except the last is followed by ", ", which gives the same
                // delimiter the string constructor splits on.
                for (int i = 0; i < _list.Count - 1; i++)
                {
                    asString.AppendFormat("{0}, ", _list[i].ToString());
                }
                // Append calls IPRange.ToString on the element; a null element adds nothing.
                asString.Append(_list[_list.Count - 1]);
            }
            return asString.ToString();
        }


        #region IList<IPRange> Members

        ///<summary>
        /// Determines the index of a specific item in the IPRangeList.
        ///</summary>
        /// <param name="item"> The object to locate in the IPRangeList. the value can be null for reference types.</param>
        /// <returns>The index of item if found in the list, otherwise -1.</returns>
        public int IndexOf(IPRange item)
        {
            return _list.IndexOf(item);
        }

        ///<summary>
        /// Inserts an item to the IPRangeList at the specified index.
        ///</summary>
        /// <param name="index"> The zero-based index at which item should be inserted.</param>
        /// <param name="item"> The object to insert into the IPRangeList. The value can be null for reference types.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index is less than 0. or index is greater than Count</exception>
        public void Insert(int index, IPRange item)
        {
            _list.Insert(index, item);
        }

        ///<summary>
        /// Removes the IPRangeList item at the specified index.
        ///</summary>
        /// <param name="index"> The zero-based index of the item to remove.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index is not a valid index in the IPRangeList.</exception>
        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        ///<summary>
        /// Gets the element at the specified index (0-based)
        ///</summary>
        /// <param name="index">0-based index</param>
        /// <returns>The element at the specified index (0-based)</returns>
        public IPRange this[int index]
        {
            get
            {
                return _list[index];
            }
            set
            {
                _list[index] = value;
            }
        }

        #endregion

        #region ICollection<IPRange> Members

        /// <summary>
        /// Explicit interface member; it has the same effect as the public Add.
        /// </summary>
        void ICollection<IPRange>.Add(IPRange item)
        {
            _list.Add(item);
        }

        ///<summary>
        /// Removes all the objects from the IPRangeList.
        ///</summary>
        public void Clear()
        {
            _list.Clear();
        }

        ///<summary>
        /// Determines whether an element is in the IPRangeList.
        ///</summary>
        ///<param name="item">Object to locate in the IPRangeList.</param>
        ///<returns>True if item is found in the IPRangeList; otherwise, false.</returns>
        public bool Contains(IPRange item)
        {
            // This tests membership with IPRange.Equals, so it compares the ends by value.
            // ContainsIP checks whether an address is in a range.
            return _list.Contains(item);
        }

        /// <summary>
        /// Copies the entire IPRangeList to a compatible one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">Destination one-dimensional array that is the destination of the elements copied from IPRangeList. The array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="System.ArgumentNullException">array is a null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"> The specified index is less than 0. source has more elements than the available space from index to the end of the destination array.</exception>
        public void CopyTo(IPRange[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of items contained in the IPRangeList.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the IPRangeList is read-only.
        /// </summary>
        /// <value></value>
        public bool IsReadOnly
        {
            // This forwards to the internal list, so it is always false.
            get { return ((ICollection<IPRange>)_list).IsReadOnly; }
        }

        bool ICollection<IPRange>.Remove(IPRange item)
        {
            return _list.Remove(item);
        }

        #endregion

        #region IEnumerable<IPRange> Members

        /// <summary>
        /// Returns an enumerator that iterates through the IPRangeList.
        /// </summary>
        /// <returns>An IEnumerable that can be used to list the items in the IPRangeList.</returns>
        public IEnumerator<IPRange> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        private readonly List<IPRange> _list = new List<IPRange>();
    }
}
