/*
 * Keeps a dictionary whose entries carry the tick time they were stored, so that reads can hide
 * entries older than a timeout given in seconds. Each write stores DateTime.Now.Ticks beside the
 * value. TryGetValue, the indexer getter, Values and enumeration pass that stamp to IsDataExpired
 * and skip or blank stale items rather than delete them. With a timeout, a timer fires every
 * timeout seconds and swaps _data for a copy that holds only live entries; without one, nothing
 * expires. Count, Keys, ContainsKey, Contains and both Remove overloads read the stored map
 * directly, so they see expired entries until the next sweep.
 */
using System;
using System.Collections.Generic;
using System.Timers;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
    public class CacheDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Only the timed constructor creates this; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private System.Timers.Timer _cleanTimer;
        /// <summary>
        /// Lifetime in seconds; -1 makes IsDataExpired always return false.
        /// </summary>
        private int _timeout;

        public CacheDictionary(int timeout)
        {
            _timeout = timeout;
            // System.Timers.Timer takes milliseconds, so a 30-second timeout sweeps every 30,000
            // ms, and the timer repeats because AutoReset is true by default.
            _cleanTimer = new Timer(_timeout * 1000);
            _cleanTimer.Elapsed += new ElapsedEventHandler(_cleanTimer_Elapsed);
            _cleanTimer.Start();
        }

        public CacheDictionary()
        {
            _timeout = -1;
        }

        /// <summary>
        /// Each inner pair holds the DateTime.Now.Ticks stamp as Key and the cached item as Value.
        /// </summary>
        private Dictionary<TKey, KeyValuePair<long, TValue>> _data =
            new Dictionary<TKey, KeyValuePair<long, TValue>>();


        #region IDictionary<TKey,TValue> Members

        public void Add(TKey key, TValue value)
        {
            // Dictionary.Add throws on an existing key, so a stored key, expired or not, must be
            // removed or overwritten through the indexer.
            _data.Add(key, new KeyValuePair<long, TValue>(DateTime.Now.Ticks, value));
        }

        public bool ContainsKey(TKey key)
        {
            return _data.ContainsKey(key);
        }

        public ICollection<TKey> Keys
        {
            get { return _data.Keys; }
        }

        public bool Remove(TKey key)
        {
            return _data.Remove(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            KeyValuePair<long, TValue> ret;
            bool retVal = false;

            value = default(TValue);

            if (_data.TryGetValue(key, out ret))
            {
                // A stale entry gives false and default(TValue) but stays stored until the timer
                // sweep.
                if (!IsDataExpired(ret.Key))
                {
                    value = ret.Value;
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        public ICollection<TValue> Values
        {
            get
            {
                List<TValue> retVal = new List<TValue>();
                foreach (KeyValuePair<long, TValue> val in _data.Values)
                {
                    if (!IsDataExpired(val.Key))
                    {
                        retVal.Add(val.Value);
                    }
                }
                // Returns a fresh array, so later writes don't change what the caller holds.
                return retVal.ToArray();
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                // A missing key throws KeyNotFoundException here, whereas an expired one returns
                // default(TValue).
                KeyValuePair<long, TValue> val = _data[key];
                if (!IsDataExpired(val.Key))
                {
                    return val.Value;
                }
                else
                {
                    return default(TValue);
                }
            }
            // Overwriting restamps the entry, so setting an existing key restarts its lifetime.
            set { _data[key] = new KeyValuePair<long, TValue>(DateTime.Now.Ticks, value); }
        }

        #endregion


        #region ICollection<KeyValuePair<TKey,TValue>> Members

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            _data.Add(item.Key, new KeyValuePair<long, TValue>(DateTime.Now.Ticks, item.Value));
        }

        public void Clear()
        {
            _data.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            if (_data.ContainsKey(item.Key))
            {
                // Compares with the type's default equality, regardless of the entry's age.
                return EqualityComparer<TValue>.Default.Equals(_data[item.Key].Value, item.Value);
            }
            return false;
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // Walks the filtered enumerator, so only live entries are written, starting at
            // arrayIndex.
            foreach (KeyValuePair<TKey, TValue> item in this)
            {
                array[arrayIndex++] = item;
            }
        }

        public int Count
        {
            get { return _data.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes by key alone; item.Value is not compared.
            return _data.Remove(item.Key);
        }

        #endregion


        #region IEnumerable Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            IEnumerator<KeyValuePair<TKey, KeyValuePair<long, TValue>>> ie = _data.GetEnumerator();
            while (ie.MoveNext())
            {
                // Expiry is checked as each item is yielded, so a long enumeration judges later
                // items against a later clock.
                if (!IsDataExpired(ie.Current.Value.Key))
                {
                    yield return new KeyValuePair<TKey, TValue>(ie.Current.Key, ie.Current.Value.Value);
                }
            }
        }

        #endregion


        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        private void _cleanTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (this)
            {
                Dictionary<TKey, KeyValuePair<long, TValue>> newData = new Dictionary<TKey, KeyValuePair<long, TValue>>();

                // Copy the existing data to a new dictionary, excluding the expired items
                foreach (KeyValuePair<TKey, KeyValuePair<long, TValue>> item in _data)
                {
                    if (!IsDataExpired(item.Value.Key))
                    {
                        newData.Add(item.Key, item.Value);
                    }
                }

                // Assign the new dictionary (should be smaller); the old one is not cleared, as the
                // other members read it without this lock.
                _data = newData;
            }
        }

        /// <summary>
        /// Checks if the provided entry expired according to it's timestamp
        /// </summary>
        /// <returns>True if the entry is older than the timeout; otherwise, false</returns>
        private bool IsDataExpired(long storedTime)
        {
            if (_timeout >= 0)
            {
                TimeSpan storedSpan = new TimeSpan(storedTime);
                TimeSpan currentTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                // Whole seconds are truncated before the comparison: with _timeout 60, an age of
                // 60.9 s gives 60, which is not over 60, so the entry lives; 61.2 s gives 61 and
                // the entry expires.
                return ((int)(currentTimeSpan - storedSpan).TotalSeconds > _timeout);//cache item lives for _timeout seconds          
            }
            else
            {
                return false;
            }
        }
    }
}
