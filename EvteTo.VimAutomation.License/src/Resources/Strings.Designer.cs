using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
namespace EvteTo.VimAutomation.License.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Strings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        internal Strings() {}
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    var temp = new ResourceManager("EvteTo.VimAutomation.License.Resources.Strings", typeof (Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Client20_GetLicenseDataManager_TryValidateApiVersion_OldVersion
        {
            get { return ResourceManager.GetString("Client20_GetLicenseDataManager_TryValidateApiVersion_OldVersion", resourceCulture); }
        }

        internal static string Client20_GetLicenseDataManager_TryValidateVCenterConnection_NotConnectedToVC
        {
            get { return ResourceManager.GetString("Client20_GetLicenseDataManager_TryValidateVCenterConnection_NotConnectedToVC", resourceCulture); }
        }

        internal static string Client20_LicenseDataManager_ApplyAssociatedLicenseData_Error
        {
            get { return ResourceManager.GetString("Client20_LicenseDataManager_ApplyAssociatedLicenseData_Error", resourceCulture); }
        }

        internal static string Client20_LicenseDataManager_GetInstance_Error
        {
            get { return ResourceManager.GetString("Client20_LicenseDataManager_GetInstance_Error", resourceCulture); }
        }

        internal static string Client20_LicenseDataManager_QueryAssociatedLicenseData_Error
        {
            get { return ResourceManager.GetString("Client20_LicenseDataManager_QueryAssociatedLicenseData_Error", resourceCulture); }
        }

        internal static string Client20_LicenseDataManager_QueryEffectiveLicenseData_Error
        {
            get { return ResourceManager.GetString("Client20_LicenseDataManager_QueryEffectiveLicenseData_Error", resourceCulture); }
        }

        internal static string Client20_LicenseDataManager_QueryEntityLicenseData_Error
        {
            get { return ResourceManager.GetString("Client20_LicenseDataManager_QueryEntityLicenseData_Error", resourceCulture); }
        }

        internal static string Client20_LicenseDataManager_UpdateAssociatedLicenseData_Error
        {
            get { return ResourceManager.GetString("Client20_LicenseDataManager_UpdateAssociatedLicenseData_Error", resourceCulture); }
        }

        internal static string Core_VimLicense4PSSnapIn_Description_Get
        {
            get { return ResourceManager.GetString("Core_VimLicense4PSSnapIn_Description_Get", resourceCulture); }
        }
    }
}
