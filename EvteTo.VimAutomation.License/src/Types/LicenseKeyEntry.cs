/*
 * Pairs a license type id with a license key and formats them as "type: key".
 */
using System;

namespace EvteTo.VimAutomation.License.Types
{
    public class LicenseKeyEntry
    {
        private string _key;

        private string _value;
        /// <summary>
        /// TypeId is backed by _key and LicenseKey by _value.
        /// </summary>
        public string TypeId { get => _key; set => _key = value; }

        public string LicenseKey { get => _value; set => _value = value; }
        public override string ToString()
        {
            // If either part is null or empty, it returns the type name rather than a partial
            // pair.
            if (!string.IsNullOrEmpty(TypeId) && !string.IsNullOrEmpty(LicenseKey))
            {
                return String.Format("{0}: {1}", TypeId, LicenseKey);
            }
            return base.ToString();
        }
    }
}
