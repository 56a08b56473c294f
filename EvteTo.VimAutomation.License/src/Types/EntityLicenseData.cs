/*
 * Pairs a managed object reference with the license data assigned to it, using plain get/set
 * properties with no checks.
 */
using EvteTo.Vim;

namespace EvteTo.VimAutomation.License.Types
{
    public class EntityLicenseData
    {
        private ManagedObjectReference _key;
        private LicenseData _licenseData;
        public ManagedObjectReference Entity { get => _key; set => _key = value; }
        public LicenseData LicenseData { get => _licenseData; set => _licenseData = value; }
    }
}
