/*
 * Holds license key entries and renders them as one parenthesized, comma-separated list.
 */
using System.Text;

namespace EvteTo.VimAutomation.License.Types
{
    public class LicenseData
    {
        private LicenseKeyEntry[] _licenseKeys;
        public LicenseKeyEntry[] LicenseKeys { get => _licenseKeys; set => _licenseKeys = value; }
        public override string ToString()
        {
            if (_licenseKeys != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (LicenseKeyEntry lic in _licenseKeys)
                {
                    // The builder is empty only before the first entry, so that entry gets "(" and
                    // later ones get ", "; entries A: 1 and B: 2 give "(A: 1, B: 2)".
                    if (sb.Length == 0)
                    {
                        sb.Append("(");
                    }
                    else if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(lic.ToString());
                }
                // An empty array leaves the builder empty, so the result is an empty string
                // without parentheses.
                if (sb.Length > 0)
                {
                    sb.Append(")");
                }
                return sb.ToString();
            }
            // A null array falls back to the type name.
            return base.ToString();
        }
    }
}
